// 替身：UsbHid 库（UsbHidDevice、CommandMessage），以 NuGet 包 HidSharp 实现：
// Connect 按 VendorId/ProductId 打开设备并在后台线程读取输入报告，SendMessage 写输出报告。
using System;
using System.IO;
using System.Linq;
using System.Threading;
using HidSharp;
using UsbHid.USB.Classes.Messaging;

namespace UsbHid
{
    /// <summary>
    /// USB HID 设备
    /// </summary>
    public class UsbHidDevice : IDisposable
    {
        private readonly int _vendorId;
        private readonly int _productId;
        private HidStream _stream;
        private Thread _readThread;

        public UsbHidDevice(int vendorId, int productId)
        {
            _vendorId = vendorId;
            _productId = productId;
        }

        public event Action OnConnected;
        public event Action OnDisConnected;
        public event Action<byte[]> DataReceived;

        public bool IsDeviceConnected { get; private set; }

        /// <summary>
        /// 打开设备并开始读取
        /// </summary>
        public bool Connect()
        {
            var device = DeviceList.Local.GetHidDeviceOrNull(_vendorId, _productId);
            HidStream stream;
            if (device == null || !device.TryOpen(out stream)) return false;
            stream.ReadTimeout = Timeout.Infinite;
            _stream = stream;
            IsDeviceConnected = true;
            _readThread = new Thread(() => ReadReports(stream, device.GetMaxInputReportLength())) { IsBackground = true };
            _readThread.Start();
            OnConnected?.Invoke();
            return true;
        }

        private void ReadReports(HidStream stream, int length)
        {
            var buffer = new byte[length];
            try
            {
                while (true)
                {
                    var count = stream.Read(buffer, 0, buffer.Length);
                    // 第一个字节是报告号
                    if (count > 1) DataReceived?.Invoke(buffer.Skip(1).Take(count - 1).ToArray());
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is TimeoutException)
            {
                if (!IsDeviceConnected) return;
                IsDeviceConnected = false;
                OnDisConnected?.Invoke();
            }
        }

        /// <summary>
        /// 写输出报告：报告号，再是数据，补零到报告长度
        /// </summary>
        public bool SendMessage(CommandMessage message)
        {
            if (_stream == null) return false;
            var report = new byte[Math.Max(_stream.Device.GetMaxOutputReportLength(), message.MessageData.Length + 1)];
            report[0] = message.ReportId;
            Array.Copy(message.MessageData, 0, report, 1, message.MessageData.Length);
            _stream.Write(report);
            return true;
        }

        public void Disconnect()
        {
            IsDeviceConnected = false;
            _stream?.Close();
            _stream = null;
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}

namespace UsbHid.USB.Classes.Messaging
{
    /// <summary>
    /// 发送给设备的报告
    /// </summary>
    public class CommandMessage
    {
        public CommandMessage(byte reportId, byte[] data)
        {
            ReportId = reportId;
            MessageData = data;
        }

        public byte ReportId { get; private set; }

        public byte[] MessageData { get; private set; }
    }
}
