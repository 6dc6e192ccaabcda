// Stand-in for the device's boot loader at the far end of the cable (see README).
// It speaks the protocol that Form2 sends and writes the file it receives to a path.
using System;
using System.IO;
using System.IO.Ports;
using CRC;

namespace BootLoader
{
    static class Program
    {
        static SerialPort port;

        /// <summary>
        /// Usage: BootLoader.exe PORT OUTPUT-FILE
        /// </summary>
        static void Main(string[] args)
        {
            port = new SerialPort(args[0]);
            port.Open();
            port.DiscardInBuffer();
            Crc16Ccitt crc16 = new Crc16Ccitt(InitialCrcValue.Zeros);
            // id (2 bytes, low first), length (2 bytes, low first), payload, CRC (high first)
            byte[] packet = new byte[4 + 0xFFFF + 2];

            while (true)
            {
                // Prompt about twice a second until the '?' comes back.
                while (Next(500) != '?')
                    Answer("?");
                Answer("Ready\r\n");

                UInt16 expected = 0;
                FileStream output = File.Create(args[1]);
                while (output != null)
                {
                    // A packet may be long in coming; once it starts, its bytes follow at once.
                    packet[0] = (byte)Next(SerialPort.InfiniteTimeout);
                    int length = Fill(packet, 1, 3) ? packet[2] | packet[3] << 8 : -1;
                    if (length < 0 || !Fill(packet, 4, length + 2))
                    {
                        Answer("Packet timed out\r\n");
                        continue;
                    }
                    int id = packet[0] | packet[1] << 8;
                    byte[] crc = crc16.ComputeChecksumBytes(packet, 0, 4 + length);

                    if (packet[4 + length] != crc[1] || packet[5 + length] != crc[0])
                        Answer("CRC error in packet " + id + "\r\n");
                    else if (id != expected)
                        Answer("Packet " + id + " out of order, expecting " + expected + "\r\n");
                    else if (length == 0)
                    {
                        output.Close();
                        output = null;
                        Answer("Protocol start\r\n");
                    }
                    else
                    {
                        output.Write(packet, 4, length);
                        expected++;
                        Answer("OK " + id + "\r\n");
                    }
                }
            }
        }

        /// <summary>
        /// Sends an answer in one write.
        /// </summary>
        static void Answer(string text)
        {
            port.Write(text);
        }

        /// <summary>
        /// The next byte, or -1 when none comes within the timeout in milliseconds.
        /// </summary>
        static int Next(int timeout)
        {
            port.ReadTimeout = timeout;
            try
            {
                return port.ReadByte();
            }
            catch (TimeoutException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Reads count bytes into buffer at offset, each within a second of the last.
        /// </summary>
        static bool Fill(byte[] buffer, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                int b = Next(1000);
                if (b < 0)
                    return false;
                buffer[i] = (byte)b;
            }
            return true;
        }
    }
}
