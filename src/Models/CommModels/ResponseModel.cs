/*
 * Base of the device response models, holding the raw response bytes plus a result flag and a
 * message.
 */
using System.Collections.Generic;

namespace IXVEVAN.Models.CommModels
{
    public class ResponseModel
    {
        public ResponseModel()
        {
            ReceivedBytes = new List<byte>();
            // A new response starts out as successful with an empty byte list, so code that builds
            // one must set Result to false explicitly to report a failure.
            Result = true;
            Message = "成功";
        }

        /// <summary>
        /// 设备响应的字节码
        /// </summary>
        public List<byte> ReceivedBytes { get; set; }

        /// <summary>
        /// 操作结果
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }
    }
}
