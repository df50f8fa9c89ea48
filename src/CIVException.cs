using System;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// A CI-V error: the port could not be used, or the radio answered in the wrong way
    /// </summary>
    public class CIVException : Exception
    {
        public CIVException(string message) : base(message)
        {
        }
    }
}
