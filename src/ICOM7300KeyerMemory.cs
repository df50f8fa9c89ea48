using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// Class-based storage of an ICOM7300 keyer memory value.
    /// </summary>
    [Serializable]
    public class ICOM7300KeyerMemory
    {
        /// <summary>
        /// Keyer memory number
        /// </summary>
        public byte ChannelNumber { get; set; }

        /// <summary>
        /// Keyer memory text
        /// </summary>
        public string ChannelData { get; set; }

        /// <summary>
        /// Constructor to create an empty keyer memory
        /// </summary>
        public ICOM7300KeyerMemory()
        {
            ChannelNumber = 0;
            ChannelData = "";
        }

        /// <summary>
        /// Constructor to create a keyer memory from the response data.
        /// The first byte is the memory number, the rest is the text.
        /// </summary>
        public ICOM7300KeyerMemory(byte[] channelData)
        {
            // Byte 0 is the raw memory number, not BCD decoded. An empty array throws here.
            ChannelNumber = channelData[0];
            StringBuilder text = new StringBuilder();
            for (int i = 1; i < channelData.Length; i++)
            {
                text.Append((char)channelData[i]);
            }
            // The Trim drops the space padding that ToByteArray adds.
            ChannelData = text.ToString().Trim();
        }

        /// <summary>
        /// Create a keyer memory from a comma seperated string.
        /// </summary>
        ///
        /// <exception cref="System.ArgumentNullException">
        /// If csv is null
        /// </exception>
        ///
        /// <exception cref="InvalidDataException">
        /// If the text contains characters that are not allowed, or there is no comma.
        /// </exception>
        public ICOM7300KeyerMemory(string csv)
        {
            if (csv == null)
            {
                throw new ArgumentNullException("csv", "CSV parameter must not be null");
            }
            FromCSV(csv);
        }

        /// <summary>
        /// Export the keyer memory for writing to the rig.
        /// The text is cut or padded with spaces to 70 characters.
        /// </summary>
        public byte[] ToByteArray()
        {
            if (ChannelData == null)
            {
                ChannelData = "";
            }

            var dataList = new List<byte> { ChannelNumber };
            int i = 0;
            // The rig field is 70 bytes: text past 70 characters is dropped and shorter text is
            // padded with spaces.
            while (i < ChannelData.Length && i < 70)
            {
                dataList.Add((byte)ChannelData[i]);
                i++;
            }
            while (i < 70)
            {
                dataList.Add((byte)' ');
                i++;
            }
            return dataList.ToArray();
        }

        /// <summary>
        /// Generate a comma seperated data element that can be loaded as data.
        /// </summary>
        public string ToCSV()
        {
            return ToDelimited(',');
        }

        /// <summary>
        /// Generate a tab seperated data element that can be loaded as data.
        /// </summary>
        public string ToTSV()
        {
            return ToDelimited('\t');
        }

        private string ToDelimited(char delimiter)
        {
            if (ChannelData == null)
            {
                ChannelData = "";
            }

            StringBuilder ms = new StringBuilder();
            ms.Append(ChannelNumber.ToString());
            ms.Append(delimiter);
            ms.Append(ChannelData);
            return ms.ToString();
        }

        /// <summary>
        /// Update the values from the comma seperated string.
        /// </summary>
        ///
        /// <exception cref="InvalidDataException">
        /// If the text contains characters that are not allowed, or there is no comma.
        /// </exception>
        private void FromCSV(string csv)
        {
            // A limit of 2 keeps commas in the text, which are allowed characters.
            var parameters = csv.Split(new char[] { ',' }, 2);
            if (parameters.Length < 2)
            {
                throw new InvalidDataException("Keyer memory must be a channel number, a comma and the text");
            }

            // Channel number
            if (byte.TryParse(parameters[0], out byte channelNumber))
            {
                ChannelNumber = channelNumber;
            }
            else
            {
                ChannelNumber = 0;
            }

            ChannelData = parameters[1];

            // Characters are uppercased before matching, so lower case is accepted. Any other
            // character fails the whole parse rather than being dropped.
            Regex allowedCharacters = new Regex("[A-Z0-9 /?,.@^*]");
            StringBuilder filteredString = new StringBuilder();
            for (int i = 0; i < ChannelData.Length; i++)
            {
                char upper = char.ToUpper(ChannelData[i]);
                if (allowedCharacters.IsMatch(upper.ToString()))
                {
                    filteredString.Append(upper);
                }
                else
                {
                    throw new InvalidDataException("Channel data may only contain letters, numbers, spaces and /?,.@^*");
                }
            }
            ChannelData = filteredString.ToString().Trim();

            // Numbers outside 1 to ICOM7300.MaxKeyerMemories become 0 instead of throwing.
            if (ChannelNumber < 1 || ChannelNumber > ICOM7300.MaxKeyerMemories)
            {
                ChannelNumber = 0;
            }
        }
    }
}
