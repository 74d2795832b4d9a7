namespace EVRELIO.EXECUTOR.Communication.Structs
{
    /// <summary>
    /// Settings of the link to the controller: the kind of link, the serial port name and its baud rate.
    /// </summary>
    public struct CommunicationTypeInfo
    {
        public string CommType { get; set; }

        public string CommPortName { get; set; }

        public int CommBaudRate { get; set; }
    }
}
