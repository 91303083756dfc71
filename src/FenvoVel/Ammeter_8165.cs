/*
 * Talks to a serial current meter with the shared Init, DeInit and ReadCurrent pattern. Init sends
 * the current configuration command twice, 200 ms apart, and reads nothing back, so it returns
 * true whenever the port opens and the sends do not throw. ReadCurrent sends READ?, waits up to
 * two seconds, takes the text before the first semicolon and multiplies it by 1000. DeInit does
 * nothing and returns true.
 */
using System;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    public class Ammeter_8165
    {
        static byte[] mRespBuf = new byte[50];//最大数据反馈

        public static bool Init(Uart uart)
        {
            bool bRet = false;

            try
            {
                if (!uart.Open())
                {
                    return bRet;
                }

                uart.Send("CONF:CURR 100 mA\r\n");
                Common.COM_Sleep(200);

                //续两次配置, 防止第一次不OK
                uart.Send("CONF:CURR 100 mA\r\n");
                
                bRet = true;
            }
            catch (Exception ex)
            {
                Log.Write("8165 init fail: " + ex.Message, MsgType.Information);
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
                    Log.Write("8165 open fail", MsgType.Information);
                    return bRet;
                }

                // The two-second read timeout is the longest used by any of the meter classes
                // here.
                uart.mSerialPort.ReadTimeout = 2000;
                uart.Send("READ?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);

                // Replies of 4 bytes or fewer are logged as read errors and leave the result
                // false.
                if (len > 4)
                {
                    string readStr = Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    string str = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)
                                + "]: " + readStr + "\r\n";
                    Log.Write(str, MsgType.Information);
                    
                    // Split always yields at least one field, so the first field is parsed; if
                    // there is no ';' it is the whole reply. Unlike the 8155 and 8265 paths, no CR
                    // LF check is made first.
                    String[] deviceResp = readStr.Split(';');

                    if (deviceResp.Count() >= 1)
                    {
                        // Example: "0.0123;X" gives 0.0123, which becomes 12.3 after scaling. An
                        // unparsable field gives 0, still 0 after scaling, and returns false.
                        bRet = float.TryParse(deviceResp[0], out current);
                        current = current * 1000.0f;
                    }
                }
                else
                {
                    Log.Write("8165 read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8165 read fail: " + ex.Message, MsgType.Information);
            }

            //5. close serial port
            uart.Close();//发送完命令后另一个任务可能使用串口
            return bRet;
        }
    }
}
