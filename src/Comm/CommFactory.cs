/*
 * Hands out a shared IComm of type T through Instance, creating it on first use and replacing it
 * with a new T whenever the held object is of another type or reports not connected. DestroyComm
 * strips the held object's event handlers. The field is static in a generic class, so each closed
 * CommFactory<T> keeps its own instance.
 */
using System;
using IXVEVAN.Helpers;

namespace IXVEVAN.Comm
{
    public class CommFactory<T> where T : IComm, new()
    {
        #region Public Properties

        // 通讯实例（外部统一使用这个属性进行通讯）
        // 允许在编译的时候决定使用哪种通讯方式
        public static IComm Instance
        {
            get { return GetComm(); }
        }

        #endregion Public Properties

        #region Private Fields

        // DI实例对象
        private static IComm _instance;

        #endregion Private Fields

        #region Private Methods

        // 获取通讯实例
        // 使用的时候限制是实现通讯接口的新实例，由T定义
        // 通过DI实例进行相应调用
        // 如果该类的_instance类型不匹配T的，就创建T类型实例
        // 如果_instance实例已经连接，则返回已有实例
        // 否则创建新的T的实例返回
        private static IComm GetComm()
        {
            if (_instance == null) _instance = new T();
            else
            {
                if (typeof(T) != _instance.GetType())
                {
                    UtilHelper.ClearAllEvents(_instance);
                    _instance = new T();
                }
                else
                {
                    // A disconnected instance is dropped without clearing its events, so every
                    // read of Instance while disconnected yields a fresh T.
                    if (!_instance.IsConnected)
                    {
                        _instance = new T();
                    }
                }
            }
            return _instance;
        }

        #endregion Private Methods

        public static void DestroyComm()
        {
                try
                {
                    
                    // The instance itself is kept, and nothing is disconnected or reset. Events
                    // are cleared only while it reports connected, and any exception here is
                    // swallowed.
                    if(_instance == null || !_instance.IsConnected)
                        return;
                    UtilHelper.ClearAllEvents(_instance);
                }
                catch (Exception )
                {
                }
            
        }
    }
}
