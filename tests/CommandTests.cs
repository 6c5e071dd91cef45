using System.Linq;
using IXVEVAN.Comm;
using IXVEVAN.Helpers;
using Xunit;

namespace IXVEVAN.Tests
{
    public class CommandTests
    {
        [Fact]
        public void RequestDateTimeBytes_ReadsFourRegistersAtC000_WithCrcLowByteFirst()
        {
            var frame = Command.RequestDateTimeBytes();

            var body = new byte[] { 0x01, 0x03, 0xC0, 0x00, 0x00, 0x04 };
            Assert.Equal(body, frame.Take(6).ToArray());
            Assert.Equal(UtilHelper.CRC16(body), frame.Skip(6).ToArray());
        }
    }
}
