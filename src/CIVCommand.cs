using System.Collections.Generic;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// One outgoing CI-V frame. The sequence number is not sent; it lets the executor match the
    /// processor's events to the command that caused them.
    /// </summary>
    public class CIVCommand
    {
        public int SequenceNumber { get; }
        public byte Sender { get; }
        public byte Recipient { get; }
        public byte Command { get; }
        /// <summary>
        /// Subcommand bytes, or null when the command has none
        /// </summary>
        public byte[] SubCommand { get; }
        /// <summary>
        /// Data bytes, or null when the command carries none
        /// </summary>
        public byte[] Data { get; }

        public CIVCommand(int sequenceNumber, byte sender, byte recipient, byte command, byte[] subCommand, byte[] data)
        {
            SequenceNumber = sequenceNumber;
            Sender = sender;
            Recipient = recipient;
            Command = command;
            SubCommand = subCommand;
            Data = data;
        }

        /// <summary>
        /// The frame as written to the serial port: FE FE, recipient, sender, command, subcommand,
        /// data, FD.
        /// </summary>
        public byte[] ToByteArray()
        {
            var l = new List<byte> { 0xfe, 0xfe, Recipient, Sender, Command };
            if (SubCommand != null)
                l.AddRange(SubCommand);
            if (Data != null)
                l.AddRange(Data);
            l.Add(0xfd);
            return l.ToArray();
        }
    }
}
