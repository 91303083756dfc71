/*
 * Reads and writes key values in INI-style profile files by section and key, through the Win32
 * kernel32 profile functions. Each call goes to the file directly, and nothing is cached here.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace FenvoVel
{
    public class Profile
    {
        /* 写(为配置文件写入一个值) */
        [DllImport("kernel32")]
        private  static extern long WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath);


        /* 读 */
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string defVal,
            System.Text.StringBuilder retVal,
            int size,
            string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string defVal,
            byte[] retVal,
            int size,
            string filePath);


        /// <summary>
        /// Read an integer value from profile
        /// </summary>
        static  public int ReadIntValue(string section, string key, string filePath)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(200);

            // A missing key yields the empty default, and int.Parse then throws FormatException,
            // as it does for any non-numeric text.
            GetPrivateProfileString(section, key, "", stringBuilder, 200, filePath);

            return int.Parse(stringBuilder.ToString());
        }

        /// <summary>
        /// Write an integer value to the profile file
        /// </summary>
        static  public void WriteIntValue(string section, string key, int value, string filePath)
        {
            // Stored as decimal text, which ReadIntValue parses back.
            WritePrivateProfileString(section, key, value.ToString(), filePath);
        }


        /// <summary>
        /// Read a string value from profile file
        /// </summary>
        static public string ReadStringValue(string section, string key, string filePath)
        {
            // The 200-character buffer holds at most 199 characters of value, so a longer value
            // comes back cut short. A missing key returns the empty string.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(200);

            GetPrivateProfileString(section, key, "", stringBuilder, 200, filePath);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Write a string value to the profile file
        /// </summary>
        static public void WriteStringValue(string section, string key, string value, string filePath)
        {
            WritePrivateProfileString(section, key, value, filePath);
        }

    }
}
