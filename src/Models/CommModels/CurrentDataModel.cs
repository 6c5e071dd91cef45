/*
 * Carries a device's current readings along with the base response fields. Clone produces a deep
 * copy, so later changes to the original's lists or channel objects do not reach the copy.
 */
using System.Collections.Generic;
using System.Linq;

namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// 获取通道当前数据
    /// </summary>
    public class CurrentDataModel : ResponseModel
    {
        public CurrentDataModel()
        {
            DataList = new List<ChannelModel>();
        }
        public int DeviceType { get; set; }
        public int UnitType { get; set; }
        /// <summary>
        /// 当前通道数据列表
        /// </summary>
        public List<ChannelModel> DataList { get; set; }

        public CurrentDataModel Clone()
        {
            var newModel = new CurrentDataModel()
            {
                ReceivedBytes = new List<byte>(),
                Result = this.Result,
                Message = this.Message,
                DeviceType = this.DeviceType,
                UnitType = this.UnitType,
                DataList = new List<ChannelModel>(),
            };
            // Missing or empty source lists leave the copy with new empty lists rather than null.
            if (this.ReceivedBytes != null && this.ReceivedBytes.Any())
            {
                newModel.ReceivedBytes = this.ReceivedBytes.Select(x => x).ToList();
            }
            if (this.DataList != null && this.DataList.Any())
            {
                // Each channel is cloned, not shared, so the copy's channels can be changed on
                // their own.
                newModel.DataList = this.DataList.Select(x => x.Clone()).ToList();
            }
            return newModel;
        }
    }
}
