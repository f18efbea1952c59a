/*
 * Encrypts and decrypts strings with key objects. GetEncryptKey makes a new key of the chosen
 * type, encrypts with it and returns both, and decrypting needs that same key object back. For
 * AES, DES and the MD5 type, a SymmetricAlgorithm is built from the key's strings. Encrypt turns
 * UTF-8 text into Base64 and Decrypt reverses that. XOR works on characters directly, with no
 * Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace LanlaVia.Texts
{
    public enum EncryptType
    {
        NONE,
        AES,
        DES,
        MD5,
        XOR
    }

    public static class Texts
    {
        /// <summary>
        /// Makes a new random key of the type and encrypts the text with it. NONE gives no key and the text unchanged.
        /// </summary>
        public static (EncryptKey, string) GetEncryptKey(EncryptType encryptType, string text)
        {
            switch (encryptType)
            {
                case EncryptType.AES:
                    AESEncrypt aes = new AESEncrypt();
                    return (aes, Encrypt(CreateAES(aes), text));
                case EncryptType.DES:
                    DESEncrypt des = new DESEncrypt();
                    return (des, Encrypt(CreateDES(des), text));
                case EncryptType.MD5:
                    MD5Encrypt md5 = new MD5Encrypt();
                    return (md5, Encrypt(CreateMD5(md5), text));
                case EncryptType.XOR:
                    XOREncrypt xor = new XOREncrypt();
                    return (xor, XOREncryptDecrypt(text, xor));
                default:
                    // NONE, or any value not listed, returns the text unchanged with a null key.
                    return (null, text);
            }
        }

        public static string AESDecryption(string text, AESEncrypt key) => Decrypt(CreateAES(key), text);

        public static string DESDecryption(string text, DESEncrypt key) => Decrypt(CreateDES(key), text);

        public static string MD5Decryption(string text, MD5Encrypt key) => Decrypt(CreateMD5(key), text);

        /// <summary>
        /// XORs each character with the key's characters in turn: the same call encrypts and decrypts.
        /// </summary>
        public static string XOREncryptDecrypt(string text, XOREncrypt key)
        {
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                result.Append((char)(text[i] ^ key.key[i % key.key.Length]));
            }
            return result.ToString();
        }

        private static SymmetricAlgorithm CreateAES(AESEncrypt key)
        {
            Aes aes = Aes.Create();
            // Key and IV are the UTF-8 bytes of the strings. The key must come to 16, 24 or 32
            // bytes and the IV to 16, or the setter throws.
            aes.Key = Encoding.UTF8.GetBytes(key.key);
            aes.IV = Encoding.UTF8.GetBytes(key.iv);
            return aes;
        }

        private static SymmetricAlgorithm CreateDES(DESEncrypt key)
        {
            DES des = DES.Create();
            // DES needs 8 key bytes. The same bytes also become the IV, so decryption needs only
            // the key string.
            des.Key = Encoding.UTF8.GetBytes(key.key);
            des.IV = Encoding.UTF8.GetBytes(key.key);
            return des;
        }

        private static SymmetricAlgorithm CreateMD5(MD5Encrypt key)
        {
            TripleDES tripleDes = TripleDES.Create();
            // MD5 turns a key string of any length into 16 bytes, a valid TripleDES key size. ECB
            // then needs no IV.
            tripleDes.Key = MD5.HashData(Encoding.UTF8.GetBytes(key.key));
            tripleDes.Mode = CipherMode.ECB;
            return tripleDes;
        }

        private static string Encrypt(SymmetricAlgorithm algorithm, string text)
        {
            // Disposes the algorithm when done, so each algorithm built by the Create methods
            // serves exactly one call.
            using (algorithm)
            using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                // Default PKCS7 padding rounds the output up to whole blocks. For example, 5 bytes
                // under AES give 16 cipher bytes, which are 24 Base64 characters.
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static string Decrypt(SymmetricAlgorithm algorithm, string text)
        {
            using (algorithm)
            using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
            {
                byte[] bytes = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}
