/*
 * Reads two device identifiers and a connect-once flag from the application's appSettings, and
 * writes settings back to the executable's configuration file. The reads catch configuration
 * errors and fall back to an empty string or false. UpdateAppSettings lets its errors reach the
 * caller. SetIsConnectDeviceOnce calls it and logs any error instead.
 */
using System;
using System.Configuration;
using System.Linq;

namespace IXVEVAN.Helpers
{
    public class AppSettingsHelper
    {
        /// <summary>
        /// 获取设备的VendorId
        /// </summary>
        /// <returns></returns>
        public static string GetVendorId()
        {
            try
            {
                // The AppSettings indexer returns null, not an empty string, when the key is
                // absent. The empty string below is returned only when reading the configuration
                // throws.
                return ConfigurationManager.AppSettings["VendorId"];
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取设备的ProductId
        /// </summary>
        /// <returns></returns>
        public static string GetProductId()
        {
            try
            {
                return ConfigurationManager.AppSettings["ProductId"];
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取是否只搜索一次USB通讯设备
        /// </summary>
        public static bool IsConnectDeviceOnce()
        {
            try
            {
                string value = ConfigurationManager.AppSettings["IsConnectDeviceOnce"];
                // A missing key leaves value null, so ToLower throws and the catch returns false.
                // The comparison ignores case, so "True" and "TRUE" both count as true.
                return value.ToLower() == "true";
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 更新是否只搜索一次USB通讯设备
        /// </summary>
        public static void SetIsConnectDeviceOnce(bool b)
        {
            try
            {
                // Stores "true" or "false" in lower case, the same form IsConnectDeviceOnce
                // compares against.
                UpdateAppSettings("IsConnectDeviceOnce", b.ToString().ToLower());
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("AppSettingsHelper.SetIsConnectDeviceOnce", ex);
            }
        }

        /// <summary>
        /// 更新AppSettings配置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void UpdateAppSettings(string key, string value)
        {
            Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // A missing key is added with an empty value first, so the indexer on the next line
            // finds an element to assign.
            if (!cfa.AppSettings.Settings.AllKeys.Contains(key))
                cfa.AppSettings.Settings.Add(key, "");
            cfa.AppSettings.Settings[key].Value = value;
            cfa.Save();
            // Save has already written the file. RefreshSection then drops the cached appSettings,
            // so the next ConfigurationManager.AppSettings read returns the new value instead of
            // the one loaded earlier.
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
