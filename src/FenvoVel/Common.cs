/*
 * Static helpers shared by the rest of the program: a message-pumping sleep, an 8-bit sum and a
 * CRC-16 over a byte range, hex and struct conversions for wire buffers, big-endian float and
 * 24-bit integer access, epoch timestamps, rounding and averaging, a board serial number, and
 * polynomial calibration fits. The fitting methods build a matrix of power terms from raw counts
 * and reference values and solve it with MathNet. COMM_Linear picks a table window through
 * COMM_GetStartPos, then calls the parabolic or the linear interpolator. No method keeps state
 * between calls.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using MathNet.Numerics.LinearAlgebra;
using System.Windows.Forms;
using System.Diagnostics;

using System.Security.Cryptography;
using System.Net.Sockets;

namespace FenvoVel
{
    public  class Common
    {

        /*******************************
         * launch a sleep timer in ms
         * ******************************/
        public static void COM_Sleep(int sleepMs)
        {
            // Rounds up to whole 10 ms slices: 25 ms gives 3 slices, about 30 ms. Zero or a
            // negative value returns at once.
            int s_left = (sleepMs + 9) / 10;

            while (s_left > 0)
            {
                System.Threading.Thread.Sleep(10);
                s_left--;
                // Pumps the message loop between slices so the form keeps repainting; event
                // handlers can therefore run during the wait. Only the window thread (STA) pumps:
                // under Mono all threads share one X connection, and a worker thread that pumps
                // takes the events the window thread is waiting for.
                if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                    Application.DoEvents();
            }
        }

        /*****************************
         * calculate checksum
         * ***************************/
        public static byte COM_CheckSum(byte[] data, int start, int len)
        {
            byte check_sum = 0;

            // len is compared with the index itself, so it acts as an end position, not a count:
            // start 2, len 5 sums bytes 2, 3 and 4. The byte sum wraps modulo 256, so 0xF0 + 0x20
            // gives 0x10.
            for (int i = start; i < len && i < data.Length; i++)
            {
                check_sum += data[i];
            }

            return check_sum;
        }

        /**
         * CRC model: CRC-16/CCITT-FALSE
         * width=16 poly=0x1021 init=0xffff refin=false refout=false xorout=0x0000
         */
        public static ushort COM_Crc16(byte[] pBuf, int startPos, int len)
        {
            ushort crc = 0xFFFF;
            // As in COM_CheckSum, len is an end index, and the loop also stops at the array end.
            // An empty range returns the initial 0xFFFF.
            for (int i = startPos; i < len && i < pBuf.Length; i++)
            {
                // Table-free byte step: swap the register halves and XOR the byte into the low
                // half. The three shift-and-XOR lines then fold in the 0x1021 polynomial without a
                // per-bit loop.
                crc = (ushort)((crc >> 8) | (crc << 8));
                crc ^= pBuf[i];
                crc ^= (ushort)((ushort)(crc & 0xFF) >> 4);
                crc ^= (ushort)(crc << 12);
                crc ^= (ushort)((ushort)(crc & 0xFF) << 5); ;
            }

            return crc;
        }

        /***********************************
         * reverse nstring
         * ********************************/
        public static string COM_ReverseStr(string str)
        {
            char[] arr = str.ToCharArray();
            Array.Reverse(arr);
            string temp = new string(arr);

            return temp;
        }

        /***********************************
         * md5 calculate
         * ********************************/
        public static string COM_Md5(string strText)
        {
            MD5 md5 = new MD5CryptoServiceProvider();

            // Encoding.Default depends on the runtime and the machine's code page, so non-ASCII
            // text can hash differently on another system. The result is 32 lowercase hex digits.
            byte[] result = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(strText));

            return BitConverter.ToString(result).ToLower().Replace("-", "");
        }

        /***************************************
         * generate sn
         * 1) 年月日，2000 as base
         * 2) 设备数量
         * 3) 板卡
         * 都就语言ASII
         * **********************************/
        public static string COM_GenBoardSN(byte devIdx)
        {
            // Only the first twelve letters are reached, indexed by month 0 to 11.
            string[] strMonth = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X" };
            //生成sn
            string snStr = "";

            DateTime dt = System.DateTime.Now;
            int year = dt.Year - 2000;
            int month = dt.Month - 1;
            int seconds = dt.Minute*60 + dt.Second;

            // The layout is a two-digit year since 2000, the month letter, a two-digit day and a
            // two-digit hour. Next come the minute-and-second count as three hex digits and devIdx
            // + 1 padded to two digits. At minute 12, second 34 the count is 754, written 2F2; the
            // largest, 3599, is E0F, so three digits always suffice. The string is 12 characters
            // for devIdx up to 98 and 13 from 99 on.
            snStr = year.ToString().PadLeft(2, '0') + strMonth[month] +
                dt.Day.ToString().PadLeft(2, '0') + dt.Hour.ToString().PadLeft(2, '0') + String.Format("{0:X3}", seconds) + 
                (devIdx+1).ToString().PadLeft(2, '0');

            return snStr;
        }

        /***********************************
         * integer calculate an average
         * stream approach
         * ********************************/
        public static int COM_CalAvg(int lastVal, int curVal, int count)
        {
            // Running mean: the previous mean of count - 1 samples takes in the new sample. Each
            // term is divided separately with integer truncation: lastVal 10, curVal 3, count 4
            // gives 30 / 4 + 3 / 4 = 7 + 0 = 7, while the exact mean is 8.25. A count of zero
            // throws DivideByZeroException.
            return  lastVal * (count - 1) / count + curVal / count;
        }

        /***********************************
        * float calculate an average
        * stream approach
        * ********************************/
        public static float COM_CalAvg(float lastVal, float curVal, int count)
        {
            // Same update without truncation: lastVal 10, curVal 3, count 4 gives 7.5 + 0.75 =
            // 8.25. A count of zero yields infinity or NaN rather than an exception.
            return lastVal * (count - 1) / count + curVal / count;
        }

        /***********************************
       * float calculate an average
       * stream approach
       * ********************************/
        public static double COM_CalAvg(double lastVal, double curVal, int count)
        {
            return lastVal * (count - 1) / count + curVal / count;
        }

        /***********************************
       * convert a byte array to a hex string
       * ********************************/
        public static string COM_Bytes2String(byte[] data, int length)
        {
            int i;
            // Each byte becomes two uppercase hex digits and a space, so 0x0A, 0xFF gives "0A FF "
            // with a trailing space. length must not exceed data.Length; the capacity is only a
            // starting size.
            StringBuilder sb = new StringBuilder(length * 2);

            for (i = 0; i < length; i++)
            {
                sb.AppendFormat("{0:X2} ", data[i]);
            }

            string text = string.Format("{0}", sb);

            return text;
        }

        /***********************************
       * convert a hex string to a byte array
       * ********************************/
        public static byte[] COM_HexStrToBytes(string hexString)
        {
            if (hexString == null)
            {
                return null;
            }

            // Spaces are removed first, so the output of COM_Bytes2String reads back; any other
            // separator breaks the length or the parse. Null input or an odd digit count returns
            // null.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
            {
                return null;
            }

            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                string str = hexString.Substring(i * 2, 2);
                // Convert.ToByte with base 16 throws FormatException on a non-hex pair.
                returnBytes[i] = Convert.ToByte(str, 16);
            }

            return returnBytes;
        }


        /***********************************
       * convert none-blank hex string to an array
       * ********************************/
        public static string COM_ByteStr2String(string data)
        {
            string str = "";
            int i;
            int cnt = 0;
            byte byteTemp = 0;

            // Two input characters make one byte, so Length / 2 + 1 slots are enough.
            byte[] dataDisp = new byte[data.Length / 2 + 1];
            int dataPos = 0;

            // Digits and letters are shifted into byteTemp one nibble at a time. Any other
            // character, such as a space, is skipped without resetting the pending nibble, so "4
            // 1" still gives 0x41. A final unpaired digit is dropped.
            for (i = 0; i < data.Length; i++)
            {
                if (data[i] >= '0' && data[i] <= '9')
                {
                    byteTemp <<= 4;
                    byteTemp += (byte)(data[i] - '0');
                    cnt++;
                }
                else if (data[i] >= 'a' && data[i] <= 'z')
                {
                    byteTemp <<= 4;
                    byteTemp += (byte)(data[i] - 'a' + 10);
                    cnt++;
                }
                else if (data[i] >= 'A' && data[i] <= 'Z')
                {
                    byteTemp <<= 4;
                    byteTemp += (byte)(data[i] - 'A' + 10);
                    cnt++;
                }

                if (cnt >= 2)
                {
                    dataDisp[dataPos++] = byteTemp;
                    cnt = 0;
                }
            }
           
            // The bytes are decoded as text with Encoding.Default, and NULs at either end are
            // trimmed: 41 42 00 gives AB.
            str = System.Text.Encoding.Default.GetString(dataDisp, 0, dataPos).Trim('\0');
            return str;
        }


        /**
         * OR 似乎会在struct的参数后面加0x000000
         * 转换结构体到字节数组
         */
        public static int COM_StructToBytes(object stObj, byte[] bytes)
        {
            // bytes must already hold Marshal.SizeOf(stObj) bytes from index 0, and the return
            // value tells how many were written. The size is that of the marshalled layout, which
            // can include padding.
            int size = Marshal.SizeOf(stObj);
            IntPtr structPtr = Marshal.AllocHGlobal(size);

            Marshal.StructureToPtr(stObj, structPtr, false);
            Marshal.Copy(structPtr, bytes, 0, size);
            Marshal.FreeHGlobal(structPtr);


            return size;
        }

        /**
         * OR 似乎会在struct的参数后面加0x000000
         * 转换结构体到字节数组
         */
        public static byte[] COM_StructToBytes(object stObj)
        {
            // Same conversion, but it allocates an array of exactly the marshalled size.
            int size = Marshal.SizeOf(stObj);
            byte[] bytes = new byte[size];

            IntPtr structPtr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(stObj, structPtr, false);
            Marshal.Copy(structPtr, bytes, 0, size);
            Marshal.FreeHGlobal(structPtr);

            return bytes;
        }

        /*
         * 字节数组到结构体指针转换
         */
        public static object COM_BytesToStruct(byte[] bytes, int start, int byteCnt, Type type)
        {
            int structSize = Marshal.SizeOf(type);
            // byteCnt is an end index into bytes, not a count: start 4 and byteCnt 10 copy at most
            // 6 bytes, capped at the struct size.
            int size = Math.Min(structSize, byteCnt - start);
            IntPtr buffer = Marshal.AllocHGlobal(structSize);

            // Fields past the copied bytes read as zero.
            Marshal.Copy(new byte[structSize], 0, buffer, structSize);
            Marshal.Copy(bytes, start, buffer, size);

            object obj = Marshal.PtrToStructure(buffer, type);

            Marshal.FreeHGlobal(buffer);

            return obj;
        }

        /***************************************************
         * timestamp to datetime
         * ************************************************/
        public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
        {
            // Unix timestamp is seconds past epoch
            DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // The epoch value has unspecified kind, and ToLocalTime treats that as UTC, so the
            // result is local time.
            dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
            return dtDateTime;
        }

        /***************************************************
         * get time stamp string in seconds
         * ************************************************/
        public static string GetTimeStampString()
        {
            // Measured in UTC, as UnixTimeStampToDateTime reads it. Convert.ToInt64 rounds to the
            // nearest second, while the casts below truncate.
            TimeSpan cha = (DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            string t = Convert.ToInt64(cha.TotalSeconds).ToString();

            return t;
        }

        /***************************************************
         * get time stamp in seconds
         * ************************************************/
        public static UInt32 GetTimeStampSeconds()
        {
            TimeSpan cha = (DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            
            // The cast drops the fractional second.
            return (UInt32)cha.TotalSeconds;
        }

        /***************************************************
         * get time stamp in milli-seconds
         * ************************************************/
        public static UInt32 GetTimeStampMilliSeconds()
        {
            TimeSpan cha = (DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0));

            // The low 32 bits: the count wraps every 49.7 days.
            return (UInt32)(UInt64)cha.TotalMilliseconds;
        }



        /***************************************************
         * write float value to array by big endian
         * ************************************************/
        public static void COM_PutFloat(byte [] mem, int offset, float value)
        {
            byte[] bytes;

            bytes = BitConverter.GetBytes(value);

            // BitConverter gives the host's byte order, and the reversal writes the most
            // significant byte first on a little-endian host: 1.0f becomes 3F 80 00 00 at offset.
            mem[offset+0] = bytes[3];
            mem[offset+1] = bytes[2];
            mem[offset+2] = bytes[1];
            mem[offset+3] = bytes[0];
        }

        /***************************************************
         * pick a 24bits integer
         * 寄存器中存储为大端存储，高字节在前
         * ************************************************/
        public static int COM_PickInt24(byte[] mem, int offset)
        {
            int value;

            // The three bytes fill bits 31 to 8, and the arithmetic right shift by 8 copies the
            // sign bit down. FF FF FE gives -2 and 00 01 00 gives 256, so the range is -8388608 to
            // 8388607.
            value = (mem[offset + 0] << 24) |
                (mem[offset + 1] << 16) |
                (mem[offset + 2] << 8);

            value >>= 8;

            return value;
        }

        /***************************************************
         * pick a float value from array by big endian
         * ************************************************/
        public static float COM_PickFloat(byte[] mem, int offset)
        {
            // Reverses the four bytes into a copy, so the caller's buffer is left as it was.
            // Example: 3F 80 00 00 gives 1.0.
            float value;

            /*swap*/
            byte[] bytes = { mem[offset+3], mem[offset+2], mem[offset+1], mem[offset+0] };

            value = BitConverter.ToSingle(bytes, 0);

            return value;
        }



        /***************************************************
         * convert float to integer
         * ************************************************/
        public static int COM_ftoi(float fVal)
        {
            int sign = 1;
            int iVal = 0;

            int iFrac;
            int iHundredths;

            if (fVal < 0)
            {
                sign = -1;
                fVal *= -1;
            }

            iVal = (int)fVal;
            // Rounds half to even using only the first two decimal digits; the sign is removed
            // above and restored at the end. iHundredths holds those two digits truncated, and
            // iFrac the tenths digit.
            iHundredths = (int)((fVal - iVal) * 100);

            iFrac = iHundredths / 10;

            // Tenths 6 to 9 round up. A tenths digit of 5 rounds up when the hundredths digit is
            // non-zero, otherwise only when the integer part is odd. So 2.5 gives 2, 3.5 gives 4,
            // 2.5625 gives 3 and -3.5 gives -4; digits past the hundredths are ignored.
            if (iFrac >= 6)
            {
                /*round up*/
                iVal++;
            }
            else if (iFrac == 5)
            {
                /*even number quantize*/
                if ((iHundredths % 10) != 0)
                {
                    /*round up*/
                    iVal++;
                }
                else if ((iVal % 10) % 2 != 0)
                {
                    // iVal % 10 % 2 is the parity of iVal itself, so the tie goes to the even
                    // neighbour.
                    iVal++; 
                }
            }

            iVal *= sign;

            return iVal;

        }

        /***************************************************
         * round float to the given precision
         * ************************************************/
        public static float COM_ftof(float fVal, int iPrecision)
        {
            int sign = 1;
            int iVal = 0;

            int iFrac;
            int iHundredths;

            float retVal;

            if (fVal < 0)
            {
                sign = -1;
                fVal *= -1;
            }

            // Precision is capped at 4 decimals. A negative value is not clamped and rounds to
            // tens, hundreds and so on.
            if(iPrecision > 4)
            {
                iPrecision = 4;
            }

            // Scaling moves the wanted digits into the integer part, so the same half-to-even step
            // as COM_ftoi applies. 1.25 at precision 1 becomes 12.5, rounds to 12 and returns 1.2;
            // 1.75 becomes 17.5, rounds to 18 and returns 1.8.
            fVal *= (float)Math.Pow(10, iPrecision);

            iVal = (int)fVal;
            iHundredths = (int)((fVal - iVal) * 100);

            iFrac = iHundredths / 10;

            if (iFrac >= 6)
            {
                /*round up*/
                iVal++;
            }
            else if (iFrac == 5)
            {
                /*even number quantize*/
                if ((iHundredths % 10) != 0)
                {
                    /*round up*/
                    iVal++;
                }
                else if ((iVal % 10) % 2 != 0)
                {
                    iVal++;
                }
            }

            iVal *= sign;

            retVal = (float)(iVal / Math.Pow(10, iPrecision));

            return retVal;

        }

        /***************************************************
         * 计算平均值
         * ************************************************/
        public static int CalcAverageValue(int[] data, int count)
        {
            double avgVal = 0;
            int i;

            /*计算平均值*/
            for (i = 0; i < count; i++)
            {
                // Sums in double, so a large total does not overflow int. count must not exceed
                // data.Length.
                avgVal += data[i];
            }

            avgVal /= count;

            // The cast truncates toward zero: 1 and 2 average 1.5 and return 1, and -1 and -2
            // return -1.
            return (int)avgVal;

        }


        /***************************************************
         * 计算平均值
         * ************************************************/
        public static float CalcAverageValue(float[] data, int count)
        {
            double avgVal = 0;
            int i;

            /*计算平均值*/
            for (i = 0; i < count; i++)
            {
                avgVal += data[i];
            }

            avgVal /= count;

            return (float)avgVal;

        }



        /******************************
         * 启动外围进程
         * ***************************/
        public static void COMM_RunProcess(string processPath, string param)
        {
            using (Process proc = new Process())
            {
                proc.StartInfo.FileName = processPath;
                proc.StartInfo.Arguments = param;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                // Start throws if the file cannot be run, and nothing here catches it.
                proc.Start();
                // Blocks the calling thread until the process exits; called from the UI thread,
                // the form stops responding meanwhile.
                proc.WaitForExit();
            }

        }


        /*
         * 使用tad计算，将一个温度值转换为adc值
         * */

        /*number不能太大，系统会溢出*/
        public static float[] CalcTCoeff(int tNum, int validT, int[] tad, float[] calibTemp)
        {
            double[,] Tmp = new double[tNum, validT];
            double[,] Tmp1 = new double[tNum, 1];
            double[] t = new double[tNum];
            float[] tCoeff = new float[validT];

            int i, j, k;
            int idx;

            /*温度系数矩阵*/
            for (i = 0; i < tNum; i++)
            {
                // Each raw count is divided by 2^23, so a count in the signed 24-bit range of
                // COM_PickInt24 falls in [-1, 1). The coefficients therefore refer to the scaled
                // value, not the raw count.
                t[i] = (double)tad[i] / 8388608;

                Tmp1[i, 0] = calibTemp[i];

            }

            k = 0;
            for (i = 0; i < tNum; i++)
            {
                for (j = 0; j < validT; j++)
                {
                    // Row i is t^(validT-1), ..., t^1, t^0, highest power first; j % validT is
                    // just j, since j < validT. With validT 2 a row is [t, 1], and the answer
                    // gives calibTemp = c0 * t + c1.
                    idx = validT - j % validT - 1;
                    Tmp[k, j] = Math.Pow(t[i], idx);

                }

                k++;

            }

            Matrix<double> tMatrix = Matrix<double>.Build.DenseOfArray(Tmp);
            Matrix<double> tMatrix1 = Matrix<double>.Build.DenseOfArray(Tmp1);

            // When tNum equals validT the matrix is square, and the polynomial passes through
            // every calibration point.
            Matrix<double> tMatAns = tMatrix.Solve(tMatrix1);

            for (k = 0; k < validT; k++)
            {
                // tCoeff[0] is the coefficient of the highest power, matching the column order
                // above.
                tCoeff[k] = (float)tMatAns[k, 0];
            }

            return tCoeff;

        }



        /*
         * 使用tad/pad计算，将一个温度值和压力值转换为ADC值
         * */
        public static float[] CalcPCoeff(int tNum, int pNum, int validT, int validP, int[] tad, int[,] pad, float[] calibPress)
        {
            double[,] Tmp = new double[tNum * pNum, validT * validP];
            double[,] Tmp1 = new double[tNum * pNum, 1];
            double[] t = new double[tNum];
            double[,] p = new double[tNum, pNum];
            float[] pCoeff = new float[validT * validP];

            int i, j, k, m;
            int x, y;

            /*温度系数矩阵*/
            for (i = 0; i < tNum; i++)
            {
                // Temperature and pressure counts are scaled by 2^23, as in CalcTCoeff.
                t[i] = (double)tad[i] / 8388608;

                for (j = 0; j < pNum; j++)
                {
                    // Row i * pNum + j stands for temperature point i at pressure point j. Its
                    // target is calibPress[j], the same for every temperature.
                    Tmp1[i * pNum + j, 0] = calibPress[j];

                    p[i, j] = (double)pad[i, j] / 8388608;

                }
            }

            for (i = 0; i < tNum * pNum; i++)
            {
                for (j = 0; j < tNum; j++)
                {
                    for (m = 0; m < pNum; m++)
                    {
                        for (k = 0; k < validT * validP; k++)
                        {
                            // Column k pairs a power of t with a power of p: x = validT-1 - k %
                            // validT and y = validP-1 - k / validT. With validT 2 and validP 2 the
                            // columns are t*p, p, t and 1, and pCoeff comes back in that order.
                            x = validT - (k % validT) - 1;
                            y = validP - (k / validT) - 1;
                            Tmp[i, k] = Math.Pow(t[j], x) * Math.Pow(p[j, m], y);
                        }

                        // The inner loops advance i themselves and fill all tNum * pNum rows in
                        // one pass, so the outer for ends after its first iteration.
                        i++;
                    }

                }

            }

            Matrix<double> tMatrix = Matrix<double>.Build.DenseOfArray(Tmp);
            Matrix<double> tMatrix1 = Matrix<double>.Build.DenseOfArray(Tmp1);

            Matrix<double> tMatAns = tMatrix.Solve(tMatrix1);

            for (k = 0; k < validT * validP; k++)
            {
                pCoeff[k] = (float)tMatAns[k, 0];
            }

            return pCoeff;

        }

        /*
         * 使用tad/current/dac计算，将一个温度值和压力值转换为ADC值
         * */
        public static float[] CalcACoeff(int tNum, int aNum, int validT, int validA, int[] temp, float[,] realCurrent, float[] calibCurrent)
        {
            double[,] Tmp = new double[tNum * aNum, validT * validA];
            double[,] Tmp1 = new double[tNum * aNum, 1];

            float[] t = new float[validT * validA];

            int i, j, k;
            int x, y;

            /*温度系数矩阵*/
            for (i = 0; i < tNum; i++)
            {
                for (j = 0; j < aNum; j++)
                {
                    // Rows are ordered as in CalcPCoeff: temperature point i at current point j
                    // aims at calibCurrent[j].
                    Tmp1[i * aNum + j, 0] = calibCurrent[j]; 
                }
            }

            // The while runs the nested fill once, as in CalcPCoeff, with i counting rows.
            i = 0;
            while (i < tNum * aNum)
            {
                for (j = 0; j < tNum; j++)
                {
                    for (k = 0; k < aNum; k++)
                    {
                        for (int n = 0; n < validT * validA; n++)
                        {
                            x = validT - (n % validT) - 1;
                            y = validA - (n / validT) - 1;
                            // Unlike CalcTCoeff and CalcPCoeff, the temperature values go in
                            // without scaling, so the terms grow with the raw magnitude of temp.
                            // The column order matches CalcPCoeff: within each power of current,
                            // the power of temp runs from validT-1 down.
                            Tmp[i, n] = Math.Pow(temp[j], x) * Math.Pow(realCurrent[j,k], y);
                        }

                        i++;
                    }

                }

            }

            Matrix<double> tMatrix = Matrix<double>.Build.DenseOfArray(Tmp);
            Matrix<double> tMatrix1 = Matrix<double>.Build.DenseOfArray(Tmp1);

            Matrix<double> tMatAns = tMatrix.Solve(tMatrix1);

            for (k = 0; k < validT * validA; k++)
            {
                t[k] = (float)tMatAns[k, 0];
            }

            return t;

        }


        /*
         * 线性插值计算
         * */
        public static double COMM_LinearInterp(Int64 x0, Int64 y0, Int64 x1, Int64 y1, Int64 x)
        {
            double y = 0.0f;
            Int64 fenzi, fenmu;


            // Two-point line in integer form: y = ((x-x0)*y1 + (x1-x)*y0) / (x1-x0). Points (0,0)
            // and (10,100) at x 4 give (400 + 0) / 10 = 40. An x outside x0..x1 extrapolates.
            fenzi = (x - x0) * y1 + (x1 - x) * y0;

            fenmu = x1 - x0;

            // Equal x0 and x1 leave y at 0 instead of dividing by zero.
            if (fenmu != 0)
            {
                y = (double)fenzi / fenmu;
            }

            return y;

        }

        /*
         * 抛物线插值计算
         * */
        public static double COMM_ParabInterp(Int64 x0, Int64 y0, Int64 x1, Int64 y1, Int64 x2, Int64 y2, Int64 x)
        {
            double y;

            double fenzi, fenmu;

            // Lagrange form through three points, one term per point; each product is computed in
            // Int64 before the conversion. Points (0,0), (1,1) and (2,4) at x 3 give 0 - 3 + 12 =
            // 9. Two equal x values make a denominator zero, and the double division then yields
            // infinity or NaN rather than throwing.
            fenzi = (x - x1) * (x - x2) * y0;

            fenmu = (x0 - x1) * (x0 - x2);

            double part1 = (double)fenzi / fenmu;

            fenzi = (x - x0) * (x - x2) * y1;

            fenmu = (x1 - x0) * (x1 - x2);

            double part2 = (double)fenzi / fenmu;

            fenzi = (x - x0) * (x - x1) * y2;

            fenmu = (x2 - x0) * (x2 - x1);

            double part3 = (double)fenzi / fenmu;

            y = part1 + part2 + part3;

            return y;

        }


        /*插值对比表格必须从小到大或大到小排列*/
        public static int COMM_GetStartPos(int s32Cur, int[] as32Array, int u8Num)
        {
            // Returns the first index of the interpolation window around s32Cur: three points, or
            // two for a two-entry table. The direction is read from the first two entries, so
            // u8Num must be at least 2.
            int u8Start = u8Num - 1;
            int i;

            // Finds the first entry at or past s32Cur in the table's direction; if there is none,
            // the start stays at the last index.
            if (as32Array[0] <= as32Array[1])
            {
                for (i = 0; i < u8Num; i++)
                {
                    if (s32Cur <= as32Array[i])
                    {
                        u8Start = i;
                        break;
                    }
                }
            }
            else
            {
                for (i = 0; i < u8Num; i++)
                {
                    if (s32Cur >= as32Array[i])
                    {
                        u8Start = i;
                        break;
                    }

                }


            }

            // Steps back one so the window begins below the value. For the table 0, 10, 20, 30 and
            // the value 15, the search stops at 2 and this gives 1, so the window is 10, 20, 30.
            if (u8Start > 0)
            {
                u8Start--;
            }

            /*避免越界*/
            if (u8Num > 2)/*传入线性模型只有一组数据*/
            {
                // Keeps a three-point window inside the table. For 35 nothing matches, so start 3
                // becomes 2 and then 1. A value below the first entry keeps start 0.
                if (u8Start + 2 >= u8Num)
                {
                    u8Start--;
                }
            }

            return u8Start;
        }

        /*插值*/
        public static double COMM_Linear(int s32Cur, int[] as32X, int[] as32Y, int u8Num)
        {
            double outVal = 0;
            int u8Start;

            /*只有一个Entry的线性表退出*/
            if (u8Num == 1)
            {
                // A single-entry table yields 0.
                return 0;
            }

            u8Start = COMM_GetStartPos(s32Cur, as32X, u8Num);

            // An exact hit on either of the first two window points returns its y without
            // interpolating; as32Y must run parallel to as32X.
            if (s32Cur == as32X[u8Start])
            {
                outVal = as32Y[u8Start];
            }
            else if (s32Cur == as32X[u8Start + 1])
            {
                outVal = as32Y[u8Start + 1];
            }
            else
            {
                // With three or more entries the parabola through the window is used, otherwise
                // the straight line.
                if(u8Num > 2)
                {
                    if (u8Start + 2 >= u8Num)
                    {
                        u8Start--;
                    }

                    outVal = COMM_ParabInterp(as32X[u8Start], as32Y[u8Start], as32X[u8Start + 1], as32Y[u8Start + 1], as32X[u8Start + 2], as32Y[u8Start + 2], s32Cur);
                }
                else
                {
                    outVal = COMM_LinearInterp(as32X[u8Start], as32Y[u8Start], as32X[u8Start + 1], as32Y[u8Start + 1], s32Cur);
                }
            }
            return outVal;
        }

    }
}
