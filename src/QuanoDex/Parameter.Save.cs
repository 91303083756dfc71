/*
 * Copies the parameter form's inputs to two places at once: a row of an NPOI workbook sheet and
 * the shared PubData settings, and can then write the workbook to disk. SaveData creates the
 * workbook on first use and calls SaveDataToWorkbook to fill it. It writes the file only when
 * filling succeeded. SaveDataToWorkbook walks a fixed column order, writing each control's text to
 * the next cell and parsing the same text into PubData, so the column layout and the field order
 * must change together. UpdateSelectOption reparses the temperature lists and rebuilds the
 * per-step CalibProgress states from the option checkboxes without touching any workbook, while
 * the four Get...Str methods map a stored index to display text.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenvoVel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;

namespace QuanoDex
{
    public partial class Parameter : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fills row 1 of the sheet, under the header row 0, with 117 values in a fixed order and
        /// mirrors each into PubData. Returns false and logs if anything throws. PubData fields
        /// assigned before an exception keep their new values, so a failed call can leave PubData
        /// partly updated.
        /// </summary>
        public bool SaveDataToWorkbook(NPOI.SS.UserModel.IWorkbook workbook)
        {
            // These arrays fix the order in which the text boxes map to columns and to PubData
            // array slots. Calibration lists hold three or four boxes and test lists hold five.
            TextBox[] calibTempEdit = new TextBox[] { calibTemp1, calibTemp2, calibTemp3 };
            TextBox[] testTempEdit = new TextBox[] { testTemp1, testTemp2, testTemp3, testTemp4, testTemp5 };

            TextBox[] calibCurrentEdit = new TextBox[] { calibAO1, calibAO2, calibAO3 };
            TextBox[] testCurrentEdit = new TextBox[] { testAO1, testAO2, testAO3, testAO4, testAO5 };

            TextBox[] calibPres1Edit = new TextBox[] { calibPres1_1, calibPres1_2, calibPres1_3, calibPres1_4 };
            TextBox[] testPres1Edit = new TextBox[] { testPres1_1, testPres1_2, testPres1_3, testPres1_4, testPres1_5 };

            TextBox[] calibPres2Edit = new TextBox[] { calibPres2_1, calibPres2_2, calibPres2_3, calibPres2_4 };
            TextBox[] testPres2Edit = new TextBox[] { testPres2_1, testPres2_2, testPres2_3, testPres2_4, testPres2_5 };

            TextBox[] calibPres3Edit = new TextBox[] { calibPres3_1, calibPres3_2, calibPres3_3, calibPres3_4 };
            TextBox[] testPres3Edit = new TextBox[] { testPres3_1, testPres3_2, testPres3_3, testPres3_4, testPres3_5 };

            TextBox[] calibPres4Edit = new TextBox[] { calibPres4_1, calibPres4_2, calibPres4_3, calibPres4_4 };
            TextBox[] testPres4Edit = new TextBox[] { testPres4_1, testPres4_2, testPres4_3, testPres4_4, testPres4_5 };

            TextBox[] calibPres5Edit = new TextBox[] { calibPres5_1, calibPres5_2, calibPres5_3, calibPres5_4 };
            TextBox[] testPres5Edit = new TextBox[] { testPres5_1, testPres5_2, testPres5_3, testPres5_4, testPres5_5 };

            NPOI.SS.UserModel.ISheet sheet;
            NPOI.SS.UserModel.IRow headRow, paramRow;
            // Stays false unless every step in the try block completes.
            bool ret = false;
            int paramIdx;
            // Running column index shared by every write below. Each write advances it by one, so
            // inserting or removing a field shifts all later columns.
            int idx = 0;


            try
            {
                sheet = workbook.GetSheet("参数");
                // A new sheet gets an empty header row 0 and data row 1, and the padding step
                // below fills both.
                if (sheet == null)
                {
                    sheet = workbook.CreateSheet("参数");
                    headRow = sheet.CreateRow(0);

                    paramRow = sheet.CreateRow(1);
                }
                else
                {
                    // An existing sheet must already hold row 1. If it does not, the next cell
                    // access throws and the method returns false through the catch.
                    paramRow = sheet.GetRow(1);
                }
                // Pads both rows up to one cell per header name, starting after the last existing
                // cell. Example: a new sheet has 0 cells, so with N header names the loop creates
                // columns 0 to N-1 in both rows. The writes below reach column 116, so fewer than
                // 117 header names makes them throw an index error.
                if (paramRow.Cells.Count < mParamFieldHead.Length)
                {
                    headRow = sheet.GetRow(0);
                    for (paramIdx = paramRow.Cells.Count; paramIdx < mParamFieldHead.Length; paramIdx++)
                    {
                        headRow.CreateCell(paramIdx).SetCellValue(mParamFieldHead[paramIdx]);
                        paramRow.CreateCell(paramIdx);
                    }

                }

                // Cells[idx] picks the idx-th existing cell, which equals column idx only while
                // row 1 has cells from column 0 with no gaps, as the padding gives a new sheet.
                // Combo boxes store their displayed text in the sheet and their selected index in
                // PubData.
                paramRow.Cells[idx++].SetCellValue(paramFaultLvl.Text);
                PubData.Param.faultLvl = paramFaultLvl.SelectedIndex;

                paramRow.Cells[idx++].SetCellValue(paramIEXC1.Text);
                PubData.Param.iexc1 = paramIEXC1.SelectedIndex;

                paramRow.Cells[idx++].SetCellValue(paramGainP.Text);
                PubData.Param.gainP = paramGainP.SelectedIndex;

                paramRow.Cells[idx++].SetCellValue(paramOdrP.Text);
                PubData.Param.odrP = paramOdrP.SelectedIndex;

                // tempNum counts only the boxes that parse, but each parse writes its own slot and
                // a failed parse leaves 0 there. Example: first box blank and the other two valid
                // gives tempNum 2, with temp[0] = 0 and the values in temp[1] and temp[2].
                PubData.Calib.tempNum = 0;
                for (paramIdx = 0; paramIdx < calibTempEdit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(calibTempEdit[paramIdx].Text);
                    if (float.TryParse(calibTempEdit[paramIdx].Text, out PubData.Calib.temp[paramIdx]))
                    {
                        PubData.Calib.tempNum++;
                    }
                }
                paramRow.Cells[idx++].SetCellValue(testTempLo.Text);
                // The TryParse result is ignored here. A failed parse stores 0, so blank or
                // invalid text overwrites the previous PubData value with 0.
                float.TryParse(testTempLo.Text, out PubData.Test.tempLower);

                paramRow.Cells[idx++].SetCellValue(testTempUp.Text);
                float.TryParse(testTempUp.Text, out PubData.Test.tempUpper);

                paramRow.Cells[idx++].SetCellValue(testTempNum.Text);
                // Test point counts are the selected index plus one, so index 0 means one point.
                // Calibration counts below use plus two.
                PubData.Test.tempNum = testTempNum.SelectedIndex + 1;

                for (paramIdx = 0; paramIdx < testTempEdit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(testTempEdit[paramIdx].Text);
                    float.TryParse(testTempEdit[paramIdx].Text, out PubData.Test.temp[paramIdx]);
                }

                paramRow.Cells[idx++].SetCellValue(calibAoNum.Text);
                // Index 0 gives two calibration current points, and index 1 gives three, one for
                // each box.
                PubData.Calib.currentNum = calibAoNum.SelectedIndex + 2;

                for (paramIdx = 0; paramIdx < calibCurrentEdit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(calibCurrentEdit[paramIdx].Text);
                    float.TryParse(calibCurrentEdit[paramIdx].Text, out PubData.Calib.current[paramIdx]);
                }
                paramRow.Cells[idx++].SetCellValue(testAoLo.Text);
                float.TryParse(testAoLo.Text, out PubData.Test.currentLower);

                paramRow.Cells[idx++].SetCellValue(testAoUp.Text);
                float.TryParse(testAoUp.Text, out PubData.Test.currentUpper);

                paramRow.Cells[idx++].SetCellValue(testAoNum.Text);
                PubData.Test.currentNum = testAoNum.SelectedIndex + 1;

                for (paramIdx = 0; paramIdx < testCurrentEdit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(testCurrentEdit[paramIdx].Text);
                    float.TryParse(testCurrentEdit[paramIdx].Text, out PubData.Test.current[paramIdx]);
                }

                // Each of the five pressure channels takes 17 columns: device LRV and URV,
                // calibration LRV, URV and count, four calibration points, test LRV, URV and
                // count, and five test points. Channel 1 starts at column 27 and channel k at 27 +
                // 17 × (k − 1).
                paramRow.Cells[idx++].SetCellValue(deviceLRV1.Text);
                float.TryParse(deviceLRV1.Text, out PubData.Param.pressLRV[0]);

                paramRow.Cells[idx++].SetCellValue(deviceURV1.Text);
                float.TryParse(deviceURV1.Text, out PubData.Param.pressURV[0]);

                paramRow.Cells[idx++].SetCellValue(calibLRV1.Text);
                float.TryParse(calibLRV1.Text, out PubData.Calib.presLower[0]);

                paramRow.Cells[idx++].SetCellValue(calibURV1.Text);
                float.TryParse(calibURV1.Text, out PubData.Calib.presUpper[0]);

                paramRow.Cells[idx++].SetCellValue(calibPresNum1.Text);
                // Index 0 gives two calibration pressure points and index 2 gives four, one for
                // each box.
                PubData.Calib.presNum[0] = calibPresNum1.SelectedIndex + 2;

                for (paramIdx = 0; paramIdx < calibPres1Edit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(calibPres1Edit[paramIdx].Text);
                    // Row 0 of the two-dimensional pressure arrays holds channel 1. Channel k uses
                    // row k − 1.
                    float.TryParse(calibPres1Edit[paramIdx].Text, out PubData.Calib.pressure[0, paramIdx]);
                }

                // GetCell(idx) looks up by column number, not list position. On the contiguous row
                // that padding produces, this reaches the same cell as Cells[idx].
                paramRow.GetCell(idx++).SetCellValue(testLRV1.Text);
                float.TryParse(testLRV1.Text, out PubData.Test.presLower[0]);

                paramRow.GetCell(idx++).SetCellValue(testURV1.Text);
                float.TryParse(testURV1.Text, out PubData.Test.presUpper[0]);
                paramRow.GetCell(idx++).SetCellValue(testPresNum1.Text);
                PubData.Test.presNum[0] = testPresNum1.SelectedIndex + 1;

                for (paramIdx = 0; paramIdx < testPres1Edit.Length; paramIdx++)
                {
                    paramRow.GetCell(idx++).SetCellValue(testPres1Edit[paramIdx].Text);
                    float.TryParse(testPres1Edit[paramIdx].Text, out PubData.Test.pressure[0, paramIdx]);
                }

                // Channel 2 starts at column 44.
                paramRow.Cells[idx++].SetCellValue(deviceLRV2.Text);
                float.TryParse(deviceLRV2.Text, out PubData.Param.pressLRV[1]);
                paramRow.Cells[idx++].SetCellValue(deviceURV2.Text);
                float.TryParse(deviceURV2.Text, out PubData.Param.pressURV[1]);

                paramRow.Cells[idx++].SetCellValue(calibLRV2.Text);
                float.TryParse(calibLRV2.Text, out PubData.Calib.presLower[1]);
                paramRow.Cells[idx++].SetCellValue(calibURV2.Text);
                float.TryParse(calibURV2.Text, out PubData.Calib.presUpper[1]);
                paramRow.Cells[idx++].SetCellValue(calibPresNum2.Text);
                PubData.Calib.presNum[1] = calibPresNum2.SelectedIndex + 2;

                for (paramIdx = 0; paramIdx < calibPres2Edit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(calibPres2Edit[paramIdx].Text);
                    float.TryParse(calibPres2Edit[paramIdx].Text, out PubData.Calib.pressure[1, paramIdx]);
                }

                paramRow.GetCell(idx++).SetCellValue(testLRV2.Text);
                float.TryParse(testLRV2.Text, out PubData.Test.presLower[1]);
                paramRow.GetCell(idx++).SetCellValue(testURV2.Text);
                float.TryParse(testURV2.Text, out PubData.Test.presUpper[1]);
                paramRow.GetCell(idx++).SetCellValue(testPresNum2.Text);
                PubData.Test.presNum[1] = testPresNum2.SelectedIndex + 1;

                for (paramIdx = 0; paramIdx < testPres2Edit.Length; paramIdx++)
                {
                    paramRow.GetCell(idx++).SetCellValue(testPres2Edit[paramIdx].Text);
                    float.TryParse(testPres2Edit[paramIdx].Text, out PubData.Test.pressure[1, paramIdx]);
                }

                // Channel 3 starts at column 61.
                paramRow.Cells[idx++].SetCellValue(deviceLRV3.Text);
                float.TryParse(deviceLRV3.Text, out PubData.Param.pressLRV[2]);

                paramRow.Cells[idx++].SetCellValue(deviceURV3.Text);
                float.TryParse(deviceURV3.Text, out PubData.Param.pressURV[2]);

                paramRow.Cells[idx++].SetCellValue(calibLRV3.Text);
                float.TryParse(calibLRV3.Text, out PubData.Calib.presLower[2]);

                paramRow.Cells[idx++].SetCellValue(calibURV3.Text);
                float.TryParse(calibURV3.Text, out PubData.Calib.presUpper[2]);

                paramRow.Cells[idx++].SetCellValue(calibPresNum3.Text);
                PubData.Calib.presNum[2] = calibPresNum3.SelectedIndex + 2;

                for (paramIdx = 0; paramIdx < calibPres3Edit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(calibPres3Edit[paramIdx].Text);
                    float.TryParse(calibPres3Edit[paramIdx].Text, out PubData.Calib.pressure[2, paramIdx]);
                }

                paramRow.GetCell(idx++).SetCellValue(testLRV3.Text);
                float.TryParse(testLRV3.Text, out PubData.Test.presLower[2]);
                paramRow.GetCell(idx++).SetCellValue(testURV3.Text);
                float.TryParse(testURV3.Text, out PubData.Test.presUpper[2]);

                paramRow.GetCell(idx++).SetCellValue(testPresNum3.Text);
                PubData.Test.presNum[2] = testPresNum3.SelectedIndex + 1;

                for (paramIdx = 0; paramIdx < testPres3Edit.Length; paramIdx++)
                {
                    paramRow.GetCell(idx++).SetCellValue(testPres3Edit[paramIdx].Text);
                    float.TryParse(testPres3Edit[paramIdx].Text, out PubData.Test.pressure[2, paramIdx]);
                }

                // Channel 4 starts at column 78.
                paramRow.Cells[idx++].SetCellValue(deviceLRV4.Text);
                float.TryParse(deviceLRV4.Text, out PubData.Param.pressLRV[3]);
                paramRow.Cells[idx++].SetCellValue(deviceURV4.Text);
                float.TryParse(deviceURV4.Text, out PubData.Param.pressURV[3]);
                paramRow.Cells[idx++].SetCellValue(calibLRV4.Text);
                float.TryParse(calibLRV4.Text, out PubData.Calib.presLower[3]);
                paramRow.Cells[idx++].SetCellValue(calibURV4.Text);
                float.TryParse(calibURV4.Text, out PubData.Calib.presUpper[3]);
                paramRow.Cells[idx++].SetCellValue(calibPresNum4.Text);
                PubData.Calib.presNum[3] = calibPresNum4.SelectedIndex + 2;

                for (paramIdx = 0; paramIdx < calibPres4Edit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(calibPres4Edit[paramIdx].Text);
                    float.TryParse(calibPres4Edit[paramIdx].Text, out PubData.Calib.pressure[3, paramIdx]);
                }
                paramRow.GetCell(idx++).SetCellValue(testLRV4.Text);
                float.TryParse(testLRV4.Text, out PubData.Test.presLower[3]);
                paramRow.GetCell(idx++).SetCellValue(testURV4.Text);
                float.TryParse(testURV4.Text, out PubData.Test.presUpper[3]);
                paramRow.GetCell(idx++).SetCellValue(testPresNum4.Text);
                PubData.Test.presNum[3] = testPresNum4.SelectedIndex + 1;

                for (paramIdx = 0; paramIdx < testPres4Edit.Length; paramIdx++)
                {
                    paramRow.GetCell(idx++).SetCellValue(testPres4Edit[paramIdx].Text);
                    float.TryParse(testPres4Edit[paramIdx].Text, out PubData.Test.pressure[3, paramIdx]);
                }

                // Channel 5 starts at column 95 and ends at 111.
                paramRow.Cells[idx++].SetCellValue(deviceLRV5.Text);
                float.TryParse(deviceLRV5.Text, out PubData.Param.pressLRV[4]);
                paramRow.Cells[idx++].SetCellValue(deviceURV5.Text);
                float.TryParse(deviceURV5.Text, out PubData.Param.pressURV[4]);

                paramRow.Cells[idx++].SetCellValue(calibLRV5.Text);
                float.TryParse(calibLRV5.Text, out PubData.Calib.presLower[4]);
                paramRow.Cells[idx++].SetCellValue(calibURV5.Text);
                float.TryParse(calibURV5.Text, out PubData.Calib.presUpper[4]);

                paramRow.Cells[idx++].SetCellValue(calibPresNum5.Text);
                PubData.Calib.presNum[4] = calibPresNum5.SelectedIndex + 2;

                for (paramIdx = 0; paramIdx < calibPres5Edit.Length; paramIdx++)
                {
                    paramRow.Cells[idx++].SetCellValue(calibPres5Edit[paramIdx].Text);
                    float.TryParse(calibPres5Edit[paramIdx].Text, out PubData.Calib.pressure[4, paramIdx]);
                }
                paramRow.GetCell(idx++).SetCellValue(testLRV5.Text);
                float.TryParse(testLRV5.Text, out PubData.Test.presLower[4]);
                paramRow.GetCell(idx++).SetCellValue(testURV5.Text);
                float.TryParse(testURV5.Text, out PubData.Test.presUpper[4]);
                paramRow.GetCell(idx++).SetCellValue(testPresNum5.Text);
                PubData.Test.presNum[4] = testPresNum5.SelectedIndex + 1;

                for (paramIdx = 0; paramIdx < testPres5Edit.Length; paramIdx++)
                {
                    paramRow.GetCell(idx++).SetCellValue(testPres5Edit[paramIdx].Text);
                    float.TryParse(testPres5Edit[paramIdx].Text, out PubData.Test.pressure[4, paramIdx]);
                }

                // The five option flags go to columns 112 to 116 and also set PubData.Option. They
                // leave CalibProgress unchanged; UpdateSelectOption sets those states.
                PubData.Option.wrParams = ckOptWrParams.Checked;
                // Passing a bool makes this a boolean cell rather than text, unlike the columns
                // before it.
                paramRow.Cells[idx++].SetCellValue(ckOptWrParams.Checked);
                PubData.Option.calibCurrent = ckOptCalibCurrent.Checked;
                paramRow.Cells[idx++].SetCellValue(ckOptCalibCurrent.Checked);
                PubData.Option.calibPres = ckOptCalibPres.Checked;
                paramRow.Cells[idx++].SetCellValue(ckOptCalibPres.Checked);
                PubData.Option.testCurrent = ckOptTestCurrent.Checked;
                paramRow.Cells[idx++].SetCellValue(ckOptTestCurrent.Checked);
                PubData.Option.testPres = ckOptTestPres.Checked;
                paramRow.Cells[idx++].SetCellValue(ckOptTestPres.Checked);

                // Reached only after all 117 columns and their PubData fields have been written.
                ret = true;
            }
            catch (Exception e)
            {
                // Failures from any step end here, including a missing row or too few cells. The
                // sheet and PubData keep whatever was written before the failure.
                FenvoVel.Log.Write("save param to workbook fail: " + e.Message, MsgType.Information);
            }
            return ret;
        }

        /// <summary>
        /// Saves the form to path + mFileName. The workbook object is held in mIWorkbook and reused
        /// across calls, so later saves fill the same sheet again.
        /// </summary>
        public bool SaveData(String path)
        {
            bool ret = false;
            try
            {
                // Created only when no workbook is held yet. An XSSF workbook writes the .xlsx
                // format.
                if (mIWorkbook == null)
                {
                    mIWorkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
                }

                ret = SaveDataToWorkbook(mIWorkbook);
                if (ret)
                {
                    // path and mFileName are joined by plain concatenation, so path must already
                    // end with a directory separator. FileMode.Create replaces any existing file
                    // of that name.
                    using (FileStream file = new FileStream(path + mFileName, FileMode.Create))
                    {
                        mIWorkbook.Write(file);
                    }
                }
                else
                {
                    // This message appears only when filling the workbook fails. Errors while
                    // writing the file go to the log and give false.
                    MessageBox.Show("保存失败");
                }
            }
            catch (Exception e)
            {
                // File errors such as a locked file or a missing directory land here. ret is reset
                // because the workbook fill may already have set it true.
                ret = false;
                FenvoVel.Log.Write("save param fail: " + e.Message, MsgType.Information);
            }
            return ret;
        }


        /// <summary>
        /// Maps a stored alarm-current index to its label. Indexes 0 to 2 give their own entries
        /// and any larger value gives the first entry. Values below zero throw
        /// IndexOutOfRangeException from the array access.
        /// </summary>
        public String GetAlarmCurrentStr(int val)
        {
            String[] currentStr = { "关闭", "3.375mA", "21.75mA" };
            if (val < currentStr.Length)
            {
                return currentStr[val];
            }
            else return currentStr[0];

        }

        /// <summary>
        /// Sixteen entries. Index 0 is a text label, and index k from 1 to 15 is k × 50 uA, so 3
        /// gives "150uA". Indexes 16 and up fall back to index 0, and negative values throw.
        /// </summary>
        public String GetIEXC1Str(int val)
        {
            String[] currentStr = {
                "开路","50uA", "100uA", "150uA", "200uA", "250uA", "300uA", "350uA", "400uA", "450uA", "500uA", "550uA", "600uA", "650uA", "700uA", "750uA"
        };
            if (val < currentStr.Length)
            {
                return currentStr[val];
            }
            else return currentStr[0];
        }

        /// <summary>
        /// Seven gains. Index 3 gives "32X", and 7 or more falls back to "12X".
        /// </summary>
        public String GetGainStr(int val)
        {
            String[] gainStr = {
            "12X", "16X", "24X", "32X", "48X", "64X", "96X"
        };
            if (val < gainStr.Length)
            {
                return gainStr[val];
            }
            else return gainStr[0];
        }

        /// <summary>
        /// Nine rates from 2.4KHz at index 0 down to 10Hz at index 8. Indexes 9 and up fall back to
        /// "2.4KHz".
        /// </summary>
        public String GetOdrStr(int val)
        {
            String[] dataRateStr = {
            "2.4KHz", "1.2KHz", "600Hz", "300Hz", "150Hz",
            "75Hz", "37.5Hz", "18.75Hz", "10Hz"
        };
            if (val < dataRateStr.Length)
            {
                return dataRateStr[val];
            }
            else return dataRateStr[0];
        }

        /// <summary>
        /// Rebuilds PubData's option flags and CalibProgress step states from the checkboxes and
        /// temperature boxes, and resets both temperature positions to 0. An enabled
        /// per-temperature step is marked WAIT for each counted point, and every slot past that
        /// count is marked UNSELECT.
        /// </summary>
        public void UpdateSelectOption()
        {
            TextBox[] calibTempEdit = new TextBox[] { calibTemp1, calibTemp2, calibTemp3 };
            TextBox[] testTempEdit = new TextBox[] { testTemp1, testTemp2, testTemp3, testTemp4, testTemp5 };
            int idx = 0;

            // The write-parameters step has one state, WAIT when checked and UNSELECT otherwise.
            PubData.Option.wrParams = ckOptWrParams.Checked;
            if (PubData.Option.wrParams)
            {
                PubData.CalibProgress.writeParam = PubData.CALIB_PROGRESS_WAIT;
            }
            else
            {
                PubData.CalibProgress.writeParam = PubData.CALIB_PROGRESS_UNSELECT;
            }

            PubData.Option.calibCurrent = ckOptCalibCurrent.Checked;
            if (PubData.Option.calibCurrent)
            {
                PubData.CalibProgress.calibCurrent = PubData.CALIB_PROGRESS_WAIT;
            }
            else
            {
                PubData.CalibProgress.calibCurrent = PubData.CALIB_PROGRESS_UNSELECT;
            }

            // Same parse as in SaveDataToWorkbook. tempNum counts valid boxes while each value
            // stays in its own slot, so the count and the filled slots differ when an earlier box
            // is blank.
            PubData.Calib.tempNum = 0;
            idx = 0;
            for (; idx < calibTempEdit.Length; idx++)
            {
                if (float.TryParse(calibTempEdit[idx].Text, out PubData.Calib.temp[idx]))
                {
                    PubData.Calib.tempNum++;
                }
            }
            // Restarts the calibration temperature position at the first point.
            PubData.CalibProgress.calibTempIdx = 0;

            PubData.Option.calibPres = ckOptCalibPres.Checked;
            // idx is reset so that, with the option off, the next loop marks every slot from 0 as
            // UNSELECT. With it on and tempNum 2, slots 0 and 1 become WAIT and the loop marks
            // slots 2 to CALIB_TEMP_NUM − 1 as UNSELECT.
            idx = 0;
            if (PubData.Option.calibPres)
            {
                for (idx = 0; idx < PubData.Calib.tempNum; idx++)
                {
                    PubData.CalibProgress.calibPress[idx] = PubData.CALIB_PROGRESS_WAIT;
                }
            }
            for (; idx < PubData.CALIB_TEMP_NUM; idx++)
            {
                PubData.CalibProgress.calibPress[idx] = PubData.CALIB_PROGRESS_UNSELECT;
            }

            // The calibration write step is wanted when current or pressure calibration is
            // enabled, and is UNSELECT only when both are off.
            if (PubData.Option.calibCurrent || PubData.Option.calibPres)
            {
                PubData.CalibProgress.writeCalib = PubData.CALIB_PROGRESS_WAIT;
            }
            else
            {
                PubData.CalibProgress.writeCalib = PubData.CALIB_PROGRESS_UNSELECT;
            }
            // Same plus-one rule as in SaveDataToWorkbook: index 0 means one test temperature.
            PubData.Test.tempNum = testTempNum.SelectedIndex + 1;
            idx = 0;
            // Each box parses into its own slot, and a failed parse stores 0. The test count comes
            // from the combo box, not from how many boxes parse.
            for (; idx < testTempEdit.Length; idx++)
            {
                float.TryParse(testTempEdit[idx].Text, out PubData.Test.temp[idx]);
            }
            // Restarts the test temperature position at the first point.
            PubData.CalibProgress.testTempIdx = 0;

            PubData.Option.testCurrent = ckOptTestCurrent.Checked;
            // Same pattern as the calibration pressure states, using Test.tempNum and
            // TEST_TEMP_NUM. With the option off, every slot becomes UNSELECT.
            idx = 0;
            if (PubData.Option.testCurrent)
            {
                for (idx = 0; idx < PubData.Test.tempNum; idx++)
                {
                    PubData.CalibProgress.testCurrent[idx] = PubData.CALIB_PROGRESS_WAIT;
                }
            }
            for (; idx < PubData.TEST_TEMP_NUM; idx++)
            {
                PubData.CalibProgress.testCurrent[idx] = PubData.CALIB_PROGRESS_UNSELECT;
            }

            PubData.Option.testPres = ckOptTestPres.Checked;
            // Same pattern again for the pressure test states. For example, with testPres on and
            // Test.tempNum 3, slots 0 to 2 become WAIT and the rest UNSELECT.
            idx = 0;
            if (PubData.Option.testPres)
            {
                for (idx = 0; idx < PubData.Test.tempNum; idx++)
                {
                    PubData.CalibProgress.testPress[idx] = PubData.CALIB_PROGRESS_WAIT;
                }
            }
            for (; idx < PubData.TEST_TEMP_NUM; idx++)
            {
                PubData.CalibProgress.testPress[idx] = PubData.CALIB_PROGRESS_UNSELECT;
            }
        }
    }
}
