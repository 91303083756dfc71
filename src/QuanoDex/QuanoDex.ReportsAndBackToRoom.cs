/*
 * Writes calibration and test results into a shared in-memory spreadsheet workbook, saves it, and
 * splits it into one report file per device. It also downloads computed calibration data into each
 * device's registers and runs the return-to-room-temperature step. The test writers add one row
 * per reading to per-channel sheets. Report_SaveDataBase writes the whole workbook to disk, then
 * builds each device's file from that device's row in each parameter sheet and from its channel's
 * test sheets. TaskWriteCalibFun walks the devices from mRunningData.devIdx and writes results and
 * saves the workbook only after the last device succeeds. TaskBackToRoom is a step machine on
 * mRunningData.curStep that sets the box to 20 °C, waits for it to settle, then moves to the next
 * task.
 */
using System;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraEditors;
using FenvoVel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using System.Globalization;

namespace QuanoDex
{
    public partial class QuanoDex : DevExpress.XtraEditors.XtraForm, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Display names indexed by mRunningData.curTask, for example in the error reported when
        /// the box temperature cannot be set. When the size is given as a constant, C# requires the
        /// initializer to supply exactly that many entries, so adding a task means changing both
        /// the list and PubData.MAX_TASK_NUM.
        /// </summary>
        private static string[] mTaskName = new string[PubData.MAX_TASK_NUM] { "检测压力", "参数下载", "电流校准", "压力校准", "保存校准", "传感器trim", "产测", "保存报告", "回常温", "完成" };

        /// <summary>
        /// Header row for the device parameter sheet of each per-device report.
        /// Report_DeviceFileBuild copies one database cell per entry, so the length of this array
        /// decides how many columns of the device's database row reach the report.
        /// </summary>
        public static string[] mDevParam = new string[]
        {
            "芯体型号",
            "状态",
            "测试标识",
            "测试人",
            "ReportPath",                   // Report_WriteDevParam writes the report path here; Report reads it by this name
            "OutputMin/4mA(uA)",
            "OutputMax/20mA(uA)",
            "G*2",
            "OF*2"
        };

        // Report_WriteCalibParam's columns: each count, then its CALIB_*_NUM value slots.
        public static string[] mCalibParam = new string[]
        {
            "温度校准点数",
            "温度点1",
            "温度点2",
            "温度点3",
            "电流校准点数",
            "电流点1",
            "电流点2",
            "电流点3",
            "压力校准点数",
            "压力点1",
            "压力点2",
            "压力点3",
            "压力点4",
        };

        // Report_WriteTestParam's columns: each count, then its TEST_*_NUM value slots.
        public static string[] mTestParam = new string[]
        {
            "温度测试点数",
            "温度点1",
            "温度点2",
            "温度点3",
            "温度点4",
            "温度点5",
            "电流测试点数",
            "电流点1",
            "电流点2",
            "电流点3",
            "电流点4",
            "电流点5",
            "压力测试点数",
            "压力点1",
            "压力点2",
            "压力点3",
            "压力点4",
            "压力点5"
        };

        // The first five name the options Report_WriteTaskInfo writes, as Report reads them.
        public static string[] mTaskInfo = new string[]
        {
            "写入参数",
            "电流校准",
            "压力校准",
            "电流测试",
            "压力测试",
            "自动子任务选项",
            "选中通道"
        };

