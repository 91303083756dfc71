/*
 * Loads saved parameters from an Excel workbook into the form's controls and into the shared
 * PubData calibration and test settings. LoadData opens the file at path plus mFileName, falls
 * back to ParamSetDefault when it is absent, and passes the parsed workbook to
 * LoadDataFromWorkbook. All values sit in row 1 of one sheet and are read in a fixed order with a
 * single running column index, so the order of reads here decides which column each value comes
 * from. When the row holds more cells than mParamFieldHead has entries, the load sets
 * mbRebuildFile, and LoadData then deletes the file and writes it again through SaveData.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.IO.Ports;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using FenvoVel;

namespace QuanoDex
{
    public partial class Parameter : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fills the controls from row 1 of the sheet named "参数" and copies the parsed ranges and
        /// counts into PubData as it goes. If the sheet is missing or has fewer than two rows,
        /// nothing is changed.
        /// </summary>
        public void LoadDataFromWorkbook(IWorkbook workbook)
        {
            // The loops below index these arrays up to the PubData count constants, so each array
            // needs at least that many entries. A shorter one throws and ends the load through the
            // catch.
            ComboBox[] pbxs_fields = {paramFaultLvl, paramIEXC1, paramGainP, paramOdrP};
            TextBox[] ptbx_calib_temp = {calibTemp1, calibTemp2, calibTemp3};
            TextBox[] ptbx_test_temp = {testTemp1, testTemp2, testTemp3, testTemp4, testTemp5};
            TextBox[] ptbx_calib_ao = {calibAO1, calibAO2, calibAO3};
            TextBox[] ptbx_test_ao = {testAO1, testAO2, testAO3, testAO4, testAO5};
            TextBox[] ptbx_calib_pres1 = {calibPres1_1, calibPres1_2, calibPres1_3, calibPres1_4};
            TextBox[] ptbx_test_pres1 = {testPres1_1, testPres1_2, testPres1_3, testPres1_4, testPres1_5};
            TextBox[] ptbx_calib_pres2 = { calibPres2_1, calibPres2_2, calibPres2_3, calibPres2_4 };
            TextBox[] ptbx_test_pres2 = { testPres2_1, testPres2_2, testPres2_3, testPres2_4, testPres2_5 };
            TextBox[] ptbx_calib_pres3 = { calibPres3_1, calibPres3_2, calibPres3_3, calibPres3_4 };
            TextBox[] ptbx_test_pres3 = { testPres3_1, testPres3_2, testPres3_3, testPres3_4, testPres3_5 };
            TextBox[] ptbx_calib_pres4 = { calibPres4_1, calibPres4_2, calibPres4_3, calibPres4_4 };
            TextBox[] ptbx_test_pres4 = { testPres4_1, testPres4_2, testPres4_3, testPres4_4, testPres4_5 };
            TextBox[] ptbx_calib_pres5 = { calibPres5_1, calibPres5_2, calibPres5_3, calibPres5_4 };
            TextBox[] ptbx_test_pres5 = { testPres5_1, testPres5_2, testPres5_3, testPres5_4, testPres5_5 };
            ISheet tsheet;
            IRow trow;
            // j is the running column index and every read uses j++, so a value's column is the
            // number of reads before it. For example, the four combo fields take columns 0 to 3
            // and the first calibration temperature is column 4.
            int i, j = 0;

            // Cleared first so a flag left set by an earlier call cannot cause a rebuild after
            // this load.
            mbRebuildFile = false;
            try
            {
                tsheet = workbook.GetSheet("参数");
                if (tsheet != null && tsheet.LastRowNum >= 1)
                {
                    trow = tsheet.GetRow(1);
                    // Only a row longer than the header list is flagged. A shorter row is not
                    // flagged here, but reading past its last cell throws and ends the load in the
                    // catch.
                    if (trow.Cells.Count > mParamFieldHead.Length)//根据是否出现多余数据判断是否需要重新生成文件
                        mbRebuildFile = true;

                    for (i = 0; i < pbxs_fields.Length; i++)
                    {
                        // Clearing SelectedItem first drops any earlier selection before the cell
                        // text is shown.
                        pbxs_fields[i].SelectedItem=null;
                        pbxs_fields[i].Text = trow.Cells[j++].ToString();
                    }

                    // The calibration temperature count is not stored in the row; it is the number
                    // of non-empty boxes. For example, cells "25", "60" and "" give tempNum 2. The
                    // reset to 0 is needed because the loop only increments it.
                    PubData.Calib.tempNum = 0;
                    for (i = 0; i < PubData.CALIB_TEMP_NUM; i++)
                    {
                        ptbx_calib_temp[i].Text = trow.Cells[j++].ToString();
                        if (ptbx_calib_temp[i].Text != "")
                            PubData.Calib.tempNum++;
                    }
                    // For the test temperatures, the lower bound, upper bound and count columns
                    // come before the per-point values.
                    testTempLo.Text = trow.Cells[j++].ToString();
                    testTempUp.Text = trow.Cells[j++].ToString();
                    testTempNum.SelectedItem = null;
                    testTempNum.Text = trow.Cells[j++].ToString();
                    for (i = 0; i < PubData.TEST_TEMP_NUM; i++)
                    {
                        ptbx_test_temp[i].Text = trow.Cells[j++].ToString();
                    }
                    // The TryParse results are ignored. On failure the out field is set to 0, so
                    // an empty or non-numeric box stores 0 in PubData rather than keeping its old
                    // value.
                    float.TryParse(testTempLo.Text, out PubData.Test.tempLower);
                    float.TryParse(testTempUp.Text, out PubData.Test.tempUpper);
                    int.TryParse(testTempNum.Text, out PubData.Test.tempNum);

                    // Unlike the temperature count, the calibration current count is read from its
                    // own column and is not derived from the filled boxes.
                    calibAoNum.SelectedItem = null;
                    calibAoNum.Text = trow.Cells[j++].ToString();
                    for (i = 0; i < PubData.CALIB_CURRENT_NUM; i++)
                    {
                        ptbx_calib_ao[i].Text = trow.Cells[j++].ToString();
                    }
                    int.TryParse(calibAoNum.Text, out PubData.Calib.currentNum);
                    testAoLo.Text = trow.Cells[j++].ToString();
                    testAoUp.Text = trow.Cells[j++].ToString();
                    testAoNum.SelectedItem = null;
                    testAoNum.Text = trow.Cells[j++].ToString();
                    for (i = 0; i < PubData.TEST_CURRENT_NUM; i++)
                    {
                        ptbx_test_ao[i].Text = trow.Cells[j++].ToString();
                    }
                    // The test current settings follow the same layout as the test temperatures:
                    // lower, upper, count, then the points.
                    float.TryParse(testAoUp.Text,out PubData.Test.currentUpper);
                    float.TryParse(testAoLo.Text, out PubData.Test.currentLower);
                    int.TryParse(testAoNum.Text, out PubData.Test.currentNum);

                    //通道1
                    deviceLRV1.Text = trow.Cells[j++].ToString();
                    deviceURV1.Text = trow.Cells[j++].ToString();
                    // Each channel block reads device LRV/URV, calibration LRV/URV, count and
                    // points, then test LRV/URV, count and points. The device range goes only to
                    // the text boxes. With CALIB_PRES_NUM 4 and TEST_PRES_NUM 5, as the array
                    // sizes allow, a channel spans 17 columns.
                    calibLRV1.Text = trow.Cells[j++].ToString();
                    calibURV1.Text = trow.Cells[j++].ToString();
                    calibPresNum1.SelectedItem = null;
                    // Cells[j] picks the j-th cell present in the row, while GetCell(j) picks
                    // column j. The two agree only when no earlier cell in the row is absent. An
                    // absent cell makes GetCell return null, and the ToString call then throws
                    // into the catch.
                    calibPresNum1.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.CALIB_PRES_NUM; i++)
                        ptbx_calib_pres1[i].Text = trow.GetCell(j++).ToString();
                    // Channel 1 is stored at index 0 of the PubData pressure arrays. Channels 2 to
                    // 5 use indexes 1 to 4.
                    float.TryParse(calibURV1.Text, out PubData.Calib.presUpper[0]);
                    float.TryParse(calibLRV1.Text, out PubData.Calib.presLower[0]);
                    int.TryParse(calibPresNum1.Text, out PubData.Calib.presNum[0]);
                    testLRV1.Text = trow.GetCell(j++).ToString();
                    testURV1.Text = trow.GetCell(j++).ToString();

                    testPresNum1.SelectedItem = null;
                    testPresNum1.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.TEST_PRES_NUM; i++)
                        ptbx_test_pres1[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(testURV1.Text, out PubData.Test.presUpper[0]);
                    float.TryParse(testLRV1.Text, out PubData.Test.presLower[0]);
                    int.TryParse(testPresNum1.Text, out PubData.Test.presNum[0]);

                    //通道2
                    deviceLRV2.Text = trow.Cells[j++].ToString();
                    deviceURV2.Text = trow.Cells[j++].ToString();
                    // Same layout as channel 1, stored at PubData index 1.
                    calibLRV2.Text = trow.Cells[j++].ToString();
                    calibURV2.Text = trow.Cells[j++].ToString();
                    calibPresNum2.SelectedItem = null;
                    calibPresNum2.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.CALIB_PRES_NUM; i++)
                        ptbx_calib_pres2[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(calibURV2.Text, out PubData.Calib.presUpper[1]);
                    float.TryParse(calibLRV2.Text, out PubData.Calib.presLower[1]);
                    int.TryParse(calibPresNum2.Text, out PubData.Calib.presNum[1]);
                    testLRV2.Text = trow.GetCell(j++).ToString();
                    testURV2.Text = trow.GetCell(j++).ToString();

                    testPresNum2.SelectedItem = null;
                    testPresNum2.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.TEST_PRES_NUM; i++)
                        ptbx_test_pres2[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(testURV2.Text, out PubData.Test.presUpper[1]);
                    float.TryParse(testLRV2.Text, out PubData.Test.presLower[1]);
                    int.TryParse(testPresNum2.Text, out PubData.Test.presNum[1]);

                    //通道3
                    deviceLRV3.Text = trow.Cells[j++].ToString();
                    deviceURV3.Text = trow.Cells[j++].ToString();
                    // Same layout as channel 1, stored at PubData index 2.
                    calibLRV3.Text = trow.Cells[j++].ToString();
                    calibURV3.Text = trow.Cells[j++].ToString();
                    calibPresNum3.SelectedItem = null;
                    calibPresNum3.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.CALIB_PRES_NUM; i++)
                        ptbx_calib_pres3[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(calibURV3.Text, out PubData.Calib.presUpper[2]);
                    float.TryParse(calibLRV3.Text, out PubData.Calib.presLower[2]);
                    int.TryParse(calibPresNum3.Text, out PubData.Calib.presNum[2]);
                    testLRV3.Text = trow.GetCell(j++).ToString();
                    testURV3.Text = trow.GetCell(j++).ToString();

                    testPresNum3.SelectedItem = null;
                    testPresNum3.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.TEST_PRES_NUM; i++)
                        ptbx_test_pres3[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(testURV3.Text, out PubData.Test.presUpper[2]);
                    float.TryParse(testLRV3.Text, out PubData.Test.presLower[2]);
                    int.TryParse(testPresNum3.Text, out PubData.Test.presNum[2]);

                    //通道4
                    deviceLRV4.Text = trow.Cells[j++].ToString();
                    deviceURV4.Text = trow.Cells[j++].ToString();
                    // Same layout as channel 1, stored at PubData index 3.
                    calibLRV4.Text = trow.Cells[j++].ToString();
                    calibURV4.Text = trow.Cells[j++].ToString();
                    calibPresNum4.SelectedItem = null;
                    calibPresNum4.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.CALIB_PRES_NUM; i++)
                        ptbx_calib_pres4[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(calibURV4.Text, out PubData.Calib.presUpper[3]);
                    float.TryParse(calibLRV4.Text, out PubData.Calib.presLower[3]);
                    int.TryParse(calibPresNum4.Text, out PubData.Calib.presNum[3]);
                    testLRV4.Text = trow.GetCell(j++).ToString();
                    testURV4.Text = trow.GetCell(j++).ToString();

                    testPresNum4.SelectedItem = null;
                    testPresNum4.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.TEST_PRES_NUM; i++)
                        ptbx_test_pres4[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(testURV4.Text, out PubData.Test.presUpper[3]);
                    float.TryParse(testLRV4.Text, out PubData.Test.presLower[3]);
                    int.TryParse(testPresNum4.Text, out PubData.Test.presNum[3]);

                    //通道5
                    deviceLRV5.Text = trow.Cells[j++].ToString();
                    deviceURV5.Text = trow.Cells[j++].ToString();
                    // Same layout as channel 1, stored at PubData index 4.
                    calibLRV5.Text = trow.Cells[j++].ToString();
                    calibURV5.Text = trow.Cells[j++].ToString();
                    calibPresNum5.SelectedItem = null;
                    calibPresNum5.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.CALIB_PRES_NUM; i++)
                        ptbx_calib_pres5[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(calibURV5.Text, out PubData.Calib.presUpper[4]);
                    float.TryParse(calibLRV5.Text, out PubData.Calib.presLower[4]);
                    int.TryParse(calibPresNum5.Text, out PubData.Calib.presNum[4]);
                    testLRV5.Text = trow.GetCell(j++).ToString();
                    testURV5.Text = trow.GetCell(j++).ToString();

                    testPresNum5.SelectedItem = null;
                    testPresNum5.Text = trow.GetCell(j++).ToString();
                    for (i = 0; i < PubData.TEST_PRES_NUM; i++)
                        ptbx_test_pres5[i].Text = trow.GetCell(j++).ToString();
                    float.TryParse(testURV5.Text, out PubData.Test.presUpper[4]);
                    float.TryParse(testLRV5.Text, out PubData.Test.presLower[4]);
                    int.TryParse(testPresNum5.Text, out PubData.Test.presNum[4]);

                    // The last five columns are read as Excel boolean cell values rather than
                    // text, and they set the option checkboxes.
                    ckOptWrParams.Checked = trow.Cells[j++].BooleanCellValue;
                    ckOptCalibCurrent.Checked = trow.Cells[j++].BooleanCellValue;
                    ckOptCalibPres.Checked = trow.Cells[j++].BooleanCellValue;
                    ckOptTestCurrent.Checked = trow.Cells[j++].BooleanCellValue;
                    ckOptTestPres.Checked = trow.Cells[j++].BooleanCellValue;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception ends the load early. Controls and PubData fields read before it
                // keep their new values, and later ones keep their old values. mbRebuildFile is
                // cleared, so the file is not rewritten from a partial load.
                mbRebuildFile = false;
                Log.Write("load param from workbook fail: " + ex.Message, MsgType.Information);
            }
        }

        /// <summary>
        /// path is joined to mFileName by plain concatenation, so it must already end with a
        /// directory separator. For example, "D:\\cfg\\" works and "D:\\cfg" does not.
        /// </summary>
        public void LoadData(string path)
        {
            string fullname = path + mFileName;
            try
            {
                // A missing file is not an error; ParamSetDefault fills in the defaults instead,
                // and no file is created here.
                if (File.Exists(fullname))
                {
                    // FileShare.ReadWrite lets the file open even while another process has it
                    // open for writing.
                    // The workbook has already been read from the stream by the constructor, so
                    // the stream is closed before the sheet is used.
                    using (FileStream fp = new FileStream(fullname, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // The file is parsed as XLSX only. A file in another format fails here and
                        // is only logged by the outer catch, with the controls left unchanged.
                        mIWorkbook = new XSSFWorkbook(fp);
                    }
                    LoadDataFromWorkbook(mIWorkbook);
                    // The rebuild runs only after a complete load, because the catch in
                    // LoadDataFromWorkbook clears the flag on failure. The flag is reset, then the
                    // old file and the in-memory workbook are dropped, and SaveData is called with
                    // the same path.
                    if (mbRebuildFile)
                    {
                        mbRebuildFile = false;
                        File.Delete(fullname);
                        mIWorkbook = null;
                        SaveData(path);
                    }
                }
                else
                    ParamSetDefault();
            }
            catch (System.Exception ex)
            {
                // Errors from opening, parsing, deleting or saving are only logged, so a failed
                // load never reaches the caller and the form keeps whatever values it had.
                Log.Write("load param fail: " + ex.Message, MsgType.Information);
            }
        }
    }
}
