using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Welneria.Fennodex.Utility
{
	/// <summary>
	/// Provides basic encryption/decryption functionality using the DES Algorithm
	/// </summary>
	public partial class DataEncoder
	{
		/// <summary>
		/// Filled by the string constructor that the default one chains to. Data must be decoded
		/// with the same key and IV it was encoded with.
		/// </summary>
		byte[] SymKey;
		byte[] SymIV;

		/// <summary>
		/// Default contructor initializes the key and IV
		/// </summary>
		public DataEncoder() : this("<DATA_ENCODER_PASSPHRASE>") {}

		/// <summary>
		///  This method encodes the byte data provider via bp using
		///  this object's internal cryptographic key and initialization vector
		/// </summary>
		public byte[] EncodeData( byte[] bp)
		{
			DESCryptoServiceProvider nDes = new DESCryptoServiceProvider();
			ICryptoTransform e = nDes.CreateEncryptor(SymKey, SymIV);
			MemoryStream mStream = new MemoryStream();
			// Closing the CryptoStream writes the final padded block. MemoryStream.ToArray still
			// works after the stream is closed.
			CryptoStream cryStream = new CryptoStream(mStream, e, CryptoStreamMode.Write);
			cryStream.Write(bp, 0, bp.Length );
			cryStream.Close();
			return mStream.ToArray();
		}

		/// <summary>
		///  This method decodes the byte data provider via bp using
		///  this object's internal cryptographic key and initialization vector
		/// </summary>
		public byte[] DecodeData( byte[] bp)
		{
			DESCryptoServiceProvider nDes = new DESCryptoServiceProvider();
			ICryptoTransform d = nDes.CreateDecryptor(SymKey, SymIV);
			MemoryStream mStream = new MemoryStream();
			// Close throws a CryptographicException when the padding is invalid, as with a wrong
			// key or altered data.
			CryptoStream cryStream = new CryptoStream(mStream, d, CryptoStreamMode.Write);
			cryStream.Write(bp, 0, bp.Length );
			cryStream.Close();
			return mStream.ToArray();
		}

		/// <summary>
		///  This method encodes the string source into another string containing
		///  ASCII values of the encoded byte data
		/// </summary>
		public string EncodeString( string source)
		{
			// Each char becomes two bytes, which are DES-encrypted and then Base64-encoded.
			// DecodeString undoes these steps in reverse order.
			byte[] bp = StringToByteArray(source);

			byte[] encoded = EncodeData(bp);

			return ConvertBytesToASCIIString(encoded);
		}

		/// <summary>
		///  This method decodes the ASCII encoded string source into the source
		///  string containing the decoded values 
		/// </summary>
		public string DecodeString( string source)
		{
			byte[] encoded = ConvertASCIIStringToBytes(source);

			byte[] decoded = DecodeData(encoded);

			return ByteArrayToString(decoded);
		}

		/// <summary>
		/// converts from a w-char (16 bit char) to a byte array (2 bytes)
		/// 
		/// For future expansion with other languages that support 32 bit and big endian
		/// this method could be expanded provided clear understand exists on with .NET
		/// handles 32 bit chars and their byteOrder variables
		/// </summary>
		public byte[] StringToByteArray(string source)
		{
			char[] charArray;
			int i, numChars;

			charArray = source.ToCharArray();

			numChars = charArray.Length;

			byte[] returnValue = new byte[ numChars * 2];

			for( i = 0; i < numChars ; i++ )
			{
				// The high byte comes first: 'A' (0x0041) becomes 0x00, 0x41. ByteArrayToString
				// relies on this order.
				returnValue[ i * 2] = (byte) ((charArray[i] & 0xFF00) >> 8); //MSB
				returnValue[ i * 2 + 1] = (byte) (charArray[i] & 0xFF); //LSB
			}

			return returnValue;
		}

		/// <summary>
		/// Converts a byte array to a 16 bit-w2char array
		/// 
		/// For future expansion with other languages that support 32 bit and big endian
		/// this method could be expanded provided clear understand exists on with .NET
		/// handles 32 bit chars and their byteOrder variables
		/// </summary>
		public string ByteArrayToString( byte[] source)
		{
			int i, intChar;

			StringBuilder sb = new StringBuilder( source.Length / 2);

			// Expects an even length, as StringToByteArray produces. The pair 0x00, 0x41 rebuilds
			// 0x0041, 'A'.
			for( i = 0 ; i < source.Length; i += 2 )
			{
				intChar = source[i];
				intChar <<= 8;	//MSB 
				intChar += source[i+1]; //LSB

				sb.Append( Convert.ToChar( intChar ) );
			}

			return sb.ToString();
		}

		/// <summary>
		/// Converts the byte array into an ASCII string
		/// </summary>
		private string ConvertBytesToASCIIString( byte[] bp)
		{
			// Base64 keeps the ciphertext printable for configuration strings. For example, 8
			// bytes become 12 characters.
			return Convert.ToBase64String(bp);
		}

		/// <summary>
		/// Converts the ASCII string into an array of bytes
		/// </summary>
		private byte[] ConvertASCIIStringToBytes( string source)
		{
			// Throws a FormatException for text that is not valid Base64.
			return Convert.FromBase64String(source);
		}
	}
}
