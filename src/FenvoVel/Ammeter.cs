/*
 * Dispatches ammeter setup, teardown and current reads by a numeric type code to one class per
 * meter model, each of which talks to its meter over a Uart with text commands. Every model method
 * shown here opens the port itself, sets a read timeout, sends commands, reads the reply into a
 * static per-class buffer and closes the port again. Read replies are parsed as amps and scaled by
 * 1000 before being returned through the out parameter. When the ammeter debug flag is set, or the
 * type is manual entry, no serial traffic happens: the dispatcher waits 100 ms and reports
 * success.
 */
using System;

using System.Linq;
using System.Text;

namespace FenvoVel
{
    // 电流表型号
    //  0x00: 手动输入
    //  0x01: 8808A
    //  0x02: DM3058
    //  0x03: 34401A

    #region Ammeter
    public class Ammeter
    {
        /// <summary>
        /// Type codes accepted by InitConfig, DeInit and ReadCurrent. A code that matches no case
        /// below still gets its baud rate set, but the call then returns false.
        /// </summary>
        public const int AMMETER_MANUAL = 0; // 手动输入
        public const int AMMETER_8808A = 1;
        public const int AMMETER_DM3058 = 2;
        public const int AMMETER_34401A = 3;
        public const int AMMETER_VC8246B = 4;
        public const int AMMETER_34970A = 5;
        public const int AMMETER_VC8155 = 6;
        public const int AMMETER_VC8265 = 7;
        public const int AMMETER_VC8165 = 8;

        /**
        * @brief Ammeter initialization
        * @param uart [IN] UART data channel number
        * @param type [IN] Ammeter type
        * @return: true: success, false: fail
        */
        public static bool InitConfig(Uart uart, int type)
        {
            bool bRes = false;
            // When the debug flag is set or the type is manual entry, the port is never opened.
            // The call only waits 100 ms and reports success.
            if (true == PubData.DebugEn.bAmmeter || AMMETER_MANUAL == type)   // for debug
            {
                Common.COM_Sleep(100);
                return true;
            }

            // The baud rate is reset to 9600 before every dispatch. A VC8265 call that switched
            // the same Uart to 115200 therefore does not carry over to a later call for another
            // model.
            uart.mSerialPort.BaudRate = 9600;
            switch (type)
            {
                case AMMETER_8808A:
                    bRes = Ammeter_8808A.Init(uart);
                    break;

                case AMMETER_DM3058:
                    bRes = Ammeter_DM3058.Init(uart);
                    break;

                case AMMETER_34401A:
                    bRes = Ammeter_34401A.Init(uart);
                    break;
                case AMMETER_VC8246B:
                    bRes = Ammeter_8246B.Init(uart);
                    break;

                case AMMETER_34970A:
                    bRes = Ammeter_34970A.Init(uart);
                    break;

                case AMMETER_VC8155:
                    bRes = Ammeter_8155.Init(uart);
                    break;
                case AMMETER_VC8265:
                    // VC8265 is the only model here that runs at 115200 baud, and this line
                    // overrides the 9600 set above before its Init runs.
                    uart.mSerialPort.BaudRate = 115200;
                    bRes = Ammeter_8265.Init(uart);
                    break;

                case AMMETER_VC8165:
                    bRes = Ammeter_8165.Init(uart);
                    break;
            }
            return bRes;
        }

        /**
        * @brief Ammeter deinitialization
        * @param uart [IN] UART data channel number
        * @param type [IN] Ammeter type
        * @return: true: success, false: fail
        */
        public static bool DeInit(Uart uart, int type)
        {
            bool bRes = false;
            if (true == PubData.DebugEn.bAmmeter || AMMETER_MANUAL == type)  // for debug
            {
                Common.COM_Sleep(100);
                return true;
            }
            // As in InitConfig, the shared Uart is forced back to 9600 first, and only the VC8265
            // branch raises it again.
            uart.mSerialPort.BaudRate = 9600;
            switch (type)
            {
                case AMMETER_8808A:
                    bRes = Ammeter_8808A.DeInit(uart);
                    break;

                case AMMETER_DM3058:
                    bRes = Ammeter_DM3058.DeInit(uart);
                    break;

                case AMMETER_34401A:
                    bRes = Ammeter_34401A.DeInit(uart);
                    break;
                case AMMETER_VC8246B:
                    bRes = Ammeter_8246B.DeInit(uart);
                    break;

                case AMMETER_34970A:
                    bRes = Ammeter_34970A.DeInit(uart);
                    break;

                case AMMETER_VC8155:
                    bRes = Ammeter_8155.DeInit(uart);
                    break;
                case AMMETER_VC8265:
                    uart.mSerialPort.BaudRate = 115200;
                    bRes = Ammeter_8265.DeInit(uart);
                    break;

                case AMMETER_VC8165:
                    bRes = Ammeter_8165.DeInit(uart);
                    break;

            }
            return bRes;
        }

