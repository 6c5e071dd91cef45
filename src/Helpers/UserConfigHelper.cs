/*
 * Keeps one lazily loaded settings object of type T, read from config.dat in the current directory
 * with the binary deserializer. A missing file, a null result or any exception during loading all
 * give a default new T(). Save writes the current instance back to the same file, and Reload
 * replaces the instance with a fresh read. ReadConfigs and SetConfigInfo copy property values by
 * name between two objects through reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;

namespace IXVEVAN.Helpers
{
    [Serializable]
    public class UserConfigHelper<T> where T : class, new()
    {
        private static T _instance;
        public static T Instance
        {
            get
            {
                // The instance is loaded on first access. The check is not locked.
                if (_instance == null)
                    _instance = Get();
                return _instance;
            }
        }

        /// <summary>
        /// 获取配置实例
        /// 如果异常情况，返回无参构造
        /// </summary>
        private static T Get()
        {
            try
            {
                var fileFullPath = Helpers.UtilHelper.GetCurrentDirectory() + "config.dat";
                // With no file, defaults are used. config.dat is only created when Save is called.
                if (!File.Exists(fileFullPath))
                {
                    _instance = new T();
                    return _instance;
                }
                //读取
                T t = SerializerHelper.BinaryDeserialize<T>(fileFullPath);
                if (t == null)
                {
                    _instance = new T();
                    return _instance;
                }
                _instance = t;
                return _instance;
            }
            catch (Exception)
            {
                _instance = new T();
                return _instance;
            }
        }

        /// <summary>
        /// 读取配置文件信息
        /// </summary>
        private static void ReadConfigs(T src, T des)
        {
            //读取
            PropertyInfo[] groupsInfo = typeof(T).GetProperties();
            // Each readable and writable top-level property of T is treated as a group object.
            // Groups that are null on src are skipped, and the members of each remaining group are
            // copied into the matching group on des.
            foreach (PropertyInfo group in groupsInfo)
            {
                if (!group.CanRead || !group.CanWrite)
                {
                    continue;
                }
                var groupObjSrc = group.GetValue(src, null);
                if (groupObjSrc == null)
                {
                    continue;
                }
                
                var groupObjDes = group.GetValue(des, null);
                SetConfigInfo(groupObjSrc, groupObjDes);
            }
        }


        private static void SetConfigInfo(object src, object des)
        {
            PropertyInfo[] srcProperties = src.GetType().GetProperties();
            PropertyInfo[] desProperties = des.GetType().GetProperties();
            var srcNames = srcProperties.Select(x => x.Name).ToList();
            // Matching is by property name only, and read-only or write-only properties are
            // skipped. Reference-typed values are assigned, not cloned, so src and des end up
            // sharing those objects.
            foreach (PropertyInfo p in desProperties)
            {
                if (!srcNames.Contains(p.Name))
                {
                    continue;
                }

                if (!p.CanRead || !p.CanWrite)
                {
                    continue;
                }
                var obj = p.GetValue(src, null);
                p.SetValue(des, obj, null);
            }
        }

        public static void Reload()
        {
            // The result replaces the cached instance. Callers still holding the old object keep
            // seeing the old values.
            _instance = Get();
        }

        /// <summary>
        /// 保存配置文件信息
        /// </summary>
        public static void Save()
        {
            // Calling Save before any load writes a default T to the file.
            if (_instance == null)
                _instance = new T();
            var fileFullPath = Helpers.UtilHelper.GetCurrentDirectory() + "config.dat";
            // FileMode.Create in BinarySerialize overwrites config.dat entirely.
            SerializerHelper.BinarySerialize(fileFullPath, _instance);
        }
    }
}
