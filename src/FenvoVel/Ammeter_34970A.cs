/*
 * Drives a serial bench meter with SCPI text commands. Init opens the port, sends a fixed list of
 * setup commands and reads a reply after each one. DeInit sends commands that turn the display
 * back on and return the meter to local control. ReadCurrent queries one reading and scales it.
 * Each method opens the Uart itself and closes it before returning, except when Open fails: then
 * it returns false at once without calling Close. All three share one static reply buffer, so each
 * call overwrites what the previous call left in it.
 */
using System;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    public class Ammeter_34970A
    {
        /// <summary>
        /// Static, so it is shared by every call in this class rather than kept per Uart; Receive
        /// is always given its full 50-byte length.
        /// </summary>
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

                // Sent in this order: switch to remote, select DC current, set the 0.1 range, then
                // set integration to 10 power-line cycles; each is a complete CR LF terminated
                // line.
                string[] cmds = new string[]
                {
                    "SYST:REM\r\n",
                    "CONF:CURR:DC\r\n",
                    "CURR:RANG 0.100000\r\n",
                    "CURR:NPLC 10\r\n",
                };
                // Set before the commands go out; an exception while sending clears it again.
                bRet = true;
                // Allows 200 ms per reply and asserts DTR before anything is sent.
                uart.mSerialPort.ReadTimeout = 200;
                uart.mSerialPort.DtrEnable = true;

                for (int i = 0; i < cmds.Count(); i++)
                {
                    uart.Send(cmds[i]);
                    // The reply is read after each command but its content and length are never
                    // examined, so Init returns true as long as nothing throws.
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                }
            }
            catch (Exception ex)
            {
                bRet = false;
                Log.Write("34970A init fail: " + ex.Message, MsgType.Information);
            }
            uart.Close();//发送完命令后另一个任务可能使用串口
            return bRet;
        }

        public static bool DeInit(Uart uart)
        {
            bool bRet = false;
            int len = 0;

            try
            {
                if (!uart.Open())
                {
                    return bRet;
                }

                // DISP ON turns the front panel back on; the second line clears any displayed text
                // and, after the ';:' separator, returns the meter to local control.
                string[] cmds = new string[]
                {
                    "DISP ON\r\n",
                    "DISP:TEXT:CLE;:SYST:LOC\r\n",
                };
                // The catch below is empty, so once the port opens DeInit reports true even if a
                // send or receive throws.
                bRet = true;
                uart.mSerialPort.ReadTimeout = 200;
                uart.mSerialPort.DtrEnable = true;

                for (int i = 0; i < cmds.Count(); i++)
                {
                    uart.Send(cmds[i]);
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                }
            }
            catch
            {
            }
            uart.Close();//发送完命令后另一个任务可能使用串口
            return bRet;
        }

        /// <summary>
        /// Returns the reading scaled by 1000, so a meter reply in amps comes back in mA; false
        /// when the port fails, nothing arrives, no comma-separated field is found or the reading
        /// does not parse.
        /// </summary>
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
                    Log.Write("34970A open fail", MsgType.Information);
                    return bRet;
                }

                // Allows up to one second for the reading, longer than the 200 ms used during
                // setup.
                uart.mSerialPort.ReadTimeout = 1000;
                uart.mSerialPort.DtrEnable = true;

                // Makes a single attempt; the break below only leaves this one-pass loop once a
                // reading has been parsed.
                for (int i = 0; i < 1; i++)
                {
                    uart.Send("READ?\r\n");
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                    if (len > 0)
                    {
                        // Decodes with the system default encoding and strips NUL characters from
                        // both ends of the decoded text.
                        string readStr = Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                        string str = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)
                                + "]: " + readStr + "\r\n";
                        Log.Write(str, MsgType.Information);
                        
                        // A reply without a newline is treated as incomplete: the result is false
                        // and current stays 0.
                        if (readStr.Contains("\n"))
                        {
                            //+9.98701166E-06,MIN
                            String[] deviceResp = readStr.Split(',');

                            // Example: "+9.98701166E-06,MIN\n" splits into two fields, and the
                            // first is parsed as 9.98701166E-06. A reply with no comma gives one
                            // field and is rejected here.
                            if (deviceResp.Count() >= 2)
                            {
                                // Takes the first comma field, the reading; false if it does
                                // not parse.
                                bRet = float.TryParse(deviceResp[0], out current);
                                // After scaling, the example becomes 0.00998701166. A failed parse
                                // leaves current at 0, which stays 0 after scaling.
                                current = current * 1000.0f;
                                break;
                            }
                        }

                    }
                    else
                    {
                        Log.Write("34970A read error data", MsgType.Information);
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Write("34970A init fail: " + ex.Message, MsgType.Information);
            }

            //5. close serial port
            uart.Close();//发送完命令后另一个任务可能使用串口
            return bRet;
        }
    }
}
