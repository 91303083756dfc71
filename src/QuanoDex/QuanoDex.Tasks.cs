/*
 * Runs a multi-channel calibration job as a step-by-step state machine on a background thread.
 * TaskStart configures the pressure generator, temperature box and ammeter, prepares the report
 * database and selects the first channel. TaskThreadFunc then advances mRunningData.curTask
 * through the task stages while curState is WORK_STATUS_START. Three more background threads poll
 * the ammeter, the pressure generator and the temperature box. They publish readings into the
 * shared mRunningData and report repeated failures through TaskError, which can pause the run.
 * Pause, resume and stop work only by changing curState and shifting the stored timestamps.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraEditors;
using System.IO;
using System.IO.Ports;
using System.IO.MemoryMappedFiles;

using FenvoVel;
using static FenvoVel.Common;
using static FenvoVel.PubData;
using static FenvoVel.Ftp;
using static FenvoVel.CtrlBoard;
using static FenvoVel.PressureGen;
using static FenvoVel.TempBox;
using static FenvoVel.Ammeter;

namespace QuanoDex
{
    public partial class QuanoDex : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {
        /// <summary>
        /// Called when a combo box loses focus; it unhooks the selection handler so that later
        /// index changes made in code do not fire it. The sender must be a ComboBox, otherwise the
        /// cast yields null and the unsubscribe throws.
        /// </summary>
        public void combox_Leave(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.SelectedIndexChanged -= cbo_SelectedIndexChanged;
        }
        /// <summary>
        /// Resets the shared run state, giving every per-channel array DEVICE_MAX_NUM slots, then
        /// starts the task loop. The loop thread is a background thread, so it does not keep the
        /// process alive when the form closes.
        /// </summary>
        void TaskInit()
        {
            mRunningData = new RunningData();
            mRunningData.bScanned = false;
            mRunningData.bLoadFromFile = false;
            mRunningData.curState = WORK_STATUS_STOP;
            mRunningData.rawPDATA = new int[DEVICE_MAX_NUM];
            mRunningData.rawTDATA = new int[DEVICE_MAX_NUM];
            mRunningData.reportPath = new string[DEVICE_MAX_NUM];
            mRunningData.testReportPath = new string[DEVICE_MAX_NUM];
            mCalibData = new CalibData[DEVICE_MAX_NUM];
            for (int i = 0; i < DEVICE_MAX_NUM; i++)
            {
                mCalibData[i] = new CalibData();
            }
            mTaskError = false;
            mTaskEnd = false;
            // The loop idles until curState becomes WORK_STATUS_START, so creating the thread here
            // does not start any calibration work.
            mTaskThread = new Thread(TaskThreadFunc);
            mTaskThread.IsBackground = true;
            mTaskThread.Start();
        }
        /// <summary>
        /// Vents the pressure generator before a run, but only when a pressure calibration or test
        /// is selected and the generator is not under manual control. Returns false only if the
        /// vent command fails.
        /// </summary>
        bool TaskConfigPressCtrl()
        {
            if ((Option.calibPres || Option.testPres) && (!mRunningData.bPresManualCtrl))
            {
                if (!SetVentMode(DevUart.presGen, DevType.presGen))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns true without doing anything when the temperature box is manual or disabled in
        /// the options. Otherwise it initialises the box and sets the first target temperature.
        /// Pressure calibration takes priority: its first temperature Calib.temp[0] is used over
        /// the test list Test.temp[0].
        /// </summary>
        bool TaskConfigTempbox()
        {
            if (!mRunningData.bTempManualCtrl)
            {
                if (Option.bStartTempbox)
                {
                    if (!TempBox.InitConfig(DevUart.tempBox, DevType.tempBox))
                    {
                        Log_AppendLog("配置温箱失败", true);
                        return false;
                    }
                    if (Option.calibPres)
                    {
                        if (!TempBox.SetTemperature(DevUart.tempBox, DevType.tempBox, Calib.temp[0]))
                        {
                            Log_AppendLog("设定温箱温度失败", true);
                            return false;
                        }
                    }
                    else if (Option.testCurrent || Option.testPres)
                    {
                        if (!TempBox.SetTemperature(DevUart.tempBox, DevType.tempBox, Test.temp[0]))
                        {
                            Log_AppendLog("设定温箱温度失败", true);
                            return false;
                        }
                    }
                    // Records when the setpoint was sent, so later steps can measure how long the
                    // box has been settling; TaskStart shifts this value on resume.
                    mRunningData.tempSetTimestamp = GetTimeStampSeconds();
                }
            }
            return true;
        }
        /// <summary>
        /// Handles both a fresh start (from STOP) and a resume (from PAUSE). A fresh start
        /// configures the devices, prepares the report files and resets all progress indices. A
        /// resume only shifts the stored timestamps by the time spent paused. Each device failure
        /// closes the wait dialog and returns false, leaving curState unchanged.
        /// </summary>
        bool TaskStart()
        {
            uint timestamp;
            WaitDlg dlg;

            if (mRunningData.curState == WORK_STATUS_STOP)
            {
                dlg = new WaitDlg("正在启动...");
                dlg.Wait_Start(dlg);
                // A device type of 0 means the device is handled by hand. The matching flag makes
                // the reader threads and configuration steps skip that device.
                mRunningData.bPresManualCtrl = (0 == DevType.presGen) ? true : false;
                mRunningData.bTempManualCtrl = (0 == DevType.tempBox) ? true : false;
                mRunningData.bAmmeterManualCtrl = (0 == DevType.ammeter) ? true : false;
                UpdateStatusBar(5, "");

                //配置压力控制器
                if (!TaskConfigPressCtrl())
                {
                    dlg.Wait_End();
                    Log_AppendLog("切换压力控制器失败", true);
                    MessageBox.Show("切换压力控制器失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                //配置温箱
                if (!TaskConfigTempbox())
                {
                    dlg.Wait_End();
                    MessageBox.Show("配置温箱失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                //配置万用表
                if (!mRunningData.bAmmeterManualCtrl)
                {
                    if (!Ammeter.InitConfig(DevUart.ammeter, DevType.ammeter))
                    {
                        dlg.Wait_End();
                        Log_AppendLog("配置万用表失败", true);
                        MessageBox.Show("配置万用表失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }

                //数据库
                if (mRunningData.bLoadFromFile)
                {
                    Report_LoadData(mRunningData.databasePath);
                    Report_WriteDevParam(deviceNum);
                }
                else
                {
                    // The output folder name comes from the start minute, so two starts in the
                    // same minute within one project share a folder.
                    mRunningData.fileDir = mObjProject.mCurPrjPath + "Calib_Start_" +
                        System.DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "_" +
                        System.DateTime.Now.ToString("HHmm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    mRunningData.databasePath = mRunningData.fileDir + "\\Calib_Database.xlsx";
                    for (int j = 0; j < deviceNum; ++j)
                    {
                        if (DeviceData.select[j])
                        {
                            // Example: channel index 2 with pressure range 0 to 100 gives
                            // "CH03_<deviceNo>_(0.0~100.0).xlsx". Unselected channels keep
                            // whatever path their slot already held.
                            mRunningData.reportPath[j] =
                                mRunningData.fileDir +
                                "\\CH" + (j + 1).ToString().PadLeft(2, '0') +
                                "_" + DeviceData.deviceNo[j] +
                                "_(" +
                                Param.pressLRV[DeviceData.pressCfgID[j]].ToString("F1") +
                                "~" +
                                Param.pressURV[DeviceData.pressCfgID[j]].ToString("F1") +
                                ")" + ".xlsx";
                        }
                    }
                    // Initialise the database before writing the parameter sheets and task info
                    // into it; the writes that follow depend on it existing.
                    Report_DataBaseInit(deviceNum);
                    Report_WriteDevParam(deviceNum);
                    Report_WriteCalibParam(deviceNum);
                    Report_WriteTestParam(deviceNum);
                    //在数据库记录任务信息
                    Report_WriteTaskInfo();
                    Report_WriteProgress();
                }

                dlg.Wait_End();

                //初始化运行状态
                Calib.completeTempNum = 0;
                // A fresh run always begins at the pressure-check task, whether or not it is
                // enabled. The loop skips disabled stages by itself.
                mRunningData.curTask = TASK_CHECK_PRESS;
                mRunningData.curStep = CHECK_PRESS_INIT;
                mRunningData.tempIdx = 0;
                mRunningData.bSwNextChannel = false;
                mRunningData.devIdx = 0;
                mRunningData.pressCfgIdx = 0;
                mRunningData.currentIdx = 0;
                mRunningData.presIdx = 0;
                mRunningData.lastTimestamp = 0;
                mRunningData.steadyCnt = 0;
                // Set here so that a pause issued before any further update still has a valid
                // reference time.
                mRunningData.pauseTimestamp = GetTimeStampSeconds();

                //切第一个有效通道
                mRunningData.devIdx = 0;
                // Finds the lowest selected channel and switches the control board to it. If
                // nothing is selected, devIdx ends at deviceNum and no switch is made. The result
                // of SwitchDevChannel is not checked here.
                while (mRunningData.devIdx < deviceNum)
                {
                    if (DeviceData.select[mRunningData.devIdx])
                    {
                        SwitchDevChannel(DevUart.ctrlBoard, mRunningData.devIdx);
                        break;
                    }
                    mRunningData.devIdx++;
                }

                mObjCurve.ClearCurveAO();
                mObjCurve.ClearCurvePAD();
                mObjCurve.ClearCurveTAD();
                mObjCurve.ClearCurveTempbox();
            }
            else
            {
                // Example: paused at t=1000 s and resumed at t=1060 s gives 60. Adding 60 to each
                // stored timestamp makes elapsed-time checks ignore the pause.
                timestamp = GetTimeStampSeconds() - mRunningData.pauseTimestamp;
                mRunningData.lastTimestamp += timestamp;
                mRunningData.tempSetTimestamp += timestamp;
                mRunningData.currentSetTimestamp += timestamp;
                // If the user deselected the current channel while paused, flag a move, so the
                // loop's first call to TaskSwitchChannel() leaves this channel.
                if (!DeviceData.select[mRunningData.devIdx])
                {
                    mRunningData.bSwNextChannel = true;
                }
            }
            // Clears selection flags past deviceNum, so the loops that scan up to DEVICE_MAX_NUM
            // never treat a stale channel as active.
            for (int j = deviceNum; j < DEVICE_MAX_NUM; ++j)
            {
                DeviceData.select[j] = false;
            }
            mRunningData.bWaitUserConfirm = false;
            mRunningData.bUserConfirmed = false;
            mRunningData.errCount = 0;
            mTaskError = false;
            logTitle.Text = "运行日志";
            logTitle.BackColor = SystemColors.ActiveCaption;
            mRunningData.curState = WORK_STATUS_START;
            return true;
        }

        /// <summary>
        /// Only marks the run as paused and records when; the reader threads and the task loop see
        /// the new state on their next poll and go idle.
        /// </summary>
        void TaskPause()
        {
            mTaskError = false;
            mRunningData.curState = WORK_STATUS_PAUSE;
            mRunningData.pauseTimestamp = GetTimeStampSeconds();
            Log_AppendLog("----------- 已暂停 -----------", true);
        }
        void TaskStop()
        {
            mTaskError = false;
            logTitle.Text = "运行日志";
            logTitle.BackColor = SystemColors.ActiveCaption;
            mRunningData.curState = WORK_STATUS_STOP;
            Log_AppendLog("----------- 已停止 -----------", true);
        }

        /// <summary>
        /// Synchronized locks on this form instance, so concurrent failures from the task loop and
        /// the reader threads update errCount one at a time. Errors raised while paused or stopped
        /// are logged and flagged but not counted. A third counted error pauses the run, stops the
        /// work timer and puts the pressure generator in measure mode. The counter restarts from
        /// zero after that pause.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        void TaskError(string logStr, string errTip)
        {
            Log_AppendLog(logStr + "----------" + errTip + ", -CH: " + (mRunningData.devIdx + 1), true);
            mTaskError = true;
            if (mRunningData.curState == WORK_STATUS_START)
            {
                mRunningData.errCount++;
                mRunningData.lastErrorTime = GetTimeStampSeconds();
                if (mRunningData.errCount >= 3)
                {
                    mRunningData.errCount = 0;
                    mRunningData.curState = WORK_STATUS_PAUSE;
                    UpdateErrTip(errTip);
                    mRunningData.pauseTimestamp = GetTimeStampSeconds();
                    workTimer.Stop();
                    SetMeasureMode(DevUart.presGen, DevType.presGen);
                }
            }
        }

        /// <summary>
        /// Decides whether the control board for devIdx must be configured for pressCfgID. Each
        /// board serves 30 channels, so the first channel of a board always returns true. Otherwise
        /// it returns false when an earlier selected channel on the same board already uses this
        /// configuration, or any selected one when pressCfgID is 0xff. Example: devIdx 35 is on
        /// board 1, so channels 30 to 34 are checked.
        /// </summary>
        bool TaskConfigCtrlBox(byte devIdx, byte pressCfgID)
        {
            bool ret = true;
            byte boardIdx = (byte)(devIdx / 30);

            Log_AppendLog("配置控制板: 当前通道=" + devIdx, true);
            if ((devIdx % 30) == 0x00)//控制板第一个通道，必须设定
            {
                return ret;
            }
            for (int j = (boardIdx * 30); j < devIdx; ++j)
            {
                if (DeviceData.select[j] && ((DeviceData.pressCfgID[j] == pressCfgID) || (pressCfgID == 0xff)))
                {
                    ret = false;
                    break;
                }
            }

            return ret;
        }
        /// <summary>
        /// Counts the selected channels among the first chNum that use the given pressure
        /// configuration; both conditions must hold for a channel to count.
        /// </summary>
        int TaskGetValidNum(int chNum, byte pressCfgID)
        {
            int cnt = 0;
            for (int i = 0; i < chNum; ++i)
            {
                if ((DeviceData.pressCfgID[i] == pressCfgID) && DeviceData.select[i])
                {
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Wraps an out-of-range channel to 0, then switches the board and, only on success, makes
        /// ch the current devIdx. A failed switch is reported as an error of the current task.
        /// </summary>
        bool TaskSetChannel(byte ch)
        {
            bool ret = false;

            if (ch >= deviceNum)
            {
                ch = 0;
            }
            Log_AppendLog("[切换通道]->" + (ch + 1), true);
            if (SwitchDevChannel(DevUart.ctrlBoard, ch))
            {
                mRunningData.devIdx = ch;
                ret = true;
            }
            else
            {
                TaskError(mTaskName[mRunningData.curTask], "切换通道失败");
            }
            return ret;
        }
        /// <summary>
        /// Same switch and wrap as TaskSetChannel, but devIdx is left unchanged, so later steps
        /// still refer to the previous channel.
        /// </summary>
        bool TaskSwitchChannel(byte ch)
        {
            bool ret = false;

            if (ch >= deviceNum)
            {
                ch = 0;
            }
            Log_AppendLog("[切换通道]->" + (ch + 1), true);
            if (SwitchDevChannel(DevUart.ctrlBoard, ch))
            {
                ret = true;
            }
            else
            {
                TaskError(mTaskName[mRunningData.curTask], "切换通道失败");
            }
            return ret;
        }
        /// <summary>
        /// Moves to devIdx+1, wrapping to 0 past the last channel, without checking whether that
        /// channel is selected.
        /// </summary>
        bool TaskSwitchNextChannel()
        {
            bool ret = false;
            byte ch = (byte)(mRunningData.devIdx + 1);

            if (ch >= deviceNum)
            {
                ch = 0;
            }
            Log_AppendLog("[切换通道]->" + (ch + 1), true);
            if (SwitchDevChannel(DevUart.ctrlBoard, ch))
            {
                mRunningData.devIdx = ch;
                ret = true;
            }
            else
            {
                TaskError(mTaskName[mRunningData.curTask], "切换通道失败");
            }
            return ret;
        }
        /// <summary>
        /// Writes the calibration results into the database and saves it. The split folder path
        /// supplies the remote subfolder: for a folder of X:\A\B\C the upload goes under "B\C", so
        /// fileDir needs at least two segments. Files are uploaded only outside simulation, with
        /// 100 ms pauses between channels. The task then advances even if an upload or a report
        /// fails.
        /// </summary>
        void TaskSaveReport()
        {
            int i;
            string[] dataPaths;
            string subPath;

            if (!Directory.Exists(mRunningData.fileDir))
            {
                Directory.CreateDirectory(mRunningData.fileDir);
            }
            Report_WriteCalibResult(deviceNum);
            Report_SaveDataBase();
            dataPaths = mRunningData.fileDir.Split('\\');
            subPath = dataPaths[dataPaths.Length - 2];
            if (!mbSimulation)
            {
                UploadFile(mRunningData.databasePath, Properties.Settings.Default.DistID.ToString(), mCpuID, subPath + "\\" + dataPaths[dataPaths.Length - 1]);
                Common.COM_Sleep(100);
            }
            for (i = 0; i < deviceNum; ++i)
            {
                if (DeviceData.select[i])
                {
                    UpdateDataTable(i, null, null, false);
                    if (!mbSimulation)
                    {
                        UploadFile(mRunningData.reportPath[i], Properties.Settings.Default.DistID.ToString(), mCpuID, subPath + "\\" + dataPaths[dataPaths.Length - 1]);
                    }
                    Log_AppendLog("[生成报告]: " + mRunningData.reportPath[i], true);
                    Common.COM_Sleep(100);
                }
            }
            Log_AppendLog("[校准报告]: " + mRunningData.databasePath, true);
            mRunningData.curTask++;
        }
        /// <summary>
        /// Ends the run. It stops the timer and sets STOP, which idles every loop, and clears
        /// bScanned. It then vents the generator and stops the box only when the options ask for it
        /// and the device is automatic.
        /// </summary>
        void TaskComplete()
        {
            workTimer.Stop();
            mRunningData.bScanned = false;
            mRunningData.curState = WORK_STATUS_STOP;
            // Example: mUsedSeconds = 7384 logs 2 hours (7384 / 3600) and 3 minutes (184 / 60).
            Log_AppendLog("-------------------完成, 用时: " + mUsedSeconds / 3600 + " 时 " + mUsedSeconds % 3600 / 60 + " 分-------------------", true);

            UpdateErrTip("完成");
            if (Option.bCpcVent && (!mRunningData.bPresManualCtrl))
            {
                SetVentMode(DevUart.presGen, DevType.presGen);
            }
            if (Option.bStopTempbox && (!mRunningData.bTempManualCtrl))
            {
                TempboxStop(DevUart.tempBox, DevType.tempBox);
            }
        }
        /// <summary>
        /// Called when a stage has been run on every selected channel, or is skipped. It moves to
        /// the next task and rewinds the temperature, current and pressure indices. curStep is set
        /// to CALIB_CURRENT_WAIT_TEMPBOX whichever task comes next.
        /// </summary>
        void UpdateTaskStep(bool bIsLastCh)
        {
            if (bIsLastCh)
            {
                Log_AppendLog(mTaskName[mRunningData.curTask] + "-----------------未选择或已完成-----------------", true);
                mRunningData.curTask++;
                mRunningData.curStep = CALIB_CURRENT_WAIT_TEMPBOX;
                mRunningData.tempIdx = 0;
                mRunningData.currentIdx = 0;
                mRunningData.presIdx = 0;
            }
        }
        /// <summary>
        /// Runs before each task step when bSwNextChannel is set. It searches forward from devIdx+1
        /// for a selected channel. If none is found it wraps to 0 and sets overFlag, which tells
        /// the current stage that every channel has finished this pass. Example: 4 channels, {1,3}
        /// selected, devIdx 3: the forward scan finds nothing, the wrap finds 1, overFlag is true.
        /// With no channel selected the run pauses and returns false.
        /// </summary>
        bool TaskSwitchChannel()
        {
            bool ret = true;
            int j;
            bool overFlag = false;

            if (!mRunningData.bSwNextChannel)
            {
                return true;
            }
            j = mRunningData.devIdx + 1;
            for (; j < deviceNum; ++j)
            {
                if (DeviceData.select[j])
                {
                    break;
                }
            }
            if (j >= deviceNum)
            {
                j = 0;
                overFlag = true;
            }
            // When the first scan already found a channel, this loop stops at once on that same
            // channel. It does real work only after the wrap.
            for (; j < deviceNum; ++j)
            {
                if (DeviceData.select[j])
                {
                    break;
                }
            }
            if (j == deviceNum)
            {
                mRunningData.errCount = 0;
                mRunningData.curState = WORK_STATUS_PAUSE;
                UpdateErrTip("！！！！没有可用通道，暂停！！！！");
                mRunningData.pauseTimestamp = GetTimeStampSeconds();
                workTimer.Stop();
                return false;
            }
            else
            {
                Log_AppendLog("[切换通道]->" + (j + 1), true);
                if (SwitchDevChannel(DevUart.ctrlBoard, (byte)j))
                {
                    // The flag is cleared only after a successful switch, so a failed switch is
                    // retried on the next loop pass.
                    mRunningData.bSwNextChannel = false;
                    mRunningData.devIdx = (byte)j;

                    // Each stage reacts to the channel change through its own callback. The
                    // pressure check and completion stages ignore it, and parameter writing and
                    // calibration saving just advance when the pass wraps.
                    switch (mRunningData.curTask)
                    {
                        case TASK_CHECK_PRESS:
                            break;
                        case TASK_WRITE_PARAM:
                        case TASK_CALIB_SAVE:
                            UpdateTaskStep(overFlag);
                            break;
                        case TASK_CALIB_CURRENT:
                            TaskCalibCurrentSwChannelCB(overFlag);
                            break;
                        case TASK_CALIB_PRESS:
                            TaskCalibPressSwChannelCB(overFlag);
                            break;
                        case TASK_SENSOR_TRIM:
                            TaskSensorTrimSwChannelCB(overFlag);
                            break;
                        case TASK_DEVICE_TEST:
                            TaskTestSwChannelCB(overFlag);
                            break;
                        case TASK_COMPLETE:
                            break;
                    }
                    UpdateDataTable(mRunningData.devIdx, null, null, false);
                }
                else
                {
                    ret = false;
                    TaskError(mTaskName[mRunningData.curTask], "切换通道失败");
                }
                return ret;
            }
        }
        /// <summary>
        /// True while a current or pressure test is enabled and the saved test progress has not
        /// reached the last test temperature.
        /// </summary>
        bool TaskTestIncomplete()
        {
            bool ret = false;
            if ((Option.testCurrent || Option.testPres) && (CalibProgress.testTempIdx < Test.tempNum))
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Main task loop. Each pass while running first handles a pending channel switch, then
        /// runs one step of the current stage. Stages that are disabled or already done are skipped
        /// by advancing curTask. Stages advance strictly in enum order, so inserting a task
        /// constant changes the sequence.
        /// </summary>
        void TaskThreadFunc()
        {
            while (!mTaskEnd)
            {
                // In any work mode other than calibration the loop only sleeps, leaving the
                // devices free.
                if (mWorkType != WORK_TYPE_CALIB)//脱机升级
                {
                    Thread.Sleep(2000);
                    continue;
                }
                if (mRunningData.curState == WORK_STATUS_START)
                {
                    //与步骤相关，默认切换到第一个通道进行操作
                    if (!TaskSwitchChannel())
                    {
                        // A failed switch has already paused the run or raised an error; wait a
                        // second and retry rather than running a step on the wrong channel.
                        Thread.Sleep(1000);
                        continue;
                    }
                    switch (mRunningData.curTask)
                    {
                        case TASK_CHECK_PRESS: //压力是否平衡
                            if (Option.bCheckPress)
                            {
                                TaskCheckPress();
                            }
                            else
                            {
                                UpdateTaskStep(true);
                            }
                            break;
                        case TASK_WRITE_PARAM: //写参数
                            if (Option.wrParams && (CalibProgress.writeParam != CALIB_PROGRESS_DONE))
                            {
                                TaskWriteParamsFun();
                            }
                            else
                            {
                                UpdateTaskStep(true);
                            }
                            break;
                        case TASK_CALIB_CURRENT://校准当前电流
                            if (Option.calibCurrent && (CalibProgress.calibCurrent != CALIB_PROGRESS_DONE))
                            {
                                TaskCalibCurrent();
                            }
                            else
                            {
                                UpdateTaskStep(true);
                            }
                            break;
                        case TASK_CALIB_PRESS: //校准压力
                            if (Option.calibPres && (CalibProgress.calibTempIdx < Calib.tempNum))
                            {
                                TaskCalibPress();
                            }
                            else
                            {
                                UpdateTaskStep(true);
                            }
                            break;
                        case TASK_CALIB_SAVE://写入校准参数
                            if ((Option.calibCurrent || Option.calibPres) && (CalibProgress.writeCalib != CALIB_PROGRESS_DONE))
                            {
                                TaskWriteCalibFun();
                            }
                            else
                            {
                                // Unlike the per-channel stages, these skips advance curTask
                                // directly and leave curStep and the indices unchanged.
                                mRunningData.curTask++;
                            }
                            break;
                        case TASK_SENSOR_TRIM: //传感器微调
                            if (Option.calibPres)
                            {
                                TaskSensorTrim();
                            }
                            else
                            {
                                mRunningData.curTask++;
                            }
                            break;
                        case TASK_DEVICE_TEST://性能测试
                            if (TaskTestIncomplete())
                            {
                                TaskDeviceTest();
                            }
                            else
                            {
                                UpdateTaskStep(true);
                            }
                            break;
                        case TASK_SAVE_REPORT://生成报告
                            TaskSaveReport();
                            break;
                        case TASK_BACK_TO_ROOM:
                            // Returning the box to room temperature happens only when the box is
                            // automatic, enabled and the option asks for it, and some calibration
                            // or test was run.
                            if (mRunningData.bTempManualCtrl || !Option.bStartTempbox || (!Option.bBackToRoom))
                            {
                                mRunningData.curTask++;
                            }
                            else
                            {
                                if (Option.testCurrent || Option.testPres)
                                {
                                    TaskBackToRoom();
                                }
                                else if (Option.calibCurrent || Option.calibPres)
                                {
                                    TaskBackToRoom();
                                }
                                else
                                {
                                    mRunningData.curTask++;
                                }
                            }
                            break;
                        case TASK_COMPLETE://完成校准
                            TaskComplete();
                            break;
                        default:
                            break;
                    }
                    UpdateBarTime(mUsedSeconds / 60);

                    Thread.Sleep(200);
                    // Errors spaced more than 20 s apart never build up to the pause threshold of
                    // 3 in TaskError. Math.Abs on the long difference also covers a clock value
                    // smaller than lastErrorTime.
                    if (mRunningData.errCount > 0 &&
                        (Math.Abs((long)(GetTimeStampSeconds() - mRunningData.lastErrorTime)) > 20))
                    {
                        mRunningData.errCount = 0;
                    }
                }
                else
                {
                    // While paused by an error, beep every two seconds to draw the operator's
                    // attention.
                    if ((mTaskError) && (mRunningData.curState == WORK_STATUS_PAUSE))
                    {
                        Beep(2047, 1000);
                    }
                    Thread.Sleep(2000);
                    continue;
                }
            }
        }

        void TaskAmmeterInit()
        {
            mReadAmmeterThread = new Thread(ReadAmmeterThreadFunc);
            mReadAmmeterThread.IsBackground = true;
            mReadAmmeterThread.Start();
        }
        /// <summary>
        /// Polls the ammeter every 500 ms while running and publishes the reading, rounded to 4
        /// decimals, in ammeterAo. Failures count only when a current calibration or test is
        /// enabled. Four failures in a row raise a task error, and any success resets the count.
        /// </summary>
        void ReadAmmeterThreadFunc()
        {
            float current = 0;
            int errCnt = 0;

            while (!mTaskEnd)
            {
                if ((mRunningData.curState == WORK_STATUS_START) && (!mRunningData.bAmmeterManualCtrl))
                {
                    if (Ammeter.ReadCurrent(DevUart.ammeter, DevType.ammeter, out current))
                    {
                        mRunningData.ammeterAo = (float)Math.Round(current, 4);
                        // The output curve is drawn only while the first channel is active.
                        if ((mRunningData.devIdx == 0) && (mWorkType == WORK_TYPE_CALIB))
                        {
                            mObjCurve.DrawCurveAO(mRunningData.ammeterAo);
                        }
                        UpdateStatusBar(3, "万用表: " + mRunningData.ammeterAo.ToString("F4"));
                        errCnt = 0;
                    }
                    else
                    {
                        if (Option.calibCurrent || Option.testCurrent)//万用表出错暂停任务
                        {
                            // During a current-setting step a failed read restarts that step's
                            // sampling count and wait timer, so a reading gap is not treated as a
                            // settled measurement.
                            if (((mRunningData.curTask == TASK_CALIB_CURRENT) || (mRunningData.curTask == TASK_DEVICE_TEST)) &&
                                ((mRunningData.curStep == CALIB_CURRENT_SET_CURRENT) || (mRunningData.curStep == STEP_SET_CURRENT)))
                            {
                                mRunningData.totalCnt = 0;
                                mRunningData.lastTimestamp = GetTimeStampSeconds();
                            }
                            if (++errCnt >= 4)
                            {
                                errCnt = 0;
                                TaskError("", "读万用表失败。请确认COM口选择是否正确，且未被其他应用占用。");
                            }
                        }
                    }
                    Thread.Sleep(500);
                }
                else
                {
                    Thread.Sleep(2000);
                }
            }
        }
        void TaskCPCInit()
        {
            mReadCPCThread = new Thread(ReadCPCThreadFunc);
            mReadCPCThread.IsBackground = true;
            mReadCPCThread.Start();
        }
        /// <summary>
        /// Polls the pressure generator every 500 ms while running and stores the value in cpcPres.
        /// Ten failures in a row, about five seconds, raise a task error, but only when pressure
        /// calibration or testing is enabled.
        /// </summary>
        void ReadCPCThreadFunc()
        {
            float pres = 0;
            int errCnt = 0;

            while (!mTaskEnd)
            {

                if ((mRunningData.curState == WORK_STATUS_START) && (!mRunningData.bPresManualCtrl))
                {

                    if (PressureGen.GetPressure(DevUart.presGen, DevType.presGen, out pres))
                    {
                        mRunningData.cpcPres = pres;
                        UpdateStatusBar(1, "CPC: " + mRunningData.cpcPres.ToString("F3"));
                        errCnt = 0;
                    }
                    else
                    {
                        if (Option.calibPres || Option.testPres)//压力设备出错暂停任务
                        {
                            if (++errCnt >= 10)
                            {
                                errCnt = 0;
                                TaskError("", "读CPC失败。请确认COM口选择是否正确，且未被其他应用占用。");
                            }
                        }
                    }

                    Thread.Sleep(500);
                }
                else
                {
                    Thread.Sleep(2000);
                }
            }
        }
        void TaskTempBoxInit()
        {
            mReadTempBoxThread = new Thread(ReadTempBoxThreadFunc);
            mReadTempBoxThread.IsBackground = true;
            mReadTempBoxThread.Start();
        }
        /// <summary>
        /// Polls the temperature box once a second while running in calibration mode with an
        /// automatic, enabled box. It stores the value rounded to 2 decimals and plots it. Unlike
        /// the other readers, every single failed read calls TaskError, so three failures within 20
        /// s pause the run. Once the task reaches completion it blanks the status text instead of
        /// reading.
        /// </summary>
        void ReadTempBoxThreadFunc()
        {
            float temp = 0;

            while (!mTaskEnd)
            {
                if ((mRunningData.curState == WORK_STATUS_START) && 
                    (!mRunningData.bTempManualCtrl) && Option.bStartTempbox && (mWorkType == WORK_TYPE_CALIB))
                {
                    if (mRunningData.curTask == TASK_COMPLETE)
                    {
                        UpdateStatusBar(2, "温箱: ");
                    }
                    else if(TempBox.GetTemperature(DevUart.tempBox, DevType.tempBox, out temp))
                    {
                        mRunningData.tempBoxTemp = (float)Math.Round(temp, 2);
                        mObjCurve.DrawCurveTempbox(mRunningData.tempBoxTemp);

                        UpdateStatusBar(2, "温箱: " + mRunningData.tempBoxTemp.ToString("F1"));
                    }
                    else
                    {
                        TaskError("", "读温箱失败。请确认COM口选择是否正确，且未被其他应用占用。");
                    }
                    Thread.Sleep(1000);
                }
                else
                {
                    Thread.Sleep(2000);
                }
            }
        }

        /// <summary>
        /// Defines the grid's column names and types. The column names are the keys that
        /// CalibDataTableRebuild and other code use to fill cells, so renaming one means changing
        /// every place that uses it.
        /// </summary>
        DataTable CalibDataTableInit()
        {
            mCalibDataTable = new DataTable();
            mCalibDataTable.Columns.Add("select", System.Type.GetType("System.Boolean"));
            mCalibDataTable.Columns.Add("devCh", System.Type.GetType("System.Int32"));
            mCalibDataTable.Columns.Add("scan", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("status", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("distID", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("devNo", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("pressCfgID", System.Type.GetType("System.String"));//新增加
            mCalibDataTable.Columns.Add("TmV", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("PmV", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("register", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("alarmCurrent", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("iexc1", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("gain", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("odr", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("wrParam", System.Type.GetType("System.String"));//新增加
            mCalibDataTable.Columns.Add("calibCurrent", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("calibPres", System.Type.GetType("System.String"));//新增加
            mCalibDataTable.Columns.Add("writeCalib", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("testCurrent", System.Type.GetType("System.String"));
            mCalibDataTable.Columns.Add("testPres", System.Type.GetType("System.String"));
            return mCalibDataTable;
        }
        /// <summary>
        /// Refills the table with one row per channel, channels numbered from 1, all unselected and
        /// blank. Rebuilding also resets every channel's stored pressure configuration to index 0,
        /// which the grid shows as the first configuration label.
        /// </summary>
        void CalibDataTableRebuild()
        {
            mCalibDataTable.Rows.Clear();
            for (int i = 1; i <= deviceNum; i++)
            {
                DataRow dr = mCalibDataTable.NewRow();
                dr["select"] = false;
                dr["devCh"] = i;
                dr["scan"] = "扫描";
                dr["status"] = "";
                dr["distID"] = "";
                dr["devNo"] = "";
                dr["pressCfgID"] = "配置1";//新增加
                DeviceData.pressCfgID[i - 1] = 0;
                dr["TmV"] = "";
                dr["PmV"] = "";
                dr["register"] = "寄存器";
                dr["alarmCurrent"] = "";
                dr["iexc1"] = "";
                dr["gain"] = "";
                dr["odr"] = "";
                dr["wrParam"] = "";//新增加
                dr["calibCurrent"] = "";
                dr["calibPres"] = "";//新增加
                dr["writeCalib"] = "";
                dr["testCurrent"] = "";
                dr["testPres"] = "";
                mCalibDataTable.Rows.Add(dr);
            }
        }
    }
}
