using System.Drawing;
using System.Windows.Forms;

namespace QuanoDex
{
    /// <summary>
    /// A small box that says what the program is busy with, shown between Wait_Start and
    /// Wait_End.
    /// </summary>
    public class WaitDlg : Form
    {
        private readonly Label mTitle;

        public WaitDlg(string title)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 60);
            mTitle = new Label { Text = title, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(mTitle);
        }

        public void Wait_Start(WaitDlg dlg)
        {
            dlg.Show();
            dlg.Refresh();
        }

        public void Wait_UpdateTitle(string title)
        {
            mTitle.Text = title;
            mTitle.Refresh();
        }

        public void Wait_End()
        {
            Close();
            // Mono leaves a tool window that was shown from a modal dialog's handler on screen
            // after Close; disposing it takes the window away.
            Dispose();
        }
    }
}
