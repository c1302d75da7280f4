/*
 * Reversible text scrambling by XOR. Encrypt takes the UTF-16 bytes of the text, XORs each with
 * the next byte of the key's UTF-16 bytes, cycling through the key, and writes each result as
 * three decimal digits. Decrypt parses the digits back into bytes, applies the same XOR and
 * decodes the bytes as UTF-16. Both calls must use the same key to get the text back.
 */
using System;
using System.Text;

namespace EscapeGameFrameWork2.Util
{
    internal static class GameCrypto
    {
        /// <summary>
        /// 文字列を暗号化
        /// </summary>
        /// <param name="plainString">元文字列（日本語OK）</param>
        /// <param name="key">暗号化キー</param>
        /// <returns>暗号化された文字列</returns>
        public static string Encrypt(string plainString, string key)
        {
            // 変数の宣言
            byte[] bytesToEncrypt = UnicodeEncoding.Unicode.GetBytes(plainString);
            byte[] bytesEncryptKey = UnicodeEncoding.Unicode.GetBytes(key);
            StringBuilder sb = new StringBuilder();

            // bytesToEncrypt　配列の要素をキーとのXORで変換しながら、3桁ずつ連結
            int i = 0;
            int keyCounter = 0;
            // Example: text byte 65 with key byte 3 gives 66, appended as 066. Each byte becomes
            // exactly three digits, and UTF-16 uses two bytes per character, so a two-character
            // string gives twelve digits.
            while(i < bytesToEncrypt.Length)
            {
                bytesToEncrypt[i] = (byte)(bytesToEncrypt[i] ^ bytesEncryptKey[keyCounter]);
                sb.Append(String.Format("{0:000}", bytesToEncrypt[i]));        // 3桁0詰め
                i++;
                // The key index wraps around: with a 4-byte key it runs 0, 1, 2, 3, 0, 1 and so
                // on.
                keyCounter = (keyCounter + 1) % bytesEncryptKey.Length;
            }
            return sb.ToString();
        }

        /// <summary>
        /// 文字列を復号化
        /// </summary>
        /// <param name="encryptedString">元文字列（encrypt済み）</param>
        /// <param name="key">暗号化キー</param>
        /// <returns>復号化された文字列</returns>
        public static string Decrypt(string encryptedString, string key)
        {
            byte[] bytesEncryptKey = UnicodeEncoding.Unicode.GetBytes(key);
            // bytesStreamingは3桁ずつ切り出し
            byte[] bytesStreaming = new byte[encryptedString.Length / 3];
            for (int i = 0; i < encryptedString.Length / 3; i++)
            {
                bytesStreaming[i] = Byte.Parse(encryptedString.Substring(i * 3, 3));
            }
            int keyCounter = 0;
            for (int i = 0; i < bytesStreaming.Length; i++)
            {
                // XOR with the same key byte undoes Encrypt: 66 XOR 3 gives back 65.
                bytesStreaming[i] = (byte)(bytesStreaming[i] ^ bytesEncryptKey[keyCounter]);
                keyCounter = (keyCounter + 1) % bytesEncryptKey.Length;
            }
            return Encoding.Unicode.GetString(bytesStreaming, 0, bytesStreaming.Length);
        }
    }
}
