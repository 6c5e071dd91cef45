/*
 * Opens the serial port named in the user config and turns its byte stream into whole device
 * responses. The constructor checks the port name and baud rate, attaches the receive handler and
 * opens the port; it marks the connection only when the open succeeds. Incoming bytes collect in
 * _received under a lock, and GetResponseHandler reads each response's length from its first
 * bytes. Each complete response goes to ReceivedData and is then removed. Send writes a built
 * command in one call, and Close closes the port.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using IXVEVAN.Configs;
using IXVEVAN.Exceptions;
using IXVEVAN.Helpers;
using IXVEVAN.MultiLang;
using IXVEVAN.Properties;

namespace IXVEVAN.Comm
{
    /// <summary>
    /// RS232 串口通讯
    /// </summary>
    public class SPort : AbstractComm, IComm
    {
        private readonly SerialPort _port;

        /// <summary>
        /// 未拼成完整应答的字节
        /// </summary>
        private readonly List<byte> _received = new List<byte>();

        public SPort()
            : base()
        {
            var config = UserConfigHelper<UserConfig>.Instance.Comm;
            // A missing port name or a baud rate of zero or less throws CustomException before any
            // port is created. MainWindow.ReportError unwraps it from TargetInvocationException
            // and shows its message as a warning.
            if (string.IsNullOrEmpty(config.Com)) throw new CustomException(MultiLangGloble.GetString("Exception_Message_HasNotSetCom"));
            if (config.BaudRate <= 0) throw new CustomException(MultiLangGloble.GetString("Exception_Message_HasNotSetBaudRate"));

            _port = new SerialPort(config.Com, config.BaudRate);
            _port.DataReceived += Port_DataReceived;
            try
            {
                // An open failure is logged and passed to ErrorHandler rather than thrown, so the
                // object is still created without IsConnected being set here; MainWindow.Connect
                // checks that flag.
                _port.Open();
                IsConnected = true;
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("SPort", ex);
                ErrorHandler(Resources.Exception_Message_DeviceConnectFailure);
            }
        }

        /// <summary>
        /// 串口分几次收到一条应答，拼成完整的应答后交给 ReceivedData
        /// </summary>
        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Only the bytes buffered now are read, and a response may span several events, so
                // bytes are appended to the pending list instead of being parsed at once.
                var buffer = new byte[_port.BytesToRead];
                var count = _port.Read(buffer, 0, buffer.Length);
                // The lock keeps overlapping DataReceived calls from interleaving appends and
                // removals on the pending bytes.
                lock (_received)
                {
                    _received.AddRange(buffer.Take(count));
                    UtilHelper.TrimLeftByteArray(_received);
                    // 最短的应答也有 7 个字节，前 6 个字节足以确定应答的长度
                    while (_received.Count >= 6)
                    {
                        int length;
                        // For example, if the header gives a length of 9 and 7 bytes are pending,
                        // the loop breaks to wait for more. With 12 pending, the first 9 go to
                        // ReceivedData and 3 stay for the next response.
                        GetResponseHandler(_received, out length);
                        if (_received.Count < length) break;
                        ReceivedData(_received.Take(length).ToArray());
                        _received.RemoveRange(0, length);
                    }
                }
            }
            catch (Exception error)
            {
                // Read and parse exceptions are logged and swallowed, and the pending bytes stay
                // as they were.
                Log4NetHelper.Error("SPort", error);
            }
        }

        protected override void Send(List<byte> bs)
        {
            _port.Write(bs.ToArray(), 0, bs.Count);
        }

        public override void Close()
        {
            _port.Close();
        }
    }
}
