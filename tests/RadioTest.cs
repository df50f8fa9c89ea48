using System;
using SerialPortCIVMessageProcessor;

namespace SerialPortCIVMessageProcessor.Tests
{
    /// <summary>
    /// Opens an ICOM7300 at 94h on IC7300_PORT, which stubs/with-radio points at the radio
    /// stand-in, and closes it after the test.
    /// </summary>
    public abstract class RadioTest : IDisposable
    {
        protected static readonly string Port = Environment.GetEnvironmentVariable("IC7300_PORT");

        protected readonly ICOM7300 Radio = Open(0x94);

        protected static ICOM7300 Open(byte address)
        {
            var radio = new ICOM7300(Port, 19200, address);
            radio.Open();
            return radio;
        }

        public void Dispose()
        {
            Radio.Close();
        }

        /// <summary>
        /// Records progress as it is reported, on the thread that reports it.
        /// </summary>
        protected class ProgressRecorder : IProgress<int>
        {
            public int Last { get; private set; }
            public Action<int> OnReport { get; set; }

            public void Report(int value)
            {
                Last = value;
                OnReport?.Invoke(value);
            }
        }
    }
}
