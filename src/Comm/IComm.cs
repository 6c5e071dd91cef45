using System;
using IXVEVAN.Events;

namespace IXVEVAN.Comm
{
    /// <summary>
    /// 通讯接口（USB、RS232）
    /// </summary>
    public interface IComm
    {
        #region  属性

        /// <summary>
        /// 是否已连接
        /// </summary>
        bool IsConnected { get; set; }

        #endregion
        #region  事件

        /// <summary>
        /// 收到设备配置响应事件
        /// </summary>
        event Action<At4500EventArgs> SetResponse;
        /// <summary>
        /// 收到请求设备时间响应事件
        /// </summary>
        event Action<RequestTimeEventArgs> RequestTimeResponse;
        /// <summary>
        /// 收到请求设备型号响应事件
        /// </summary>
        event Action<RequestDeviceTypeEventArgs> DeviceTypeResponse;
        /// <summary>
        /// 收到请求设备状态响应事件
        /// </summary>
        event Action<RequestDeviceStateEventArgs> DeviceStateResponse;
        /// <summary>
        /// 收到请求设备阈值响应事件
        /// </summary>
        event Action<RequestLimitsEventArgs> RequestLimitsResponse;
        /// <summary>
        /// 收到请求设备温度单位响应事件
        /// </summary>
        event Action<RequestUnitEventArgs> RequestUnitResponse;
        /// <summary>
        /// 接收到实时温度事件
        /// </summary>
        event Action<RequestCurrentDataEventArgs> RequestCurrentDataResponse;
        /// <summary>
        /// 接收到连接测试成功事件
        /// </summary>
        event Action<RequestConnectTestEventArgs> RequestConnectTestResponse;
        /// <summary>
        /// 接收到电参数事件
        /// </summary>
        event Action<RequestElecParmasEventArgs> RequestElecParmasResponse;
        /// <summary>
        /// 设备异常事件
        /// </summary>
        event Action<DeviceExceptionEventArgs> Error;

        #endregion
        #region 方法

        /// <summary>
        /// 设置设备时间
        /// </summary>
        void SetDateTime(DateTime dt);
        /// <summary>
        /// 请求设备时间
        /// </summary>
        void RequestDateTime();
        /// <summary>
        /// 请求设备类型
        /// </summary>
        void RequestDeviceType();
        /// <summary>
        /// 请求设备状态
        /// </summary>
        void RequestDeviceState();
        /// <summary>
        /// 设置阈值
        /// </summary>
        void SetLimits(Int16 min, Int16 max);
        /// <summary>
        /// 请求阈值
        /// </summary>
        void RequestLimits();
        /// <summary>
        /// 设置温度单位
        /// </summary>
        void SetDeviceUnit(Int16 unitType);
        /// <summary>
        /// 请求温度单位
        /// </summary>
        void RequestDeviceUnit();
        /// <summary>
        /// 请求实时测温数据
        /// </summary>
        void RequestCurrentDataBytes();
        /// <summary>
        /// 请求连接测试
        /// </summary>
        void RequestConnectTest();
        /// <summary>
        /// 请求电参数
        /// </summary>
        void RequestElecParams();
        /// <summary>
        /// 关闭通信
        /// </summary>
        void Close();

        #endregion
    }
}
