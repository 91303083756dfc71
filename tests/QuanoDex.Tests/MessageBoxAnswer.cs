using System;
using System.Linq;
using System.Windows.Forms;

namespace QuanoDex.Tests
{
    /// <summary>Answers every message box the program shows on this thread, as a user would.</summary>
    sealed class MessageBoxAnswer : IDisposable
    {
        readonly Timer mTimer = new Timer { Interval = 200 };
        /// <summary>Whether a message box came up.</summary>
        public bool Answered;

        public MessageBoxAnswer(DialogResult answer)
        {
            mTimer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.GetType().FullName.Contains("MessageBox"))
                    {
                        form.DialogResult = answer;
                        Answered = true;
                    }
                }
            };
            mTimer.Start();
        }

        public void Dispose()
        {
            mTimer.Dispose();
        }
    }
}
