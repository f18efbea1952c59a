/*
 * Writes objects to disk as XML, optionally encrypted, and reads them back. Save serializes the
 * object and passes it to Texts.GetEncryptKey, which returns a key and the text to write. When
 * encryption is requested, the key is written beside the data as "<name>_key.strkey". Load looks
 * for that companion file and, if it exists, uses the key's runtime type to pick the matching
 * decryption before deserializing. Both Save and Load build the key path the same way, so saved
 * pairs are found again.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using LanlaVia.Texts;
using UnityEngine;
namespace LanlaVia.Saves
{
    public class Saves
    {
        public static string SerializeObject<T>(T obj)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            // The serializer writes into an in-memory writer, so the XML comes back as a string
            // rather than going straight to a file.
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, obj);
                return writer.ToString();
            }
        }

        public static T DeserializeObject<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (StringReader reader = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (T)serializer.Deserialize(xmlReader);
            }
        }
        public static void Save<T>(T obj, string path, EncryptType encryptType = EncryptType.NONE)
        {
            string serialized = SerializeObject(obj);
            // Item1 is the key that is exported; Item2 is the text that is written as the save
            // data.
            var encodeData = LanlaVia.Texts.Texts.GetEncryptKey(encryptType, serialized);
            // With NONE, no key file is written, so Load later reads the data as plain XML.
            if (encryptType != EncryptType.NONE)
            {
                ExportEncryptKey(path, encodeData.Item1);
            }
            File.WriteAllText(path, encodeData.Item2);
            // Asks Unity to open the folder that holds the save.
            Application.OpenURL(Path.GetDirectoryName(path));
        }
        public static T Load<T>(string path)
        {
            var directory=Path.GetDirectoryName(path);
            var fileName=Path.GetFileNameWithoutExtension(path);

            // Built the same way as in ExportEncryptKey: for "saves/slot1.xml" this gives
            // "saves/slot1_key.strkey".
            string keyPath = Path.Combine(directory, fileName + "_key.strkey");
            string data = File.ReadAllText(path);
            string res=data;
            // If there is no key file, the raw file text is deserialized directly.
            if (File.Exists(keyPath))
            {
                string keyContent = File.ReadAllText(keyPath);
                EncryptKey key = DeserializeObject<EncryptKey>(keyContent);
                // The key deserializes to its concrete subclass through the XmlInclude list on
                // EncryptKey; any other type leaves the data undecrypted.
                if(key is AESEncrypt aesKey)
                {
                    res = LanlaVia.Texts.Texts.AESDecryption(data, aesKey);
                }
                else if(key is DESEncrypt desKey)
                {
                    res = LanlaVia.Texts.Texts.DESDecryption(data, desKey);
                }
                else if (key is MD5Encrypt md5Key)
                {
                    res = LanlaVia.Texts.Texts.MD5Decryption(data, md5Key);
                }
                else if (key is XOREncrypt xorKey)
                {
                    res = LanlaVia.Texts.Texts.XOREncryptDecrypt(data, xorKey);
                }
            }
            return DeserializeObject<T>(res);
        }
        public static void ExportEncryptKey(string path, EncryptKey encrypt)
        {
            var directory = Path.GetDirectoryName(path);
            var fileName = Path.GetFileNameWithoutExtension(path);
            string keyPath = Path.Combine(directory, fileName + "_key.strkey");
            var serialized = SerializeObject(encrypt);
            File.WriteAllText(keyPath, serialized);
        }
    }
}
