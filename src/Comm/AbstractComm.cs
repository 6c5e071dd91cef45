/*
 * Turns the device's byte stream into typed events. Derived classes supply Send and Close, and
 * pass each received chunk to ReceivedData, which queues it under _readBufferSyn. A background
 * task started by the constructor polls that queue, takes chunks in arrival order through
 * GetAResponse and hands each one to AnalyseResponse. AnalyseResponse copies and trims the chunk,
 * then lets GetResponseHandler pick a handler and a frame length from the header bytes. It cuts
 * that many bytes off and calls the handler, which parses the frame with Command and raises its
 * event on the background task's thread. The public request methods only build a command with
 * Command and send it.
 */
using IXVEVAN.Configs;
using IXVEVAN.Events;
using IXVEVAN.Helpers;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace IXVEVAN.Comm
{
    public abstract class AbstractComm
    {
        /// <summary>
        /// 读取缓冲区
        /// </summary>
        protected object _readBufferSyn = new object();
        /// <summary>
        /// 读取缓冲区任务
        /// </summary>
        protected Task _analyseTask;
        #region  属性

        /// <summary>
        /// 是否已连接
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// 读取缓冲数据
        /// </summary>
        protected virtual List<List<byte>> ReadBuffer { get; set; }

        #endregion
        #region  事件

        /// <summary>
        /// 收到设备配置响应事件
        /// </summary>
        public event Action<At4500EventArgs> SetResponse;
        /// <summary>
        /// 收到请求设备配置响应事件
        /// </summary>
        public event Action<RequestTimeEventArgs> RequestTimeResponse;
        /// <summary>
        /// 收到请求设备型号响应事件
        /// </summary>
        public event Action<RequestDeviceTypeEventArgs> DeviceTypeResponse;
        /// <summary>
        /// 收到请求设备连接测试响应事件
        /// </summary>
        public event Action<RequestDeviceStateEventArgs> DeviceStateResponse;
        /// <summary>
        /// 收到请求设备阈值响应事件
        /// </summary>
        public event Action<RequestLimitsEventArgs> RequestLimitsResponse;
        /// <summary>
        /// 收到请求设备温度单位响应事件
        /// </summary>
        public event Action<RequestUnitEventArgs> RequestUnitResponse;

        /// <summary>
        /// 接收到实时温度事件
        /// </summary>
        public event Action<RequestCurrentDataEventArgs> RequestCurrentDataResponse;

        /// <summary>
        /// 接收到连接测试成功事件
        /// </summary>
        public event Action<RequestConnectTestEventArgs> RequestConnectTestResponse;

        /// <summary>
        /// 接下到电参数设置事件
        /// </summary>
        public event Action<RequestElecParmasEventArgs> RequestElecParmasResponse;

        /// <summary>
        /// 设备异常事件
        /// </summary>
        public event Action<DeviceExceptionEventArgs> Error;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public AbstractComm()
        {

            // Starts empty; ReceivedData still recreates the list if it is found null.
            ReadBuffer = new List<List<byte>>();
            // The loop below has no exit and catches its own exceptions, so this task keeps
            // running until the process ends.
            _analyseTask = Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    try
                    {
                        // The 1 ms sleep stops the empty-queue check from spinning a thread at
                        // full speed.
                        Thread.Sleep(1);
                        // Checked without the lock by its count, which never throws while the
                        // receive thread adds; GetAResponse takes the lock before touching the list.
                        if (ReadBuffer.Count == 0)
                            continue;
                        // Drains every queued chunk before sleeping again; GetAResponse returns an
                        // empty list once the queue is empty, which ends this inner loop.
                        while (true)
                        {
                            var source = GetAResponse();
                            if (source != null && source.Any())
                                AnalyseResponse(source);
                            else
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Anything thrown outside AnalyseResponse's own catch is logged here, and
                        // the outer loop carries on, so later chunks are still processed.
                        Helpers.Log4NetHelper.Error("AbstractComm.AbstractComm Task", ex);

                    }
                }
            });
        }

        #region 实例方法

        /// <summary>
        /// 数据接收完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var source = GetAResponse();
            if (source != null & source.Any())
                AnalyseResponse(source);
        }

        /// <summary>
        /// 设置设备时间
        /// </summary>
        public void SetDateTime(DateTime dt)
        {
            // Request methods only send; replies come back later through the events.
            var req = Command.SetDateTimeBytes(dt);
            //发送指令
            Send(req);
        }

        /// <summary>
        /// 请求设备时间
        /// </summary>
        public void RequestDateTime()
        {
            var data = Command.RequestDateTimeBytes();
            Send(data);
        }

        /// <summary>
        /// 请求设备类型
        /// </summary>
        public void RequestDeviceType()
        {
            var data = Command.RequestDeviceType();
            Send(data);
        }
        /// <summary>
        /// 请求设备连接
        /// </summary>
        public void RequestDeviceState()
        {
            var data = Command.RequestDeviceStateBytes();
            Send(data);
        }
        /// <summary>
        /// 设置阈值
        /// </summary>
        public void SetLimits(Int16 min, Int16 max)
        {
            // min and max are passed to Command as given, with no ordering or range check here.
            var data = Command.SetLimitsBytes(min, max);
            //发送指令
            Send(data);
        }

        /// <summary>
        /// 请求阈值
        /// </summary>
        public void RequestLimits()
        {
            var data = Command.RequestLimitsBytes();
            Send(data);
        }

        /// <summary>
        /// 设置温度单位
        /// </summary>
        /// <param name="unitType">0:C 1: F</param>
        public void SetDeviceUnit(Int16 unitType)
        {
            // unitType is passed through unchecked.
            var data = Command.SetDeviceUnitBytes(unitType);
            //发送指令
            Send(data);
        }

        /// <summary>
        /// 请求温度单位
        /// </summary>
        public void RequestDeviceUnit()
        {
            var data = Command.RequestDeviceUnitBytes();
            Send(data);
        }

        /// <summary>
        /// 请求实时测温数据
        /// </summary>
        public void RequestCurrentDataBytes()
        {
            var data = Command.RequestCurrentDataBytes();
            Send(data);
        }
        /// <summary>
        /// 请求连接测试
        /// </summary>
        public void RequestConnectTest()
        {
            var data = Command.RequestConnectTestDataBytes();
            Send(data);
        }

        /// <summary>
        /// 请求电参数
        /// </summary>
        public void RequestElecParams()
        {
            var data = Command.RequestElecParamsDataBytes();
            Send(data);
        }
        #endregion

        #region 实现方法

        /// <summary>
        /// 发送指令
        /// </summary>
        /// <param name="bs"></param>
        protected abstract void Send(List<byte> bs);

        /// <summary>
        /// 关闭通信
        /// </summary>
        public abstract void Close();



        #region 处理响应消息

        /// <summary>
        /// 处理响应消息
        /// </summary>
        /// <param name="source"></param>
        protected virtual void AnalyseResponse(List<byte> source)
        {
            try
            {
                // Works on a copy, so the trimming and cutting below leave the list taken from the
                // queue untouched.
                var data = source.ToList();
                //去除高位的0
                TrimReadBuffer(data);
                //取出返回数据的长度

                int length;
                // GetResponseHandler reads fixed positions 1 to 5 of the trimmed copy, so the trim
                // has to run first.
                var handler = GetResponseHandler(data, out length);

                // Any bytes past the frame in this chunk are dropped.
                var list = new List<byte>();
                // GetBytes removes the frame from data as it copies. If length is more than what
                // arrived, RemoveRange throws, the catch below logs it and the whole chunk is
                // dropped without an event.
                list.AddRange(GetBytes(data, length));
                handler(list);

            }
            catch (Exception ex)
            {
                // Errors here, including ones thrown by event subscribers inside handler, reach
                // only the debug output; nothing is raised through Error.
                System.Diagnostics.Debug.WriteLine("Analyse Response Error:" + ex.Message + "\r\n" + ex.StackTrace);
            }

        }
        /// <summary>
        /// 按应答回显的功能码、寄存器地址和数量找出处理方法和应答长度；
        /// 温度单位应答为 [地址][03][02][值][CRC]，其余为实时数据
        /// </summary>
        protected Action<List<byte>> GetResponseHandler(List<byte> data, out int length)
        {
            // This is the default length for a read reply: byte 2 is the data byte count, plus
            // three header bytes and two trailing bytes. For example, a count of 4 gives 4 + 5 =
            // 9.
            length = data[2] + 5;
            // Write replies are matched by function code alone and take the fixed
            // CommPackageLength, ahead of any register check.
            if (data[1] == InstructionSet.WriteByte)
            {
                length = InstructionSet.CommPackageLength;
                return ReceivedSetResponse;
            }
            // BitConverter.ToString gives upper-case hex joined by hyphens, so bytes C0 00 00 04
            // at positions 2 to 5 match the first case. A chunk shorter than six bytes just yields
            // a shorter string and falls through.
            switch (BitConverter.ToString(data.Skip(2).Take(4).ToArray()))
            {
                case "C0-00-00-04":
                    length = InstructionSet.DateTimePackageLength;
                    return RequestTimeResponseHandler;
                case "C0-20-00-01":
                    length = InstructionSet.DeviceTypePackageLength;
                    return RequestDeviceTypeResponseHandler;
                case "C0-10-00-01":
                    length = InstructionSet.DeviceStatePackageLength;
                    return RequestDeviceStateResponseHandler;
                case "01-01-00-02":
                    length = InstructionSet.DeviceLimitsPackageLength;
                    return RequestLimitsResponseHandler;
                case "80-10-00-06":
                    length = InstructionSet.ElecParamsPackageLength;
                    return RequestElecParamsResponseHandler;
                case "EE-EE-EE-EE":
                    length = InstructionSet.ConnectTestPackageLength;
                    return RequestConnectTestResponseHandler;
            }
            // Only frames not matched above reach this point. A byte count of 2 is taken as the
            // unit reply and keeps the computed length of 2 + 5 = 7; any other count is treated as
            // real-time data of data[2] + 5 bytes.
            if (data[2] == 0x02) return RequestDeviceUnitResponseHandler;
            return RequestCurrentDataResponseHandler;
        }

        /// <summary>
        /// 处理消息头，去除信息头中的00
        /// CMD指令有一/两位，后边的数据只有一位的，需要添08 加到前头。
        /// </summary>
        /// <param name="bs"></param>
        protected virtual void TrimReadBuffer(List<byte> bs)
        {
            // Changes bs in place; AnalyseResponse relies on this, since it keeps using the same
            // list after the call.
            UtilHelper.TrimLeftByteArray(bs);
        }
        #endregion

        /// <summary>
        /// 数据接收异步处理
        /// </summary>
        /// <param name="buffer"></param>
        protected virtual void ReceivedData(byte[] buffer)
        {
            // Uses the same lock as GetAResponse, so adding here and removing on the analysis task
            // never interleave.
            lock (_readBufferSyn)
            {
                if (ReadBuffer == null)
                    ReadBuffer = new List<List<byte>>();
                // Each chunk becomes a separate queue entry and is later analysed on its own as
                // one unit.
                ReadBuffer.Add(buffer.ToList());
            }
        }

        /// <summary>
        /// 从缓冲区获取一条完整的数据
        /// </summary>
        /// <returns></returns>
        protected virtual List<byte> GetAResponse()
        {
            lock (_readBufferSyn)
            {
                // An empty list, not null, signals an empty queue; the caller's Any() check stops
                // on it.
                if (!ReadBuffer.Any())
                    return new List<byte>();
                // First in, first out: the oldest chunk is read and removed while the lock is
                // still held.
                var data = ReadBuffer[0];
                ReadBuffer.RemoveAt(0);
                return data;
            }
        }

        /// <summary>
        /// 从队列里面连续取出指定长度的数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        protected virtual byte[] GetBytes(List<byte> data, int count)
        {
            // For example, 9 bytes with count 7 returns the first 7 and leaves 2 in data; a count
            // past the end makes RemoveRange throw ArgumentException.
            var temp = data.Take(count).ToArray();
            data.RemoveRange(0, count);
            return temp;
        }

        #region 接收到响应消息后的事件处理
        /// <summary>
        /// 接收到设置响应
        /// </summary>
        protected virtual void ReceivedSetResponse(List<byte> bs)
        {
            var args = new At4500EventArgs();
            // The set reply is passed on as raw bytes, with no parsing.
            var response = new Models.CommModels.ResponseModel()
            {
                ReceivedBytes = bs,
            };
            args.Response = response;
            // Each handler raises its event only when it has subscribers; with none, the result is
            // dropped.
            if (SetResponse != null)
                SetResponse(args);
        }

        /// <summary>
        /// 处理获取设备时间响应
        /// </summary>
        protected virtual void RequestTimeResponseHandler(List<byte> bs)
        {
            var temp = Command.AnalyseResponseDateTime(bs.ToArray());
            var args = new RequestTimeEventArgs();
            args.DateTime = temp;
            if (RequestTimeResponse != null)
                RequestTimeResponse(args);
        }

        /// <summary>
        /// 处理获取设备类型响应
        /// </summary>
        protected virtual void RequestDeviceTypeResponseHandler(List<byte> bs)
        {
            var temp = Command.AnalyseResponseDeviceType(bs.ToArray());
            var args = new RequestDeviceTypeEventArgs();
            args.DeviceType = temp;
            if (DeviceTypeResponse != null)
                DeviceTypeResponse(args);
        }
        /// <summary>
        /// 处理设备连接请求响应
        /// </summary>
        /// <param name="bs"></param>
        protected virtual void RequestDeviceStateResponseHandler(List<byte> bs)
        {
            var temp = Command.AnalyseResponseDeviceState(bs.ToArray());
            var args = new RequestDeviceStateEventArgs();
            args.DeviceState = temp;
            if (DeviceStateResponse != null)
                DeviceStateResponse(args);
        }
        /// <summary>
        /// 处理阈值响应
        /// </summary>
        protected virtual void RequestLimitsResponseHandler(List<byte> bs)
        {
            var temp = Command.AnalyseResponseDeviceLimits(bs.ToArray());
            var args = new RequestLimitsEventArgs();
            args.DeviceLimits = temp;
            if (RequestLimitsResponse != null)
                RequestLimitsResponse(args);
        }

        /// <summary>
        /// 处理获取温度单位响应
        /// </summary>
        protected virtual void RequestDeviceUnitResponseHandler(List<byte> bs)
        {
            var temp = Command.AnalyseResponseDeviceUnit(bs.ToArray());
            var args = new RequestUnitEventArgs();
            args.DeviceUnit = temp;
            if (RequestUnitResponse != null)
                RequestUnitResponse(args);
        }

        /// <summary>
        /// 处理实时温度
        /// </summary>
        protected virtual void RequestCurrentDataResponseHandler(List<byte> bs)
        {
            var temp = Command.AnalyseResponseDeviceCurrentData(bs.ToArray());
            var args = new RequestCurrentDataEventArgs();
            args.CurrentData = temp;
            if (RequestCurrentDataResponse != null)
                RequestCurrentDataResponse(args);
        }

        /// <summary>
        /// 处理连接测试响应
        /// </summary>
        /// <param name="bs"></param>
        protected virtual void RequestConnectTestResponseHandler(List<byte> bs)
        {
            // Only the model and the channel count are copied from the parsed result into the
            // event arguments.
            var temp = Command.AnalyseReponseConnectTest(bs.ToArray());
            var args = new RequestConnectTestEventArgs();
            args.ProductModel = temp.ProductModel;
            args.ChannelCount = temp.ChannelCount;

            if (RequestConnectTestResponse != null)
                RequestConnectTestResponse(args);
        }
        /// <summary>
        /// 处理电参数设置
        /// </summary>
        protected virtual void RequestElecParamsResponseHandler(List<byte> bs)
        {
            var temp = Command.AnalyseResponseElecParams(bs.ToArray());
            var args = new RequestElecParmasEventArgs();
            args.ElecParams = temp;
            if (RequestElecParmasResponse != null)
                RequestElecParmasResponse(args);
        }

        /// <summary>
        /// 处理消息异常
        /// </summary>
        protected virtual void ErrorHandler(string msg)
        {
            // Raises Error with the given text; Code keeps its default of 0.
            var args = new DeviceExceptionEventArgs();
            args.ExceptionMessage = msg;
            if (Error != null)
                Error(args);
        }

        #endregion
        #endregion
    }
}
