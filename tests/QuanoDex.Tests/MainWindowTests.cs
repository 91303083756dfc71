/*
 * Opens the main window in simulation and checks its title, project, forms and device settings. It
 * then checks that the Register dialog refuses a wrong key and that closing the window asks for
 * confirmation first. The tests share static PubData state and open windows, so the assembly-wide
 * setting runs all tests one at a time. Field reads private fields by reflection and is shared
 * with the other test classes.
 */
using System.Reflection;
using System.Windows.Forms;
using FenvoVel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuanoDex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowComesUpInSimulationOnTheCurrentProject()
        {
            // The test begins behind the licence check.
            PubData.DebugEn.bLicense = true;
            try
            {
                // The second argument true brings the window up with the control board, pressure
                // generator and chamber simulated, as the title and flags checked below show.
                using (global::QuanoDex.QuanoDex window = new global::QuanoDex.QuanoDex(0, true))
                {
                    Assert.EndsWith("【仿真模式】", window.Text);
                    Assert.True(PubData.DebugEn.bCtrlBoard && PubData.DebugEn.bPresGen && PubData.DebugEn.bTempBox);

                    Project project = (Project)Field(window, "mObjProject");
                    Assert.Equal("默认", project.mCurPrjName);
                    foreach (string form in new[] { "mObjDevice", "mObjParam", "mObjCurve", "mObjProgress", "mObjFactory", "mRegister" })
                    {
                        Assert.NotNull(Field(window, form));
                    }
                    // The device settings of the current project were loaded.
                    Assert.Equal(30, PubData.deviceNum);
                    Assert.NotNull(PubData.DevUart.ctrlBoard);
                }
            }
            finally
            {
                // The finally block clears the licence and simulation flags, so the tests that
                // follow start with them off whatever happens here.
                PubData.DebugEn.bLicense = PubData.DebugEn.bAmmeter = PubData.DebugEn.bCtrlBoard = false;
                PubData.DebugEn.bOwi = PubData.DebugEn.bPresGen = PubData.DebugEn.bTempBox = false;
            }
        }

        [Fact]
        public void RegisterRefusesAWrongKeyAndClosingAsksFirst()
        {
            using (Bench bench = new Bench(0))
            {
                global::QuanoDex.QuanoDex window = bench.Open();
                Register register = (Register)Field(window, "mRegister");
                // Reads the licence string from the application's Settings singleton by
                // reflection, so it can be compared before and after.
                object settings = typeof(Register).Assembly.GetType("QuanoDex.Properties.Settings").GetProperty("Default").GetValue(null);
                string licence() => (string)settings.GetType().GetProperty("LicenseStr").GetValue(settings);
                string before = licence();
                ((TextBox)Field(register, "mKeyBox")).Text = "0123456789ABCDEF";
                // A wrong key is refused with a message; the licence stays unregistered.
                using (MessageBoxAnswer answer = new MessageBoxAnswer(DialogResult.OK))
                {
                    typeof(Register).GetMethod("btnReg_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(register, new object[] { null, null });
                    Assert.True(answer.Answered);
                }
                Assert.Equal(before, licence());
                // A refused key leaves the dialog without an OK result and unauthorized.
                Assert.NotEqual(DialogResult.OK, register.DialogResult);
                Assert.False(register.IsAuthorized());

                // Closing asks first: "No" keeps the window and its work, "Yes" closes it.
                window.Show();
                // The answer scope replies No to the closing question, so Close is cancelled.
                using (new MessageBoxAnswer(DialogResult.No))
                    window.Close();
                Assert.True(window.Visible && !(bool)Field(window, "mTaskEnd"));
                using (new MessageBoxAnswer(DialogResult.Yes))
                    window.Close();
                Assert.True(!window.Visible && (bool)Field(window, "mTaskEnd"));
            }
        }

        internal static object Field(object owner, string name)
        {
            // Only non-public instance fields declared on the owner's runtime type are found.
            // Private fields of a base class are not found, and an unknown name throws
            // NullReferenceException.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
