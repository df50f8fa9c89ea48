using System;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// Raised by the processor for a timeout or a reply
    /// </summary>
    public class CIVEventArgs : EventArgs
    {
        /// <summary>
        /// The command answered, or null for a frame nobody asked for
        /// </summary>
        public CIVCommand Command { get; set; }
        public string ErrorMessage { get; set; }
    }
}
