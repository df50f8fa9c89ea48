using System;
using System.Collections.Generic;
using System.Text;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// Common utilities and helper functions
    ///
    /// I personally don't enjoy having a helper or utility function class like this.
    /// It feels like a code smell that someone hasn't done there job to make a common
    /// library or extertion of code that would make there function where there code
    /// would actually go.
    ///
    /// On the other hand, these functions are kind of common and generically useful and
    /// I don't have time to factor them to a more standard location or come up with a
    /// library or that extends the .NET framework usefully.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Format the byte array as a string of two digit hex codes,
        /// each followed by a space.
        /// </summary>
        ///
        /// <param name="message">
        /// The byte array of content to format
        /// </param>
        ///
        /// <returns>
        /// Formatted string of the bytes as hex codes
        /// </returns>
        public static string FormatByteArray(byte[] message)
        {
            var sb = new StringBuilder();
            foreach (var b in message)
            {
                sb.Append(string.Format("{0:X2} ", b));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Convert from a integer to BCD (binary code decimal) by a integer based dividing remainder methodk
        /// </summary>
        ///
        /// <param name="value">
        /// The value to convert
        /// </param>
        ///
        /// <returns>
        /// new BCD byte value
        /// </returns>
        public static byte ConvertByteToBCD(byte value)
        {
            // Valid only for 0 to 99; larger inputs spill into the high nibble. Example: 42
            // becomes 4*16 + 2 = 0x42.
            return ((byte)((value / 10) * 16 + value % 10));
        }

        /// <summary>
        /// Convert from a BCD (binary code decimal) to a integer by a bit shifting methodk
        /// </summary>
        ///
        /// <param name="value">
        /// The BCD value to convert
        /// </param>
        ///
        /// <returns>
        /// new integer byte value
        /// </returns>
        public static byte ConvertBCDToByte(byte value)
        {
            // Inverse of ConvertByteToBCD: 0x42 becomes 4*10 + 2 = 42. Nibbles above 9 are not
            // checked.
            return ((byte)(((value >> 4) * 10) + (value & 0x0F)));
        }

        /// <summary>
        /// Convert a string to the equivalent byte array
        /// </summary>
        ///
        /// <param name="stringToConvert">
        /// The string to convert
        /// </param>
        ///
        /// <returns>
        /// byte[] array related to the string
        /// </returns>
        public static byte[] ConvertStringToByteArray(string stringToConvert)
        {
            return ConvertStringToByteArray(stringToConvert, stringToConvert.Length);
        }

        /// <summary>
        /// Convert a string to the equivalent byte array
        /// </summary>
        ///
        /// <param name="stringToConvert">
        /// The string to convert
        /// </param>
        ///
        /// <returns>
        /// byte[] array related to the string
        /// </returns>
        public static byte[] ConvertStringToByteArray(string stringToConvert, int maxLength)
        {
            var value = new List<byte>();
            var chars = stringToConvert.ToCharArray();
            // Output is always exactly maxLength bytes: longer strings are cut and shorter ones
            // are space padded.
            for (int i = 0; i < maxLength; i++)
            {
                if (i < chars.Length)
                {
                    value.Add((byte)chars[i]);
                }
                else
                {
                    value.Add((byte)' ');
                }
            }

            return value.ToArray();
        }

        /// <summary>
        /// Convert a 3 byte BCD based offset in Hz plus a sign byte to the
        /// equivalent int value in Hz.
        /// </summary>
        ///
        /// <param name="byteArray">
        /// The 3 byte BCD based value followed by the sign byte (1 is negative)
        /// </param>
        ///
        /// <returns>
        /// The int decoded from the BCD based array
        /// </returns>
        public static int ByteArrayToSplitOffset(byte[] byteArray)
        {
            // The digits are little-endian, low nibble first, and start at the 100 Hz digit.
            // Example: 0x00 0x50 0x00 gives 5 * 100000 = 500000 Hz.
            int value = ((byteArray[0] & 0x0F) * 100) + (((byteArray[0] >> 4) & 0x0F) * 1000) + ((byteArray[1] & 0x0F) * 10000) + (((byteArray[1] >> 4) & 0x0F) * 100000) + ((byteArray[2] & 0x0F) * 1000000) + (((byteArray[2] >> 4) & 0x0F) * 10000000);
            // Only the low nibble of the fourth byte is checked; 1 means negative.
            if ((byteArray[3] & 0x0F) == 0x01)
            {
                value *= -1;
            }
            return value;
        }

        /// <summary>
        /// Convert a split offset in MHz to the equivalent 3 byte BCD based
        /// value plus a sign byte.
        /// </summary>
        ///
        /// <param name="value">
        /// The offset in MHz
        /// </param>
        ///
        /// <returns>
        /// The 3 byte BCD based array followed by the sign byte (1 is negative)
        /// </returns>
        public static byte[] SplitOffsetToByteArray(float value)
        {
            string format = "+0.000;-0.000";
            // The format gives "+D.ddd". Example: 0.5 becomes "+0.500", which gives bytes 0x00
            // 0x50 0x00 0x00. Values of 10 MHz or more lengthen the string and shift the digit
            // positions. The '.' position assumes a culture whose decimal separator is one
            // character.
            string frequencyString = value.ToString(format);
            List<byte> dataList = new List<byte>();
            // The 100 kHz digit, which is the last of the three decimals, goes in the high nibble
            // of the first byte, matching ByteArrayToSplitOffset's 1000s place. The 100 Hz nibble
            // is always 0.
            dataList.Add((byte)((frequencyString[5] - '0') << 4));
            dataList.Add((byte)(((frequencyString[3] - '0') << 4) | (frequencyString[4] - '0')));
            dataList.Add((byte)(frequencyString[1] - '0'));
            if (frequencyString[0] == '+')
            {
                dataList.Add(0x00);
            }
            else
            {
                dataList.Add(0x01);
            }

            return dataList.ToArray();
        }
    }
}
