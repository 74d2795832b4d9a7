using System.Collections.Generic;
using EVRELIO.EXECUTOR.Communication.Communicators;
using EVRELIO.EXECUTOR.Communication.Structs;

namespace EVRELIO.EXECUTOR.Communication
{
    /// <summary>
    /// Holds the link to the controller: opened with <see cref="CommunicationInfo"/>, it hands out the frames
    /// received since the previous <see cref="Read"/> and writes the frames given to <see cref="Write"/>.
    /// </summary>
    public class CommunicationAgent
    {
        private static CommunicationAgent instance;
        private SerialCommunicator communicator;

        private CommunicationAgent()
        {
            CommunicationInfo = new CommunicationTypeInfo() { CommPortName = string.Empty };
        }

        public static CommunicationAgent Instance
        {
            get
            {
                if (instance == null)
                    instance = new CommunicationAgent();
                return instance;
            }
        }

        public CommunicationTypeInfo CommunicationInfo { get; set; }

        public void Open()
        {
            Close();
            communicator = new SerialCommunicator(CommunicationInfo.CommPortName, CommunicationInfo.CommBaudRate);
        }

        public void Close()
        {
            if (communicator != null)
                communicator.Close();
            communicator = null;
        }

        /// <summary>Returns the complete frames received since the last call (empty when the link is closed).</summary>
        public List<string> Read()
        {
            SerialCommunicator current = communicator;
            return current == null ? new List<string>() : current.ReadFrames();
        }

        public void Write(byte[] data, ushort count)
        {
            SerialCommunicator current = communicator;
            if (current != null)
                current.Write(data, count);
        }
    }
}
