using System;
using System.Text;

namespace FenvoVel
{
    public class Ftp
    {
        /// <summary>
        /// Server and login of the report upload; the program sets them from its settings.
        /// </summary>
        public static string mHost = "", mUser = "", mPassword = "";

        public static void UploadFile(string localPath, string distID, string cpuID, string dirStr)
        {
            try
            {
                // Remote path is Calibration\distID-cpuID\dirStr\. CreateDirectory with force true
                // makes every missing level.
                string fileDir = $"Calibration\\" + $"{distID}-{cpuID}\\" + dirStr + "\\";

                // Disposed on every path, so a failed upload leaves no connection open.
                using (FluentFTP.FtpClient client = new FluentFTP.FtpClient(mHost, mUser, mPassword))
                {
                    // Non-ASCII file names are sent as GB2312.
                    client.Encoding = System.Text.Encoding.GetEncoding("gb2312");

                    client.Connect();

                    client.CreateDirectory(fileDir, true);

                    client.UploadFile(localPath, fileDir + System.IO.Path.GetFileName(localPath), FluentFTP.FtpRemoteExists.Overwrite, false, FluentFTP.FtpVerify.None);

                    client.Disconnect();
                }
            }
            catch(Exception E)
            {
                // Failures are only logged, so callers cannot tell whether the upload happened.
                Log.Write("put fail: " + E.Message, MsgType.Information);
            }
        }

    }
}
