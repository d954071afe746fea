/*
 * Encodes a string in one DataEncoder and decodes it in another, checking that the encoded form
 * differs from the input.
 */
using Welneria.Fennodex.Utility;
using Xunit;

namespace Welneria.Vtk.Tests
{
	public class DataEncoderTests
	{
		[Fact]
		public void EncodedPasswordDecodesInAnotherInstance()
		{
			string encoded = new DataEncoder().EncodeString("secret");
			Assert.NotEqual("secret", encoded);
			Assert.Equal("secret", new DataEncoder().DecodeString(encoded));
		}
	}
}
