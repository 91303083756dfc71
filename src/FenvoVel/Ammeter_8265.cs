/*
 * Controls a serial current meter with SCPI commands in the shared pattern. Init turns on
 * auto-ranging, waits 200 ms, then issues a MEAS:CURR? query with a 100 mA range and 10 PLC
 * integration. It treats any CR LF terminated reply longer than 4 bytes as success. ReadCurrent
 * sends READ?, takes the text before the first comma and multiplies it by 1000. DeInit returns
 * true without sending anything; the real calls open the Uart on entry and close it on the way
 * out.
 */
using System;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    public class Ammeter_8265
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

                // The 1.5 s timeout covers the MEAS query, which configures the meter and takes a
                // reading in one step.
                uart.mSerialPort.ReadTimeout = 1500;

                uart.Send("CURR:RANG:AUTO\r\n");
                Common.COM_Sleep(200);

                uart.Send("MEAS:CURR? 100 mA,10 PLC\r\n");
                // The measured value in this reply is discarded; only its length and terminator
                // are checked.
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                if (len > 4)
                {
                    string readStr = Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');
                    if (readStr.Contains("\r\n"))
                    {
                        bRet = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("8265 init fail: " + ex.Message, MsgType.Information);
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
                    Log.Write("8265 open fail", MsgType.Information);
                    return bRet;
                }

                uart.mSerialPort.ReadTimeout = 1000;
                uart.Send("READ?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);

                if (len > 4)
                {
                    string readStr = Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    string str = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)
                                + "]: " + readStr + "\r\n";
                    Log.Write(str, MsgType.Information);

                    if (readStr.Contains("\r\n"))
                    {
                        // Example: "+1.0E-02\r\n" has no comma, so the whole string is parsed,
                        // trailing whitespace allowed, to 0.01 and becomes 10 after scaling.
                        String[] deviceResp = readStr.Split(',');

                        if (deviceResp.Count() >= 1)
                        {
                            // A failed parse leaves current at 0 and returns false.
                            bRet = float.TryParse(deviceResp[0], out current);
                            current = current * 1000.0f;
                        }
                    }
                }
                else
                {
                    Log.Write("8265 read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8265 read fail: " + ex.Message, MsgType.Information);
            }

            //5. close serial port
            uart.Close();//发送完命令后另一个任务可能使用串口
            return bRet;
        }
    }
}
