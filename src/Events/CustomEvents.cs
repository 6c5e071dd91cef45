/*
 * Event argument types, all deriving from WPF RoutedEventArgs, that carry parsed device replies,
 * channel selection and colour changes, and device errors to their subscribers.
 */
using IXVEVAN.Models.CommModels;
using System;
using System.Collections.Generic;
using System.Windows;

namespace IXVEVAN.Events
{
	/// <summary>
	/// 串口接收响应消息事件参数
	/// </summary>
	public class At4500EventArgs : RoutedEventArgs
	{
		/// <summary>
		/// Holds the raw bytes of a set reply, unparsed, for the subscriber to inspect.
		/// </summary>
		public ResponseModel Response { get; set; }
	}

	/// <summary>
	/// 请求设备时间满的事件参数
	/// </summary>
	public class RequestTimeEventArgs : RoutedEventArgs
	{
		public DateTimeModel DateTime { get; set; }
	}

	/// <summary>
	/// 请求设备类型的事件参数
	/// </summary>
	public class RequestDeviceTypeEventArgs : RoutedEventArgs
	{
		public DeviceTypeModel DeviceType { get; set; }
	}
	/// <summary>
	/// 请求设备状态的事件参数
	/// </summary>
	public class RequestDeviceStateEventArgs : RoutedEventArgs
	{
		public DeviceStateModel DeviceState { get; set; }
	}

	/// <summary>
	/// 请求阈值的事件参数
	/// </summary>
	public class RequestLimitsEventArgs : RoutedEventArgs
	{
		public DeviceLimitsModel DeviceLimits { get; set; }
	}
	/// <summary>
	/// 请求温度单位的事件参数
	/// </summary>
	public class RequestUnitEventArgs : RoutedEventArgs
	{
		public DeviceUnitModel DeviceUnit { get; set; }
	}

	/// <summary>
	/// 请求实时温度的事件参数
	/// </summary>
	public class RequestCurrentDataEventArgs : RoutedEventArgs
	{
		public CurrentDataModel CurrentData{get;set;}
	}

	/// <summary>
	/// 请求连接测试响应的参数
	/// </summary>
	public class RequestConnectTestEventArgs : RoutedEventArgs
	{
		/// <summary>
		/// Filled by copying two fields from the connect test result, rather than by holding the
		/// result object itself.
		/// </summary>
		public string ProductModel{get;set;}
		public int ChannelCount{get;set;}
	}

	/// <summary>
	/// 请求电 参数的事件参数
	/// </summary>
	public class RequestElecParmasEventArgs : RoutedEventArgs
	{
		public ElecParamsModel ElecParams { get; set; }
	}


    #region 近端加的参数
    /// <summary>
    /// Reports a single channel together with its visibility flag.
    /// </summary>
    public class ChannelIsSelectedChangeEventArgs : RoutedEventArgs
    {
        public int ChannelId { get; set; }
        public bool Visible { get; set; }

    }
    /// <summary>
    /// 自定义的通道选择变更事件参数
    /// </summary>
    public class ChannelSelectedChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Keyed by int with a bool value, so one event can report several changed entries at once.
        /// </summary>
        public Dictionary<int, bool> ChangedList { get; set; }
    }

    /// <summary>
    /// 自定义的通道曲线颜色变更事件参数
    /// </summary>
    public class ChannelCurveColorChangedEventArgs : RoutedEventArgs
    {
        public int ChannelId { get; set; }
        /// <summary>
        /// Uses the WPF media colour type, the same type as the colour values in
        /// CurveConfig.CurveColorList.
        /// </summary>
        public System.Windows.Media.Color Color { get; set; }
    }
    #endregion

    /// <summary>
    /// 设备异常事件参数
    /// </summary>
    public class DeviceExceptionEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 异常消息
        /// </summary>
        public string ExceptionMessage { get; set; }
        /// <summary>
        /// 异常代码
        /// </summary>
        public int Code { get; set; }

    }
}
