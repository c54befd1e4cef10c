using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
namespace InteractiveLearn
{
    /// <summary>
    /// Produces a lowercase hex string of the encrypted MD5 of its input. The same input always
    /// yields the same output.
    /// </summary>
    class CryptoSrv
    {
        /// <summary>
        /// Verify a hash against a string.
        /// </summary>
        private bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetMd5Hash(md5Hash, input);
            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            if (comparer.Compare(hashOfInput, hash) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// MD5 gives 32 hex characters, which are 32 UTF-8 bytes. Rijndael.Create defaults to CBC
        /// with PKCS7 padding, so a whole padding block is added: 48 bytes, or 96 hex characters.
        /// </summary>
        public static string GetEcnryptedMD5(string input)
        {
            MD5 md5Hash = MD5.Create();
            string md5hex = GetMd5Hash(md5Hash, input);
            byte[] IV = Encoding.UTF8.GetBytes("IV_PLACEHOLDER__");
            byte[] KEY = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");
            byte[] encdata= Encrypt(StrToByteArray(md5hex), KEY, IV);
            return ConvertBytesToHexStr(encdata);
        }
        public static byte[] StrToByteArray(string str)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetBytes(str);
        }
        private static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            // The key must be 16, 24 or 32 bytes and the IV 16 bytes, or these setters throw.
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing writes the final padded block. MemoryStream.ToArray still works after the
            // stream is closed.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }
        private static string GetMd5Hash(MD5 md5Hash, string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            return ConvertBytesToHexStr(data);
        }
        private static string ConvertBytesToHexStr(byte[] data)
        {
            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();
            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // Two lowercase digits per byte, zero-padded: 0x0A becomes "0a".
                sBuilder.Append(data[i].ToString("x2"));
            }
            // Return the hexadecimal string.
            return sBuilder.ToString();
        }
    }
}
