/*
 * Fixed bytes, register addresses, register counts and minimum reply lengths that Command reads
 * when building and parsing frames. For the replies that Command checks against these lengths and
 * CRC-verifies, the length equals the CRC offset plus two. For example, 0x11 = 17 for the
 * date-time reply, whose CRC is at bytes 15 and 16, and 0x14 = 20 for the connect-test reply,
 * whose CRC is at bytes 18 and 19.
 */
namespace IXVEVAN.Comm
{
    /// <summary>
    /// 通讯协议常量：Command 按这些常量组帧并检查应答长度
    /// </summary>
    public static class InstructionSet
    {
        /// <summary>
        /// Same value as ReadByte.
        /// </summary>
        public const byte ReadFunByte = 0x03;
        public const ushort StartDataAddress = 0x0000;
        /// <summary>
        /// Register count sent in the current-data request.
        /// </summary>
        public const ushort DeviceDataLength = 0x0040; //64

        //错误值
        public const byte InvalidByte = 0xff;

        /// <summary>
        /// Sentinel that AnalyseResponseElecParams puts in place of any field whose raw bytes
        /// IsInvalidBytes flags.
        /// </summary>
        public const decimal Invalid_Decimal = 19999m;
        public const ushort Invalid_Ushort = 65535;

        // 报文结构:
        // 1 - 0x01 起始符
        // 2 - R/W命令符 0x03
        // 写命令符 0x10
        // 3 - 寄存器起始地址(2字节)
        // 4 - 寄存器长度 （2字节）
        // 5 - 校验CRC(2字节)

        // 起始符
        public const byte StartByte = 0x01;

        // 命令符
        public const byte ReadByte = 0x03;

        /// <summary>
        /// Write requests add a byte count and the data after the register count.
        /// </summary>
        public const byte WriteByte = 0x10;
        // 日期时间索引
        public const ushort DateTimeAddress = 0xC000;

        /// <summary>
        /// Four registers, matching the 8 data bytes SetDateTimeBytes declares.
        /// </summary>
        public const ushort DateTimeLength = 0x0004;
        // 设备类型索引

        public const ushort DeviceTypeAddress = 0xC020;
        /// <summary>
        /// One register, read back at reply offsets 7 and 8.
        /// </summary>
        public const ushort DeviceTypeLength = 0x0001;

        // 设备状态索引
        public const ushort DeviceStateAddress = 0xC010;

        public const ushort DeviceStateLength = 0x0001;

        // 设备最大最小值索引
        public const ushort DeviceLimitsAddress = 0x0101;

        /// <summary>
        /// Two registers, max first and then min.
        /// </summary>
        public const ushort DeviceLimitsLength = 0x0002;

        // 单位索引
        public const ushort DeviceUnitAddress = 0x0258;

        public const ushort DeviceUnitLength = 0x0001;

        // 当前数据索引
        public const ushort CurrentDataAddress = 0x0000;

        // 连接测试索引
        public const ushort ConnectTestAddress = 0xEEEE;

        /// <summary>
        /// The connect-test request sends 0xEE 0xEE in the length position instead of this count.
        /// </summary>
        public const ushort ConnectTestLength = 0x0004;

        // 电参数索引
        public const ushort ElecParamsAddress = 0x8010;

        /// <summary>
        /// Six registers: voltage, current, two for power, frequency and power factor, which is the
        /// 12 bytes read from offset 7.
        /// </summary>
        public const ushort ElecParamsLength = 0x0006;

        // 通用返回报文长度
        public const int CommPackageLength = 0x08;

        // 日期时间返回报文长度
        public const int DateTimePackageLength = 0x11;

        // 设备类型返回报文长度
        public const int DeviceTypePackageLength = 0x0B;

        // 设备状态返回报文长度
        public const int DeviceStatePackageLength = 0x0B;

        // 设备最大最小值返回报文长度
        public const int DeviceLimitsPackageLength = 0x0D;

        // 设备单位返回报文长度
        public const int DeviceUnitPackageLength = 0x0B;

        // 设备当前测量值返回报文长度
        public const int CurrentDataPackageLength = 0x29;

        // 连接测试返回报文长度
        public const ushort ConnectTestPackageLength = 0x14;

        // 电参数返回报文长度
        public const ushort ElecParamsPackageLength = 0x15;
    }
}
