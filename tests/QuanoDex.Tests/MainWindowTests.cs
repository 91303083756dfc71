using System.Reflection;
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
                PubData.DebugEn.bLicense = PubData.DebugEn.bAmmeter = PubData.DebugEn.bCtrlBoard = false;
                PubData.DebugEn.bOwi = PubData.DebugEn.bPresGen = PubData.DebugEn.bTempBox = false;
            }
        }

        internal static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
