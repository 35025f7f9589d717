/*
 * Performs symmetric encryption, not compression. compress encrypts a string with AES in CBC mode
 * with PKCS7 padding and returns Base64 text, and decompress reverses that. Both methods build
 * their key and IV the same way, so text from compress decrypts only with the same key string.
 * Both take the first 32 bytes of the key string's UTF-8 form as a 256-bit key and use a 16-byte
 * IV array that is never filled.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DordaVel.plib.encryption
{
    static class APSecureCompression
    {

        public static string compress(string stringToBeCompressed,string key)
        {
            byte[] iv = new byte[16];
            byte[] aes = new byte[32];
            // Copies exactly 32 bytes, so a key whose UTF-8 form is shorter throws
            // ArgumentException, and longer keys are cut. Example: getBundleID("dordavel.win")
            // gives 12 ASCII characters plus 20 padding characters of two UTF-8 bytes each, 52
            // bytes in total, of which the first 32 are used.
            Array.Copy(Encoding.UTF8.GetBytes(key), aes, 32);

            
            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Padding = PaddingMode.PKCS7;

               var  encryptor = aesAlg.CreateEncryptor(aes, iv);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {

                        // Disposing the writer flushes it and closes the CryptoStream, which
                        // writes the final padded block. ToArray is called after that and still
                        // works on the closed MemoryStream.
                        using (var sw = new StreamWriter(csEncrypt))
                        {
                            sw.Write(stringToBeCompressed);
                        }

                         var encrypted = msEncrypt.ToArray();
                        return Convert.ToBase64String(encrypted);
                    }
                }
            }
        }


        public static string decompress(string stringToDecompress,string key)
        {
            string plaintext = null;
            byte[] iv = new byte[16];
            byte[] aes = new byte[32];
            Array.Copy(Encoding.UTF8.GetBytes(key), aes, 32);

            // Input that is not Base64 throws FormatException here. A wrong key typically fails
            // later, when the padding is checked as the stream is read.
            byte[] cipherText = Convert.FromBase64String(stringToDecompress);

            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Padding = PaddingMode.PKCS7;

              var  decryptor = aesAlg.CreateDecryptor(aes,iv);

                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                  using ( CryptoStream csDecrypt = 
                        new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                  {
                      using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                      {
                        
                      plaintext = srDecrypt.ReadToEnd();
                      }
                    }
                }
            }
            return plaintext;
        }
    }
}
