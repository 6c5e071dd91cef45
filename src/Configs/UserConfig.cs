using IXVEVAN.Helpers;
using IXVEVAN.Models.CommModels;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace IXVEVAN.Configs
{
	#region 通用用户配置
	/// <summary>
	/// 用户设置
	/// </summary>
	[Serializable]
	public class UserConfig
	{
		/// <summary>
		/// Every section is created here, so a newly built config has no null section.
		/// </summary>
		public UserConfig()
		{
			File = new FileConfig();
			Comm = new CommConfig();
			Device = new DeviceConfig();
			Curve = new CurveConfig();
			Measure = new MeasureConfig();
			Channel = new ChannelConfig();
			Lang = new LangConfig();
		}

		/// <summary>
		/// 文件设置
		/// </summary>
		public FileConfig File { get; set; }
		/// <summary>
		/// 串口设置
		/// </summary>
		public CommConfig Comm { get; set; }
		/// <summary>
		/// 设备属性配置
		/// </summary>
		public DeviceConfig Device { get; set; }
		/// <summary>
		/// 曲线配置
		/// </summary>
		public CurveConfig Curve { get; set; }
		/// <summary>
		/// 测量统计配置文件
		/// </summary>
		public MeasureConfig Measure { get; set; }
		/// <summary>
		/// 通道设置
		/// </summary>
		public ChannelConfig Channel { get; set; }
		/// <summary>
		/// 语言设置
		/// </summary>
		public LangConfig Lang { get; set; }
	}
	/// <summary>
	/// 文件设置
	/// </summary>
	[Serializable]
	public class FileConfig
	{
		public FileConfig()
		{
			// Resolved when the object is built, as a data folder under the current directory.
			Folder = System.IO.Path.Combine(Helpers.UtilHelper.GetCurrentDirectory(), "data");
			Prefix = "AUTO";
			// File numbering starts at 1.
			Suffix = 1;
		}
		/// <summary>
		/// 保存路径
		/// </summary>
		public string Folder { get; set; }
		/// <summary>
		/// 保存前辍
		/// </summary>
		public string Prefix { get; set; }
		/// <summary>
		/// 保存后辍
		/// </summary>
		public int Suffix { get; set; }
	}
	/// <summary>
	/// 端口配置
	/// </summary>
	[Serializable]
	public class CommConfig
	{
		public CommConfig()
		{
			// Defaults to USB; 2 selects RS232.
			CommType = 1;
			Com = "";
			BaudRate = 9600;
			// The address is a byte, so it ranges from 0 to 255.
			Adress = 1;
		}

		/// <summary>
		/// 通讯类型 1:usb,2:rs232
		/// </summary>
		public int CommType { get; set; }
		public string Com { get; set; }
		/// <summary>
		/// 波特率
		/// </summary>
		public int BaudRate { get; set; }
		/// <summary>
		/// 地址号
		/// </summary>
		public byte Adress { get; set; }
	}
	/// <summary>
	/// 设备属性设置
	/// </summary>
	[Serializable]
	public class DeviceConfig
	{
		public DeviceConfig()
		{
			// Starts as an empty list, not null.
			Identifier = new List<byte>();
			Fendu = 1;
			Unit = 1;
			initUnit = 1;
			State = 0;
			// Defaults to the local time at construction, not to a value read from the device.
			DeviceDate = DateTime.Now;
		}

        /// <summary>
        /// 产品标识，F7，80，80
        /// </summary>
        public List<byte> Identifier { get; set; }
        /// <summary>
        /// 产品型号
        /// </summary>
        public string ProductModel { get; set; }
        /// <summary>
        /// 通道数量
        /// </summary>
        public int ChannelCount { get; set; }
        /// <summary>
        /// 当前精度
        /// </summary>
        public int Fendu { get; set; }
        /// <summary>
        /// 温度单位
        /// </summary>
        public int Unit { get; set; }
        /// <summary>
        /// 初始化时的温度单位
        /// </summary>
        public int initUnit { get; set; }
        /// <summary>
        /// 采样状态
        /// </summary>
        public int State { get; set; }
        /// <summary>
        /// 采样时间
        /// </summary>
        public DateTime DeviceDate { get; set; }
    }
    /// <summary>
    /// 曲线设置
    /// </summary>
    [Serializable]
	public class CurveConfig
	{
		public CurveConfig()
		{
			// CurveColorList is not set here and stays null until assigned.
			CurveType = 1;
			CurveThickness = 1;
			TimeLine = 1;
			XlineGrid = 10;
			YlineGridMin = 0;
			// The default Y axis spans 0 to 200.
			YlineGridMax = 200;
			CurveTrack = 1;
		}

		/// <summary>
		/// 曲线类型 1:直线 2:曲线
		/// </summary>
		public int CurveType { get; set; }
		/// <summary>
		/// 曲线粗细
		/// </summary>
		public int CurveThickness { get; set; }
		/// <summary>
		/// 时间轴设置
		/// </summary>
		public int TimeLine { get; set; }
		/// <summary>
		/// 坐标轴 X轴横格数
		/// </summary>
		public int XlineGrid { get; set; }
		/// <summary>
		/// Y轴最小值
		/// </summary>
		public int YlineGridMin { get; set; }
		/// <summary>
		/// Y轴最大值
		/// </summary>
		public int YlineGridMax { get; set; }
		/// <summary>
		/// 曲线轨迹
		/// </summary>
		public int CurveTrack { get; set; }

		/// <summary>
		/// 曲线色列表
		/// </summary>
		public Dictionary<int ,Color> CurveColorList { get; set; }
	}

	/// <summary>
	/// 测量统计配置参数
	/// </summary>
	[Serializable]
	public class MeasureConfig
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public MeasureConfig()
		{
			Interval = 1000;
		}

		/// <summary>
		/// 曲线更新时间间隔
		/// </summary>
		public int Interval { get; set; }

	}

	/// <summary>
	/// 通道配置参数
	/// </summary>
	[Serializable]
	public class ChannelConfig
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public ChannelConfig()
		{
			Channels = new List<ChannelModel>();
			// Always 128 entries, whatever ChannelCount says. Ids run 1 to 128 and names pad to
			// three digits: 7 gives 007, and 128 stays 128.
			for(var i = 0; i < 128; i++)
			{
				var no = i + 1;
				Channels.Add(new ChannelModel()
				{
					ChannelId = (Int16)no,
					ChannelName = no.ToString().PadLeft(3, '0'),
					IsSelected = false,
				});
			}
		}

		/// <summary>
		/// 通道列表
		/// </summary>
		public List<ChannelModel> Channels { get; set; }
	}

	/// <summary>
	/// 语言配置参数
	/// </summary>
	[Serializable]
	public class LangConfig
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public LangConfig()
		{
			// Defaults to Chinese; 2 selects English.
			Lang = 1;
		}
		/// <summary>
		/// 语言
		/// 1:中文
		/// 2:英语
		/// </summary>
		public int Lang { get; set; }
	}


	#endregion
}
