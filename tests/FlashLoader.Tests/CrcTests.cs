/*
 * Checks Crc16Ccitt against fixed checksums of the ASCII digits 1 to 9 for three start values, and
 * that only the offset-count range is summed.
 */
using System.Text;
using CRC;
using Xunit;

namespace FlashLoader.Tests
{
    public class CrcTests
    {
        static readonly byte[] digits = Encoding.ASCII.GetBytes("123456789");

        [Theory]
        [InlineData(InitialCrcValue.Zeros, 0x31C3)]
        [InlineData(InitialCrcValue.NonZero1, 0x29B1)]
        [InlineData(InitialCrcValue.NonZero2, 0xE5CC)]
        public void CheckValueComesLowByteFirst(InitialCrcValue start, int expected)
        {
            byte[] crc = new Crc16Ccitt(start).ComputeChecksumBytes(digits, 0, digits.Length);
            // 0x31C3, for one, must come back as { 0xC3, 0x31 }.
            Assert.Equal(new[] { (byte)expected, (byte)(expected >> 8) }, crc);
        }

        [Fact]
        public void CoversOnlyTheRangeGivenByOffsetAndCount()
        {
            byte[] buffer = Encoding.ASCII.GetBytes("xx123456789yy");
            // Offset 2 and count 9 skip the "xx" and "yy" filler.
            byte[] crc = new Crc16Ccitt(InitialCrcValue.Zeros).ComputeChecksumBytes(buffer, 2, digits.Length);
            Assert.Equal(new byte[] { 0xC3, 0x31 }, crc);
        }
    }
}
