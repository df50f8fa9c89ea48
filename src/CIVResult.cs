using System.Collections.Generic;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// One received CI-V frame, filled in byte by byte by the processor's parser.
    /// </summary>
    public class CIVResult
    {
        public byte Recipient { get; set; }
        public byte Sender { get; set; }
        public byte Command { get; set; }
        /// <summary>
        /// The answered subcommand, moved here out of Data once the frame is matched to a command
        /// </summary>
        public byte[] SubCommand { get; set; }
        /// <summary>
        /// The bytes between the command byte and the end byte
        /// </summary>
        public List<byte> Data { get; set; } = new List<byte>();

        /// <summary>
        /// The frame in <c>CIVCommand.ToByteArray</c>'s layout, which builds it, so an echo of a
        /// sent command gives the same bytes.
        /// </summary>
        public byte[] ToByteArray()
        {
            return new CIVCommand(0, Sender, Recipient, Command, SubCommand, Data.ToArray()).ToByteArray();
        }
    }
}
