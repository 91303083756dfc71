using System;
using System.Data;
using System.Windows.Forms;
using FenvoVel;
using NPOI.SS.UserModel;

namespace QuanoDex
{
    /// <summary>
    /// SetThreadExecutionState flags.
    /// </summary>
    [Flags]
    public enum ExecutionFlag : uint
    {
        System = 0x00000001,
        Display = 0x00000002,
        Continus = 0x80000000,
    }

    /// <summary>
    /// Device register numbers used by name.
    /// </summary>
    public enum RegName
    {
        reg_sysLock = 0x30,
        reg_amCommonParam = 0x61,
        reg_sysEEOP = 0x6A,
        reg_sysScaleOff0 = 0xB9,
    }

    public partial class QuanoDex
    {
        private delegate void UpdateFormTitleDelegate(string titleStr, bool newVer);
        public delegate void UpdateDataTableDelegate(int rowIdx, string fieldName, string fieldValue, bool complete);
        private delegate void UpdateStatusBarDelegate(int barType, string barStr);
        private delegate void UpdateBarErrTipDelegate(string tipStr);

        #region 出厂测试任务名称
        private string[] mTestTaskName = new string[] { "复位量程", "设置量程下限", "压力测试", "完成" };
        #endregion

        #region 数据库表头
        public static string[] mCalibProgress = new string[]
        {
            "写入参数",
            "电流校准",
            "压力校准温度1",
            "压力校准温度2",
            "压力校准温度3",
            "保存校准",
            "电流测试温度1",
            "压力测试温度1",
            "电流测试温度2",
            "压力测试温度2",
            "电流测试温度3",
            "压力测试温度3",
            "电流测试温度4",
            "压力测试温度4",
            "电流测试温度5",
            "压力测试温度5"
        };

        public static string[] mCalibRegister = new string[]
        {
            "OFFSET0"
        };
        #endregion

        #region 软件升级
        private const int TIMER_INTERVAL = 60 * 60 * 1000;                  //版本检查间隔: 1小时
        private static string mRunDir = Application.StartupPath + "\\";
        private static string mAppUrl = Properties.Settings.Default.UpgradeUrl;
        private static string mUpgradeExeUrl = mAppUrl;
        private static string mAppName = Application.ExecutablePath;
        private static string mAppBakName = mAppName + ".bak";
        private static string mIniName = "version.ini";                       //本地版本信息
        private static string mIniName_ = "version_.ini";                     //服务器版本信息
        private static string mUpgradeName = "Upgrade.exe";
        private static string mUpdateInfoName = "UpdateInfo.txt";
        #endregion

        #region 检查气路
        private void CheckPressSetPressure(float setPressure)
        {
            Log_AppendLog("[检查气路]->[设置压力]->" + setPressure.ToString("F3"));
            CalibSetPressure(setPressure);
        }

        private bool CheckPressWaitPressure(float dstPressure)
        {
            uint nowTimestamp = Common.GetTimeStampSeconds();
            if (Math.Abs(nowTimestamp - mRunningData.lastLogTimestamp) < PubData.Check.presInterval)
            {
                return false;
            }
            mRunningData.lastLogTimestamp = nowTimestamp;

            float diff = mRunningData.cpcPres - dstPressure;
            Log_AppendLog("[检查气路]->[CPC压力]:" + mRunningData.cpcPres.ToString("F4")
                + ", [目标压力]:" + dstPressure.ToString("F4") + ", [实际误差]:" + diff.ToString("F4"));
            return CalibPresSteadyCheck(diff);
        }
        #endregion

        #region 校准数据表
        /// <summary>
        /// Clears the task columns before a new run: a selected row gets "未选择" in the columns of
        /// the tasks that are switched off.
        /// </summary>
        private void CalibDataTableUpdate()
        {
            string[] columns = { "wrParam", "calibCurrent", "calibPres", "writeCalib", "testCurrent", "testPres" };
            bool[] options =
            {
                PubData.Option.wrParams, PubData.Option.calibCurrent, PubData.Option.calibPres,
                PubData.Option.calibCurrent || PubData.Option.calibPres, PubData.Option.testCurrent, PubData.Option.testPres
            };

            for (int i = 0; i < mCalibDataTable.Rows.Count; i++)
            {
                for (int k = 0; k < columns.Length; k++)
                {
                    mCalibDataTable.Rows[i][columns[k]] = (PubData.DeviceData.select[i] && !options[k]) ? "未选择" : "";
                }
            }
        }

