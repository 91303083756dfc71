using System;
using System.IO;
using System.Windows.Forms;

namespace FenvoVel
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MsgType
    {
        Unknown,
        Information,
    }

    /// <summary>
    /// 运行日志: appends each message to Logs\yyyyMMdd.log under the program's start folder.
    /// The file is opened on the first write and closed by Dispose.
    /// </summary>
    public class Log
    {
        private static readonly object mLock = new object();
        private static StreamWriter mWriter;

        public static void Write(string text, MsgType type)
        {
            Msg msg = new Msg(text, type);

            lock (mLock)
            {
                try
                {
                    if (mWriter == null)
                    {
                        string dir = Path.Combine(Application.StartupPath, "Logs");
                        Directory.CreateDirectory(dir);
                        mWriter = new StreamWriter(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), true);
                        mWriter.AutoFlush = true;
                    }
                    mWriter.Write(msg.ToString());
                }
                catch
                {
                }
            }
        }

        public static void Dispose()
        {
            lock (mLock)
            {
                if (mWriter != null)
                {
                    mWriter.Dispose();
                    mWriter = null;
                }
            }
        }
    }
}
