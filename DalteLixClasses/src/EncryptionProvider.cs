using System.IO;
using System.Security.Cryptography;
using System;

namespace DalteLix.Classes
{
    /// <summary>
    /// Provides methods for encrypting (and decrypting) strings with the AES encryption algorithm.
    /// Usage: just call EncryptString(myString) to encrypt and DecryptString(myString) to decrypt.
    /// </summary>
    public class EncryptionProvider
    {
        // Use this base64-encoded key for encrypting and decrypting all
        // (so DON'T CHANGE it once things are already encrypted, or they will become unreadable).
        private const string _key = "Hx63+XKuMemusFApgGP3RXK20XPD/ApKf/WD79L3Jjw=";
        /// <summary>
        /// One provider instance is shared by every call, and each call sets its Key and IV, so an
        /// instance must not be used from several threads at once.
        /// </summary>
        private readonly Rijndael _Provider;

        public EncryptionProvider()
        {
            _Provider = Rijndael.Create();
            _Provider.Mode = CipherMode.CBC;
            _Provider.Padding = PaddingMode.PKCS7;
        }

        private byte[] ConvertToByteArray(string value)
        {
            return Convert.FromBase64String(value);
        }

        private string ConvertToString(byte[] value)
        {
            return Convert.ToBase64String(value);
        }

        /// <summary>
        /// Takes a string as an argument; returns that string in an encrypted form.
        /// </summary>
        public string EncryptString(string valueToEncrypt)
        {
            MemoryStream encryptTarget = new MemoryStream();
            byte[] Key = ConvertToByteArray(_key);

            byte[] encryptedBytes;
            byte[] iv;

            // A fresh random IV for each call, so the same text encrypts differently every time;
            // the IV is stored with the result so it can be decrypted.
            _Provider.GenerateIV();
            iv = _Provider.IV;
            _Provider.Key = Key;

            //Encrypt the string and store it in a byte array.
            using (var encryptor = _Provider.CreateEncryptor(_Provider.Key, _Provider.IV))
            using (var cryptoStream = new CryptoStream(encryptTarget, encryptor, CryptoStreamMode.Write))
            using (var sw = new StreamWriter(cryptoStream) { AutoFlush = true })
            {
                sw.Write(valueToEncrypt);
                // Writes the final padded block. Without this, ToArray would miss the last block
                // and the result could not be decrypted.
                cryptoStream.FlushFinalBlock();
                encryptedBytes = encryptTarget.ToArray();
            }

            //Prepend the IV to the encrypted bytes and return them as a base64 string.
            MemoryStream ms = new MemoryStream();
            // Layout is IV followed by ciphertext. DecryptString takes the first 16 bytes as the
            // IV, which matches the AES block size.
            ms.Write(iv, 0, iv.Length);
            ms.Write(encryptedBytes, 0, encryptedBytes.Length);
            byte[] fullMessage = ms.ToArray();
            return ConvertToString(fullMessage);
        }

        /// <summary>
        /// Takes an encrypted string as an argument; returns that string in its original, unencrypted form.
        /// </summary>
        public string DecryptString(string encryptedText)
        {
            //Converting the encrypted, base64-encoded string to a byte array
            byte[] full = ConvertToByteArray(encryptedText);
            byte[] Key = ConvertToByteArray(_key);
            _Provider.Key = Key;

            //initialization vector is the first 16 bytes
            byte[] iv = new byte[16];
            // Input that decodes to fewer than 16 bytes throws here instead of returning "fail".
            Array.Copy(full, 0, iv, 0, 16);

            //The encrypted text is the remaining bytes
            byte[] encryptedBytes = new byte[full.Length - iv.Length];
            Array.Copy(full, iv.Length, encryptedBytes, 0, encryptedBytes.Length);

            try
            {
                using (var decryptor = _Provider.CreateDecryptor(Key, iv))
                using (var sr = new StreamReader(new CryptoStream(new MemoryStream(encryptedBytes), decryptor, CryptoStreamMode.Read)))
                {
                    // Only padding or key errors raised while reading, or again while the stream
                    // closes, become the string "fail"; a bad base64 string throws earlier, in
                    // ConvertToByteArray.
                    return sr.ReadToEnd();
                }
            }
            catch (CryptographicException ex)
            {
                Console.WriteLine(ex.Message);
                return "fail";
            }
        }
    }
}
