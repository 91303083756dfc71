/*
 * Loads transmitter calibration and test results from .xlsx workbooks with NPOI and draws them on
 * a WinForms chart, one series per checked channel and temperature. A file chosen in
 * btnSelectFile_Click goes to loadReportData, which reads the channel selection and task flags and
 * then opens each channel's own workbook. loadCalibData and loadTestData copy that channel's
 * values into the shared mReportData arrays and sort its points. updateCheckBox then picks the
 * channel boxes that belong to the current group and configuration, and sets the point counts the
 * Rebuild*Curve methods draw with. Every check box and combo box handler ends in a redraw, so
 * changing a control refreshes the chart.
 */
using DevExpress.XtraEditors;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FenvoVel;

namespace QuanoDex
{
    /// <summary>
    /// Form that loads calibration and test workbooks and plots one of three curve types per
    /// channel and temperature. The curve type is the selected index of curveType, and the CURVE_*
    /// constants and the cases in RebuildCurves use the same numbers.
    /// </summary>
    public class Report : XtraForm
    {
        /// <summary>
        /// With this index the temperature boxes follow the calibration temperatures; with any
        /// other index they follow the test temperatures (see cb_T_Click and cb_TAll_Click).
        /// </summary>
        private const int CURVE_PAD = 0;
        private const int CURVE_DEVIATION = 1;
        /// <summary>
        /// The item at this index exists only when the licence check in the constructor adds a
        /// third entry to curveType; with two entries it cannot be selected.
        /// </summary>
        private const int CURVE_AO_DEVIATION = 2;

        /// <summary>
        /// Project folder, used only as the open dialog's starting directory.
        /// </summary>
        string mPrjPath;
        /// <summary>
        /// Workbook opened last by loadReportData; after a multi-channel load it is the last
        /// channel's workbook, not the list file that was chosen.
        /// </summary>
        IWorkbook mWorkbook;

        /// <summary>
        /// The five temperature boxes. Box j stands for temperature j in mCalibTemps or mTestTemps,
        /// and its ForeColor becomes the colour of every series for that temperature.
        /// </summary>
        CheckBox[] mCbTemp;
        /// <summary>
        /// The thirty channel boxes of the visible group. Box i stands for channel index i +
        /// chGroup.SelectedIndex * 30 in every per-channel array, so box 3 in group 2 is index 63,
        /// shown as channel 64.
        /// </summary>
        CheckBox[] mCbDevice;
        /// <summary>
        /// Results for all channels, allocated in the constructor and filled by loadCalibData and
        /// loadTestData; the chart methods read only from here.
        /// </summary>
        PubData.CalibReportData mReportData;
        /// <summary>
        /// Report file name per channel index, without a directory; loadReportData joins each name
        /// with the folder of the chosen file.
        /// </summary>
        string[] mReportFile;

        /// <summary>
        /// Number of calibration pressures drawn for every channel, taken by updateCheckBox from
        /// the first eligible channel of the group; zero makes RebuildPADCurve clear the chart.
        /// </summary>
        int mCurCalibPressNum;
        /// <summary>
        /// Number of test pressures drawn for every channel, set the same way; zero makes
        /// RebuildDeviationCurve and RebuildPvCurve clear the chart.
        /// </summary>
        int mCurTestPressNum;

        IContainer components = null;

        private Panel panel1;
        private CheckBox cb_T3;
        private CheckBox cb_T2;
        private CheckBox cb_T1;
        private GroupBox groupBox2;
        private CheckBox cb_CH32;
        private CheckBox cb_CH31;
        private CheckBox cb_CH30;
        private CheckBox cb_CH29;
        private CheckBox cb_CH28;
        private CheckBox cb_CH27;
        private CheckBox cb_CH26;
        private CheckBox cb_CH25;
        private CheckBox cb_CH24;
        private CheckBox cb_CH23;
        private CheckBox cb_CH22;
        private CheckBox cb_CH21;
        private CheckBox cb_CH20;
        private CheckBox cb_CH19;
        private CheckBox cb_CH18;
        private CheckBox cb_CH17;
        private CheckBox cb_CH16;
        private CheckBox cb_CH15;
        private CheckBox cb_CH14;
        private CheckBox cb_CH13;
        private CheckBox cb_CH12;
        private CheckBox cb_CH11;
        private CheckBox cb_CH10;
        private CheckBox cb_CH09;
        private CheckBox cb_CH08;
        private CheckBox cb_CH07;
        private CheckBox cb_CH06;
        private CheckBox cb_CHAll;
        private CheckBox cb_CH05;
        private CheckBox cb_CH04;
        private CheckBox cb_CH03;
        private CheckBox cb_CH02;
        private CheckBox cb_CH01;
        private GroupBox groupBox1;
        private CheckBox cb_TAll;
        private Chart Curve1;
        private TextBox filePath;
        private Label label1;
        private SimpleButton btnSelectFile;
        private SimpleButton btnPhoto;
        private ComboBox curveType;
        private Label label3;
        private ComboBox deviationType;
        private Label deviationLabel;
        private ComboBox configType;
        private Label label2;
        private CheckBox showCurveValue;
        /// <summary>
        /// Its item index selects a block of thirty channels; the change handler relabels the boxes
        /// and refreshes which of them are shown.
        /// </summary>
        private ComboBox chGroup;
        private CheckBox cb_T4;
        private CheckBox cb_T5;

        /// <summary>
        /// Builds the controls, fixes the order of the temperature and channel boxes, allocates
        /// every mReportData array and then selects the initial combo items, which runs the change
        /// handlers once with no data loaded.
        /// </summary>
        public Report(string prjPath)
        {
            InitializeComponent();

            // The array order fixes the mapping: index 0 is the first temperature and uses cb_T1's
            // colour, index 4 uses cb_T5's.
            CheckBox[] temp_cbs = new CheckBox[] { cb_T1, cb_T2, cb_T3, cb_T4, cb_T5 };
            // Only cb_CH01 to cb_CH30 go into the array, so a group always has thirty positions
            // and mCbDevice.Length is the group size used with the factor 30 throughout.
            CheckBox[] device_cbs = new CheckBox[] {
                cb_CH01, cb_CH02, cb_CH03, cb_CH04, cb_CH05, cb_CH06, cb_CH07, cb_CH08, cb_CH09, cb_CH10,
                cb_CH11, cb_CH12, cb_CH13, cb_CH14, cb_CH15, cb_CH16, cb_CH17, cb_CH18, cb_CH19, cb_CH20,
                cb_CH21, cb_CH22, cb_CH23, cb_CH24, cb_CH25, cb_CH26, cb_CH27, cb_CH28, cb_CH29, cb_CH30
            };

            mPrjPath = prjPath;

            // Only the chart's first area is used. These settings are made once; each Rebuild
            // method later sets its own label formats and axis limits.
            Curve1.ChartAreas[0].AxisX.MajorGrid.Interval = 0.5;
            Curve1.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            Curve1.ChartAreas[0].AxisX.IsMarginVisible = false;
            Curve1.ChartAreas[0].AxisX.TitleForeColor = Color.Crimson;
            Curve1.ChartAreas[0].AxisY.LabelStyle.Format = "N3";
            Curve1.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
            Curve1.ChartAreas[0].AxisY.TitleForeColor = Color.Crimson;
            Curve1.ChartAreas[0].AxisY.TextOrientation = TextOrientation.Horizontal;

            mCbTemp = new CheckBox[temp_cbs.Length];
            for (int i = 0; i < temp_cbs.Length; i++)
            {
                mCbTemp[i] = temp_cbs[i];
            }

            mCbDevice = new CheckBox[device_cbs.Length];
            for (int i = 0; i < device_cbs.Length; i++)
            {
                mCbDevice[i] = device_cbs[i];
            }

            // The arrays are sized by PubData constants and must exist before the SelectedIndex
            // assignments at the end, because those raise handlers that read mReportData.
            mReportFile = new string[PubData.DEVICE_MAX_NUM];
            mReportData = new PubData.CalibReportData();
            mReportData.mDeviceNum = 0;
            mReportData.bPressCalib = false;
            mReportData.bCurrentCalib = false;
            mReportData.bPressTest = false;
            mReportData.bCurrentTest = false;

            mReportData.bChSelect = new bool[PubData.DEVICE_MAX_NUM];
            mReportData.mConfigId = new int[PubData.DEVICE_MAX_NUM];

            mReportData.mCalibTempNum = 0;
            mReportData.mCalibTemps = new float[PubData.CALIB_TEMP_NUM];

            mReportData.mCalibPressNum = new int[PubData.DEVICE_MAX_NUM];
            mReportData.mCalibPress = new float[PubData.DEVICE_MAX_NUM, PubData.CALIB_PRES_NUM];
            mReportData.mCalibPAD = new int[PubData.DEVICE_MAX_NUM, PubData.CALIB_TEMP_NUM, PubData.CALIB_PRES_NUM];

            mReportData.mTestTempNum = 0;
            mReportData.mTestTemps = new float[PubData.TEST_TEMP_NUM];

            mReportData.mTestPressNum = new int[PubData.DEVICE_MAX_NUM];
            mReportData.mTestPress = new float[PubData.DEVICE_MAX_NUM, PubData.TEST_PRES_NUM];
            mReportData.mDeviation = new float[PubData.DEVICE_MAX_NUM, PubData.TEST_TEMP_NUM, PubData.TEST_PRES_NUM];
            mReportData.mReadPress = new float[PubData.DEVICE_MAX_NUM, PubData.TEST_PRES_NUM];
            mReportData.mPressDeviation = new float[PubData.DEVICE_MAX_NUM, PubData.TEST_TEMP_NUM, PubData.TEST_PRES_NUM];

            mReportData.mTestCurrentNum = 0;
            mReportData.mTestCurrent = new float[PubData.TEST_CURRENT_NUM];
            mReportData.mCurrentDeviation = new float[PubData.DEVICE_MAX_NUM, PubData.TEST_TEMP_NUM, PubData.TEST_CURRENT_NUM];

            // When DistID is 0 and the licence string matches, the current-error curve is offered
            // as a third item; otherwise only two items are listed. Either list replaces the three
            // items set by the designer.
            if (Properties.Settings.Default.DistID == 0 && Properties.Settings.Default.LicenseStr == "Tortato")
            {
                curveType.Items.Clear();
                curveType.Items.AddRange(new object[] { "P-AD曲线", "误差曲线", "电流误差" });
            }
            else
            {
                curveType.Items.Clear();
                curveType.Items.AddRange(new object[] { "P-AD曲线", "误差曲线" });
            }


            // Order matters: selecting curveType first raises curveType_SelectedIndexChanged,
            // which fills deviationType with the eight-entry spec list, so index 3 here is "0.5".
            // Selecting chGroup raises its handler and updateCheckBox, which finds no selected
            // channel, sets both point counts to zero and leaves the chart empty.
            curveType.SelectedIndex = 1;
            deviationType.SelectedIndex = 3;
            chGroup.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads one channel's calibration temperatures, pressures, configuration and PAD values
        /// from its workbook into mReportData at index chNo, then sorts the pressures. Any
        /// exception from a missing sheet, row or cell ends in the catch, which returns false.
        /// bPressCalib must already be set by loadReportData, because without it the counts are
        /// cleared after reading.
        /// </summary>
        private bool loadCalibData(IWorkbook workbook, int chNo)
        {
            bool bRet = true;
            ISheet sheet;
            IRow sheetRow_0;
            IRow sheetRow_1;
            bool bIsOrder = true;
            float ftmp;
            int itmp;

            try
            {
                sheet = workbook.GetSheet("校准参数");
                sheetRow_0 = sheet.GetRow(0);
                sheetRow_1 = sheet.GetRow(1);

                // Headers are searched in row 0 and the values are taken from row 1 under them;
                // each branch moves j past the cells it consumed.
                for (int j = 0; j < sheetRow_0.Cells.Count; j++)
                {
                    if (sheetRow_0.GetCell(j).ToString().Equals("温度校准点数"))
                    {
                        // The count sits under the header and the values fill the next cells. j
                        // then jumps to the end of a fixed block of CALIB_TEMP_NUM value columns,
                        // and the loop's j++ lands on the next header. For example, with a block
                        // of 5, three temperatures and the header in column 10: count 10, values
                        // 11 to 13, j becomes 14, plus 5 − 3 − 1 gives 15, and the next header is
                        // 16. A count larger than the array throws and ends in the catch.
                        int.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mCalibTempNum);
                        for (int i = 0; i < mReportData.mCalibTempNum; i++)
                        {
                            float.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mCalibTemps[i]);
                        }
                        j += (PubData.CALIB_TEMP_NUM - mReportData.mCalibTempNum - 1);
                    }
                    else if (sheetRow_0.GetCell(j).ToString().Equals("压力校准点数"))
                    {
                        // The pressures follow their count directly. The scan stops after this
                        // block, so any header to its right is not looked at.
                        int.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mCalibPressNum[chNo]);
                        for (int i = 0; i < mReportData.mCalibPressNum[chNo]; i++)
                        {
                            float.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mCalibPress[chNo, i]);
                        }

                        break;
                    }
                }

