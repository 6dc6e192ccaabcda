using System;

namespace CRC
{
    /// <summary>
    /// Computes the CRC-16-CCITT (polynomial 0x1021, most significant bit first)
    /// with the register starting at the chosen initial value
    /// </summary>
    public class Crc16Ccitt
    {
        const UInt16 poly = 0x1021;
        UInt16 initialValue;

        public Crc16Ccitt(InitialCrcValue initialValue)
        {
            this.initialValue = (UInt16)initialValue;
        }

        /// <summary>
        /// Returns the checksum of count bytes from offset: [0] the low byte, [1] the high byte
        /// </summary>
        public byte[] ComputeChecksumBytes(byte[] bytes, int offset, int count)
        {
            UInt16 crc = initialValue;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= (UInt16)(bytes[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 0x8000) != 0)
                        crc = (UInt16)((crc << 1) ^ poly);
                    else
                        crc = (UInt16)(crc << 1);
                }
            }
            return new byte[] { (byte)(crc & 0xff), (byte)(crc >> 8) };
        }
    }
}
