using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// Class-based storage of an ICOM7300 memory value.
    /// </summary>
    [Serializable]
    public class ICOM7300MemoryChannel
    {
        /// <summary>
        /// Repeater tone frequency type values
        /// </summary>
        public static ReadOnlyCollection<float> RepeaterToneFrequencies { get; } = new ReadOnlyCollection<float>
        (new float[]
        {
                67.0f, 69.3f, 71.9f, 74.4f, 77.0f, 79.7f, 82.5f, 85.4f, 88.5f, 91.5f, 94.8f, 97.4f, 100.0f, 103.5f,
                107.2f, 110.9f, 114.8f, 118.8f, 123.0f, 127.3f, 131.8f, 136.5f, 141.3f, 146.2f, 151.4f, 156.7f,
                159.8f, 162.2f, 165.5f, 167.9f, 171.3f, 173.8f, 177.3f, 179.9f, 183.5f, 186.2f, 189.9f, 192.8f,
                196.6f, 199.5f, 203.5f, 206.5f, 210.7f, 218.1f, 225.7f, 229.1f, 233.6f, 241.8f, 250.3f, 254.1f
        });

        /// <summary>
        /// The maximum freqency value double
        /// </summary>
        public static double MaxFrequencyMHz { get; } = 74.8;

        /// <summary>
        /// The minimum freqency value double
        /// </summary>
        public static double MinFrequencyMHz { get; } = 0.030;

        /// <summary>
        /// The largest length name value allowed
        /// </summary>
        public static int MaxMemoryNameLength { get; } = 10;

        /// <summary>
        /// This is the default data: channel 1, no frequency, AM mode,
        /// FILTER_1 and tones off.
        /// </summary>
        private static readonly string DefaultChannel =
            "1,False,OFF,00000000,AM,FILTER_1,False,OFF,67.0,67.0" +
            ",00000000,AM,FILTER_1,False,TONE,67.0,67.0,";

        /// <summary>
        /// Constructor to create a empty channel object
        /// </summary>
        ///
        /// <remarks>
        /// This constructor will import the default memory setting
        /// </remarks>
        public ICOM7300MemoryChannel()
        {
            // Starts from the default text so every field has a defined value, then marks the
            // channel empty because the default frequency is zero.
            FromCSV(DefaultChannel);
            IsEmpty = true;
        }

        /// <summary>
        /// Constructor to create a channel object from the response data
        /// </summary>
        ///
        /// <param name="value">
        /// The data from the rig.
        /// </param>
        ///
        /// <remarks>
        /// If value is null a default channel is generated.
        /// </remarks>
        public ICOM7300MemoryChannel(byte[] value)
        {
            // The raw bytes are kept even when null; FromByteArray reads them from this property,
            // so it must be set first.
            ChannelData = value;
            if (value != null)
            {
                // The array must hold at least 41 bytes when byte 2 is not 0xFF, since the name is
                // read from indices 31 to 40.
                FromByteArray();
            }
            else
            {
                FromCSV(DefaultChannel);
                IsEmpty = true;
            }
        }

        /// <summary>
        /// Create a memory channel object from a character seperated string.
        /// Expected format is comma-separated values for each
        /// data element in the order documented by
        /// MemoryChannel.ToCSV() and MemoryChannel.ToTSV().
        /// </summary>
        ///
        /// <exception cref="System.ArgumentNullException">
        /// If csv is null
        /// </exception>
        public ICOM7300MemoryChannel(string csv)
        {
            if (csv == null)
            {
                throw new ArgumentNullException("csv", "CSV parameter must not be null");
            }
            FromCSV(csv);

            // A zero frequency, whether parsed as 0 or defaulted after a parse failure, is what
            // marks a text channel as empty.
            if (Frequency == 0)
            {
                IsEmpty = true;
            }

        }

        /// <summary>
        /// Memory number, 1-99
        /// </summary>
        public byte ChannelNumber { get; set; }

        /// <summary>
        /// Flags it this is a split memory
        /// </summary>
        public bool Split { get; set; }

        /// <summary>
        /// Select memory scanning setting, none or selectable 1-3
        /// </summary>
        public SelectMemoryScanSetting Select { get; set; }

        private Frequency frequencyValue = new Frequency(0);

        /// <summary>
        /// Frequency in Hz
        /// </summary>
        public int Frequency
        {
            get
            {
                return frequencyValue.Hz;
            }
            set
            {
                frequencyValue.Hz = value;
            }
        }

        /// <summary>
        /// Operating mode
        /// </summary>
        public OperatingModeType OperatingMode { get; set; } = OperatingModeType.AM;

        /// <summary>
        /// Filter setting. FILTER_1, etc
        /// </summary>
        ///
        public FilterSettingType FilterSetting { get; set; } = FilterSettingType.FILTER_1;

        /// <summary>
        /// Data mode setting of this memory
        /// </summary>
        public bool DataMode { get; set; }

        /// <summary>
        /// Tone setting, OFF, TONE, TSQL
        /// </summary>
        public ToneType ToneSetting { get; set; }

        /// <summary>
        /// Tone frequency if enabled
        /// </summary>
        public float RepeaterToneFrequency { get; set; } = RepeaterToneFrequencies[0];

        /// <summary>
        /// Tone Squelch frequency if enabled
        /// </summary>
        public float ToneSquelchFrequency { get; set; } = RepeaterToneFrequencies[0];

        private Frequency splitFrequencyValue = new Frequency(0);


        /// <summary>
        /// Split frequency TX in Hz
        /// </summary>
        public int SplitFrequency
        {
            get
            {
                return splitFrequencyValue.Hz;
            }
            set
            {
                splitFrequencyValue.Hz = value;
            }
        }

        /// <summary>
        /// Split operating mode
        /// </summary>
        public OperatingModeType SplitOperatingMode { get; set; } = OperatingModeType.AM;

        /// <summary>
        /// Split Filter setting. FILTER_1, etc
        /// </summary>
        public FilterSettingType SplitFilterSetting { get; set; } = FilterSettingType.FILTER_1;

        /// <summary>
        /// Split data mode setting of this memory
        /// </summary>
        public bool SplitDataMode { get; set; }

        /// <summary>
        /// Split Tone type, OFF, TONE, TSQL
        /// </summary>
        public ToneType SplitToneType { get; set; }

        /// <summary>
        /// Split Tone frequency if enabled
        /// </summary>
        public float SplitRepeaterToneFrequency { get; set; } = RepeaterToneFrequencies[0];

        /// <summary>
        /// Split Tone Squelch frequency if enabled
        /// </summary>
        public float SplitToneSquelchFrequency { get; set; } = RepeaterToneFrequencies[0];

        private string name;

        /// <summary>
        /// Name of the Memory Channel
        /// </summary>
        public string MemoryName
        {
            get
            {
                return name;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Name may not be null");
                }
                else if (value.Length > MaxMemoryNameLength)
                {
                    name = value.Substring(0, MaxMemoryNameLength);
                }
                else
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// Convenience method to get the TX frequency full Hz value as a double in megahertz.
        /// Setting this value will update the internal Hz frequency value in addition to
        /// returning the Hz value.
        /// </summary>
        public double FrequencyMHZ
        {
            get
            {
                return frequencyValue.MHz;
            }
            set
            {
                frequencyValue.MHz = value;
            }
        }

        /// <summary>
        /// Convenience method to get the RX frequency full Hz value as a double in megahertz.
        /// Setting this value will update the internal Hz frequency value in addition to
        /// returning the Hz value.
        /// </summary>
        public double SplitFrequencyMHZ
        {
            get
            {
                return splitFrequencyValue.MHz;
            }
            set
            {
                splitFrequencyValue.MHz = value;
            }
        }

        /// <summary>
        /// The raw rig message data bytes
        /// </summary>
        public byte[] ChannelData { get; }

        /// <summary>
        /// Indicates if this memory channel is empty
        /// </summary>
        public bool IsEmpty { get; set; }

        /// <summary>
        /// OperatingMode memory channel values
        /// </summary>
        public enum OperatingModeType
        {
            [Description("LSB")]
            LSB = 0x00,
            [Description("USB")]
            USB = 0x01,
            [Description("AM")]
            AM = 0x02,
            [Description("CW")]
            CW = 0x03,
            [Description("RTTY")]
            RTTY = 0x04,
            [Description("FM")]
            FM = 0x05,
            [Description("CW-R")]
            CW_R = 0x07,
            [Description("RTTY-R")]
            RTTY_R = 0x08
        }

        /// <summary>
        /// FilterSetting values for a memory channel
        /// </summary>
        public enum FilterSettingType
        {
            [Description("FILTER 1")]
            FILTER_1 = 0x01,
            [Description("FILTER 2")]
            FILTER_2 = 0x02,
            [Description("FILTER 3")]
            FILTER_3 = 0x03,
        }

        /// <summary>
        /// Memory channel tone values
        /// </summary>
        public enum ToneType
        {
            [Description("OFF")]
            OFF = 0x00,
            [Description("TONE")]
            TONE = 0x01,
            [Description("TSQL")]
            TSQL = 0x02
        }

        /// <summary>
        /// Select memory scanning setting values for a memory channel
        /// </summary>
        public enum SelectMemoryScanSetting
        {
            [Description("OFF")]
            OFF = 0,
            [Description("★1")]
            SELECT_1 = 1,
            [Description("★2")]
            SELECT_2 = 2,
            [Description("★3")]
            SELECT_3 = 3
        }

        /// <summary>
        /// Update the values from the response data
        /// </summary>
        public void FromByteArray()
        {
            // Convert the 2 byte BCD
            ChannelNumber = (byte)(((ChannelData[1] >> 4) & 0x0F) * 10 + (ChannelData[1] & 0x0F));
            // ChannelData[0] is multiplied as a plain number, not decoded as BCD, so this is only
            // right while that byte is 0 or 1. Byte overflow wraps the channel number.
            ChannelNumber += (byte)(ChannelData[0] * 100);

            // 0xFF in the flag byte means the rig reports the memory as blank, and nothing after
            // it is read.
            if (ChannelData[2] != 0xff)
            {
                // Convert the 1 byte value into 2 nibbles
                IsEmpty = false;
                // High nibble 1 means split; low nibble is the select scan group, 0 to 3.
                Split = ((ChannelData[2] >> 4) & 0x0F) == 1;
                Select = (SelectMemoryScanSetting)(ChannelData[2] & 0x0F);

                // Convert the 5 byte BCD into a true int
                byte[] frequencyArray = new byte[5];
                // Bytes 3 to 7 are the 5-byte BCD frequency. ToArray copies the data first, so the
                // Frequency is built from a separate buffer.
                Array.Copy(ChannelData.ToArray(), 3, frequencyArray, 0, 5);
                frequencyValue = new Frequency(frequencyArray);

                // Operating mode and filter bytes
                OperatingMode = (OperatingModeType)ChannelData[8];
                // Enum casts do not check the value, so an unknown rig byte gives an unnamed enum
                // value rather than an exception.
                FilterSetting = (FilterSettingType)ChannelData[9];

                // Convert the 1 byte value into 2 nibbles
                DataMode = ((ChannelData[10] >> 4) & 0x0F) == 1;
                ToneSetting = (ToneType)(ChannelData[10] & 0x0F);

                // Convert the 3 byte BCD value into 6 nibbles, 5 of which are a float
                RepeaterToneFrequency = ((ChannelData[12] >> 4) & 0x0F) * 100.0f + (ChannelData[12] & 0x0F) * 10.0f + ((ChannelData[13] >> 4) & 0x0F) + (ChannelData[13] & 0x0F) * 0.1f;
                // Same layout as the repeater tone, in bytes 14 to 16.
                ToneSquelchFrequency = ((ChannelData[15] >> 4) & 0x0F) * 100.0f + (ChannelData[15] & 0x0F) * 10.0f + ((ChannelData[16] >> 4) & 0x0F) + (ChannelData[16] & 0x0F) * 0.1f;

                // Convert the 5 byte BCD into a true int
                Array.Copy(ChannelData.ToArray(), 17, frequencyArray, 0, 5);
                // The frequency buffer is reused for bytes 17 to 21. This works only if Frequency
                // does not keep a reference to the array it is given.
                splitFrequencyValue = new Frequency(frequencyArray);

                // Split operating mode and filter bytes
                SplitOperatingMode = (OperatingModeType)ChannelData[22];
                SplitFilterSetting = (FilterSettingType)ChannelData[23];

                // Convert the 1 byte value into 2 nibbles
                SplitDataMode = ((ChannelData[24] >> 4) & 0x0F) == 1;
                SplitToneType = (ToneType)(ChannelData[24] & 0x0F);

                // Convert the 3 byte BCD value into 6 nibbles, 5 of which are a float
                SplitRepeaterToneFrequency = ((ChannelData[26] >> 4) & 0x0F) * 100.0f + (ChannelData[26] & 0x0F) * 10.0f + ((ChannelData[27] >> 4) & 0x0F) + (ChannelData[27] & 0x0F) * 0.1f;
                SplitToneSquelchFrequency = ((ChannelData[29] >> 4) & 0x0F) * 100.0f + (ChannelData[29] & 0x0F) * 10.0f + ((ChannelData[30] >> 4) & 0x0F) + (ChannelData[30] & 0x0F) * 0.1f;

                MemoryName = "";
                // The name is a fixed 10 bytes mapped one to one to chars. Trailing pad spaces are
                // kept and not trimmed.
                for (int i = 31; i < 31 + MaxMemoryNameLength; i++)
                {
                    MemoryName = MemoryName + ((char)ChannelData[i]);
                }
            }
            else
            {
                IsEmpty = true;
            }
        }

        /// <summary>
        /// Export in a memory channel for writing to the rig
        /// </summary>
        public byte[] ToByteArray()
        {
            // The channel number goes out as two BCD bytes. Example: 5 gives 0x00 0x05, and 99
            // gives 0x00 0x99.
            var dataList = new List<byte> { Utility.ConvertByteToBCD((byte)(ChannelNumber / 100)), Utility.ConvertByteToBCD((byte)(ChannelNumber % 100)) };
            if (!IsEmpty)
            {
                // This byte layout must mirror what FromByteArray reads, since the bytes written
                // here are read back there.
                dataList.Add((byte)((Split ? 0x10 : 0x00) + (int)Select));

                dataList.AddRange(frequencyValue.ToByteArray());
                dataList.Add((byte)OperatingMode);
                dataList.Add((byte)FilterSetting);
                dataList.Add((byte)((DataMode ? 0x10 : 0x00) + (int)ToneSetting));
                dataList.AddRange(ConvertToneToByteArray(RepeaterToneFrequency));
                dataList.AddRange(ConvertToneToByteArray(ToneSquelchFrequency));

                dataList.AddRange(splitFrequencyValue.ToByteArray());
                dataList.Add((byte)SplitOperatingMode);
                dataList.Add((byte)SplitFilterSetting);
                dataList.Add((byte)((SplitDataMode ? 0x10 : 0x00) + (int)SplitToneType));
                dataList.AddRange(ConvertToneToByteArray(SplitRepeaterToneFrequency));
                dataList.AddRange(ConvertToneToByteArray(SplitToneSquelchFrequency));
                dataList.AddRange(ConvertNameToByteArray(MemoryName));
            }
            else
            {
                // An empty channel is written as just the number plus 0xFF, the same marker
                // FromByteArray treats as blank.
                dataList.Add((byte)0xFF);
            }
            return dataList.ToArray();
        }

        /// <summary>
        /// Convert a memory channel name from a string to it's equivalent
        /// byte array as expected in a message.
        /// </summary>
        ///
        /// <returns>
        /// The name bytes, padded with spaces to the maximum name length
        /// </returns>
        public static byte[] ConvertNameToByteArray(string name)
        {
            var dataList = new List<byte>();
            // A null name throws here. Characters above 0xFF lose their high byte in the cast.
            var chars = name.ToCharArray();
            for (int i = 0; i < MaxMemoryNameLength; i++)
            {
                if (i < chars.Length)
                {
                    dataList.Add((byte)chars[i]);
                }
                else
                {
                    dataList.Add((byte)' ');
                }
            }
            return dataList.ToArray();
        }

        /// <summary>
        /// Generate a 3-byte BCD preresentation of the tone frequency.
        ///
        /// The tone frequency is scaled by 10 and written as 6 BCD digits.
        /// </summary>
        ///
        /// <returns>
        /// The 3-byte BCD array.
        /// </returns>
        private static byte[] ConvertToneToByteArray(float toneFrequency)
        {
            var dataList = new List<byte>();
            // Example: 88.5 becomes 885, formatted as "000885", giving bytes 0x00 0x08 0x85.
            // Rounding follows ToString, and values of 100000 or more produce more than six
            // digits, of which only the first six are used.
            string frequencyString = (toneFrequency * 10.0f).ToString("000000");
            dataList.Add((byte)(((frequencyString[0] - '0') << 4) | (frequencyString[1] - '0')));
            dataList.Add((byte)(((frequencyString[2] - '0') << 4) | (frequencyString[3] - '0')));
            dataList.Add((byte)(((frequencyString[4] - '0') << 4) | (frequencyString[5] - '0')));

            return dataList.ToArray();
        }

        /// <summary>
        /// Get the contents of this memory as a delmiited string.
        ///
        /// This method should be keeped in sync with ToCSV() and FromCSV().
        /// </summary>
        ///
        /// <returns>
        /// String that looks like:
        ///    "Channel: 1 Split: False ..."
        /// </returns>
        public override string ToString()
        {
            return "Channel: " + ChannelNumber.ToString() +
                " Split: " + Split.ToString() +
                " Select Memory Scan: " + Select.ToString() +
                " Frequency: " + Frequency.ToString() +
                " Operating Mode: " + OperatingMode.ToString() +
                " Filter: " + FilterSetting.ToString() +
                " Data mode: " + DataMode.ToString() +
                " Tone type: " + ToneSetting.ToString() +
                " Rpt tone freq: " + RepeaterToneFrequency.ToString() +
                " Tone squelch freq: " + ToneSquelchFrequency.ToString() +
                " Split Frequency: " + SplitFrequency.ToString() +
                " Split Operating Mode: " + SplitOperatingMode.ToString() +
                " Split Filter: " + SplitFilterSetting.ToString() +
                " Split Data mode: " + SplitDataMode.ToString() +
                " Split Tone type: " + SplitToneType.ToString() +
                " Split Rpt tone freq: " + SplitRepeaterToneFrequency.ToString() +
                " Split Tone squelch freq: " + SplitToneSquelchFrequency.ToString() +
                " Name: " + MemoryName;
        }

        /// <summary>
        /// Generate a character seperated data element that can be loaded as data.
        ///
        /// This method should be keeped in sync with ToString() and FromCSV().
        /// </summary>
        ///
        /// <returns>
        /// The comma seperated string containing memory data.
        /// </returns>
        public string ToCSV()
        {
            return ToDelimited(',');
        }

        /// <summary>
        /// Generate a character seperated data element that can be loaded as data.
        ///
        /// This method should be keeped in sync with ToString() and FromCSV().
        /// </summary>
        ///
        /// <returns>
        /// The tab seperated string containing memory data.
        /// </returns>
        public string ToTSV()
        {
            return ToDelimited('\t');
        }

        /// <summary>
        /// Generate a character seperated data element that can be loaded as data.
        ///
        /// This method should be keeped in sync with ToString() and FromCSV().
        /// </summary>
        ///
        /// <returns>
        /// The data seperated by the delimiter
        /// </returns>
        private string ToDelimited(char delimiter)
        {
            StringBuilder ms = new StringBuilder();

            // The field order and count must match the parameter indices in FromCSV; the name
            // stays last so it may hold commas.
            ms.Append(ChannelNumber.ToString());
            ms.Append(delimiter);
            ms.Append(Split.ToString());
            ms.Append(delimiter);
            ms.Append(Select.ToString());
            ms.Append(delimiter);
            ms.Append(Frequency.ToString());
            ms.Append(delimiter);
            ms.Append(OperatingMode.ToString());
            ms.Append(delimiter);
            ms.Append(FilterSetting.ToString());
            ms.Append(delimiter);
            ms.Append(DataMode.ToString());
            ms.Append(delimiter);
            ms.Append(ToneSetting.ToString());
            ms.Append(delimiter);
            // The floats use the invariant culture, so a comma decimal separator never adds fields
            // that would break FromCSV's split.
            ms.Append(RepeaterToneFrequency.ToString(CultureInfo.InvariantCulture));
            ms.Append(delimiter);
            ms.Append(ToneSquelchFrequency.ToString(CultureInfo.InvariantCulture));
            ms.Append(delimiter);
            ms.Append(SplitFrequency.ToString());
            ms.Append(delimiter);
            ms.Append(SplitOperatingMode.ToString());
            ms.Append(delimiter);
            ms.Append(SplitFilterSetting.ToString());
            ms.Append(delimiter);
            ms.Append(SplitDataMode.ToString());
            ms.Append(delimiter);
            ms.Append(SplitToneType.ToString());
            ms.Append(delimiter);
            ms.Append(SplitRepeaterToneFrequency.ToString(CultureInfo.InvariantCulture));
            ms.Append(delimiter);
            ms.Append(SplitToneSquelchFrequency.ToString(CultureInfo.InvariantCulture));
            ms.Append(delimiter);
            ms.Append(MemoryName);

            return ms.ToString();
        }

        /// <summary>
        /// Update the values from the character seperated string.
        /// Expected format is comma-separated values without the header row.
        ///
        /// This method should be keeped in sync with ToString() and ToCSV().
        /// </summary>
        private void FromCSV(string csv)
        {
            // The limit of 18 leaves any commas inside the name in the last field. Fewer than 18
            // fields throws IndexOutOfRangeException further down.
            var parameters = csv.Split(new char[] { ',' }, 18);
            // Reset first so a reused object does not stay marked empty. Callers set it again
            // afterwards as needed.
            IsEmpty = false;

            // Channel number
            if (byte.TryParse(parameters[0], out byte channelNumber))
            {
                ChannelNumber = channelNumber;
            }
            else
            {
                ChannelNumber = 0;
            }

            // Split
            if (bool.TryParse(parameters[1], out bool split))
            {
                Split = split;
            }
            else
            {
                Split = false;
            }

            // Select Memory Scan
            if (Enum.TryParse(parameters[2], out SelectMemoryScanSetting select))
            {
                Select = select;
            }
            else
            {
                // Enum.TryParse also accepts numeric strings, including ones outside the defined
                // values, and these are not range checked.
                Select = 0;
            }

            // Frequency
            if (int.TryParse(parameters[3], out int frequency))
            {
                Frequency = frequency;
            }
            else
            {
                Frequency = 0;
            }

            // Operating mode
            if (Enum.TryParse(parameters[4], out OperatingModeType mode))
            {
                OperatingMode = mode;
            }
            else
            {
                OperatingMode = OperatingModeType.AM;
            }

            // Filter setting
            if (Enum.TryParse(parameters[5], out FilterSettingType filter))
            {
                FilterSetting = filter;
            }
            else
            {
                FilterSetting = FilterSettingType.FILTER_1;
            }

            // DataMode
            if (bool.TryParse(parameters[6], out bool data))
            {
                DataMode = data;
            }
            else
            {
                DataMode = false;
            }

            // Tone setting
            if (Enum.TryParse(parameters[7], out ToneType tone))
            {
                ToneSetting = tone;
            }
            else
            {
                ToneSetting = ToneType.OFF;
            }

            // Repeater tone frequency
            if (float.TryParse(parameters[8], NumberStyles.Float, CultureInfo.InvariantCulture, out float frequencyTone))
            {
                RepeaterToneFrequency = frequencyTone;
            }
            else
            {
                RepeaterToneFrequency = RepeaterToneFrequencies[0];
            }

            // Tone squelch frequency
            if (float.TryParse(parameters[9], NumberStyles.Float, CultureInfo.InvariantCulture, out frequencyTone))
            {
                ToneSquelchFrequency = frequencyTone;
            }
            else
            {
                ToneSquelchFrequency = RepeaterToneFrequencies[0];
            }

            // TX Frequency
            if (int.TryParse(parameters[10], out frequency))
            {
                SplitFrequency = frequency;
            }
            else
            {
                SplitFrequency = 0;
            }

            // Split operating mode
            if (Enum.TryParse(parameters[11], out mode))
            {
                SplitOperatingMode = mode;
            }
            else
            {
                SplitOperatingMode = OperatingModeType.AM;
            }

            // Split filter setting
            if (Enum.TryParse(parameters[12], out filter))
            {
                SplitFilterSetting = filter;
            }
            else
            {
                SplitFilterSetting = FilterSettingType.FILTER_1;
            }

            // Split DataMode
            if (bool.TryParse(parameters[13], out data))
            {
                SplitDataMode = data;
            }
            else
            {
                SplitDataMode = false;
            }

            // Split tone setting
            if (Enum.TryParse(parameters[14], out tone))
            {
                SplitToneType = tone;
            }
            else
            {
                SplitToneType = ToneType.OFF;
            }

            // Split repeater tone frequency
            if (float.TryParse(parameters[15], NumberStyles.Float, CultureInfo.InvariantCulture, out frequencyTone))
            {
                SplitRepeaterToneFrequency = frequencyTone;
            }
            else
            {
                SplitRepeaterToneFrequency = RepeaterToneFrequencies[0];
            }

            // Split tone squelch frequency
            if (float.TryParse(parameters[16], NumberStyles.Float, CultureInfo.InvariantCulture, out frequencyTone))
            {
                SplitToneSquelchFrequency = frequencyTone;
            }
            else
            {
                SplitToneSquelchFrequency = RepeaterToneFrequencies[0];
            }

            // The MemoryName setter truncates to 10 characters before the filter runs, so the
            // filtered name can end up shorter than 10.
            MemoryName = parameters[17];

            StringBuilder filteredString = new StringBuilder();
            for (int i = 0; i < MemoryName.Length; i++)
            {
                // Only printable ASCII from space to tilde is kept, so every character fits in one
                // byte on write.
                if (MemoryName[i] >= ' ' && MemoryName[i] <= '~')
                {
                    filteredString.Append(MemoryName[i]);
                }
            }
            MemoryName = filteredString.ToString();

            // Channel 0 marks an out-of-range number, from 1 up to ICOM7300.MaxMemoryChannels.
            if (ChannelNumber < 1 || ChannelNumber > ICOM7300.MaxMemoryChannels)
            {
                ChannelNumber = 0;
            }

            if (Frequency != 0)
            {
                // Frequencies outside 0.030 to 74.8 MHz are clamped to the minimum rather than
                // rejected. Zero is left alone because it means empty.
                if ((FrequencyMHZ < MinFrequencyMHz ||
                     FrequencyMHZ > MaxFrequencyMHz))
                {
                    FrequencyMHZ = MinFrequencyMHz;
                }
            }

            if (SplitFrequency != 0)
            {
                if (SplitFrequencyMHZ < MinFrequencyMHz ||
                     SplitFrequencyMHZ > MaxFrequencyMHz)
                {
                    SplitFrequencyMHZ = MinFrequencyMHz;
                }
            }

            // Make sure tone is a valid value
            if (!RepeaterToneFrequencies.Contains(RepeaterToneFrequency))
            {
                RepeaterToneFrequency = RepeaterToneFrequencies[0];
            }
            if (!RepeaterToneFrequencies.Contains(ToneSquelchFrequency))
            {
                ToneSquelchFrequency = RepeaterToneFrequencies[0];
            }
            if (!RepeaterToneFrequencies.Contains(SplitRepeaterToneFrequency))
            {
                SplitRepeaterToneFrequency = RepeaterToneFrequencies[0];
            }
            if (!RepeaterToneFrequencies.Contains(SplitToneSquelchFrequency))
            {
                SplitToneSquelchFrequency = RepeaterToneFrequencies[0];
            }
        }
    }
}
