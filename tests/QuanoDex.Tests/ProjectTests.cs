/*
 * Drives the Project dialog as a user would. Private click handlers are called by reflection from
 * steps that a timer runs while the dialog is shown modally. MessageBoxAnswer dismisses any
 * message box that comes up. Afterwards the test checks the grid, the project folders, the current
 * project's name and path, and the project sheet of projects.xlsx.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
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
                // MainWindowTests.Field gives the dialog's grid named projectList.
                DataGridView list = (DataGridView)MainWindowTests.Field(project, "projectList");
                string folder = Path.Combine(Application.StartupPath, "新项目");

                // Create two, then select one, in the open dialog; a name already listed is refused.
                using (MessageBoxAnswer answer = new MessageBoxAnswer(DialogResult.OK))
                {
                    // The third Create repeats a name, so it is refused with a message box that is
                    // answered OK. Row 2 is the last of the three rows, and the assert below shows
                    // it is the project "新项目". The open click ends ShowDialog.
                    Run(project,
                        () => Create(project, "新项目2"),
                        () => Create(project, "新项目"),
                        () => Create(project, "新项目"),
                        () => { list.CurrentCell = list.Rows[2].Cells[0]; Invoke(project, "btnOpen_Click"); });
                    Assert.True(answer.Answered);
                }
                Assert.Equal(3, list.Rows.Count);
                // The folder of the project that was opened holds four workbooks.
                Assert.Equal(4, Directory.GetFiles(folder, "*.xlsx").Length);
                Assert.Equal("新项目", project.mCurPrjName);
                Assert.Equal(Application.StartupPath + "\\新项目\\", project.mCurPrjPath);

                // Deleting the current project from the sorted list, confirmed, and closing makes the first one left current.
                using (new MessageBoxAnswer(DialogResult.Yes))
                    Run(project,
                        () =>
                        {
                            // Sorting first makes "the first one left" a fixed row, whatever order
                            // the rows were added in.
                            list.Sort(list.Columns[0], ListSortDirection.Ascending);
                            list.CurrentCell = list.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "新项目").Cells[0];
                            Invoke(project, "btnDelete_Click");
                        },
                        () => project.Close());
                // Deleting removes the project's folder and its grid row. The current project
                // moves to one of the others, and its path follows the pattern StartupPath\name\.
                Assert.False(Directory.Exists(folder));
                Assert.Equal(2, list.Rows.Count);
                Assert.NotEqual("新项目", project.mCurPrjName);
                Assert.Equal(Application.StartupPath + "\\" + project.mCurPrjName + "\\", project.mCurPrjPath);
                using (FileStream file = File.OpenRead(Path.Combine(Application.StartupPath, "projects.xlsx")))
                {
                    ISheet sheet = new XSSFWorkbook(file).GetSheet("项目");
                    // The range starts at 1, which skips row 0. It yields the remaining two names,
                    // with the current project first.
                    Assert.Equal(new[] { project.mCurPrjName, "新项目2" }, Enumerable.Range(1, sheet.LastRowNum).Select(r => sheet.GetRow(r).GetCell(0).StringCellValue));
                }
                // Removes the second created project so later tests start from the same folder
                // contents.
                Directory.Delete(Path.Combine(Application.StartupPath, "新项目2"), true);
            }
        }

        /// <summary>
        /// Types the name into the prjName box, then clicks create.
        /// </summary>
        static void Create(Project project, string name)
        {
            ((TextBox)MainWindowTests.Field(project, "prjName")).Text = name;
            Invoke(project, "btnCreate_Click");
        }

        /// <summary>Shows the dialog and runs the steps one after another inside it, as a user would.</summary>
        static void Run(Form dialog, params Action[] steps)
        {
            // The timer ticks on the UI thread inside ShowDialog's modal loop. Each tick runs at
            // most one step, about every 500 ms. ShowDialog returns only when a step closes the
            // dialog, so the list must end with such a step.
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
            // The two nulls stand for sender and EventArgs, so the target must be a non-public
            // instance method taking two parameters.
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, null });
        }
    }
}
