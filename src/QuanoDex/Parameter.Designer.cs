using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;

namespace QuanoDex
{
    public partial class Parameter : XtraForm
    {
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Parameter));
            this.tabParam = new DevExpress.XtraBars.Navigation.TabPane();
            this.calibCfg_chipParam = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.paramGainP = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.paramIEXC1 = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.paramOdrP = new System.Windows.Forms.ComboBox();
            this.label50 = new System.Windows.Forms.Label();
            this.paramFaultLvl = new System.Windows.Forms.ComboBox();
            this.calibCfg_operations = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.ckOptTestPres = new System.Windows.Forms.CheckBox();
            this.ckOptTestCurrent = new System.Windows.Forms.CheckBox();
            this.ckOptCalibPres = new System.Windows.Forms.CheckBox();
            this.ckOptCalibCurrent = new System.Windows.Forms.CheckBox();
            this.ckOptWrParams = new System.Windows.Forms.CheckBox();
            this.calibCfg_current = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.testAO5 = new System.Windows.Forms.TextBox();
            this.testAO4 = new System.Windows.Forms.TextBox();
            this.testAO3 = new System.Windows.Forms.TextBox();
            this.testAO2 = new System.Windows.Forms.TextBox();
            this.testAO1 = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.testAoUp = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.testAoNum = new System.Windows.Forms.ComboBox();
            this.testAoLo = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.calibAoNum = new System.Windows.Forms.ComboBox();
            this.calibAO3 = new System.Windows.Forms.TextBox();
            this.calibAO2 = new System.Windows.Forms.TextBox();
            this.calibAO1 = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.calibCfg_press1 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.testPres1_5 = new System.Windows.Forms.TextBox();
            this.testPres1_4 = new System.Windows.Forms.TextBox();
            this.testPres1_3 = new System.Windows.Forms.TextBox();
            this.testPres1_2 = new System.Windows.Forms.TextBox();
            this.testPres1_1 = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.testURV1 = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.testPresNum1 = new System.Windows.Forms.ComboBox();
            this.testLRV1 = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.calibURV1 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.calibLRV1 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.paramUnit4 = new System.Windows.Forms.Label();
            this.paramUnit3 = new System.Windows.Forms.Label();
            this.deviceLRV1 = new System.Windows.Forms.TextBox();
            this.deviceURV1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.calibPres1_4 = new System.Windows.Forms.TextBox();
            this.calibPres1_3 = new System.Windows.Forms.TextBox();
            this.calibPres1_2 = new System.Windows.Forms.TextBox();
            this.calibPres1_1 = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.calibPresNum1 = new System.Windows.Forms.ComboBox();
            this.calibCfg_press2 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.testPres2_5 = new System.Windows.Forms.TextBox();
            this.testPres2_4 = new System.Windows.Forms.TextBox();
            this.testPres2_3 = new System.Windows.Forms.TextBox();
            this.testPres2_2 = new System.Windows.Forms.TextBox();
            this.testPres2_1 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.testURV2 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.testPresNum2 = new System.Windows.Forms.ComboBox();
            this.testLRV2 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.calibURV2 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.calibLRV2 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.deviceLRV2 = new System.Windows.Forms.TextBox();
            this.deviceURV2 = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.calibPres2_4 = new System.Windows.Forms.TextBox();
            this.calibPres2_3 = new System.Windows.Forms.TextBox();
            this.calibPres2_2 = new System.Windows.Forms.TextBox();
            this.calibPres2_1 = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.calibPresNum2 = new System.Windows.Forms.ComboBox();
            this.calibCfg_press3 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.testPres3_5 = new System.Windows.Forms.TextBox();
            this.testPres3_4 = new System.Windows.Forms.TextBox();
            this.testPres3_3 = new System.Windows.Forms.TextBox();
            this.testPres3_2 = new System.Windows.Forms.TextBox();
            this.testPres3_1 = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.testURV3 = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.testPresNum3 = new System.Windows.Forms.ComboBox();
            this.testLRV3 = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.calibURV3 = new System.Windows.Forms.TextBox();
            this.label57 = new System.Windows.Forms.Label();
            this.calibLRV3 = new System.Windows.Forms.TextBox();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.deviceLRV3 = new System.Windows.Forms.TextBox();
            this.deviceURV3 = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.calibPres3_4 = new System.Windows.Forms.TextBox();
            this.calibPres3_3 = new System.Windows.Forms.TextBox();
            this.calibPres3_2 = new System.Windows.Forms.TextBox();
            this.calibPres3_1 = new System.Windows.Forms.TextBox();
            this.label64 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.calibPresNum3 = new System.Windows.Forms.ComboBox();
            this.calibCfg_press4 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.testPres4_5 = new System.Windows.Forms.TextBox();
            this.testPres4_4 = new System.Windows.Forms.TextBox();
            this.testPres4_3 = new System.Windows.Forms.TextBox();
            this.testPres4_2 = new System.Windows.Forms.TextBox();
            this.testPres4_1 = new System.Windows.Forms.TextBox();
            this.label66 = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.testURV4 = new System.Windows.Forms.TextBox();
            this.label69 = new System.Windows.Forms.Label();
            this.testPresNum4 = new System.Windows.Forms.ComboBox();
            this.testLRV4 = new System.Windows.Forms.TextBox();
            this.label70 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.calibURV4 = new System.Windows.Forms.TextBox();
            this.label72 = new System.Windows.Forms.Label();
            this.calibLRV4 = new System.Windows.Forms.TextBox();
            this.label73 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.label75 = new System.Windows.Forms.Label();
            this.label76 = new System.Windows.Forms.Label();
            this.deviceLRV4 = new System.Windows.Forms.TextBox();
            this.deviceURV4 = new System.Windows.Forms.TextBox();
            this.label77 = new System.Windows.Forms.Label();
            this.label78 = new System.Windows.Forms.Label();
            this.calibPres4_4 = new System.Windows.Forms.TextBox();
            this.calibPres4_3 = new System.Windows.Forms.TextBox();
            this.calibPres4_2 = new System.Windows.Forms.TextBox();
            this.calibPres4_1 = new System.Windows.Forms.TextBox();
            this.label79 = new System.Windows.Forms.Label();
            this.label80 = new System.Windows.Forms.Label();
            this.calibPresNum4 = new System.Windows.Forms.ComboBox();
            this.calibCfg_press5 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.testPres5_5 = new System.Windows.Forms.TextBox();
            this.testPres5_4 = new System.Windows.Forms.TextBox();
            this.testPres5_3 = new System.Windows.Forms.TextBox();
            this.testPres5_2 = new System.Windows.Forms.TextBox();
            this.testPres5_1 = new System.Windows.Forms.TextBox();
            this.label81 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.testURV5 = new System.Windows.Forms.TextBox();
            this.label84 = new System.Windows.Forms.Label();
            this.testPresNum5 = new System.Windows.Forms.ComboBox();
            this.testLRV5 = new System.Windows.Forms.TextBox();
            this.label85 = new System.Windows.Forms.Label();
            this.label86 = new System.Windows.Forms.Label();
            this.calibURV5 = new System.Windows.Forms.TextBox();
            this.label87 = new System.Windows.Forms.Label();
            this.calibLRV5 = new System.Windows.Forms.TextBox();
            this.label88 = new System.Windows.Forms.Label();
            this.label89 = new System.Windows.Forms.Label();
            this.label90 = new System.Windows.Forms.Label();
            this.label91 = new System.Windows.Forms.Label();
            this.deviceLRV5 = new System.Windows.Forms.TextBox();
            this.deviceURV5 = new System.Windows.Forms.TextBox();
            this.label92 = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.calibPres5_4 = new System.Windows.Forms.TextBox();
            this.calibPres5_3 = new System.Windows.Forms.TextBox();
            this.calibPres5_2 = new System.Windows.Forms.TextBox();
            this.calibPres5_1 = new System.Windows.Forms.TextBox();
            this.label94 = new System.Windows.Forms.Label();
            this.label95 = new System.Windows.Forms.Label();
            this.calibPresNum5 = new System.Windows.Forms.ComboBox();
            this.calibCfg_temp = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.testTemp4 = new System.Windows.Forms.TextBox();
            this.testTemp5 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.testTemp3 = new System.Windows.Forms.TextBox();
            this.testTemp2 = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.testTemp1 = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.testTempUp = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.testTempNum = new System.Windows.Forms.ComboBox();
            this.testTempLo = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.calibTemp3 = new System.Windows.Forms.TextBox();
            this.calibTemp2 = new System.Windows.Forms.TextBox();
            this.calibTemp1 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.paramTitle = new System.Windows.Forms.Label();
            this.paramPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.tabParam)).BeginInit();
            this.tabParam.SuspendLayout();
            this.calibCfg_chipParam.SuspendLayout();
            this.calibCfg_operations.SuspendLayout();
            this.calibCfg_current.SuspendLayout();
            this.calibCfg_press1.SuspendLayout();
            this.calibCfg_press2.SuspendLayout();
            this.calibCfg_press3.SuspendLayout();
            this.calibCfg_press4.SuspendLayout();
            this.calibCfg_press5.SuspendLayout();
            this.calibCfg_temp.SuspendLayout();
            this.paramPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabParam
            // 
            this.tabParam.AllowResize = false;
            this.tabParam.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tabParam.Controls.Add(this.calibCfg_chipParam);
            this.tabParam.Controls.Add(this.calibCfg_operations);
            this.tabParam.Controls.Add(this.calibCfg_current);
            this.tabParam.Controls.Add(this.calibCfg_press1);
            this.tabParam.Controls.Add(this.calibCfg_press2);
            this.tabParam.Controls.Add(this.calibCfg_press3);
            this.tabParam.Controls.Add(this.calibCfg_press4);
            this.tabParam.Controls.Add(this.calibCfg_press5);
            this.tabParam.Controls.Add(this.calibCfg_temp);
            this.tabParam.Location = new System.Drawing.Point(3, 3);
            this.tabParam.Name = "tabParam";
            this.tabParam.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.calibCfg_chipParam,
            this.calibCfg_temp,
            this.calibCfg_current,
            this.calibCfg_press1,
            this.calibCfg_press2,
            this.calibCfg_press3,
            this.calibCfg_press4,
            this.calibCfg_press5,
            this.calibCfg_operations});
            this.tabParam.RegularSize = new System.Drawing.Size(844, 359);
            this.tabParam.SelectedPage = this.calibCfg_chipParam;
            this.tabParam.Size = new System.Drawing.Size(844, 359);
            this.tabParam.TabIndex = 12;
            // 
            // calibCfg_chipParam
            // 
            this.calibCfg_chipParam.Caption = "芯体参数";
            this.calibCfg_chipParam.Controls.Add(this.paramGainP);
            this.calibCfg_chipParam.Controls.Add(this.label10);
            this.calibCfg_chipParam.Controls.Add(this.paramIEXC1);
            this.calibCfg_chipParam.Controls.Add(this.label11);
            this.calibCfg_chipParam.Controls.Add(this.label7);
            this.calibCfg_chipParam.Controls.Add(this.paramOdrP);
            this.calibCfg_chipParam.Controls.Add(this.label50);
            this.calibCfg_chipParam.Controls.Add(this.paramFaultLvl);
            this.calibCfg_chipParam.Name = "calibCfg_chipParam";
            this.calibCfg_chipParam.Size = new System.Drawing.Size(826, 313);
            // 
            // paramGainP
            // 
            this.paramGainP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paramGainP.FormattingEnabled = true;
            this.paramGainP.Items.AddRange(new object[] {
            "12X",
            "16X",
            "24X",
            "32X",
            "48X",
            "64X",
            "96X"});
            this.paramGainP.Location = new System.Drawing.Point(518, 57);
            this.paramGainP.Name = "paramGainP";
            this.paramGainP.Size = new System.Drawing.Size(131, 22);
            this.paramGainP.TabIndex = 23;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(445, 100);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 14);
            this.label10.TabIndex = 8;
            this.label10.Text = "采样速率：";
            // 
            // paramIEXC1
            // 
            this.paramIEXC1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paramIEXC1.FormattingEnabled = true;
            this.paramIEXC1.Items.AddRange(new object[] {
            "开路",
            "50uA",
            "100uA",
            "150uA",
            "200uA",
            "250uA",
            "300uA",
            "350uA",
            "400uA",
            "450uA",
            "500uA",
            "550uA",
            "600uA",
            "650uA",
            "700uA",
            "750uA"});
            this.paramIEXC1.Location = new System.Drawing.Point(260, 96);
            this.paramIEXC1.Name = "paramIEXC1";
            this.paramIEXC1.Size = new System.Drawing.Size(98, 22);
            this.paramIEXC1.TabIndex = 20;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(445, 61);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 14);
            this.label11.TabIndex = 9;
            this.label11.Text = "放大倍数：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(187, 100);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 14);
            this.label7.TabIndex = 5;
            this.label7.Text = "激励电流：";
            // 
            // paramOdrP
            // 
            this.paramOdrP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paramOdrP.FormattingEnabled = true;
            this.paramOdrP.Items.AddRange(new object[] {
            "2.4KHz",
            "1.2KHz",
            "600Hz",
            "300Hz",
            "150Hz",
            "75Hz",
            "37.5Hz",
            "18.75Hz",
            "10Hz"});
            this.paramOdrP.Location = new System.Drawing.Point(518, 96);
            this.paramOdrP.Name = "paramOdrP";
            this.paramOdrP.Size = new System.Drawing.Size(131, 22);
            this.paramOdrP.TabIndex = 75;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(187, 61);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(67, 14);
            this.label50.TabIndex = 51;
            this.label50.Text = "报警电流：";
            // 
            // paramFaultLvl
            // 
            this.paramFaultLvl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paramFaultLvl.FormattingEnabled = true;
            this.paramFaultLvl.Items.AddRange(new object[] {
            "关闭",
            "3.375mA",
            "21.75mA"});
            this.paramFaultLvl.Location = new System.Drawing.Point(260, 57);
            this.paramFaultLvl.Name = "paramFaultLvl";
            this.paramFaultLvl.Size = new System.Drawing.Size(98, 22);
            this.paramFaultLvl.TabIndex = 85;
            // 
            // calibCfg_operations
            // 
            this.calibCfg_operations.Caption = "流程选择";
            this.calibCfg_operations.Controls.Add(this.ckOptTestPres);
            this.calibCfg_operations.Controls.Add(this.ckOptTestCurrent);
            this.calibCfg_operations.Controls.Add(this.ckOptCalibPres);
            this.calibCfg_operations.Controls.Add(this.ckOptCalibCurrent);
            this.calibCfg_operations.Controls.Add(this.ckOptWrParams);
            this.calibCfg_operations.Name = "calibCfg_operations";
            this.calibCfg_operations.Size = new System.Drawing.Size(826, 313);
            // 
            // ckOptTestPres
            // 
            this.ckOptTestPres.AutoSize = true;
            this.ckOptTestPres.Checked = true;
            this.ckOptTestPres.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckOptTestPres.Location = new System.Drawing.Point(474, 116);
            this.ckOptTestPres.Name = "ckOptTestPres";
            this.ckOptTestPres.Size = new System.Drawing.Size(93, 18);
            this.ckOptTestPres.TabIndex = 11;
            this.ckOptTestPres.Text = "5、压力测试";
            this.ckOptTestPres.UseVisualStyleBackColor = true;
            // 
            // ckOptTestCurrent
            // 
            this.ckOptTestCurrent.AutoSize = true;
            this.ckOptTestCurrent.Checked = true;
            this.ckOptTestCurrent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckOptTestCurrent.Location = new System.Drawing.Point(474, 80);
            this.ckOptTestCurrent.Name = "ckOptTestCurrent";
            this.ckOptTestCurrent.Size = new System.Drawing.Size(93, 18);
            this.ckOptTestCurrent.TabIndex = 10;
            this.ckOptTestCurrent.Text = "4、电流测试";
            this.ckOptTestCurrent.UseVisualStyleBackColor = true;
            // 
            // ckOptCalibPres
            // 
            this.ckOptCalibPres.AutoSize = true;
            this.ckOptCalibPres.Checked = true;
            this.ckOptCalibPres.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckOptCalibPres.Location = new System.Drawing.Point(325, 116);
            this.ckOptCalibPres.Name = "ckOptCalibPres";
            this.ckOptCalibPres.Size = new System.Drawing.Size(93, 18);
            this.ckOptCalibPres.TabIndex = 8;
            this.ckOptCalibPres.Text = "3、压力校准";
            this.ckOptCalibPres.UseVisualStyleBackColor = true;
            // 
            // ckOptCalibCurrent
            // 
            this.ckOptCalibCurrent.AutoSize = true;
            this.ckOptCalibCurrent.Checked = true;
            this.ckOptCalibCurrent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckOptCalibCurrent.Location = new System.Drawing.Point(325, 80);
            this.ckOptCalibCurrent.Name = "ckOptCalibCurrent";
            this.ckOptCalibCurrent.Size = new System.Drawing.Size(93, 18);
            this.ckOptCalibCurrent.TabIndex = 7;
            this.ckOptCalibCurrent.Text = "2、电流校准";
            this.ckOptCalibCurrent.UseVisualStyleBackColor = true;
            // 
            // ckOptWrParams
            // 
            this.ckOptWrParams.AutoSize = true;
            this.ckOptWrParams.Checked = true;
            this.ckOptWrParams.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckOptWrParams.Location = new System.Drawing.Point(193, 80);
            this.ckOptWrParams.Name = "ckOptWrParams";
            this.ckOptWrParams.Size = new System.Drawing.Size(93, 18);
            this.ckOptWrParams.TabIndex = 6;
            this.ckOptWrParams.Text = "1、写入参数";
            this.ckOptWrParams.UseVisualStyleBackColor = true;
            // 
            // calibCfg_current
            // 
            this.calibCfg_current.Caption = "电流配置";
            this.calibCfg_current.Controls.Add(this.testAO5);
            this.calibCfg_current.Controls.Add(this.testAO4);
            this.calibCfg_current.Controls.Add(this.testAO3);
            this.calibCfg_current.Controls.Add(this.testAO2);
            this.calibCfg_current.Controls.Add(this.testAO1);
            this.calibCfg_current.Controls.Add(this.label40);
            this.calibCfg_current.Controls.Add(this.label41);
            this.calibCfg_current.Controls.Add(this.label42);
            this.calibCfg_current.Controls.Add(this.testAoUp);
            this.calibCfg_current.Controls.Add(this.label43);
            this.calibCfg_current.Controls.Add(this.testAoNum);
            this.calibCfg_current.Controls.Add(this.testAoLo);
            this.calibCfg_current.Controls.Add(this.label44);
            this.calibCfg_current.Controls.Add(this.label1);
            this.calibCfg_current.Controls.Add(this.calibAoNum);
            this.calibCfg_current.Controls.Add(this.calibAO3);
            this.calibCfg_current.Controls.Add(this.calibAO2);
            this.calibCfg_current.Controls.Add(this.calibAO1);
            this.calibCfg_current.Controls.Add(this.label26);
            this.calibCfg_current.Controls.Add(this.label27);
            this.calibCfg_current.Name = "calibCfg_current";
            this.calibCfg_current.Size = new System.Drawing.Size(826, 313);
            // 
            // testAO5
            // 
            this.testAO5.Enabled = false;
            this.testAO5.Location = new System.Drawing.Point(556, 217);
            this.testAO5.Name = "testAO5";
            this.testAO5.Size = new System.Drawing.Size(55, 22);
            this.testAO5.TabIndex = 298;
            // 
            // testAO4
            // 
            this.testAO4.Enabled = false;
            this.testAO4.Location = new System.Drawing.Point(491, 217);
            this.testAO4.Name = "testAO4";
            this.testAO4.Size = new System.Drawing.Size(55, 22);
            this.testAO4.TabIndex = 297;
            // 
            // testAO3
            // 
            this.testAO3.Enabled = false;
            this.testAO3.Location = new System.Drawing.Point(426, 217);
            this.testAO3.Name = "testAO3";
            this.testAO3.Size = new System.Drawing.Size(55, 22);
            this.testAO3.TabIndex = 296;
            // 
            // testAO2
            // 
            this.testAO2.Enabled = false;
            this.testAO2.Location = new System.Drawing.Point(361, 217);
            this.testAO2.Name = "testAO2";
            this.testAO2.Size = new System.Drawing.Size(55, 22);
            this.testAO2.TabIndex = 295;
            // 
            // testAO1
            // 
            this.testAO1.Enabled = false;
            this.testAO1.Location = new System.Drawing.Point(296, 217);
            this.testAO1.Name = "testAO1";
            this.testAO1.Size = new System.Drawing.Size(55, 22);
            this.testAO1.TabIndex = 294;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(420, 186);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(25, 14);
            this.label40.TabIndex = 303;
            this.label40.Text = "mA";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(235, 220);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(55, 14);
            this.label41.TabIndex = 302;
            this.label41.Text = "电流值：";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(477, 186);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(43, 14);
            this.label42.TabIndex = 301;
            this.label42.Text = "点数：";
            // 
            // testAoUp
            // 
            this.testAoUp.Location = new System.Drawing.Point(368, 182);
            this.testAoUp.Name = "testAoUp";
            this.testAoUp.Size = new System.Drawing.Size(46, 22);
            this.testAoUp.TabIndex = 292;
            this.testAoUp.Text = "20";
            this.testAoUp.TextChanged += new System.EventHandler(this.testAoUp_TextChanged);
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(346, 186);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(16, 14);
            this.label43.TabIndex = 300;
            this.label43.Text = "~";
            // 
            // testAoNum
            // 
            this.testAoNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.testAoNum.FormattingEnabled = true;
            this.testAoNum.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.testAoNum.Location = new System.Drawing.Point(526, 182);
            this.testAoNum.Name = "testAoNum";
            this.testAoNum.Size = new System.Drawing.Size(53, 22);
            this.testAoNum.TabIndex = 293;
            this.testAoNum.SelectedIndexChanged += new System.EventHandler(this.testAoNum_SelectedIndexChanged);
            // 
            // testAoLo
            // 
            this.testAoLo.Location = new System.Drawing.Point(296, 182);
            this.testAoLo.Name = "testAoLo";
            this.testAoLo.Size = new System.Drawing.Size(46, 22);
            this.testAoLo.TabIndex = 291;
            this.testAoLo.Text = "4";
            this.testAoLo.TextChanged += new System.EventHandler(this.testAoLo_TextChanged);
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(223, 186);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(67, 14);
            this.label44.TabIndex = 299;
            this.label44.Text = "测试范围：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(223, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 14);
            this.label1.TabIndex = 290;
            this.label1.Text = "校准点数：";
            // 
            // calibAoNum
            // 
            this.calibAoNum.BackColor = System.Drawing.SystemColors.Window;
            this.calibAoNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibAoNum.ForeColor = System.Drawing.SystemColors.WindowText;
            this.calibAoNum.FormattingEnabled = true;
            this.calibAoNum.Items.AddRange(new object[] {
            "2",
            "3"});
            this.calibAoNum.Location = new System.Drawing.Point(296, 36);
            this.calibAoNum.Name = "calibAoNum";
            this.calibAoNum.Size = new System.Drawing.Size(53, 22);
            this.calibAoNum.TabIndex = 289;
            this.calibAoNum.SelectedIndexChanged += new System.EventHandler(this.calibAoNum_SelectedIndexChanged);
            // 
            // calibAO3
            // 
            this.calibAO3.Location = new System.Drawing.Point(418, 69);
            this.calibAO3.Name = "calibAO3";
            this.calibAO3.ReadOnly = true;
            this.calibAO3.Size = new System.Drawing.Size(55, 22);
            this.calibAO3.TabIndex = 288;
            this.calibAO3.Text = "20.000";
            // 
            // calibAO2
            // 
            this.calibAO2.Location = new System.Drawing.Point(357, 69);
            this.calibAO2.Name = "calibAO2";
            this.calibAO2.ReadOnly = true;
            this.calibAO2.Size = new System.Drawing.Size(55, 22);
            this.calibAO2.TabIndex = 285;
            this.calibAO2.Text = "12.000";
            // 
            // calibAO1
            // 
            this.calibAO1.Location = new System.Drawing.Point(296, 69);
            this.calibAO1.Name = "calibAO1";
            this.calibAO1.ReadOnly = true;
            this.calibAO1.Size = new System.Drawing.Size(55, 22);
            this.calibAO1.TabIndex = 284;
            this.calibAO1.Text = "4.000";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(479, 73);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(25, 14);
            this.label26.TabIndex = 287;
            this.label26.Text = "mA";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(235, 73);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(55, 14);
            this.label27.TabIndex = 286;
            this.label27.Text = "电流值：";
            // 
            // calibCfg_press1
            // 
            this.calibCfg_press1.Caption = "压力配置1";
            this.calibCfg_press1.Controls.Add(this.testPres1_5);
            this.calibCfg_press1.Controls.Add(this.testPres1_4);
            this.calibCfg_press1.Controls.Add(this.testPres1_3);
            this.calibCfg_press1.Controls.Add(this.testPres1_2);
            this.calibCfg_press1.Controls.Add(this.testPres1_1);
            this.calibCfg_press1.Controls.Add(this.label35);
            this.calibCfg_press1.Controls.Add(this.label36);
            this.calibCfg_press1.Controls.Add(this.label37);
            this.calibCfg_press1.Controls.Add(this.testURV1);
            this.calibCfg_press1.Controls.Add(this.label38);
            this.calibCfg_press1.Controls.Add(this.testPresNum1);
            this.calibCfg_press1.Controls.Add(this.testLRV1);
            this.calibCfg_press1.Controls.Add(this.label39);
            this.calibCfg_press1.Controls.Add(this.label4);
            this.calibCfg_press1.Controls.Add(this.calibURV1);
            this.calibCfg_press1.Controls.Add(this.label8);
            this.calibCfg_press1.Controls.Add(this.calibLRV1);
            this.calibCfg_press1.Controls.Add(this.label9);
            this.calibCfg_press1.Controls.Add(this.label2);
            this.calibCfg_press1.Controls.Add(this.paramUnit4);
            this.calibCfg_press1.Controls.Add(this.paramUnit3);
            this.calibCfg_press1.Controls.Add(this.deviceLRV1);
            this.calibCfg_press1.Controls.Add(this.deviceURV1);
            this.calibCfg_press1.Controls.Add(this.label6);
            this.calibCfg_press1.Controls.Add(this.label5);
            this.calibCfg_press1.Controls.Add(this.calibPres1_4);
            this.calibCfg_press1.Controls.Add(this.calibPres1_3);
            this.calibCfg_press1.Controls.Add(this.calibPres1_2);
            this.calibCfg_press1.Controls.Add(this.calibPres1_1);
            this.calibCfg_press1.Controls.Add(this.label31);
            this.calibCfg_press1.Controls.Add(this.label32);
            this.calibCfg_press1.Controls.Add(this.calibPresNum1);
            this.calibCfg_press1.Name = "calibCfg_press1";
            this.calibCfg_press1.Size = new System.Drawing.Size(826, 313);
            // 
            // testPres1_5
            // 
            this.testPres1_5.Enabled = false;
            this.testPres1_5.Location = new System.Drawing.Point(699, 226);
            this.testPres1_5.Name = "testPres1_5";
            this.testPres1_5.Size = new System.Drawing.Size(55, 22);
            this.testPres1_5.TabIndex = 309;
            // 
            // testPres1_4
            // 
            this.testPres1_4.Enabled = false;
            this.testPres1_4.Location = new System.Drawing.Point(634, 226);
            this.testPres1_4.Name = "testPres1_4";
            this.testPres1_4.Size = new System.Drawing.Size(55, 22);
            this.testPres1_4.TabIndex = 308;
            // 
            // testPres1_3
            // 
            this.testPres1_3.Enabled = false;
            this.testPres1_3.Location = new System.Drawing.Point(569, 226);
            this.testPres1_3.Name = "testPres1_3";
            this.testPres1_3.Size = new System.Drawing.Size(55, 22);
            this.testPres1_3.TabIndex = 307;
            // 
            // testPres1_2
            // 
            this.testPres1_2.Enabled = false;
            this.testPres1_2.Location = new System.Drawing.Point(505, 226);
            this.testPres1_2.Name = "testPres1_2";
            this.testPres1_2.Size = new System.Drawing.Size(55, 22);
            this.testPres1_2.TabIndex = 306;
            // 
            // testPres1_1
            // 
            this.testPres1_1.Enabled = false;
            this.testPres1_1.Location = new System.Drawing.Point(441, 226);
            this.testPres1_1.Name = "testPres1_1";
            this.testPres1_1.Size = new System.Drawing.Size(55, 22);
            this.testPres1_1.TabIndex = 305;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(567, 199);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(26, 14);
            this.label35.TabIndex = 314;
            this.label35.Text = "kPa";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(383, 229);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(55, 14);
            this.label36.TabIndex = 313;
            this.label36.Text = "压力值：";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(607, 199);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(43, 14);
            this.label37.TabIndex = 312;
            this.label37.Text = "点数：";
            // 
            // testURV1
            // 
            this.testURV1.Location = new System.Drawing.Point(515, 195);
            this.testURV1.Name = "testURV1";
            this.testURV1.Size = new System.Drawing.Size(46, 22);
            this.testURV1.TabIndex = 303;
            this.testURV1.Text = "40";
            this.testURV1.TextChanged += new System.EventHandler(this.testURV1_TextChanged);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(493, 199);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(16, 14);
            this.label38.TabIndex = 311;
            this.label38.Text = "~";
            // 
            // testPresNum1
            // 
            this.testPresNum1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.testPresNum1.FormattingEnabled = true;
            this.testPresNum1.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.testPresNum1.Location = new System.Drawing.Point(653, 195);
            this.testPresNum1.Name = "testPresNum1";
            this.testPresNum1.Size = new System.Drawing.Size(53, 22);
            this.testPresNum1.TabIndex = 304;
            this.testPresNum1.SelectedIndexChanged += new System.EventHandler(this.testPresNum1_SelectedIndexChanged);
            // 
            // testLRV1
            // 
            this.testLRV1.Location = new System.Drawing.Point(441, 195);
            this.testLRV1.Name = "testLRV1";
            this.testLRV1.Size = new System.Drawing.Size(46, 22);
            this.testLRV1.TabIndex = 302;
            this.testLRV1.Text = "-40";
            this.testLRV1.TextChanged += new System.EventHandler(this.testLRV1_TextChanged);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(371, 199);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(67, 14);
            this.label39.TabIndex = 310;
            this.label39.Text = "测试范围：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(567, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 14);
            this.label4.TabIndex = 301;
            this.label4.Text = "kPa";
            // 
            // calibURV1
            // 
            this.calibURV1.Location = new System.Drawing.Point(515, 39);
            this.calibURV1.Name = "calibURV1";
            this.calibURV1.Size = new System.Drawing.Size(46, 22);
            this.calibURV1.TabIndex = 298;
            this.calibURV1.Text = "40";
            this.calibURV1.TextChanged += new System.EventHandler(this.calibURV1_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(493, 43);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(16, 14);
            this.label8.TabIndex = 300;
            this.label8.Text = "~";
            // 
            // calibLRV1
            // 
            this.calibLRV1.Location = new System.Drawing.Point(441, 39);
            this.calibLRV1.Name = "calibLRV1";
            this.calibLRV1.Size = new System.Drawing.Size(46, 22);
            this.calibLRV1.TabIndex = 297;
            this.calibLRV1.Text = "-40";
            this.calibLRV1.TextChanged += new System.EventHandler(this.calibLRV1_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(371, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(67, 14);
            this.label9.TabIndex = 299;
            this.label9.Text = "校准范围：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(439, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 14);
            this.label2.TabIndex = 287;
            this.label2.Text = "校准压力必须从小到大";
            // 
            // paramUnit4
            // 
            this.paramUnit4.AutoSize = true;
            this.paramUnit4.Location = new System.Drawing.Point(217, 75);
            this.paramUnit4.Name = "paramUnit4";
            this.paramUnit4.Size = new System.Drawing.Size(91, 14);
            this.paramUnit4.TabIndex = 286;
            this.paramUnit4.Text = "kPa（=20mA）";
            // 
            // paramUnit3
            // 
            this.paramUnit3.AutoSize = true;
            this.paramUnit3.Location = new System.Drawing.Point(217, 42);
            this.paramUnit3.Name = "paramUnit3";
            this.paramUnit3.Size = new System.Drawing.Size(84, 14);
            this.paramUnit3.TabIndex = 285;
            this.paramUnit3.Text = "kPa（=4mA）";
            // 
            // deviceLRV1
            // 
            this.deviceLRV1.Location = new System.Drawing.Point(146, 38);
            this.deviceLRV1.Name = "deviceLRV1";
            this.deviceLRV1.Size = new System.Drawing.Size(65, 22);
            this.deviceLRV1.TabIndex = 284;
            this.deviceLRV1.Text = "-40";
            // 
            // deviceURV1
            // 
            this.deviceURV1.Location = new System.Drawing.Point(146, 71);
            this.deviceURV1.Name = "deviceURV1";
            this.deviceURV1.Size = new System.Drawing.Size(65, 22);
            this.deviceURV1.TabIndex = 283;
            this.deviceURV1.Text = "40";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(61, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 14);
            this.label6.TabIndex = 282;
            this.label6.Text = "变送器下限：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(61, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 14);
            this.label5.TabIndex = 281;
            this.label5.Text = "变送器上限：";
            // 
            // calibPres1_4
            // 
            this.calibPres1_4.Enabled = false;
            this.calibPres1_4.Location = new System.Drawing.Point(651, 72);
            this.calibPres1_4.Name = "calibPres1_4";
            this.calibPres1_4.Size = new System.Drawing.Size(55, 22);
            this.calibPres1_4.TabIndex = 278;
            // 
            // calibPres1_3
            // 
            this.calibPres1_3.Enabled = false;
            this.calibPres1_3.Location = new System.Drawing.Point(581, 72);
            this.calibPres1_3.Name = "calibPres1_3";
            this.calibPres1_3.Size = new System.Drawing.Size(55, 22);
            this.calibPres1_3.TabIndex = 277;
            // 
            // calibPres1_2
            // 
            this.calibPres1_2.Enabled = false;
            this.calibPres1_2.Location = new System.Drawing.Point(511, 72);
            this.calibPres1_2.Name = "calibPres1_2";
            this.calibPres1_2.Size = new System.Drawing.Size(55, 22);
            this.calibPres1_2.TabIndex = 276;
            // 
            // calibPres1_1
            // 
            this.calibPres1_1.Enabled = false;
            this.calibPres1_1.Location = new System.Drawing.Point(441, 72);
            this.calibPres1_1.Name = "calibPres1_1";
            this.calibPres1_1.Size = new System.Drawing.Size(55, 22);
            this.calibPres1_1.TabIndex = 275;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(383, 75);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(55, 14);
            this.label31.TabIndex = 280;
            this.label31.Text = "压力值：";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(607, 43);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(43, 14);
            this.label32.TabIndex = 279;
            this.label32.Text = "点数：";
            // 
            // calibPresNum1
            // 
            this.calibPresNum1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibPresNum1.FormattingEnabled = true;
            this.calibPresNum1.Items.AddRange(new object[] {
            "2",
            "3",
            "4"});
            this.calibPresNum1.Location = new System.Drawing.Point(653, 39);
            this.calibPresNum1.Name = "calibPresNum1";
            this.calibPresNum1.Size = new System.Drawing.Size(53, 22);
            this.calibPresNum1.TabIndex = 274;
            this.calibPresNum1.SelectedIndexChanged += new System.EventHandler(this.calibPresNum1_SelectedIndexChanged);
            // 
            // calibCfg_press2
            // 
            this.calibCfg_press2.Caption = "压力配置2";
            this.calibCfg_press2.Controls.Add(this.testPres2_5);
            this.calibCfg_press2.Controls.Add(this.testPres2_4);
            this.calibCfg_press2.Controls.Add(this.testPres2_3);
            this.calibCfg_press2.Controls.Add(this.testPres2_2);
            this.calibCfg_press2.Controls.Add(this.testPres2_1);
            this.calibCfg_press2.Controls.Add(this.label12);
            this.calibCfg_press2.Controls.Add(this.label13);
            this.calibCfg_press2.Controls.Add(this.label14);
            this.calibCfg_press2.Controls.Add(this.testURV2);
            this.calibCfg_press2.Controls.Add(this.label16);
            this.calibCfg_press2.Controls.Add(this.testPresNum2);
            this.calibCfg_press2.Controls.Add(this.testLRV2);
            this.calibCfg_press2.Controls.Add(this.label18);
            this.calibCfg_press2.Controls.Add(this.label20);
            this.calibCfg_press2.Controls.Add(this.calibURV2);
            this.calibCfg_press2.Controls.Add(this.label23);
            this.calibCfg_press2.Controls.Add(this.calibLRV2);
            this.calibCfg_press2.Controls.Add(this.label24);
            this.calibCfg_press2.Controls.Add(this.label25);
            this.calibCfg_press2.Controls.Add(this.label28);
            this.calibCfg_press2.Controls.Add(this.label29);
            this.calibCfg_press2.Controls.Add(this.deviceLRV2);
            this.calibCfg_press2.Controls.Add(this.deviceURV2);
            this.calibCfg_press2.Controls.Add(this.label30);
            this.calibCfg_press2.Controls.Add(this.label33);
            this.calibCfg_press2.Controls.Add(this.calibPres2_4);
            this.calibCfg_press2.Controls.Add(this.calibPres2_3);
            this.calibCfg_press2.Controls.Add(this.calibPres2_2);
            this.calibCfg_press2.Controls.Add(this.calibPres2_1);
            this.calibCfg_press2.Controls.Add(this.label34);
            this.calibCfg_press2.Controls.Add(this.label49);
            this.calibCfg_press2.Controls.Add(this.calibPresNum2);
            this.calibCfg_press2.Name = "calibCfg_press2";
            this.calibCfg_press2.Size = new System.Drawing.Size(826, 313);
            // 
            // testPres2_5
            // 
            this.testPres2_5.Enabled = false;
            this.testPres2_5.Location = new System.Drawing.Point(700, 227);
            this.testPres2_5.Name = "testPres2_5";
            this.testPres2_5.Size = new System.Drawing.Size(55, 22);
            this.testPres2_5.TabIndex = 341;
            // 
            // testPres2_4
            // 
            this.testPres2_4.Enabled = false;
            this.testPres2_4.Location = new System.Drawing.Point(635, 227);
            this.testPres2_4.Name = "testPres2_4";
            this.testPres2_4.Size = new System.Drawing.Size(55, 22);
            this.testPres2_4.TabIndex = 340;
            // 
            // testPres2_3
            // 
            this.testPres2_3.Enabled = false;
            this.testPres2_3.Location = new System.Drawing.Point(570, 227);
            this.testPres2_3.Name = "testPres2_3";
            this.testPres2_3.Size = new System.Drawing.Size(55, 22);
            this.testPres2_3.TabIndex = 339;
            // 
            // testPres2_2
            // 
            this.testPres2_2.Enabled = false;
            this.testPres2_2.Location = new System.Drawing.Point(506, 227);
            this.testPres2_2.Name = "testPres2_2";
            this.testPres2_2.Size = new System.Drawing.Size(55, 22);
            this.testPres2_2.TabIndex = 338;
            // 
            // testPres2_1
            // 
            this.testPres2_1.Enabled = false;
            this.testPres2_1.Location = new System.Drawing.Point(442, 227);
            this.testPres2_1.Name = "testPres2_1";
            this.testPres2_1.Size = new System.Drawing.Size(55, 22);
            this.testPres2_1.TabIndex = 337;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(568, 200);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(26, 14);
            this.label12.TabIndex = 346;
            this.label12.Text = "kPa";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(384, 230);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(55, 14);
            this.label13.TabIndex = 345;
            this.label13.Text = "压力值：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(608, 200);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(43, 14);
            this.label14.TabIndex = 344;
            this.label14.Text = "点数：";
            // 
            // testURV2
            // 
            this.testURV2.Location = new System.Drawing.Point(516, 196);
            this.testURV2.Name = "testURV2";
            this.testURV2.Size = new System.Drawing.Size(46, 22);
            this.testURV2.TabIndex = 335;
            this.testURV2.Text = "40";
            this.testURV2.TextChanged += new System.EventHandler(this.testURV2_TextChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(494, 200);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 14);
            this.label16.TabIndex = 343;
            this.label16.Text = "~";
            // 
            // testPresNum2
            // 
            this.testPresNum2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.testPresNum2.FormattingEnabled = true;
            this.testPresNum2.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.testPresNum2.Location = new System.Drawing.Point(654, 196);
            this.testPresNum2.Name = "testPresNum2";
            this.testPresNum2.Size = new System.Drawing.Size(53, 22);
            this.testPresNum2.TabIndex = 336;
            this.testPresNum2.SelectedIndexChanged += new System.EventHandler(this.testPresNum2_SelectedIndexChanged);
            // 
            // testLRV2
            // 
            this.testLRV2.Location = new System.Drawing.Point(442, 196);
            this.testLRV2.Name = "testLRV2";
            this.testLRV2.Size = new System.Drawing.Size(46, 22);
            this.testLRV2.TabIndex = 334;
            this.testLRV2.Text = "-40";
            this.testLRV2.TextChanged += new System.EventHandler(this.testLRV2_TextChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(372, 200);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(67, 14);
            this.label18.TabIndex = 342;
            this.label18.Text = "测试范围：";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(568, 44);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(26, 14);
            this.label20.TabIndex = 333;
            this.label20.Text = "kPa";
            // 
            // calibURV2
            // 
            this.calibURV2.Location = new System.Drawing.Point(516, 40);
            this.calibURV2.Name = "calibURV2";
            this.calibURV2.Size = new System.Drawing.Size(46, 22);
            this.calibURV2.TabIndex = 330;
            this.calibURV2.Text = "40";
            this.calibURV2.TextChanged += new System.EventHandler(this.calibURV2_TextChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(494, 44);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(16, 14);
            this.label23.TabIndex = 332;
            this.label23.Text = "~";
            // 
            // calibLRV2
            // 
            this.calibLRV2.Location = new System.Drawing.Point(442, 40);
            this.calibLRV2.Name = "calibLRV2";
            this.calibLRV2.Size = new System.Drawing.Size(46, 22);
            this.calibLRV2.TabIndex = 329;
            this.calibLRV2.Text = "-40";
            this.calibLRV2.TextChanged += new System.EventHandler(this.calibLRV2_TextChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(372, 44);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(67, 14);
            this.label24.TabIndex = 331;
            this.label24.Text = "校准范围：";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Red;
            this.label25.Location = new System.Drawing.Point(440, 108);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(127, 14);
            this.label25.TabIndex = 328;
            this.label25.Text = "校准压力必须从小到大";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(218, 76);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(91, 14);
            this.label28.TabIndex = 327;
            this.label28.Text = "kPa（=20mA）";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(218, 43);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(84, 14);
            this.label29.TabIndex = 326;
            this.label29.Text = "kPa（=4mA）";
            // 
            // deviceLRV2
            // 
            this.deviceLRV2.Location = new System.Drawing.Point(147, 39);
            this.deviceLRV2.Name = "deviceLRV2";
            this.deviceLRV2.Size = new System.Drawing.Size(65, 22);
            this.deviceLRV2.TabIndex = 325;
            this.deviceLRV2.Text = "-40";
            // 
            // deviceURV2
            // 
            this.deviceURV2.Location = new System.Drawing.Point(147, 72);
            this.deviceURV2.Name = "deviceURV2";
            this.deviceURV2.Size = new System.Drawing.Size(65, 22);
            this.deviceURV2.TabIndex = 324;
            this.deviceURV2.Text = "40";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(62, 43);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(79, 14);
            this.label30.TabIndex = 323;
            this.label30.Text = "变送器下限：";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(62, 76);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(79, 14);
            this.label33.TabIndex = 322;
            this.label33.Text = "变送器上限：";
            // 
            // calibPres2_4
            // 
            this.calibPres2_4.Enabled = false;
            this.calibPres2_4.Location = new System.Drawing.Point(652, 73);
            this.calibPres2_4.Name = "calibPres2_4";
            this.calibPres2_4.Size = new System.Drawing.Size(55, 22);
            this.calibPres2_4.TabIndex = 319;
            // 
            // calibPres2_3
            // 
            this.calibPres2_3.Enabled = false;
            this.calibPres2_3.Location = new System.Drawing.Point(582, 73);
            this.calibPres2_3.Name = "calibPres2_3";
            this.calibPres2_3.Size = new System.Drawing.Size(55, 22);
            this.calibPres2_3.TabIndex = 318;
            // 
            // calibPres2_2
            // 
            this.calibPres2_2.Enabled = false;
            this.calibPres2_2.Location = new System.Drawing.Point(512, 73);
            this.calibPres2_2.Name = "calibPres2_2";
            this.calibPres2_2.Size = new System.Drawing.Size(55, 22);
            this.calibPres2_2.TabIndex = 317;
            // 
            // calibPres2_1
            // 
            this.calibPres2_1.Enabled = false;
            this.calibPres2_1.Location = new System.Drawing.Point(442, 73);
            this.calibPres2_1.Name = "calibPres2_1";
            this.calibPres2_1.Size = new System.Drawing.Size(55, 22);
            this.calibPres2_1.TabIndex = 316;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(384, 76);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(55, 14);
            this.label34.TabIndex = 321;
            this.label34.Text = "压力值：";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(608, 44);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(43, 14);
            this.label49.TabIndex = 320;
            this.label49.Text = "点数：";
            // 
            // calibPresNum2
            // 
            this.calibPresNum2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibPresNum2.FormattingEnabled = true;
            this.calibPresNum2.Items.AddRange(new object[] {
            "2",
            "3",
            "4"});
            this.calibPresNum2.Location = new System.Drawing.Point(654, 40);
            this.calibPresNum2.Name = "calibPresNum2";
            this.calibPresNum2.Size = new System.Drawing.Size(53, 22);
            this.calibPresNum2.TabIndex = 315;
            this.calibPresNum2.SelectedIndexChanged += new System.EventHandler(this.calibPresNum2_SelectedIndexChanged);
            // 
            // calibCfg_press3
            // 
            this.calibCfg_press3.Caption = "压力配置3";
            this.calibCfg_press3.Controls.Add(this.testPres3_5);
            this.calibCfg_press3.Controls.Add(this.testPres3_4);
            this.calibCfg_press3.Controls.Add(this.testPres3_3);
            this.calibCfg_press3.Controls.Add(this.testPres3_2);
            this.calibCfg_press3.Controls.Add(this.testPres3_1);
            this.calibCfg_press3.Controls.Add(this.label51);
            this.calibCfg_press3.Controls.Add(this.label52);
            this.calibCfg_press3.Controls.Add(this.label53);
            this.calibCfg_press3.Controls.Add(this.testURV3);
            this.calibCfg_press3.Controls.Add(this.label54);
            this.calibCfg_press3.Controls.Add(this.testPresNum3);
            this.calibCfg_press3.Controls.Add(this.testLRV3);
            this.calibCfg_press3.Controls.Add(this.label55);
            this.calibCfg_press3.Controls.Add(this.label56);
            this.calibCfg_press3.Controls.Add(this.calibURV3);
            this.calibCfg_press3.Controls.Add(this.label57);
            this.calibCfg_press3.Controls.Add(this.calibLRV3);
            this.calibCfg_press3.Controls.Add(this.label58);
            this.calibCfg_press3.Controls.Add(this.label59);
            this.calibCfg_press3.Controls.Add(this.label60);
            this.calibCfg_press3.Controls.Add(this.label61);
            this.calibCfg_press3.Controls.Add(this.deviceLRV3);
            this.calibCfg_press3.Controls.Add(this.deviceURV3);
            this.calibCfg_press3.Controls.Add(this.label62);
            this.calibCfg_press3.Controls.Add(this.label63);
            this.calibCfg_press3.Controls.Add(this.calibPres3_4);
            this.calibCfg_press3.Controls.Add(this.calibPres3_3);
            this.calibCfg_press3.Controls.Add(this.calibPres3_2);
            this.calibCfg_press3.Controls.Add(this.calibPres3_1);
            this.calibCfg_press3.Controls.Add(this.label64);
            this.calibCfg_press3.Controls.Add(this.label65);
            this.calibCfg_press3.Controls.Add(this.calibPresNum3);
            this.calibCfg_press3.Name = "calibCfg_press3";
            this.calibCfg_press3.Size = new System.Drawing.Size(826, 313);
            // 
            // testPres3_5
            // 
            this.testPres3_5.Enabled = false;
            this.testPres3_5.Location = new System.Drawing.Point(699, 229);
            this.testPres3_5.Name = "testPres3_5";
            this.testPres3_5.Size = new System.Drawing.Size(55, 22);
            this.testPres3_5.TabIndex = 341;
            // 
            // testPres3_4
            // 
            this.testPres3_4.Enabled = false;
            this.testPres3_4.Location = new System.Drawing.Point(634, 229);
            this.testPres3_4.Name = "testPres3_4";
            this.testPres3_4.Size = new System.Drawing.Size(55, 22);
            this.testPres3_4.TabIndex = 340;
            // 
            // testPres3_3
            // 
            this.testPres3_3.Enabled = false;
            this.testPres3_3.Location = new System.Drawing.Point(569, 229);
            this.testPres3_3.Name = "testPres3_3";
            this.testPres3_3.Size = new System.Drawing.Size(55, 22);
            this.testPres3_3.TabIndex = 339;
            // 
            // testPres3_2
            // 
            this.testPres3_2.Enabled = false;
            this.testPres3_2.Location = new System.Drawing.Point(505, 229);
            this.testPres3_2.Name = "testPres3_2";
            this.testPres3_2.Size = new System.Drawing.Size(55, 22);
            this.testPres3_2.TabIndex = 338;
            // 
            // testPres3_1
            // 
            this.testPres3_1.Enabled = false;
            this.testPres3_1.Location = new System.Drawing.Point(441, 229);
            this.testPres3_1.Name = "testPres3_1";
            this.testPres3_1.Size = new System.Drawing.Size(55, 22);
            this.testPres3_1.TabIndex = 337;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(567, 202);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(26, 14);
            this.label51.TabIndex = 346;
            this.label51.Text = "kPa";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(383, 232);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(55, 14);
            this.label52.TabIndex = 345;
            this.label52.Text = "压力值：";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(607, 202);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(43, 14);
            this.label53.TabIndex = 344;
            this.label53.Text = "点数：";
            // 
            // testURV3
            // 
            this.testURV3.Location = new System.Drawing.Point(515, 198);
            this.testURV3.Name = "testURV3";
            this.testURV3.Size = new System.Drawing.Size(46, 22);
            this.testURV3.TabIndex = 335;
            this.testURV3.Text = "40";
            this.testURV3.TextChanged += new System.EventHandler(this.testURV3_TextChanged);
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(493, 202);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(16, 14);
            this.label54.TabIndex = 343;
            this.label54.Text = "~";
            // 
            // testPresNum3
            // 
            this.testPresNum3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.testPresNum3.FormattingEnabled = true;
            this.testPresNum3.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.testPresNum3.Location = new System.Drawing.Point(653, 198);
            this.testPresNum3.Name = "testPresNum3";
            this.testPresNum3.Size = new System.Drawing.Size(53, 22);
            this.testPresNum3.TabIndex = 336;
            this.testPresNum3.SelectedIndexChanged += new System.EventHandler(this.testPresNum3_SelectedIndexChanged);
            // 
            // testLRV3
            // 
            this.testLRV3.Location = new System.Drawing.Point(441, 198);
            this.testLRV3.Name = "testLRV3";
            this.testLRV3.Size = new System.Drawing.Size(46, 22);
            this.testLRV3.TabIndex = 334;
            this.testLRV3.Text = "-40";
            this.testLRV3.TextChanged += new System.EventHandler(this.testLRV3_TextChanged);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(371, 202);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(67, 14);
            this.label55.TabIndex = 342;
            this.label55.Text = "测试范围：";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(567, 46);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(26, 14);
            this.label56.TabIndex = 333;
            this.label56.Text = "kPa";
            // 
            // calibURV3
            // 
            this.calibURV3.Location = new System.Drawing.Point(515, 42);
            this.calibURV3.Name = "calibURV3";
            this.calibURV3.Size = new System.Drawing.Size(46, 22);
            this.calibURV3.TabIndex = 330;
            this.calibURV3.Text = "40";
            this.calibURV3.TextChanged += new System.EventHandler(this.calibURV3_TextChanged);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(493, 46);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(16, 14);
            this.label57.TabIndex = 332;
            this.label57.Text = "~";
            // 
            // calibLRV3
            // 
            this.calibLRV3.Location = new System.Drawing.Point(441, 42);
            this.calibLRV3.Name = "calibLRV3";
            this.calibLRV3.Size = new System.Drawing.Size(46, 22);
            this.calibLRV3.TabIndex = 329;
            this.calibLRV3.Text = "-40";
            this.calibLRV3.TextChanged += new System.EventHandler(this.calibLRV3_TextChanged);
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(371, 46);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(67, 14);
            this.label58.TabIndex = 331;
            this.label58.Text = "校准范围：";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.ForeColor = System.Drawing.Color.Red;
            this.label59.Location = new System.Drawing.Point(439, 110);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(127, 14);
            this.label59.TabIndex = 328;
            this.label59.Text = "校准压力必须从小到大";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(217, 78);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(91, 14);
            this.label60.TabIndex = 327;
            this.label60.Text = "kPa（=20mA）";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(217, 45);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(84, 14);
            this.label61.TabIndex = 326;
            this.label61.Text = "kPa（=4mA）";
            // 
            // deviceLRV3
            // 
            this.deviceLRV3.Location = new System.Drawing.Point(146, 41);
            this.deviceLRV3.Name = "deviceLRV3";
            this.deviceLRV3.Size = new System.Drawing.Size(65, 22);
            this.deviceLRV3.TabIndex = 325;
            this.deviceLRV3.Text = "-40";
            // 
            // deviceURV3
            // 
            this.deviceURV3.Location = new System.Drawing.Point(146, 74);
            this.deviceURV3.Name = "deviceURV3";
            this.deviceURV3.Size = new System.Drawing.Size(65, 22);
            this.deviceURV3.TabIndex = 324;
            this.deviceURV3.Text = "40";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(61, 45);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(79, 14);
            this.label62.TabIndex = 323;
            this.label62.Text = "变送器下限：";
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(61, 78);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(79, 14);
            this.label63.TabIndex = 322;
            this.label63.Text = "变送器上限：";
            // 
            // calibPres3_4
            // 
            this.calibPres3_4.Enabled = false;
            this.calibPres3_4.Location = new System.Drawing.Point(651, 75);
            this.calibPres3_4.Name = "calibPres3_4";
            this.calibPres3_4.Size = new System.Drawing.Size(55, 22);
            this.calibPres3_4.TabIndex = 319;
            // 
            // calibPres3_3
            // 
            this.calibPres3_3.Enabled = false;
            this.calibPres3_3.Location = new System.Drawing.Point(581, 75);
            this.calibPres3_3.Name = "calibPres3_3";
            this.calibPres3_3.Size = new System.Drawing.Size(55, 22);
            this.calibPres3_3.TabIndex = 318;
            // 
            // calibPres3_2
            // 
            this.calibPres3_2.Enabled = false;
            this.calibPres3_2.Location = new System.Drawing.Point(511, 75);
            this.calibPres3_2.Name = "calibPres3_2";
            this.calibPres3_2.Size = new System.Drawing.Size(55, 22);
            this.calibPres3_2.TabIndex = 317;
            // 
            // calibPres3_1
            // 
            this.calibPres3_1.Enabled = false;
            this.calibPres3_1.Location = new System.Drawing.Point(441, 75);
            this.calibPres3_1.Name = "calibPres3_1";
            this.calibPres3_1.Size = new System.Drawing.Size(55, 22);
            this.calibPres3_1.TabIndex = 316;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(383, 78);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(55, 14);
            this.label64.TabIndex = 321;
            this.label64.Text = "压力值：";
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(607, 46);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(43, 14);
            this.label65.TabIndex = 320;
            this.label65.Text = "点数：";
            // 
            // calibPresNum3
            // 
            this.calibPresNum3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibPresNum3.FormattingEnabled = true;
            this.calibPresNum3.Items.AddRange(new object[] {
            "2",
            "3",
            "4"});
            this.calibPresNum3.Location = new System.Drawing.Point(653, 42);
            this.calibPresNum3.Name = "calibPresNum3";
            this.calibPresNum3.Size = new System.Drawing.Size(53, 22);
            this.calibPresNum3.TabIndex = 315;
            this.calibPresNum3.SelectedIndexChanged += new System.EventHandler(this.calibPresNum3_SelectedIndexChanged);
            // 
            // calibCfg_press4
            // 
            this.calibCfg_press4.Caption = "压力配置4";
            this.calibCfg_press4.Controls.Add(this.testPres4_5);
            this.calibCfg_press4.Controls.Add(this.testPres4_4);
            this.calibCfg_press4.Controls.Add(this.testPres4_3);
            this.calibCfg_press4.Controls.Add(this.testPres4_2);
            this.calibCfg_press4.Controls.Add(this.testPres4_1);
            this.calibCfg_press4.Controls.Add(this.label66);
            this.calibCfg_press4.Controls.Add(this.label67);
            this.calibCfg_press4.Controls.Add(this.label68);
            this.calibCfg_press4.Controls.Add(this.testURV4);
            this.calibCfg_press4.Controls.Add(this.label69);
            this.calibCfg_press4.Controls.Add(this.testPresNum4);
            this.calibCfg_press4.Controls.Add(this.testLRV4);
            this.calibCfg_press4.Controls.Add(this.label70);
            this.calibCfg_press4.Controls.Add(this.label71);
            this.calibCfg_press4.Controls.Add(this.calibURV4);
            this.calibCfg_press4.Controls.Add(this.label72);
            this.calibCfg_press4.Controls.Add(this.calibLRV4);
            this.calibCfg_press4.Controls.Add(this.label73);
            this.calibCfg_press4.Controls.Add(this.label74);
            this.calibCfg_press4.Controls.Add(this.label75);
            this.calibCfg_press4.Controls.Add(this.label76);
            this.calibCfg_press4.Controls.Add(this.deviceLRV4);
            this.calibCfg_press4.Controls.Add(this.deviceURV4);
            this.calibCfg_press4.Controls.Add(this.label77);
            this.calibCfg_press4.Controls.Add(this.label78);
            this.calibCfg_press4.Controls.Add(this.calibPres4_4);
            this.calibCfg_press4.Controls.Add(this.calibPres4_3);
            this.calibCfg_press4.Controls.Add(this.calibPres4_2);
            this.calibCfg_press4.Controls.Add(this.calibPres4_1);
            this.calibCfg_press4.Controls.Add(this.label79);
            this.calibCfg_press4.Controls.Add(this.label80);
            this.calibCfg_press4.Controls.Add(this.calibPresNum4);
            this.calibCfg_press4.Name = "calibCfg_press4";
            this.calibCfg_press4.Size = new System.Drawing.Size(826, 313);
            // 
            // testPres4_5
            // 
            this.testPres4_5.Enabled = false;
            this.testPres4_5.Location = new System.Drawing.Point(702, 227);
            this.testPres4_5.Name = "testPres4_5";
            this.testPres4_5.Size = new System.Drawing.Size(55, 22);
            this.testPres4_5.TabIndex = 341;
            // 
            // testPres4_4
            // 
            this.testPres4_4.Enabled = false;
            this.testPres4_4.Location = new System.Drawing.Point(637, 227);
            this.testPres4_4.Name = "testPres4_4";
            this.testPres4_4.Size = new System.Drawing.Size(55, 22);
            this.testPres4_4.TabIndex = 340;
            // 
            // testPres4_3
            // 
            this.testPres4_3.Enabled = false;
            this.testPres4_3.Location = new System.Drawing.Point(572, 227);
            this.testPres4_3.Name = "testPres4_3";
            this.testPres4_3.Size = new System.Drawing.Size(55, 22);
            this.testPres4_3.TabIndex = 339;
            // 
            // testPres4_2
            // 
            this.testPres4_2.Enabled = false;
            this.testPres4_2.Location = new System.Drawing.Point(508, 227);
            this.testPres4_2.Name = "testPres4_2";
            this.testPres4_2.Size = new System.Drawing.Size(55, 22);
            this.testPres4_2.TabIndex = 338;
            // 
            // testPres4_1
            // 
            this.testPres4_1.Enabled = false;
            this.testPres4_1.Location = new System.Drawing.Point(444, 227);
            this.testPres4_1.Name = "testPres4_1";
            this.testPres4_1.Size = new System.Drawing.Size(55, 22);
            this.testPres4_1.TabIndex = 337;
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(570, 200);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(26, 14);
            this.label66.TabIndex = 346;
            this.label66.Text = "kPa";
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(386, 230);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(55, 14);
            this.label67.TabIndex = 345;
            this.label67.Text = "压力值：";
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(610, 200);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(43, 14);
            this.label68.TabIndex = 344;
            this.label68.Text = "点数：";
            // 
            // testURV4
            // 
            this.testURV4.Location = new System.Drawing.Point(518, 196);
            this.testURV4.Name = "testURV4";
            this.testURV4.Size = new System.Drawing.Size(46, 22);
            this.testURV4.TabIndex = 335;
            this.testURV4.Text = "40";
            this.testURV4.TextChanged += new System.EventHandler(this.testURV4_TextChanged);
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(496, 200);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(16, 14);
            this.label69.TabIndex = 343;
            this.label69.Text = "~";
            // 
            // testPresNum4
            // 
            this.testPresNum4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.testPresNum4.FormattingEnabled = true;
            this.testPresNum4.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.testPresNum4.Location = new System.Drawing.Point(656, 196);
            this.testPresNum4.Name = "testPresNum4";
            this.testPresNum4.Size = new System.Drawing.Size(53, 22);
            this.testPresNum4.TabIndex = 336;
            this.testPresNum4.SelectedIndexChanged += new System.EventHandler(this.testPresNum4_SelectedIndexChanged);
            // 
            // testLRV4
            // 
            this.testLRV4.Location = new System.Drawing.Point(444, 196);
            this.testLRV4.Name = "testLRV4";
            this.testLRV4.Size = new System.Drawing.Size(46, 22);
            this.testLRV4.TabIndex = 334;
            this.testLRV4.Text = "-40";
            this.testLRV4.TextChanged += new System.EventHandler(this.testLRV4_TextChanged);
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(374, 200);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(67, 14);
            this.label70.TabIndex = 342;
            this.label70.Text = "测试范围：";
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(570, 44);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(26, 14);
            this.label71.TabIndex = 333;
            this.label71.Text = "kPa";
            // 
            // calibURV4
            // 
            this.calibURV4.Location = new System.Drawing.Point(518, 40);
            this.calibURV4.Name = "calibURV4";
            this.calibURV4.Size = new System.Drawing.Size(46, 22);
            this.calibURV4.TabIndex = 330;
            this.calibURV4.Text = "40";
            this.calibURV4.TextChanged += new System.EventHandler(this.calibURV4_TextChanged);
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(496, 44);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(16, 14);
            this.label72.TabIndex = 332;
            this.label72.Text = "~";
            // 
            // calibLRV4
            // 
            this.calibLRV4.Location = new System.Drawing.Point(444, 40);
            this.calibLRV4.Name = "calibLRV4";
            this.calibLRV4.Size = new System.Drawing.Size(46, 22);
            this.calibLRV4.TabIndex = 329;
            this.calibLRV4.Text = "-40";
            this.calibLRV4.TextChanged += new System.EventHandler(this.calibLRV4_TextChanged);
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(374, 44);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(67, 14);
            this.label73.TabIndex = 331;
            this.label73.Text = "校准范围：";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.ForeColor = System.Drawing.Color.Red;
            this.label74.Location = new System.Drawing.Point(442, 108);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(127, 14);
            this.label74.TabIndex = 328;
            this.label74.Text = "校准压力必须从小到大";
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(220, 76);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(91, 14);
            this.label75.TabIndex = 327;
            this.label75.Text = "kPa（=20mA）";
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(220, 43);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(84, 14);
            this.label76.TabIndex = 326;
            this.label76.Text = "kPa（=4mA）";
            // 
            // deviceLRV4
            // 
            this.deviceLRV4.Location = new System.Drawing.Point(149, 39);
            this.deviceLRV4.Name = "deviceLRV4";
            this.deviceLRV4.Size = new System.Drawing.Size(65, 22);
            this.deviceLRV4.TabIndex = 325;
            this.deviceLRV4.Text = "-40";
            // 
            // deviceURV4
            // 
            this.deviceURV4.Location = new System.Drawing.Point(149, 72);
            this.deviceURV4.Name = "deviceURV4";
            this.deviceURV4.Size = new System.Drawing.Size(65, 22);
            this.deviceURV4.TabIndex = 324;
            this.deviceURV4.Text = "40";
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(64, 43);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(79, 14);
            this.label77.TabIndex = 323;
            this.label77.Text = "变送器下限：";
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(64, 76);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(79, 14);
            this.label78.TabIndex = 322;
            this.label78.Text = "变送器上限：";
            // 
            // calibPres4_4
            // 
            this.calibPres4_4.Enabled = false;
            this.calibPres4_4.Location = new System.Drawing.Point(654, 73);
            this.calibPres4_4.Name = "calibPres4_4";
            this.calibPres4_4.Size = new System.Drawing.Size(55, 22);
            this.calibPres4_4.TabIndex = 319;
            // 
            // calibPres4_3
            // 
            this.calibPres4_3.Enabled = false;
            this.calibPres4_3.Location = new System.Drawing.Point(584, 73);
            this.calibPres4_3.Name = "calibPres4_3";
            this.calibPres4_3.Size = new System.Drawing.Size(55, 22);
            this.calibPres4_3.TabIndex = 318;
            // 
            // calibPres4_2
            // 
            this.calibPres4_2.Enabled = false;
            this.calibPres4_2.Location = new System.Drawing.Point(514, 73);
            this.calibPres4_2.Name = "calibPres4_2";
            this.calibPres4_2.Size = new System.Drawing.Size(55, 22);
            this.calibPres4_2.TabIndex = 317;
            // 
            // calibPres4_1
            // 
            this.calibPres4_1.Enabled = false;
            this.calibPres4_1.Location = new System.Drawing.Point(444, 73);
            this.calibPres4_1.Name = "calibPres4_1";
            this.calibPres4_1.Size = new System.Drawing.Size(55, 22);
            this.calibPres4_1.TabIndex = 316;
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(386, 76);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(55, 14);
            this.label79.TabIndex = 321;
            this.label79.Text = "压力值：";
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(610, 44);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(43, 14);
            this.label80.TabIndex = 320;
            this.label80.Text = "点数：";
            // 
            // calibPresNum4
            // 
            this.calibPresNum4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibPresNum4.FormattingEnabled = true;
            this.calibPresNum4.Items.AddRange(new object[] {
            "2",
            "3",
            "4"});
            this.calibPresNum4.Location = new System.Drawing.Point(656, 40);
            this.calibPresNum4.Name = "calibPresNum4";
            this.calibPresNum4.Size = new System.Drawing.Size(53, 22);
            this.calibPresNum4.TabIndex = 315;
            this.calibPresNum4.SelectedIndexChanged += new System.EventHandler(this.calibPresNum4_SelectedIndexChanged);
            // 
            // calibCfg_press5
            // 
            this.calibCfg_press5.Caption = "压力配置5";
            this.calibCfg_press5.Controls.Add(this.testPres5_5);
            this.calibCfg_press5.Controls.Add(this.testPres5_4);
            this.calibCfg_press5.Controls.Add(this.testPres5_3);
            this.calibCfg_press5.Controls.Add(this.testPres5_2);
            this.calibCfg_press5.Controls.Add(this.testPres5_1);
            this.calibCfg_press5.Controls.Add(this.label81);
            this.calibCfg_press5.Controls.Add(this.label82);
            this.calibCfg_press5.Controls.Add(this.label83);
            this.calibCfg_press5.Controls.Add(this.testURV5);
            this.calibCfg_press5.Controls.Add(this.label84);
            this.calibCfg_press5.Controls.Add(this.testPresNum5);
            this.calibCfg_press5.Controls.Add(this.testLRV5);
            this.calibCfg_press5.Controls.Add(this.label85);
            this.calibCfg_press5.Controls.Add(this.label86);
            this.calibCfg_press5.Controls.Add(this.calibURV5);
            this.calibCfg_press5.Controls.Add(this.label87);
            this.calibCfg_press5.Controls.Add(this.calibLRV5);
            this.calibCfg_press5.Controls.Add(this.label88);
            this.calibCfg_press5.Controls.Add(this.label89);
            this.calibCfg_press5.Controls.Add(this.label90);
            this.calibCfg_press5.Controls.Add(this.label91);
            this.calibCfg_press5.Controls.Add(this.deviceLRV5);
            this.calibCfg_press5.Controls.Add(this.deviceURV5);
            this.calibCfg_press5.Controls.Add(this.label92);
            this.calibCfg_press5.Controls.Add(this.label93);
            this.calibCfg_press5.Controls.Add(this.calibPres5_4);
            this.calibCfg_press5.Controls.Add(this.calibPres5_3);
            this.calibCfg_press5.Controls.Add(this.calibPres5_2);
            this.calibCfg_press5.Controls.Add(this.calibPres5_1);
            this.calibCfg_press5.Controls.Add(this.label94);
            this.calibCfg_press5.Controls.Add(this.label95);
            this.calibCfg_press5.Controls.Add(this.calibPresNum5);
            this.calibCfg_press5.Name = "calibCfg_press5";
            this.calibCfg_press5.Size = new System.Drawing.Size(826, 313);
            // 
            // testPres5_5
            // 
            this.testPres5_5.Enabled = false;
            this.testPres5_5.Location = new System.Drawing.Point(701, 230);
            this.testPres5_5.Name = "testPres5_5";
            this.testPres5_5.Size = new System.Drawing.Size(55, 22);
            this.testPres5_5.TabIndex = 341;
            // 
            // testPres5_4
            // 
            this.testPres5_4.Enabled = false;
            this.testPres5_4.Location = new System.Drawing.Point(636, 230);
            this.testPres5_4.Name = "testPres5_4";
            this.testPres5_4.Size = new System.Drawing.Size(55, 22);
            this.testPres5_4.TabIndex = 340;
            // 
            // testPres5_3
            // 
            this.testPres5_3.Enabled = false;
            this.testPres5_3.Location = new System.Drawing.Point(571, 230);
            this.testPres5_3.Name = "testPres5_3";
            this.testPres5_3.Size = new System.Drawing.Size(55, 22);
            this.testPres5_3.TabIndex = 339;
            // 
            // testPres5_2
            // 
            this.testPres5_2.Enabled = false;
            this.testPres5_2.Location = new System.Drawing.Point(507, 230);
            this.testPres5_2.Name = "testPres5_2";
            this.testPres5_2.Size = new System.Drawing.Size(55, 22);
            this.testPres5_2.TabIndex = 338;
            // 
            // testPres5_1
            // 
            this.testPres5_1.Enabled = false;
            this.testPres5_1.Location = new System.Drawing.Point(443, 230);
            this.testPres5_1.Name = "testPres5_1";
            this.testPres5_1.Size = new System.Drawing.Size(55, 22);
            this.testPres5_1.TabIndex = 337;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(569, 203);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(26, 14);
            this.label81.TabIndex = 346;
            this.label81.Text = "kPa";
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(385, 233);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(55, 14);
            this.label82.TabIndex = 345;
            this.label82.Text = "压力值：";
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(609, 203);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(43, 14);
            this.label83.TabIndex = 344;
            this.label83.Text = "点数：";
            // 
            // testURV5
            // 
            this.testURV5.Location = new System.Drawing.Point(517, 199);
            this.testURV5.Name = "testURV5";
            this.testURV5.Size = new System.Drawing.Size(46, 22);
            this.testURV5.TabIndex = 335;
            this.testURV5.Text = "40";
            this.testURV5.TextChanged += new System.EventHandler(this.testURV5_TextChanged);
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(495, 203);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(16, 14);
            this.label84.TabIndex = 343;
            this.label84.Text = "~";
            // 
            // testPresNum5
            // 
            this.testPresNum5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.testPresNum5.FormattingEnabled = true;
            this.testPresNum5.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.testPresNum5.Location = new System.Drawing.Point(655, 199);
            this.testPresNum5.Name = "testPresNum5";
            this.testPresNum5.Size = new System.Drawing.Size(53, 22);
            this.testPresNum5.TabIndex = 336;
            this.testPresNum5.SelectedIndexChanged += new System.EventHandler(this.testPresNum5_SelectedIndexChanged);
            // 
            // testLRV5
            // 
            this.testLRV5.Location = new System.Drawing.Point(443, 199);
            this.testLRV5.Name = "testLRV5";
            this.testLRV5.Size = new System.Drawing.Size(46, 22);
            this.testLRV5.TabIndex = 334;
            this.testLRV5.Text = "-40";
            this.testLRV5.TextChanged += new System.EventHandler(this.testLRV5_TextChanged);
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(373, 203);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(67, 14);
            this.label85.TabIndex = 342;
            this.label85.Text = "测试范围：";
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.Location = new System.Drawing.Point(569, 47);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(26, 14);
            this.label86.TabIndex = 333;
            this.label86.Text = "kPa";
            // 
            // calibURV5
            // 
            this.calibURV5.Location = new System.Drawing.Point(517, 43);
            this.calibURV5.Name = "calibURV5";
            this.calibURV5.Size = new System.Drawing.Size(46, 22);
            this.calibURV5.TabIndex = 330;
            this.calibURV5.Text = "40";
            this.calibURV5.TextChanged += new System.EventHandler(this.calibURV5_TextChanged);
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Location = new System.Drawing.Point(495, 47);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(16, 14);
            this.label87.TabIndex = 332;
            this.label87.Text = "~";
            // 
            // calibLRV5
            // 
            this.calibLRV5.Location = new System.Drawing.Point(443, 43);
            this.calibLRV5.Name = "calibLRV5";
            this.calibLRV5.Size = new System.Drawing.Size(46, 22);
            this.calibLRV5.TabIndex = 329;
            this.calibLRV5.Text = "-40";
            this.calibLRV5.TextChanged += new System.EventHandler(this.calibLRV5_TextChanged);
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(373, 47);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(67, 14);
            this.label88.TabIndex = 331;
            this.label88.Text = "校准范围：";
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.ForeColor = System.Drawing.Color.Red;
            this.label89.Location = new System.Drawing.Point(441, 111);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(127, 14);
            this.label89.TabIndex = 328;
            this.label89.Text = "校准压力必须从小到大";
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(219, 79);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(91, 14);
            this.label90.TabIndex = 327;
            this.label90.Text = "kPa（=20mA）";
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(219, 46);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(84, 14);
            this.label91.TabIndex = 326;
            this.label91.Text = "kPa（=4mA）";
            // 
            // deviceLRV5
            // 
            this.deviceLRV5.Location = new System.Drawing.Point(148, 42);
            this.deviceLRV5.Name = "deviceLRV5";
            this.deviceLRV5.Size = new System.Drawing.Size(65, 22);
            this.deviceLRV5.TabIndex = 325;
            this.deviceLRV5.Text = "-40";
            // 
            // deviceURV5
            // 
            this.deviceURV5.Location = new System.Drawing.Point(148, 75);
            this.deviceURV5.Name = "deviceURV5";
            this.deviceURV5.Size = new System.Drawing.Size(65, 22);
            this.deviceURV5.TabIndex = 324;
            this.deviceURV5.Text = "40";
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(63, 46);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(79, 14);
            this.label92.TabIndex = 323;
            this.label92.Text = "变送器下限：";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(63, 79);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(79, 14);
            this.label93.TabIndex = 322;
            this.label93.Text = "变送器上限：";
            // 
            // calibPres5_4
            // 
            this.calibPres5_4.Enabled = false;
            this.calibPres5_4.Location = new System.Drawing.Point(653, 76);
            this.calibPres5_4.Name = "calibPres5_4";
            this.calibPres5_4.Size = new System.Drawing.Size(55, 22);
            this.calibPres5_4.TabIndex = 319;
            // 
            // calibPres5_3
            // 
            this.calibPres5_3.Enabled = false;
            this.calibPres5_3.Location = new System.Drawing.Point(583, 76);
            this.calibPres5_3.Name = "calibPres5_3";
            this.calibPres5_3.Size = new System.Drawing.Size(55, 22);
            this.calibPres5_3.TabIndex = 318;
            // 
            // calibPres5_2
            // 
            this.calibPres5_2.Enabled = false;
            this.calibPres5_2.Location = new System.Drawing.Point(513, 76);
            this.calibPres5_2.Name = "calibPres5_2";
            this.calibPres5_2.Size = new System.Drawing.Size(55, 22);
            this.calibPres5_2.TabIndex = 317;
            // 
            // calibPres5_1
            // 
            this.calibPres5_1.Enabled = false;
            this.calibPres5_1.Location = new System.Drawing.Point(443, 76);
            this.calibPres5_1.Name = "calibPres5_1";
            this.calibPres5_1.Size = new System.Drawing.Size(55, 22);
            this.calibPres5_1.TabIndex = 316;
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(385, 79);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(55, 14);
            this.label94.TabIndex = 321;
            this.label94.Text = "压力值：";
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.Location = new System.Drawing.Point(609, 47);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(43, 14);
            this.label95.TabIndex = 320;
            this.label95.Text = "点数：";
            // 
            // calibPresNum5
            // 
            this.calibPresNum5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibPresNum5.FormattingEnabled = true;
            this.calibPresNum5.Items.AddRange(new object[] {
            "2",
            "3",
            "4"});
            this.calibPresNum5.Location = new System.Drawing.Point(655, 43);
            this.calibPresNum5.Name = "calibPresNum5";
            this.calibPresNum5.Size = new System.Drawing.Size(53, 22);
            this.calibPresNum5.TabIndex = 315;
            this.calibPresNum5.SelectedIndexChanged += new System.EventHandler(this.calibPresNum5_SelectedIndexChanged);
            // 
            // calibCfg_temp
            // 
            this.calibCfg_temp.Caption = "温度配置";
            this.calibCfg_temp.Controls.Add(this.testTemp4);
            this.calibCfg_temp.Controls.Add(this.testTemp5);
            this.calibCfg_temp.Controls.Add(this.label3);
            this.calibCfg_temp.Controls.Add(this.testTemp3);
            this.calibCfg_temp.Controls.Add(this.testTemp2);
            this.calibCfg_temp.Controls.Add(this.label45);
            this.calibCfg_temp.Controls.Add(this.testTemp1);
            this.calibCfg_temp.Controls.Add(this.label46);
            this.calibCfg_temp.Controls.Add(this.testTempUp);
            this.calibCfg_temp.Controls.Add(this.label47);
            this.calibCfg_temp.Controls.Add(this.testTempNum);
            this.calibCfg_temp.Controls.Add(this.testTempLo);
            this.calibCfg_temp.Controls.Add(this.label48);
            this.calibCfg_temp.Controls.Add(this.calibTemp3);
            this.calibCfg_temp.Controls.Add(this.calibTemp2);
            this.calibCfg_temp.Controls.Add(this.calibTemp1);
            this.calibCfg_temp.Controls.Add(this.label21);
            this.calibCfg_temp.Name = "calibCfg_temp";
            this.calibCfg_temp.Size = new System.Drawing.Size(826, 313);
            // 
            // testTemp4
            // 
            this.testTemp4.Enabled = false;
            this.testTemp4.Location = new System.Drawing.Point(519, 196);
            this.testTemp4.Name = "testTemp4";
            this.testTemp4.Size = new System.Drawing.Size(55, 22);
            this.testTemp4.TabIndex = 304;
            // 
            // testTemp5
            // 
            this.testTemp5.Enabled = false;
            this.testTemp5.Location = new System.Drawing.Point(591, 196);
            this.testTemp5.Name = "testTemp5";
            this.testTemp5.Size = new System.Drawing.Size(55, 22);
            this.testTemp5.TabIndex = 303;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(247, 200);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 14);
            this.label3.TabIndex = 302;
            this.label3.Text = "温度值：";
            // 
            // testTemp3
            // 
            this.testTemp3.Enabled = false;
            this.testTemp3.Location = new System.Drawing.Point(447, 196);
            this.testTemp3.Name = "testTemp3";
            this.testTemp3.Size = new System.Drawing.Size(55, 22);
            this.testTemp3.TabIndex = 297;
            // 
            // testTemp2
            // 
            this.testTemp2.Enabled = false;
            this.testTemp2.Location = new System.Drawing.Point(377, 196);
            this.testTemp2.Name = "testTemp2";
            this.testTemp2.Size = new System.Drawing.Size(55, 22);
            this.testTemp2.TabIndex = 296;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(430, 163);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(20, 14);
            this.label45.TabIndex = 301;
            this.label45.Text = "℃";
            // 
            // testTemp1
            // 
            this.testTemp1.Enabled = false;
            this.testTemp1.Location = new System.Drawing.Point(307, 196);
            this.testTemp1.Name = "testTemp1";
            this.testTemp1.Size = new System.Drawing.Size(55, 22);
            this.testTemp1.TabIndex = 295;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(473, 163);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(43, 14);
            this.label46.TabIndex = 300;
            this.label46.Text = "点数：";
            // 
            // testTempUp
            // 
            this.testTempUp.Location = new System.Drawing.Point(378, 159);
            this.testTempUp.Name = "testTempUp";
            this.testTempUp.Size = new System.Drawing.Size(46, 22);
            this.testTempUp.TabIndex = 293;
            this.testTempUp.Text = "70";
            this.testTempUp.TextChanged += new System.EventHandler(this.testTempUp_TextChanged);
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(356, 163);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(16, 14);
            this.label47.TabIndex = 299;
            this.label47.Text = "~";
            // 
            // testTempNum
            // 
            this.testTempNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.testTempNum.FormattingEnabled = true;
            this.testTempNum.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.testTempNum.Location = new System.Drawing.Point(519, 159);
            this.testTempNum.Name = "testTempNum";
            this.testTempNum.Size = new System.Drawing.Size(53, 22);
            this.testTempNum.TabIndex = 294;
            this.testTempNum.SelectedIndexChanged += new System.EventHandler(this.testTempNum_SelectedIndexChanged);
            // 
            // testTempLo
            // 
            this.testTempLo.Location = new System.Drawing.Point(307, 159);
            this.testTempLo.Name = "testTempLo";
            this.testTempLo.Size = new System.Drawing.Size(46, 22);
            this.testTempLo.TabIndex = 292;
            this.testTempLo.Text = "-20";
            this.testTempLo.TextChanged += new System.EventHandler(this.testTempLo_TextChanged);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(237, 163);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(67, 14);
            this.label48.TabIndex = 298;
            this.label48.Text = "测试范围：";
            // 
            // calibTemp3
            // 
            this.calibTemp3.Location = new System.Drawing.Point(447, 74);
            this.calibTemp3.Name = "calibTemp3";
            this.calibTemp3.Size = new System.Drawing.Size(55, 22);
            this.calibTemp3.TabIndex = 283;
            // 
            // calibTemp2
            // 
            this.calibTemp2.Location = new System.Drawing.Point(377, 74);
            this.calibTemp2.Name = "calibTemp2";
            this.calibTemp2.Size = new System.Drawing.Size(55, 22);
            this.calibTemp2.TabIndex = 282;
            // 
            // calibTemp1
            // 
            this.calibTemp1.Location = new System.Drawing.Point(307, 74);
            this.calibTemp1.Name = "calibTemp1";
            this.calibTemp1.Size = new System.Drawing.Size(55, 22);
            this.calibTemp1.TabIndex = 281;
            this.calibTemp1.Text = "20.0";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(247, 78);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(55, 14);
            this.label21.TabIndex = 284;
            this.label21.Text = "温度值：";
            // 
            // paramTitle
            // 
            this.paramTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.paramTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.paramTitle.Location = new System.Drawing.Point(0, 0);
            this.paramTitle.Name = "paramTitle";
            this.paramTitle.Size = new System.Drawing.Size(852, 22);
            this.paramTitle.TabIndex = 11;
            this.paramTitle.Text = "校准配置   ";
            this.paramTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // paramPanel
            // 
            this.paramPanel.Controls.Add(this.tabParam);
            this.paramPanel.Location = new System.Drawing.Point(0, 22);
            this.paramPanel.Name = "paramPanel";
            this.paramPanel.Size = new System.Drawing.Size(852, 365);
            this.paramPanel.TabIndex = 13;
            // 
            // Parameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(852, 387);
            this.Controls.Add(this.paramPanel);
            this.Controls.Add(this.paramTitle);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "Parameter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "校准配置";
            this.Resize += new System.EventHandler(this.Parameter_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.tabParam)).EndInit();
            this.tabParam.ResumeLayout(false);
            this.calibCfg_chipParam.ResumeLayout(false);
            this.calibCfg_chipParam.PerformLayout();
            this.calibCfg_operations.ResumeLayout(false);
            this.calibCfg_operations.PerformLayout();
            this.calibCfg_current.ResumeLayout(false);
            this.calibCfg_current.PerformLayout();
            this.calibCfg_press1.ResumeLayout(false);
            this.calibCfg_press1.PerformLayout();
            this.calibCfg_press2.ResumeLayout(false);
            this.calibCfg_press2.PerformLayout();
            this.calibCfg_press3.ResumeLayout(false);
            this.calibCfg_press3.PerformLayout();
            this.calibCfg_press4.ResumeLayout(false);
            this.calibCfg_press4.PerformLayout();
            this.calibCfg_press5.ResumeLayout(false);
            this.calibCfg_press5.PerformLayout();
            this.calibCfg_temp.ResumeLayout(false);
            this.calibCfg_temp.PerformLayout();
            this.paramPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
