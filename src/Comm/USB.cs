/*
 * Carries AbstractComm traffic over a USB HID device whose vendor and product ids come from app
 * settings. The constructor hooks the device's events and connects. Incoming bytes go through
 * Device_DataReceived into the base ReceivedData. Outgoing bytes from the base arrive in Send, are
 * wrapped in a CommandMessage and written to the device. Close disconnects and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using IXVEVAN.Exceptions;
using IXVEVAN.Helpers;
using IXVEVAN.MultiLang;
using UsbHid;
using UsbHid.USB.Classes.Messaging;
using IXVEVAN.Properties;

namespace IXVEVAN.Comm
{
    public class USB : AbstractComm, IComm
    {
        /// <summary>
        /// Static, so both counters add up across every USB instance for the life of the process;
        /// they only feed console tracing.
        /// </summary>
        private static int SendTimes = 0; 
        private static int ReceivedTimes = 0;


        public event Action<RoutedEventArgs> Connected;
        public event Action<RoutedEventArgs> Disconnected;

        public USB()
            : base()
        {
            // The first Device access creates the device from settings and can throw
            // CustomException; handlers are attached before Connect so events raised during it are
            // handled.
            Device.OnConnected += Device_OnConnected;
            Device.OnDisConnected += Device_OnDisConnected;
            Device.DataReceived += Device_DataReceived;

            Device.Connect();
            IsConnected = Device.IsDeviceConnected;

            // A failed connect is reported through ErrorHandler instead of being thrown here.
            if (!Device.IsDeviceConnected)
            {
                ErrorHandler(Resources.Exception_Message_DeviceConnectFailure);
            }
        }

        private void Device_DataReceived(byte[] data)
        {
            try
            {
                ReceivedTimes += 1;
                Console.WriteLine("接收次数：" + ReceivedTimes);

                // Empty payloads are counted but not forwarded.
                if (data.Length == 0) return;

                ReceivedData(data);
            }
            catch (Exception error)
            {
                // Failures from ReceivedData are logged and swallowed here.
                Helpers.Log4NetHelper.Error("USB", error);
            }
        }

        private void Device_OnDisConnected()
        {
            if (Disconnected != null) Disconnected(new System.Windows.RoutedEventArgs());
        }

        private void Device_OnConnected()
        {
            if (Connected != null) Connected(new System.Windows.RoutedEventArgs());
        }

        private UsbHidDevice _device = null;
        /// <summary>
        /// Built lazily on first access and cached; while either id is missing, every access throws
        /// again.
        /// </summary>
        private UsbHidDevice Device
        {
            get
            {
                if (_device == null)
                {
                    string vendorId = AppSettingsHelper.GetVendorId();
                    if (string.IsNullOrEmpty(vendorId)) throw new CustomException(MultiLangGloble.GetString("Exception_Message_NotFoundVendorId"));

                    string productId = AppSettingsHelper.GetProductId();
                    if (string.IsNullOrEmpty(productId)) throw new CustomException(MultiLangGloble.GetString("Exception_Message_NotFoundProductId"));

                    var iVendorId = UtilHelper.StringToInt16(vendorId);
                    var iProductId = UtilHelper.StringToInt16(productId);
                    _device = new UsbHidDevice(iVendorId, iProductId);
                }

                return _device;
            }
        }

        protected override void Send(List<byte> bytes)
        {
            SendTimes += 1;
            Console.WriteLine("发送次数：" + SendTimes);

            CommandMessage cmd = new CommandMessage(0, bytes.ToArray());
            // Bytes 0x01, 0xAB give " 01 AB", and Substring(1) removes the leading space to leave
            // "01 AB".
            String content = cmd.MessageData.Aggregate("", (current, item) => current + " " + item.ToString("X2")).Substring(1);
            Console.WriteLine("Send Data:" + content);

            _device.SendMessage(cmd);
        }

        public override void Close()
        {
            Device.Disconnect();
            Device.Dispose();
        }
    }
}
