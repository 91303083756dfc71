// Stand-in for the upgrader program that the update server hands out and StartUpgradeProcess
// starts with "url|app|ini|downloaded ini": it records what it was asked in upgrade.log beside
// itself and exits, replacing nothing.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "upgrade.log");
        File.AppendAllText(log, DateTime.Now.ToString("s") + " " + string.Join(" ", args) + Environment.NewLine);
    }
}
