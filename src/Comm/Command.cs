/*
 * Builds request frames for a register-based device protocol and parses the device's replies into
 * model objects. A request is a start byte (or, for current data, the configured device address),
 * a read or write function byte, a 2-byte register address and a 2-byte register count. Write
 * requests then add a byte count and the data, and every request ends with a CRC over all
 * preceding bytes. Most parsers check the reply against a minimum length from InstructionSet,
 * verify its CRC through CheckCrc, which throws CustomException on mismatch, and read fields at
 * fixed byte offsets. Nothing matches a reply to its request, so the caller must pick the Analyse
 * method that fits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXVEVAN.Configs;
using IXVEVAN.Exceptions;
using IXVEVAN.Helpers;
using IXVEVAN.Models.CommModels;
using IXVEVAN.MultiLang;
using ChannelModel = IXVEVAN.Models.CommModels.ChannelModel;

namespace IXVEVAN.Comm
{
    public class Command
    {
        #region Public Methods

        // 获取设置日期时间的报文
        public static List<byte> SetDateTimeBytes(DateTime dt)
        {
            // Write frame for the date-time registers. The order of appends is the frame layout,
            // so it must not be changed.
            List<byte> b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.WriteByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DateTimeAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DateTimeLength)); // 一个字 = 2个字节
            // Byte count of the data that follows: DateTimeLength is 4 registers of 2 bytes, so 8
            // data bytes are declared.
            b.Add(0x08);
            b.AddRange(UtilHelper.GetDateBytes(dt));
            // The CRC covers everything added so far, so it has to be the final append; bytes
            // added after it would fall outside the checksum.
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 获取读取日期时间的报文
        public static List<byte> RequestDateTimeBytes()
        {
            // Read request whose reply is parsed by AnalyseResponseDateTime.
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.ReadByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DateTimeAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DateTimeLength));
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 请求设备类型报文
        public static List<byte> RequestDeviceType()
        {
            // Read request for one register; the reply is parsed by AnalyseResponseDeviceType.
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.ReadByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceTypeAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceTypeLength));
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 请求设备状态报文
        public static List<byte> RequestDeviceStateBytes()
        {
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.ReadByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceStateAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceStateLength));
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 设置最大值和最小值报文
        public static List<byte> SetLimitsBytes(short min, short max)
        {
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.WriteByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceLimitsAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceLimitsLength));
            // Byte count 4 for the two 2-byte registers.
            b.Add(0x04);
            var minBytes = BitConverter.GetBytes(min);
            var maxBytes = BitConverter.GetBytes(max);
            // BitConverter yields host byte order, so on little-endian hosts each value is
            // reversed to high byte first, e.g. max 100 goes out as 00 64.
            if (BitConverter.IsLittleEndian)
            {
                minBytes = minBytes.Reverse().ToArray();
                maxBytes = maxBytes.Reverse().ToArray();
            }
            // Max is written before min, the same order in which AnalyseResponseDeviceLimits reads
            // them back at offsets 7 and 9.
            b.AddRange(maxBytes);
            b.AddRange(minBytes);
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 获取请求最大值和最小值的报文
        public static List<byte> RequestLimitsBytes()
        {
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.ReadByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceLimitsAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceLimitsLength));
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 设置温度单位报文
        public static List<byte> SetDeviceUnitBytes(short unitType)
        {
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.WriteByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceUnitAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceUnitLength));
            // Byte count 2 for the single unit register.
            b.Add(0x02);
            var unitTypeBytes = BitConverter.GetBytes(unitType);
            if (BitConverter.IsLittleEndian) unitTypeBytes = unitTypeBytes.Reverse().ToArray();
            b.AddRange(unitTypeBytes);
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 获取请求设备温度单位报文
        public static List<byte> RequestDeviceUnitBytes()
        {
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.ReadByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceUnitAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceUnitLength));
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 请求当前采集数据报文
        public static List<byte> RequestCurrentDataBytes()
        {
            var b = new List<byte>();
            // Unlike the other requests, the first byte is the device address from user config
            // rather than StartByte.
            b.Add(UserConfigHelper<UserConfig>.Instance.Comm.Adress);
            b.Add(InstructionSet.ReadByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.CurrentDataAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.DeviceDataLength));
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 连接测试数据报文
        public static List<byte> RequestConnectTestDataBytes()
        {
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.ReadByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.ConnectTestAddress));
            // The length field is the literal pair 0xEE 0xEE rather than ConnectTestLength.
            b.Add(0xEE);
            b.Add(0xEE);
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 电参数获取报文
        public static List<byte> RequestElecParamsDataBytes()
        {
            var b = new List<byte>();
            b.Add(InstructionSet.StartByte);
            b.Add(InstructionSet.ReadByte);
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.ElecParamsAddress));
            b.AddRange(UtilHelper.UInt16ToBytes(InstructionSet.ElecParamsLength));
            var crcBytes = UtilHelper.CRC16(b.ToArray());
            b.AddRange(crcBytes);
            return b;
        }

        // 解析返回的数据
        public static ResponseModel Analyse(byte[] bs)
        {
            // Only the minimum length is checked here; no CRC is verified and the bytes are kept
            // unparsed in ReceivedBytes.
            if (bs.Length < InstructionSet.CommPackageLength) throw new CustomException(
                MultiLangGloble.GetString("Exception_Message_IllegalLength"));
            var r = new ResponseModel()
            {
                ReceivedBytes = bs.ToList()
            };
            return r;
        }

        // 解析返回的日期时间数据
        public static DateTimeModel AnalyseResponseDateTime(byte[] bs)
        {
            // A full reply is 17 bytes, with data through index 14 and the CRC at 15 and 16. Bytes
            // past that are ignored.
            if (bs.Length < InstructionSet.DateTimePackageLength) throw new CustomException(
                    MultiLangGloble.GetString("Exception_Message_IllegalLength"));
            var r = new DateTimeModel { ReceivedBytes = bs.ToList() };
            var gotCrcBytes = bs.Skip(15).Take(2).ToArray();
            CheckCrc(bs.Take(15).ToArray(), gotCrcBytes);
            // The year spans bytes 7 and 8 high byte first, so they are reversed on little-endian
            // hosts before BitConverter reads them.
            var yearBytes = bs.Skip(7).Take(2).ToList();
            if (BitConverter.IsLittleEndian) yearBytes.Reverse();
            var year = BitConverter.ToInt16(yearBytes.ToArray(), 0);
            var monthBytes = bs.Skip(9).Take(1).ToList();
            // Month, day, hour, minute and second are one byte each at offsets 9 to 13; e.g. 0x0C
            // reads as 12. Byte 14 is not read.
            var month = GetInt(monthBytes[0]);
            var dayBytes = bs.Skip(10).Take(1).ToList();
            var day = GetInt(dayBytes[0]);
            var hourBytes = bs.Skip(11).Take(1).ToList();
            var hour = GetInt(hourBytes[0]);
            var minuteBytes = bs.Skip(12).Take(1).ToList();
            var minute = GetInt(minuteBytes[0]);
            var secondBytes = bs.Skip(13).Take(1).ToList();
            var second = GetInt(secondBytes[0]);
            // The DateTime constructor throws ArgumentOutOfRangeException when the device sends an
            // impossible value such as month 0.
            r.DateTime = new DateTime(year, month, day, hour, minute, second);
            return r;
        }

        // 解析返回的设备类型数据
        public static DeviceTypeModel AnalyseResponseDeviceType(byte[] bs)
        {
            if (bs.Length < InstructionSet.DeviceTypePackageLength)
                throw new CustomException(
                    MultiLangGloble.GetString("Exception_Message_IllegalLength"));
            var r = new DeviceTypeModel
            {
                ReceivedBytes = bs.ToList()
            };
            // 11-byte reply: the CRC at 9 and 10 covers bytes 0 to 8, and the 2-byte value sits at
            // 7 and 8.
            var gotCrcBytes = bs.Skip(9).Take(2).ToArray();
            CheckCrc(bs.Take(9).ToArray(), gotCrcBytes);
            var deviceTypeBytes = bs.Skip(7).Take(2).ToList();
            var device_type = UtilHelper.BytesToInt16(deviceTypeBytes.ToArray());
            r.DeviceType = device_type;
            return r;
        }

        // 解析返回的设备状态数据
        public static DeviceStateModel AnalyseResponseDeviceState(byte[] bs)
        {
            if (bs.Length < InstructionSet.DeviceStatePackageLength)
                throw new CustomException(
                    MultiLangGloble.GetString("Exception_Message_IllegalLength"));
            var r = new DeviceStateModel()
            {
                ReceivedBytes = bs.ToList()
            };
            // Same layout as the device type reply: CRC over bytes 0 to 8, state at 7 and 8.
            var gotCrcBytes = bs.Skip(9).Take(2).ToArray();
            CheckCrc(bs.Take(9).ToArray(), gotCrcBytes);
            var deviceStateBytes = bs.Skip(7).Take(2).ToList();
            var device_state = UtilHelper.BytesToInt16(deviceStateBytes.ToArray());
            r.DeviceState = device_state;
            return r;
        }

        // 解析返回的设备最大最小值数据
        public static DeviceLimitsModel AnalyseResponseDeviceLimits(byte[] bs)
        {
            if (bs.Length < InstructionSet.DeviceLimitsPackageLength)
                throw new CustomException(
                    MultiLangGloble.GetString("Exception_Message_IllegalLength"));
            var r = new DeviceLimitsModel()
            {
                ReceivedBytes = bs.ToList()
            };
            // 13-byte reply: the CRC at 11 and 12 covers bytes 0 to 10, max is at 7 and 8, and min
            // is at 9 and 10.
            var gotCrcBytes = bs.Skip(11).Take(2).ToArray();
            CheckCrc(bs.Take(11).ToArray(), gotCrcBytes);
            var maxBytes = bs.Skip(7).Take(2);
            var max = UtilHelper.BytesToInt16(maxBytes.ToArray());
            r.Max = max;
            var minBytes = bs.Skip(9).Take(2);
            var min = UtilHelper.BytesToInt16(minBytes.ToArray());
            r.Min = min;
            return r;
        }

        // 解析返回的温度单位数据
        public static DeviceUnitModel AnalyseResponseDeviceUnit(byte[] bs)
        {
            // The hex dump goes to the console before any check, so even a too-short reply is
            // logged.
            var hex = bs.Aggregate("", (current, item) => current + $" {item:X2}").TrimStart();
            Console.WriteLine("AnalyseResponseDeviceUnit Data:" + hex);
            // This reply is read in a short layout: at least 7 bytes, with the CRC at 5 and 6
            // covering bytes 0 to 4 and the unit value at 3 and 4.
            if (bs.Length < 7)
                throw new CustomException(
                    MultiLangGloble.GetString("Exception_Message_IllegalLength"));
            var r = new DeviceUnitModel() { ReceivedBytes = bs.ToList() };
            var gotCrcBytes = bs.Skip(5).Take(2).ToArray();
            CheckCrc(bs.Take(5).ToArray(), gotCrcBytes);
            var unitTypeByte = bs.Skip(3).Take(2).ToArray();
            var unitType = UtilHelper.BytesToInt16(unitTypeByte);
            r.UnitType = unitType;
            var types = EnumHelper.GetEnums(typeof(Enums.UnitTypes));
            // Description is filled only when the value matches a UnitTypes entry; otherwise it
            // keeps its default.
            if (types.Any(x => x.Value == unitType))
                r.Description = types.First(x => x.Value == unitType).Text;
            return r;
        }

        // 解析返回的当前采集数据
        public static CurrentDataModel AnalyseResponseDeviceCurrentData(byte[] bs)
        {
            // No length or CRC check is made here, and the channel count comes from user config
            // rather than from the reply.
            var config = UserConfigHelper<UserConfig>.Instance.Device;
            var count = config.ChannelCount;
            var r = new CurrentDataModel() { ReceivedBytes = bs.ToList() };
            var channels = UserConfigHelper<UserConfig>.Instance.Channel.Channels;
            var TenM = 10m;
            for (var j = 0; j < count; j++)
            {
                var channel_id = (short)(j + 1);
                // Channel j's value starts at offset 3 + 2j, so channel 1 is bytes 3 and 4 and
                // channel 2 is bytes 5 and 6.
                var valueBytes = bs.Skip(3 + j * 2).Take(2).ToArray();
                var real = UtilHelper.BytesToInt16(valueBytes);
                // Raw values are tenths: a raw 250 gives 25.0.
                var value = real / TenM;
                //如果配置的单位和返回的数据的单位不同, 需要转换
                if (config.initUnit == 1 && config.Unit == 3)
                {
                    // This is the Celsius-to-Fahrenheit formula, so 25.0 becomes 77.0; the branch
                    // below turns 77.0 back into 25.0. Any other pair of unit codes leaves the
                    // value as read.
                    value = value * 1.8M + 32;
                }
                if (config.initUnit == 3 && config.Unit == 1)
                {
                    value = (value - 32) / 1.8M;
                }
                var m = new ChannelModel() { ChannelId = channel_id, Value = value };
                // channels must hold at least ChannelCount entries. IsSelected is only ever forced
                // to false here; otherwise ChannelModel's default stands.
                if (!channels[j].IsSelected) m.IsSelected = false;
                r.DataList.Add(m);
            }
            return r;
        }

        // 解析连接测试数据
        public static DeviceConnectTestModel AnalyseReponseConnectTest(byte[] bs)
        {
            if (bs.Length < InstructionSet.ConnectTestPackageLength)
                throw new CustomException(
                    MultiLangGloble.GetString("Exception_Message_IllegalLength"));
            // 20-byte reply: the CRC at 18 and 19 covers bytes 0 to 17, and bytes 6 to 17 hold the
            // model text and the channel count.
            var gotCrcBytes = bs.Skip(18).Take(2).ToArray();
            CheckCrc(bs.Take(18).ToArray(), gotCrcBytes);
            var config = UserConfigHelper<UserConfig>.Instance.Device;
            var modelBytes = bs.Skip(6).Take(12);
            var temp = UtilHelper.TrimBytes(modelBytes).ToList();
            // After TrimBytes, the last byte is taken as the channel count. The model text is
            // everything except the last two bytes, trimmed again and decoded as ASCII.
            var channelCountByte = temp[temp.Count - 1];
            var productModelBytes = UtilHelper.TrimBytes(temp.GetRange(0, temp.Count - 2));
            var model = System.Text.Encoding.ASCII.GetString(productModelBytes.ToArray());
            // Unlike the other parsers, ReceivedBytes is not filled here.
            var result = new DeviceConnectTestModel()
            {
                ProductModel = model,
                ChannelCount = channelCountByte
            };
            return result;
        }

        // 电参数解析
        public static ElecParamsModel AnalyseResponseElecParams(byte[] bs)
        {
            if (bs.Length < InstructionSet.ElecParamsPackageLength)
                throw new CustomException(
                    MultiLangGloble.GetString("Exception_Message_IllegalLength"));
            // 21-byte reply: the CRC at 19 and 20 covers bytes 0 to 18, and the fields start at
            // offset 7.
            var gotCrcBytes = bs.Skip(19).Take(2).ToArray();
            CheckCrc(bs.Take(19).ToArray(), gotCrcBytes);
            // Voltage 0x5A3C = 23100 becomes 231.00.
            var HundredM = 100m;
            var ThousandM = 1000m;
            var r = new ElecParamsModel()
            {
                ReceivedBytes = bs.ToList()
            };
            var voltBytes = bs.Skip(7).Take(2).ToArray();
            var volt = UtilHelper.BytesToUInt16(voltBytes) / HundredM;
            // The scaled value is computed first and then replaced by Invalid_Decimal (19999) when
            // IsInvalidBytes flags the raw bytes; every field below follows the same pattern.
            if (UtilHelper.IsInvalidBytes(voltBytes))
                volt = InstructionSet.Invalid_Decimal;

            var currentBytes = bs.Skip(9).Take(2).ToArray();
            var current = UtilHelper.BytesToUInt16(currentBytes) / HundredM;
            if (UtilHelper.IsInvalidBytes(currentBytes))
                current = InstructionSet.Invalid_Decimal;

            // The four bytes are read as a signed 32-bit value and divided by 100, so unlike the
            // unsigned 16-bit fields, power can come out negative.
            var powerBytes = bs.Skip(11).Take(4).ToArray();
            // Power is 4 bytes big-endian, like the other fields.
            var power = BitConverter.ToInt32(BitConverter.IsLittleEndian ? powerBytes.Reverse().ToArray() : powerBytes, 0) / HundredM;
            if (UtilHelper.IsInvalidBytes(powerBytes))
                power = InstructionSet.Invalid_Decimal;

            var frequencyBytes = bs.Skip(15).Take(2).ToArray();
            // Frequency 0x1388 = 5000 gives 50.00.
            var frequency = UtilHelper.BytesToUInt16(frequencyBytes) / HundredM;
            if (UtilHelper.IsInvalidBytes(frequencyBytes))
                frequency = InstructionSet.Invalid_Decimal;

            var powerFactorBytes = bs.Skip(17).Take(2).ToArray();
            // Power factor is in thousandths: 0x03E8 = 1000 gives 1.000.
            var powerFactor = UtilHelper.BytesToUInt16(powerFactorBytes) / ThousandM;
            if (UtilHelper.IsInvalidBytes(powerFactorBytes))
                powerFactor = InstructionSet.Invalid_Decimal;

            r.Volt = volt;
            r.Current = current;
            r.Power = power;
            r.Frequency = frequency;
            r.PowerFactor = powerFactor;
            return r;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Widens one byte to 0..255 by prepending a zero high byte and reading the pair as a
        /// big-endian Int16, e.g. 0x0C gives 12.
        /// </summary>
        private static int GetInt(byte b)
        {
            var bytes = new List<byte> { b };
            bytes.Insert(0, 0x00);
            if (BitConverter.IsLittleEndian) bytes.Reverse();
            return BitConverter.ToInt16(bytes.ToArray(), 0);
        }

        /// <summary>
        /// Returns true or throws, so callers never see false. On mismatch, the data and the
        /// received CRC are written to debug output as hex before CustomException is raised.
        /// </summary>
        private static bool CheckCrc(byte[] bs, byte[] ocrc)
        {
            if (!UtilHelper.CheckCrc(bs, ocrc))
            {
                System.Diagnostics.Debug.WriteLine("CRC Check Error:" + MultiLangGloble.GetString("Exception_Message_CrcCheckFailure"));
                var newbs = bs.ToList();
                newbs.AddRange(ocrc);
                System.Diagnostics.Debug.WriteLine("Crc Data:" + newbs.Aggregate(" ", (current, item) => $" {current}{item:X2}"));
                throw new CustomException(
                    MultiLangGloble.GetString("Exception_Message_CrcCheckFailure"));
            }
            else
            {
                return true;
            }
        }

        #endregion Private Methods
    }
}
