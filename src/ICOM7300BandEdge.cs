using System;
using System.Collections.Generic;
using static SerialPortCIVMessageProcessor.Utility;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// Class-based storage of an ICOM7300 user TX band edge (command 1E 03).
    /// </summary>
    [Serializable]
    public class ICOM7300BandEdge
    {
        /// <summary>
        /// Separator the radio puts between the lower and the upper edge
        /// </summary>
        private const byte Separator = 0x2D;

        /// <summary>
        /// Band edge number, 1-30
        /// </summary>
        public byte EdgeNumber { get; set; }

        /// <summary>
        /// Lower edge of the band
        /// </summary>
        public Frequency LowerEdgeFrequency { get; set; } = new Frequency(0);

        /// <summary>
        /// Upper edge of the band
        /// </summary>
        public Frequency UpperEdgeFrequency { get; set; } = new Frequency(0);

        /// <summary>
        /// Constructor to create an empty band edge
        /// </summary>
        public ICOM7300BandEdge()
        {
        }

        /// <summary>
        /// Constructor to create a band edge from the response data: the edge number as one BCD
        /// byte, the lower edge, the separator 2D and the upper edge.
        /// </summary>
        public ICOM7300BandEdge(byte[] data)
        {
            EdgeNumber = ConvertBCDToByte(data[0]);
            LowerEdgeFrequency = new Frequency(new[] { data[1], data[2], data[3], data[4], data[5] });
            UpperEdgeFrequency = new Frequency(new[] { data[7], data[8], data[9], data[10], data[11] });
        }

        /// <summary>
        /// Export the band edge for writing to the rig, in the layout the rig reports it
        /// </summary>
        public byte[] ToByteArray()
        {
            var dataList = new List<byte> { ConvertByteToBCD(EdgeNumber) };
            dataList.AddRange(LowerEdgeFrequency.ToByteArray());
            dataList.Add(Separator);
            dataList.AddRange(UpperEdgeFrequency.ToByteArray());
            return dataList.ToArray();
        }
    }
}
