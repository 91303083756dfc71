using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QuanoDex.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void ProjectsAreCreatedSelectedAndDeleted()
        {
            using (Bench bench = new Bench(0))
            using (Project project = new Project())
            {
                DataGridView list = (DataGridView)MainWindowTests.Field(project, "projectList");
                string folder = Path.Combine(Application.StartupPath, "新项目");

                // Create, then select the new row, in the open dialog.
                Run(project,
                    () => { ((TextBox)MainWindowTests.Field(project, "prjName")).Text = "新项目"; Invoke(project, "btnCreate_Click"); },
                    () => { list.CurrentCell = list.Rows[1].Cells[0]; Invoke(project, "btnOpen_Click"); });
                Assert.Equal(4, Directory.GetFiles(folder, "*.xlsx").Length);
                Assert.Equal("新项目", project.mCurPrjName);
                Assert.Equal(Application.StartupPath + "\\新项目\\", project.mCurPrjPath);

                // Deleting the current project, confirmed, and closing makes the one left current.
                using (new MessageBoxAnswer(DialogResult.Yes))
                    Run(project,
                        () => { list.CurrentCell = list.Rows[1].Cells[0]; Invoke(project, "btnDelete_Click"); },
                        () => project.Close());
                Assert.False(Directory.Exists(folder));
                Assert.Equal(1, list.Rows.Count);
                Assert.NotEqual("新项目", project.mCurPrjName);
                Assert.Equal(Application.StartupPath + "\\" + project.mCurPrjName + "\\", project.mCurPrjPath);
            }
        }

        /// <summary>Shows the dialog and runs the steps one after another inside it, as a user would.</summary>
        static void Run(Form dialog, params Action[] steps)
        {
            int next = 0;
            using (Timer timer = new Timer { Interval = 500 })
            {
                timer.Tick += (s, e) =>
                {
                    if (next < steps.Length)
                        steps[next++]();
                };
                timer.Start();
                dialog.ShowDialog();
            }
        }

        static void Invoke(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, null });
        }
    }
}
