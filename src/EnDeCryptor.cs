using System;
using System.Security.Cryptography;
using System.Text;

namespace CryptorEngine
{
    /// <summary>
    /// Encrypts the settings file one line at a time (see FileManager.EncryptXmlFile) with
    /// TripleDES in ECB mode and PKCS7 padding. The result is Base64, so each line stays one line.
    /// With useHashing the key is the MD5 hash of the key text, without it the text's own bytes.
    /// </summary>
    public class EnDeCryptor
    {
        private const string SecurityKey = "SalonDB-Config-Key-2024!";

        public static string Encrypt(string text, bool useHashing)
        {
            byte[] result = Transform(Encoding.UTF8.GetBytes(text), useHashing, true);
            return Convert.ToBase64String(result);
        }

        /// <summary>
        /// Throws FormatException or CryptographicException for a line that Encrypt did not make.
        /// </summary>
        public static string Decrypt(string text, bool useHashing)
        {
            byte[] result = Transform(Convert.FromBase64String(text), useHashing, false);
            return Encoding.UTF8.GetString(result);
        }

        private static byte[] Transform(byte[] input, bool useHashing, bool encrypt)
        {
            byte[] key;
            if (useHashing)
            {
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                {
                    key = md5.ComputeHash(Encoding.UTF8.GetBytes(SecurityKey));
                }
            }
            else
            {
                key = Encoding.UTF8.GetBytes(SecurityKey);
            }

            using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider())
            {
                tdes.Key = key;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                ICryptoTransform transform = encrypt ? tdes.CreateEncryptor() : tdes.CreateDecryptor();
                return transform.TransformFinalBlock(input, 0, input.Length);
            }
        }
    }
}
