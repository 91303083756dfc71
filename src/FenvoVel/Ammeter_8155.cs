/*
 * Handles another serial current meter with the same Init, DeInit and ReadCurrent pattern. Init
 * configures DC current on a 20 mA range with a slow aperture, then confirms the setup by querying
 * the configuration. ReadCurrent parses the whole reply to READ? as one number and applies no
 * scaling. DeInit sends nothing and always returns true. Each real call opens the Uart on entry,
 * closes it at the end and uses one shared static 50-byte reply buffer.
 */
using System;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    public class Ammeter_8155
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
                uart.mSerialPort.ReadTimeout = 500;

                uart.Send("CONFigure:CURRent:DC 20MA\r\n");
                // No reply is read for the two setting commands; a fixed 200 ms pause separates
                // each one from the next.
                Common.COM_Sleep(200);

                uart.Send("APER SLOW\r\n");
                Common.COM_Sleep(200);

                uart.Send("CONF?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                // Only the CONF? reply decides success: it must be more than 4 bytes and contain
                // "DCI". A short, empty or different reply leaves the result false.
                if (len > 4)
                {
                    string readStr = Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');
                    if (readStr.Contains("DCI"))
                    {
                        bRet = true;
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Write("8155 init fail: " + ex.Message, MsgType.Information);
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
                    Log.Write("8155 open fail", MsgType.Information);
                    return bRet;
                }

                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("READ?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);

                // A reply of 4 bytes or fewer counts as no reading and is logged as an error.
                if (len > 4)
                {
                    string readStr = Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    string str = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)
                                + "]: " + readStr + "\r\n";
                    Log.Write(str, MsgType.Information);

                    // Requires the CR LF terminator. float.TryParse with default styles accepts
                    // the trailing whitespace and uses the current culture, so "1.5E-03\r\n"
                    // parses to 0.0015. The value is returned as is, without the factor of 1000
                    // used by the 34970A path.
                    if (readStr.Contains("\r\n"))
                    {   
                        // The whole reply string is parsed; a reply that is not a number
                        // gives false.
                        bRet = float.TryParse(readStr, out current);
                    }
                }
                else
                {
                    Log.Write("8155 read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8155 read fail: " + ex.Message, MsgType.Information);
            }

            //5. close serial port
            uart.Close();//发送完命令后另一个任务可能使用串口
            return bRet;
        }
    }
}