        /// <summary>
        /// Reads a Calib_Database.xlsx written by a run back: the parameters, the grid rows, the
        /// calibration data and coefficients of each channel, the task options, the progress and
        /// the report paths, so that Start resumes the run.
        /// </summary>
        private bool CalibDataLoadFromFile(string path)
        {
            try
            {
                IWorkbook database = Report_LoadData(path);
                mObjParam.LoadDataFromWorkbook(database);

                ISheet sheet = database.GetSheet("校准结果"), devParam = database.GetSheet("芯体参数");
                mCalibDataTable.Rows.Clear();
                for (int j = 0; j < sheet.LastRowNum; j++)
                {
                    IRow row = sheet.GetRow(j + 1);
                    DataRow dr = mCalibDataTable.NewRow();
                    int k;
                    for (k = 0; k < mCalibDataTable.Columns.Count; k++)
                    {
                        dr[k] = row.GetCell(k).StringCellValue;
                    }
                    mCalibDataTable.Rows.Add(dr);

                    PubData.DeviceData.select[j] = (bool)dr["select"];
                    PubData.DeviceData.online[j] = dr["status"].ToString() != "离线";
                    PubData.DeviceData.deviceNo[j] = dr["devNo"].ToString();
                    PubData.DeviceData.pressCfgID[j] = (byte)(int.Parse(dr["pressCfgID"].ToString().Replace("配置", "")) - 1);

                    mCalibData[j] = new PubData.CalibData();
                    for (int i = 0; i < PubData.CALIB_CURRENT_NUM; i++)
                    {
                        mCalibData[j].calibCurrent[i] = (float)CellNumber(row, k++);
                    }
                    for (int i = 0; i < PubData.CALIB_TEMP_NUM; i++)
                    {
                        for (int l = 0; l < PubData.CALIB_PRES_NUM; l++)
                        {
                            mCalibData[j].calibSenTempAdc[i, l] = (int)CellNumber(row, k++);
                            mCalibData[j].calibPresAdc[i, l] = (int)CellNumber(row, k++);
                        }
                    }

                    PubData.DeviceData.Offset0[j] = CellNumber(row, k++);
                    PubData.DeviceData.Ctc1[j] = CellNumber(row, k++);
                    PubData.DeviceData.Ctc2[j] = CellNumber(row, k++);
                    PubData.DeviceData.S0[j] = CellNumber(row, k++);
                    PubData.DeviceData.Stc1[j] = CellNumber(row, k++);
                    PubData.DeviceData.Stc2[j] = CellNumber(row, k++);
                    PubData.DeviceData.Ks[j] = CellNumber(row, k++);
                    PubData.DeviceData.Kss[j] = CellNumber(row, k++);
                    PubData.DeviceData.Scale_Off[j] = CellNumber(row, k++);
                    PubData.DeviceData.Scale_S[j] = CellNumber(row, k++);
                    PubData.DeviceData.T0 = CellNumber(row, k++);
                    PubData.DeviceData.Kts[j] = CellNumber(row, k++);
                    PubData.DeviceData.MTO[j] = CellNumber(row, k++);
                    PubData.DeviceData.KT[j] = CellNumber(row, k++);
                    PubData.DeviceData.DAC_Off[j] = CellNumber(row, k++);
                    PubData.DeviceData.DAC_Gain[j] = CellNumber(row, k++);
                    PubData.DeviceData.PADC_OFF[j] = CellNumber(row, k++);
                    PubData.DeviceData.PADC_GAIN[j] = CellNumber(row, k++);
                    PubData.DeviceData.P0 = CellNumber(row, k++);
                    PubData.DeviceData.DIG_GAIN[j] = (byte)CellNumber(row, k++);

                    mRunningData.reportPath[j] = devParam.GetRow(j + 1).GetCell(4).StringCellValue;
                }
                PubData.deviceNum = mCalibDataTable.Rows.Count;

                IRow task = database.GetSheet("校准任务").GetRow(1);
                PubData.Option.wrParams = task.GetCell(0).BooleanCellValue;
                PubData.Option.calibCurrent = task.GetCell(1).BooleanCellValue;
                PubData.Option.calibPres = task.GetCell(2).BooleanCellValue;
                PubData.Option.testCurrent = task.GetCell(3).BooleanCellValue;
                PubData.Option.testPres = task.GetCell(4).BooleanCellValue;

                IRow progress = database.GetSheet("校准进度").GetRow(1);
                int p = 0;
                PubData.CalibProgress.writeParam = (byte)CellNumber(progress, p++);
                PubData.CalibProgress.calibCurrent = (byte)CellNumber(progress, p++);
                for (int i = 0; i < PubData.CALIB_TEMP_NUM; i++)
                {
                    PubData.CalibProgress.calibPress[i] = (byte)CellNumber(progress, p++);
                }
                PubData.CalibProgress.writeCalib = (byte)CellNumber(progress, p++);
                for (int i = 0; i < PubData.TEST_TEMP_NUM; i++)
                {
                    PubData.CalibProgress.testCurrent[i] = (byte)CellNumber(progress, p++);
                    PubData.CalibProgress.testPress[i] = (byte)CellNumber(progress, p++);
                }
                mObjProgress.UpdateProgress();
                return true;
            }
            catch (Exception ex)
            {
                Log_AppendText("CalibDataLoadFromFile: " + ex.Message, false);
                MessageBox.Show("加载数据失败: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A numeric cell's value; 0 for a blank or text cell.
        /// </summary>
        private static double CellNumber(IRow row, int column)
        {
            ICell cell = row.GetCell(column);
            return (cell != null && cell.CellType == CellType.Numeric) ? cell.NumericCellValue : 0;
        }
        #endregion
    }
}
