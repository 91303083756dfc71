/*
 * Builds a machine identifier from hardware data read through WMI. GetCpuID returns the first
 * processor's ProcessorId padded to 16 characters, and Generate turns such a 16-character string
 * into an 8-digit hex ID. GetDiskID reports a disk drive model.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Management;


namespace FenvoVel
{
    public class VLicense
    {

        /********************************
         * reverse string
         * ******************************/
        private static string reverseStr(string str)
        {
            char[] arr = str.ToCharArray();
            Array.Reverse(arr);
            string temp = new string(arr);

            return temp;
        }

        /*******************************
         * calculate MD5 checksum of string
         * *****************************/
        private static string calcMd5(string strText)
        {
            MD5 md5 = new MD5CryptoServiceProvider();

            byte[] result = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(strText));

            return BitConverter.ToString(result).ToLower().Replace("-", "");
        }

        /********************************
         * get cpu id
         * *****************************/
        public static string GetCpuID()
        {
            string cpuStr = "";

                try
                {
                    ManagementObjectSearcher mcSearch = new ManagementObjectSearcher("Select ProcessorId From Win32_processor");
                    ManagementObjectCollection mcollection = mcSearch.Get();

                    foreach (ManagementObject m in mcollection)
                    {
                        // Only the first processor is read. A longer ID is kept as it is, and a
                        // shorter one is padded with '0' on the right. If WMI fails, the message
                        // is printed and whatever was read so far, usually empty, is returned.
                        cpuStr = m.Properties["ProcessorId"].Value.ToString();
                        break;
                    }

                    mcollection.Dispose();
                    mcSearch.Dispose();

                    if (cpuStr.Length != 16)
                    {
                        cpuStr = cpuStr.PadRight(16, '0');
                    }

                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }

            return cpuStr;
        }

        /********************************
      * get disk id
      * *****************************/
        public static string GetDiskID()
        {
            try
            {
                string HDinfo = "";

                ManagementClass mc = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    // Each pass overwrites HDinfo, so the last drive's Model is the one returned;
                    // with no drives the result is empty.
                    HDinfo = (string)mo.Properties["Model"].Value;
                    
                }
                moc = null;
                mc = null;

                return HDinfo;
            }
            catch
            {
                return "unknow";
            }

        }

        /*******************************
         * generate hex id
         * CPU 前8个十六进制字符除以2
         * CPU 后8个十六进制字符加上mfrID后乘以2
         * hex_number = part1 / 2 + (part2 + mfrID) * 2
         * *****************************/
        public static string Generate(string cpuID, byte mfrID = 0)
        {
            string hexID = "";

            // cpuID needs at least 16 characters; a shorter one makes Substring throw before the
            // try below is reached.
            string part1 = cpuID.Substring(0, 8);
            string part2 = cpuID.Substring(8, 8);

            UInt32 tmp1 = 0xBFEBFBFF;
            UInt32 tmp2 = 0x000906A3;
            UInt32 tmpID = 0;

            /*如果cpuID不能正常解析，可以使用一个半永久的编号来处理*/
            try
            {
                // Text that does not parse as hex falls back to fixed values, so any 16 characters
                // yield an ID.
                tmp1 = UInt32.Parse(part1, System.Globalization.NumberStyles.HexNumber);
                tmp2 = UInt32.Parse(part2, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                tmp1 = 0xBFEBFBFF;
                tmp2 = 0x000906A3;
            }

            /*add mfrID for different version*/
            tmp2 += mfrID;

            // UInt32 arithmetic wraps modulo 2^32. For example, part1 00000010 is 16, halved to 8;
            // part2 00000001 plus mfrID 2 is 3, doubled to 6; the sum 14 prints as 0000000E.
            tmpID = tmp1 / 2 + tmp2 * 2;

            hexID = String.Format("{0:X8}", tmpID);


            return hexID;
        }
    }
}
