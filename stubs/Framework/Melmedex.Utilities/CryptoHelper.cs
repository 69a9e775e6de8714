// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Melmedex.Utilities
{
    /// <summary>Makes a one-time key and encrypts it for a launched process's command line.</summary>
    public partial class CryptoHelper
    {
        private readonly byte[] secret = new byte[32];

        public CryptoHelper()
        {
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(secret);
        }

        public string GenerateKey()
        {
            return Guid.NewGuid().ToString("N");
        }

        public string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = secret;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(all);
            }
        }
    }
}
