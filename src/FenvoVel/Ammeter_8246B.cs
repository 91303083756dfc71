/*
 * Drives a serial current meter that uses '#*'-prefixed commands instead of SCPI. Init sends an
 * online command, waits 500 ms, then sends a second setup command. The setup counts as good only
 * if a reply of at least 4 bytes containing CR LF comes back. ReadCurrent sends '#*RD?' and cuts a
 * fixed six-character field out of a reply containing "#*RD", returning it unscaled. DeInit sends
 * nothing and returns true; the real calls open and then close the Uart and use the shared 50-byte
 * buffer.
 */
using System;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    public class Ammeter_8246B
    {
        static byte[] mRespBuf = new byte[50];//最大数据反馈

        public static bool Init(Uart uart)
        {
            bool bRet = false;
            int len = 0;

            try
            {
                if (!uart.Open())
                {
                    return bRet;
                }

                // Set early and cleared by each failed check below, so true survives only if every
                // step passes.
                bRet = true;
                uart.mSerialPort.ReadTimeout = 500;

                uart.Send("#*ONL\r\n");
                Common.COM_Sleep(500);

                uart.Send("#*#*INS220\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);

                // The threshold here is 4 or more bytes, whereas the other Init methods require
                // more than 4.
                if (len >= 4)
                {
                    string readStr = Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');
                    if (!readStr.Contains("\r\n"))
                    {
                        bRet = false;
                    }
                }
                else
                {
                    bRet = false;
                }

            }
            catch (Exception ex)
            {
                bRet = false;
                Log.Write("8246B init fail: " + ex.Message, MsgType.Information);
            }

            //5. close serial port
            uart.Close();//发送完命令后另一个任务可能使用串口
            return bRet;
        }

        public static bool DeInit(Uart uart)
        {
            bool bRet = true;
            
            return bRet;
        }

        public static bool ReadCurrent(Uart uart, out float current)
        {
            bool bRet = false;
            int len = 0;
            current = 0.0f;

            try
            {
                //1. open serial port
                if (!uart.Open())
                {
                    Log.Write("8246B open fail", MsgType.Information);
                    return bRet;
                }

                uart.mSerialPort.ReadTimeout = 500;

                uart.Send("#*RD?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);

                // At least 12 bytes are required, which covers the six characters at indices 5 to
                // 10 taken below.
                if (len > 11)
                {
                    string readStr = Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    string str = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)
                                + "]: " + readStr + "\r\n";
                    Log.Write(str, MsgType.Information);

                    if (readStr.Contains("#*RD"))
                    {
                        // The field is taken by position, whether or not "#*RD" sits at the start
                        // of the reply. If trimming NULs leaves fewer than 11 characters,
                        // Substring throws, the catch logs it and false is returned.
                        readStr = readStr.Substring(5, 6);
                        // An unparsable field gives false.
                        bRet = float.TryParse(readStr, out current);
                    }
                }
                else
                {
                    Log.Write("8246B read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8246B read fail: " + ex.Message, MsgType.Information);
            }

            //5. close serial port
            uart.Close();//发送完命令后另一个任务可能使用串口
            return bRet;
        }
    }
}
