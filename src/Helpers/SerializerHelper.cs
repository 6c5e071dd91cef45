using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;

namespace IXVEVAN.Helpers
{
    /// <summary>
    /// 序列化帮助类
    /// </summary>
    public class SerializerHelper
    {
        /// <summary>
        /// 二进制序列化
        /// </summary>
        public static void BinarySerialize(string filename, object obj)
        {
            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            BinaryFormatter seriallizer = new BinaryFormatter();
            seriallizer.Serialize(fs, obj);
            fs.Close();
        }

        /// <summary>
        /// 二进制反序列化
        /// </summary>
        public static T BinaryDeserialize<T>(string filename)
        {
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryFormatter deserializer = new BinaryFormatter();
            T obj = (T)deserializer.Deserialize(fs);
            fs.Close();
            return obj;
        }

        /// <summary>
        /// Xml序列化
        /// </summary>
        public static void XmlSerialize(string filename, object obj)
        {
            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            XmlSerializer ser = new XmlSerializer(obj.GetType());
            ser.Serialize(fs, obj);
            fs.Close();
        }

        /// <summary>
        /// Xml反序列化
        /// </summary>
        public static T XmlDeserialize<T>(string filename)
        {
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            XmlSerializer ser = new XmlSerializer(typeof(T));
            T obj = (T)ser.Deserialize(fs);
            fs.Close();
            return obj;
        }

        /// <summary>
        /// Xml序列化
        /// </summary>
        public static string XmlSerialize(object obj)
        {
            string guid = BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0).ToString();
            var filename = Helpers.UtilHelper.GetCurrentDirectory() + guid + ".txt";
            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            Type t = obj.GetType();
            XmlSerializer ser = new XmlSerializer(t);
            ser.Serialize(fs, obj);
            fs.Close();

            string content = File.ReadAllText(filename);
            File.Delete(filename);
            return content;
        }

        /// <summary>
        /// Json序列化
        /// </summary>
        public static void JsonSerialize(string filename, object obj)
        {
            string jsonText = JsonConvert.SerializeObject(obj);
           
            File.WriteAllText(filename, jsonText, System.Text.Encoding.Default);
        }

        /// <summary>
        /// Json反序列化
        /// </summary>
        public static T JsonDeserialize<T>(string filename)
        {
             string jsonText = File.ReadAllText(filename);
             return (T)JsonConvert.DeserializeObject<T>(jsonText);
        }
    }
}
