// Device stand-in: the bench the program drives, on pseudo-terminal pairs made with socat.
//   DIR/ctrlboard  control board(s) with sensor channels, OWI frames as CtrlBoard.cs sends them
//   DIR/ammeter    VC8155 ammeter (type 6)
//   DIR/presgen    Mensor CPC6000 pressure controller (type 2)
//   DIR/tempbox    DENKI chamber (type 1)
// Usage: mono Devices.exe DIR CHANNELS [DISTID [CALIBRATED]]: the first CALIBRATED channels come
// calibrated for -40..40 kPa, as from a finished run. It prints "ready" once the ports exist and
// runs until its standard input closes. Every reply is computed from what the program sent.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Devices
{
    static class Program
    {
        static void Main(string[] args)
        {
            string dir = args[0];
            Bench bench = new Bench(int.Parse(args[1]), args.Length > 2 ? byte.Parse(args[2]) : (byte)1,
                args.Length > 3 ? int.Parse(args[3]) : 0);
            Directory.CreateDirectory(dir);

            Serve(dir, "ctrlboard", (input, output) => new ControlBoard(bench).Run(input, output));
            Serve(dir, "ammeter", (input, output) => AsciiInstrument.Run(input, output, bench.Ammeter));
            Serve(dir, "presgen", (input, output) => AsciiInstrument.Run(input, output, bench.PressureController));
            Serve(dir, "tempbox", (input, output) => AsciiInstrument.Run(input, output, bench.Chamber));

            Console.WriteLine("ready");
            Console.Out.Flush();
            Console.In.ReadToEnd();
        }

        /// <summary>
        /// Makes DIR/name (the program's end) and DIR/name.dev (this end) and serves this end,
        /// read and written through two handles (one FileStream on a tty for both would write its
        /// read buffer back out).
        /// </summary>
        static void Serve(string dir, string name, Action<Stream, Stream> serve)
        {
            string app = Path.Combine(dir, name), dev = app + ".dev";
            Process socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={app} pty,raw,echo=0,link={dev}") { UseShellExecute = false });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { socat.Kill(); } catch (Exception) { } };
            for (int i = 0; i < 100 && !(File.Exists(app) && File.Exists(dev)); i++)
                Thread.Sleep(50);

            Stream input = new FileStream(dev, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Stream output = new FileStream(dev, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
            new Thread(() =>
            {
                try { serve(input, output); }
                catch (IOException) { }
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>
    /// Instruments that take one ASCII command per CR LF line and answer queries with a line.
    /// </summary>
    static class AsciiInstrument
    {
        public static void Run(Stream input, Stream output, Func<string, string> answer)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = input.ReadByte()) >= 0)
            {
                if (b == '\r')
                    continue;
                if (b != '\n')
                {
                    line.Append((char)b);
                    continue;
                }
                string reply = answer(line.ToString().Trim());
                line.Clear();
                if (reply != null)
                {
                    byte[] data = Encoding.ASCII.GetBytes(reply + "\r\n");
                    output.Write(data, 0, data.Length);
                    output.Flush();
                }
            }
        }
    }
}