        /**
        * @brief Read current
        * @param uart    [IN] UART data channel number
        * @param type    [IN] Ammeter type
        * @param current [OUT] Current value
        * @return: true: success, false: fail
        */
        public static bool ReadCurrent(Uart uart, int type, out float current)
        {
            bool bRes = false;
            // The out value is zeroed first, so an unrecognised type code returns false with
            // current 0.
            current = 0;
            if (true == PubData.DebugEn.bAmmeter || AMMETER_MANUAL == type)  // for debug
            {
                Common.COM_Sleep(100);
                // The debug and manual path returns a fixed 4.0 on the same ×1000 scale that the
                // model readers below produce.
                current = 4.0f;
                return true;
            }
            // The baud rate is reset per read as well, because the same Uart object may have been
            // left at 115200 by a VC8265 call.
            uart.mSerialPort.BaudRate = 9600;
            switch (type)
            {
                case AMMETER_8808A:
                    bRes = Ammeter_8808A.ReadCurrent(uart, out current);
                    break;

                case AMMETER_DM3058:
                    bRes = Ammeter_DM3058.ReadCurrent(uart, out current);
                    break;

                case AMMETER_34401A:
                    bRes = Ammeter_34401A.ReadCurrent(uart, out current);
                    break;

                case AMMETER_VC8246B:
                    bRes = Ammeter_8246B.ReadCurrent(uart, out current);
                    break;

                case AMMETER_34970A:
                    bRes = Ammeter_34970A.ReadCurrent(uart, out current);
                    break;

                case AMMETER_VC8155:
                    bRes = Ammeter_8155.ReadCurrent(uart, out current);
                    break;
                case AMMETER_VC8265:
                    uart.mSerialPort.BaudRate = 115200;
                    bRes = Ammeter_8265.ReadCurrent(uart, out current);
                    break;

                case AMMETER_VC8165:
                    bRes = Ammeter_8165.ReadCurrent(uart, out current);
                    break;
            }
            return bRes;
        }
    }
    #endregion

    #region 8808A
    /// <summary>
    /// Line-based text protocol: each command ends in CR LF, and a reply is accepted only when it
    /// contains CR LF. Each method opens the port and closes it on every path after a successful
    /// open, including after an exception.
    /// </summary>
    public class Ammeter_8808A
    {
        /// <summary>
        /// The receive buffer is static and shared by all calls to this model, so concurrent use on
        /// two ports would mix responses. Only the bytes of the latest reply are decoded.
        /// </summary>
        private static byte[] mRespBuf = new byte[50];

