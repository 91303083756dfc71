/*
 * Builds the evenly spaced set-point lists shown on the parameter form for calibration and test
 * temperatures, analog-output currents and five pressure groups, and switches those inputs on or
 * off as a block. Each bound or count edit handler parses the control's text straight into a
 * shared static field under FenvoVel.PubData.Calib or FenvoVel.PubData.Test. It then passes that
 * field, together with the other two stored values, to a matching Update*Data helper. The helper
 * fills the first pointNum text boxes with values stepping from the lower to the upper bound, and
 * disables and empties the rest. Because every handler rereads the other two values from the
 * shared fields, the last parsed bound or count stays in effect until its own control changes
 * again. ChangeControlsStatus and UpdateCheckBoxStatus only toggle Enabled and leave text and
 * stored values untouched.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QuanoDex
{
    public partial class Parameter : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Sets the five option check boxes to the same Enabled state. ChangeControlsStatus calls
        /// this last, so locking the form's inputs also locks these options.
        /// </summary>
        public void UpdateCheckBoxStatus(bool status)
        {
            this.ckOptWrParams.Enabled = status;
            this.ckOptCalibCurrent.Enabled = status;
            this.ckOptCalibPres.Enabled = status;
            this.ckOptTestCurrent.Enabled = status;
            this.ckOptTestPres.Enabled = status;
        }

        /// <summary>
        /// Sets Enabled to status on the form's combo boxes, range bounds, point-count selectors
        /// and point text boxes, then on the option check boxes. It only flips Enabled and never
        /// regenerates values. After a call with true, boxes beyond the current point count are
        /// enabled as well, until the next Update*Data call for that list disables them again.
        /// </summary>
        public void ChangeControlsStatus(bool status)
        {
            // The four combo boxes share one loop, so adding another combo box to this array is
            // enough to have it follow status.
            System.Windows.Forms.ComboBox[] cboList = { this.paramFaultLvl, this.paramIEXC1, this.paramGainP, this.paramOdrP };
            foreach (System.Windows.Forms.ComboBox cbo in cboList)
            {
                cbo.Enabled = status;
            }

            System.Windows.Forms.TextBox[] calibTextBoxList = { this.calibTemp1, this.calibTemp2, this.calibTemp3 };
            for (int i = 0; i < calibTextBoxList.Length; i++)
            {
                calibTextBoxList[i].Enabled = status;
            }
            this.testTempLo.Enabled = status;
            this.testTempUp.Enabled = status;
            this.testTempNum.Enabled = status;
            // The test temperature list has five boxes, while the calibration temperature list
            // above has three. This matches the arrays built in UpdateTestTempData and
            // UpdateCalibTempData.
            System.Windows.Forms.TextBox[] testTempTextBoxList = { this.testTemp1, this.testTemp2, this.testTemp3, this.testTemp4, this.testTemp5 };
            for (int i = 0; i < testTempTextBoxList.Length; i++)
            {
                testTempTextBoxList[i].Enabled = status;
            }

            // For calibration current, only the count selector is toggled here. The calibAO text
            // boxes filled by UpdateCalibCurrentData appear in none of these lists.
            this.calibAoNum.Enabled = status;
            System.Windows.Forms.TextBox[] testAoTextBoxList = { this.testAO1, this.testAO2, this.testAO3, this.testAO4, this.testAO5 };
            this.testAoLo.Enabled = status;
            this.testAoUp.Enabled = status;
            this.testAoNum.Enabled = status;
            for (int i = 0; i < testAoTextBoxList.Length; i++)
            {
                testAoTextBoxList[i].Enabled = status;
            }

            // Pressure groups 1 to 5 repeat one pattern: device and calibration/test range bounds,
            // a point count, four calibration boxes and five test boxes. Group k pairs with index
            // k-1 of the Calib and Test pressure arrays in the handlers further down.
            System.Windows.Forms.TextBox[] calibPresTextBoxList1 = { this.calibPres1_1, this.calibPres1_2, this.calibPres1_3, this.calibPres1_4 };
            System.Windows.Forms.TextBox[] testPresTextBoxList1 = { this.testPres1_1, this.testPres1_2, this.testPres1_3, this.testPres1_4, this.testPres1_5 };
            this.deviceLRV1.Enabled = status;
            this.deviceURV1.Enabled = status;
            this.calibLRV1.Enabled = status;
            this.calibURV1.Enabled = status;
            this.calibPresNum1.Enabled = status;
            for (int i = 0; i < calibPresTextBoxList1.Length; i++)
            {
                calibPresTextBoxList1[i].Enabled = status;
            }
            this.testLRV1.Enabled = status;
            this.testURV1.Enabled = status;
            this.testPresNum1.Enabled = status;
            for (int i = 0; i < testPresTextBoxList1.Length; i++)
            {
                testPresTextBoxList1[i].Enabled = status;
            }

            System.Windows.Forms.TextBox[] calibPresTextBoxList2 = { this.calibPres2_1, this.calibPres2_2, this.calibPres2_3, this.calibPres2_4 };
            System.Windows.Forms.TextBox[] testPresTextBoxList2 = { this.testPres2_1, this.testPres2_2, this.testPres2_3, this.testPres2_4, this.testPres2_5 };
            this.deviceLRV2.Enabled = status;
            this.deviceURV2.Enabled = status;
            this.calibLRV2.Enabled = status;
            this.calibURV2.Enabled = status;
            this.calibPresNum2.Enabled = status;
            for (int i = 0; i < calibPresTextBoxList2.Length; i++)
            {
                calibPresTextBoxList2[i].Enabled = status;
            }
            this.testLRV2.Enabled = status;
            this.testURV2.Enabled = status;
            this.testPresNum2.Enabled = status;
            for (int i = 0; i < testPresTextBoxList2.Length; i++)
            {
                testPresTextBoxList2[i].Enabled = status;
            }

            System.Windows.Forms.TextBox[] calibPresTextBoxList3 = { this.calibPres3_1, this.calibPres3_2, this.calibPres3_3, this.calibPres3_4 };
            System.Windows.Forms.TextBox[] testPresTextBoxList3 = { this.testPres3_1, this.testPres3_2, this.testPres3_3, this.testPres3_4, this.testPres3_5 };
            this.deviceLRV3.Enabled = status;
            this.deviceURV3.Enabled = status;
            this.calibLRV3.Enabled = status;
            this.calibURV3.Enabled = status;
            this.calibPresNum3.Enabled = status;
            for (int i = 0; i < calibPresTextBoxList3.Length; i++)
            {
                calibPresTextBoxList3[i].Enabled = status;
            }
            this.testLRV3.Enabled = status;
            this.testURV3.Enabled = status;
            this.testPresNum3.Enabled = status;
            for (int i = 0; i < testPresTextBoxList3.Length; i++)
            {
                testPresTextBoxList3[i].Enabled = status;
            }

            System.Windows.Forms.TextBox[] calibPresTextBoxList4 = { this.calibPres4_1, this.calibPres4_2, this.calibPres4_3, this.calibPres4_4 };
            System.Windows.Forms.TextBox[] testPresTextBoxList4 = { this.testPres4_1, this.testPres4_2, this.testPres4_3, this.testPres4_4, this.testPres4_5 };
            this.deviceLRV4.Enabled = status;
            this.deviceURV4.Enabled = status;
            this.calibLRV4.Enabled = status;
            this.calibURV4.Enabled = status;
            this.calibPresNum4.Enabled = status;
            for (int i = 0; i < calibPresTextBoxList4.Length; i++)
            {
                calibPresTextBoxList4[i].Enabled = status;
            }
            this.testLRV4.Enabled = status;
            this.testURV4.Enabled = status;
            this.testPresNum4.Enabled = status;
            for (int i = 0; i < testPresTextBoxList4.Length; i++)
            {
                testPresTextBoxList4[i].Enabled = status;
            }

            System.Windows.Forms.TextBox[] calibPresTextBoxList5 = { this.calibPres5_1, this.calibPres5_2, this.calibPres5_3, this.calibPres5_4 };
            System.Windows.Forms.TextBox[] testPresTextBoxList5 = { this.testPres5_1, this.testPres5_2, this.testPres5_3, this.testPres5_4, this.testPres5_5 };
            this.deviceLRV5.Enabled = status;
            this.deviceURV5.Enabled = status;
            this.calibLRV5.Enabled = status;
            this.calibURV5.Enabled = status;
            this.calibPresNum5.Enabled = status;
            for (int i = 0; i < calibPresTextBoxList5.Length; i++)
            {
                calibPresTextBoxList5[i].Enabled = status;
            }
            this.testLRV5.Enabled = status;
            this.testURV5.Enabled = status;
            this.testPresNum5.Enabled = status;
            for (int i = 0; i < testPresTextBoxList5.Length; i++)
            {
                testPresTextBoxList5[i].Enabled = status;
            }

            // Run after the other controls so that the check boxes end up in the same state as the
            // inputs.
            this.UpdateCheckBoxStatus(status);
        }

        /// <summary>
        /// Spreads pointNum calibration temperatures evenly from fLower to fUpper across the three
        /// calibTemp boxes, formatted with one decimal place. For 3 points with lower 20 and upper
        /// 60, fDelta is (60-20)/2 = 20, giving 20.0, 40.0 and 60.0. The boxes in use are enabled.
        /// The remaining boxes, up to CALIB_TEMP_NUM, are disabled and cleared. Neither pointNum
        /// nor CALIB_TEMP_NUM may exceed the three boxes in the array, or indexing throws.
        /// </summary>
        private void UpdateCalibTempData(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.calibTemp1, this.calibTemp2, this.calibTemp3 };
            float fDelta;
            int i = 0;

            // With one point, the general formula would divide by zero. In float this gives
            // infinity (or NaN when the bounds are equal), and 0 times either is NaN, so the box
            // would read "NaN". This branch picks a finite step instead. Since only i = 0 is used,
            // the single box shows fLower.
            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            // The i-th value is fLower + i * fDelta, so the last filled box (i = pointNum - 1)
            // lands on fUpper, apart from float rounding.
            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F1");
            }

            // i continues from the fill loop, so this clears exactly the boxes after the last used
            // point. With pointNum 0 the fill loop never runs, fDelta goes unused and every box is
            // cleared.
            for (; i < FenvoVel.PubData.CALIB_TEMP_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }


        /// <summary>
        /// Follows the same layout as the calibration temperature helper, but over the five
        /// testTemp boxes up to TEST_TEMP_NUM, with one decimal place. For example, 5 points from 0
        /// to 100 give a step of 25 and the values 0.0, 25.0, 50.0, 75.0 and 100.0. A pointNum
        /// above five throws an index error; the count handler limits it to TEST_TEMP_NUM.
        /// </summary>
        private void UpdateTestTempData(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.testTemp1, this.testTemp2, this.testTemp3, this.testTemp4, this.testTemp5 };
            float fDelta;
            int i = 0;

            // With a single point, this avoids the zero divisor, so the lone box shows fLower
            // instead of NaN.
            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                // One decimal place, as for calibration temperatures; only the displayed text is
                // rounded, not the stored bounds.
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F1");
            }

            for (; i < FenvoVel.PubData.TEST_TEMP_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Parses the new lower bound directly into the shared Test.tempLower field. When parsing
        /// fails, for example on empty or half-typed text such as "-", TryParse stores 0. The list
        /// is then rebuilt from a lower bound of 0 until valid text is entered.
        /// </summary>
        private void testTempLo_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testTempLo.Text, out FenvoVel.PubData.Test.tempLower);
            UpdateTestTempData(FenvoVel.PubData.Test.tempNum, FenvoVel.PubData.Test.tempUpper, FenvoVel.PubData.Test.tempLower);
        }

        /// <summary>
        /// Same as the lower-bound handler, but for Test.tempUpper. The count and lower bound used
        /// in the rebuild are whatever earlier edits stored.
        /// </summary>
        private void testTempUp_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testTempUp.Text, out FenvoVel.PubData.Test.tempUpper);
            UpdateTestTempData(FenvoVel.PubData.Test.tempNum, FenvoVel.PubData.Test.tempUpper, FenvoVel.PubData.Test.tempLower);
        }

        /// <summary>
        /// Reads the chosen count as a byte. Text that is not a whole number from 0 to 255, such as
        /// "-1" or "", parses to 0, which disables and clears every test temperature box.
        /// </summary>
        private void testTempNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.testTempNum.Text, out val);

            // A count above TEST_TEMP_NUM is capped. The capped value is written back to the
            // selector so that it shows the count actually used.
            if (val > FenvoVel.PubData.TEST_TEMP_NUM)
            {
                val = FenvoVel.PubData.TEST_TEMP_NUM;
                this.testTempNum.Text = val.ToString();
            }

            // The count is stored before the rebuild, so later bound edits reuse it instead of the
            // old count.
            FenvoVel.PubData.Test.tempNum = val;
            UpdateTestTempData(FenvoVel.PubData.Test.tempNum, FenvoVel.PubData.Test.tempUpper, FenvoVel.PubData.Test.tempLower);

        }

        /// <summary>
        /// Fills the three calibAO boxes up to CALIB_CURRENT_NUM with one decimal place. With the
        /// fixed 4 to 20 range, 3 points give a step of 8 (4.0, 12.0, 20.0), and 2 points give 4.0
        /// and 20.0.
        /// </summary>
        private void UpdateCalibCurrentData(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.calibAO1, this.calibAO2, this.calibAO3 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F1");
            }

            for (; i < FenvoVel.PubData.CALIB_CURRENT_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Unlike the other count handlers, this one does not read stored bounds; the range is
        /// constant. Only the count changes the calibration current values.
        /// </summary>
        private void calibAoNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.calibAoNum.Text, out val);

            // Over-range counts are capped and written back. Unparseable text leaves val at 0,
            // which clears all calibAO boxes.
            if (val > FenvoVel.PubData.CALIB_CURRENT_NUM)
            {
                val = FenvoVel.PubData.CALIB_CURRENT_NUM;
                this.calibAoNum.Text = val.ToString();
            }

            FenvoVel.PubData.Calib.currentNum = val;
            UpdateCalibCurrentData(FenvoVel.PubData.Calib.currentNum, 20.0f, 4.0f);    // 4 ~ 20
        }

        /// <summary>
        /// Fills the five testAO boxes up to TEST_CURRENT_NUM with four decimal places. For 4
        /// points from 4 to 20, the step is 16/3, about 5.3333, giving 4.0000, 9.3333, 14.6667 and
        /// 20.0000.
        /// </summary>
        private void UpdateTestAoData(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.testAO1, this.testAO2, this.testAO3, this.testAO4, this.testAO5 };
            float fDelta;
            int i = 0;

            // Single-point case as in the other helpers: the lone box shows fLower.
            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F4");
            }

            for (; i < FenvoVel.PubData.TEST_CURRENT_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Stores the parsed lower current bound in Test.currentLower, or 0 if the text does not
        /// parse, then rebuilds using the stored count and upper bound.
        /// </summary>
        private void testAoLo_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testAoLo.Text, out FenvoVel.PubData.Test.currentLower);
            UpdateTestAoData(FenvoVel.PubData.Test.currentNum, FenvoVel.PubData.Test.currentUpper, FenvoVel.PubData.Test.currentLower);
        }

        /// <summary>
        /// Same handling for Test.currentUpper.
        /// </summary>
        private void testAoUp_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testAoUp.Text, out FenvoVel.PubData.Test.currentUpper);
            UpdateTestAoData(FenvoVel.PubData.Test.currentNum, FenvoVel.PubData.Test.currentUpper, FenvoVel.PubData.Test.currentLower);
        }

        /// <summary>
        /// Byte count with 0 on failure, capped at TEST_CURRENT_NUM and echoed back to the selector
        /// when capped. It is then stored in Test.currentNum before the list is rebuilt.
        /// </summary>
        private void testAoNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.testAoNum.Text, out val);

            if (val > FenvoVel.PubData.TEST_CURRENT_NUM)
            {
                val = FenvoVel.PubData.TEST_CURRENT_NUM;
                this.testAoNum.Text = val.ToString();
            }

            FenvoVel.PubData.Test.currentNum = val;
            UpdateTestAoData(FenvoVel.PubData.Test.currentNum, FenvoVel.PubData.Test.currentUpper, FenvoVel.PubData.Test.currentLower);
        }



        /// <summary>
        /// Calibration points for pressure group 1, spread over the four calibPres1 boxes up to
        /// CALIB_PRES_NUM, with three decimal places. For example, 4 points from 0 to 1.5 give a
        /// step of 0.5: 0.000, 0.500, 1.000 and 1.500.
        /// </summary>
        private void UpdateCalibPresData1(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.calibPres1_1, this.calibPres1_2, this.calibPres1_3, this.calibPres1_4 };
            float fDelta;
            int i = 0;

            // With one point, only fLower is written, so the step value does not matter beyond
            // staying finite.
            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.CALIB_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Group 1 reads and writes index 0 of the shared presLower, presUpper and presNum arrays;
        /// groups 2 to 5 use indexes 1 to 4. Text that fails to parse stores 0 as the lower bound.
        /// </summary>
        private void calibLRV1_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibLRV1.Text, out FenvoVel.PubData.Calib.presLower[0]);
            UpdateCalibPresData1(FenvoVel.PubData.Calib.presNum[0], FenvoVel.PubData.Calib.presUpper[0], FenvoVel.PubData.Calib.presLower[0]);
        }

        /// <summary>
        /// Upper-bound counterpart for group 1. It uses the same index 0, so the rebuild sees this
        /// value together with the stored lower bound and count.
        /// </summary>
        private void calibURV1_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibURV1.Text, out FenvoVel.PubData.Calib.presUpper[0]);
            UpdateCalibPresData1(FenvoVel.PubData.Calib.presNum[0], FenvoVel.PubData.Calib.presUpper[0], FenvoVel.PubData.Calib.presLower[0]);
        }

        /// <summary>
        /// The count parses to 0 on bad text, which clears all four boxes. A count over
        /// CALIB_PRES_NUM is capped and shown in the selector.
        /// </summary>
        private void calibPresNum1_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.calibPresNum1.Text, out val);

            if (val > FenvoVel.PubData.CALIB_PRES_NUM)
            {
                val = FenvoVel.PubData.CALIB_PRES_NUM;
                this.calibPresNum1.Text = val.ToString();
            }
            FenvoVel.PubData.Calib.presNum[0] = val;
            UpdateCalibPresData1(FenvoVel.PubData.Calib.presNum[0], FenvoVel.PubData.Calib.presUpper[0], FenvoVel.PubData.Calib.presLower[0]);
        }



        /// <summary>
        /// Test points for pressure group 1, spread over the five testPres1 boxes up to
        /// TEST_PRES_NUM, with three decimal places. For example, 3 points from -10 to 10 give a
        /// step of 10: -10.000, 0.000 and 10.000.
        /// </summary>
        private void UpdateTestPresData1(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.testPres1_1, this.testPres1_2, this.testPres1_3, this.testPres1_4, this.testPres1_5 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.TEST_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Group 1 test lower bound goes to Test.presLower[0], or 0 if the text does not parse.
        /// </summary>
        private void testLRV1_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testLRV1.Text, out FenvoVel.PubData.Test.presLower[0]);
            UpdateTestPresData1(FenvoVel.PubData.Test.presNum[0], FenvoVel.PubData.Test.presUpper[0], FenvoVel.PubData.Test.presLower[0]);
        }

        /// <summary>
        /// Group 1 test upper bound goes to Test.presUpper[0].
        /// </summary>
        private void testURV1_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testURV1.Text, out FenvoVel.PubData.Test.presUpper[0]);
            UpdateTestPresData1(FenvoVel.PubData.Test.presNum[0], FenvoVel.PubData.Test.presUpper[0], FenvoVel.PubData.Test.presLower[0]);
        }

        /// <summary>
        /// Capped at TEST_PRES_NUM and stored in Test.presNum[0] before the rebuild.
        /// </summary>
        private void testPresNum1_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.testPresNum1.Text, out val);

            if (val > FenvoVel.PubData.TEST_PRES_NUM)
            {
                val = FenvoVel.PubData.TEST_PRES_NUM;
                this.testPresNum1.Text = val.ToString();
            }
            FenvoVel.PubData.Test.presNum[0] = val;
            UpdateTestPresData1(FenvoVel.PubData.Test.presNum[0], FenvoVel.PubData.Test.presUpper[0], FenvoVel.PubData.Test.presLower[0]);
        }


        /// <summary>
        /// Works like the group 1 calibration helper over the calibPres2 boxes. Its callers pass
        /// index 1 of the Calib pressure arrays.
        /// </summary>
        private void UpdateCalibPresData2(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.calibPres2_1, this.calibPres2_2, this.calibPres2_3, this.calibPres2_4 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.CALIB_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// The index used here must match the helper it calls. If both used a different group's
        /// slot, that group's bounds would fill these boxes.
        /// </summary>
        private void calibLRV2_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibLRV2.Text, out FenvoVel.PubData.Calib.presLower[1]);
            UpdateCalibPresData2(FenvoVel.PubData.Calib.presNum[1], FenvoVel.PubData.Calib.presUpper[1], FenvoVel.PubData.Calib.presLower[1]);
        }

        private void calibURV2_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibURV2.Text, out FenvoVel.PubData.Calib.presUpper[1]);
            UpdateCalibPresData2(FenvoVel.PubData.Calib.presNum[1], FenvoVel.PubData.Calib.presUpper[1], FenvoVel.PubData.Calib.presLower[1]);
        }

        /// <summary>
        /// Count for group 2, stored in Calib.presNum[1]. It is 0 on bad text and capped at
        /// CALIB_PRES_NUM.
        /// </summary>
        private void calibPresNum2_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.calibPresNum2.Text, out val);

            if (val > FenvoVel.PubData.CALIB_PRES_NUM)
            {
                val = FenvoVel.PubData.CALIB_PRES_NUM;
                this.calibPresNum2.Text = val.ToString();
            }
            FenvoVel.PubData.Calib.presNum[1] = val;
            UpdateCalibPresData2(FenvoVel.PubData.Calib.presNum[1], FenvoVel.PubData.Calib.presUpper[1], FenvoVel.PubData.Calib.presLower[1]);
        }



        /// <summary>
        /// Test pressure helper for group 2, with five boxes and three decimal places. It is fed
        /// from index 1 of the Test pressure arrays.
        /// </summary>
        private void UpdateTestPresData2(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.testPres2_1, this.testPres2_2, this.testPres2_3, this.testPres2_4, this.testPres2_5 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.TEST_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// A failed parse stores 0 in Test.presLower[1].
        /// </summary>
        private void testLRV2_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testLRV2.Text, out FenvoVel.PubData.Test.presLower[1]);
            UpdateTestPresData2(FenvoVel.PubData.Test.presNum[1], FenvoVel.PubData.Test.presUpper[1], FenvoVel.PubData.Test.presLower[1]);
        }

        private void testURV2_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testURV2.Text, out FenvoVel.PubData.Test.presUpper[1]);
            UpdateTestPresData2(FenvoVel.PubData.Test.presNum[1], FenvoVel.PubData.Test.presUpper[1], FenvoVel.PubData.Test.presLower[1]);
        }

        /// <summary>
        /// Same count rules as group 1, applied to Test.presNum[1].
        /// </summary>
        private void testPresNum2_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.testPresNum2.Text, out val);

            if (val > FenvoVel.PubData.TEST_PRES_NUM)
            {
                val = FenvoVel.PubData.TEST_PRES_NUM;
                this.testPresNum2.Text = val.ToString();
            }
            FenvoVel.PubData.Test.presNum[1] = val;
            UpdateTestPresData2(FenvoVel.PubData.Test.presNum[1], FenvoVel.PubData.Test.presUpper[1], FenvoVel.PubData.Test.presLower[1]);
        }

        /// <summary>
        /// Calibration helper for group 3, covering the four calibPres3 boxes. Its callers use
        /// index 2.
        /// </summary>
        private void UpdateCalibPresData3(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.calibPres3_1, this.calibPres3_2, this.calibPres3_3, this.calibPres3_4 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.CALIB_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Group 3 lower bound goes to Calib.presLower[2]; bad text stores 0.
        /// </summary>
        private void calibLRV3_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibLRV3.Text, out FenvoVel.PubData.Calib.presLower[2]);
            UpdateCalibPresData3(FenvoVel.PubData.Calib.presNum[2], FenvoVel.PubData.Calib.presUpper[2], FenvoVel.PubData.Calib.presLower[2]);
        }

        private void calibURV3_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibURV3.Text, out FenvoVel.PubData.Calib.presUpper[2]);
            UpdateCalibPresData3(FenvoVel.PubData.Calib.presNum[2], FenvoVel.PubData.Calib.presUpper[2], FenvoVel.PubData.Calib.presLower[2]);
        }

        /// <summary>
        /// Capped count goes to Calib.presNum[2] before the rebuild.
        /// </summary>
        private void calibPresNum3_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.calibPresNum3.Text, out val);

            if (val > FenvoVel.PubData.CALIB_PRES_NUM)
            {
                val = FenvoVel.PubData.CALIB_PRES_NUM;
                this.calibPresNum3.Text = val.ToString();
            }

            FenvoVel.PubData.Calib.presNum[2] = val;
            UpdateCalibPresData3(FenvoVel.PubData.Calib.presNum[2], FenvoVel.PubData.Calib.presUpper[2], FenvoVel.PubData.Calib.presLower[2]);
        }



        /// <summary>
        /// Test helper for group 3, fed from index 2 of the Test arrays.
        /// </summary>
        private void UpdateTestPresData3(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.testPres3_1, this.testPres3_2, this.testPres3_3, this.testPres3_4, this.testPres3_5 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.TEST_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Group 3 test lower bound goes to Test.presLower[2], or 0 on a failed parse.
        /// </summary>
        private void testLRV3_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testLRV3.Text, out FenvoVel.PubData.Test.presLower[2]);
            UpdateTestPresData3(FenvoVel.PubData.Test.presNum[2], FenvoVel.PubData.Test.presUpper[2], FenvoVel.PubData.Test.presLower[2]);
        }

        private void testURV3_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testURV3.Text, out FenvoVel.PubData.Test.presUpper[2]);
            UpdateTestPresData3(FenvoVel.PubData.Test.presNum[2], FenvoVel.PubData.Test.presUpper[2], FenvoVel.PubData.Test.presLower[2]);
        }

        /// <summary>
        /// Capped count goes to Test.presNum[2].
        /// </summary>
        private void testPresNum3_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.testPresNum3.Text, out val);

            if (val > FenvoVel.PubData.TEST_PRES_NUM)
            {
                val = FenvoVel.PubData.TEST_PRES_NUM;
                this.testPresNum3.Text = val.ToString();
            }

            FenvoVel.PubData.Test.presNum[2] = val;
            UpdateTestPresData3(FenvoVel.PubData.Test.presNum[2], FenvoVel.PubData.Test.presUpper[2], FenvoVel.PubData.Test.presLower[2]);
        }


        /// <summary>
        /// Calibration helper for group 4, covering the calibPres4 boxes. Its callers use index 3.
        /// </summary>
        private void UpdateCalibPresData4(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.calibPres4_1, this.calibPres4_2, this.calibPres4_3, this.calibPres4_4 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.CALIB_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Group 4 lower bound goes to Calib.presLower[3]; bad text stores 0.
        /// </summary>
        private void calibLRV4_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibLRV4.Text, out FenvoVel.PubData.Calib.presLower[3]);
            UpdateCalibPresData4(FenvoVel.PubData.Calib.presNum[3], FenvoVel.PubData.Calib.presUpper[3], FenvoVel.PubData.Calib.presLower[3]);
        }

        private void calibURV4_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibURV4.Text, out FenvoVel.PubData.Calib.presUpper[3]);
            UpdateCalibPresData4(FenvoVel.PubData.Calib.presNum[3], FenvoVel.PubData.Calib.presUpper[3], FenvoVel.PubData.Calib.presLower[3]);
        }

        /// <summary>
        /// Capped count goes to Calib.presNum[3].
        /// </summary>
        private void calibPresNum4_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.calibPresNum4.Text, out val);

            if (val > FenvoVel.PubData.CALIB_PRES_NUM)
            {
                val = FenvoVel.PubData.CALIB_PRES_NUM;
                this.calibPresNum4.Text = val.ToString();
            }

            FenvoVel.PubData.Calib.presNum[3] = val;
            UpdateCalibPresData4(FenvoVel.PubData.Calib.presNum[3], FenvoVel.PubData.Calib.presUpper[3], FenvoVel.PubData.Calib.presLower[3]);
        }



        /// <summary>
        /// Test helper for group 4, fed from index 3 of the Test arrays.
        /// </summary>
        private void UpdateTestPresData4(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.testPres4_1, this.testPres4_2, this.testPres4_3, this.testPres4_4, this.testPres4_5 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.TEST_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Group 4 test lower bound goes to Test.presLower[3], or 0 on a failed parse.
        /// </summary>
        private void testLRV4_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testLRV4.Text, out FenvoVel.PubData.Test.presLower[3]);
            UpdateTestPresData4(FenvoVel.PubData.Test.presNum[3], FenvoVel.PubData.Test.presUpper[3], FenvoVel.PubData.Test.presLower[3]);
        }

        private void testURV4_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.testURV4.Text, out FenvoVel.PubData.Test.presUpper[3]);
            UpdateTestPresData4(FenvoVel.PubData.Test.presNum[3], FenvoVel.PubData.Test.presUpper[3], FenvoVel.PubData.Test.presLower[3]);
        }

        /// <summary>
        /// Capped count goes to Test.presNum[3].
        /// </summary>
        private void testPresNum4_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.testPresNum4.Text, out val);

            if (val > FenvoVel.PubData.TEST_PRES_NUM)
            {
                val = FenvoVel.PubData.TEST_PRES_NUM;
                this.testPresNum4.Text = val.ToString();
            }

            FenvoVel.PubData.Test.presNum[3] = val;
            UpdateTestPresData4(FenvoVel.PubData.Test.presNum[3], FenvoVel.PubData.Test.presUpper[3], FenvoVel.PubData.Test.presLower[3]);
        }


        /// <summary>
        /// Calibration helper for group 5, covering the calibPres5 boxes. Its callers use index 4,
        /// the last slot.
        /// </summary>
        private void UpdateCalibPresData5(int pointNum, float fUpper, float fLower)
        {
            System.Windows.Forms.TextBox[] textBoxList = { this.calibPres5_1, this.calibPres5_2, this.calibPres5_3, this.calibPres5_4 };
            float fDelta;
            int i = 0;

            if (pointNum == 1)
            {
                fDelta = (fUpper - fLower) / 2;
            }
            else
            {
                fDelta = (fUpper - fLower) / (pointNum - 1);
            }

            for (i = 0; i < pointNum; i++)
            {
                textBoxList[i].Enabled = true;
                textBoxList[i].Text = (fLower + i * fDelta).ToString("F3");
            }

            for (; i < FenvoVel.PubData.CALIB_PRES_NUM; i++)
            {
                textBoxList[i].Enabled = false;
                textBoxList[i].Text = "";
            }
        }

        /// <summary>
        /// Group 5 lower bound goes to Calib.presLower[4]; bad text stores 0.
        /// </summary>
        private void calibLRV5_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibLRV5.Text, out FenvoVel.PubData.Calib.presLower[4]);
            UpdateCalibPresData5(FenvoVel.PubData.Calib.presNum[4], FenvoVel.PubData.Calib.presUpper[4], FenvoVel.PubData.Calib.presLower[4]);
        }

        private void calibURV5_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(this.calibURV5.Text, out FenvoVel.PubData.Calib.presUpper[4]);
            UpdateCalibPresData5(FenvoVel.PubData.Calib.presNum[4], FenvoVel.PubData.Calib.presUpper[4], FenvoVel.PubData.Calib.presLower[4]);
        }

        /// <summary>
        /// Capped count goes to Calib.presNum[4].
        /// </summary>
        private void calibPresNum5_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte val;
            byte.TryParse(this.calibPresNum5.Text, out val);

            if (val > FenvoVel.PubData.CALIB_PRES_NUM)
            {
                val = FenvoVel.PubData.CALIB_PRES_NUM;
                this.calibPresNum5.Text = val.ToString();
            }

            FenvoVel.PubData.Calib.presNum[4] = val;
            UpdateCalibPresData5(FenvoVel.PubData.Calib.presNum[4], FenvoVel.PubData.Calib.presUpper[4], FenvoVel.PubData.Calib.presLower[4]);
        }

        /// <summary>
        /// Test helper for group 5. It has no access modifier, so as a class member it is private.
        /// It computes the same values as the other test pressure helpers: five boxes,
        /// TEST_PRES_NUM and three decimal places.
        /// </summary>
        void UpdateTestPresData5(int pointNum, float fUpper, float fLower)
        {
            TextBox[] sPresText = new TextBox[] { testPres5_1, testPres5_2, testPres5_3, testPres5_4, testPres5_5 };
            int i;
            float fStep;
            // 设置压力点数及数值
            if (pointNum == 1)
            {
                fStep = (fUpper - fLower) / 2f;
            }
            else
            {
                fStep = (fUpper - fLower) / (pointNum - 1);
            }
            for (i = 0; i < pointNum; i++)
            {
                sPresText[i].Enabled = true;
                sPresText[i].Text = (fLower + i * fStep).ToString("F3");
            }
            // i continues from the fill loop, so the boxes after the last point are disabled and
            // emptied.
            for (; i < FenvoVel.PubData.TEST_PRES_NUM; i++)
            {
                sPresText[i].Enabled = false;
                sPresText[i].Text = "";
            }
        }

        /// <summary>
        /// Group 5 test lower bound goes to Test.presLower[4], or 0 if the text does not parse.
        /// </summary>
        private void testLRV5_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(testLRV5.Text, out FenvoVel.PubData.Test.presLower[4]);
            UpdateTestPresData5(FenvoVel.PubData.Test.presNum[4], FenvoVel.PubData.Test.presUpper[4], FenvoVel.PubData.Test.presLower[4]);
        }

        private void testURV5_TextChanged(object sender, EventArgs e)
        {
            float.TryParse(testURV5.Text, out FenvoVel.PubData.Test.presUpper[4]);
            UpdateTestPresData5(FenvoVel.PubData.Test.presNum[4], FenvoVel.PubData.Test.presUpper[4], FenvoVel.PubData.Test.presLower[4]);
        }

        /// <summary>
        /// Count for group 5: 0 on bad text, capped at TEST_PRES_NUM and echoed back, then stored
        /// in Test.presNum[4].
        /// </summary>
        private void testPresNum5_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte b;
            byte.TryParse(testPresNum5.Text, out b);

            if (b > FenvoVel.PubData.TEST_PRES_NUM)
            {
                b = FenvoVel.PubData.TEST_PRES_NUM;
                testPresNum5.Text = b.ToString();
            }
            FenvoVel.PubData.Test.presNum[4] = b;
            UpdateTestPresData5(FenvoVel.PubData.Test.presNum[4], FenvoVel.PubData.Test.presUpper[4], FenvoVel.PubData.Test.presLower[4]);
        }
    }
}
