/*
 * A parameter-settings window on a DevExpress XtraForm that lays out chip, temperature, current,
 * five pressure-channel and operation settings inside a panel placed under a title label. The
 * constructor and the Resize handler apply the same horizontal centring rule, and the Resize
 * handler also keeps the panel just below the title. ParamSetDefault gives the combo boxes their
 * starting selections and parses the range text already in the boxes into the shared
 * FenvoVel.PubData calibration and test fields. A static list of column titles, an .xlsx file name
 * and an NPOI workbook reference are held alongside for spreadsheet work, and a public flag starts
 * false.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using System.Data.OleDb;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using DevExpress.XtraEditors;
using FenvoVel;

namespace QuanoDex
{
    /// <summary>
    /// 设置参数
    /// </summary>
    public partial class Parameter : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds 117 titles in a fixed order: 4 chip settings, 11 temperature entries, 12 current
        /// entries, 17 entries for each of pressure channels 1 to 5, then 5 operation switches.
        /// Each pressure group runs: transmitter range, calibration range, calibration count, four
        /// calibration points, test range, test count and five test points. The temperature group
        /// has no calibration count or range, and the current group has no calibration range. It is
        /// static, so every Parameter instance shares one copy. Inserting or removing a title
        /// shifts the position of every title after it.
        /// </summary>
        private static string[] mParamFieldHead = new string[] {
            "报警电流", "激励电流", "放大倍数", "采样速率",
            "温度校准点1", "温度校准点2", "温度校准点3",
            "温度测试下限", "温度测试上限", "温度测试点数",
            "温度测试点1", "温度测试点2", "温度测试点3",
            "温度测试点4", "温度测试点5",
            "电流校准点数", "电流校准点1", "电流校准点2",
            "电流校准点3", "电流测试下限", "电流测试上限",
            "电流测试点数", "电流测试点1", "电流测试点2",
            "电流测试点3", "电流测试点4", "电流测试点5",
            "变送器下限1", "变送器上限1",
            "压力校准下限1", "压力校准上限1", "压力校准点数1",
            "压力校准点1-1", "压力校准点1-2", "压力校准点1-3",
            "压力校准点1-4", "压力测试下限1", "压力测试上限1",
            "压力测试点数1", "压力测试点1-1", "压力测试点1-2",
            "压力测试点1-3", "压力测试点1-4", "压力测试点1-5",
            "变送器下限2", "变送器上限2",
            "压力校准下限2", "压力校准上限2", "压力校准点数2",
            "压力校准点2-1", "压力校准点2-2", "压力校准点2-3",
            "压力校准点2-4", "压力测试下限2", "压力测试上限2",
            "压力测试点数2", "压力测试点2-1", "压力测试点2-2",
            "压力测试点2-3", "压力测试点2-4", "压力测试点2-5",
            "变送器下限3", "变送器上限3",
            "压力校准下限3", "压力校准上限3", "压力校准点数3",
            "压力校准点3-1", "压力校准点3-2", "压力校准点3-3",
            "压力校准点3-4", "压力测试下限3", "压力测试上限3",
            "压力测试点数3", "压力测试点3-1", "压力测试点3-2",
            "压力测试点3-3", "压力测试点3-4", "压力测试点3-5",
            "变送器下限4", "变送器上限4",
            "压力校准下限4", "压力校准上限4", "压力校准点数4",
            "压力校准点4-1", "压力校准点4-2", "压力校准点4-3",
            "压力校准点4-4", "压力测试下限4", "压力测试上限4",
            "压力测试点数4", "压力测试点4-1", "压力测试点4-2",
            "压力测试点4-3", "压力测试点4-4", "压力测试点4-5",
            "变送器下限5", "变送器上限5",
            "压力校准下限5", "压力校准上限5", "压力校准点数5",
            "压力校准点5-1", "压力校准点5-2", "压力校准点5-3",
            "压力校准点5-4", "压力测试下限5", "压力测试上限5",
            "压力测试点数5", "压力测试点5-1", "压力测试点5-2",
            "压力测试点5-3", "压力测试点5-4", "压力测试点5-5",
            "写入参数", "电流校准", "压力校准", "电流测试", "压力测试"
        };
        /// <summary>
        /// A bare name with no directory, so any path built from it alone resolves against the
        /// process's current working directory rather than the executable's folder.
        /// </summary>
        private static string mFileName = "calib_param.xlsx";

        /// <summary>
        /// Starts null, so any code that uses it must first load or create a workbook.
        /// </summary>
        private IWorkbook mIWorkbook = null;

        /// <summary>
        /// Public so code outside the form can set it; it starts false.
        /// </summary>
        public bool mbRebuildFile = false;

        public Parameter()
        {
            // Must run before the layout code below, because it creates paramPanel and paramTitle;
            // reading paramPanel.Width earlier would throw a NullReferenceException.
            InitializeComponent();

            // Centres the panel horizontally. For example, a 1000-pixel form with an 800-pixel
            // panel gives Left = (1000 - 800) / 2 = 100. Integer division drops an odd leftover
            // pixel.
            if (this.Width > paramPanel.Width)
            {
                paramPanel.Left = (this.Width - paramPanel.Width) / 2;
            }
            else
            {
                // When the form is no wider than the panel, the panel is pinned to the left edge
                // so it never gets a negative Left and slides off-screen. The constructor leaves
                // Top at its designer value.
                paramPanel.Left = 0;
            }
        }

        private void Parameter_Resize(object sender, EventArgs e)
        {
            // Keeps the panel directly under the title. For example, a 40-pixel title puts the
            // panel's Top at 40 on every resize.
            paramPanel.Top = paramTitle.Height;
            // Uses the same rule as the constructor. For example, a 700-pixel form with an
            // 800-pixel panel fails the test and gives Left = 0, not -50.
            if (this.Width > paramPanel.Width)
            {
                paramPanel.Left = (this.Width - paramPanel.Width) / 2;
            }
            else
            {
                paramPanel.Left = 0;
            }
        }

        /// <summary>
        /// Gives the chip, temperature, current and pressure tabs their starting selections and
        /// copies the range text already in the boxes into FenvoVel.PubData. The point-count boxes
        /// only get a selection here; no count is written to PubData by this method.
        /// </summary>
        private void ParamSetDefault()
        {
            // ComboBox.SelectedIndex throws ArgumentOutOfRangeException for an index outside its
            // items. Each combo must therefore hold more entries than the index set here;
            // paramIEXC1 needs at least seven.
            paramFaultLvl.SelectedIndex = 0;
            paramIEXC1.SelectedIndex = 6;
            paramGainP.SelectedIndex = 2;
            paramOdrP.SelectedIndex = 2;

            // 默认－温度
            float.TryParse(testTempLo.Text, out FenvoVel.PubData.Test.tempLower);
            float.TryParse(testTempUp.Text, out FenvoVel.PubData.Test.tempUpper);
            // Index 0 picks the first entry in the temperature test-count list. The count is only
            // selected here and is not copied into PubData.
            testTempNum.SelectedIndex = 0;

            // 默认－输出（电流）
            calibAoNum.SelectedIndex = 1;

            // Upper and lower are parsed independently, so their order does not matter. Nothing
            // here checks that the lower value is below the upper one.
            float.TryParse(testAoUp.Text, out FenvoVel.PubData.Test.currentUpper);
            float.TryParse(testAoLo.Text, out FenvoVel.PubData.Test.currentLower);
            // Index 4 is the fifth entry of the current test-count list, the same position used
            // for the five current test-point boxes.
            testAoNum.SelectedIndex = 4;

            // 默认－压力
            float.TryParse(calibURV1.Text, out FenvoVel.PubData.Calib.presUpper[0]);
            float.TryParse(calibLRV1.Text, out FenvoVel.PubData.Calib.presLower[0]);
            // Every pressure channel gets the same pair of selections: index 1 for its calibration
            // count and index 2 for its test count.
            calibPresNum1.SelectedIndex = 1;

            float.TryParse(testURV1.Text, out FenvoVel.PubData.Test.presUpper[0]);
            float.TryParse(testLRV1.Text, out FenvoVel.PubData.Test.presLower[0]);
            testPresNum1.SelectedIndex = 2;

            // Channel 2 repeats the channel 1 pattern in slot 1: calibration range, then
            // calibration count selection, then test range, then test count selection.
            float.TryParse(calibURV2.Text, out FenvoVel.PubData.Calib.presUpper[1]);
            float.TryParse(calibLRV2.Text, out FenvoVel.PubData.Calib.presLower[1]);
            calibPresNum2.SelectedIndex = 1;

            float.TryParse(testURV2.Text, out FenvoVel.PubData.Test.presUpper[1]);
            float.TryParse(testLRV2.Text, out FenvoVel.PubData.Test.presLower[1]);
            testPresNum2.SelectedIndex = 2;

            // Channel 3 fills slot 2 with the same order of steps.
            float.TryParse(calibURV3.Text, out FenvoVel.PubData.Calib.presUpper[2]);
            float.TryParse(calibLRV3.Text, out FenvoVel.PubData.Calib.presLower[2]);
            calibPresNum3.SelectedIndex = 1;

            float.TryParse(testURV3.Text, out FenvoVel.PubData.Test.presUpper[2]);
            float.TryParse(testLRV3.Text, out FenvoVel.PubData.Test.presLower[2]);
            testPresNum3.SelectedIndex = 2;

            // Channel 4 fills slot 3.
            float.TryParse(calibURV4.Text, out FenvoVel.PubData.Calib.presUpper[3]);
            float.TryParse(calibLRV4.Text, out FenvoVel.PubData.Calib.presLower[3]);
            calibPresNum4.SelectedIndex = 1;

            float.TryParse(testURV4.Text, out FenvoVel.PubData.Test.presUpper[3]);
            float.TryParse(testLRV4.Text, out FenvoVel.PubData.Test.presLower[3]);
            testPresNum4.SelectedIndex = 2;

            // Channel 5 fills slot 4, the last slot this method writes.
            float.TryParse(calibURV5.Text, out FenvoVel.PubData.Calib.presUpper[4]);
            float.TryParse(calibLRV5.Text, out FenvoVel.PubData.Calib.presLower[4]);
            calibPresNum5.SelectedIndex = 1;

            float.TryParse(testURV5.Text, out FenvoVel.PubData.Test.presUpper[4]);
            float.TryParse(testLRV5.Text, out FenvoVel.PubData.Test.presLower[4]);
            testPresNum5.SelectedIndex = 2;
        }
        #region 设计器变量

        /// <summary>
        /// Public, and its Height sets the panel's Top in Parameter_Resize.
        /// </summary>
        public System.Windows.Forms.Label paramTitle;
        /// <summary>
        /// Public, so code outside the form can switch between the setting tabs.
        /// </summary>
        public DevExpress.XtraBars.Navigation.TabPane tabParam;
        private DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_chipParam;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox paramGainP;
        private System.Windows.Forms.ComboBox paramIEXC1;
        /// <summary>
        /// Public, and its Left and Top are recalculated by the constructor and the Resize handler;
        /// a layout change made elsewhere is overwritten on the next resize.
        /// </summary>
        public System.Windows.Forms.Panel paramPanel;
        private DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_operations;
        private System.Windows.Forms.CheckBox ckOptTestPres;
        private System.Windows.Forms.CheckBox ckOptTestCurrent;
        private System.Windows.Forms.CheckBox ckOptCalibPres;
        private System.Windows.Forms.CheckBox ckOptCalibCurrent;
        /// <summary>
        /// The five operation check boxes pair with the last five titles in mParamFieldHead: write
        /// parameters, calibrate current, calibrate pressure, test current and test pressure.
        /// </summary>
        private System.Windows.Forms.CheckBox ckOptWrParams;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.ComboBox paramOdrP;
        private System.Windows.Forms.ComboBox paramFaultLvl;
        private DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_current;
        private DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_press1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_press2;
        private DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_press3;
        private DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_press4;
        private DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_press5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox calibAoNum;
        /// <summary>
        /// Three current calibration point boxes, matching the three current calibration point
        /// titles. ParamSetDefault does not read them.
        /// </summary>
        private System.Windows.Forms.TextBox calibAO3;
        private System.Windows.Forms.TextBox calibAO2;
        private System.Windows.Forms.TextBox calibAO1;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;

        #endregion
        /// <summary>
        /// Declared with no access modifier, so it is private, like the other tab pages.
        /// </summary>
        DevExpress.XtraBars.Navigation.TabNavigationPage calibCfg_temp;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// The temperature test point boxes are declared here as 1 to 3, with 4 and 5 further down
        /// the class. There are five in total, matching the five temperature test point titles.
        /// </summary>
        private System.Windows.Forms.TextBox testTemp3;
        private System.Windows.Forms.TextBox testTemp2;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox testTemp1;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox testTempUp;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.ComboBox testTempNum;
        private System.Windows.Forms.TextBox testTempLo;
        private System.Windows.Forms.Label label48;
        /// <summary>
        /// Three temperature calibration point boxes, matching the three temperature calibration
        /// point titles.
        /// </summary>
        private System.Windows.Forms.TextBox calibTemp3;
        private System.Windows.Forms.TextBox calibTemp2;
        private System.Windows.Forms.TextBox calibTemp1;
        private System.Windows.Forms.Label label21;
        /// <summary>
        /// The five current test point boxes. ParamSetDefault parses only the current range boxes,
        /// not these.
        /// </summary>
        private System.Windows.Forms.TextBox testAO5;
        private System.Windows.Forms.TextBox testAO4;
        private System.Windows.Forms.TextBox testAO3;
        private System.Windows.Forms.TextBox testAO2;
        private System.Windows.Forms.TextBox testAO1;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox testAoUp;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.ComboBox testAoNum;
        private System.Windows.Forms.TextBox testAoLo;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// calibURV1 and calibLRV1 are the channel 1 calibration range boxes parsed into
        /// Calib.presUpper[0] and presLower[0].
        /// </summary>
        private System.Windows.Forms.TextBox calibURV1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox calibLRV1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label paramUnit4;
        private System.Windows.Forms.Label paramUnit3;
        /// <summary>
        /// The transmitter range boxes exist for each of the five channels, but ParamSetDefault
        /// does not parse any of them into PubData.
        /// </summary>
        private System.Windows.Forms.TextBox deviceLRV1;
        private System.Windows.Forms.TextBox deviceURV1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Each channel has four calibration point boxes but five test point boxes, matching the
        /// title list.
        /// </summary>
        private System.Windows.Forms.TextBox calibPres1_4;
        private System.Windows.Forms.TextBox calibPres1_3;
        private System.Windows.Forms.TextBox calibPres1_2;
        private System.Windows.Forms.TextBox calibPres1_1;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox calibPresNum1;
        private System.Windows.Forms.TextBox testPres1_5;
        private System.Windows.Forms.TextBox testPres1_4;
        private System.Windows.Forms.TextBox testPres1_3;
        private System.Windows.Forms.TextBox testPres1_2;
        private System.Windows.Forms.TextBox testPres1_1;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        /// <summary>
        /// testURV1 and testLRV1 feed Test.presUpper[0] and presLower[0]. For every channel, the
        /// test range is kept separately from the calibration range.
        /// </summary>
        private System.Windows.Forms.TextBox testURV1;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.ComboBox testPresNum1;
        private System.Windows.Forms.TextBox testLRV1;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox testPres2_5;
        private System.Windows.Forms.TextBox testPres2_4;
        private System.Windows.Forms.TextBox testPres2_3;
        private System.Windows.Forms.TextBox testPres2_2;
        private System.Windows.Forms.TextBox testPres2_1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox testURV2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox testPresNum2;
        private System.Windows.Forms.TextBox testLRV2;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox calibURV2;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox calibLRV2;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox deviceLRV2;
        private System.Windows.Forms.TextBox deviceURV2;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox calibPres2_4;
        private System.Windows.Forms.TextBox calibPres2_3;
        private System.Windows.Forms.TextBox calibPres2_2;
        private System.Windows.Forms.TextBox calibPres2_1;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.ComboBox calibPresNum2;
        private System.Windows.Forms.TextBox testPres3_5;
        private System.Windows.Forms.TextBox testPres3_4;
        private System.Windows.Forms.TextBox testPres3_3;
        private System.Windows.Forms.TextBox testPres3_2;
        private System.Windows.Forms.TextBox testPres3_1;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TextBox testURV3;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.ComboBox testPresNum3;
        private System.Windows.Forms.TextBox testLRV3;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.TextBox calibURV3;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.TextBox calibLRV3;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.TextBox deviceLRV3;
        private System.Windows.Forms.TextBox deviceURV3;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.TextBox calibPres3_4;
        private System.Windows.Forms.TextBox calibPres3_3;
        private System.Windows.Forms.TextBox calibPres3_2;
        private System.Windows.Forms.TextBox calibPres3_1;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.ComboBox calibPresNum3;
        private System.Windows.Forms.TextBox testPres4_5;
        private System.Windows.Forms.TextBox testPres4_4;
        private System.Windows.Forms.TextBox testPres4_3;
        private System.Windows.Forms.TextBox testPres4_2;
        private System.Windows.Forms.TextBox testPres4_1;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.TextBox testURV4;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.ComboBox testPresNum4;
        private System.Windows.Forms.TextBox testLRV4;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.TextBox calibURV4;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.TextBox calibLRV4;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.TextBox deviceLRV4;
        private System.Windows.Forms.TextBox deviceURV4;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.TextBox calibPres4_4;
        private System.Windows.Forms.TextBox calibPres4_3;
        private System.Windows.Forms.TextBox calibPres4_2;
        private System.Windows.Forms.TextBox calibPres4_1;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.ComboBox calibPresNum4;
        private System.Windows.Forms.TextBox testPres5_5;
        private System.Windows.Forms.TextBox testPres5_4;
        private System.Windows.Forms.TextBox testPres5_3;
        private System.Windows.Forms.TextBox testPres5_2;
        private System.Windows.Forms.TextBox testPres5_1;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.TextBox testURV5;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.ComboBox testPresNum5;
        private System.Windows.Forms.TextBox testLRV5;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.TextBox calibURV5;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.TextBox calibLRV5;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.TextBox deviceLRV5;
        private System.Windows.Forms.TextBox deviceURV5;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.TextBox calibPres5_4;
        private System.Windows.Forms.TextBox calibPres5_3;
        private System.Windows.Forms.TextBox calibPres5_2;
        private System.Windows.Forms.TextBox calibPres5_1;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.ComboBox calibPresNum5;
        /// <summary>
        /// The last two temperature test point boxes, completing testTemp1 to testTemp5.
        /// </summary>
        private System.Windows.Forms.TextBox testTemp4;
        private System.Windows.Forms.TextBox testTemp5;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