        /// <summary>
        /// Sends the three setup commands in order with a 1 s read timeout and stops at the first
        /// reply that is shorter than 4 bytes or lacks CR LF. Init succeeds only when all three
        /// commands are acknowledged.
        /// </summary>
        public static bool Init(Uart uart)
        {
            bool bRes = false;
            int len = 0;
            try
            {
                if (uart.Open() == false)
                {
                    Log.Write("8808A open fail", MsgType.Information);
                    return bRes;
                }
                string[] sendBuf = { "ADC\r\n", "AUTO\r\n", "RATE S\r\n"};
                bRes = true;
                uart.mSerialPort.ReadTimeout = 1000;
                for (int i = 0; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                    // Only the len bytes just received are decoded, and Trim('\0') drops NUL
                    // characters at either end before the line-ending check.
                    if (len < 4 || !System.Text.Encoding.Default.GetString(mRespBuf, 0, len)
                                                        .Trim('\0').Contains("\r\n"))
                    {
                        bRes = false;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                bRes = false;
                Log.Write("8808A init fail: " + e.Message, MsgType.Information);
            }
            // Close runs after both success and a caught exception. A failed Open already returned
            // above without reaching this line.
            uart.Close();
            return bRes;
        }

        /// <summary>
        /// This model has nothing to restore, so teardown always reports success without touching
        /// the port.
        /// </summary>
        public static bool DeInit(Uart uart)
        {
            return true;
        }

        /// <summary>
        /// Sends a single VAL1? query with a 500 ms timeout. A reply must be longer than 6 bytes
        /// and contain CR LF before it is parsed; any other reply is logged and false is returned.
        /// </summary>
        public static bool ReadCurrent(Uart uart, out float current)
        {
            bool bRes = false;
            int len = 0;
            current = 0;
            try
            {
                if (uart.Open() == false)
                {
                    Log.Write("8808A open fail", MsgType.Information);
                    return bRes;
                }
                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("VAL1?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                if(len > 6)
                {
                    string resp = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');
                    // The raw reply is logged with a millisecond timestamp formatted with the
                    // invariant culture, so the log shows exactly what the meter returned.
                    var Data = $"[{DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)}]: " + resp + "\r\n";
                    Log.Write(Data, MsgType.Information);
                    if (resp.Contains("\r\n"))
                    {
                        // Splitting on space and CR keeps the number as the first token. For
                        // example, "0.00400\r\n" splits into "0.00400" and "\n", and only index 0
                        // is parsed.
                        string[] value = resp.Split(new char[] { ' ', '\r' });
                        if (value.Count() >= 1)
                        {
                            Log.Write(value[0], MsgType.Information);
                            // An unparsable token gives false. The meter reports amps, and ×1000
                            // converts to mA, e.g. 0.004 → 4.
                            bRes = float.TryParse(value[0], out current);
                            current = current * 1000;
                        }
                    }
                }
                else
                {
                    Log.Write("8808A read error data", MsgType.Information);
                }
            }
            catch (Exception e)
            {
                Log.Write("8808A read fail: " + e.Message, MsgType.Information);
            }
            uart.Close();
            return bRes;
        }
    }
    #endregion

    #region DM3058
    /// <summary>
    /// SCPI-style text protocol whose replies end in LF. It uses the same static-buffer and
    /// open/close-per-call pattern as the 8808A class.
    /// </summary>
    public class Ammeter_DM3058
    {
        private static byte[] mRespBuf = new byte[50];

        /// <summary>
        /// Sends the DC-current function command and then a function query, waiting 1 s after each,
        /// and reads once at the end. Success needs that single reply to be at least 3 bytes long
        /// and to contain "DCI".
        /// </summary>
        public static bool Init(Uart uart)
        {
            bool bRes = false;
            int len = 0;
            try
            {
                if (uart.Open() == false)
                {
                    return bRes;
                }
                string[] sendBuf = { @":FUNCtion:CURRent:DC" + "\r\n", @":FUNCtion?" + "\r\n" };
                bRes = true;
                uart.mSerialPort.ReadTimeout = 1000;
                int i = 0;
                for (; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    Common.COM_Sleep(1000);
                }
                len = uart.Receive(mRespBuf, mRespBuf.Length);

                if (len < 3 || !Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0').Contains("DCI"))
                {
                    bRes = false;
                }
            }
            catch (Exception e)
            {
                bRes = false;
                Log.Write("DM3058 init fail: " + e.Message, MsgType.Information);
            }
            uart.Close();
            return bRes;
        }

        public static bool DeInit(Uart uart)
        {
            return true;
        }

        /// <summary>
        /// Sends the measure query up to twice with a 600 ms timeout. The loop stops at the first
        /// reply that is longer than 6 bytes and contains LF, even when that reply's first line
        /// fails to parse; in that case the result is false.
        /// </summary>
        public static bool ReadCurrent(Uart uart, out float current)
        {
            bool bRes = false;
            int len = 0;
            current = 0;
            try
            {
                if (uart.Open() == false)
                {
                    Log.Write($"[{DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)}]: DM3058, UART open failed.", MsgType.Information);
                    return bRes;
                }
                uart.mSerialPort.ReadTimeout = 600;
                for (int i = 0; i < 2; i++)
                {
                    uart.Send(":MEAS:CURR:DC?\r\n");
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                    if (len > 6)
                    {
                        string resp = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');
                        var Data = $"[{DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)}]: " + resp + "\r\n";
                        Log.Write(Data, MsgType.Information);
                        if (resp.Contains("\n"))
                        {
                            // The text before the first LF is parsed as amps and scaled to the
                            // returned unit. For example, "1.5E-03\n" gives 1.5.
                            string[] value = resp.Split('\n');
                            if (value.Count() >= 1)
                            {
                                bRes = float.TryParse(value[0], out current);
                                current = current * 1000;
                                break;
                            }
                        }
                    }
                    else
                    {
                        Log.Write($"[{DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)}]: DM3058, UART read error.", MsgType.Information);
                    }

                }

            }
            catch (Exception e)
            {
                Log.Write("DM3058 read fail: " + e.Message, MsgType.Information);
            }
            uart.Close();
            return bRes;
        }
    }
    #endregion

    #region 34401A
    /// <summary>
    /// Configures remote DC-current measurement on a 0.1 range with NPLC 10, and raises DTR on
    /// every call before sending.
    /// </summary>
    public class Ammeter_34401A
    {
        private static byte[] mRespBuf = new byte[50];

        /// <summary>
        /// A reply is read after each of the four commands, but its length and content do not
        /// change the result. Once the port is open, Init returns false only if an exception is
        /// thrown.
        /// </summary>
        public static bool Init(Uart uart)
        {
            bool bRes = false;
            int len = 0;
            try
            {
                if (uart.Open() == false)
                {
                    return bRes;
                }
                uart.mSerialPort.ReadTimeout = 300;
                uart.mSerialPort.DtrEnable = true;
                string[] sendBuf = { "SYST:REM\r\n", "CONF:CURR:DC\r\n", "CURR:RANG 0.100000\r\n", "CURR:NPLC 10\r\n" };
                bRes = true;
                for (int i = 0; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                }
            }
            catch (Exception e)
            {
                bRes = false;
                Log.Write("34401A init fail: " + e.Message, MsgType.Information);
            }
            uart.Close();
            return bRes;
        }

        /// <summary>
        /// Turns the display back on, then clears the display text and returns the meter to local
        /// control in one combined command. Exceptions here are caught without being logged.
        /// </summary>
        public static bool DeInit(Uart uart)
        {
            bool bRes = false;
            int len = 0;
            try
            {
                if (uart.Open() == false)
                {
                    return bRes;
                }
                uart.mSerialPort.ReadTimeout = 300;
                uart.mSerialPort.DtrEnable = true;
                string[] sendBuf = { "DISP ON\r\n", "DISP:TEXT:CLE;:SYST:LOC\r\n" };
                bRes = true;
                for (int i = 0; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                }
            }
            catch { }
            uart.Close();
            return bRes;
        }
        /// <summary>
        /// The loop runs once: it sends READ?, and any non-empty reply within 500 ms is parsed.
        /// </summary>
        public static bool ReadCurrent(Uart uart, out float current)
        {
            bool bRes = false;
            int len = 0;
            current = 0;
            try
            {
                if (uart.Open() == false)
                {
                    Log.Write("34401A open fail", MsgType.Information);
                    return bRes;
                }
                uart.mSerialPort.ReadTimeout = 500;
                uart.mSerialPort.DtrEnable = true;
                for (int i = 0; i < 1; i++)
                {
                    uart.Send("READ?\r\n");
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                    // Any non-empty reply is read. The first comma-separated field is parsed
                    // as amps and converted to mA; false when it is not a number.
                    if (len > 0)
                    {
                        string resp = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');
                        var Data = $"[{DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo)}]: " + resp + "\r\n";
                        Log.Write(Data, MsgType.Information);
                        string[] value = resp.Split(',');
                        if (value.Count() >= 1)
                        {
                            Log.Write(value[0], MsgType.Information);
                            bRes = float.TryParse(value[0], out current);
                            current = current * 1000;
                            break;
                        }
                    }
                    else
                    {
                        Log.Write("34401A read error data", MsgType.Information);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("34401A read fail: " + e.Message, MsgType.Information);
            }
            uart.Close();
            return bRes;
        }
    }
    #endregion
}
