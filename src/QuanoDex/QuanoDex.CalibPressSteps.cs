/*
 * Runs the pressure calibration and air-path check as step machines: each call acts on the current
 * value of mRunningData.curStep and moves it forward only when its stage is finished, so waits
 * take many calls. Every stage shares state in mRunningData: step and index counters, steadiness
 * counters, timestamps in seconds, and a one-shot bSkipWait flag. Channels are grouped 30 to a
 * control board (index / 30). ReadDeviceAD fills rawPDATA and rawTDATA for one board, and
 * CalibCollectPressure averages those values into mCalibData once the pressure has settled.
 * TaskCalibPressSwChannelCB chooses the next channel, pressure point or pressure configuration.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using FenvoVel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;

namespace QuanoDex
{
    public partial class QuanoDex : DevExpress.XtraEditors.XtraForm
	, IMessageFilter
    {
        /// <summary>
        /// Makes one step per call. The check drives the generator to the lowest and then the
        /// highest calibration pressure over all selected channels, then vents. The steps that use
        /// curStep++ depend on the CHECK_PRESS_* constants following each other in order.
        /// </summary>
        private void TaskCheckPress()
        {
            switch (mRunningData.curStep)
			{
                case CHECK_PRESS_INIT:
                    byte pressCfgID;
                    // Both extremes start at 0, so the minimum only changes for a point below zero
                    // and the maximum only for a point above zero. For example, points of -50..200
                    // kPa give -50 and 200, while points of 0..200 leave the minimum at 0.
                    mCheckMinPress = 0;
                    mCheckMaxPress = 0;
                    for (int i = 0; i < PubData.deviceNum; i++)
                    {
                        if (!PubData.DeviceData.select[i])
                            continue;
                        pressCfgID = PubData.DeviceData.pressCfgID[i];
                        // Takes index 0 as the configuration's lowest point and presNum-1 as its
                        // highest. A configuration whose presNum is 0 would index -1 and throw.
                        if (PubData.Calib.pressure[pressCfgID, 0] < mCheckMinPress)
                        {
                            mCheckMinPress = PubData.Calib.pressure[pressCfgID, 0];
                        }
                        if (PubData.Calib.pressure[pressCfgID, PubData.Calib.presNum[pressCfgID] - 1] > mCheckMaxPress)
                        {
                            mCheckMaxPress = PubData.Calib.pressure[pressCfgID, PubData.Calib.presNum[pressCfgID] - 1];
                        }
                    }
                    mRunningData.curStep++;
                    break;
                case CHECK_PRESS_SET_MIN_PRESS:
                    // A minimum of 0 means no selected channel has a point below zero, so the
                    // low-pressure stage is skipped.
                    if (mCheckMinPress != 0)
                    {
                        CheckPressSetPressure(mCheckMinPress);
                    }
                    else
                    {
                        mRunningData.curStep = CHECK_PRESS_SET_MAX_PRESS;
                    }
                    break;
                case CHECK_PRESS_WAIT_MIN_PRESS:
                    if (CheckPressWaitPressure(mCheckMinPress))
                    {
                        mRunningData.curStep++;
                    }
                    break;
                case CHECK_PRESS_SET_MAX_PRESS:
                    // A maximum of 0 means no point is above zero, so the check goes straight to
                    // venting.
                    if (mCheckMaxPress != 0)
                    {
                        CheckPressSetPressure(mCheckMaxPress);
                    }
                    else
                    {
                        mRunningData.curStep = CHECK_PRESS_COMPLETE;
                    }
                    break;
                case CHECK_PRESS_WAIT_MAX_PRESS:
                    if (CheckPressWaitPressure(mCheckMaxPress))
                    {
                        mRunningData.curStep++;
                    }
                    break;
                case CHECK_PRESS_COMPLETE:
                    // If venting fails the step stays at COMPLETE, so every later call tries again
                    // and logs the failure.
                    if (FenvoVel.PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen))
                    {
                        // Moves to the next task with all step and index counters back at zero, so
                        // that task starts from its first point.
                        mRunningData.curTask++;
                        mRunningData.curStep = 0;
                        mRunningData.tempIdx = 0;
                        mRunningData.currentIdx = 0;
                        mRunningData.presIdx = 0;
                        Log_AppendLog("[检查气路]--------------------完成--------------------");
                    }
                    else
                    {
                        Log_AppendLog("[检查气路]-----------------通大气失败--------------------");
                    }
                    break;
                default:
                    break;
			}
        }
        /// <summary>
        /// Returns true without touching the hardware when TaskConfigCtrlBox returns false. A
        /// failed write returns false at once and skips the registers after it.
        /// </summary>
        private bool CalibPressEnterCalibMode(byte devIdx)
        {
            // Only the channel that configures its board (TaskConfigCtrlBox) makes the writes; an
            // earlier channel on the board has made them for the others.
            if (TaskConfigCtrlBox(devIdx, mRunningData.pressCfgIdx))
            {
                // Puts all eight ammeter positions, 0 to 7, on the same setting before the board
                // enters communication mode.
                for (byte i = 0; i < 8; i++)
                {
                    FenvoVel.CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 0x11);
                }
                // Each control board serves 30 channels, so channel 45 (index) is on board 1.
                byte ctrlBoardIdx = (byte)(devIdx / 30);
                if (!CtrlBoard.EnterOwiModeAll(PubData.DevUart.ctrlBoard, ctrlBoardIdx))
                {
                    Log_AppendLog("[压力校准]->进入通讯模式失败");
                    return false;
                }
                Log_AppendLog("[压力校准]->进入通讯模式" + (devIdx + 1));
                // Register 0x30 is cleared before the other writes and is set to 0x03 only after
                // all of them succeed, so a failure partway through leaves it at 0. Each write
                // goes to every device on the board.
                if (!WriteAllDevOneRegister(ctrlBoardIdx, 0x30, 0))
                {
                    return false;
                }
                if (!WriteAllDevOneRegister(ctrlBoardIdx, 0xA5, PubData.CalcA5RegisterValue(1)))
                {
                    return false;
                }
                if (!WriteAllDevOneRegister(ctrlBoardIdx, 0xA6, PubData.CalcA6RegisterValue(1)))
                {
                    return false;
                }

                float lrv = PubData.Param.pressLRV[PubData.DeviceData.pressCfgID[devIdx]];
                float urv = PubData.Param.pressURV[PubData.DeviceData.pressCfgID[devIdx]];
                // Maps the current calibration point linearly onto 4..20, where LRV gives 4 and
                // URV gives 20. With LRV 0, URV 100 and a point of 25, the result is 0.25*16+4 =
                // 8.
                double fDAO = (PubData.Calib.pressure[PubData.DeviceData.pressCfgID[devIdx], mRunningData.presIdx] - lrv)
                    / (urv - lrv) * 16 + 4;
                // Continuing the example, 8 * 2730.625 = 21845 = 0x5555. The high byte goes to
                // 0x12 and the low byte to 0x13.
                ushort usDAO = (ushort)Common.COM_ftoi((float)(fDAO * 2730.625));
                if (!WriteAllDevOneRegister(ctrlBoardIdx, 0x12, (byte)(usDAO >> 8))
                    || !WriteAllDevOneRegister(ctrlBoardIdx, 0x13, (byte)(usDAO & 0xff)))
                {
                    return false;
                }
                if (!WriteAllDevOneRegister(ctrlBoardIdx, 0x30, 0x03))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Starts the temperature box and then sets its target. If starting fails, only a log line
        /// is written and the step is unchanged, so the next call retries. If setting fails,
        /// TaskError is raised. On success the steadiness counter and the timestamps read by
        /// CalibWaitTempBox are reset.
        /// </summary>
        private void CalibSetTempBox(float setTemp)
        {
            if (!TempBox.TempboxStart(PubData.DevUart.tempBox, PubData.DevType.tempBox))
            {
                Log_AppendLog("启动温箱失败");
            }
            else if (FenvoVel.TempBox.SetTemperature(PubData.DevUart.tempBox, PubData.DevType.tempBox, setTemp))
            {
                Log_AppendLog("[压力校准]->[设置温箱温度]->" + setTemp.ToString("F1"));

                mRunningData.curStep++;
                mRunningData.steadyCnt = 0;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                // tempSetTimestamp is where CalibWaitTempBox measures its fixed delay and its
                // 60-minute warning from.
                mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.tempBoxSteady = false;
            }
            else
            {
                TaskError(mTaskName[mRunningData.curTask], "设置温度失败");
            }
        }
        /// <summary>
        /// Counts consecutive readings inside the allowed deviation, and any reading outside it
        /// resets the count. With a target of 25, a deviation of 0.5 and readings of 25.3, 24.8 and
        /// 26.0, the count goes 1, 2, 0. The count is not cleared here when the box is steady;
        /// CalibWaitTempBox clears it.
        /// </summary>
        private bool CalibTempBoxSteadyCheck(float dstTemp, float curTemp)
        {
            bool bSteady = false;
            if (Math.Abs(curTemp - dstTemp) <= PubData.Check.tempBoxDeviation)
            {
                mRunningData.steadyCnt++;
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[压力校准]->[温箱温度]->"
                    + curTemp.ToString("F1") + ", [稳定次数]->" + mRunningData.steadyCnt);
                if (mRunningData.steadyCnt >= PubData.Check.tempBoxCheckNum)
                {
                    Log_AppendLog("通道[" + (mRunningData.devIdx + 1) 
                        + "]->[压力校准]->[温箱温度稳定]->" + curTemp.ToString("F1"));
                    bSteady = true;
                }
            }
            else
            {
                mRunningData.steadyCnt = 0;
            }
            return bSteady;
        }
        /// <summary>
        /// Waits in one of two modes. A nonzero temperature box type polls the box reading through
        /// CalibTempBoxSteadyCheck; type 0 waits a fixed tempBoxDelay minutes. Returns true only on
        /// the call that advances the step.
        /// </summary>
        private bool CalibWaitTempBox(float dstTemp)
        {
            bool bCalibStart = false;
            uint nowTimestamp;
            long diffTimestamp;

            nowTimestamp = Common.GetTimeStampSeconds();
            diffTimestamp = Math.Abs(nowTimestamp - mRunningData.tempSetTimestamp);
            // Writes a progress log line at most once every 10 seconds.
            if (Math.Abs(nowTimestamp - mRunningData.lastLogTimestamp) >= 10)
            {
                if (PubData.DevType.tempBox != 0)
                {
                    Log_AppendLog("[压力校准]->[等待温箱稳定]->[温箱温度]->" + mRunningData.tempBoxTemp.ToString("F1"));
                }
                else
                {
                    // Remaining minutes use integer division: a delay of 30 and 605 s elapsed show
                    // 30 - 10 = 20.
                    Log_AppendLog("[压力校准]->[等待温箱稳定]->[温箱温度]->" + mRunningData.tempBoxTemp.ToString("F1")
                        + "-----剩余等待时间:" + (PubData.Check.tempBoxDelay - diffTimestamp / 60));
                }
                mRunningData.lastLogTimestamp = nowTimestamp;
            }
            // bSkipWait is consumed here and cleared, so it skips only one wait.
            if (mRunningData.bSkipWait)
            {
                mRunningData.bSkipWait = false;
                mRunningData.tempBoxSteady = true;
            }
            else
            {
                if (PubData.DevType.tempBox != 0)
                {
                    // The reading is checked only every tempBoxInterval seconds, so stability
                    // needs about tempBoxCheckNum × tempBoxInterval seconds of in-band readings.
                    if (Math.Abs(nowTimestamp - mRunningData.lastTimestamp) >= PubData.Check.tempBoxInterval)
                    {
                        mRunningData.tempBoxSteady = CalibTempBoxSteadyCheck(dstTemp, mRunningData.tempBoxTemp);
                        mRunningData.lastTimestamp = nowTimestamp;
                        // After an hour the code warns with a status message and a beep on each
                        // check, but it keeps waiting and raises no error.
                        if (!mRunningData.tempBoxSteady && diffTimestamp >= 3600)
                        {
                            string strMsg = "温箱" + (diffTimestamp / 60) + "分钟未稳定, 请检查温箱状态";
                            Log_AppendLog("[压力校准]->" + strMsg);
                            UpdateStatusBar(5, "Error: " + strMsg);
                            Beep(0x7ff, 1000);
                        }
                    }
                }
                else
                {
                    // tempBoxDelay is in minutes, so it is compared against elapsed seconds / 60.
                    if (diffTimestamp >= PubData.Check.tempBoxDelay * 60)
                    {
                        Log_AppendLog("[压力校准]->[温箱温度]->到达指定时间" + mRunningData.tempBoxTemp.ToString("F1"));
                        mRunningData.tempBoxSteady = true;
                    }
                }
            }
            // Restarts tempSetTimestamp, which CalibWaitSensorTemp then counts its own delay from.
            // It also clears senTempSteady for that next wait.
            if (mRunningData.tempBoxSteady)
            {
                UpdateStatusBar(5, "");
                mRunningData.curStep++;
                mRunningData.steadyCnt = 0;
                mRunningData.lastValue = 0;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.currentSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.senTempSteady = false;

                bCalibStart = true;
            }
            return bCalibStart;
        }
        /// <summary>
        /// Waits senTempDelay minutes after the box settled, unless bSkipWait is set. When
        /// bStartTempbox is off, it passes on the first call. On passing it resets the pressure
        /// indices and marks pressure calibration for tempIdx as in progress.
        /// </summary>
        private void CalibWaitSensorTemp()
        {
            uint nowTimestamp;
            long diffTimestamp;
            nowTimestamp = Common.GetTimeStampSeconds();
            diffTimestamp = nowTimestamp - mRunningData.tempSetTimestamp;
            if (Math.Abs(nowTimestamp - mRunningData.lastLogTimestamp) >= 10)
            {
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) 
                    + "]->[压力校准]->[PAD]->" + mRunningData.rawPDATA[mRunningData.devIdx] 
                    + ", [TAD]->" + mRunningData.rawTDATA[mRunningData.devIdx]
                    + "-----传感器温度剩余等待时间:" + (PubData.Check.senTempDelay - diffTimestamp / 60));
                mRunningData.lastLogTimestamp = nowTimestamp;
            }
            if (mRunningData.bSkipWait)
            {
                mRunningData.bSkipWait = false;
                mRunningData.senTempSteady = true;
            }
            else
            {
                if (diffTimestamp >= PubData.Check.senTempDelay * 60)
                {
                    mRunningData.senTempSteady = true;
                }
            }
            // With the temperature-box option off there is no sensor wait at all.
            if (mRunningData.senTempSteady || !PubData.Option.bStartTempbox)
            {
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[压力校准]->传感器温度稳定");
                mRunningData.curStep++;
                // Calibration restarts from configuration 0, point 0 at each temperature.
                mRunningData.pressCfgIdx = 0;       //reset index, start calibrate pressure
                mRunningData.presIdx = 0;
                mRunningData.steadyCnt = 0;
                mRunningData.lastValue = 0;
                PubData.CalibProgress.calibPress[mRunningData.tempIdx] = 
                    PubData.CALIB_PROGRESS_DOING;
                PubData.CalibProgress.calibPressStart[mRunningData.tempIdx] = 
                    Common.GetTimeStampSeconds();
                mObjProgress.UpdateProgress();
            }
        }
        /// <summary>
        /// Sends the set point to the generator and advances the step only on success.
        /// lastTimestamp marks the start that CalibPresSteadyCheck times its warnings from.
        /// presSteady is cleared so collection begins with the steadiness phase. On failure it
        /// raises TaskError and returns false.
        /// </summary>
        private bool CalibSetPressure(float setPressure)
        {
            bool bRet = true;
            if (FenvoVel.PressureGen.SetPressure(PubData.DevUart.presGen, PubData.DevType.presGen, setPressure))
            {
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) 
                    + "]->[压力校准]->[设置压力]->" + setPressure.ToString("F3"));

                mRunningData.curStep++;
                mRunningData.steadyCnt = 0;
                mRunningData.lastValue = setPressure;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.presSteady = false;
            }
            else
            {
                bRet = false;
                TaskError(mTaskName[mRunningData.curTask], "设置压力失败: " + setPressure.ToString("F3") + "KPa");
            }
            return bRet;
        }
        /// <summary>
        /// Uses the same consecutive-count rule as the temperature check, against pressDeviation
        /// and presCheckNum. On success it clears totalCnt and senPressSteady and restarts
        /// lastTimestamp, which begins the sensor settling phase in CalibCollectPressure.
        /// </summary>
        private bool CalibPresSteadyCheck(float fDiff)
        {
            bool bSteady = false;
            if (Math.Abs(fDiff) <= PubData.Check.pressDeviation)
            {
                mRunningData.steadyCnt++;
                if (mRunningData.steadyCnt >= PubData.Check.presCheckNum)
                {
                    Log_AppendLog("通道[" + (mRunningData.devIdx + 1)
                        + "]->[压力校准]->[CPC压力稳定]->" + mRunningData.cpcPres.ToString("F3") 
                        + ", " + mRunningData.rawPDATA[mRunningData.devIdx]);

                    mRunningData.totalCnt = 0;
                    mRunningData.steadyCnt = 0;
                    mRunningData.senPressSteady = false;
                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();

                    UpdateStatusBar(5, "");
                    bSteady = true;
                }
            }
            else
            {
                mRunningData.steadyCnt = 0;
                // Time is measured from the set-pressure moment and is checked only on out-of-band
                // readings. The 300-second error is tested first, because the 120-second warning
                // branch would otherwise catch it too.
                if (Math.Abs(Common.GetTimeStampSeconds() - mRunningData.lastTimestamp) >= 300)
                {
                    TaskError(mTaskName[mRunningData.curTask], "压力长时间不能稳定,请检查气路.");
                }
                else if (Math.Abs(Common.GetTimeStampSeconds() - mRunningData.lastTimestamp) >= 60 * 2)
                {
                    UpdateStatusBar(5, "Error: 压力长时间不能稳定,请检查气路.");
                    Beep(0x7ff, 1000);
                }
            }
            return bSteady;
        }
        /// <summary>
        /// Works as a tick paced by lastLogTimestamp. Each tick runs one phase: the CPC pressure
        /// steadiness check, then a senPressDelay-second sensor wait, then a collectDelay-second AD
        /// wait, then sampling. Returns true once presAdcCollectNum in-band samples have been
        /// stored.
        /// </summary>
        private bool CalibCollectPressure(float dstPressure)
        {
            bool bCollectDone = false;
            uint nowTimestamp = Common.GetTimeStampSeconds();
            int t;
            float diff;
            int i;
            int collectDelay = PubData.Check.presAdcCollectDelay;
            int targetInterval = PubData.Check.presInterval;
            if (mRunningData.presSteady)
            {
                // Once the pressure is steady, ticks use the collect interval instead of the
                // steadiness interval.
                targetInterval = PubData.Check.presAdcCollectInterval;
            }
            if (Math.Abs(nowTimestamp - mRunningData.lastLogTimestamp) >= targetInterval)
            {
                diff = mRunningData.cpcPres - dstPressure;
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[压力校准]->[CPC压力]:" 
                    + mRunningData.cpcPres.ToString("F4") + ", [目标压力]:" 
                    + dstPressure.ToString("F4") + ", [实际误差]:"
                    + diff.ToString("F4") + ", [允许误差]:" 
                    + PubData.Check.pressDeviation.ToString("F4"));
                mRunningData.lastLogTimestamp = nowTimestamp;
                // A zero target doubles the AD wait, for example 10 s to 20 s. collectDelay is
                // reloaded on every call, so the doubling does not build up.
                if (dstPressure == 0.0)
                {
                    collectDelay *= 2;
                }
                if (!mRunningData.presSteady)
                {
                    mRunningData.presSteady = CalibPresSteadyCheck(diff);
                }
                else if (!mRunningData.senPressSteady)
                {
                    // t is the remaining settling time in seconds: with a 30 s delay and 12 s
                    // elapsed, t is 18.
                    t = (int)(PubData.Check.senPressDelay - (nowTimestamp - mRunningData.lastTimestamp));
                    if (t <= 0 || mRunningData.bSkipWait)
                    {
                        mRunningData.bSkipWait = false;
                        mRunningData.senPressSteady = true;
                        mRunningData.lastTimestamp = nowTimestamp;
                        Log_AppendLog("[压力校准]->传感器压力稳定");
                    }
                    else
                    {
                        Log_AppendLog("[压力校准]->等待传感器压力稳定, [剩余时间]->" + t);
                    }
                }
                else
                {
                    // lastTimestamp was reset when the sensor settled, so the AD wait counts from
                    // that moment.
                    if (Math.Abs(nowTimestamp - mRunningData.lastTimestamp) < collectDelay)
                    {
                        Log_AppendLog("[压力校准]->等待AD值稳定, [压力AD]->" 
                            + mRunningData.rawPDATA[mRunningData.devIdx]);
                    }
                    else
                    {
                        // A sample outside the deviation is skipped without resetting totalCnt, so
                        // collection pauses until the pressure is back in band.
                        if (Math.Abs(diff) <= PubData.Check.pressDeviation)
                        {
                            mRunningData.totalCnt++;
                            // Stores samples for selected channels with the current configuration,
                            // from devIdx to the end of its 30-channel board, capped at deviceNum.
                            t = mRunningData.devIdx / 30;
                            for (i = mRunningData.devIdx; 
                                i < (t + 1) * 30 && i < PubData.deviceNum; 
                                i++)
                            {
                                if (!PubData.DeviceData.select[i]
                                    || PubData.DeviceData.pressCfgID[i] != mRunningData.pressCfgIdx)
                                {
                                    continue;
                                }
                                // Passes the stored value, the new raw reading and the sample
                                // count (1 for the first sample) to COM_CalAvg. The slot is
                                // indexed by temperature and pressure point.
                                mCalibData[i].calibSenTempAdc[mRunningData.tempIdx, mRunningData.presIdx] =
                                    Common.COM_CalAvg(mCalibData[i].calibSenTempAdc[mRunningData.tempIdx, mRunningData.presIdx],
                                    mRunningData.rawTDATA[i], mRunningData.totalCnt);
                                mCalibData[i].calibPresAdc[mRunningData.tempIdx, mRunningData.presIdx] =
                                    Common.COM_CalAvg(mCalibData[i].calibPresAdc[mRunningData.tempIdx, mRunningData.presIdx], 
                                    mRunningData.rawPDATA[i], mRunningData.totalCnt);
                            }
                            Log_AppendLog("第[" + mRunningData.totalCnt + "]次保存");
                            // The completion mark is written to the table only for the same
                            // channels that were sampled.
                            if (mRunningData.totalCnt >= PubData.Check.presAdcCollectNum)
                            {
                                string strMsg = "T" + (mRunningData.tempIdx + 1) + "P" + (mRunningData.presIdx + 1) + "已完成";
                                for (i = mRunningData.devIdx; 
                                    i < (t + 1) * 30 && i < PubData.deviceNum; 
                                    i++)
                                {
                                    if (!PubData.DeviceData.select[i]
                                        || PubData.DeviceData.pressCfgID[i] != mRunningData.pressCfgIdx)
                                    {
                                        continue;
                                    }
                                    UpdateDataTable(i, "calibPres", strMsg);
                                }
                                mRunningData.totalCnt = 0;
                                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                bCollectDone = true;
                            }
                        }
                    }
                }
            }
            return bCollectDone;
        }
        /// <summary>
        /// Reads pressure and temperature for every channel on devIdx's board in one request. It
        /// unpacks the selected channels with the current configuration, and logs and plots the
        /// values for devIdx. On a failed read it reselects the channel, re-enters communication
        /// mode and returns false.
        /// </summary>
        private bool ReadDeviceAD()
        {
            bool bRet = false;
            byte ctrlBoardIdx;
            double P, T;
            int i, start;
            string strMsg = "";
            ctrlBoardIdx = (byte)(mRunningData.devIdx / 30);
            if (CtrlBoard.ReadAllChannelsPTData(PubData.DevUart.ctrlBoard, ctrlBoardIdx))
            {
                start = ctrlBoardIdx * 30;
                for (i = start; i < (ctrlBoardIdx + 1) * 30 && i < PubData.deviceNum; i++)
                {
                    if (!PubData.DeviceData.select[i]
                        || PubData.DeviceData.pressCfgID[i] != mRunningData.pressCfgIdx)
                    {
                        continue;
                    }
                    // Each channel has a 5-byte record: 3 pressure bytes, then 2 temperature
                    // bytes. Channel 33 on board 1 starts at (33-30)*5 = 15.
                    start = (i - ctrlBoardIdx * 30) * 5;
                    // Packing the bytes into the top of an int and shifting right by 8
                    // sign-extends a 24-bit value. For example, FF FF FE becomes -2.
                    mRunningData.rawPDATA[i] = (OWI.mOwiFrame.data[start + 0] << 24)
                        | (OWI.mOwiFrame.data[start + 1] << 16)
                        | (OWI.mOwiFrame.data[start + 2] << 8);
                    mRunningData.rawPDATA[i] >>= 8;
                    // The two temperature bytes fill bits 31..16, so after the shift the value is
                    // the 16-bit reading times 256, sign-extended. For example, 01 00 gives 65536.
                    mRunningData.rawTDATA[i] = (OWI.mOwiFrame.data[start + 3] << 24)
                        | (OWI.mOwiFrame.data[start + 4] << 16)
                        | (0 << 8);
                    mRunningData.rawTDATA[i] >>= 8;
                }

                // Divides by the channel gain and by 0x800000 (2^23), then scales by 3600. Gain T
                // is used directly, while gain P first goes through GetGainVal. These values are
                // used only for the log, the status bar and the curves.
                T = (double)mRunningData.rawTDATA[mRunningData.devIdx] 
                    / PubData.DeviceData.gainT[mRunningData.devIdx] 
                    / (double)0x800000 * 3600;
                P = (double)mRunningData.rawPDATA[mRunningData.devIdx] 
                    / PubData.GetGainVal(PubData.DeviceData.gainP[mRunningData.devIdx]) 
                    / (double)0x800000 * 3600;
                strMsg = "CH: " + (mRunningData.devIdx + 1);
                strMsg += ", P: " + mRunningData.rawPDATA[mRunningData.devIdx] + "(" + P.ToString("F3") + ")";
                strMsg += ", T: " + mRunningData.rawTDATA[mRunningData.devIdx] + "(" + T.ToString("F3") + ")";
                if (PubData.DebugEn.bAmmeter)
                {
                    // In ammeter debug mode, the configured current point replaces the ammeter
                    // reading in the log.
                    mRunningData.ammeterAo = PubData.Calib.current[mRunningData.currentIdx];
                }
                Log_AppendLog("[压力校准]->" + strMsg
                    + ",[CPC]:" + mRunningData.cpcPres.ToString("F3")
                    + ",[万用表]:" + mRunningData.ammeterAo.ToString("F4"));
                UpdateStatusBar(4, strMsg);
                // Curves are drawn only when channel 0 is the current channel and is selected.
                if ((mRunningData.devIdx == 0) && PubData.DeviceData.select[0])
                {
                    mObjCurve.DrawCurvePAD(P);
                    mObjCurve.DrawCurveTAD(T);
                }
                bRet = true;
            }
            else
            {
                FenvoVel.CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
                FenvoVel.CtrlBoard.EnterOwiModeAll(PubData.DevUart.ctrlBoard, ctrlBoardIdx);
                Log_AppendLog("[压力校准]->读变送器失败");
            }
            return bRet;
        }
        /// <summary>
        /// Closes pressure calibration at the current temperature. It advances the step, resets the
        /// pressure indices, vents and pauses 200 ms, marks the progress done with an end time, and
        /// then writes the result, the progress report and the database.
        /// </summary>
        private void TaskGotoNextStep()
        {
            mRunningData.curStep++;
            mRunningData.pressCfgIdx = 0;
            mRunningData.presIdx = 0;
            PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen);
            Common.COM_Sleep(200);

            PubData.CalibProgress.calibPress[mRunningData.tempIdx] = PubData.CALIB_PROGRESS_DONE;
            PubData.CalibProgress.calibPressEnd[mRunningData.tempIdx] = Common.GetTimeStampSeconds();
            mObjProgress.UpdateProgress();

            Report_WriteCalibResult(PubData.deviceNum);
            Report_WriteProgress();
            Report_SaveDataBase();
        }
        /// <summary>
        /// Decides where calibration goes after a channel switch. When bIsLastCh is false, it moves
        /// devIdx to the next selected channel in the current configuration. When it is true, it
        /// moves to the next pressure point or configuration, or finishes.
        /// </summary>
        private void TaskCalibPressSwChannelCB(bool bIsLastCh)
        {
            int pressCfgID = PubData.DeviceData.pressCfgID[mRunningData.devIdx];
            switch (mRunningData.curStep)
            {
                case CALIB_PRESS_SET_PRESS:
                    if (bIsLastCh)
                    {
                        // Skips configurations that have no selected devices. With three
                        // configurations where 1 is empty and 2 is not, the index goes from 0 to
                        // 2. Running past the last configuration ends at CALIB_PRESS_COMPLETE with
                        // a vent.
                        while (true)
                        {
                            mRunningData.pressCfgIdx++;
                            if (mRunningData.pressCfgIdx >= PubData.PRESS_CFG_NUM)
                            {
                                mRunningData.curStep = CALIB_PRESS_COMPLETE;
                                mRunningData.currentIdx = 0;
                                mRunningData.pressCfgIdx = 0;
                                mRunningData.presIdx = 0;
                                FenvoVel.PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen);
                                break;
                            }
                            else
                            {
                                if (TaskGetValidNum(PubData.deviceNum, mRunningData.pressCfgIdx) > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The search includes the current devIdx, so a channel that already
                        // matches stays selected.
                        for (; mRunningData.devIdx < PubData.deviceNum; mRunningData.devIdx++)
                        {
                            if (PubData.DeviceData.select[mRunningData.devIdx]
                                && PubData.DeviceData.pressCfgID[mRunningData.devIdx] == mRunningData.pressCfgIdx)
                            {
                                break;
                            }
                        }
                        // When no channel matches, devIdx is parked on the last channel so it
                        // stays in range for SwitchDevChannel, and bSwNextChannel is set.
                        if (mRunningData.devIdx >= PubData.deviceNum)
                        {
                            mRunningData.devIdx = (byte)(PubData.deviceNum - 1);
                            mRunningData.bSwNextChannel = true;
                        }
                        FenvoVel.CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
                    }
                    break;
                case CALIB_PRESS_COLLECT_PRESS:
                    if (bIsLastCh)
                    {
                        // With presNum 5 and presIdx 3, the index moves to point 4 and the step
                        // returns to SET_PRESS. At presIdx 4, the code tries the next
                        // configuration.
                        if ((mRunningData.presIdx + 1) < PubData.Calib.presNum[mRunningData.pressCfgIdx])
                        {
                            ++mRunningData.presIdx;
                            mRunningData.curStep = CALIB_PRESS_SET_PRESS;
                        }
                        else if ((mRunningData.pressCfgIdx + 1) < PubData.PRESS_CFG_NUM)
                        {
                            // If no later configuration has selected devices, the index reaches
                            // PRESS_CFG_NUM and the temperature is closed through
                            // TaskGotoNextStep.
                            while (true)
                            {
                                mRunningData.pressCfgIdx++;
                                if (mRunningData.pressCfgIdx >= PubData.PRESS_CFG_NUM)
                                {
                                    TaskGotoNextStep();
                                    break;
                                }
                                else
                                {
                                    if (TaskGetValidNum(PubData.deviceNum, mRunningData.pressCfgIdx) > 0)
                                    {
                                        mRunningData.presIdx = 0;
                                        mRunningData.curStep = CALIB_PRESS_SET_PRESS;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The last point of the last configuration is done, so the temperature
                            // is finished.
                            TaskGotoNextStep();
                        }
                    }
                    else
                    {
                        for (; mRunningData.devIdx < PubData.deviceNum; mRunningData.devIdx++)
                        {
                            if (PubData.DeviceData.select[mRunningData.devIdx]
                                && PubData.DeviceData.pressCfgID[mRunningData.devIdx] == mRunningData.pressCfgIdx)
                            {
                                // The matching channel goes back to measure mode with fresh log
                                // and wait timestamps, so the next tick timing starts from this
                                // switch.
                                mRunningData.curStep = CALIB_ENTER_MEASURE_MODE;
                                mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
                                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                break;
                            }
                        }
                        if (mRunningData.devIdx >= PubData.deviceNum)
                        {
                            mRunningData.devIdx = (byte)(PubData.deviceNum - 1);
                            mRunningData.bSwNextChannel = true;
                        }
                        FenvoVel.CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
                    }
                    break;
                default:
                    break;
            }
        }
	}
}
