namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// A reply, echo or transceive frame that carries data
    /// </summary>
    public class CIVDataEventArgs : CIVEventArgs
    {
        public CIVResult CIVData { get; set; }
    }
}
