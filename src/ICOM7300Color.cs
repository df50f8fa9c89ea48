/*
 * Holds red, green and blue levels and converts them to and from six bytes, two packed decimal
 * bytes per channel, with red, green and blue in that order and the higher digits first.
 */
using System.Collections.Generic;

namespace SerialPortCIVMessageProcessor
{
    public class ICOM7300Color
    {
        public int Red { get; set; }
        public int Blue { get; set; }
        public int Green { get; set; }

        public ICOM7300Color()
        {
        }

        /// <summary>
        /// Each channel reads four digits, one per nibble: bytes 02 55 01 28 00 00 give Red 255,
        /// Green 128 and Blue 0.
        /// </summary>
        public ICOM7300Color(byte[] values)
        {
            Red = ((values[0] >> 4) & 0x0f) * 1000 + (values[0] & 0x0f) * 100 + ((values[1] >> 4) & 0x0f) * 10 + (values[1] & 0x0f);
            Green = ((values[2] >> 4) & 0x0f) * 1000 + (values[2] & 0x0f) * 100 + ((values[3] >> 4) & 0x0f) * 10 + (values[3] & 0x0f);
            Blue = ((values[4] >> 4) & 0x0f) * 1000 + (values[4] & 0x0f) * 100 + ((values[5] >> 4) & 0x0f) * 10 + (values[5] & 0x0f);
        }

        /// <summary>
        /// Pads each level to four digits and packs two digits per byte, so 255 becomes 02 55;
        /// green is written before blue, as the byte constructor expects.
        /// </summary>
        public byte[] ToByteArray()
        {
            var l = new List<byte>();

            var f = Red.ToString("0000");
            l.Add((byte)(((f[0] - '0') << 4) | (f[1] - '0')));
            l.Add((byte)(((f[2] - '0') << 4) | (f[3] - '0')));

            f = Green.ToString("0000");
            l.Add((byte)(((f[0] - '0') << 4) | (f[1] - '0')));
            l.Add((byte)(((f[2] - '0') << 4) | (f[3] - '0')));

            f = Blue.ToString("0000");
            l.Add((byte)(((f[0] - '0') << 4) | (f[1] - '0')));
            l.Add((byte)(((f[2] - '0') << 4) | (f[3] - '0')));

            return l.ToArray();
        }

        public override string ToString()
        {
            return $"Red: {Red} Green: {Green}, Blue: {Blue}";
        }
    }
}