        // Column 6 holds the grid's pressure configuration and column 23 the first T/P ADC pair
        // that Report_WriteCalibResult writes; Report finds them by these names.
        public static string[] mCalibResult = new string[]
        {   "芯体型号",
            "状态",
            "电流测试温箱温度1",
            "电流校准温度1点(V@ADC)",
            "电流校准温度1点(V@MCU)",
            "电流校准温度1点(mA@ADC)",
            "压力配置",
            "电流校准温度2点(V@ADC)",
            "电流校准温度2点(V@MCU)",
            "电流校准温度2点(mA@ADC)",
            "电流校准温度2点(mA@MCU)",
            "电流校准温度3点(V@ADC)",
            "电流校准温度3点(V@MCU)",
            "电流校准温度3点(mA@ADC)",
            "电流校准温度3点(mA@MCU)",
            "电流校准温度4点(V@ADC)",
            "电流校准温度4点(V@MCU)",
            "电流校准温度4点(mA@ADC)",
            "电流校准温度4点(mA@MCU)",
            "电流校准温度5点(V@ADC)",
            "电流校准温度5点(V@MCU)",
            "电流校准温度5点(mA@ADC)",
            "电流校准温度5点(mA@MCU)",
            "T1P1-TAD",
            "T-b1",
            "T-k2",
            "T-b2",
            "T-k3",
            "T-b3",
            "T-k4",
            "T-b4",
            "电流温漂最大误差",
            "电流校准温度2(℃)",
            "电流校准温度2点(V@ADC)",
            "电流校准温度2点(V@MCU)",
            "电流校准温度2点(mA@ADC)",
            "电流校准温度2点(mA@MCU)",
            "电流校准温度3(℃)",
            "电流校准温度3点(V@ADC)",
            "电流校准温度3点(V@MCU)",
            "电流校准温度3点(mA@ADC)",
            "电流校准温度3点(mA@MCU)",
            "压力校准温度1点(V@ADC)",
            "压力校准温度1点(V@MCU)",
            "压力校准温度1点(mA@ADC)",
            "压力校准温度1点(mA@MCU)",
            "压力校准温度1点最大误差(%c)",
            "压力校准温度2点(V@ADC)",
            "压力校准温度2点(V@MCU)",
            "压力校准温度2点(mA@ADC)",
            "压力校准温度2点(mA@MCU)",
            "压力校准温度2点最大误差(%c)",
            "压力校准温度3点(V@ADC)",
            "压力校准温度3点(V@MCU)",
            "压力校准温度3点(mA@ADC)",
            "压力校准温度3点(mA@MCU)",
            "压力校准温度3点最大误差(%c)",
            "压力校准温度4点(V@ADC)",
            "压力校准温度4点(V@MCU)",
            "压力校准温度4点(mA@ADC)",
            "压力校准温度4点(mA@MCU)",
            "压力校准温度4点最大误差(%c)",
            "压力校准温度5点(V@ADC)",
            "压力校准温度5点(V@MCU)",
            "压力校准温度5点(mA@ADC)",
            "压力校准温度5点(mA@MCU)",
            "压力校准温度5点最大误差(%c)",
            "压力温漂最大误差(%c)",
            "压力校准温度1(℃)",
            "压力校准温度1点(V@ADC)",
            "压力校准温度1点(V@MCU)",
            "压力校准温度1点(mA@ADC)",
            "压力校准温度1点(mA@MCU)",
            "压力校准温度1点最大误差(%c)",
            "压力校准温度3(℃)",
            "压力校准温度3点(V@ADC)",
            "压力校准温度3点(V@MCU)",
            "压力校准温度3点(mA@ADC)",
            "压力校准温度3点(mA@MCU)",
            "压力校准温度3点最大误差(%c)",
            "压力校准温度温漂最大误差(%c)"
        };

        /// <summary>
        /// Header row 0 of each copied current-test sheet. Its order matches the six cells
        /// Report_WriteCurrentTest writes: time, box temperature, set current, output current,
        /// error and error percentage.
        /// </summary>
        public static string[] mCurrentTest = new string[]
        {
            "时间",
            "温箱温度(℃)",
            "输入电流(mA)",
            "电流输出(mA)",
            "误差(mA)",
            "电流误差百分比(%)"
        };
        /// <summary>
        /// Header row 0 of each copied pressure-test sheet. Its order matches the seven cells
        /// Report_WritePressTest writes, from time through to the accuracy percentage.
        /// </summary>
        public static string[] mPressTest = new string[]
        {
            "时间",
            "温箱温度(℃)",
            "输入压力(bar)",
            "压力表(bar)",
            "换算电流(mA)",
            "电流输出(mA)",
            "精度(%)"
        };


