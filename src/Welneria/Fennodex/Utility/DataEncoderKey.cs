using System;
using System.Text;
using System.Security.Cryptography;

namespace Welneria.Fennodex.Utility
{
	/// <summary>
	/// Derives the DES key and IV of a DataEncoder from a passphrase
	/// </summary>
	public partial class DataEncoder
	{
		/// <summary>
		/// Contructor initializes the 8 byte key and the 8 byte IV from the passphrase
		/// </summary>
		public DataEncoder(string passphrase)
		{
			// The key is bytes 0–7 and the IV is bytes 8–15 of the SHA-256 hash of the UTF-8
			// passphrase, so the same passphrase always gives the same pair.
			byte[] hash = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes(passphrase));
			SymKey = new byte[8];
			SymIV = new byte[8];
			Array.Copy(hash, 0, SymKey, 0, 8);
			Array.Copy(hash, 8, SymIV, 0, 8);
		}
	}
}
