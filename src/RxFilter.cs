/*
 * Pairs a high-pass and a low-pass filter setting and maps them to and from two bytes, one per
 * filter. The numeric value of each enum member is the byte for that setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SerialPortCIVMessageProcessor
{
    [Serializable]
    public class RxFilter
    {
        /// <summary>
        /// Values are the cutoff in hundreds of hertz written as packed decimal, so 1000 Hz is 0x10
        /// rather than 0x0A and the codes jump from 0x09 to 0x10; Through is 0x00.
        /// </summary>
        public enum HpfFilterType
        {
            [Description("Through")]Through = 0x0,
            [Description("100 Hz")]HZ_100 = 0x01,
            [Description("200 Hz")]HZ_200 = 0x02,
            [Description("300 Hz")]HZ_300 = 0x03,
            [Description("400 Hz")]HZ_400 = 0x04,
            [Description("500 Hz")]HZ_500 = 0x05,
            [Description("600 Hz")]HZ_600 = 0x06,
            [Description("700 Hz")]HZ_700 = 0x07,
            [Description("800 Hz")]HZ_800 = 0x08,
            [Description("900 Hz")]HZ_900 = 0x09,
            [Description("1000 Hz")]HZ_1000 = 0x10,
            [Description("1100 Hz")]HZ_1100 = 0x11,
            [Description("1200 Hz")]HZ_1200 = 0x12,
            [Description("1300 Hz")]HZ_1300 = 0x13,
            [Description("1400 Hz")]HZ_1400 = 0x14,
            [Description("1500 Hz")]HZ_1500 = 0x15,
            [Description("1600 Hz")]HZ_1600 = 0x16,
            [Description("1700 Hz")]HZ_1700 = 0x17,
            [Description("1800 Hz")]HZ_1800 = 0x18,
            [Description("1900 Hz")]HZ_1900 = 0x19,
            [Description("2000 Hz")]HZ_2000= 0x20,
        }

        /// <summary>
        /// Uses the same packed decimal coding from 500 Hz (0x05) to 2400 Hz (0x24); here Through
        /// takes the next code, 0x25, rather than zero.
        /// </summary>
        public enum LpfFilterType
        {
            [Description("500 Hz")]HZ_500 = 0x05,
            [Description("600 Hz")]HZ_600 = 0x06,
            [Description("700 Hz")]HZ_700 = 0x07,
            [Description("800 Hz")]HZ_800 = 0x08,
            [Description("900 Hz")]HZ_900 = 0x09,
            [Description("1000 Hz")]HZ_1000 = 0x10,
            [Description("1100 Hz")]HZ_1100 = 0x11,
            [Description("1200 Hz")]HZ_1200 = 0x12,
            [Description("1300 Hz")]HZ_1300 = 0x13,
            [Description("1400 Hz")]HZ_1400 = 0x14,
            [Description("1500 Hz")]HZ_1500 = 0x15,
            [Description("1600 Hz")]HZ_1600 = 0x16,
            [Description("1700 Hz")]HZ_1700 = 0x17,
            [Description("1800 Hz")]HZ_1800 = 0x18,
            [Description("1900 Hz")]HZ_1900= 0x19,
            [Description("2000 Hz")]HZ_2000 = 0x20,
            [Description("2100 Hz")]HZ_2100 = 0x21,
            [Description("2200 Hz")]HZ_2200 = 0x22,
            [Description("2300 Hz")]HZ_2300 = 0x23,
            [Description("2400 Hz")]HZ_2400 = 0x24,
            [Description("Through")]Through = 0x25,
        }
             
        public HpfFilterType Hpf { get; set; }
        public LpfFilterType Lpf { get; set; }

        /// <summary>
        /// The default is no filtering on either side.
        /// </summary>
        public RxFilter()
        {
            Hpf = HpfFilterType.Through;
            Lpf = LpfFilterType.Through;
        }

        /// <summary>
        /// Casts the first two bytes straight to the enums; C# enum casts are unchecked, so a byte
        /// with no named member is kept as its number.
        /// </summary>
        public RxFilter(byte[] data)
        {
            Hpf = (HpfFilterType)data[0];
            Lpf = (LpfFilterType)data[1];
        }

        /// <summary>
        /// Writes Hpf first and Lpf second, the same order the byte constructor reads.
        /// </summary>
        public byte[] ToByteArray()
        {
            var l = new List<byte>
            {
                (byte) Hpf,
                (byte) Lpf
            };

            return l.ToArray();
        }

        public override string ToString()
        {
            return $"Hpf: {Hpf} Lpf: {Lpf}";
        }
    }
}
