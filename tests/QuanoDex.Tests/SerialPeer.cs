/*
 * Links two pseudo-terminals with socat and gives the program a Uart on one end. A background
 * thread on the other end collects bytes up to each LF and drops a trailing CR. It records the
 * command and, if the reply function returns text, writes that back followed by CR LF. A null
 * reply sends nothing. Dispose stops socat and closes both peer handles.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using FenvoVel;

namespace QuanoDex.Tests
{
    /// <summary>
    /// A pseudo-terminal pair made by socat: the program's Uart opens one end, the test answers
    /// each CR LF command on the other end through its reply function.
    /// </summary>
    sealed class SerialPeer : IDisposable
    {
        readonly Process mSocat;
        readonly FileStream mPeer, mPeerOut;
        readonly Thread mThread;
        /// <summary>
        /// The reader thread adds to this list under a lock on it, so the test should take the same
        /// lock when it reads.
        /// </summary>
        public readonly List<string> Commands = new List<string>();
        public readonly Uart Uart;

        public SerialPeer(Func<string, string> reply)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string app = Path.Combine(dir, "app"), peer = Path.Combine(dir, "peer");
            mSocat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={app} pty,raw,echo=0,link={peer}") { UseShellExecute = false });
            // Waits up to 100 × 50 ms = 5 s for socat to create both links. If they never appear,
            // the FileStream opens below throw because FileMode.Open needs an existing file.
            for (int i = 0; i < 100 && !(File.Exists(app) && File.Exists(peer)); i++)
                Thread.Sleep(50);

            // Read and written through two handles: one FileStream on a tty writes its read buffer back.
            mPeer = new FileStream(peer, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            mPeerOut = new FileStream(peer, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
            // The program's side gets the app end of the pair. The peer end stays with this class.
            Uart = new Uart(new SerialPort(app));
            mThread = new Thread(() =>
            {
                StringBuilder line = new StringBuilder();
                int b;
                try
                {
                    // ReadByte returns -1 at end of stream, which ends the loop. Each byte is cast
                    // straight to char, so only ASCII text comes through unchanged.
                    while ((b = mPeer.ReadByte()) >= 0)
                    {
                        if (b != '\n')
                        {
                            line.Append((char)b);
                            continue;
                        }
                        string cmd = line.ToString().TrimEnd('\r');
                        line.Clear();
                        lock (Commands) Commands.Add(cmd);
                        // The reply function runs on this reader thread, not on the test's thread.
                        string answer = reply(cmd);
                        if (answer != null)
                        {
                            byte[] data = Encoding.ASCII.GetBytes(answer + "\r\n");
                            mPeerOut.Write(data, 0, data.Length);
                            mPeerOut.Flush();
                        }
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true };
            mThread.Start();
        }

        public void Dispose()
        {
            // Kill throws when socat has already exited, so that case is swallowed.
            try { mSocat.Kill(); } catch (Exception) { }
            mPeer.Dispose();
            mPeerOut.Dispose();
        }
    }
}