                sheet = workbook.GetSheet("校准结果");
                sheetRow_0 = sheet.GetRow(0);
                sheetRow_1 = sheet.GetRow(1);

                for (int j = 0; j < sheetRow_0.Cells.Count; j++)
                {
                    if (sheetRow_0.GetCell(j).ToString().Equals("压力配置"))
                    {
                        // The labels 配置1 to 配置5 map to 0 to 4, the same positions as configType's
                        // items, so updateCheckBox can compare mConfigId with
                        // configType.SelectedIndex. Any other text counts as the first
                        // configuration.
                        switch (sheetRow_1.GetCell(j).ToString())
                        {
                            case "配置1": mReportData.mConfigId[chNo] = 0; break;
                            case "配置2": mReportData.mConfigId[chNo] = 1; break;
                            case "配置3": mReportData.mConfigId[chNo] = 2; break;
                            case "配置4": mReportData.mConfigId[chNo] = 3; break;
                            case "配置5": mReportData.mConfigId[chNo] = 4; break;
                            default: mReportData.mConfigId[chNo] = 0; break;
                        }
                    }
                    else if (sheetRow_0.GetCell(j).ToString().Equals("T1P1-TAD"))
                    {
                        // The values come in pairs of cells per pressure, starting just after the
                        // header: the first cell of each pair is skipped and the second is read.
                        // After a temperature's used pressures, the rest of its fixed block of
                        // CALIB_PRES_NUM pairs is skipped. With 4 pairs per block, 3 pressures and
                        // the header at 20, it reads 21, 23 and 25, moves j from 26 to 28, and the
                        // next temperature starts at 29. The counts come from the parameter sheet
                        // read above, so that sheet must be parsed first.
                        for (int k = 0; k < mReportData.mCalibTempNum; k++)
                        {
                            for (int i = 0; i < mReportData.mCalibPressNum[chNo]; i++)
                            {
                                j++;
                                int.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mCalibPAD[chNo, k, i]);
                            }
                            j += 2 * (PubData.CALIB_PRES_NUM - mReportData.mCalibPressNum[chNo]);
                        }
                        break;
                    }
                }

                // If the task did not include pressure calibration, the counts are cleared so the
                // PAD chart draws nothing, though the values just read stay in the arrays.
                if (!mReportData.bPressCalib)
                {
                    mReportData.mCalibTempNum = 0;
                    mReportData.mCalibPressNum[chNo] = 0;

                    return bRet;
                }

                // Bubble sort of this channel's pressures into ascending order. Each swap also
                // swaps the PAD column at every temperature, so each value stays with its
                // pressure, and a pass with no swap ends the sort. For example, 100, 0, 50 becomes
                // 0, 50, 100. RebuildPADCurve relies on this order when it uses the first and last
                // pressure as X axis limits.
                for (int i = 0; i < mReportData.mCalibPressNum[chNo] - 1; i++)
                {
                    bIsOrder = true;

                    for (int j = 0; j < mReportData.mCalibPressNum[chNo] - i - 1; j++)
                    {
                        if (mReportData.mCalibPress[chNo, j] > mReportData.mCalibPress[chNo, j + 1])
                        {
                            bIsOrder = false;

                            ftmp = mReportData.mCalibPress[chNo, j];
                            mReportData.mCalibPress[chNo, j] = mReportData.mCalibPress[chNo, j + 1];
                            mReportData.mCalibPress[chNo, j + 1] = ftmp;

                            for (int k = 0; k < mReportData.mCalibTempNum; k++)
                            {
                                itmp = mReportData.mCalibPAD[chNo, k, j];
                                mReportData.mCalibPAD[chNo, k, j] = mReportData.mCalibPAD[chNo, k, j + 1];
                                mReportData.mCalibPAD[chNo, k, j + 1] = itmp;
                            }
                        }
                    }

                    if (bIsOrder)
                        break;
                }
            }
            catch
            {
                // Only the shared temperature count is reset here; the channel's pressure count
                // keeps what was read before the exception.
                mReportData.mCalibTempNum = 0;
                bRet = false;
            }


            return bRet;
        }
        /// <summary>
        /// Reads the test temperatures, the current or pressure test points and this channel's
        /// error values, but only for the tests whose flags loadReportData has already set. The
        /// current and pressure errors each come from a per-channel sheet and are then sorted by
        /// their test point. Returns false and clears the test counts if anything throws.
        /// </summary>
        private bool loadTestData(IWorkbook workbook, int chNo)
        {
            bool bRet = true;
            ISheet sheet;
            IRow sheetRow_0;
            IRow sheetRow_1;
            int row;
            bool bIsOrder = true;
            float ftmp;

            // With neither test in the task, all test counts are cleared so the error charts draw
            // nothing.
            if (!mReportData.bPressTest && !mReportData.bCurrentTest)
            {
                mReportData.mTestTempNum = 0;
                mReportData.mTestPressNum[chNo] = 0;
                mReportData.mTestCurrentNum = 0;

                return bRet;
            }

            try
            {
                sheet = workbook.GetSheet("测试参数");
                sheetRow_0 = sheet.GetRow(0);
                sheetRow_1 = sheet.GetRow(1);

                for (int j = 0; j < sheetRow_0.Cells.Count; j++)
                {
                    if (sheetRow_0.GetCell(j).ToString().Equals("温度测试点数"))
                    {
                        int.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mTestTempNum);
                        for (int i = 0; i < mReportData.mTestTempNum; i++)
                        {
                            float.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mTestTemps[i]);
                        }
                        // Same fixed-block step as the calibration temperatures, using
                        // TEST_TEMP_NUM: the loop's j++ lands one column past the block.
                        j += (PubData.TEST_TEMP_NUM - mReportData.mTestTempNum - 1);
                    }
                    else if (sheetRow_0.GetCell(j).ToString().Equals("电流测试点数"))
                    {
                        // Both branches leave j at header + TEST_CURRENT_NUM. The read path gets
                        // there through count + values + remainder, and the skip path adds it
                        // directly, so the next header is found either way.
                        if (mReportData.bCurrentTest)
                        {
                            int.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mTestCurrentNum);
                            for (int i = 0; i < mReportData.mTestCurrentNum; i++)
                            {
                                float.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mTestCurrent[i]);
                            }
                            j += (PubData.TEST_CURRENT_NUM - mReportData.mTestCurrentNum - 1);
                        }
                        else
                            j += PubData.TEST_CURRENT_NUM;
                    }
                    else if (sheetRow_0.GetCell(j).ToString().Equals("压力测试点数"))
                    {
                        // The scan ends on this header whether or not the pressures are read.
                        if (mReportData.bPressTest)
                        {
                            int.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mTestPressNum[chNo]);
                            for (int i = 0; i < mReportData.mTestPressNum[chNo]; i++)
                            {
                                float.TryParse(sheetRow_1.GetCell(j++).ToString(), out mReportData.mTestPress[chNo, i]);
                            }
                        }
                        break;
                    }
                }

                if (mReportData.bCurrentTest)
                {
                    // The sheet name carries the 1-based channel number, so chNo 0 reads sheet
                    // CH1. Under the 误差(mA) header each row holds one value, temperature first:
                    // row = 1 + i × mTestCurrentNum + k. With 4 currents, temperature i = 1 and
                    // current k = 2 is in row 7. A row that does not exist gives 0.
                    sheet = workbook.GetSheet("电流测试-CH" + (chNo + 1).ToString());
                    sheetRow_0 = sheet.GetRow(0);

                    for (int j = 0; j < sheetRow_0.Cells.Count; j++)
                    {
                        if (sheetRow_0.GetCell(j).ToString().Equals("误差(mA)"))
                        {
                            row = 1;
                            for (int i = 0; i < mReportData.mTestTempNum; i++)
                            {
                                for (int k = 0; k < mReportData.mTestCurrentNum; k++)
                                {
                                    sheetRow_1 = sheet.GetRow(row++);
                                    if (sheetRow_1 != null)
                                        float.TryParse(sheetRow_1.GetCell(j).ToString(), out mReportData.mCurrentDeviation[chNo, i, k]);
                                    else
                                        mReportData.mCurrentDeviation[chNo, i, k] = 0.0f;
                                }
                            }
                            break;
                        }
                    }


                    // Sorts the current points in ascending order and moves the error columns for
                    // every test temperature with them. mTestCurrent is one array for all
                    // channels, so each channel's load overwrites it, and the points of the last
                    // channel loaded are plotted for every channel.
                    for (int i = 0; i < mReportData.mTestCurrentNum; i++)
                    {
                        bIsOrder = true;

                        for (int j = 0; j < mReportData.mTestCurrentNum - i - 1; j++)
                        {
                            if (mReportData.mTestCurrent[j] > mReportData.mTestCurrent[j + 1])
                            {
                                bIsOrder = false;

                                ftmp = mReportData.mTestCurrent[j];
                                mReportData.mTestCurrent[j] = mReportData.mTestCurrent[j + 1];
                                mReportData.mTestCurrent[j + 1] = ftmp;

                                for (int k = 0; k < mReportData.mTestTempNum; k++)
                                {
                                    ftmp = mReportData.mCurrentDeviation[chNo, k, j];
                                    mReportData.mCurrentDeviation[chNo, k, j] = mReportData.mCurrentDeviation[chNo, k, j + 1];
                                    mReportData.mCurrentDeviation[chNo, k, j + 1] = ftmp;
                                }
                            }
                        }

                        if (bIsOrder)
                            break;
                    }
                }

                if (mReportData.bPressTest)
                {
                    // Same row layout as the current sheet, from the 精度(%) column into mDeviation,
                    // with rows stepping by this channel's mTestPressNum.
                    sheet = workbook.GetSheet("压力测试-CH" + (chNo + 1).ToString());
                    sheetRow_0 = sheet.GetRow(0);

                    for (int j = 0; j < sheetRow_0.Cells.Count; j++)
                    {
                        if (sheetRow_0.GetCell(j).ToString().Equals("精度(%)"))
                        {
                            row = 1;
                            for (int i = 0; i < mReportData.mTestTempNum; i++)
                            {
                                for (int k = 0; k < mReportData.mTestPressNum[chNo]; k++)
                                {
                                    sheetRow_1 = sheet.GetRow(row++);
                                    if (sheetRow_1 != null)
                                        float.TryParse(sheetRow_1.GetCell(j).ToString(), out mReportData.mDeviation[chNo, i, k]);
                                    else
                                        mReportData.mDeviation[chNo, i, k] = 0.0f;
                                }
                            }
                            break;
                        }
                    }


                    // Sorts this channel's test pressures in ascending order with its accuracy
                    // columns at every test temperature; RebuildDeviationCurve takes the first and
                    // last as X axis limits.
                    for (int i = 0; i < mReportData.mTestPressNum[chNo]; i++)
                    {
                        bIsOrder = true;

                        for (int j = 0; j < mReportData.mTestPressNum[chNo] - i - 1; j++)
                        {
                            if (mReportData.mTestPress[chNo, j] > mReportData.mTestPress[chNo, j + 1])
                            {
                                bIsOrder = false;

                                ftmp = mReportData.mTestPress[chNo, j];
                                mReportData.mTestPress[chNo, j] = mReportData.mTestPress[chNo, j + 1];
                                mReportData.mTestPress[chNo, j + 1] = ftmp;

                                for (int k = 0; k < mReportData.mTestTempNum; k++)
                                {
                                    ftmp = mReportData.mDeviation[chNo, k, j];
                                    mReportData.mDeviation[chNo, k, j] = mReportData.mDeviation[chNo, k, j + 1];
                                    mReportData.mDeviation[chNo, k, j + 1] = ftmp;
                                }
                            }
                        }

                        if (bIsOrder)
                            break;
                    }
                }


            }
            catch
            {
                // The shared temperature and current counts are cleared along with this channel's
                // pressure count.
                mReportData.mTestTempNum = 0;
                mReportData.mTestPressNum[chNo] = 0;
                mReportData.mTestCurrentNum = 0;
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// Opens the chosen workbook and decides from the presence of the 参数 sheet whether it lists
        /// many channels or holds one. It then reads the selection and file names, reads the task
        /// flags, and loads every selected channel's own workbook from the same folder. Returns
        /// false if anything throws or any channel load fails; channels loaded before that keep
        /// their data.
        /// </summary>
        private bool loadReportData(string filePath)
        {
            bool bRet = true;
            ISheet sheet;
            IRow sheetRow;
            IRow dataRow;
            int chNo;
            int i, j;
            // Every channel file is looked up in this folder, whatever directory was stored in the
            // list.
            string dir = Path.GetDirectoryName(filePath);

            try
            {
                // 打开.xlsx文件
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // FileShare.ReadWrite lets the file be opened while another program has it
                    // open for writing. The workbook is built from the stream inside the using
                    // block, which then closes the file.
                    mWorkbook = new XSSFWorkbook(fs); // 2007版本
                }

                // 获取参数表，
                // 如果存在参数表， 则该excel文件为报表列表文件
                // 如果不存在参数表， 则为单个通道的报表文件
                sheet = mWorkbook.GetSheet("参数");
                // List file: one row per channel in 校准结果 and a ReportPath column in 芯体参数 naming
                // each channel's workbook.
                if (sheet != null)
                {
                    sheet = mWorkbook.GetSheet("校准结果");
                    // LastRowNum is the zero-based index of the last row, so with a header in row
                    // 0 it equals the number of channel rows: a header plus 12 rows gives 12. Row
                    // i + 1, column 0 holds channel i's selection, and text that bool.TryParse
                    // cannot read counts as not selected.
                    mReportData.mDeviceNum = sheet.LastRowNum;
                    for (i = 0; i < mReportData.mDeviceNum; i++)
                    {
                        sheetRow = sheet.GetRow(i + 1);
                        bool.TryParse(sheetRow.GetCell(0).ToString(), out mReportData.bChSelect[i]);
                    }

                    sheet = mWorkbook.GetSheet("芯体参数");
                    sheetRow = sheet.GetRow(0);
                    // If no ReportPath header is found, j ends equal to the cell count and the
                    // next loop sets no file names.
                    for (j = 0; j < sheetRow.Cells.Count; j++)
                    {
                        if (sheetRow.GetCell(j).ToString() == "ReportPath")
                            break;
                    }
                    for (i = 0; i < mReportData.mDeviceNum; i++)
                    {
                        if (mReportData.bChSelect[i] && j < sheetRow.Cells.Count)
                        {
                            dataRow = sheet.GetRow(i + 1);
                            // The stored path has Windows separators; both kinds are split on.
                            mReportFile[i] = Path.GetFileName(dataRow.GetCell(j).ToString().Replace('\\', '/'));
                        }
                    }
                    // Setting the index raises chGroup's handler only if it changes;
                    // btnSelectFile_Click refreshes the boxes after the load in any case.
                    chGroup.SelectedIndex = 0;
                }
                else
                {
                    sheet = mWorkbook.GetSheet("校准结果");
                    sheetRow = sheet.GetRow(1);
                    // Single-channel file: row 1, column 1 holds the 1-based channel number.
                    // mDeviceNum is set to it so the loop below reaches this channel. For example,
                    // 45 becomes index 44 and group 44 / 30 = 1, the "31~60" item. A value that
                    // does not parse gives index −1, which throws into the catch.
                    int.TryParse(sheetRow.GetCell(1).ToString(), out chNo);
                    mReportData.mDeviceNum = chNo;
                    chNo--;
                    bool.TryParse(sheetRow.GetCell(0).ToString(), out mReportData.bChSelect[chNo]);
                    mReportFile[chNo] = Path.GetFileName(filePath);
                    chGroup.SelectedIndex = chNo / 30;
                }
                // The task flags are read before the channel loop because loadCalibData and
                // loadTestData depend on them, and they apply to every channel. The scan stops at
                // 压力测试, so any of the other three headers placed after it is not read and that
                // flag keeps its previous value.
                sheet = mWorkbook.GetSheet("校准任务");
                sheetRow = sheet.GetRow(0);
                dataRow = sheet.GetRow(1);
                for (j = 0; j < sheetRow.Cells.Count; j++)
                {
                    if (sheetRow.GetCell(j).ToString().Equals("电流校准"))
                        bool.TryParse(dataRow.GetCell(j).ToString(), out mReportData.bCurrentCalib);
                    else if (sheetRow.GetCell(j).ToString().Equals("压力校准"))
                        bool.TryParse(dataRow.GetCell(j).ToString(), out mReportData.bPressCalib);
                    else if (sheetRow.GetCell(j).ToString().Equals("电流测试"))
                        bool.TryParse(dataRow.GetCell(j).ToString(), out mReportData.bCurrentTest);
                    else if (sheetRow.GetCell(j).ToString().Equals("压力测试"))
                    {
                        bool.TryParse(dataRow.GetCell(j).ToString(), out mReportData.bPressTest);
                        break;
                    }
                }

                // A selected channel whose file is not in the folder is skipped and does not
                // change the result. Each file that is found replaces mWorkbook.
                for (chNo = 0; chNo < mReportData.mDeviceNum; chNo++)
                {
                    if (mReportData.bChSelect[chNo] && File.Exists(dir + "\\" + mReportFile[chNo]))
                    {
                        // 打开.xlsx文件
                        using (FileStream fs = new FileStream(dir + "\\" + mReportFile[chNo], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            mWorkbook = new XSSFWorkbook(fs); // 2007版本
                        }
                        // Both parts are loaded even when the first fails.
                        if (!loadCalibData(mWorkbook, chNo) | !loadTestData(mWorkbook, chNo))
                            bRet = false;
                    }
                }
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Shows the open dialog and, on OK, clears the old selection, loads the file and sets the
        /// configuration, channel boxes and curve type to match the data, then draws.
        /// </summary>
        private void btnSelectFile_Click(object sender, EventArgs e)
        {

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = mPrjPath;
            ofd.Filter = "文件|*.xlsx";
            ofd.RestoreDirectory = true;
            ofd.FilterIndex = 1;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                WaitDlg waitDlg = new WaitDlg("请稍候...");
                waitDlg.Wait_Start(waitDlg);

                // Selection flags and channel boxes are cleared first, so nothing from a
                // previously loaded file stays checked or visible.
                for (int i = 0; i < mReportData.bChSelect.Length; i++)
                {
                    mReportData.bChSelect[i] = false;
                }

                for (int i = 0; i < mCbDevice.Length; i++)
                {
                    mCbDevice[i].Visible = false;
                    mCbDevice[i].Checked = false;
                }

                // The controls below are refreshed from whatever mReportData holds, whether or not
                // the load succeeded.
                loadReportData(ofd.FileName);

                filePath.Text = ofd.FileName;

                // configType is reset to the first entry, then set to the configuration of the
                // first selected channel in the visible group. Each change of index raises
                // configType_SelectedIndexChanged and with it updateCheckBox.
                configType.SelectedIndex = 0;
                for (int i = 0; i < mCbDevice.Length; i++)
                {
                    if (mReportData.bChSelect[i + chGroup.SelectedIndex * 30])
                    {
                        configType.SelectedIndex = mReportData.mConfigId[i + chGroup.SelectedIndex * 30];
                        break;
                    }
                }

                // Shows and checks the group's channels with that configuration. updateCheckBox
                // repeats this, sets the point counts and redraws, even when neither assignment
                // above changed the index and so raised no event.
                cb_CHAll.Checked = true;
                for (int i = 0; i < mCbDevice.Length; i++)
                {
                    if (mReportData.bChSelect[i + chGroup.SelectedIndex * 30]
                        && (mReportData.mConfigId[i + chGroup.SelectedIndex * 30] == configType.SelectedIndex)
                        )
                    {
                        mCbDevice[i].Visible = true;
                        mCbDevice[i].Checked = true;
                    }
                }
                updateCheckBox();

                // Priority is pressure test, then pressure calibration, then current test. Setting
                // curveType may already redraw through its handler, and the Rebuild call at the
                // end of each branch draws with the temperatures just checked. The loops index
                // mCbTemp, which has five entries.
                if (mReportData.bPressTest)
                {
                    curveType.SelectedIndex = 1;
                    deviationType.SelectedIndex = 3;
                    cb_TAll.Checked = true;
                    for (int i = 0; i < mReportData.mTestTempNum; i++)
                    {
                        mCbTemp[i].Checked = true;
                    }

                    RebuildDeviationCurve();
                }
                else if (mReportData.bPressCalib)
                {
                    curveType.SelectedIndex = 0;
                    cb_TAll.Checked = true;
                    for (int i = 0; i < mReportData.mCalibTempNum; i++)
                    {
                        mCbTemp[i].Checked = true;
                    }

                    RebuildPADCurve();
                }
                else if (mReportData.bCurrentTest)
                {
                    // The current-error curve is the third item where it is offered.
                    curveType.SelectedIndex = Math.Min(2, curveType.Items.Count - 1);
                    // Index 7 exists in both spec lists ("1.0" in the eight-entry list, "32" in
                    // the ten-entry list), so it is valid whichever list curveType left in place.
                    deviationType.SelectedIndex = 7;
                    cb_TAll.Checked = true;
                    for (int i = 0; i < mReportData.mTestTempNum; i++)
                    {
                        mCbTemp[i].Checked = true;
                    }

                    // Current errors are drawn directly, even when only two curve types exist and
                    // curveType could be set only to index 1.
                    RebuildAoCurve();
                }

                waitDlg.Wait_End();
            }

        }

        /// <summary>
        /// An index with no case, such as −1 when nothing is selected, draws nothing and leaves the
        /// chart as it is.
        /// </summary>
        private void RebuildCurves(int type)
        {
            switch (type)
            {
                case CURVE_PAD:
                    RebuildPADCurve();
                    break;
                case CURVE_DEVIATION:
                    RebuildDeviationCurve();
                    break;
                case CURVE_AO_DEVIATION:
                    RebuildAoCurve();
                    break;
            }
        }

        /// <summary>
        /// Hides and unchecks every temperature box, prepares deviationType for the chosen curve,
        /// checks the temperatures that apply and redraws. The Rebuild methods make the boxes that
        /// are in use visible again with their temperature text.
        /// </summary>
        private void curveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < mCbTemp.Length; i++)
            {
                mCbTemp[i].Visible = false;
                mCbTemp[i].Checked = false;
            }

            if (curveType.SelectedIndex == CURVE_DEVIATION)
            {
                deviationLabel.Text = "规格(%FS):";
                deviationType.Items.Clear();
                // Spec values in %FS; RebuildDeviationCurve draws limit lines at ± the chosen
                // value and sets the Y axis to twice it.
                deviationType.Items.AddRange(new object[] { "0.2", "0.3", "0.4", "0.5", "0.6", "0.7", "0.8", "1.0" });
                // Assigning the index after the list is cleared raises
                // deviationType_SelectedIndexChanged. That redraws once before the temperatures
                // below are checked, and the RebuildCurves call at the end draws the final state.
                deviationType.SelectedIndex = 3;
                deviationType.Visible = true;
                deviationLabel.Visible = true;
                cb_TAll.Checked = true;
                for (int i = 0; i < mReportData.mTestTempNum; i++)
                {
                    mCbTemp[i].Checked = true;
                }
            }
            else if (curveType.SelectedIndex == CURVE_AO_DEVIATION)
            {
                deviationLabel.Text = "误差(uA):";
                deviationType.Items.Clear();
                // Limits in µA, matching RebuildAoCurve's conversion of mA values; index 7 selects
                // "32".
                deviationType.Items.AddRange(new object[] { "4", "8", "12", "16", "20", "24", "28", "32", "36", "40" });
                deviationType.SelectedIndex = 7;
                deviationType.Visible = true;
                deviationLabel.Visible = true;
                cb_TAll.Checked = true;
                for (int i = 0; i < mReportData.mTestTempNum; i++)
                {
                    mCbTemp[i].Checked = true;
                }
            }
            else
            {
                // The PAD curve has no limit lines, so the spec selector is hidden and the
                // temperature boxes follow the calibration temperatures.
                deviationType.Visible = false;
                deviationLabel.Visible = false;
                cb_TAll.Checked = true;
                for (int i = 0; i < mReportData.mCalibTempNum; i++)
                {
                    mCbTemp[i].Checked = true;
                }
            }
            RebuildCurves(curveType.SelectedIndex);
        }


        private void deviationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the two error curves use the spec value; the PAD curve ignores it.
            if (curveType.SelectedIndex == CURVE_DEVIATION)
            {
                RebuildDeviationCurve();
            }
            else if (curveType.SelectedIndex == CURVE_AO_DEVIATION)
            {
                RebuildAoCurve();
            }
        }

        private void deviationType_TextUpdate(object sender, EventArgs e)
        {
            // TextUpdate fires while the user types into the editable box. The Rebuild method
            // parses the text, and text that is not a number gives 0, so "0.x" puts the limit
            // lines at 0 and the Y axis at 0 to 1 after the equal-limits adjustment.
            if (curveType.SelectedIndex == CURVE_DEVIATION)
            {
                RebuildDeviationCurve();
            }
            else if (curveType.SelectedIndex == CURVE_AO_DEVIATION)
            {
                RebuildAoCurve();
            }
        }

        // curveTypeType=0
        public void RebuildPADCurve()
        {
            // Draws PAD against pressure: one line per checked channel box and checked calibration
            // temperature, with mCurCalibPressNum points each. The Y axis spans the smallest to
            // largest PAD drawn, and the X axis spans the first checked channel's lowest to
            // highest pressure.
            int i, j, k;
            int minCh = -1;
            // minY starts large and maxY at 0, so the first drawn PAD replaces them. If nothing is
            // drawn, minY stays above maxY, which the check further down uses.
            float minY = 0x7fffff;
            float maxY = 0;
            int pad;

            if ((mReportData.mDeviceNum == 0) || (mCurCalibPressNum == 0))
            {
                Curve1.Series.Clear();
                return;
            }

            // Boxes get the calibration temperature with one decimal (25 becomes "25.0"); boxes
            // beyond the count are hidden.
            for (i = 0; i < PubData.CALIB_TEMP_NUM; i++)
            {
                if(i < mReportData.mCalibTempNum)
                {
                    mCbTemp[i].Text = mReportData.mCalibTemps[i].ToString("F1");
                    mCbTemp[i].Visible = true;
                }
                else
                    mCbTemp[i].Visible = false;
            }

            // Any exception while building the series is swallowed, and the axes are set from the
            // points gathered up to then.
            try
            {
                Curve1.Series.Clear();

                // PAD values are whole numbers, so the Y axis shows no decimals and the pressure
                // axis shows three.
                Curve1.ChartAreas[0].AxisY.LabelStyle.Format = "N0";
                Curve1.ChartAreas[0].AxisX.LabelStyle.Format = "N3";

                for (i = 0; i < mCbDevice.Length; i++)
                {
                    if (mCbDevice[i].Checked)
                    {
                        // k is the channel index in mReportData; minCh keeps the first checked one
                        // for the X axis.
                        k = i + chGroup.SelectedIndex * 30;
                        if (minCh == -1)
                            minCh = k;

                        for (j = 0; j < mReportData.mCalibTempNum; j++)
                        {
                            if (mCbTemp[j].Checked)
                            {
                                // Names combine the 1-based channel and temperature numbers, e.g.
                                // "S64_T2", so each pair gets a distinct series name.
                                Series series = new Series("S" + (k+1).ToString() + "_T" + (j + 1).ToString());
                                series.ChartType = SeriesChartType.Line;
                                series.Color = mCbTemp[j].ForeColor;
                                series.MarkerStyle = MarkerStyle.Circle;
                                series.MarkerSize = 5;

                                // Every channel is drawn with the point count of the first
                                // eligible channel chosen by updateCheckBox.
                                for (int m = 0; m < mCurCalibPressNum; m++)
                                {
                                    pad = mReportData.mCalibPAD[k, j, m];
                                    if (pad < minY)
                                    {
                                        minY = pad;
                                    }
                                    if (pad > maxY)
                                    {
                                        maxY = pad;
                                    }
                                    series.Points.AddXY(mReportData.mCalibPress[k, m], pad);
                                }
                                series.IsValueShownAsLabel = showCurveValue.Checked;
                                Curve1.Series.Add(series);
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            // The pressures are sorted, so the first and last are the range: 0, 50, 100 gives 0 to
            // 100. A single pressure gives equal limits, so the maximum is raised by 1.
            if ((minCh != -1) && (mCurCalibPressNum > 0))
            {
                Curve1.ChartAreas[0].AxisX.Minimum = mReportData.mCalibPress[minCh, 0];
                Curve1.ChartAreas[0].AxisX.Maximum = mReportData.mCalibPress[minCh, mCurCalibPressNum - 1];

                if (Curve1.ChartAreas[0].AxisX.Minimum == Curve1.ChartAreas[0].AxisX.Maximum)
                {
                    Curve1.ChartAreas[0].AxisX.Maximum += 1.0;
                }
            }
            // With no temperature checked no point was taken, and the range is left as it was.
            if (minY <= maxY)
            {
                Curve1.ChartAreas[0].AxisY.Minimum = minY;
                Curve1.ChartAreas[0].AxisY.Maximum = maxY;
            }

            // All PADs equal, e.g. 1200, gives an axis of 1200 to 1201 instead of a zero-height
            // range.
            if (Curve1.ChartAreas[0].AxisY.Minimum == Curve1.ChartAreas[0].AxisY.Maximum)
            {
                Curve1.ChartAreas[0].AxisY.Maximum += 1.0;
            }
        }


        // curveTypeType=1
        private void RebuildDeviationCurve()
        { 
            // Draws the accuracy error against test pressure for each checked channel and test
            // temperature, plus red lines at 0 and ± the spec. The Y axis is fixed at ± twice the
            // spec whatever the data: "0.5" gives −1.0 to 1.0, so points beyond it fall outside
            // the view.
            int i, j, k;
            int minCh = -1;
            float maxDeviation = 0;
            float maxUserDeviation = 0;
            if ((mReportData.mDeviceNum == 0) || (mCurTestPressNum == 0))
            {
                Curve1.Series.Clear();
                return;
            }

            for (i = 0; i < PubData.TEST_TEMP_NUM; i++)
            {
                if (i < mReportData.mTestTempNum)
                {
                    mCbTemp[i].Text = mReportData.mTestTemps[i].ToString("F1");
                    mCbTemp[i].Visible = true;
                }
                else
                    mCbTemp[i].Visible = false;
            }
            // Text that does not parse leaves the spec at 0.
            float.TryParse(deviationType.Text, out maxUserDeviation);
            maxDeviation = maxUserDeviation;

            Curve1.Series.Clear();

            Curve1.ChartAreas[0].AxisY.LabelStyle.Format = "N3";
            Curve1.ChartAreas[0].AxisX.LabelStyle.Format = "N3";
            for (i = 0; i < mCbDevice.Length; i++)
            {
                if (mCbDevice[i].Checked)
                {
                    k = i + chGroup.SelectedIndex * 30;
                    if (minCh == -1)
                        minCh = k;
                    for (j = 0; j < mReportData.mTestTempNum; j++)
                    {
                        if (mCbTemp[j].Checked)
                        {
                            Series series = new Series("S" + (k+1).ToString() + "_T" + (j + 1).ToString());
                            series.ChartType = SeriesChartType.Line;
                            series.Color = mCbTemp[j].ForeColor;
                            series.MarkerStyle = MarkerStyle.Circle;
                            series.MarkerSize = 5;
                            series.LabelFormat = "N3";
                            // Every channel is drawn with the point count of the first eligible
                            // channel, from updateCheckBox.
                            for (int m = 0; m < mCurTestPressNum; m++)
                            {
                                series.Points.AddXY(mReportData.mTestPress[k, m], mReportData.mDeviation[k, j, m]);
                            }
                            series.IsValueShownAsLabel = showCurveValue.Checked;
                            Curve1.Series.Add(series);
                        }
                    }
                }
            }

            // The limit series are named after the spec text, e.g. "S+0.5".
            Series sx0 = new Series("S0" + deviationType.Text);
            Series sxMax = new Series("S+" + deviationType.Text);
            Series sxMin = new Series("S-" + deviationType.Text);

            sx0.ChartType = SeriesChartType.Line;
            sx0.Color = Color.Red;
            sx0.BorderWidth = 1;
            sx0.BorderDashStyle = ChartDashStyle.Dot;

            sxMax.ChartType = SeriesChartType.Line;
            sxMax.Color = Color.Red;
            sxMax.BorderWidth = 3;

            sxMin.ChartType = SeriesChartType.Line;
            sxMin.Color = Color.Red;
            sxMin.BorderWidth = 3;

            // The limit lines follow the first checked channel's pressures; with no channel
            // checked they get no points.
            for (i = 0; (minCh != -1) && (i < mCurTestPressNum); i++)
            {
                sx0.Points.AddXY(mReportData.mTestPress[minCh, i], 0);
                sxMax.Points.AddXY(mReportData.mTestPress[minCh, i], maxUserDeviation);
                sxMin.Points.AddXY(mReportData.mTestPress[minCh, i], maxUserDeviation * -1);
            }

            Curve1.Series.Add(sx0);
            Curve1.Series.Add(sxMax);
            Curve1.Series.Add(sxMin);

            if ((minCh != -1) && (mCurTestPressNum > 0))
            {
                Curve1.ChartAreas[0].AxisX.Minimum = mReportData.mTestPress[minCh, 0];
                Curve1.ChartAreas[0].AxisX.Maximum = mReportData.mTestPress[minCh, mCurTestPressNum - 1];

                if (Curve1.ChartAreas[0].AxisX.Minimum == Curve1.ChartAreas[0].AxisX.Maximum)
                {
                    Curve1.ChartAreas[0].AxisX.Maximum += 1.0;
                }
            }
            // Twice the spec gives room around the limit lines: 0.5 becomes ±1.0.
            maxDeviation *= 2;
            Curve1.ChartAreas[0].AxisY.Minimum = maxDeviation * -1;
            Curve1.ChartAreas[0].AxisY.Maximum = maxDeviation;
            if (Curve1.ChartAreas[0].AxisY.Minimum == Curve1.ChartAreas[0].AxisY.Maximum)
            {
                Curve1.ChartAreas[0].AxisY.Maximum += 1.0;
            }
                                  
        }

        // curveTypeType=2
        public void RebuildAoCurve()
        {           
            // Draws the current error in µA against the test current for each checked channel and
            // test temperature, with red limit lines. It does not check the pressure counts; the
            // number of points is the shared mTestCurrentNum, so it draws whenever current data is
            // loaded.
            int i, j, k;
            float maxDeviation = 0;
            float maxUserDeviation = 0;

            if (mReportData.mDeviceNum == 0)
            {
                Curve1.Series.Clear();
                return;
            }

            for (i = 0; i < PubData.TEST_TEMP_NUM; i++)
            {
                if (i < mReportData.mTestTempNum)
                {
                    mCbTemp[i].Text = mReportData.mTestTemps[i].ToString("F1");
                    mCbTemp[i].Visible = true;
                }
                else
                    mCbTemp[i].Visible = false;
            }
            float.TryParse(deviationType.Text, out maxUserDeviation);
            maxDeviation = maxUserDeviation;

            Curve1.Series.Clear();

            // Errors in µA get one decimal and the current axis four.
            Curve1.ChartAreas[0].AxisY.LabelStyle.Format = "N1";
            Curve1.ChartAreas[0].AxisX.LabelStyle.Format = "N4";
            for (i = 0; i < mCbDevice.Length; i++)
            {
                if (mCbDevice[i].Checked)
                {
                    k = i + chGroup.SelectedIndex * 30;
                    for (j = 0; j < mReportData.mTestTempNum; j++)
                    {
                        if (mCbTemp[j].Checked)
                        {
                            Series series = new Series("S" + (k + 1).ToString() + "_T" + (j + 1).ToString());
                            series.ChartType = SeriesChartType.Line;
                            series.Color = mCbTemp[j].ForeColor;
                            series.MarkerStyle = MarkerStyle.Circle;
                            series.MarkerSize = 5;
                            series.LabelFormat = "N3";
                            for (int m = 0; m < mReportData.mTestCurrentNum; m++)
                            {
                                // The column is in mA; multiplying by 1000 gives µA to match the
                                // spec list, so 0.012 is drawn at 12.
                                series.Points.AddXY(mReportData.mTestCurrent[m], mReportData.mCurrentDeviation[k, j, m] * 1000);
                            }
                            series.IsValueShownAsLabel = showCurveValue.Checked;
                            Curve1.Series.Add(series);
                        }
                    }
                }
            }

            Series sx0 = new Series("S0" + deviationType.Text);
            Series sxMax = new Series("S+" + deviationType.Text);
            Series sxMin = new Series("S-" + deviationType.Text);

            sx0.ChartType = SeriesChartType.Line;
            sx0.Color = Color.Red;
            sx0.BorderWidth = 1;
            sx0.BorderDashStyle = ChartDashStyle.Dot;

            sxMax.ChartType = SeriesChartType.Line;
            sxMax.Color = Color.Red;
            sxMax.BorderWidth = 3;

            sxMin.ChartType = SeriesChartType.Line;
            sxMin.Color = Color.Red;
            sxMin.BorderWidth = 3;

            // The limit lines cover the shared current points whether or not any channel is
            // checked.
            for (i = 0; i < mReportData.mTestCurrentNum; i++)
            {
                sx0.Points.AddXY(mReportData.mTestCurrent[i], 0);
                sxMax.Points.AddXY(mReportData.mTestCurrent[i], maxUserDeviation);
                sxMin.Points.AddXY(mReportData.mTestCurrent[i], maxUserDeviation * -1);
            }

            Curve1.Series.Add(sx0);
            Curve1.Series.Add(sxMax);
            Curve1.Series.Add(sxMin);

            // The X axis is widened to whole numbers around the current range: 3.8 to 20.5 gives 3
            // to 21. The else branch covers a last point not above the first.
            if (mReportData.mTestCurrentNum > 0)
            {
                if(mReportData.mTestCurrent[0] < mReportData.mTestCurrent[mReportData.mTestCurrentNum - 1])
                {
                    Curve1.ChartAreas[0].AxisX.Minimum = Math.Floor(mReportData.mTestCurrent[0]);
                    Curve1.ChartAreas[0].AxisX.Maximum = Math.Ceiling(mReportData.mTestCurrent[mReportData.mTestCurrentNum - 1]);
                }
                else
                {
                    Curve1.ChartAreas[0].AxisX.Minimum = Math.Floor(mReportData.mTestCurrent[mReportData.mTestCurrentNum - 1]);
                    Curve1.ChartAreas[0].AxisX.Maximum = Math.Ceiling(mReportData.mTestCurrent[0]);
                }
        

                if (Curve1.ChartAreas[0].AxisX.Minimum == Curve1.ChartAreas[0].AxisX.Maximum)
                {
                    Curve1.ChartAreas[0].AxisX.Maximum += 1.0;
                }
            }

            // The default "32" gives a Y axis of −64 to 64.
            maxDeviation *= 2;
            Curve1.ChartAreas[0].AxisY.Minimum = maxDeviation * -1;
            Curve1.ChartAreas[0].AxisY.Maximum = maxDeviation;

            if (Curve1.ChartAreas[0].AxisY.Minimum == Curve1.ChartAreas[0].AxisY.Maximum)
            {
                Curve1.ChartAreas[0].AxisY.Maximum += 1.0;
            }
        }

        private void RebuildPvCurve()
        {
            // Draws the values in mPressDeviation against test pressure with the same limit lines
            // and axes as RebuildDeviationCurve. Series are named with the temperature box text,
            // e.g. "S3_25.0".
            int i;
            int j;
            int k;
            int minCh = -1;
            float maxDeviation = 0;
            float maxUserDeviation = 0;

            if ((mReportData.mDeviceNum == 0) || (mCurTestPressNum == 0))
            {
                Curve1.Series.Clear();
                return;
            }

            for (i = 0; i < PubData.TEST_TEMP_NUM; i++)
            {
                if (i < mReportData.mTestTempNum)
                {
                    mCbTemp[i].Text = mReportData.mTestTemps[i].ToString("F1");
                    mCbTemp[i].Visible = true;
                }
                else
                    mCbTemp[i].Visible = false;
            }
            float.TryParse(deviationType.Text, out maxUserDeviation);
            maxDeviation = maxUserDeviation;

            Curve1.Series.Clear();

            Curve1.ChartAreas[0].AxisY.LabelStyle.Format = "N3";
            Curve1.ChartAreas[0].AxisX.LabelStyle.Format = "N3";
            for (i = 0; i < mCbDevice.Length; i++)
            {
                if (mCbDevice[i].Checked)
                {
                    k = i + chGroup.SelectedIndex * 30;
                    if (minCh == -1)
                        minCh = i;
                    for (j = 0; j < mReportData.mTestTempNum; j++)
                    {
                        if (mCbTemp[j].Checked)
                        {
                            Series series = new Series("S" + (k + 1).ToString() + "_" + mCbTemp[j].Text);
                            series.ChartType = SeriesChartType.Line;
                            series.Color = mCbTemp[j].ForeColor;
                            series.MarkerStyle = MarkerStyle.Circle;
                            series.MarkerSize = 5;
                            series.LabelFormat = "N3";
                            for (int m = 0; m < mCurTestPressNum; m++)
                            {
                                series.Points.AddXY(mReportData.mTestPress[k, m], mReportData.mPressDeviation[k, j, m]);
                            }
                            series.IsValueShownAsLabel = showCurveValue.Checked;
                            Curve1.Series.Add(series);
                        }
                    }
                }
            }

            Series sx0 = new Series("S0" + deviationType.Text);
            Series sxMax = new Series("S+" + deviationType.Text);
            Series sxMin = new Series("S-" + deviationType.Text);

            sx0.ChartType = SeriesChartType.Line;
            sx0.Color = Color.Red;
            sx0.BorderWidth = 1;
            sx0.BorderDashStyle = ChartDashStyle.Dot;

            sxMax.ChartType = SeriesChartType.Line;
            sxMax.Color = Color.Red;
            sxMax.BorderWidth = 3;

            sxMin.ChartType = SeriesChartType.Line;
            sxMin.Color = Color.Red;
            sxMin.BorderWidth = 3;

            for (i = 0; (minCh != -1) && (i < mCurTestPressNum); i++)
            {
                sx0.Points.AddXY(mReportData.mTestPress[minCh, i], 0);
                sxMax.Points.AddXY(mReportData.mTestPress[minCh, i], maxUserDeviation);
                sxMin.Points.AddXY(mReportData.mTestPress[minCh, i], maxUserDeviation * -1);
            }

            Curve1.Series.Add(sx0);
            Curve1.Series.Add(sxMax);
            Curve1.Series.Add(sxMin);

            if ((minCh != -1) && (mCurTestPressNum > 0))
            {
                Curve1.ChartAreas[0].AxisX.Minimum = mReportData.mTestPress[minCh, 0];
                Curve1.ChartAreas[0].AxisX.Maximum = mReportData.mTestPress[minCh, mCurTestPressNum - 1];

                if (Curve1.ChartAreas[0].AxisX.Minimum == Curve1.ChartAreas[0].AxisX.Maximum)
                {
                    Curve1.ChartAreas[0].AxisX.Maximum += 1.0;
                }
            }
            maxDeviation *= 2;
            Curve1.ChartAreas[0].AxisY.Minimum = maxDeviation * -1;
            Curve1.ChartAreas[0].AxisY.Maximum = maxDeviation;

            if (Curve1.ChartAreas[0].AxisY.Minimum == Curve1.ChartAreas[0].AxisY.Maximum)
            {
                Curve1.ChartAreas[0].AxisY.Maximum += 1.0;
            }
        }

        private void cb_T_Click(object sender, EventArgs e)
        {
            // Click is raised after the box's Checked has changed. Unchecking clears All. Checking
            // sets All only when every box up to the count in use is checked; that count comes
            // from the calibration temperatures for the PAD curve and from the test temperatures
            // otherwise. A count of zero is treated as one, so box 0 decides.
            CheckBox checkbox = (CheckBox)sender;
            bool bAll = true;
            int tempNum;
            if (checkbox.Checked == false)
            {
                cb_TAll.Checked = false;
            }
            else
            {
                if(curveType.SelectedIndex == CURVE_PAD)
                {
                    tempNum = mReportData.mCalibTempNum;
                }
                else
                    tempNum = mReportData.mTestTempNum;

                if (tempNum == 0)
                    tempNum = 1;

                for (int i = 0; i < tempNum; i++)
                {
                    if (mCbTemp[i].Checked == false)
                    {
                        bAll = false;
                        break;
                    }
                }

                cb_TAll.Checked = bAll;
            }
            RebuildCurves(curveType.SelectedIndex);
        }

        private void cb_TAll_Click(object sender, EventArgs e)
        {
            // Setting Checked from code does not raise Click, so the boxes change without
            // redrawing one by one, and a single redraw follows.
            int tempNum;
            if (curveType.SelectedIndex == CURVE_PAD)
            {
                tempNum = mReportData.mCalibTempNum;
            }
            else
                tempNum = mReportData.mTestTempNum;

            if (tempNum == 0)
                tempNum = 1;

            for (int i = 0; i < tempNum; i++)
            {
                mCbTemp[i].Checked = cb_TAll.Checked;
            }

            RebuildCurves(curveType.SelectedIndex);
        }

        private void cb_CH_Click(object sender, EventArgs e)
        {
            // All is set only if no eligible box (a selected channel with the chosen
            // configuration) is left unchecked. Hidden boxes for other channels do not count.
            CheckBox checkbox = (CheckBox)sender;
            bool bAll = true;

            if (checkbox.Checked == false)
            {
                cb_CHAll.Checked = false;
            }
            else
            {
                for (int i = 0; i < mCbDevice.Length; i++)
                {
                    if ((mCbDevice[i].Checked == false)
                        && mReportData.bChSelect[i + chGroup.SelectedIndex * 30]
                        && (mReportData.mConfigId[i + chGroup.SelectedIndex * 30] == configType.SelectedIndex)
                        )
                    {
                        bAll = false;
                        break;
                    }
                }

                cb_CHAll.Checked = bAll;                
            }
            RebuildCurves(curveType.SelectedIndex);
        }

        private void cb_CHAll_Click(object sender, EventArgs e)
        {
            // Only eligible boxes follow All; boxes for other channels stay hidden and unchecked.
            for (int i = 0; i < mCbDevice.Length; i++)
            {
                if (mReportData.bChSelect[i + chGroup.SelectedIndex * 30]
                    && (mReportData.mConfigId[i + chGroup.SelectedIndex * 30] == configType.SelectedIndex)
                    )
                {
                    mCbDevice[i].Checked = cb_CHAll.Checked;
                }
            }
            RebuildCurves(curveType.SelectedIndex);
        }

        private void updateCheckBox()
        {
            // Shows and checks the boxes of selected channels with the chosen configuration in the
            // visible group, and hides the rest. The first of them sets the point counts every
            // channel is drawn with. Runs after a load and whenever the group or configuration
            // changes, and ends with a redraw.
            int minCh = -1;
            // Every box shown below ends up checked, so All starts checked.
            cb_CHAll.Checked = true;
            for (int i = 0; i < mCbDevice.Length; i++)
            {
                if (mReportData.bChSelect[i + chGroup.SelectedIndex * 30]
                    && (mReportData.mConfigId[i + chGroup.SelectedIndex * 30] == configType.SelectedIndex)
                    )
                {
                    mCbDevice[i].Visible = true;
                    mCbDevice[i].Checked = true;
                    if(minCh == -1)
                        minCh = i + chGroup.SelectedIndex * 30;
                }
                else
                {
                    mCbDevice[i].Visible = false;
                    mCbDevice[i].Checked = false;
                }
            }

            // No eligible channel: both counts are zero, so the PAD and pressure error charts
            // clear on redraw.
            if (minCh == -1)
            {
                mCurCalibPressNum = 0;
                mCurTestPressNum = 0;
            }
            else
            {
                mCurCalibPressNum = mReportData.mCalibPressNum[minCh];
                mCurTestPressNum = mReportData.mTestPressNum[minCh];
            }
            RebuildCurves(curveType.SelectedIndex);
        }

        private void configType_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateCheckBox();
        }

        private void showCurveValue_CheckedChanged(object sender, EventArgs e)
        {
            RebuildCurves(curveType.SelectedIndex);
        }

        private void chGroup_SelectedIndexChanged(object sender, EventArgs e)
        {           
            // Labels carry the absolute channel number: group 2, box 1 becomes "61", group 0, box
            // 5 becomes "05". PadLeft only adds a zero to one-digit numbers, so "120" is left as
            // it is.
            for (int i = 1; i <= mCbDevice.Length; i++)
            {
                mCbDevice[i-1].Text = (i + chGroup.SelectedIndex * 30).ToString().PadLeft(2, '0');
            }

            updateCheckBox();
        }

        private void btnPhoto_Click(object sender, EventArgs e)
        {
            // Saves a picture of the form's area of the screen to the chosen file and confirms
            // with a message box.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "文件|*.png";
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // The pause lets the closed dialog leave the screen; the window's queued paints
                // (the form and its charts) then run, so the area it covered is redrawn before the
                // capture.
                System.Threading.Thread.Sleep(500);//为了将对话框消失
                Application.DoEvents();
                using (Bitmap t = new Bitmap(this.Width, this.Height))//实例化一个和窗体一样大的bitmap
                using (Graphics g = Graphics.FromImage(t))
                {
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    // Pixels are copied from the screen at the form's bounds, border included, so
                    // any window lying over the form also appears in the image.
                    g.CopyFromScreen(this.Left, this.Top, 0, 0, this.Size);//"this" can reference a windows form             
                    t.Save(sfd.FileName.ToString());
                }
                MessageBox.Show("保存成功");
            }
        }

        private void btnGenerateReport_Click(object sender, EventArgs e)
        {
            // External report program expected under the application's folder; it gets the loaded
            // file after -c, in quotes so that spaces in the path survive.
            string testreportexe = Application.StartupPath + @"\TestReport\main\main.exe";

            // An empty path means no file has been loaded yet.
            if (filePath.Text == "")
            {
                MessageBox.Show("请先选择校准报告.");
                return;
            }
            if (File.Exists(testreportexe))
            {
                Common.COMM_RunProcess(testreportexe, "-c \"" + filePath.Text + "\"");
            }
            else
            {
                MessageBox.Show("报告生成系统不存在.");
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Releases the designer's components container when it exists, then the form's own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The items set here for curveType and deviationType are replaced at run
        /// time, and the chart's Series1 is removed by the first rebuild's Series.Clear. The boxes
        /// cb_CH01 to cb_CH32 and cb_T1 to cb_T5 start hidden until code shows them. All channel
        /// boxes share cb_CH_Click, and all temperature boxes share cb_T_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Report));
            panel1 = new Panel();
            showCurveValue = new CheckBox();
            configType = new ComboBox();
            label2 = new Label();
            deviationType = new ComboBox();
            deviationLabel = new Label();
            curveType = new ComboBox();
            label3 = new Label();
            Curve1 = new Chart();
            btnSelectFile = new SimpleButton();
            btnPhoto = new SimpleButton();
            filePath = new TextBox();
            groupBox2 = new GroupBox();
            chGroup = new ComboBox();
            cb_CH32 = new CheckBox();
            cb_CH31 = new CheckBox();
            cb_CH30 = new CheckBox();
            cb_CH29 = new CheckBox();
            cb_CH28 = new CheckBox();
            cb_CH27 = new CheckBox();
            cb_CH26 = new CheckBox();
            cb_CH25 = new CheckBox();
            cb_CH24 = new CheckBox();
            cb_CH23 = new CheckBox();
            cb_CH22 = new CheckBox();
            cb_CH21 = new CheckBox();
            cb_CH20 = new CheckBox();
            cb_CH19 = new CheckBox();
            cb_CH18 = new CheckBox();
            cb_CH17 = new CheckBox();
            cb_CH16 = new CheckBox();
            cb_CH15 = new CheckBox();
            cb_CH14 = new CheckBox();
            cb_CH13 = new CheckBox();
            cb_CH12 = new CheckBox();
            cb_CH11 = new CheckBox();
            cb_CH10 = new CheckBox();
            cb_CH09 = new CheckBox();
            cb_CH08 = new CheckBox();
            cb_CH07 = new CheckBox();
            cb_CH06 = new CheckBox();
            cb_CHAll = new CheckBox();
            cb_CH05 = new CheckBox();
            cb_CH04 = new CheckBox();
            cb_CH03 = new CheckBox();
            cb_CH02 = new CheckBox();
            cb_CH01 = new CheckBox();
            label1 = new Label();
            groupBox1 = new GroupBox();
            cb_T4 = new CheckBox();
            cb_T5 = new CheckBox();
            cb_TAll = new CheckBox();
            cb_T1 = new CheckBox();
            cb_T2 = new CheckBox();
            cb_T3 = new CheckBox();
            panel1.SuspendLayout();
            ((ISupportInitialize)Curve1).BeginInit();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.AutoScroll = true;
            panel1.Controls.Add(showCurveValue);
            panel1.Controls.Add(configType);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(deviationType);
            panel1.Controls.Add(deviationLabel);
            panel1.Controls.Add(curveType);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(Curve1);
            panel1.Controls.Add(btnSelectFile);
            panel1.Controls.Add(btnPhoto);
            panel1.Controls.Add(filePath);
            panel1.Controls.Add(groupBox2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(groupBox1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(1253, 702);
            panel1.TabIndex = 19;
            // 
            // showCurveValue
            // 
            showCurveValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            showCurveValue.ForeColor = Color.FromArgb(((int)((byte)32)), ((int)((byte)31)), ((int)((byte)53)));
            showCurveValue.Location = new Point(1047, 289);
            showCurveValue.Name = "showCurveValue";
            showCurveValue.Size = new Size(94, 18);
            showCurveValue.TabIndex = 52;
            showCurveValue.Text = "显示曲线值";
            showCurveValue.UseVisualStyleBackColor = true;
            showCurveValue.CheckedChanged += showCurveValue_CheckedChanged;
            // 
            // configType
            // 
            configType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            configType.DropDownStyle = ComboBoxStyle.DropDownList;
            configType.FormattingEnabled = true;
            configType.Items.AddRange(new object[] { "配置1", "配置2", "配置3", "配置4", "配置5" });
            configType.Location = new Point(1116, 247);
            configType.Name = "configType";
            configType.Size = new Size(76, 22);
            configType.TabIndex = 51;
            configType.SelectedIndexChanged += configType_SelectedIndexChanged;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Location = new Point(1044, 251);
            label2.Name = "label2";
            label2.Size = new Size(59, 14);
            label2.TabIndex = 50;
            label2.Text = "校准配置:";
            // 
            // deviationType
            // 
            deviationType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            deviationType.FormattingEnabled = true;
            deviationType.Items.AddRange(new object[] { "0.1", "0.2", "0.4", "0.5", "1.0" });
            deviationType.Location = new Point(1189, 46);
            deviationType.Name = "deviationType";
            deviationType.Size = new Size(61, 22);
            deviationType.TabIndex = 48;
            deviationType.Visible = false;
            deviationType.SelectedIndexChanged += deviationType_SelectedIndexChanged;
            deviationType.TextUpdate += deviationType_TextUpdate;
            // 
            // deviationLabel
            // 
            deviationLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            deviationLabel.AutoSize = true;
            deviationLabel.Location = new Point(1118, 50);
            deviationLabel.Name = "deviationLabel";
            deviationLabel.Size = new Size(70, 14);
            deviationLabel.TabIndex = 47;
            deviationLabel.Text = "规格(%FS):";
            deviationLabel.Visible = false;
            // 
            // curveType
            // 
            curveType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            curveType.DropDownStyle = ComboBoxStyle.DropDownList;
            curveType.FormattingEnabled = true;
            curveType.Items.AddRange(new object[] { "P-AD曲线", "误差曲线", "电流误差" });
            curveType.Location = new Point(1037, 46);
            curveType.Name = "curveType";
            curveType.Size = new Size(76, 22);
            curveType.TabIndex = 46;
            curveType.SelectedIndexChanged += curveType_SelectedIndexChanged;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Location = new Point(996, 50);
            label3.Name = "label3";
            label3.Size = new Size(35, 14);
            label3.TabIndex = 45;
            label3.Text = "类型:";
            // 
            // Curve1
            // 
            Curve1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            chartArea1.Name = "ChartArea1";
            Curve1.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.LegendStyle = LegendStyle.Column;
            legend1.Name = "Legend1";
            Curve1.Legends.Add(legend1);
            Curve1.Location = new Point(3, 3);
            Curve1.Name = "Curve1";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            Curve1.Series.Add(series1);
            Curve1.Size = new Size(982, 696);
            Curve1.TabIndex = 26;
            // 
            // btnSelectFile
            // 
            btnSelectFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSelectFile.Location = new Point(1206, 12);
            btnSelectFile.Name = "btnSelectFile";
            btnSelectFile.Size = new Size(31, 21);
            btnSelectFile.TabIndex = 29;
            btnSelectFile.Text = "...";
            btnSelectFile.Click += btnSelectFile_Click;
            // 
            // btnPhoto
            // 
            btnPhoto.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnPhoto.Location = new Point(1150, 668);
            btnPhoto.Name = "btnPhoto";
            btnPhoto.Size = new Size(87, 25);
            btnPhoto.Text = "保存图片";
            btnPhoto.Click += btnPhoto_Click;
            // 
            // filePath
            // 
            filePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            filePath.Location = new Point(1037, 11);
            filePath.Name = "filePath";
            filePath.Size = new Size(164, 22);
            filePath.TabIndex = 28;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            groupBox2.Controls.Add(chGroup);
            groupBox2.Controls.Add(cb_CH32);
            groupBox2.Controls.Add(cb_CH31);
            groupBox2.Controls.Add(cb_CH30);
            groupBox2.Controls.Add(cb_CH29);
            groupBox2.Controls.Add(cb_CH28);
            groupBox2.Controls.Add(cb_CH27);
            groupBox2.Controls.Add(cb_CH26);
            groupBox2.Controls.Add(cb_CH25);
            groupBox2.Controls.Add(cb_CH24);
            groupBox2.Controls.Add(cb_CH23);
            groupBox2.Controls.Add(cb_CH22);
            groupBox2.Controls.Add(cb_CH21);
            groupBox2.Controls.Add(cb_CH20);
            groupBox2.Controls.Add(cb_CH19);
            groupBox2.Controls.Add(cb_CH18);
            groupBox2.Controls.Add(cb_CH17);
            groupBox2.Controls.Add(cb_CH16);
            groupBox2.Controls.Add(cb_CH15);
            groupBox2.Controls.Add(cb_CH14);
            groupBox2.Controls.Add(cb_CH13);
            groupBox2.Controls.Add(cb_CH12);
            groupBox2.Controls.Add(cb_CH11);
            groupBox2.Controls.Add(cb_CH10);
            groupBox2.Controls.Add(cb_CH09);
            groupBox2.Controls.Add(cb_CH08);
            groupBox2.Controls.Add(cb_CH07);
            groupBox2.Controls.Add(cb_CH06);
            groupBox2.Controls.Add(cb_CHAll);
            groupBox2.Controls.Add(cb_CH05);
            groupBox2.Controls.Add(cb_CH04);
            groupBox2.Controls.Add(cb_CH03);
            groupBox2.Controls.Add(cb_CH02);
            groupBox2.Controls.Add(cb_CH01);
            groupBox2.Location = new Point(996, 326);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(245, 238);
            groupBox2.TabIndex = 25;
            groupBox2.TabStop = false;
            groupBox2.Text = "变送器";
            // 
            // chGroup
            // 
            chGroup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            chGroup.FormattingEnabled = true;
            chGroup.Items.AddRange(new object[] { "01~30", "31~60", "61~90", "91~120", "121~150", "151~180", "181~210", "211~240" });
            chGroup.Location = new Point(120, 27);
            chGroup.Name = "chGroup";
            chGroup.Size = new Size(76, 22);
            chGroup.TabIndex = 57;
            chGroup.SelectedIndexChanged += chGroup_SelectedIndexChanged;
            // 
            // cb_CH32
            // 
            cb_CH32.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH32.AutoSize = true;
            cb_CH32.Location = new Point(57, 207);
            cb_CH32.Name = "cb_CH32";
            cb_CH32.Size = new Size(40, 18);
            cb_CH32.TabIndex = 56;
            cb_CH32.Text = "32";
            cb_CH32.UseVisualStyleBackColor = true;
            cb_CH32.Visible = false;
            cb_CH32.Click += cb_CH_Click;
            // 
            // cb_CH31
            // 
            cb_CH31.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH31.AutoSize = true;
            cb_CH31.Location = new Point(9, 207);
            cb_CH31.Name = "cb_CH31";
            cb_CH31.Size = new Size(40, 18);
            cb_CH31.TabIndex = 55;
            cb_CH31.Text = "31";
            cb_CH31.UseVisualStyleBackColor = true;
            cb_CH31.Visible = false;
            cb_CH31.Click += cb_CH_Click;
            // 
            // cb_CH30
            // 
            cb_CH30.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH30.AutoSize = true;
            cb_CH30.Location = new Point(201, 183);
            cb_CH30.Name = "cb_CH30";
            cb_CH30.Size = new Size(40, 18);
            cb_CH30.TabIndex = 54;
            cb_CH30.Text = "30";
            cb_CH30.UseVisualStyleBackColor = true;
            cb_CH30.Visible = false;
            cb_CH30.Click += cb_CH_Click;
            // 
            // cb_CH29
            // 
            cb_CH29.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH29.AutoSize = true;
            cb_CH29.Location = new Point(153, 183);
            cb_CH29.Name = "cb_CH29";
            cb_CH29.Size = new Size(40, 18);
            cb_CH29.TabIndex = 53;
            cb_CH29.Text = "29";
            cb_CH29.UseVisualStyleBackColor = true;
            cb_CH29.Visible = false;
            cb_CH29.Click += cb_CH_Click;
            // 
            // cb_CH28
            // 
            cb_CH28.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH28.AutoSize = true;
            cb_CH28.Location = new Point(105, 183);
            cb_CH28.Name = "cb_CH28";
            cb_CH28.Size = new Size(40, 18);
            cb_CH28.TabIndex = 52;
            cb_CH28.Text = "28";
            cb_CH28.UseVisualStyleBackColor = true;
            cb_CH28.Visible = false;
            cb_CH28.Click += cb_CH_Click;
            // 
            // cb_CH27
            // 
            cb_CH27.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH27.AutoSize = true;
            cb_CH27.Location = new Point(57, 183);
            cb_CH27.Name = "cb_CH27";
            cb_CH27.Size = new Size(40, 18);
            cb_CH27.TabIndex = 51;
            cb_CH27.Text = "27";
            cb_CH27.UseVisualStyleBackColor = true;
            cb_CH27.Visible = false;
            cb_CH27.Click += cb_CH_Click;
            // 
            // cb_CH26
            // 
            cb_CH26.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH26.AutoSize = true;
            cb_CH26.Location = new Point(9, 183);
            cb_CH26.Name = "cb_CH26";
            cb_CH26.Size = new Size(40, 18);
            cb_CH26.TabIndex = 50;
            cb_CH26.Text = "26";
            cb_CH26.UseVisualStyleBackColor = true;
            cb_CH26.Visible = false;
            cb_CH26.Click += cb_CH_Click;
            // 
            // cb_CH25
            // 
            cb_CH25.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH25.AutoSize = true;
            cb_CH25.Location = new Point(201, 159);
            cb_CH25.Name = "cb_CH25";
            cb_CH25.Size = new Size(40, 18);
            cb_CH25.TabIndex = 49;
            cb_CH25.Text = "25";
            cb_CH25.UseVisualStyleBackColor = true;
            cb_CH25.Visible = false;
            cb_CH25.Click += cb_CH_Click;
            // 
            // cb_CH24
            // 
            cb_CH24.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH24.AutoSize = true;
            cb_CH24.Location = new Point(153, 159);
            cb_CH24.Name = "cb_CH24";
            cb_CH24.Size = new Size(40, 18);
            cb_CH24.TabIndex = 48;
            cb_CH24.Text = "24";
            cb_CH24.UseVisualStyleBackColor = true;
            cb_CH24.Visible = false;
            cb_CH24.Click += cb_CH_Click;
            // 
            // cb_CH23
            // 
            cb_CH23.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH23.AutoSize = true;
            cb_CH23.Location = new Point(105, 159);
            cb_CH23.Name = "cb_CH23";
            cb_CH23.Size = new Size(40, 18);
            cb_CH23.TabIndex = 47;
            cb_CH23.Text = "23";
            cb_CH23.UseVisualStyleBackColor = true;
            cb_CH23.Visible = false;
            cb_CH23.Click += cb_CH_Click;
            // 
            // cb_CH22
            // 
            cb_CH22.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH22.AutoSize = true;
            cb_CH22.Location = new Point(57, 159);
            cb_CH22.Name = "cb_CH22";
            cb_CH22.Size = new Size(40, 18);
            cb_CH22.TabIndex = 46;
            cb_CH22.Text = "22";
            cb_CH22.UseVisualStyleBackColor = true;
            cb_CH22.Visible = false;
            cb_CH22.Click += cb_CH_Click;
            // 
            // cb_CH21
            // 
            cb_CH21.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH21.AutoSize = true;
            cb_CH21.Location = new Point(9, 159);
            cb_CH21.Name = "cb_CH21";
            cb_CH21.Size = new Size(40, 18);
            cb_CH21.TabIndex = 45;
            cb_CH21.Text = "21";
            cb_CH21.UseVisualStyleBackColor = true;
            cb_CH21.Visible = false;
            cb_CH21.Click += cb_CH_Click;
            // 
            // cb_CH20
            // 
            cb_CH20.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH20.AutoSize = true;
            cb_CH20.Location = new Point(201, 135);
            cb_CH20.Name = "cb_CH20";
            cb_CH20.Size = new Size(40, 18);
            cb_CH20.TabIndex = 44;
            cb_CH20.Text = "20";
            cb_CH20.UseVisualStyleBackColor = true;
            cb_CH20.Visible = false;
            cb_CH20.Click += cb_CH_Click;
            // 
            // cb_CH19
            // 
            cb_CH19.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH19.AutoSize = true;
            cb_CH19.Location = new Point(153, 135);
            cb_CH19.Name = "cb_CH19";
            cb_CH19.Size = new Size(40, 18);
            cb_CH19.TabIndex = 43;
            cb_CH19.Text = "19";
            cb_CH19.UseVisualStyleBackColor = true;
            cb_CH19.Visible = false;
            cb_CH19.Click += cb_CH_Click;
            // 
            // cb_CH18
            // 
            cb_CH18.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH18.AutoSize = true;
            cb_CH18.Location = new Point(105, 135);
            cb_CH18.Name = "cb_CH18";
            cb_CH18.Size = new Size(40, 18);
            cb_CH18.TabIndex = 42;
            cb_CH18.Text = "18";
            cb_CH18.UseVisualStyleBackColor = true;
            cb_CH18.Visible = false;
            cb_CH18.Click += cb_CH_Click;
            // 
            // cb_CH17
            // 
            cb_CH17.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH17.AutoSize = true;
            cb_CH17.Location = new Point(57, 135);
            cb_CH17.Name = "cb_CH17";
            cb_CH17.Size = new Size(40, 18);
            cb_CH17.TabIndex = 41;
            cb_CH17.Text = "17";
            cb_CH17.UseVisualStyleBackColor = true;
            cb_CH17.Visible = false;
            cb_CH17.Click += cb_CH_Click;
            // 
            // cb_CH16
            // 
            cb_CH16.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH16.AutoSize = true;
            cb_CH16.Location = new Point(9, 135);
            cb_CH16.Name = "cb_CH16";
            cb_CH16.Size = new Size(40, 18);
            cb_CH16.TabIndex = 40;
            cb_CH16.Text = "16";
            cb_CH16.UseVisualStyleBackColor = true;
            cb_CH16.Visible = false;
            cb_CH16.Click += cb_CH_Click;
            // 
            // cb_CH15
            // 
            cb_CH15.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH15.AutoSize = true;
            cb_CH15.Location = new Point(201, 111);
            cb_CH15.Name = "cb_CH15";
            cb_CH15.Size = new Size(40, 18);
            cb_CH15.TabIndex = 39;
            cb_CH15.Text = "15";
            cb_CH15.UseVisualStyleBackColor = true;
            cb_CH15.Visible = false;
            cb_CH15.Click += cb_CH_Click;
            // 
            // cb_CH14
            // 
            cb_CH14.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH14.AutoSize = true;
            cb_CH14.Location = new Point(153, 111);
            cb_CH14.Name = "cb_CH14";
            cb_CH14.Size = new Size(40, 18);
            cb_CH14.TabIndex = 38;
            cb_CH14.Text = "14";
            cb_CH14.UseVisualStyleBackColor = true;
            cb_CH14.Visible = false;
            cb_CH14.Click += cb_CH_Click;
            // 
            // cb_CH13
            // 
            cb_CH13.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH13.AutoSize = true;
            cb_CH13.Location = new Point(105, 111);
            cb_CH13.Name = "cb_CH13";
            cb_CH13.Size = new Size(40, 18);
            cb_CH13.TabIndex = 37;
            cb_CH13.Text = "13";
            cb_CH13.UseVisualStyleBackColor = true;
            cb_CH13.Visible = false;
            cb_CH13.Click += cb_CH_Click;
            // 
            // cb_CH12
            // 
            cb_CH12.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH12.AutoSize = true;
            cb_CH12.Location = new Point(57, 111);
            cb_CH12.Name = "cb_CH12";
            cb_CH12.Size = new Size(40, 18);
            cb_CH12.TabIndex = 36;
            cb_CH12.Text = "12";
            cb_CH12.UseVisualStyleBackColor = true;
            cb_CH12.Visible = false;
            cb_CH12.Click += cb_CH_Click;
            // 
            // cb_CH11
            // 
            cb_CH11.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH11.AutoSize = true;
            cb_CH11.Location = new Point(9, 111);
            cb_CH11.Name = "cb_CH11";
            cb_CH11.Size = new Size(40, 18);
            cb_CH11.TabIndex = 35;
            cb_CH11.Text = "11";
            cb_CH11.UseVisualStyleBackColor = true;
            cb_CH11.Visible = false;
            cb_CH11.Click += cb_CH_Click;
            // 
            // cb_CH10
            // 
            cb_CH10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH10.AutoSize = true;
            cb_CH10.Location = new Point(201, 87);
            cb_CH10.Name = "cb_CH10";
            cb_CH10.Size = new Size(40, 18);
            cb_CH10.TabIndex = 34;
            cb_CH10.Text = "10";
            cb_CH10.UseVisualStyleBackColor = true;
            cb_CH10.Visible = false;
            cb_CH10.Click += cb_CH_Click;
            // 
            // cb_CH09
            // 
            cb_CH09.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH09.AutoSize = true;
            cb_CH09.Location = new Point(153, 87);
            cb_CH09.Name = "cb_CH09";
            cb_CH09.Size = new Size(40, 18);
            cb_CH09.TabIndex = 33;
            cb_CH09.Text = "09";
            cb_CH09.UseVisualStyleBackColor = true;
            cb_CH09.Visible = false;
            cb_CH09.Click += cb_CH_Click;
            // 
            // cb_CH08
            // 
            cb_CH08.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH08.AutoSize = true;
            cb_CH08.Location = new Point(105, 87);
            cb_CH08.Name = "cb_CH08";
            cb_CH08.Size = new Size(40, 18);
            cb_CH08.TabIndex = 32;
            cb_CH08.Text = "08";
            cb_CH08.UseVisualStyleBackColor = true;
            cb_CH08.Visible = false;
            cb_CH08.Click += cb_CH_Click;
            // 
            // cb_CH07
            // 
            cb_CH07.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH07.AutoSize = true;
            cb_CH07.Location = new Point(57, 87);
            cb_CH07.Name = "cb_CH07";
            cb_CH07.Size = new Size(40, 18);
            cb_CH07.TabIndex = 31;
            cb_CH07.Text = "07";
            cb_CH07.UseVisualStyleBackColor = true;
            cb_CH07.Visible = false;
            cb_CH07.Click += cb_CH_Click;
            // 
            // cb_CH06
            // 
            cb_CH06.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH06.AutoSize = true;
            cb_CH06.Location = new Point(9, 87);
            cb_CH06.Name = "cb_CH06";
            cb_CH06.Size = new Size(40, 18);
            cb_CH06.TabIndex = 30;
            cb_CH06.Text = "06";
            cb_CH06.UseVisualStyleBackColor = true;
            cb_CH06.Visible = false;
            cb_CH06.Click += cb_CH_Click;
            // 
            // cb_CHAll
            // 
            cb_CHAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CHAll.AutoSize = true;
            cb_CHAll.Location = new Point(9, 29);
            cb_CHAll.Name = "cb_CHAll";
            cb_CHAll.Size = new Size(50, 18);
            cb_CHAll.TabIndex = 29;
            cb_CHAll.Text = "全选";
            cb_CHAll.UseVisualStyleBackColor = true;
            cb_CHAll.Click += cb_CHAll_Click;
            // 
            // cb_CH05
            // 
            cb_CH05.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH05.AutoSize = true;
            cb_CH05.Location = new Point(201, 63);
            cb_CH05.Name = "cb_CH05";
            cb_CH05.Size = new Size(40, 18);
            cb_CH05.TabIndex = 28;
            cb_CH05.Text = "05";
            cb_CH05.UseVisualStyleBackColor = true;
            cb_CH05.Visible = false;
            cb_CH05.Click += cb_CH_Click;
            // 
            // cb_CH04
            // 
            cb_CH04.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH04.AutoSize = true;
            cb_CH04.Location = new Point(153, 63);
            cb_CH04.Name = "cb_CH04";
            cb_CH04.Size = new Size(40, 18);
            cb_CH04.TabIndex = 27;
            cb_CH04.Text = "04";
            cb_CH04.UseVisualStyleBackColor = true;
            cb_CH04.Visible = false;
            cb_CH04.Click += cb_CH_Click;
            // 
            // cb_CH03
            // 
            cb_CH03.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH03.AutoSize = true;
            cb_CH03.Location = new Point(105, 63);
            cb_CH03.Name = "cb_CH03";
            cb_CH03.Size = new Size(40, 18);
            cb_CH03.TabIndex = 26;
            cb_CH03.Text = "03";
            cb_CH03.UseVisualStyleBackColor = true;
            cb_CH03.Visible = false;
            cb_CH03.Click += cb_CH_Click;
            // 
            // cb_CH02
            // 
            cb_CH02.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH02.AutoSize = true;
            cb_CH02.Location = new Point(57, 63);
            cb_CH02.Name = "cb_CH02";
            cb_CH02.Size = new Size(40, 18);
            cb_CH02.TabIndex = 25;
            cb_CH02.Text = "02";
            cb_CH02.UseVisualStyleBackColor = true;
            cb_CH02.Visible = false;
            cb_CH02.Click += cb_CH_Click;
            // 
            // cb_CH01
            // 
            cb_CH01.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_CH01.AutoSize = true;
            cb_CH01.Location = new Point(9, 63);
            cb_CH01.Name = "cb_CH01";
            cb_CH01.Size = new Size(40, 18);
            cb_CH01.TabIndex = 24;
            cb_CH01.Text = "01";
            cb_CH01.UseVisualStyleBackColor = true;
            cb_CH01.Visible = false;
            cb_CH01.Click += cb_CH_Click;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Location = new Point(996, 15);
            label1.Name = "label1";
            label1.Size = new Size(35, 14);
            label1.TabIndex = 27;
            label1.Text = "文件:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            groupBox1.Controls.Add(cb_T4);
            groupBox1.Controls.Add(cb_T5);
            groupBox1.Controls.Add(cb_TAll);
            groupBox1.Controls.Add(cb_T1);
            groupBox1.Controls.Add(cb_T2);
            groupBox1.Controls.Add(cb_T3);
            groupBox1.Location = new Point(996, 89);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(245, 118);
            groupBox1.TabIndex = 24;
            groupBox1.TabStop = false;
            groupBox1.Text = "温度(℃)";
            // 
            // cb_T4
            // 
            cb_T4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_T4.ForeColor = Color.DarkGoldenrod;
            cb_T4.Location = new Point(9, 86);
            cb_T4.Name = "cb_T4";
            cb_T4.Size = new Size(66, 18);
            cb_T4.TabIndex = 25;
            cb_T4.Text = "T4";
            cb_T4.UseVisualStyleBackColor = true;
            cb_T4.Visible = false;
            cb_T4.Click += cb_T_Click;
            // 
            // cb_T5
            // 
            cb_T5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_T5.ForeColor = Color.Crimson;
            cb_T5.Location = new Point(93, 86);
            cb_T5.Name = "cb_T5";
            cb_T5.Size = new Size(66, 18);
            cb_T5.TabIndex = 26;
            cb_T5.Text = "T5";
            cb_T5.UseVisualStyleBackColor = true;
            cb_T5.Visible = false;
            cb_T5.Click += cb_T_Click;
            // 
            // cb_TAll
            // 
            cb_TAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_TAll.Location = new Point(9, 28);
            cb_TAll.Name = "cb_TAll";
            cb_TAll.Size = new Size(75, 18);
            cb_TAll.TabIndex = 24;
            cb_TAll.Text = "全选";
            cb_TAll.UseVisualStyleBackColor = true;
            cb_TAll.Click += cb_TAll_Click;
            // 
            // cb_T1
            // 
            cb_T1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_T1.ForeColor = Color.Blue;
            cb_T1.Location = new Point(9, 59);
            cb_T1.Name = "cb_T1";
            cb_T1.Size = new Size(66, 18);
            cb_T1.TabIndex = 17;
            cb_T1.Text = "T1";
            cb_T1.UseVisualStyleBackColor = true;
            cb_T1.Visible = false;
            cb_T1.Click += cb_T_Click;
            // 
            // cb_T2
            // 
            cb_T2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_T2.ForeColor = Color.Black;
            cb_T2.Location = new Point(93, 59);
            cb_T2.Name = "cb_T2";
            cb_T2.Size = new Size(66, 18);
            cb_T2.TabIndex = 18;
            cb_T2.Text = "T2";
            cb_T2.UseVisualStyleBackColor = true;
            cb_T2.Visible = false;
            cb_T2.Click += cb_T_Click;
            // 
            // cb_T3
            // 
            cb_T3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cb_T3.ForeColor = Color.DarkViolet;
            cb_T3.Location = new Point(170, 59);
            cb_T3.Name = "cb_T3";
            cb_T3.Size = new Size(66, 18);
            cb_T3.TabIndex = 19;
            cb_T3.Text = "T3";
            cb_T3.UseVisualStyleBackColor = true;
            cb_T3.Visible = false;
            cb_T3.Click += cb_T_Click;
            // 
            // Report
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1253, 702);
            Controls.Add(panel1);
            DoubleBuffered = true;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimizeBox = false;
            Name = "Report";
            StartPosition = FormStartPosition.CenterParent;
            Text = "数据曲线";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)Curve1).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
