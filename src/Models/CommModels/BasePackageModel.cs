using System.Collections.Generic;

namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// Byte fields of a device frame. None are set here, so a bare instance has all of them null.
    /// </summary>
    public class BasePackageModel
    {
        /// <summary>
        /// 起始码
        /// </summary>
        public List<byte> StartBytes { get; set; }
        /// <summary>
        /// 指令头
        /// </summary>
        public List<byte> InstructionHeader { get; set; }

        /// <summary>
        /// 长度字段
        /// </summary>
        public List<byte> LengthBytes { get; set; }

        /// <summary>
        /// CRC校验
        /// </summary>
        public List<byte> CrcBytes { get; set; }
    }
}
