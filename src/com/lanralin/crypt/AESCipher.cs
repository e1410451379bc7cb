/*
 * Wraps one RijndaelManaged instance, set to a 128-bit key and block, ECB mode and PKCS7 padding,
 * which the constructor builds and every call shares. The string methods turn text into ASCII
 * bytes and carry the ciphertext as uppercase hex through byte2Hex and hex2Byte. The byte-array
 * overloads pass raw bytes in and out. Each Encrypt or Decrypt call creates a fresh transform and
 * turns any failure into an ArgumentException. EncryptXOR and DecryptXOR are a separate
 * single-byte XOR pass that never touches the cipher.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

namespace com.lanralin.crypt
{
    public class AESCipher
    {
        /// <summary>
        /// Used by both string methods; under ASCIIEncoding, characters outside ASCII become '?'.
        /// </summary>
        System.Text.ASCIIEncoding ascIIEncoding;
        RijndaelManaged rijndael;

        public AESCipher(string key, string iv)
        {
            ascIIEncoding = new System.Text.ASCIIEncoding();
            rijndael = new RijndaelManaged();
            rijndael.Mode = CipherMode.ECB;	//C#의 운영모드는 CBC와 ECB만 가능
            rijndael.Padding = PaddingMode.PKCS7;
            rijndael.KeySize = 128;
            rijndael.BlockSize = 128;

            // When either string is null or empty, a random key is generated and also used as the
            // IV. GetKey is the only way to read that key, so it has to be saved to decrypt with
            // another instance.
            if (key == null || key == string.Empty || iv == null || iv == string.Empty)
            {
                rijndael.GenerateKey();	//키를 자동으로 만듬
                rijndael.IV = GetKey();	//키를 이용해 초기화 백터 제작				
            }
            else
            {
                // Otherwise the ASCII bytes of key become both Key and IV, and the iv string is
                // only checked for being empty. The IV must match the 16-byte block, so only a
                // 16-character key gets through both assignments.
                byte[] bKey = System.Text.Encoding.ASCII.GetBytes(key);
                rijndael.Key = bKey;
                rijndael.IV = bKey;
            }
        }

        public byte[] GetKey()
        {
            return rijndael.Key;
        }


        /// <summary>
        /// String값을 암호화 합니다.  
        /// </summary>
        /// <param name="text">평문</param>
        /// <returns>암호문</returns>
        public string Encrypt(string text)
        {
            byte[] cipherBytes = null;
            ICryptoTransform encryptor = null;

            // Null text is treated as empty, and empty text still encrypts to one full padded
            // block: 16 bytes, or 32 hex characters. Example: 5 ASCII characters pad to 16 bytes
            // and 32 hex characters, while 16 characters pad to 32 bytes and 64 hex characters.
            if (text == null)
            {
                text = string.Empty;
            }

            try
            {
                cipherBytes = new byte[0];
                //암호화 수행
                encryptor = rijndael.CreateEncryptor();
                byte[] plainBytes = ascIIEncoding.GetBytes(text);                
                cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);                
            }
            catch
            {
                throw new ArgumentException("text is not a valid string!(Encrypt)", "text");
            }
            finally
            {                
            }
            
            return byte2Hex(cipherBytes);          
        }

        public byte[] Encrypt(byte[] plainText)
        {
            byte[] cipherBytes = null;
            ICryptoTransform encryptor = null;

            // A null plainText fails inside the try and comes out as the same ArgumentException.
            try
            {
                cipherBytes = new byte[0];
                //암호화 수행
                encryptor = rijndael.CreateEncryptor();
                
                cipherBytes = encryptor.TransformFinalBlock(plainText, 0, plainText.Length);
            }
            catch
            {
                throw new ArgumentException("text is not a valid string!(Encrypt)", "text");
            }
            finally
            {
            }

            return cipherBytes;       
        }
        /// <summary>
        /// 암호문을 복호화 합니다.
        /// </summary>
        /// <param name="text">암호문</param>
        /// <returns>복호문</returns>
        public string Decrypt(string text)
        {
            byte[] plainBytes = null;
            ICryptoTransform decryptor = null;

            // Null or empty input is rejected before any decoding.
            if (text == null || text == string.Empty)
            {
                throw new ArgumentException("text is not null.");
            }

            try
            {
                plainBytes = new byte[0];
                
                decryptor = rijndael.CreateDecryptor();
                // A hex2Byte failure is caught by the catch below, so its own message is replaced
                // by the Decrypt one. A wrong key or altered data normally fails the PKCS7 padding
                // check and is reported the same way.
                byte[] cipherBytes = hex2Byte(text);
                plainBytes = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);                
            }
            catch
            {
                throw new ArgumentException("text is not a valid string!(Decrypt)", "text");
            }
            finally
            {                
            }

            return ascIIEncoding.GetString(plainBytes);        
        }

        public byte[] Decrypt(byte[] cipherBytes)
        {
            byte[] plainBytes = null;
            ICryptoTransform decryptor = null;

            try
            {
                plainBytes = new byte[0];

                decryptor = rijndael.CreateDecryptor();

                plainBytes = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
            }
            catch
            {
                throw new ArgumentException("text is not a valid string!(Decrypt)", "text");
            }
            finally
            {
            }

            return plainBytes;
        }


        /// <summary>
        /// Each byte is XORed with btKey; result starts as zeros, so += stores the plain XOR value.
        /// Applying the pass twice with the same key restores the input; for example, 0x41 with key
        /// 0x0F becomes 0x4E and then 0x41 again.
        /// </summary>
        public byte[] EncryptXOR(byte[] cipherBytes, byte btKey)
        {
            byte[] result = new byte[cipherBytes.Length];

            for (int i = 0; i < cipherBytes.Length; i++)
            {
                result[i] += (byte)(cipherBytes[i] ^ btKey);
            }

            return result;
        }
        /// <summary>
        /// Same operation as EncryptXOR, since XOR with one key undoes itself.
        /// </summary>
        public byte[] DecryptXOR(byte[] cipherBytes, byte btKey)
        {
            byte[] result = new byte[cipherBytes.Length];

            for (int i = 0; i < cipherBytes.Length; i++)
            {
                result[i] += (byte)(cipherBytes[i] ^ btKey);
            }

            return result;
        }

        public byte[] hex2Byte(string hex)
        {
            // Each pair of hex digits makes one byte, in either letter case. With an odd length,
            // the integer division drops the last character. Example: "0aFF" gives 0x0A, 0xFF.
            byte[] bytes = new byte[hex.Length / 2];

            for (int i = 0; i < bytes.Length; i++)
            {
                try
                {
                    bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                }
                catch
                {
                    throw new ArgumentException("hex is not a valid hex number!", "hex");
                }
            }
            return bytes;
        }

        public string byte2Hex(byte[] bytes)
        {
            // Each byte becomes two uppercase digits, so the output is twice the input length, and
            // null gives an empty string. Example: 0x0A, 0xFF gives "0AFF".
            string hex = string.Empty;

            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    hex += bytes[i].ToString("X2"); //대문자 16진수
                }
            }
            return hex;
        }
    }
}
