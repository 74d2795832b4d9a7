using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace EVRELIO.EXECUTOR.Communication.Communicators
{
    /// <summary>
    /// Serial link to the controller. A frame is a command byte followed by its data, with no envelope: the
    /// executor writes its frames as it builds them, and the length of a received frame follows from its command.
    /// </summary>
    public class SerialCommunicator
    {
        // One character for each byte, as EVRELIO.WELDATEC.Common.CommunicationEncoding.ApplicationEncoding.
        private static readonly Encoding FrameEncoding = Encoding.GetEncoding(28591);
        private readonly SerialPort port;
        private readonly Stream deviceIn;
        private readonly Stream deviceOut;
        private readonly List<byte> received = new List<byte>();
        private readonly object sync = new object();
        private int arrived;
        private bool closed;

        public SerialCommunicator(string portName, int baudRate)
        {
            SerialPort serialPort = new SerialPort(portName, baudRate);
            try
            {
                serialPort.Open();
                port = serialPort;
            }
            catch (IOException) when (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono's SerialPort sets DTR through an ioctl that pseudo-terminals refuse:
                // such a port is read and written as the device file it is.
                deviceIn = new FileStream(portName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                deviceOut = new FileStream(portName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                new Thread(ReceiveFromDevice) { IsBackground = true }.Start();
            }
        }

        public void Close()
        {
            lock (sync)
            {
                closed = true;
                if (port != null)
                    port.Close();
                else
                {
                    deviceOut.Close();
                    deviceIn.Close();
                }
            }
        }

        public void Write(byte[] data, ushort count)
        {
            lock (sync)
            {
                if (port != null)
                    port.Write(data, 0, count);
                else
                {
                    deviceOut.Write(data, 0, count);
                    deviceOut.Flush();
                }
            }
        }

        /// <summary>Returns the frames completed by the bytes received since the last call.</summary>
        public List<string> ReadFrames()
        {
            List<string> frames = new List<string>();
            lock (sync)
            {
                if (port != null && port.BytesToRead > 0)
                {
                    byte[] buffer = new byte[port.BytesToRead];
                    Append(buffer, port.Read(buffer, 0, buffer.Length));
                }
                bool burstEnded = arrived == 0;
                arrived = 0;

                while (received.Count > 0)
                {
                    int length = GetFrameLength(burstEnded);
                    if (length == 0)
                        break;
                    if (length > 0)
                        frames.Add(FrameEncoding.GetString(received.GetRange(0, length).ToArray()));
                    received.RemoveRange(0, length < 0 ? 1 : length);
                }
            }
            return frames;
        }

        private void ReceiveFromDevice()
        {
            byte[] buffer = new byte[4096];
            try
            {
                for (int count; (count = deviceIn.Read(buffer, 0, buffer.Length)) > 0;)
                    lock (sync)
                    {
                        if (closed)
                            return;
                        Append(buffer, count);
                    }
            }
            catch (IOException)
            {
                // the other end went away
            }
            catch (ObjectDisposedException)
            {
                // closed
            }
        }

        private void Append(byte[] buffer, int count)
        {
            for (int i = 0; i < count; i++)
                received.Add(buffer[i]);
            arrived += count;
        }

        // Length of the frame at the head of the buffer: 0 while it is incomplete, -1 when its first byte is no command.
        private int GetFrameLength(bool burstEnded)
        {
            switch (received[0])
            {
                case 0x7B:
                case 0xFF:
                    return 1;
                case 0x7C:
                    return Complete(6);
                case 0x34:
                    return Complete(10);
                case 0x57:
                    return Complete(51);
                case 0x31:
                case 0x59:
                    // address and a 50 byte string
                    return Complete(52);
                case 0x52:
                    return Complete(55);
                case 0x50:
                    return Complete(1253);
                case 0x7E:
                    // two flag bytes, then 8 values of 3 bytes for each set bit
                    return received.Count < 3 ? 0 : Complete(3 + (BitCount(received[1]) + BitCount(received[2])) * 8 * 3);
                case 0x7D:
                    // log pointer, log text of any length and storage result: the frame ends with the burst
                    return burstEnded ? received.Count : 0;
                default:
                    return -1;
            }
        }

        private int Complete(int length)
        {
            return received.Count >= length ? length : 0;
        }

        private static int BitCount(byte flags)
        {
            int count = 0;
            for (; flags != 0; flags >>= 1)
                count += flags & 1;
            return count;
        }
    }
}
