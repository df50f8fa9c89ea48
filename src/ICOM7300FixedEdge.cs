using System;
using System.Collections.Generic;
using System.ComponentModel;
using static SerialPortCIVMessageProcessor.Utility;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// Class-based storage of an ICOM7300 spectrum scope fixed edge (command 27 1E).
    /// </summary>
    [Serializable]
    public class ICOM7300FixedEdge
    {
        /// <summary>
        /// The scope's frequency ranges, numbered as the radio numbers them. ICOM7300 sends the
        /// number as BCD.
        /// </summary>
        public enum FrequencyRangeType
        {
            [Description("0.03-1.60 MHz")]
            AMBroadcast = 1,
            [Description("1.60-2.00 MHz")]
            MHz_1_60_2_00 = 2,
            [Description("2.00-6.00 MHz")]
            MHz_2_00_6_00 = 3,
            [Description("6.00-8.00 MHz")]
            MHz_6_00_8_00 = 4,
            [Description("8.00-11.00 MHz")]
            MHz_8_00_11_00 = 5,
            [Description("11.00-15.00 MHz")]
            MHz_11_00_15_00 = 6,
            [Description("15.00-20.00 MHz")]
            MHz_15_00_20_00 = 7,
            [Description("20.00-22.00 MHz")]
            MHz_20_00_22_00 = 8,
            [Description("22.00-26.00 MHz")]
            MHz_22_00_26_00 = 9,
            [Description("26.00-30.00 MHz")]
            MHz_26_00_30_00 = 10,
            [Description("30.00-45.00 MHz")]
            MHz_30_00_45_00 = 11,
            [Description("45.00-60.00 MHz")]
            MHz_45_00_60_00 = 12,
            [Description("60.00-74.80 MHz")]
            MHz_60_00_74_80 = 13
        }

        /// <summary>
        /// Frequency range the edge belongs to
        /// </summary>
        public FrequencyRangeType FrequencyRange { get; set; } = FrequencyRangeType.AMBroadcast;

        /// <summary>
        /// Fixed edge number, 1-3 (4 from firmware 1.4)
        /// </summary>
        public byte EdgeNumber { get; set; }

        /// <summary>
        /// Lower edge of the scope
        /// </summary>
        public Frequency LowerEdgeFrequency { get; set; } = new Frequency(0);

        /// <summary>
        /// Upper edge of the scope
        /// </summary>
        public Frequency UpperEdgeFrequency { get; set; } = new Frequency(0);

        /// <summary>
        /// Constructor to create an empty fixed edge
        /// </summary>
        public ICOM7300FixedEdge()
        {
        }

        /// <summary>
        /// Constructor to create a fixed edge from the response data: the range and the edge
        /// number as one BCD byte each, then the lower and the upper edge.
        /// </summary>
        public ICOM7300FixedEdge(byte[] data)
        {
            FrequencyRange = (FrequencyRangeType)ConvertBCDToByte(data[0]);
            EdgeNumber = ConvertBCDToByte(data[1]);
            LowerEdgeFrequency = new Frequency(new[] { data[2], data[3], data[4], data[5], data[6] });
            UpperEdgeFrequency = new Frequency(new[] { data[7], data[8], data[9], data[10], data[11] });
        }

        /// <summary>
        /// Export the fixed edge for writing to the rig, in the layout the rig reports it
        /// </summary>
        public byte[] ToByteArray()
        {
            var dataList = new List<byte> { ConvertByteToBCD((byte)FrequencyRange), ConvertByteToBCD(EdgeNumber) };
            dataList.AddRange(LowerEdgeFrequency.ToByteArray());
            dataList.AddRange(UpperEdgeFrequency.ToByteArray());
            return dataList.ToArray();
        }
    }
}
