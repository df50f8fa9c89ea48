namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// A reply that is only an acknowledgement (FB) or a refusal (FA)
    /// </summary>
    public class CIVAckNakEventArgs : CIVEventArgs
    {
        public enum AckNakType
        {
            Ack,
            Nak
        }

        public AckNakType AckNak { get; set; }
    }
}
