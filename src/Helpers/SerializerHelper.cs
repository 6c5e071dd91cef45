/*
 * Saves objects to files and loads them back in three formats: binary via BinaryFormatter, XML via
 * XmlSerializer, and JSON via Newtonsoft.Json. Binary reads go through ConfigTypesBinder, which
 * throws for any type outside a fixed allow list. The XmlSerialize overload that returns a string
 * writes to a temporary file in the current directory, reads the text back and then deletes the
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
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
            // FileMode.Create truncates an existing file. FileShare.ReadWrite lets other handles
            // open the file while it is being written.
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                BinaryFormatter seriallizer = new BinaryFormatter();
                seriallizer.Serialize(fs, obj);
            }
        }

        /// <summary>
        /// 二进制反序列化
        /// </summary>
        public static T BinaryDeserialize<T>(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Every type named in the stream is resolved through ConfigTypesBinder. A type
                // outside its allow list makes Deserialize throw SerializationException.
                BinaryFormatter deserializer = new BinaryFormatter() { Binder = new ConfigTypesBinder() };
                // The cast throws InvalidCastException if the stored root object is not a T.
                T obj = (T)deserializer.Deserialize(fs);
                return obj;
            }
        }

        /// <summary>
        /// Xml序列化
        /// </summary>
        public static void XmlSerialize(string filename, object obj)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                // Uses the object's runtime type, so a derived object is written with its own
                // members. A null obj throws here.
                XmlSerializer ser = new XmlSerializer(obj.GetType());
                ser.Serialize(fs, obj);
            }
        }

        /// <summary>
        /// Xml反序列化
        /// </summary>
        public static T XmlDeserialize<T>(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // The reader uses typeof(T). A file written from a derived runtime type must be
                // read back with a T that matches the root element.
                XmlSerializer ser = new XmlSerializer(typeof(T));
                T obj = (T)ser.Deserialize(fs);
                return obj;
            }
        }

        /// <summary>
        /// Xml序列化
        /// </summary>
        public static string XmlSerialize(object obj)
        {
            // The first 8 bytes of a new Guid, read as an Int64, make a random file name. The
            // number can be negative, giving names like "-4127...txt".
            string guid = BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0).ToString();
            var filename = Helpers.UtilHelper.GetCurrentDirectory() + guid + ".txt";
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                XmlSerializer ser = new XmlSerializer(obj.GetType());
                ser.Serialize(fs, obj);
            }

            // The returned string is the complete XML document, including its declaration, exactly
            // as XmlSerializer wrote it.
            string content = File.ReadAllText(filename);
            File.Delete(filename);
            return content;
        }

        /// <summary>
        /// Json序列化
        /// </summary>
        public static void JsonSerialize(string filename, object obj)
        {
            // Default JsonConvert settings are used, so no type names are written and formatting
            // is not indented.
            string jsonText = JsonConvert.SerializeObject(obj);
           
            // Encoding.UTF8 makes File.WriteAllText write a byte order mark before the text.
            File.WriteAllText(filename, jsonText, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Json反序列化
        /// </summary>
        public static T JsonDeserialize<T>(string filename)
        {
             string jsonText = File.ReadAllText(filename);
             // Returns null for a file that contains the JSON literal null.
             return JsonConvert.DeserializeObject<T>(jsonText);
        }

        /// <summary>
        /// 二进制反序列化只接受配置文件中的类型：本程序的类型、基本类型、泛型集合和颜色
        /// </summary>
        private class ConfigTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Open generic definitions, matched by full name including the arity suffix; List`1 is
            /// List&lt;T&gt;.
            /// </summary>
            private static readonly string[] Generics =
            {
                "System.Collections.Generic.List`1",
                "System.Collections.Generic.Dictionary`2",
                "System.Collections.Generic.KeyValuePair`2",
                "System.Collections.Generic.GenericEqualityComparer`1"
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // typeName plus assemblyName is an assembly-qualified lookup, and it gives null if
                // the type cannot be loaded. Both null and disallowed types throw, using the type
                // name as the message.
                var type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException(typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // An array is judged by its element type, recursively, so int[][] is allowed
                // because int is.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                // A generic type must come from the core library, have its definition in Generics,
                // and have every type argument allowed. For example, List<string> passes, and
                // Dictionary<string, Uri> fails on Uri.
                if (type.IsGenericType)
                    return type.Assembly == typeof(object).Assembly && Generics.Contains(type.GetGenericTypeDefinition().FullName)
                        && type.GetGenericArguments().All(IsAllowed);
                // Every type from this program's own assembly is accepted, including its enums and
                // nested types.
                if (type.Assembly == typeof(SerializerHelper).Assembly)
                    return true;
                // From PresentationCore only Color and its nested types pass. Any other WPF type
                // fails here.
                if (type.Assembly.GetName().Name == "PresentationCore")
                    return type.FullName == "System.Windows.Media.Color" || type.FullName.StartsWith("System.Windows.Media.Color+");
                // The remaining accepted types are CLR primitives, string, decimal and DateTime.
                // Enums from other assemblies are not primitive and are rejected.
                return type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
            }
        }
    }
}
