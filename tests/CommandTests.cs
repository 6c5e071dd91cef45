/*
 * Checks the Modbus RTU-style frames that Command builds and the replies it parses. Request frames
 * here hold device address 0x01, a function code (0x03 reads, 0x10 writes), a two-byte register
 * address and a two-byte register count. Write frames then add a byte count and the payload. Every
 * frame ends with UtilHelper.CRC16 of the body. Several parse tests feed back the same payload
 * that a write test produces, so building and parsing stay in step. Failures are matched against
 * resource strings read through MultiLangGloble in the current language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXVEVAN.Comm;
using IXVEVAN.Exceptions;
using IXVEVAN.Helpers;
using IXVEVAN.MultiLang;
using Xunit;

namespace IXVEVAN.Tests
{
    public class CommandTests
    {
        /// <summary>
        /// 报文体加上 CRC（低字节在前）
        /// </summary>
        private static byte[] Frame(params byte[] body)
        {
            // Lets each expected frame be written as a bare body, so a wrong CRC from Command
            // shows up as a plain byte mismatch.
            return body.Concat(UtilHelper.CRC16(body)).ToArray();
        }

        [Fact]
        public void RequestDateTimeBytes_ReadsFourRegistersAtC000_WithCrcLowByteFirst()
        {
            var frame = Command.RequestDateTimeBytes();

            var body = new byte[] { 0x01, 0x03, 0xC0, 0x00, 0x00, 0x04 };
            // The body and the CRC are checked apart, so a failure shows which half differs. Count
            // 0x0004 is the four registers that the test name refers to.
            Assert.Equal(body, frame.Take(6).ToArray());
            Assert.Equal(UtilHelper.CRC16(body), frame.Skip(6).ToArray());
        }

        public static IEnumerable<object[]> ReadRequests()
        {
            // The cast is needed because a method group has no type of its own and cannot be boxed
            // into the object[] that MemberData hands to the theory.
            yield return new object[] { (Func<List<byte>>)Command.RequestDeviceType, new byte[] { 0x01, 0x03, 0xC0, 0x20, 0x00, 0x01 } };
            yield return new object[] { (Func<List<byte>>)Command.RequestDeviceStateBytes, new byte[] { 0x01, 0x03, 0xC0, 0x10, 0x00, 0x01 } };
            yield return new object[] { (Func<List<byte>>)Command.RequestLimitsBytes, new byte[] { 0x01, 0x03, 0x01, 0x01, 0x00, 0x02 } };
            yield return new object[] { (Func<List<byte>>)Command.RequestDeviceUnitBytes, new byte[] { 0x01, 0x03, 0x02, 0x58, 0x00, 0x01 } };
            yield return new object[] { (Func<List<byte>>)Command.RequestConnectTestDataBytes, new byte[] { 0x01, 0x03, 0xEE, 0xEE, 0xEE, 0xEE } };
            yield return new object[] { (Func<List<byte>>)Command.RequestElecParamsDataBytes, new byte[] { 0x01, 0x03, 0x80, 0x10, 0x00, 0x06 } };
        }

        [Theory]
        [MemberData(nameof(ReadRequests))]
        public void ReadRequest_IsAddressFunctionRegisterCountAndCrc(Func<List<byte>> build, byte[] body)
        {
            Assert.Equal(Frame(body), build().ToArray());
        }

        [Fact]
        public void SetDateTimeBytes_WritesYearBigEndianInAnEightByteBlock()
        {
            // In the expected frame, 2024 is 0x07E8, sent high byte first. Then come month 3, day
            // 5, hour 14 (0x0E), minute 7, second 9 and a zero byte, filling the 8 bytes (0x08)
            // that four registers hold.
            var frame = Command.SetDateTimeBytes(new DateTime(2024, 3, 5, 14, 7, 9));

            Assert.Equal(Frame(0x01, 0x10, 0xC0, 0x00, 0x00, 0x04, 0x08,
                0x07, 0xE8, 0x03, 0x05, 0x0E, 0x07, 0x09, 0x00), frame.ToArray());
        }

        [Fact]
        public void SetLimitsBytes_WritesMaxBeforeMin_BigEndian()
        {
            var frame = Command.SetLimitsBytes(-50, 300);

            // Although -50 is passed first, 300 (0x012C) goes out first. -50 follows as 0xFFCE,
            // its 16-bit two's complement. Byte count 0x04 covers the two registers.
            Assert.Equal(Frame(0x01, 0x10, 0x01, 0x01, 0x00, 0x02, 0x04, 0x01, 0x2C, 0xFF, 0xCE), frame.ToArray());
        }

        [Fact]
        public void SetDeviceUnitBytes_CarriesByteCountBeforeValue()
        {
            var frame = Command.SetDeviceUnitBytes(3);

            // One register at 0x0258, byte count 0x02, then unit code 3 as 0x0003.
            Assert.Equal(Frame(0x01, 0x10, 0x02, 0x58, 0x00, 0x01, 0x02, 0x00, 0x03), frame.ToArray());
        }

        [Fact]
        public void AnalyseResponseDateTime_ReadsTheBlockThatSetDateTimeWrites()
        {
            // This is the same 8-byte block as in the SetDateTimeBytes test behind a read header,
            // so a set followed by a read returns the same time to the second.
            var reply = Frame(0x01, 0x03, 0xC0, 0x00, 0x00, 0x04, 0x08, 0x07, 0xE8, 0x03, 0x05, 0x0E, 0x07, 0x09, 0x00);

            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), Command.AnalyseResponseDateTime(reply).DateTime);
        }

        [Fact]
        public void AnalyseResponseDeviceType_ReadsTheValueAfterTheHeader()
        {
            var reply = Frame(0x01, 0x03, 0xC0, 0x20, 0x00, 0x01, 0x02, 0x00, 0x05);

            Assert.Equal(5, Command.AnalyseResponseDeviceType(reply).DeviceType);
        }

        [Fact]
        public void AnalyseResponseDeviceState_ReadsTheValueAfterTheHeader()
        {
            var reply = Frame(0x01, 0x03, 0xC0, 0x10, 0x00, 0x01, 0x02, 0x01, 0x02);

            // Both value bytes count: 0x01, 0x02 read big-endian give 0x0102 (258), not just the
            // low byte.
            Assert.Equal(0x0102, Command.AnalyseResponseDeviceState(reply).DeviceState);
        }

        [Fact]
        public void AnalyseResponseDeviceLimits_ReadsMaxThenSignedMin()
        {
            var reply = Frame(0x01, 0x03, 0x01, 0x01, 0x00, 0x02, 0x04, 0x01, 0x2C, 0xFF, 0xCE);

            // The second register must be read as signed: 0xFFCE gives -50, whereas an unsigned
            // read would give 65486.
            var limits = Command.AnalyseResponseDeviceLimits(reply);

            Assert.Equal(300, limits.Max);
            Assert.Equal(-50, limits.Min);
        }

        [Fact]
        public void AnalyseResponseDeviceUnit_ReadsCodeAndItsDescription()
        {
            // This reply has only address, function and byte count before the value, with no
            // echoed register address and count as in the other replies here.
            var unit = Command.AnalyseResponseDeviceUnit(Frame(0x01, 0x03, 0x02, 0x00, 0x03));

            Assert.Equal(3, unit.UnitType);
            Assert.Equal("°F", unit.Description);
        }

        [Fact]
        public void AnalyseResponseElecParams_ScalesValues_PowerBigEndian_FFFFIsInvalid()
        {
            // 0x0C is 12 bytes for six registers. Volt 0x5A3C = 23100, scaled by 1/100, gives
            // 231.00. Current 0xFFFF gives Invalid_Decimal. Power takes four bytes: 0x0001E240 =
            // 123456 → 1234.56. Frequency 0x1388 = 5000 → 50.00. Power factor 0x03B6 = 950, scaled
            // by 1/1000, gives 0.950.
            var reply = Frame(0x01, 0x03, 0x80, 0x10, 0x00, 0x06, 0x0C,
                0x5A, 0x3C, 0xFF, 0xFF, 0x00, 0x01, 0xE2, 0x40, 0x13, 0x88, 0x03, 0xB6);

            var p = Command.AnalyseResponseElecParams(reply);

            Assert.Equal(231.00m, p.Volt);
            Assert.Equal(InstructionSet.Invalid_Decimal, p.Current);
            Assert.Equal(1234.56m, p.Power);
            Assert.Equal(50.00m, p.Frequency);
            Assert.Equal(0.950m, p.PowerFactor);
        }

        [Fact]
        public void Parser_RejectsChangedCrcAndShortReply_WithResourceMessage()
        {
            var reply = Frame(0x01, 0x03, 0xC0, 0x20, 0x00, 0x01, 0x02, 0x00, 0x05);
            // Flipping the lowest bit of the last byte changes only the CRC's high byte, so only
            // the CRC check can reject this otherwise valid reply.
            reply[reply.Length - 1] ^= 0x01;

            var crc = Assert.Throws<CustomException>(() => Command.AnalyseResponseDeviceType(reply));
            Assert.Equal(MultiLangGloble.GetString("Exception_Message_CrcCheckFailure"), crc.Message);
            // Dropping the last byte leaves 10 of the 11 bytes, which must fail the length check.
            // The expected text is read at run time, so the test holds in whichever language is
            // current.
            var shortReply = Assert.Throws<CustomException>(() => Command.AnalyseResponseDeviceType(reply.Take(10).ToArray()));
            Assert.Equal(MultiLangGloble.GetString("Exception_Message_IllegalLength"), shortReply.Message);
        }
    }
}
