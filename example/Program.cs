using System;
using System.Threading.Tasks;
using SerialPortCIVMessageProcessor;

namespace Example
{
    /// <summary>
    /// Sets and reads back the operating frequency and one memory channel of an IC-7300 at CI-V
    /// address 94h on the serial port given as the argument (/dev/ttyUSB0, COM3).
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var radio = new ICOM7300(args[0], 115200, 0x94);
            radio.Open();
            try
            {
                await radio.SetOperatingFrequencyAsync(new Frequency(14.074));
                var frequency = await radio.GetOperatingFrequencyAsync();
                Console.WriteLine($"Operating frequency: {frequency.Hz} Hz");

                var channel = new ICOM7300MemoryChannel("1,False,OFF,14074000,USB,FILTER_1,True,OFF,67,67,0,AM,FILTER_1,False,OFF,67,67,FT8 20M");
                await radio.SetMemoryChannelAsync(channel);
                var read = await radio.GetMemoryChannelAsync(1);
                Console.WriteLine($"Memory channel 1: {read.ToCSV()}");
            }
            finally
            {
                radio.Close();
            }
        }
    }
}
