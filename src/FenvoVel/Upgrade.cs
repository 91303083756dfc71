using System;
using System.IO;
using System.Net;

namespace FenvoVel
{
    /// <summary>
    /// 升级文件下载
    /// </summary>
    public class Upgrade
    {
        /// <summary>
        /// Fetches url + fileName over HTTP into dir + saveAs; false when the fetch fails.
        /// </summary>
        public static bool Download(string url, string fileName, string dir, string saveAs)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    Directory.CreateDirectory(dir);
                    client.DownloadFile(url + fileName, Path.Combine(dir, saveAs));
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Write("download " + fileName + " fail: " + ex.Message, MsgType.Information);
                return false;
            }
        }
    }
}
