using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenvoVel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace QuanoDex.Tests
{
    /// <summary>
    /// The device stand-in on its pseudo-terminals (none for 0 channels), and a project of its own (first row of
    /// projects.xlsx, folder beside the program) whose device settings point at it. The main
    /// window is made behind the licence check, with the simulation flags off.
    /// </summary>
    sealed class Bench : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "bench" + Guid.NewGuid().ToString("N"));
        public readonly string ProjectPath;
        public global::QuanoDex.QuanoDex Window;
        readonly Process mDevices;
        readonly string mProjectName = "测试" + Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <param name="slots">channel count of the device settings; by default the stand-in's</param>
        /// <param name="calibrated">how many of the stand-in's channels come calibrated</param>
        public Bench(int channels, int slots = 0, int calibrated = 0)
        {
            ResetPubData();
            if (channels > 0)
            {
                mDevices = Process.Start(new ProcessStartInfo("mono", $"Devices.exe {Dir} {channels} 1 {calibrated}")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                });
                Assert("ready", mDevices.StandardOutput.ReadLine());
            }

            ProjectPath = Application.StartupPath + "\\" + mProjectName + "\\";
            string folder = Path.Combine(Application.StartupPath, mProjectName);
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(Application.StartupPath, "默认")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            Edit(Path.Combine(folder, "device_param.xlsx"), new[] { "2", $"{Dir}/presgen", "0", "1", $"{Dir}/tempbox", "6", $"{Dir}/ammeter", "0", $"{Dir}/ctrlboard", (slots > 0 ? slots : channels).ToString() });

            IWorkbook projects = new XSSFWorkbook();
            ISheet sheet = projects.CreateSheet("项目");
            string[][] rows = { new[] { "项目名称", "描述", "创建时间" }, new[] { mProjectName, "", "" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < 3; c++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
            Save(projects, "projects.xlsx");
        }

        /// <summary>Sets cells of row 1 of a settings workbook; by position, or by header with SetParam.</summary>
        public static void Edit(string path, string[] values)
        {
            IWorkbook book = Load(path);
            IRow row = book.GetSheetAt(0).GetRow(1);
            for (int i = 0; i < values.Length; i++)
                row.GetCell(i).SetCellValue(values[i]);
            Save(book, path);
        }

        public void SetParams(params (string head, string value)[] values)
        {
            string path = ProjectPath.Replace('\\', '/') + "calib_param.xlsx";
            IWorkbook book = Load(path);
            IRow head = book.GetSheetAt(0).GetRow(0), row = book.GetSheetAt(0).GetRow(1);
            foreach (var (name, value) in values)
            {
                for (int i = 0; i < head.LastCellNum; i++)
                {
                    if (head.GetCell(i).StringCellValue == name)
                        row.GetCell(i).SetCellValue(value);
                }
            }
            Save(book, path);
        }

        /// <summary>PubData's statics as a newly started program has them, whatever an earlier test left there.</summary>
        static void ResetPubData()
        {
            foreach (Type type in new[] { typeof(PubData) }.Concat(typeof(PubData).GetNestedTypes()))
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
                type.TypeInitializer?.Invoke(null, null);
            }
        }

        static IWorkbook Load(string path)
        {
            using (FileStream file = File.OpenRead(path))
                return new XSSFWorkbook(file);
        }

        static void Save(IWorkbook book, string path)
        {
            using (FileStream file = File.Create(path))
                book.Write(file);
        }

        public global::QuanoDex.QuanoDex Open()
        {
            PubData.DebugEn.bLicense = true;
            Window = new global::QuanoDex.QuanoDex(0);
            // A handle, as the shown window has: the worker threads then hand their updates to this thread.
            _ = Window.Handle;
            return Window;
        }

        public object Call(string method, params object[] args)
        {
            return typeof(global::QuanoDex.QuanoDex).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(Window, args);
        }

        /// <summary>Pumps the window's messages until the condition holds or the time runs out.</summary>
        public bool Until(Func<bool> condition, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        static void Assert(string expected, string actual)
        {
            if (expected != actual)
                throw new InvalidOperationException("device stand-in: " + actual);
        }

        public void Dispose()
        {
            if (Window != null)
            {
                // As the window's closing does: its worker threads leave their loops, here before the window goes,
                // as an update one of them hands on to a window without a handle throws.
                typeof(global::QuanoDex.QuanoDex).GetField("mTaskEnd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Window, true);
                Thread[] workers = typeof(global::QuanoDex.QuanoDex).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(f => f.FieldType == typeof(Thread)).Select(f => (Thread)f.GetValue(Window)).Where(t => t != null).ToArray();
                Until(() => workers.All(t => !t.IsAlive), 30);
                Window.Dispose();
            }
            PubData.DebugEn.bLicense = false;
            if (mDevices != null)
            {
                mDevices.StandardInput.Close();
                if (!mDevices.WaitForExit(5000))
                    mDevices.Kill();
            }
            File.Delete("projects.xlsx");
            Directory.Delete(Path.Combine(Application.StartupPath, mProjectName), true);
        }
    }
}