        /*************************************************************************
        * 函数名: Report_WriteCalibRegisters()
        * 功  能：写校准寄存器
        * 参  数：deviceNum - 设备数量
        * 返回值：无
        *************************************************************************/
        private void Report_WriteCalibRegisters(int deviceNum)
        {
            ISheet sheet;
            IRow row;
            try
            {
                // Row 0 of the sheet is left for headings, so device i goes to row i + 1.
                sheet = mCalibDataBase.GetSheet("寄存器");

                // Existing rows are reused and missing ones are appended. For example, with
                // LastRowNum 2 and four devices, devices 0 and 1 reuse rows 1 and 2, and devices 2
                // and 3 get new rows 3 and 4. LastRowNum > i means row i + 1 is within the sheet's
                // range.
                for (int i = 0; i < deviceNum; i++)
                {
                    // 获取当前行，没有则创建一行
                    if (sheet.LastRowNum > i)
                        row = sheet.GetRow(i + 1);
                    else
                        row = sheet.CreateRow(i + 1);

                    // Device i is written to its own row, in column 0 under the OFFSET0 heading.
                    row.CreateCell(0).SetCellValue(PubData.DeviceData.Offset0[i]);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the calibration flow carries on even if
                // the register sheet is missing.
                Log_AppendText("Report_WriteCalibRegisters: " + ex.Message, false);
            }
        }

        /*************************************************************************
        * 函数名: Report_WriteCurrentTest()
        * 功  能：写电流测试
        * 参  数：通道号、温箱温度、设置电流、输出电流
        * 返回值：无
        *************************************************************************/
        private void Report_WriteCurrentTest(int chNo, float tempBox, float setCurrent, float current)
        {
            ISheet sheet;
            IRow row;
            // Error is output minus setpoint in mA. A positive value means the device reads high.
            float errorValue = current - setCurrent;

            try
            {
                // The sheet for channel chNo is named with chNo + 1. Report_DeviceFileBuild looks
                // it up with devNo + 1, so the channel number and the device index must line up.
                sheet = mCalibDataBase.GetSheet("电流测试-CH" + (chNo + 1).ToString());
                // Each call appends a new row after the last one, so repeated readings at the same
                // point each produce their own row rather than overwriting.
                row = sheet.CreateRow(sheet.LastRowNum + 1);

                // Formatting with the invariant culture keeps the '/' and ':' separators the same
                // whatever the PC's regional settings are.
                row.CreateCell(0).SetCellValue(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
                row.CreateCell(1).SetCellValue(Math.Round(tempBox, 1));
                row.CreateCell(2).SetCellValue(Math.Round(setCurrent, 4));
                row.CreateCell(3).SetCellValue(Math.Round(current, 4));
                row.CreateCell(4).SetCellValue(Math.Round(errorValue, 4));
                // The error is expressed as a percentage of the 16 mA span of the 4–20 mA loop.
                // Example: set 12 mA and read 12.008 mA gives an error of 0.008, and 0.008 × 100 /
                // 16 = 0.05 %.
                row.CreateCell(5).SetCellValue(Math.Round(errorValue * 100.0 / 16.0, 3));
            }
            catch (Exception ex)
            {
                Log_AppendText("Report_WriteCurrentTest: " + ex.Message, false);
            }
        }

        /*************************************************************************
        * 函数名: Report_WritePressTest()
        * 功  能：写压力测试
        * 参  数：通道号、温箱温度、设置压力、压力表读数、输出电流
        * 返回值：无
        *************************************************************************/
        private void Report_WritePressTest(int chNo, float tempBox, float setPres, float cpcPres, float ammeterCurrent)
        {
            // The pressure range (LRV/URV) comes from this device's pressure configuration, not a
            // global one.
            int pressCfg = PubData.DeviceData.pressCfgID[chNo];
            ISheet sheet;
            IRow row;
            // Fraction of the configured range that the reference pressure gauge reads. Example:
            // LRV 0, URV 10 bar and a reading of 5 bar gives 0.5.
            float CPCtocurrent = (cpcPres - PubData.Param.pressLRV[pressCfg]) / (PubData.Param.pressURV[pressCfg] - PubData.Param.pressLRV[pressCfg]);
            // The range fraction is mapped onto 4–20 mA, so 0.5 becomes 0.5 × 16 + 4 = 12 mA. This
            // is the current the device should output for the measured pressure.
            float CPCcurrent = (float)(CPCtocurrent * 16.0 + 4.0);
            // Accuracy as a percentage of the 16 mA span. Example: an ammeter reading of 12.016 mA
            // against the expected 12 mA gives 0.016 × 100 / 16 = 0.1 %.
            float errorValue = (float)((ammeterCurrent - CPCcurrent) * 100.0f / 16.0);

            try
            {
                // Rows are appended the same way as in the current-test writer, one per reading,
                // on the sheet for channel chNo + 1.
                sheet = mCalibDataBase.GetSheet("压力测试-CH" + (chNo + 1).ToString());
                row = sheet.CreateRow(sheet.LastRowNum + 1);

                row.CreateCell(0).SetCellValue(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
                row.CreateCell(1).SetCellValue(Math.Round(tempBox, 2));
                row.CreateCell(2).SetCellValue(Math.Round(setPres, 3));
                row.CreateCell(3).SetCellValue(Math.Round(cpcPres, 3));
                row.CreateCell(4).SetCellValue(Math.Round(CPCcurrent, 4));
                row.CreateCell(5).SetCellValue(Math.Round(ammeterCurrent, 4));
                row.CreateCell(6).SetCellValue(Math.Round(errorValue, 3));
            }
            catch (Exception ex)
            {
                Log_AppendText("Report_WritePressTest: " + ex.Message, false);
            }
        }

        /*************************************************************************
        * 函数名: Report_SaveDataBase()
        * 功  能：保存校准最终报表
        * 参  数：无
        * 返回值：无
        *************************************************************************/
        private void Report_SaveDataBase()
        {
            try
            {
                // The directory is created first because FileStream cannot create missing folders.
                if (Directory.Exists(mRunningData.fileDir) == false)
                    Directory.CreateDirectory(mRunningData.fileDir);

                // FileMode.Create overwrites any earlier database file. The using block closes the
                // file even if Write throws.
                using (FileStream fData = new FileStream(mRunningData.databasePath, FileMode.Create))
                {
                    mCalibDataBase.Write(fData);
                }

                // Per-device reports are built only after the database write succeeds. If that
                // write throws, the catch below skips every report.
                int i;
                for (i = 0; i < PubData.deviceNum; i++)
                {
                    // Report_SaveDeviceReport catches its own errors, so one device's failure does
                    // not stop the reports for the devices after it.
                    Report_SaveDeviceReport(mCalibDataBase, i, mRunningData.reportPath[i]);
                }
            }
            catch (Exception ex)
            {
                Log_AppendText("Report_SaveFile: " + ex.Message, false);
            }
        }

        /// <summary>
        /// Copies one device's data out of the shared database workbook into a fresh workbook. The
        /// headings come from the static name arrays, not from the database. Returns false on any
        /// exception so that the caller does not save a half-built report.
        /// </summary>
        private bool Report_DeviceFileBuild(IWorkbook database, IWorkbook workbook, int devNo)
        {
            bool ret = true;

            try
            {
                ISheet sheetDB;
                ISheet sheetWB;
                IRow rowDB;
                IRow rowWB;

                sheetDB = database.GetSheet("芯体参数");
                // Database row devNo + 1 is this device's row, because row 0 holds headings. If
                // that row does not exist, the copy throws, the catch logs it and no report is
                // written.
                rowDB = sheetDB.GetRow(devNo + 1);

                // Every report sheet has the same shape: row 0 holds the headings and row 1 holds
                // this device's values.
                sheetWB = workbook.CreateSheet("芯体参数");
                rowWB = sheetWB.CreateRow(0);
                IRow rowWB1 = sheetWB.CreateRow(1);

                for (int i = 0; i < mDevParam.Length; i++)
                {
                    rowWB.CreateCell(i).SetCellValue(mDevParam[i]);
                    // Every value is copied as text, so numeric cells become strings in the
                    // report. A header with no cell in the database row gets an empty value.
                    rowWB1.CreateCell(i).SetCellValue(Convert.ToString(rowDB.GetCell(i)));
                }

                sheetDB = database.GetSheet("校准参数");
                rowDB = sheetDB.GetRow(devNo + 1);

                sheetWB = workbook.CreateSheet("校准参数");
                rowWB = sheetWB.CreateRow(0);
                rowWB1 = sheetWB.CreateRow(1);

                for (int i = 0; i < mCalibParam.Length; i++)
                {
                    rowWB.CreateCell(i).SetCellValue(mCalibParam[i]);
                    rowWB1.CreateCell(i).SetCellValue(Convert.ToString(rowDB.GetCell(i)));
                }

                sheetDB = database.GetSheet("测试参数");
                rowDB = sheetDB.GetRow(devNo + 1);

                sheetWB = workbook.CreateSheet("测试参数");
                rowWB = sheetWB.CreateRow(0);
                rowWB1 = sheetWB.CreateRow(1);

                for (int i = 0; i < mTestParam.Length; i++)
                {
                    rowWB.CreateCell(i).SetCellValue(mTestParam[i]);
                    rowWB1.CreateCell(i).SetCellValue(Convert.ToString(rowDB.GetCell(i)));
                }

                sheetDB = database.GetSheet("校准任务");
                // The task sheet is read from row 1 for every device, so all reports share the
                // same task options row.
                rowDB = sheetDB.GetRow(1);

                sheetWB = workbook.CreateSheet("校准任务");
                rowWB = sheetWB.CreateRow(0);
                rowWB1 = sheetWB.CreateRow(1);

                for (int i = 0; i < mTaskInfo.Length; i++)
                {
                    rowWB.CreateCell(i).SetCellValue(mTaskInfo[i]);
                    rowWB1.CreateCell(i).SetCellValue(Convert.ToString(rowDB.GetCell(i)));
                }

                sheetDB = database.GetSheet("校准结果");
                rowDB = sheetDB.GetRow(devNo + 1);

                sheetWB = workbook.CreateSheet("校准结果");
                rowWB = sheetWB.CreateRow(0);
                rowWB1 = sheetWB.CreateRow(1);

                for (int i = 0; i < mCalibResult.Length; i++)
                {
                    rowWB.CreateCell(i).SetCellValue(mCalibResult[i]);
                    rowWB1.CreateCell(i).SetCellValue(Convert.ToString(rowDB.GetCell(i)));
                }

                // Test sheets are matched by channel number devNo + 1, the same naming the test
                // writers use with chNo + 1.
                sheetDB = database.GetSheet("电流测试-CH" + (devNo + 1).ToString());

                sheetWB = workbook.CreateSheet("电流测试-CH" + (devNo + 1).ToString());
                rowWB = sheetWB.CreateRow(0);
                for (int i = 0; i < mCurrentTest.Length; i++)
                    rowWB.CreateCell(i).SetCellValue(mCurrentTest[i]);

                // All logged test rows are copied at the same row numbers, starting below the
                // heading row. Values become text through ToString, so dates and numbers lose
                // their cell types.
                for (int i = 1; i <= sheetDB.LastRowNum; i++)
                {
                    rowDB = sheetDB.GetRow(i);
                    rowWB1 = sheetWB.CreateRow(i);
                    // The cell count comes from each database row, so a row with fewer cells
                    // yields a shorter report row.
                    for (int j = 0; j < rowDB.Cells.Count; j++)
                        rowWB1.CreateCell(j).SetCellValue(rowDB.GetCell(j).ToString());
                }

                sheetDB = database.GetSheet("压力测试-CH" + (devNo + 1).ToString());

                sheetWB = workbook.CreateSheet("压力测试-CH" + (devNo + 1).ToString());
                rowWB = sheetWB.CreateRow(0);
                for (int i = 0; i < mPressTest.Length; i++)
                    rowWB.CreateCell(i).SetCellValue(mPressTest[i]);

                // Same row-by-row copy as the current-test sheet, applied to the pressure-test
                // sheet.
                for (int i = 1; i <= sheetDB.LastRowNum; i++)
                {
                    rowDB = sheetDB.GetRow(i);
                    rowWB1 = sheetWB.CreateRow(i);
                    for (int j = 0; j < rowDB.Cells.Count; j++)
                        rowWB1.CreateCell(j).SetCellValue(rowDB.GetCell(j).ToString());
                }
            }
            catch (Exception ex)
            {
                ret = false;
                Log_AppendText("Report_DeviceFileBuild: " + ex.Message, false);
            }

            return ret;
        }

        private void Report_SaveDeviceReport(IWorkbook database, int devNo, string filePath)
        {
            try
            {
                // Each device gets a new workbook in XLSX format. Nothing is shared between
                // devices' reports.
                IWorkbook workbook = new XSSFWorkbook();

                // The file is opened only after the build succeeds. A failed build leaves any
                // existing file at filePath untouched, while a successful one overwrites it
                // through FileMode.Create.
                if (Report_DeviceFileBuild(database, workbook, devNo))
                {
                    using (FileStream fs1 = new FileStream(filePath, FileMode.Create))
                    {
                        workbook.Write(fs1);
                    }
                }
            }
            catch (Exception ex)
            {
                Log_AppendText("Report_SaveDeviceFile: " + ex.Message, false);
            }
        }

        /// <summary>
        /// Copies this device's calibration temperatures and ADC readings into the shared arrays
        /// calibTemp, senTempAdc and pressureAdc, then sorts them by temperature in ascending
        /// order. Each ADC row moves with its temperature. The number of pressure points comes from
        /// the device's pressure configuration.
        /// </summary>
        private void CalibDataSort(int devIdx)
        {
            int i, j, k;
            bool bFlag = true;
            float tmpF;
            int tmpI;
            int presCfg = FenvoVel.PubData.DeviceData.pressCfgID[devIdx];

            // The temperature list is common to all devices, while the ADC readings are taken per
            // device from mCalibData.
            for (i = 0; i < PubData.Calib.tempNum; i++)
            {
                calibTemp[i] = PubData.Calib.temp[i];
                for (j = 0; j < PubData.Calib.presNum[presCfg]; j++)
                {
                    senTempAdc[i, j] = mCalibData[devIdx].calibSenTempAdc[i, j];
                    pressureAdc[i, j] = mCalibData[devIdx].calibPresAdc[i, j];
                }
            }

            // A bubble sort that swaps whole rows. Example: temperatures 60, -20, 25 become -20,
            // 60, 25 and then -20, 25, 60 in the first pass; the second pass makes no swap and
            // stops early.
            for (i = 0; i < PubData.Calib.tempNum - 1; i++)
            {
                bFlag = true;
                for (j = 0; j < PubData.Calib.tempNum - i - 1; j++)
                {
                    // The strict '>' keeps equal temperatures in their recorded order.
                    if (calibTemp[j] > calibTemp[j + 1])
                    {
                        bFlag = false;
                        tmpF = calibTemp[j];
                        calibTemp[j] = calibTemp[j + 1];
                        calibTemp[j + 1] = tmpF;
                        // Both ADC arrays are swapped for every pressure point, so each row still
                        // belongs to its temperature after sorting.
                        for (k = 0; k < PubData.Calib.presNum[presCfg]; k++)
                        {
                            tmpI = senTempAdc[j, k];
                            senTempAdc[j, k] = senTempAdc[j + 1, k];
                            senTempAdc[j + 1, k] = tmpI;
                            tmpI = pressureAdc[j, k];
                            pressureAdc[j, k] = pressureAdc[j + 1, k];
                            pressureAdc[j + 1, k] = tmpI;
                        }
                    }
                }
                // If a whole pass made no swap, the data is already sorted and the remaining
                // passes are skipped.
                if (bFlag)
                    break;
            }
        }

        /// <summary>
        /// Writes this device's computed current and/or pressure calibration into its registers,
        /// according to the enabled options. Returns false at the first failed step, which leaves
        /// the device at whatever lock state it had reached by then. Unselected devices return true
        /// so that the caller moves past them.
        /// </summary>
        private bool TaskCalibDataSave(int devIdx)
        {
            bool ret = true;
            double[] dac = null;
            byte tmp;

            if (PubData.DeviceData.select[devIdx] == false)
                return true;

            if (PubData.Option.calibCurrent)        //电流校准数据检查并下载
            {
                UpdateDataTable(devIdx, "writeCalib", "写入电流校准", false);

                // DAC gain and offset are fitted from the set currents against this device's
                // measured currents. They are stored per device before being written.
                dac = Calc_DACCoeff(PubData.Calib.currentNum, PubData.Calib.current, mCalibData[devIdx].calibCurrent);
                FenvoVel.PubData.DeviceData.DAC_Gain[devIdx] = dac[0];
                FenvoVel.PubData.DeviceData.DAC_Off[devIdx] = dac[1];
                Log_AppendLog("通道[" + (devIdx + 1).ToString() + "]: DAC Gain=" + FenvoVel.PubData.DeviceData.DAC_Gain[devIdx].ToString("F7")
                    + ", DAC Off=" + FenvoVel.PubData.DeviceData.DAC_Off[devIdx].ToString("F7"), true);

                // The control board is switched to this device's channel, and communication mode
                // is entered, before any register is written.
                FenvoVel.CtrlBoard.SwitchDevChannel(FenvoVel.PubData.DevUart.ctrlBoard, (byte)devIdx);

                if (!FenvoVel.CtrlBoard.EnterOwiMode(FenvoVel.PubData.DevUart.ctrlBoard, (byte)devIdx))
                {
                    Log_AppendLog("[电流校准]->进入通讯模式失败", true);
                    return false;
                }

                //im.LockReg=0; 关锁
                mParamDataBuf[0] = 0;
                // Every write sequence starts by writing 0 to register 0x30. The coefficients then
                // follow, and 0x33, the UART setting and finally 3 are written at the end.
                if (!WriteDevRegisters((byte)devIdx, 0x30, 1, mParamDataBuf))
                    return false;

                /**********  AD5421DAC校正  ***********/
                if (!WriteDevRegisters((byte)devIdx, 0xC5, 4, Calc_DACCoeff2Reg(dac[0], dac[1])))
                    return false;

                /**********  AD5421DAC寄存器赋初值  ***********/
                tmp = 0;
                // tmp counts the bytes placed into the shared mParamDataBuf, so after these four
                // entries it is the write length.
                mParamDataBuf[tmp++] = FenvoVel.PubData.CalcA5RegisterValue(0);
                mParamDataBuf[tmp++] = FenvoVel.PubData.CalcA6RegisterValue(0);
                mParamDataBuf[tmp++] = 0;
                mParamDataBuf[tmp++] = 0;
                if (!WriteDevRegisters((byte)devIdx, FenvoVel.PubData.DevRegAddr.RegA5, tmp, mParamDataBuf))
                    return false;

                //im.LockReg=0x33; 开锁
                mParamDataBuf[0] = 0x33;
                if (!WriteDevRegisters((byte)devIdx, 0x30, 1, mParamDataBuf))
                    return false;

                //UARTCon=30 更改UART配置
                mParamDataBuf[0] = 30;
                // This write passes an extra false argument, unlike the other register writes.
                if (!WriteDevRegisters((byte)devIdx, 0x6A, 1, mParamDataBuf, false))
                    return false;

                // The 2 s pause before the final write is skipped when the control board debug
                // flag is set.
                if (!PubData.DebugEn.bCtrlBoard)   //等待保存完成
                    Common.COM_Sleep(2000);

                //im.LockReg=3; 关锁
                mParamDataBuf[0] = 3;
                if (!WriteDevRegisters((byte)devIdx, 0x30, 1, mParamDataBuf))
                    return false;

                UpdateDataTable(devIdx, "writeCalib", "电流校准已写入", false);
                Log_AppendLog("[保存校准]->通道[" + (devIdx + 1).ToString() + "], [电流校准]->校准数据已保存", true);
            }

            if (PubData.Option.calibPres)       //压力校准数据计算和下载
            {
                UpdateDataTable(devIdx, "writeCalib", "写入压力校准", false);

                // In simulation mode, sorting and coefficient calculation are skipped and the
                // register values already in PubData.DeviceRegister are written as they are.
                if (!mbSimulation)
                {
                    // Sorting has to come first because it fills the shared arrays in place just
                    // before the coefficient calculations.
                    CalibDataSort(devIdx);
                    CalcTADCCoeff(devIdx);
                    CalcPADCCoeff(devIdx);
                }

                FenvoVel.CtrlBoard.SwitchDevChannel(FenvoVel.PubData.DevUart.ctrlBoard, (byte)devIdx);

                if (!FenvoVel.CtrlBoard.EnterOwiMode(FenvoVel.PubData.DevUart.ctrlBoard, (byte)devIdx))
                {
                    Log_AppendLog("[保存校准]->进入通讯模式失败", true);
                    return false;
                }

                //im.LockReg=0; 关锁
                mParamDataBuf[0] = 0;
                if (!WriteDevRegisters((byte)devIdx, 0x30, 1, mParamDataBuf))
                    return false;

                tmp = 0;
                mParamDataBuf[tmp++] = FenvoVel.PubData.CalcA5RegisterValue(0);
                mParamDataBuf[tmp++] = FenvoVel.PubData.CalcA6RegisterValue(0);
                mParamDataBuf[tmp++] = 0;
                mParamDataBuf[tmp++] = 0;
                if (!WriteDevRegisters((byte)devIdx, FenvoVel.PubData.DevRegAddr.RegA5, tmp, mParamDataBuf))
                    return false;

                // The coefficient registers are written in contiguous blocks, each starting at its
                // first address, with tmp as the block length: 8, 8, 7, 5 and 6 bytes.
                tmp = 0;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regA9;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regAA;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regAB;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regAC;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regAD;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regAE;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regAF;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB0;
                if (!WriteDevRegisters((byte)devIdx, FenvoVel.PubData.DevRegAddr.RegA9, tmp, mParamDataBuf))
                    return false;

                tmp = 0;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB1;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB2;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB3;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB4;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB5;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB6;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB7;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB8;
                if (!WriteDevRegisters((byte)devIdx, FenvoVel.PubData.DevRegAddr.RegB1, tmp, mParamDataBuf))
                    return false;

                tmp = 0;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regB9;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regBA;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regBB;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regBC;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regBD;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regBE;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regBF;
                if (!WriteDevRegisters((byte)devIdx, FenvoVel.PubData.DevRegAddr.RegB9, tmp, mParamDataBuf))
                    return false;

                tmp = 0;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regC0;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regC1;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regC2;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regC3;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regC4;
                if (!WriteDevRegisters((byte)devIdx, FenvoVel.PubData.DevRegAddr.RegC0, tmp, mParamDataBuf))
                    return false;

                tmp = 0;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regC9;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regCA;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regCB;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regCC;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regCD;
                mParamDataBuf[tmp++] = FenvoVel.PubData.DeviceRegister.regCE;
                if (!WriteDevRegisters((byte)devIdx, FenvoVel.PubData.DevRegAddr.RegC9, tmp, mParamDataBuf))
                    return false;

                tmp = 0;
                // The range is looked up through mRunningData.devIdx. TaskWriteCalibFun passes
                // that same value as devIdx, so both name the same device when called from there.
                Common.COM_PutFloat(mParamDataBuf, tmp, FenvoVel.PubData.Param.pressLRV[FenvoVel.PubData.DeviceData.pressCfgID[mRunningData.devIdx]]); tmp += 4;
                Common.COM_PutFloat(mParamDataBuf, tmp, FenvoVel.PubData.Param.pressURV[FenvoVel.PubData.DeviceData.pressCfgID[mRunningData.devIdx]]); tmp += 4;
                // LRV and URV are written as two 4-byte floats, 8 bytes in all, starting at 0xCF.
                if (!WriteDevRegisters((byte)devIdx, 0xCF, tmp, mParamDataBuf))
                    return false;

                tmp = 0;
                // The digital gain becomes a code in the top two bits of one byte: 1→0x00, 2→0x40,
                // 4→0x80, 8→0xC0. Any other value falls back to 0x00, the same as gain 1.
                switch (FenvoVel.PubData.DeviceData.DIG_GAIN[devIdx])
                {
                    case 1:
                        mParamDataBuf[tmp++] = 0x00;
                        break;
                    case 2:
                        mParamDataBuf[tmp++] = 0x40;
                        break;
                    case 4:
                        mParamDataBuf[tmp++] = 0x80;
                        break;
                    case 8:
                        mParamDataBuf[tmp++] = 0xC0;
                        break;
                    default:
                        mParamDataBuf[tmp++] = 0x00;
                        break;
                }
                if (!WriteDevRegisters((byte)devIdx, 0xD7, tmp, mParamDataBuf))
                    return false;

                //im.LockReg=0x33; 开锁
                mParamDataBuf[0] = 0x33;
                if (!WriteDevRegisters((byte)devIdx, 0x30, 1, mParamDataBuf))
                    return false;

                //UARTCon=30 更改UART配置
                mParamDataBuf[0] = 30;
                if (!WriteDevRegisters((byte)devIdx, 0x6A, 1, mParamDataBuf, false))
                    return false;

                if (!PubData.DebugEn.bCtrlBoard)   //等待保存完成
                    Common.COM_Sleep(2000);

                //im.LockReg=3; 关锁
                mParamDataBuf[0] = 3;
                if (!WriteDevRegisters((byte)devIdx, 0x30, 1, mParamDataBuf))
                    return false;

                UpdateDataTable(devIdx, "writeCalib", "压力校准已写入", false);
                Log_AppendLog("[保存校准]->通道[" + (devIdx + 1).ToString() + "], 保存压力校准数据完成", true);
            }

            // Reaching this point means every enabled part succeeded. Each failure has already
            // returned false.
            return ret;
        }

        /// <summary>
        /// Runs the calibration save for each device, resuming from mRunningData.devIdx. When a
        /// device fails or the run is no longer started, devIdx is left where it is, so the next
        /// call starts again at the same device.
        /// </summary>
        public void TaskWriteCalibFun()
        {
            PubData.CalibProgress.writeCalib = PubData.CALIB_PROGRESS_DOING;
            PubData.CalibProgress.writeCalibStart = Common.GetTimeStampSeconds();
            mObjProgress.UpdateProgress();
            while (mRunningData.devIdx < PubData.deviceNum)
            {
                // Checked before each device, so stopping the run takes effect between devices and
                // not in the middle of a register sequence.
                if (mRunningData.curState != WORK_STATUS_START)
                {
                    mRunningData.bSwNextChannel = false;
                    return;
                }

                if (TaskCalibDataSave(mRunningData.devIdx))
                {
                    mRunningData.devIdx++;
                    // bSwNextChannel tells the caller whether the loop moved on. It is false on
                    // every early return.
                    mRunningData.bSwNextChannel = true;
                    // Results, progress and all files are saved once, only after the last device
                    // succeeds.
                    if (mRunningData.devIdx >= PubData.deviceNum)
                    {
                        PubData.CalibProgress.writeCalib = PubData.CALIB_PROGRESS_DONE;
                        PubData.CalibProgress.writeCalibEnd = Common.GetTimeStampSeconds();
                        mObjProgress.UpdateProgress();

                        Report_WriteCalibResult(PubData.deviceNum);
                        Report_WriteProgress();
                        Report_SaveDataBase();
                    }
                }
                else
                {
                    mRunningData.bSwNextChannel = false;
                    return;
                }

                UpdateBarTime(mUsedSeconds / 60);
            }
        }

        private void BackToRoomSetTempBox(float setTemp)
        {
            // On success the step moves to waiting, and the stability counters and timestamps are
            // reset so that the wait measures from this setpoint. On failure the current task is
            // reported as an error and the step is unchanged.
            if (FenvoVel.TempBox.SetTemperature(PubData.DevUart.tempBox, PubData.DevType.tempBox, setTemp))
            {
                Log_AppendLog("[回常温]->[设置温箱温度]->" + setTemp.ToString("F1"), true);
                mRunningData.curStep = STEP_WAIT_BOX_TEMP;
                mRunningData.steadyCnt = 0;
                mRunningData.currentIdx = 0;
                mRunningData.presIdx = 0;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.tempBoxSteady = false;
            }
            else
                TaskError(mTaskName[mRunningData.curTask], "设置温度失败");
        }

        private bool BackToRoomTempBoxSteadyCheck(float dstTemp, float curTemp)
        {
            bool ret = false;

            // A reading counts as in tolerance when it is within PubData.Check.tempBoxDeviation of
            // the target. Example: target 20, deviation 0.5 and reading 20.3 gives 0.3 ≤ 0.5, so
            // it is in tolerance.
            if (Math.Abs((double)(curTemp - dstTemp)) <= PubData.Check.tempBoxDeviation)
            {
                mRunningData.steadyCnt++;
                Log_AppendLog("[回常温]->[温箱温度]->" + curTemp.ToString("F1")
                    + ", [稳定次数]->" + mRunningData.steadyCnt.ToString(), true);
                // The threshold of 1 means the first in-tolerance check is enough. A reading
                // outside the tolerance resets the count to 0.
                if (mRunningData.steadyCnt >= 1)
                {
                    Log_AppendLog("[回常温]->[温箱温度稳定]->" + curTemp.ToString("F1"), true);
                    ret = true;
                }
            }
            else
                mRunningData.steadyCnt = 0;

            return ret;
        }

        private bool BackToRoomWaitTempBox(float dstTemp)
        {
            bool ret = false;
            uint timeStamp = Common.GetTimeStampSeconds();
            long deltaTime = Math.Abs(timeStamp - mRunningData.tempSetTimestamp);

            // The box temperature is logged at most once every 10 seconds, separately from the
            // stability checks.
            if (Math.Abs(timeStamp - mRunningData.lastLogTimestamp) >= 10L)
            {
                Log_AppendLog("[回常温]->[温箱温度]->" + mRunningData.tempBoxTemp.ToString("F1"), true);
                mRunningData.lastLogTimestamp = timeStamp;
            }

            // Stability is checked every tempBoxInterval seconds. bSkipWait forces one check at
            // once and is cleared as soon as it is used.
            if (mRunningData.bSkipWait || Math.Abs(timeStamp - mRunningData.lastTimestamp) >= PubData.Check.tempBoxInterval)
            {
                mRunningData.bSkipWait = false;
                mRunningData.tempBoxSteady = BackToRoomTempBoxSteadyCheck(dstTemp, mRunningData.tempBoxTemp);
                mRunningData.lastTimestamp = timeStamp;
            }

            // Once steady, the step becomes complete and the counters and timestamps are reset for
            // the next task. The true result is returned, but TaskBackToRoom relies only on
            // curStep.
            if (mRunningData.tempBoxSteady)
            {
                mRunningData.curStep = STEP_COMPLETE;
                mRunningData.steadyCnt = 0;
                mRunningData.lastValue = 0f;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.currentSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.senTempSteady = false;

                ret = true;
            }

            return ret;
        }

        private void TaskBackToRoom()
        {
            // Each call handles one step. Moving from setting the box, to waiting, to complete
            // happens across repeated calls.
            switch (mRunningData.curStep)
            {
                case STEP_SET_BOX_TEMP:
                    BackToRoomSetTempBox(20.0f);
                    break;
                case STEP_WAIT_BOX_TEMP:
                    // If the box is already steady, the wait is skipped and the step goes straight
                    // to complete.
                    if (!mRunningData.tempBoxSteady)
                        BackToRoomWaitTempBox(20.0f);
                    else
                        mRunningData.curStep = STEP_COMPLETE;
                    break;
                case STEP_COMPLETE:
                    // Finishing resets the step and the indices, moves to the next task and
                    // switches back to channel 0, so the next task starts from the first device.
                    mRunningData.curStep = 0;
                    mRunningData.curTask++;
                    mRunningData.tempIdx = 0;
                    mRunningData.currentIdx = 0;
                    mRunningData.presIdx = 0;
                    TaskSetChannel(0);
                    Log_AppendLog("[回常温]--------------------完成--------------------", true);
                    break;
                default:
                    break;
            }
        }

    }
}
