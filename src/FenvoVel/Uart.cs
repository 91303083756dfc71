/*
 * Wraps a SerialPort passed in by the caller. The constructor sets its framing and computes how
 * long one character takes on the line; the other methods open, close, write and read the port.
 * Each port operation swallows exceptions, so a failure shows only as a false IsOpen, a zero count
 * or a write that did not happen.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace FenvoVel
{
    public class Uart
    {

        /// <summary>
        /// Milliseconds one character occupies on the line, set by the constructor.
        /// </summary>
        public float mByteDelay;

        public SerialPort mSerialPort;


        public Uart(SerialPort serialPort, int baudRate = 9600, int dataBits = 8, Parity parity = Parity.None, StopBits stopBits = StopBits.One)
        {
            int char_bits = 1;

            mSerialPort = serialPort;

            mSerialPort.BaudRate = baudRate;
            mSerialPort.DataBits = dataBits;
            mSerialPort.Parity = parity;
            mSerialPort.StopBits = stopBits;

            mSerialPort.RtsEnable = false;
            mSerialPort.DtrEnable = true;

            // A start bit, plus the data bits, plus the StopBits enum value: 1 for One, 2 for Two
            // and 3 for OnePointFive. Parity adds one more. At 9600 baud, 8N1 gives 10 bits and
            // about 1.04 ms per byte.
            char_bits += mSerialPort.DataBits + (int)(mSerialPort.StopBits);
            if (mSerialPort.Parity != Parity.None)
            {
                char_bits++;
            }

            mByteDelay = char_bits * 1000.0f / mSerialPort.BaudRate;

        }

        public void Refresh(ComboBox comNo)
        {
            String[] str = SerialPort.GetPortNames();
            comNo.Items.Clear();
            foreach (String s in str)
            {
                comNo.Items.Add(s);
            }

            // Selects the first port whenever any exist.
            if (comNo.Items.Count > 0)
                comNo.SelectedIndex = 0;

        }

        public bool Open()
        {
            if (!mSerialPort.IsOpen)
            {
                try
                {
                    mSerialPort.Open();
                }
                catch
                {

                }
            }

            return mSerialPort.IsOpen;
        }

        public bool Open(string portName)
        {
            //检查串口名称是否合法
            if (portName.Length == 0)
            {
                return false;
            }

            // Reopening a port already open under the same name does nothing. Any other open port
            // is closed first, since SerialPort refuses a new PortName while open.
            if (mSerialPort.IsOpen)
            {
                if (mSerialPort.PortName.Equals(portName))
                {
                    return true;
                }
            }

            if (mSerialPort.IsOpen)
            {
                try
                {
                    mSerialPort.Close();
                }
                catch
                {

                }
            }

            mSerialPort.PortName = portName;

            try
            {
                mSerialPort.Open();
            }
            catch
            {

            }


            return mSerialPort.IsOpen;
        }

        public void Close()
        {
            if (mSerialPort.IsOpen)
            {
                try
                {
                    mSerialPort.Close();
                }
                catch
                {

                }
            }

        }

        public bool IsOpen()
        {
            return mSerialPort.IsOpen;
        }

        public void SetPortName(string portName)
        {
            // The name changes only while the port is closed, and an empty name is ignored.
            if (mSerialPort.IsOpen == false)
            {
                if (portName == "")
                {
                    return;
                }

                mSerialPort.PortName = portName;

            }
        }

        public string GetPortName()
        {
            return mSerialPort.PortName;
        }

        public int Receive(byte[] recvBuf, int bufOffset, int bufLen)
        {
            int dataCnt = 0;

            try
            {
                // bufLen is the buffer end, not a count: up to bufLen - bufOffset bytes land from
                // bufOffset on. A timeout or other failure returns 0.
                dataCnt = mSerialPort.Read(recvBuf, bufOffset, bufLen - bufOffset);
            }
            catch
            {

            }

            return dataCnt;

        }

        public int Receive(byte[] recvBuf, int bufLen)
        {
            int dataCnt = 0;
            int loadCnt = 0;

            // Keeps reading until a read returns nothing, the buffer is full or the port closes. A
            // read returns nothing only when it throws, as on a timeout, so a quiet line ends the
            // loop only if the port has a ReadTimeout set.
            do
            {
                loadCnt = 0;

                try
                {
                    loadCnt = mSerialPort.Read(recvBuf, dataCnt, bufLen - dataCnt);
                }
                catch
                {

                }

                if (loadCnt > 0)
                {
                    dataCnt += loadCnt;
                }

            } while (loadCnt > 0 && dataCnt < bufLen && mSerialPort.IsOpen);

            return dataCnt;

        }

        public void Send(byte[] data, int dataLen)
        {
            try
            {
                if (mSerialPort.IsOpen)
                {
                    // Both buffers are cleared before writing, so pending output is dropped and
                    // earlier unread input is not taken for the reply to this message.
                    mSerialPort.DiscardOutBuffer();
                    mSerialPort.DiscardInBuffer();

                    mSerialPort.Write(data, 0, dataLen);
                }
            }
            catch
            {

            }

        }

        public void Send(String data)
        {

            try
            {
                if (mSerialPort.IsOpen)
                {
                    mSerialPort.DiscardOutBuffer();
                    mSerialPort.DiscardInBuffer();

                    mSerialPort.Write(data);
                }
            }
            catch
            {
            }

        }

    }
}
