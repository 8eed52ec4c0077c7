// Stand-in for the Daltetec framework's legacy RC4: RC4 over the text's bytes (one byte a
// character), the cipher written as hex.
using System;
using System.Text;

namespace Daltetec.Framework.Shared.Core.Encryption
{
    public class LegacyRc4
    {
        /// <summary>Encrypts text to hex, or with encrypt false decrypts hex back to text.</summary>
        public string CryptStringRC4Hex(string text, string key, bool encrypt)
        {
            var data = encrypt ? Encoding.Latin1.GetBytes(text) : Convert.FromHexString(text);
            var result = Rc4(data, Encoding.Latin1.GetBytes(key));
            return encrypt ? Convert.ToHexString(result) : Encoding.Latin1.GetString(result);
        }

        private static byte[] Rc4(byte[] data, byte[] key)
        {
            var s = new byte[256];
            for (int i = 0; i < 256; i++) s[i] = (byte)i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 255;
                (s[i], s[j]) = (s[j], s[i]);
            }
            var result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                (s[i], s[j]) = (s[j], s[i]);
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
            }
            return result;
        }
    }
}
