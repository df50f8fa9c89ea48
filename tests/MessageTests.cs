/*
 * Checks the byte and CSV forms of the values sent to the radio without a port: each value is
 * built, exported, read back and compared, with extra cases for out-of-range CSV fields, a blank
 * channel, a decimal-comma culture and refused keyer text.
 */
using System.Globalization;
using System.IO;
using SerialPortCIVMessageProcessor;
using Xunit;

// The radio tests share one serial port, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SerialPortCIVMessageProcessor.Tests
{
    /// <summary>
    /// The byte and text forms of the values sent to the radio, which need no radio.
    /// </summary>
    public class MessageTests
    {
        private const string Channel =
            "12,True,SELECT_2,14074000,USB,FILTER_2,True,TONE,88.5,100,14174000,LSB,FILTER_3,False,TSQL,71.9,254.1,FT8 14.074";

        [Fact]
        public void FrequencyIsFiveBcdBytesLowDigitsFirst()
        {
            // A frequency is ten BCD digits, two per byte, lowest pair first: 14074000 Hz reads 00
            // 14 07 40 00 from the top and is stored as 00 40 07 14 00. A double argument is taken
            // as MHz.
            Assert.Equal(new byte[] { 0x00, 0x40, 0x07, 0x14, 0x00 }, new Frequency(14074000).ToByteArray());
            Assert.Equal(14074000, new Frequency(new byte[] { 0x00, 0x40, 0x07, 0x14, 0x00 }).Hz);
            Assert.Equal(1001000, new Frequency(1.001).Hz);
        }

        [Fact]
        public void SplitOffsetRoundTripsWithItsSign()
        {
            var bytes = Utility.SplitOffsetToByteArray(0.6f);
            // The expected bytes hold the offset in 100 Hz steps as three BCD bytes, lowest first,
            // then a sign byte: 0.6 MHz is 6000 steps, so 00 60 00, followed by sign 00.
            Assert.Equal(new byte[] { 0x00, 0x60, 0x00, 0x00 }, bytes);
            Assert.Equal(600000, Utility.ByteArrayToSplitOffset(bytes));

            bytes = Utility.SplitOffsetToByteArray(-1.25f);
            // 1.25 MHz is 12500 steps, giving 00 25 01, and sign byte 01 marks the minus.
            Assert.Equal(new byte[] { 0x00, 0x25, 0x01, 0x01 }, bytes);
            Assert.Equal(-1250000, Utility.ByteArrayToSplitOffset(bytes));
        }

        [Fact]
        public void ColorAndRxFilterByteForms()
        {
            var color = new ICOM7300Color { Red = 255, Green = 1280, Blue = 9 };
            var bytes = color.ToByteArray();
            // Each component takes two BCD bytes with the high digits first, the reverse of the
            // frequency order: 255 is 02 55, 1280 is 12 80 and 9 is 00 09.
            Assert.Equal(new byte[] { 0x02, 0x55, 0x12, 0x80, 0x00, 0x09 }, bytes);
            var read = new ICOM7300Color(bytes);
            Assert.Equal((255, 1280, 9), (read.Red, read.Green, read.Blue));

            var filter = new RxFilter { Hpf = RxFilter.HpfFilterType.HZ_1000, Lpf = RxFilter.LpfFilterType.Through };
            Assert.Equal(new byte[] { 0x10, 0x25 }, filter.ToByteArray());
            var readFilter = new RxFilter(filter.ToByteArray());
            Assert.Equal((filter.Hpf, filter.Lpf), (readFilter.Hpf, readFilter.Lpf));
        }

        [Fact]
        public void MemoryChannelRoundTripsThroughCsvAndBytes()
        {
            var channel = new ICOM7300MemoryChannel(Channel);
            Assert.Equal(Channel, channel.ToCSV());

            var bytes = channel.ToByteArray();
            Assert.Equal(41, bytes.Length);
            // Bytes one and two hold channel 12 in BCD, and bytes four to eight hold the frequency
            // in the five-byte form.
            Assert.Equal(new byte[] { 0x00, 0x12, 0x12, 0x00, 0x40, 0x07, 0x14, 0x00 }, bytes[..8]);
            Assert.Equal(Channel, new ICOM7300MemoryChannel(bytes).ToCSV());

            // A culture with a decimal comma writes and reads the same text.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Under de-DE, 88.5 would print as 88,5 and break the comma-separated fields, so
                // this only passes if the text is written and parsed independently of the culture.
                Assert.Equal(Channel, new ICOM7300MemoryChannel(Channel).ToCSV());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            // An FF after the channel number marks a blank channel. This is the form the stub
            // returns for a channel that was never written.
            var blank = new ICOM7300MemoryChannel(new byte[] { 0x00, 0x05, 0xFF });
            Assert.True(blank.IsEmpty);
            Assert.Equal(5, blank.ChannelNumber);
            Assert.Equal(new byte[] { 0x00, 0x05, 0xFF }, blank.ToByteArray());
        }

        [Fact]
        public void MemoryChannelCsvOutOfRangeValuesFallBack()
        {
            // Channel 100 falls back to 0, both 80 MHz and 20 kHz fall back to 30000 Hz, and tone
            // 66.0 falls back to 67.0.
            var channel = new ICOM7300MemoryChannel(
                "100,False,OFF,80000000,USB,FILTER_1,False,TONE,66.0,67.0,20000,AM,FILTER_1,False,OFF,67.0,67.0,NAME");
            Assert.Equal(0, channel.ChannelNumber);
            Assert.Equal(30000, channel.Frequency);
            Assert.Equal(30000, channel.SplitFrequency);
            Assert.Equal(67.0f, channel.RepeaterToneFrequency);
            Assert.False(channel.IsEmpty);
        }

        [Fact]
        public void KeyerMemoryCsvRoundTripsAndRefusesOtherCharacters()
        {
            // Lower case is upper-cased, while space, slash and question mark pass through
            // unchanged.
            var memory = new ICOM7300KeyerMemory("3,cq test de a1bc/p ?");
            Assert.Equal("3,CQ TEST DE A1BC/P ?", memory.ToCSV());
            Assert.Equal(71, memory.ToByteArray().Length);
            Assert.Equal("3,CQ TEST DE A1BC/P ?", new ICOM7300KeyerMemory(memory.ToByteArray()).ToCSV());

            // Entry 9 falls back to 0; a hyphen or a missing text field throws.
            Assert.Equal(0, new ICOM7300KeyerMemory("9,TEST").ChannelNumber);
            Assert.Throws<InvalidDataException>(() => new ICOM7300KeyerMemory("1,CQ-TEST"));
            Assert.Throws<InvalidDataException>(() => new ICOM7300KeyerMemory("5"));
        }
    }
}
