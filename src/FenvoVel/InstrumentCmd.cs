using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace FenvoVel
{
    /// <summary>
    /// ASCII command exchange shared by the pressure-controller and chamber drivers: open the
    /// port, send one command ending in CR LF, read the reply for a query, close the port.
    /// </summary>
    internal class InstrumentCmd
    {
        static byte[] mRespBuf = new byte[100];//最大数据反馈

        public static bool Send(Uart uart, string name, string cmd)
        {
            return Exchange(uart, name, cmd, false, out _);
        }

        public static bool Query(Uart uart, string name, string cmd, out string reply)
        {
            return Exchange(uart, name, cmd, true, out reply);
        }

        /// <summary>
        /// Queries and takes the first number of the reply, e.g. " +1.23450E+02" gives 123.45.
        /// </summary>
        public static bool QueryFloat(Uart uart, string name, string cmd, out float value)
        {
            value = 0;
            if (!Query(uart, name, cmd, out string reply))
                return false;

            Match m = Regex.Match(reply, @"[-+]?\d+(\.\d*)?([eE][-+]?\d+)?");
            if (!m.Success || !float.TryParse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                Log.Write(name + " read error data: " + reply, MsgType.Information);
                return false;
            }
            return true;
        }

        private static bool Exchange(Uart uart, string name, string cmd, bool bRead, out string reply)
        {
            bool bRet = false;
            reply = "";

            lock (mRespBuf)
            {
                try
                {
                    if (!uart.Open())
                    {
                        Log.Write(name + " open fail", MsgType.Information);
                        return bRet;
                    }

                    uart.mSerialPort.ReadTimeout = 500;
                    uart.Send(cmd + "\r\n");
                    if (bRead)
                    {
                        Array.Clear(mRespBuf, 0, mRespBuf.Length);
                        int len = uart.Receive(mRespBuf, mRespBuf.Length);
                        reply = Encoding.ASCII.GetString(mRespBuf, 0, len).Trim('\0', '\r', '\n', ' ');
                        bRet = reply.Length > 0;
                        if (!bRet)
                            Log.Write(name + " no reply to " + cmd, MsgType.Information);
                    }
                    else
                    {
                        // Commands have no reply: a short pause lets the instrument take them.
                        Common.COM_Sleep(100);
                        bRet = true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(name + " " + cmd + " fail: " + ex.Message, MsgType.Information);
                }

                uart.Close();//发送完命令后另一个任务可能使用串口
            }
            return bRet;
        }
    }
}
