/*
 * Describes a request frame as separate byte lists for each field. The constructor ensures every
 * list exists, and Clone copies each list into a new one.
 */
using System.Collections.Generic;
using System.Linq;

namespace IXVEVAN.Models.CommModels
{
    public class RequestPackageModel : BasePackageModel
    {
        public RequestPackageModel()
        {
            // Clone reads every list without a null check. Setting any of these properties to null
            // later makes Clone throw.
            StartBytes = new List<byte>();
            InstructionHeader = new List<byte>();
            AddressBytes = new List<byte>();
            LengthBytes = new List<byte>();
            DataBytes = new List<byte>();
            CrcBytes = new List<byte>();
        }
        /// <summary>
        /// 数据领域
        /// </summary>
        public List<byte> DataBytes { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public List<byte> AddressBytes { get; set; }

        public RequestPackageModel Clone()
        {
            // Each list is copied element by element, so changing the clone's bytes leaves the
            // original frame unchanged.
            return new RequestPackageModel()
            {
                StartBytes = this.StartBytes.Select(x => x).ToList(),
                InstructionHeader = this.InstructionHeader.Select(x => x).ToList(),
                AddressBytes = this.AddressBytes.Select(x => x).ToList(),
                LengthBytes = this.LengthBytes.Select(x => x).ToList(),
                DataBytes = this.DataBytes.Select(x => x).ToList(),
                CrcBytes = this.CrcBytes.Select(x => x).ToList(),

            };
        }
    }
}
