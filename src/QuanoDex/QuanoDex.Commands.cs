/*
 * Handles the main form's menu, toolbar and grid events for a multi-channel device calibration and
 * factory-test tool. It covers opening and saving a project, showing one sub-panel at a time in
 * the split container's lower pane, scanning devices, and starting, pausing and stopping a run.
 * mWorkType 0 drives the calibration grid and table, and 1 drives the factory-test ones.
 * mRunningData.curState gates most actions: 0 lets scans, edits and tab changes through, and 1 is
 * the only state that pause accepts. The usual order is project selection, a scan or a workbook
 * load, start, then pause or stop, and each step switches toolbar buttons to match. Log,
 * elapsed-time and user-prompt methods can be called from worker threads and re-post themselves to
 * the UI thread with BeginInvoke.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using FenvoVel;

namespace QuanoDex
{
    /// <summary>
    /// Delegate shapes used with BeginInvoke so worker threads can hand log text, elapsed minutes
    /// and user prompts to the UI thread.
    /// </summary>
    public delegate void AppendLogDelegate(string logStr, bool show);
    public delegate void UpdateBarTimeDelegate(int time);
    public delegate void MessageBoxUserDelegate(int type, string msg);

    public partial class QuanoDex : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {
        /// <summary>
        /// Stamps the text and appends it to the run log from any thread; when called off the UI
        /// thread the caller does not wait for the append.
        /// </summary>
        public void Log_AppendLog(string logStr, bool show = true)
        {
            // The timestamp uses the invariant culture, so the month/day and
            // hour:minute:second.millisecond layout does not change with the machine locale; each
            // entry ends with CRLF so entries stack one per line.
            string strLog = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + logStr + "\r\n";
            if (base.InvokeRequired)//在非UI线程中访问
            {
                // BeginInvoke queues the append on the UI thread's message loop, so entries from
                // one worker keep their order but may appear slightly later.
                base.BeginInvoke(new AppendLogDelegate(Log_AppendText), new object[] { strLog, show });
            }
            else//UI线程中直接访问
            {
                Log_AppendText(strLog, show);
            }
        }
        /// <summary>
        /// Enables or disables the main toolbar as a group, for example after a project loads.
        /// </summary>
        private void ChangeControlsStatus(bool bStatus)
        {
            barCfgDev.Enabled = bStatus;
            barCfgParam.Enabled = bStatus;
            barOptCalib.Enabled = bStatus;
            barOptTest.Enabled = bStatus;
            barBtnDevice.Enabled = bStatus;
            // The parameter button is only usable in work type 0 and the factory button only in
            // work type 1, so the current tab limits which editor can open even when bStatus is
            // true.
            barBtnParam.Enabled = (0 == mWorkType) && bStatus;
            barBtnSave.Enabled = bStatus;
            barBtnOption.Enabled = bStatus;
            barBtnFactory.Enabled = (1 == mWorkType) && bStatus;
            barBtnStart.Enabled = bStatus;
            barBtnPause.Enabled = bStatus;
            barBtnStop.Enabled = bStatus;
            barBtnSave.Enabled = bStatus;
        }
        /// <summary>
        /// Puts the lower pane into a blank state so exactly one sub-window can be shown next;
        /// every show path calls this first.
        /// </summary>
        private void hideSubWindows()
        {
            // The log pane height is captured only while the log is visible, so that ShowRunLog
            // can reopen it at the size the user last left it.
            if (log.Visible)
            {
                mLogWindowHeight = spliCtrl.Panel2.Height;
            }

            mDisplaySubWindow = false;
            logTitle.Visible = false;
            log.Visible = false;
            btnSkipWait.Visible = false;
            sleepMode.Visible = false;
            mObjProject.Hide();
            mObjDevice.Hide();
            mObjParam.Hide();
            mObjCurve.Hide();
            mObjProgress.Hide();
            mObjFactory.Hide();
        }
        /// <summary>
        /// Opens both split panels and moves the splitter so the lower pane gets the requested
        /// height; for example a 600 pixel split with 200 requested puts the splitter at 400.
        /// </summary>
        private void showSubWindow(int subWindowHeight)
        {
            mSubWindowHeight = subWindowHeight;
            spliCtrl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
            spliCtrl.SplitterPosition = this.spliCtrl.Height - mSubWindowHeight;
            mDisplaySubWindow = true;
        }
        private void btnSubWindowClose_Click(object sender, EventArgs e)
        {
            hideSubWindows();
            // Besides hiding the content, the lower panel itself is collapsed so the grid area
            // takes the whole split.
            spliCtrl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
        }
        private void btnLogClear_Click(object sender, EventArgs e)
        {
            log.Clear();
        }

        /// <summary>
        /// Shows the run log in the lower pane at its remembered height and scrolls to the newest
        /// entry.
        /// </summary>
        private void ShowRunLog()
        {
            hideSubWindows();
            showSubWindow(mLogWindowHeight);
            logTitle.Visible = true;
            log.Visible = true;
            // Putting the caret at the end before ScrollToCaret is what brings the last lines into
            // view.
            log.SelectionStart = log.TextLength;
            //滚动到控件光标处
            log.ScrollToCaret();
            sleepMode.Visible = true;
            // The skip-wait button is offered only in work type 0, since only that path shows it;
            // the sleep-mode checkbox appears in both.
            if (0 == mWorkType)
            {
                btnSkipWait.Visible = true;
            }
            else
            {
                btnSkipWait.Visible = false;
            }
        }

        /// <summary>
        /// Shows the project chooser modally and, only when a project with a non-empty name was
        /// picked, loads its device, parameter and factory settings and opens the device panel.
        /// </summary>
        private void OpenProjectForm()
        {
            mObjProject.ShowDialog();

            if (true == mObjProject.bSelected && mObjProject.mCurPrjName != "")
            {
                // The flag is cleared at once so closing the chooser later without a new pick does
                // not reload the same project.
                mObjProject.bSelected = false;
                WaitDlg wait = new WaitDlg("加载项目...");

                wait.Wait_Start(wait);

                barStatusPrj.Caption = "项目: " + mObjProject.mCurPrjName;
                ChangeControlsStatus(true);
                // ChangeControlsStatus(true) enabled pause and stop as well; they are turned back
                // off because nothing is running yet.
                barBtnStart.Enabled = true;
                barBtnPause.Enabled = false;
                barBtnStop.Enabled = false;

                mObjDevice.LoadData(mObjProject.mCurPrjPath);
                mObjParam.LoadData(mObjProject.mCurPrjPath);
                mObjFactory.LoadConfigData(mObjProject.mCurPrjPath);

                hideSubWindows();

                showSubWindow(mObjDevice.deviceTitle.Height + mObjDevice.devPanel.Height);
                mObjDevice.Show();

                wait.Wait_End();

                // Calibration rows from any previous project are dropped; a scan or a workbook
                // load has to fill the table again.
                mCalibDataTable.Rows.Clear();
            }
        }

        private void barCfgPrj_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenProjectForm();
        }

        /// <summary>
        /// Each of the following menu handlers swaps the lower pane to one sub-window, sized to
        /// that window's title bar plus its panel.
        /// </summary>
        private void barCfgDev_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();

            showSubWindow(mObjDevice.deviceTitle.Height + mObjDevice.devPanel.Height);
            mObjDevice.Show();
        }

        private void barCfgParam_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();

            showSubWindow(mObjParam.paramTitle.Height + mObjParam.paramPanel.Height);
            mObjParam.Show();
        }
        private void barOptTest_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();
 
            this.showSubWindow(mObjFactory.factoryTitle.Height + mObjFactory.factoryPanel.Height);
            mObjFactory.Show();
        }

        private void barBtnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The && chain short-circuits: if the parameter save returns false, the device and
            // factory saves are not attempted and the failure message is shown.
            if (mObjParam.SaveData(mObjProject.mCurPrjPath)
                && mObjDevice.SaveData(mObjProject.mCurPrjPath)
                && mObjFactory.SaveConfigData(mObjProject.mCurPrjPath))
            {
                MessageBox.Show("配置已保存");
            }
            else
            {
                MessageBox.Show("配置保存失败");
            }
        }

        private void barFileLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowRunLog();
        }

        private void barBtnCurve_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();
            showSubWindow(mObjCurve.curveTitle.Height + mObjCurve.curvePanel.Height);
            mObjCurve.Show();
        }

        private void barBtnProgress_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();
            showSubWindow(mObjProgress.progressTitle.Height + mObjProgress.progressPanel.Height);
            mObjProgress.Show();
        }

        /// <summary>
        /// Prompts for the summary workbook, records its path, and loads calibration rows from it,
        /// then shows the progress panel.
        /// </summary>
        private void barBtnLoad_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MessageBox.Show("请加载汇总文件：Calib_Database.xlsx", "提示", MessageBoxButtons.OK);
            OpenFileDialog pFileDialog = new OpenFileDialog();
            // The dialog starts in the current project folder; RestoreDirectory puts the process
            // working directory back after the dialog closes.
            pFileDialog.InitialDirectory = mObjProject.mCurPrjPath;
            pFileDialog.Filter = "文件|*.xlsx";
            pFileDialog.RestoreDirectory = true;
            pFileDialog.FilterIndex = 1;
            if (pFileDialog.ShowDialog() == DialogResult.OK)
            {
                WaitDlg wait = new WaitDlg("加载数据...");
                wait.Wait_Start(wait);

                mRunningData.fileDir = Path.GetDirectoryName(pFileDialog.FileName);
                mRunningData.databasePath = pFileDialog.FileName;
                // bLoadFromFile holds whether the load succeeded; the start handler uses it to
                // skip rebuilding the table from parameters, keeping the loaded rows.
                mRunningData.bLoadFromFile = CalibDataLoadFromFile(mRunningData.databasePath);
                // bScanned is cleared so the table counts as coming from the file rather than from
                // a fresh bus scan.
                mRunningData.bScanned = false;

                hideSubWindows();
                showSubWindow(mObjProgress.progressTitle.Height + mObjProgress.progressPanel.Height);
                mObjProgress.Show();

                wait.Wait_End();
            }
        }

        private void barOptReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Report overview = new Report(mObjProject.mCurPrjPath);
            overview.ShowDialog();
        }

        private void barBtnUpgrade_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CheckVer_Click();
        }
        private void barHelpUpgrade_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CheckVer_Click();
        }
        private void barOptExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Application_Exit();
        }

        private void barHelpAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            About SoftDlg = new About(SW_VER_NAME, mBuildTime);
            SoftDlg.ShowDialog();
        }
        private void barHelpReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            mRegister.ShowDialog();
        }
        private void barHelpRecord_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Record record = new Record();
            record.ShowDialog();
        }

        /*************************** scan device ******************************/
        private bool CalibScanDevice(int deviceNum)
        {
            bool result = true;

            CalibDataTableRebuild();

            // The index is a byte, so deviceNum is expected to stay within byte range; the scan
            // handler bounds it by DEVICE_MAX_NUM before calling.
            byte devIdx = 0;
            while (devIdx < deviceNum)
            {
                TaskScanDevice(devIdx);
                // A 50 ms pause separates successive channel scans on the shared bus.
                Common.COM_Sleep(50);

                // curState 0 between channels means the scan is no longer wanted; the loop ends,
                // and the channel reset and panel refresh below are skipped.
                if (0 == mRunningData.curState)
                {
                    result = false;
                    break;
                }

                devIdx++;
            }

            //总线通道切回0
            if (true == result)
            {
                UpdateDataTable(0, null, null, false);
                CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, 0);

                mObjParam.UpdateSelectOption();
                mObjParam.ChangeControlsStatus(true);
                mObjProgress.ProgUpdateState();
            }

            return result;
        }
        /*************************** scan device ******************************/
        private bool FTestScanDevice(int deviceNum)
        {
            bool result = true;

            TestDataTableInit();

            byte devIdx = 0;
            while (devIdx < PubData.deviceNum)
            {
                FTestScanDevice(devIdx);
                Common.COM_Sleep(50);

                if (0 == mRunningData.curState)
                {
                    result = false;
                    break;
                }

                devIdx++;
            }

            //总线通道切回0
            if (true == result)
            {
                FTestUpdateDataTable(0, null, null, false);
                CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, 0);
            }

            return result;
        }

        /// <summary>
        /// Starts a bus scan from idle after checking that the configured device count lies between
        /// 1 and DEVICE_MAX_NUM, for example 0 or DEVICE_MAX_NUM+1 is refused with a message.
        /// </summary>
        private void barBtnScan_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (0 != mRunningData.curState)
                return;

            PubData.deviceNum = mObjDevice.DeviceGetNum();
            if (PubData.deviceNum < 1 || PubData.deviceNum > PubData.DEVICE_MAX_NUM)
            {
                MessageBox.Show("请选择正确的变送器数量.");
                return;
            }

            hideSubWindows();
            // The lower pane is collapsed so the grid, which the scan fills, has the full height.
            spliCtrl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;

            mRunningData.curState = WORK_STATUS_SCAN;//正在扫设备
            // mLastDevIdx is set to DEVICE_MAX_NUM, one past the highest channel index.
            mLastDevIdx = PubData.DEVICE_MAX_NUM;
            barBtnScan.Enabled = false;
            barBtnStart.Enabled = false;
            // During the scan only Stop is usable; Scan and Start are re-enabled once the scan
            // method returns.
            barBtnStop.Enabled = true;

            // Confirmation and scan flags are cleared so nothing left over from an earlier run is
            // taken as current.
            mRunningData.bWaitUserConfirm = false;
            mRunningData.bUserConfirmed = false;
            mRunningData.bScanned = false;

            if (0 == mWorkType)
            {
                mRunningData.bScanned = CalibScanDevice(PubData.deviceNum);
                // After a calibration scan the device number, pressure configuration, scan and
                // register columns become editable, so users can adjust rows before starting.
                calibData.Columns["devNo"].ReadOnly = false;
                calibData.Columns["pressCfgID"].ReadOnly = false;
                calibData.Columns["scan"].ReadOnly = false;
                calibData.Columns["register"].ReadOnly = false;
            }
            else if(1 == mWorkType)
            {
                mRunningData.bScanned = FTestScanDevice(PubData.deviceNum);
                // The factory configuration is saved right after the scan so it is stored in the
                // project as the scan found it.
                mObjFactory.SaveConfigData(mObjProject.mCurPrjPath);
                testDataList.Columns["deviceSN"].ReadOnly = false;
            }

            barBtnScan.Enabled = true;
            barBtnStart.Enabled = true;
            barBtnStop.Enabled = false;

            mRunningData.curState = WORK_STATUS_STOP;
            // The table now reflects the bus, so any earlier workbook load no longer counts.
            mRunningData.bLoadFromFile = false;
        }

        /// <summary>
        /// Counts the channels whose select flag is set among the first deviceNum entries; for
        /// example deviceNum 4 with flags true, false, true, false gives 2.
        /// </summary>
        private int selectDevNum()
        {
            int num = 0;
            for (byte i = 0; i < PubData.deviceNum; i++)
            {
                if (PubData.DeviceData.select[i])
                {
                    num++;
                }
            }

            return num;
        }
        /// <summary>
        /// Starts a run, or resumes one that is neither idle nor running, after a license check; on
        /// success it locks the editors and starts the elapsed-time timer.
        /// </summary>
        private void barOptStart_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            bool result = true;

            if (false == mRegister.RegisterCheckLicense())
            {
                MessageBox.Show("【未授权】或【授权已过期】, 请及时与厂家联系.");
                return;
            }

            //授权快到期提醒
            if (10 == Properties.Settings.Default.LicenseStr.Length)
            {
                if (mRegister.mLicenseLeft < 3)
                {
                    uint dateLeft = mRegister.mLicenseLeft;
                    MessageBox.Show("授权到期时间还剩: " + dateLeft.ToString() + " 天");
                }
            }

            // State 1 is an active run, so a second start click does nothing.
            if (1 == mRunningData.curState)
            {
                return;
            }

            // Only from idle is the full setup done; any other state skips straight to the task
            // start below, so a paused run resumes without re-reading tables or options.
            if (0 == mRunningData.curState)
            {
                if (0 == mWorkType)
                {
                    // The channel count is taken from the table rows for the active work type, so
                    // rows loaded from a workbook or a scan decide how many channels run.
                    PubData.deviceNum = mCalibDataTable.Rows.Count;
                }
                else if (1 == mWorkType)
                {
                    PubData.deviceNum = mTestDataTable.Rows.Count;
                }

                // A run needs at least one row and at least one selected channel.
                if (0 == PubData.deviceNum || 0 == selectDevNum())
                {
                    MessageBox.Show("请至少选择一个变送器。");
                    return;
                }

                if (0 == mWorkType)
                {
                    // With neither a fresh scan nor a loaded workbook, the user must confirm
                    // reusing what is already in the table, and the parameter and progress panels
                    // are refreshed from it.
                    if (false == mRunningData.bScanned && false == mRunningData.bLoadFromFile)
                    {
                        if (DialogResult.Yes != MessageBox.Show("使用当前数据重新开始？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            return;
                        }

                        mObjParam.UpdateSelectOption();
                        mObjParam.ChangeControlsStatus(true);
                        mObjProgress.ProgUpdateState();
                    }

                    mObjParam.SaveData(mObjProject.mCurPrjPath);

                    // When rows came from a workbook they are kept as loaded; otherwise the table
                    // is refreshed from the current parameters.
                    if (false == mRunningData.bLoadFromFile)
                    {
                        mObjParam.UpdateSelectOption();
                        mObjProgress.ProgUpdateState();
                        CalibDataTableUpdate();
                    }

                    hideSubWindows();
                    showSubWindow(mObjProgress.progressTitle.Height + mObjProgress.progressPanel.Height);
                    mObjProgress.Show();

                    //温箱选项
                    Prompt prompt = new Prompt(PubData.Option.bStartTempbox, PubData.Option.bBackToRoom, PubData.Option.bStopTempbox, PubData.Option.bCpcVent, true);
                    // The options dialog is preset with the current oven and vent choices;
                    // cancelling ends the start here, before any toolbar button has been disabled.
                    prompt.ShowDialog();
                    if (false == prompt.bRet)
                    {
                        return;
                    }
                    //保存选项
                    PubData.Option.bCheckPress = prompt.bCheckPress;
                    PubData.Option.bStartTempbox = prompt.bStartTempbox;
                    PubData.Option.bStopTempbox = prompt.bStopTempbox;
                    PubData.Option.bCpcVent = prompt.bCpcVent;
                    PubData.Option.bBackToRoom = prompt.bBackToRoom;

                    // Grid columns that define each channel are locked for the run; the scan
                    // handler is where they become editable again.
                    calibData.Columns["devNo"].ReadOnly = true;
                    calibData.Columns["pressCfgID"].ReadOnly = true;
                    calibData.Columns["scan"].ReadOnly = true;
                    calibData.Columns["register"].ReadOnly = true;
                    mUsedSeconds = 0;
                    barStatusTime.Caption = "用时: 0时0分";

                    mObjParam.ChangeControlsStatus(false);
                }
                else if(1 == mWorkType)
                {
                    // Factory test cannot use a workbook load, so a completed scan is required.
                    if (false == mRunningData.bScanned)
                    {
                        MessageBox.Show("请先扫描变送器。");
                        return;
                    }

                    mUsedSeconds = 0;
                    barStatusTime.Caption = "用时: 0时0分";

                    mObjFactory.SaveConfigData(mObjProject.mCurPrjPath);
                    mObjFactory.ChangeControlsStatus(false);

                    TestDataTableUpdate();

                    testDataList.Columns["deviceSN"].ReadOnly = true;                    
                }
                else
                {
                    if (false == mRunningData.bScanned)
                    {
                        MessageBox.Show("请先扫描变送器。");
                        return;
                    }

                    mUsedSeconds = 0;
                    barStatusTime.Caption = "用时: 0时0分";
                }

                // Project, load, save and upgrade stay disabled while a run is active; they come
                // back on failure below or in the stop handler.
                this.barBtnProject.Enabled = false;
                this.barBtnLoad.Enabled = false;
                this.barBtnSave.Enabled = false;
                this.barBtnUpgrade.Enabled = false;

                mObjDevice.SaveData(mObjProject.mCurPrjPath);
                // The log is cleared only on a fresh start, so a resumed run keeps its earlier
                // entries.
                log.Clear();
            }

            if (0 == mWorkType)
            {
                // result holds whether the task started; for any other work type it stays true and
                // the success path below runs with no task started here.
                if (true == (result = TaskStart()))
                {
                    Log_AppendLog("--------------------------[开始校准]--------------------------");
                }
                else
                {
                    mObjParam.ChangeControlsStatus(true);
                }
            }
            else if (1 == mWorkType)
            {
                if (true == (result = FactoryTestStart()))
                {
                    mObjFactory.ChangeControlsStatus(false);
                    Log_AppendLog("--------------------------[开始测试]--------------------------");
                }
                else
                {
                    mObjFactory.ChangeControlsStatus(true);
                }
            }

            // On success the device panel is locked and only pause and stop are offered; on
            // failure every button disabled above is enabled again.
            if (true == result)
            {
                mObjDevice.ChangeControlsStatus(false);
                mObjDevice.SaveData(mObjProject.mCurPrjPath);
                barBtnScan.Enabled = false;
                barBtnStart.Enabled = false;
                barBtnPause.Enabled = true;
                barBtnStop.Enabled = true;

                workTimer.Start();
            }
            else
            {
                mObjDevice.ChangeControlsStatus(true);
                barBtnScan.Enabled = true;
                barBtnStart.Enabled = true;
                barBtnPause.Enabled = false;
                barBtnStop.Enabled = false;

                this.barBtnProject.Enabled = true;
                this.barBtnLoad.Enabled = true;
                this.barBtnSave.Enabled = true;
                this.barBtnUpgrade.Enabled = true;
            }

            // The run log is shown whether the start succeeded or not, so any messages written by
            // the start attempt are visible.
            ShowRunLog();
        }

        /// <summary>
        /// Pauses only an active run: stops the elapsed timer, unlocks the device and factory
        /// panels, and leaves Start enabled so it can resume.
        /// </summary>
        private void barOptPause_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (1 == mRunningData.curState)
            {
                workTimer.Stop();
                mObjDevice.ChangeControlsStatus(true);
                mObjFactory.ChangeControlsStatus(true);
                barBtnStart.Enabled = true;
                barBtnPause.Enabled = false;
                barBtnStop.Enabled = true;

                TaskPause();
            }
        }

        /// <summary>
        /// After a Yes to the prompt, ends any non-idle run: the state is set to stop first, then
        /// the timer halts, the task is stopped, and every panel and button is unlocked.
        /// </summary>
        private void barOptStop_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (0 != mRunningData.curState)
            {
                if (DialogResult.Yes == MessageBox.Show("确定停止吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    mRunningData.curState = WORK_STATUS_STOP;
                    workTimer.Stop();
                    // Both data-source flags are cleared, so the next start asks before reusing
                    // the table or needs a new scan.
                    mRunningData.bScanned = false;
                    mRunningData.bLoadFromFile = false;
                    barBtnScan.Enabled = true;
                    barBtnStart.Enabled = true;
                    barBtnPause.Enabled = false;
                    barBtnStop.Enabled = false;

                    TaskStop();

                    this.barBtnProject.Enabled = true;
                    this.barBtnLoad.Enabled = true;
                    this.barBtnSave.Enabled = true;
                    this.barBtnUpgrade.Enabled = true;

                    mObjDevice.ChangeControlsStatus(true);
                    mObjParam.ChangeControlsStatus(true);
                    mObjFactory.ChangeControlsStatus(true);
                }
            }
        }

        /// <summary>
        /// Shows elapsed time as hours and minutes; for example 125 minutes gives 2 hours 5
        /// minutes.
        /// </summary>
        public void UpdateBarTime(int usedMinute)
        {
            if (base.InvokeRequired) //在非UI线程中访问
            {
                // Off the UI thread the method re-posts itself, so the second call finds
                // InvokeRequired false and takes the branch below.
                base.BeginInvoke(new UpdateBarTimeDelegate(UpdateBarTime), new object[] { usedMinute });
            }
            else //UI线程中直接访问
            {
                int usedHour = usedMinute / 60;
                int min = usedMinute % 60;
                if (0 == mRunningData.curState)
                {
                    barStatusTime.Caption = "用时: " + usedHour.ToString() + "时" + min.ToString() + "分";
                }
                else
                {
                    barStatusTime.Caption = "用时: " + usedHour.ToString() + "时" + min.ToString() + "分";
                }
            }
        }

        /// <summary>
        /// Sets bSkipWait and keeps the button disabled for one second, which blocks repeated
        /// clicks during that time.
        /// </summary>
        private void btnSkipWait_Click(object sender, EventArgs e)
        {
            btnSkipWait.Enabled = false;
            mRunningData.bSkipWait = true;
            Common.COM_Sleep(1000);
            btnSkipWait.Enabled = true;
            Log_AppendLog("-------------- 人为结束等待 --------------");
        }

        /// <summary>
        /// Checked calls PreventSleep(false) and unchecked calls RestoreSleep, so the checkbox
        /// state maps straight onto the power setting.
        /// </summary>
        private void sleepMode_CheckedChanged(object sender, EventArgs e)
        {
            if (sleepMode.Checked)
            {
                PreventSleep(false);
            }
            else
            {
                RestoreSleep();
            }
        }

        /// <summary>
        /// Shows a modal confirmation on the UI thread and stores the current the user entered.
        /// </summary>
        public void MessageBoxUser(int type, string msg)
        {
            if (base.InvokeRequired)       //在非UI线程中访问
            {
                base.BeginInvoke(new MessageBoxUserDelegate(MessageBoxUser), new object[] { type, msg });
            }
            else       //UI线程中直接访问
            {
                UserConfirm confirmUser = new UserConfirm(type, msg);
                confirmUser.ShowDialog();
                // ammeterAo is written before bUserConfirmed is set, so code waiting on the flag
                // finds the value already in place.
                mRunningData.ammeterAo = confirmUser.mCurrent;
                mRunningData.bUserConfirmed = true;
            }
        }

        /// <summary>
        /// Adds the whole seconds in one tick to mUsedSeconds; for example an Interval of 60000 ms
        /// adds 60, and an interval under 1000 ms adds 0 through integer division.
        /// </summary>
        private void workTimer_Tick(object sender, EventArgs e)
        {
            Int32 interv = workTimer.Interval / 1000;
            mUsedSeconds += interv;
        }

        /// <summary>
        /// While curState is non-zero the tab change is cancelled, so the work type cannot switch
        /// under a running scan or task.
        /// </summary>
        private void tabPane1_SelectedPageChanging(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangingEventArgs e)
        {
            if (0 != mRunningData.curState)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sets the work type from the tab index and opens that type's editor, enabling only its
        /// toolbar button.
        /// </summary>
        private void tabPane1_SelectedPageIndexChanged(object sender, EventArgs e)
        {
            if (0 == this.tabPane1.SelectedPageIndex)
            {
                mWorkType = WORK_TYPE_CALIB;

                hideSubWindows();
                showSubWindow(mObjParam.paramTitle.Height + mObjParam.paramPanel.Height);
                mObjParam.Show();

                barBtnParam.Enabled = true;
                barBtnFactory.Enabled = false;
            }
            else if (1 == this.tabPane1.SelectedPageIndex)
            {
                mWorkType = WORK_TYPE_TEST;

                hideSubWindows();

                showSubWindow(mObjFactory.factoryTitle.Height + mObjFactory.factoryPanel.Height);
                mObjFactory.Show();

                barBtnParam.Enabled = false;
                barBtnFactory.Enabled = true;
            }
        }

        /// <summary>
        /// Handles clicks in the calibration grid's select, scan and register columns, acting per
        /// channel row.
        /// </summary>
        private void calibData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells: row -1, or column -1 for the row headers.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            string colName = calibData.Columns[e.ColumnIndex].Name;
            if(colName == "select")
            {
                // Offline channels cannot be selected; the click is ignored.
                if (true == PubData.DeviceData.online[e.RowIndex])
                {
                        DataRow dataRow = mCalibDataTable.Rows[e.RowIndex];
                        // At idle the select flag toggles freely; in state 2 a selected channel
                        // can only be dropped, after confirmation, and its status becomes the skip
                        // text.
                        if (0 == mRunningData.curState)
                        {
                            PubData.DeviceData.select[e.RowIndex] = !PubData.DeviceData.select[e.RowIndex];
                        }
                        else if (2 == mRunningData.curState && true == PubData.DeviceData.select[e.RowIndex])
                        {
                            // The prompt numbers channels from 1, so row 0 is shown as channel 1.
                            if (DialogResult.Yes == MessageBox.Show("确定取消通道【" + (e.RowIndex + 1).ToString() + "】吗？取消后本次不能重新添加。", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            {
                                PubData.DeviceData.select[e.RowIndex] = false;
                                dataRow["status"] = "跳过";
                            }
                        }
                        // The table cell is written from the select array in every case, so a
                        // declined prompt leaves the check box at its previous value.
                        dataRow[colName] = PubData.DeviceData.select[e.RowIndex];
                }
                else
                {
                    return;
                }
            }
            else if(colName == "scan")
            {
                if (0 == mRunningData.curState)
                {
                    // The wait caption uses the zero-based row index, so row 0 appears as CH0.
                    WaitDlg waitdlg = new WaitDlg("扫描CH" + e.RowIndex.ToString() + "...");

                    waitdlg.Wait_Start(waitdlg);
                    TaskScanDevice((byte)e.RowIndex);
                    waitdlg.Wait_End();
                }
            }
            else if(colName == "register")
            {
                if (0 == mRunningData.curState)
                {
                    // The register dialog is built for the clicked row's channel and shown
                    // modally, only at idle.
                    mDeviceRegs = new DeviceRegs((byte)e.RowIndex);
                    mDeviceRegs.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Colours status and progress cells by their text: green for online or finished text, red
        /// for offline, skipped, fault or failed text.
        /// </summary>
        private void calibData_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            string colName = calibData.Columns[e.ColumnIndex].Name;
            if (colName == "status")
            {
                // e.Value is compared with Equals, so an exact match is required for status cells.
                if (e.Value.Equals("在线"))
                {
                    e.CellStyle.ForeColor = Color.Green;
                }
                else if (e.Value.Equals("离线") || e.Value.Equals("跳过") || e.Value.Equals("异常") || e.Value.Equals("通道异常") || e.Value.Equals("非法"))
                {
                    e.CellStyle.ForeColor = Color.Red;
                }
            }
            else if (colName == "wrParam" || colName == "calibCurrent" || colName == "calibPres" || colName == "testCurrent" || colName == "testPres")
            {
                // Progress cells are matched with Contains, so text that carries extra words still
                // gets coloured.
                if (e.Value.ToString().Contains("已完成"))
                {
                    e.CellStyle.ForeColor = Color.Green;
                }
                else if (e.Value.ToString().Contains("失败"))
                {
                    e.CellStyle.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Colours the pressure configuration cell by configuration name.
        /// </summary>
        private void calibData_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Row header cells have column index -1 and keep the default painting.
            if (e.ColumnIndex < 0)
                return;
            string colName = calibData.Columns[e.ColumnIndex].Name;
            if(colName == "pressCfgID")
            {
                switch(e.Value.ToString())
                {
                    case "配置1":
                        // For the first configuration the cell is drawn here: Handled stops
                        // default painting, the back colour is filled, and the text is drawn in
                        // red 2 pixels right and 5 down from the cell corner.
                        e.Handled = true;
                        using (Brush b = new SolidBrush(e.CellStyle.BackColor))
                        {
                            e.Graphics.FillRectangle((Brush)b, e.CellBounds);
                        }
                        using (Brush f = new SolidBrush(Color.Red))
                        {
                            e.Graphics.DrawString(e.Value.ToString(),
                                    e.CellStyle.Font,
                                    f,
                                    e.CellBounds.X + 2,
                                    e.CellBounds.Y + 5,
                                    StringFormat.GenericDefault);
                        }

                        break;
                    case "配置2":
                        // For the other names only ForeColor changes, and the default painting
                        // then draws with it.
                        e.CellStyle.ForeColor = Color.Yellow;
                        break;
                    case "配置3":
                        e.CellStyle.ForeColor = Color.Green;
                        break;
                    case "配置4":
                        e.CellStyle.ForeColor = Color.Blue;
                        break;
                    case "配置5":
                        e.CellStyle.ForeColor = Color.Black;
                        break;
                }
            }
        }

        /// <summary>
        /// When a pressure configuration cell opens its editor, the combo box is kept in
        /// mParamIdCombx and wired to cbo_SelectedIndexChanged.
        /// </summary>
        private void calibData_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)  
        {
            if (calibData.CurrentCell.OwningColumn.Name == "pressCfgID")
            {
                if (calibData.CurrentCell.RowIndex == -1)
                    return;
                mParamIdCombx = e.Control as ComboBox;
                // The grid may reuse the same combo box, so the handler is taken off before it is
                // added, and one change runs it once.
                mParamIdCombx.SelectedIndexChanged -= cbo_SelectedIndexChanged;
                mParamIdCombx.SelectedIndexChanged += new EventHandler(cbo_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Owner-draws a combo item: light blue background, red text at the item's top-left corner,
        /// then the focus rectangle; index -1 means nothing to draw.
        /// </summary>
        private void cbo_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            ComboBox cb = sender as ComboBox;

            switch(cb.SelectedIndex)
            {
                case 0:
                    break;

                case 1:
                    break;

                case 2:
                    break;

                case 3:
                    break;

                case 4:
                    break;

                case 5:
                    break;
            }

            //绘画背景颜色,根据不同的Index来画选中颜色
            using (Brush back = new SolidBrush(Color.LightBlue), fore = new SolidBrush(Color.Red))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
                e.Graphics.DrawString(cb.Items[e.Index].ToString(), e.Font, fore, new Point(e.Bounds.X, e.Bounds.Y));
            }
            e.DrawFocusRectangle();
        }
        /// <summary>
        /// Copies a new pressure configuration choice from the combo into the current row and into
        /// DeviceData.
        /// </summary>
        private void cbo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cbo = sender as ComboBox;
            // Removing before adding keeps exactly one Leave handler on the combo however often
            // the index changes.
            cbo.Leave -= combox_Leave;
            cbo.Leave += new EventHandler(combox_Leave);

            try
            {
                DataRow dataRow = mCalibDataTable.Rows[calibData.CurrentCell.RowIndex];
                // The row is written only when an item is selected and its text differs from the
                // row's value, so re-picking the same entry changes nothing.
                if (cbo.SelectedItem != null && cbo.Text != dataRow["pressCfgID"].ToString())
                {
                    dataRow["pressCfgID"] = cbo.Text;
                    // The run reads the channel's configuration from DeviceData.
                    PubData.DeviceData.pressCfgID[calibData.CurrentCell.RowIndex] = (byte)cbo.SelectedIndex;
                }
            }
            catch
            {

            }
        }

    }
}
