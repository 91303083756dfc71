using System;
using System.Windows.Forms;

namespace QuanoDex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new QuanoDex(0));
        }
    }
}
