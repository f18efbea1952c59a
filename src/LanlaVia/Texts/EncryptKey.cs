/*
 * Defines the key types stored in the "_key.strkey" files. The base class holds the key string and
 * generates random keys from fixed alphabets. Each subclass's parameterless constructor fills in a
 * fresh random key, and the other constructor takes a given value.
 */
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

namespace LanlaVia.Texts
{
    /// <summary>
    /// XmlInclude lets an XmlSerializer for EncryptKey write and read each subclass, marking which
    /// one it is so Load can tell them apart.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AESEncrypt))        ]
    [XmlInclude(typeof(DESEncrypt))        ]
    [XmlInclude(typeof(MD5Encrypt))        ]
    [XmlInclude(typeof(XOREncrypt))        ]
    [XmlInclude(typeof(EncryptKey))        ]
    public class EncryptKey
    {
        protected string m_key = "";
        /// <summary>
        /// Key and the public iv field are the members that get serialized; m_key and keyFormat are
        /// not.
        /// </summary>
        public string key { get => m_key; set => m_key = value; }
        /// <summary>
        /// Alphabets chosen by index in GetRandomKey: 0 uppercase, 1 lowercase, 2 digits, 3
        /// letters, 4 letters and digits, 5 adds symbols, 6 uppercase and digits.
        /// </summary>
        private string[] keyFormat = { 
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ",
            "abcdefghijklmnopqrstuvwxyz",
            "0123456789",
            "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz",
            "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789",
            "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%^&*()_+",
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789" };
        /// <summary>
        /// Format must be 0 to 6, or indexing keyFormat throws.
        /// </summary>
        protected string GetRandomKey(int length, int format)
        {
            string chars = keyFormat[format];
            System.Text.StringBuilder result = new System.Text.StringBuilder(length);
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    rng.GetBytes(buffer);
                    // Four random bytes become a uint, taken modulo the alphabet size; with format
                    // 2, a value of 1234567 gives index 7, which is '7'.
                    result.Append(chars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length)]);
                }
            }
            return result.ToString();
        }
    }
    [Serializable]
    public class AESEncrypt : EncryptKey
    {
        public string iv = "";
        public AESEncrypt(string key, string iv)
        {
            m_key = key;
            this.iv = iv;
        }
        /// <summary>
        /// XmlSerializer calls this constructor on load, so the random values here are then
        /// replaced by the stored ones. Key: 32 uppercase letters and digits; IV: 16 digits.
        /// </summary>
        public AESEncrypt()
        {
            m_key = GetRandomKey(32, 6);
            iv = GetRandomKey(16, 2);
        }
    }
    [Serializable]
    public class DESEncrypt : EncryptKey
    {
        public DESEncrypt(string key)
        {
            this.key = key;
        }
        public DESEncrypt()
        {
            key = GetRandomKey(8, 0);
        }
    }
    [Serializable]
    public class MD5Encrypt : EncryptKey
    {
        public MD5Encrypt(string key)
        {
            this.key = key;
        }

        public MD5Encrypt()
        {
            // The int overload of Random.Range excludes its upper bound, so the length is 12 to
            // 21.
            key = GetRandomKey(UnityEngine.Random.Range(12, 22), 5);
        }
    }
    [Serializable]
    public class XOREncrypt : EncryptKey
    {
        public XOREncrypt(string key)
        {
            this.key = key;
        }
        public XOREncrypt()
        {
            // Length is 4 to 11, from letters and digits.
            key = GetRandomKey(UnityEngine.Random.Range(4, 12), 4);
        }
    }
}
