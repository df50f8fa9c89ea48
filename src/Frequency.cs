/*
 * Holds a frequency in whole hertz and converts it to and from a five-byte packed decimal form,
 * lowest digit pair first; MHz is a rounded view of the same value.
 */
using System;
using System.Collections.Generic;

namespace SerialPortCIVMessageProcessor
{
    [Serializable]
    public class Frequency
    {
        public int Hz { get; set; }

        public double MHz
        {
            get => Hz / 1000000.0;
            set => Hz = (int) Math.Round(value * 1000000.0);
        }

        public Frequency(int value)
        {
            Hz = value;
        }

        public Frequency(double value)
        {
            MHz = value;
        }

        public Frequency(byte[] data)
        {
            FromByteArray(data);
        }

        /// <summary>
        /// Each nibble is one decimal digit, with the high nibble being the higher digit: bytes 00
        /// 50 12 14 00 give b1 5000, b2 1412 and b3 0, so Hz is 14,125,000.
        /// </summary>
        public void FromByteArray(byte[] data)
        {
            var b1 = (data[0] & 0x0f) + ((data[0] >> 4) & 0x0f) * 10 + (data[1] & 0x0f) * 100 + ((data[1] >> 4) & 0x0f) * 1000;
            var b2 = (data[2] & 0x0f) + ((data[2] >> 4) & 0x0f) * 10 + (data[3] & 0x0f) * 100 + ((data[3] >> 4) & 0x0f) * 1000;
            var b3 = (data[4] & 0x0f) + ((data[4] >> 4) & 0x0f) * 10;

            Hz = b1 + b2 * 10000 + b3 * 100000000;
        }

        /// <summary>
        /// Pads Hz to ten digits and emits the digit pairs from last to first: 14125000 becomes
        /// "0014125000", then 00 50 12 14 00.
        /// </summary>
        public byte[] ToByteArray()
        {

            var l = new List<byte>();

            var f = Hz.ToString("0000000000");

            l.Add((byte)(((f[8] - '0') << 4) + f[9] - '0'));
            l.Add((byte)(((f[6] - '0') << 4) + f[7] - '0'));
            l.Add((byte)(((f[4] - '0') << 4) + f[5] - '0'));
            l.Add((byte)(((f[2] - '0') << 4) + f[3] - '0'));
            l.Add((byte)(((f[0] - '0') << 4) + f[1] - '0'));

            return l.ToArray();
        }
    }
}
