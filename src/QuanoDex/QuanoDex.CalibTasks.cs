/*
 * Pressure and current calibration run here as step machines, along with helpers for a
 * pressure-sensor trim pass. Each task method does one small piece of work per call and moves on
 * by changing mRunningData.curStep, so it must be called again and again. All progress lives in
 * the shared mRunningData: the device index, temperature, pressure and current point indices,
 * timestamps, counters and the user-confirmation flags. A method sets bSwNextChannel to hand
 * control to the channel-switching logic. Channels are grouped 30 per control-board address, so
 * devIdx / 30 gives the board address that register writes and ammeter switching use.
 */
using System;
using FenvoVel;



namespace QuanoDex
{
    public partial class QuanoDex
    {

        #region 压力校准任务

        /// <summary>
        /// Runs one tick of the pressure calibration. Unselected channels are skipped at once, and
        /// no step runs unless the device AD read succeeds. For each temperature, every channel in
        /// a board group goes through the set-pressure and collect stages. CALIB_PRESS_COMPLETE
        /// then moves on to the next temperature until PubData.Calib.tempNum temperatures are done.
        /// </summary>
        private void TaskCalibPress()
        {
            // A channel that is not selected is passed over by asking for the next channel, and
            // the current step is left as it is.
            if (true != PubData.DeviceData.select[mRunningData.devIdx])
            {
                mRunningData.bSwNextChannel = true;
                return;
            }
            // If the AD read fails, the method returns with the state unchanged, so the same step
            // is tried again on the next call.
            if (false == ReadDeviceAD())
            {
                return;
            }
            // This is the board address of the channel's group of 30; for example, devIdx 35 gives
            // addr 1.
            byte addr = (byte)((byte)(mRunningData.devIdx / 30));
            byte pressCfgID = PubData.DeviceData.pressCfgID[mRunningData.devIdx];
            switch (mRunningData.curStep)
            {
                case CALIB_PRESS_SET_TEMPBOX:
                    {
                        // When resuming, tempIdx jumps forward to the temperature index saved in
                        // CalibProgress, so temperatures that are already calibrated are not
                        // repeated.
                        if (mRunningData.tempIdx < PubData.CalibProgress.calibTempIdx)
                        {
                            mRunningData.tempIdx = PubData.CalibProgress.calibTempIdx;
                            PubData.Calib.completeTempNum = PubData.CalibProgress.calibTempIdx;
                            // If every temperature was already finished, tempIdx is lowered by one
                            // because CALIB_PRESS_COMPLETE raises it again. That lets COMPLETE see
                            // tempIdx >= tempNum and run the final reporting.
                            if (mRunningData.tempIdx >= PubData.Calib.tempNum) {
                                //结果记录    
                                mRunningData.tempIdx--;
                                mRunningData.curStep = CALIB_PRESS_COMPLETE;
                                break;
                            }
                        }
                        //进入校准模式
                        if (false == CalibPressEnterCalibMode(mRunningData.devIdx)) {
                            break;
                        }
                        // With the temperature box turned off, the wait step is skipped. The
                        // timestamps are reset so that the later delay measurements start from
                        // now.
                        if (false == PubData.Option.bStartTempbox)
                        {
                            Log_AppendLog("[压力校准]->不启用温箱", true);
                            mRunningData.curStep++;
                            mRunningData.steadyCnt = 0;
                            mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                            mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                            mRunningData.currentSetTimestamp = mRunningData.lastTimestamp;
                            mRunningData.tempBoxSteady = false;
                        }
                        else if (true == mRunningData.bTempManualCtrl)
                        {
                            // Manual temperature control takes two calls. The first call shows the
                            // prompt and sets bWaitUserConfirm. Later calls do nothing until
                            // bUserConfirmed becomes true. The prompt is shown only once because
                            // bWaitUserConfirm stays set while the step waits.
                            if (false == mRunningData.bWaitUserConfirm)
                            {
                                mRunningData.bWaitUserConfirm = true;
                                mRunningData.bUserConfirmed = false;
                                Log_AppendLog("等待用户设定温度......", true);
                                mRunningData.tempBoxTemp = PubData.Calib.temp[mRunningData.tempIdx];
                                MessageBoxUser(1, "请将温度设置为："+mRunningData.tempBoxTemp.ToString("F1")+" ℃，然后点击‘确定’");
                            }
                            else
                            {
                                if (true == mRunningData.bUserConfirmed)
                                {
                                    mRunningData.bWaitUserConfirm = false;
                                    mRunningData.curStep++;
                                    mRunningData.steadyCnt = 0;
                                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                    mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                                    mRunningData.tempBoxSteady = false;
                                    Log_AppendLog("用户已设定温度：" + mRunningData.tempBoxTemp.ToString("F1") + " ℃", true);
                                }
                            }
                            
                        }
                        else
                        {
                            // In automatic mode only the box setpoint is sent here. This case does
                            // not change curStep.
                            CalibSetTempBox(PubData.Calib.temp[mRunningData.tempIdx]);
                        }
                        break;
                    }
                case CALIB_PRESS_WAIT_TEMPBOX:
                    {
                        // The wait step runs only while the box is enabled and not yet steady.
                        // tempBoxSteady may already be true, or the box may be off, and in those
                        // cases the step advances straight away.
                        if (false == mRunningData.tempBoxSteady && true == PubData.Option.bStartTempbox)
                        {
                            CalibWaitTempBox(PubData.Calib.temp[mRunningData.tempIdx]);
                        }
                        else
                        {
                            mRunningData.curStep++;
                        }
                        break;
                    }
                case CALIB_PRESS_WAIT_SENSOR_TEMP:
                    {
                        // Once this temperature's pressure progress is CALIB_PROGRESS_DONE, this
                        // step and the steps after it fall through, so a resumed run moves quickly
                        // to COMPLETE.
                        if (PubData.CalibProgress.calibPress[mRunningData.tempIdx] != PubData.CALIB_PROGRESS_DONE) {
                            CalibWaitSensorTemp();
                        }
                        else {
                            mRunningData.curStep++;
                        }
                        break;
                    }
                case CALIB_PRESS_SET_PRESS:
                    {
                        if(PubData.CalibProgress.calibPress[mRunningData.tempIdx] != PubData.CALIB_PROGRESS_DONE){
                            // A channel whose pressure configuration differs from the one being
                            // run now, or whose configuration has no pressure points, is passed
                            // over. Only the zero-point case is marked in the table.
                            if (pressCfgID != mRunningData.pressCfgIdx || PubData.Calib.presNum[pressCfgID] == 0) {
                                if (PubData.Calib.presNum[pressCfgID] == 0) {
                                    UpdateDataTable(mRunningData.devIdx, "calibPres", "未选择", false);
                                }
                                mRunningData.bSwNextChannel = true;
                                break;
                            }
                            // Every device that shares the current pressure configuration is
                            // marked with 1-based labels. For example, tempIdx 0 and presIdx 2
                            // show "T1P3".
                            for (int i = 0; i < PubData.deviceNum; i++) {
                                if (PubData.DeviceData.pressCfgID[i] != mRunningData.pressCfgIdx) {
                                    continue;
                                }
                                UpdateDataTable(i, "calibPres", "T"+(mRunningData.tempIdx+1) +"P"+(mRunningData.presIdx+1)+"正在执行...", false);
                            }
                            UpdateDataTable(mRunningData.devIdx, null, null, false);
                            // Manual pressure control works like manual temperature control, using
                            // the same two flags. After confirmation the entered pressure counts
                            // as already steady (presSteady true), but the sensor must still
                            // settle (senPressSteady false).
                            if (true == mRunningData.bPresManualCtrl)
                            {
                                if (false == mRunningData.bWaitUserConfirm)
                                {
                                    mRunningData.bWaitUserConfirm = true;
                                    mRunningData.bUserConfirmed = false;
                                    Log_AppendLog("等待用户设定压力......", true);
                                    mRunningData.cpcPres = PubData.Calib.pressure[pressCfgID, mRunningData.presIdx];
                                    MessageBoxUser(0, "请将压力设置为：" + mRunningData.cpcPres.ToString("F3") + " kPa，等待稳定后点击‘确定’");
                                }
                                else
                                {
                                    if (true == mRunningData.bUserConfirmed)
                                    {
                                        mRunningData.bWaitUserConfirm = false;
                                        mRunningData.curStep++;
                                        mRunningData.steadyCnt = 0;
                                        mRunningData.lastValue = mRunningData.cpcPres;
                                        mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                        mRunningData.presSteady = true;
                                        mRunningData.senPressSteady = false;
                                        Log_AppendLog("用户已确认压力稳定->"+mRunningData.cpcPres.ToString("F3"), true);
                                    }
                                }
                                
                            }
                            else
                            {
                                // In automatic mode the pressure setpoint for this configuration
                                // and point is sent, and this case does not change the step.
                                CalibSetPressure(PubData.Calib.pressure[pressCfgID, mRunningData.presIdx]);
                            }
                        }
                        else {
                            mRunningData.curStep++;
                        }
                        break;
                    }
                case CALIB_ENTER_MEASURE_MODE:
                    {
                        // Calibration mode is entered again here for the channel. If that fails,
                        // the step stays the same and is tried again on the next call.
                        if (PubData.CalibProgress.calibPress[mRunningData.tempIdx] == PubData.CALIB_PROGRESS_DONE) {
                            mRunningData.curStep++;
                        } else if (CalibPressEnterCalibMode(mRunningData.devIdx)) {
                            mRunningData.curStep++;
                            mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                        }
                        break;
                    }
                case CALIB_PRESS_COLLECT_PRESS:
                    {
                        if (PubData.CalibProgress.calibPress[mRunningData.tempIdx] != PubData.CALIB_PROGRESS_DONE)
                        {
                            // This runs when collection finishes for a channel, or when the
                            // channel does not belong to the current configuration. devIdx is then
                            // moved to the last index of its group of 30, so the next channel
                            // switch leaves the group. For example, devIdx 35 with 40 devices
                            // becomes min(59, 39) = 39.
                            if (pressCfgID != mRunningData.pressCfgIdx || PubData.Calib.presNum[pressCfgID] == 0
                                || true == CalibCollectPressure(PubData.Calib.pressure[pressCfgID, mRunningData.presIdx]))
                            {
                                mRunningData.devIdx = (byte)((addr + 1) * 30 - 1);
                                if(mRunningData.devIdx >= PubData.deviceNum)
                                {
                                    mRunningData.devIdx = (byte)(PubData.deviceNum - 1);
                                }
                                mRunningData.bSwNextChannel = true;
                            }
                        }
                        else {
                            mRunningData.curStep++;
                        }
                        break;
                    }
                case CALIB_PRESS_COMPLETE:
                    {
                        // Pressure points start again at the first one for the next temperature,
                        // and the state machine goes back to setting the temperature box.
                        mRunningData.presIdx = 0;
                        mRunningData.curStep = CALIB_PRESS_SET_TEMPBOX;
                        mRunningData.tempIdx++;
                        PubData.Calib.completeTempNum++;
                        // The log uses tempIdx after it has been raised, so finishing index 0 is
                        // reported as T1.
                        Log_AppendLog("[压力校准]->[T"+ mRunningData.tempIdx +"]-------------------完成--------------------", true);
                        // After the last temperature, the task counter moves on, all indices are
                        // reset, and channel 0 is selected. The results are then written to the
                        // report and the database, and all 8 ammeter positions are switched with
                        // command 0x11.
                        if (mRunningData.tempIdx >= PubData.Calib.tempNum)
                        {
                            PubData.Calib.completeTempNum = PubData.Calib.tempNum;
                            mRunningData.curTask++;
                            mRunningData.devIdx = 0;
                            mRunningData.tempIdx = 0;
                            mRunningData.presIdx = 0;
                            mRunningData.pressCfgIdx = 0;
                            TaskSetChannel(0);
                            Common.COM_Sleep(200);
                            Report_WriteCalibResult(PubData.deviceNum);
                            Report_SaveDataBase();
                            for (byte i = 0; i < 8; i++)
                            {
                                CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 0x11);
                            }
                            Log_AppendLog("[压力校准]--------------------完成--------------------", true);
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        #endregion
        #region 温箱温度稳定任务

        /// <summary>
        /// Waits for the temperature box to settle, with each call making one check. It returns
        /// true only on the call where the box is judged steady. On that call it also advances
        /// curStep and resets the counters and timestamps that the next stage uses.
        /// </summary>
        private bool CalibCurrentWaitTempBox(float dstTemp)
        {
            bool bResult = false;
            uint timeStmp = Common.GetTimeStampSeconds();
            // This is the number of seconds since the temperature setpoint was applied. It is used
            // both for the one-hour alarm and for the fixed delay used when there is no box.
            long remainTime = Math.Abs((long)(timeStmp - mRunningData.tempSetTimestamp));
            // A progress log line is written at most once every 10 seconds, using
            // lastLogTimestamp.
            if (Math.Abs((long)(timeStmp - mRunningData.lastLogTimestamp)) >= 10)
            {
                if (PubData.DevType.tempBox != PubData.TempBoxType.NONE)
                {
                    Log_AppendLog("[电流校准]->[等待温箱稳定]->[温箱温度]->" + mRunningData.tempBoxTemp.ToString("F1"), true);
                }
                else
                {
                    // With no box, the remaining wait is shown in minutes: tempBoxDelay minus the
                    // elapsed whole minutes. For example, a 30-minute delay after 725 s shows 30 -
                    // 12 = 18.
                    Log_AppendLog("[电流校准]->[等待温箱稳定]->[温箱温度]->" + mRunningData.tempBoxTemp.ToString("F1") + "-----剩余等待时间:" + (PubData.Check.tempBoxDelay - remainTime / 60), true);
                }
                mRunningData.lastLogTimestamp = timeStmp;
            }
            // bSkipWait counts as stable at once and is cleared, so it affects only one wait.
            if (true == mRunningData.bSkipWait)
            {
                mRunningData.bSkipWait = false;
                mRunningData.tempBoxSteady = true;
            }else if (PubData.DevType.tempBox != PubData.TempBoxType.NONE){
                // With a real box, steadiness is checked only once every tempBoxInterval seconds.
                // If the box is still not steady after 3600 s (one hour) since the setpoint, an
                // error goes to the status bar and a beep sounds, and this repeats at each check.
                if (Math.Abs((long)(timeStmp - mRunningData.lastTimestamp)) >= PubData.Check.tempBoxInterval)
                {
                    mRunningData.tempBoxSteady = CalibTempBoxSteadyCheck(dstTemp, mRunningData.tempBoxTemp);
                    mRunningData.lastTimestamp = timeStmp;
                    if (false == mRunningData.tempBoxSteady && remainTime >= 3600)
                    {
                        string strMsg = "温箱" + (remainTime / 60) + "分钟未稳定, 请检查温箱状态";
                        Log_AppendLog("[电流校准]->" + strMsg, true);
                        UpdateStatusBar(5, "Error: "+ strMsg);
                        Beep((2047), 1000);
                    }
                }
            }
            else
            {
                // With no box, steadiness is time-based only: tempBoxDelay is in minutes. For
                // example, 30 needs 1800 s.
                if (remainTime >= (PubData.Check.tempBoxDelay * 60))
                {
                    Log_AppendLog("[电流校准]->[温箱温度]->到达指定时间" + mRunningData.tempBoxTemp.ToString("F1"), true);
                    mRunningData.tempBoxSteady = true;
                }
            }
            // On becoming steady, the status-bar slot 5 error is cleared. All timers restart so
            // that the next stage measures its delays from this moment.
            if (mRunningData.tempBoxSteady == true)
            {
                UpdateStatusBar(5, "");
                mRunningData.curStep++;
                mRunningData.steadyCnt = 0;
                mRunningData.lastValue = 0;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.currentSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.senTempSteady = false;
                bResult = true;
            }
            return bResult;
        }

        #endregion
        #region 电流校准任务
        /// <summary>
        /// Configures the control box for current output and writes the target current to every
        /// device on the channel's board. It then selects the channel. It returns false only when
        /// entering communication mode or one of the register writes fails.
        /// </summary>
        private bool CalibSetCurrent(float setCurrent)
        {
            // Current is scaled so that 24 maps to the full 16-bit range (65535 / 24 = 2730.625).
            // For example, 20 gives 54612.5 before conversion to an integer.
            UInt16 code = (UInt16)Common.COM_ftoi(setCurrent * 2730.625f);
            // The register sequence runs only when TaskConfigCtrlBox succeeds. Otherwise only the
            // channel is switched, and the method still returns true.
            if (true == TaskConfigCtrlBox(mRunningData.devIdx, 255))
            {
                for (byte i = 0; i < 8; i++)
                {
                    CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 0x11);
                }
                byte devAddr = (byte)(mRunningData.devIdx / 30);
                if (false == CtrlBoard.EnterOwiModeAll(PubData.DevUart.ctrlBoard, devAddr))
                {
                    Log_AppendLog("[电流校准]->进入通讯模式失败", true);
                    return false;
                }
                // The writes must stay in this order: register 48 set to 0, then 165, then the
                // high byte (18) and low byte (19) of the code, then 48 set to 3, and finally 97.
                // The first failing write stops the sequence.
                if (false == WriteAllDevOneRegister(devAddr, 48, 0, true))
                {
                    return false;
                }
                if (false == WriteAllDevOneRegister(devAddr, 165, (byte)PubData.CalcA5RegisterValue(1), true))
                {
                    return false;
                }
                if (false == WriteAllDevOneRegister(devAddr, 18, (byte)(code >> 8), true))
                {
                    return false;
                }
                if (false == WriteAllDevOneRegister(devAddr, 19, (byte)(code & 0xFF), true))
                {
                    return false;
                }
                if (false == WriteAllDevOneRegister(devAddr, 48, 3, true))
                {
                    return false;
                }
                if (false == WriteAllDevOneRegister(devAddr, 97, 93, false))
                {
                    return false;
                }
                // Commands 0x13 and then 0x12 are sent to this board's ammeter after the writes,
                // and this order is kept.
                CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, devAddr, 0x13);
                CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, devAddr, 0x12);
            }
            // The result of the channel switch is not checked, so success is reported even if this
            // call fails.
            CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
            return true;
        }

        /// <summary>
        /// Collects averaged ammeter readings for the current point at currentIdx. Readings are
        /// only logged until currentDelay seconds have passed since currentSetTimestamp. After
        /// that, one sample is taken every currentInterval seconds. It returns true once
        /// currentCheckNum samples have been averaged and stored.
        /// </summary>
        private bool CalibCollectCurrent()
        {
            bool bResult = false;
            float setCurrent = PubData.Calib.current[mRunningData.currentIdx];
            uint curTimeStamp = Common.GetTimeStampSeconds();
            // During the settling delay, every call logs the reading and records it in lastValue,
            // with no rate limit.
            if (Math.Abs((long)(curTimeStamp - mRunningData.currentSetTimestamp)) < PubData.Check.currentDelay)
            {
                Log_AppendLog("[电流校准]->等待电流稳定->"+mRunningData.ammeterAo.ToString("F4"), true);
                mRunningData.lastValue = mRunningData.ammeterAo;
                
            }
            else if (Math.Abs((long)(curTimeStamp - mRunningData.lastLogTimestamp)) >= PubData.Check.currentInterval)
            {
                mRunningData.totalCnt++;
                // This is a running average that uses the new sample count. For example, with
                // currentCheckNum 5 and currentInterval 2, the value is stored about 10 s after
                // the delay ends.
                mRunningData.currentAvg = Common.COM_CalAvg(mRunningData.currentAvg, mRunningData.ammeterAo, mRunningData.totalCnt);
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->第[" + mRunningData.totalCnt + "]次保存电流值" + mRunningData.ammeterAo.ToString("F4"), true);
                if (mRunningData.totalCnt >= PubData.Check.currentCheckNum)
                {
                    // The average is stored per channel and per current point. totalCnt is reset
                    // for the next channel, but currentAvg is left for COM_CalAvg to handle when
                    // the count starts again at 1.
                    mCalibData[mRunningData.devIdx].calibCurrent[mRunningData.currentIdx] = mRunningData.currentAvg;
                    string displayStr = "A" + (mRunningData.currentIdx + 1) + "已完成";
                    UpdateDataTable(mRunningData.devIdx, "calibCurrent", displayStr, false);
                    Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[电流校准]->" + displayStr+ ", [平均电流]->" + mRunningData.currentAvg.ToString("F4"), true);
                    mRunningData.totalCnt = 0;
                    bResult = true;
                }
                mRunningData.lastLogTimestamp = curTimeStamp;
            }
            return bResult;
        }

        /// <summary>
        /// Called when the channel changes during current calibration. The channel loop is inside
        /// the current-point loop: every channel is done for one point before currentIdx moves on.
        /// For example, with currentNum 3, the last channel at point 3 advances curStep and sets
        /// currentIdx back to 0.
        /// </summary>
        private void TaskCalibCurrentSwChannelCB(bool bIsLastCh)
        {
            switch (mRunningData.curStep)
            {
                case CALIB_CURRENT_COLLECT_CURRENT:
                    {
                        if (bIsLastCh == false)
                        {
                            mRunningData.curStep = CALIB_CURRENT_SET_CURRENT;
                        }
                        else
                        {//进行下一个电流点的测试
                            if (mRunningData.currentIdx + 1 < PubData.Calib.currentNum)
                            {
                                mRunningData.currentIdx++;
                                mRunningData.curStep = CALIB_CURRENT_SET_CURRENT;
                            }
                            else
                            {
                                mRunningData.curStep++;
                                mRunningData.currentIdx = 0;
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs one tick of the current calibration. It starts the progress record, sets each
        /// current point per channel, collects it automatically or from user input, and finally
        /// writes reports and progress.
        /// </summary>
        private void TaskCalibCurrent()
        {
            if (true != PubData.DeviceData.select[mRunningData.devIdx])
            {
                mRunningData.bSwNextChannel = true;
                return;
            }

            switch (mRunningData.curStep)
            {
                // Current calibration does not wait for the temperature box. This step only logs a
                // message and moves on.
                case CALIB_CURRENT_WAIT_TEMPBOX:
                    {
                        mRunningData.curStep++;
                        Log_AppendLog("[电流校准]->无需等待温箱温度", true);
                        break;
                    }
                case CALIB_CURRENT_START:
                    {
                        // The indices are reset here because the earlier pressure task can leave
                        // them at other values. The start time and DOING state are stored in
                        // CalibProgress so that progress can be reported.
                        mRunningData.tempIdx = 0;
                        mRunningData.devIdx = 0;
                        mRunningData.curStep++;
                        mRunningData.currentIdx = 0;
                        PubData.CalibProgress.calibCurrent = PubData.CALIB_PROGRESS_DOING;
                        PubData.CalibProgress.calibCurrentStart = Common.GetTimeStampSeconds();
                        mObjProgress.UpdateProgress();
                        Log_AppendLog("[电流校准]--------------------开始--------------------", true);
                        break;
                    }
                case CALIB_CURRENT_SET_CURRENT:
                    {
                        // If setting the current fails, the step is kept and tried again on the
                        // next call.
                        if (true == CalibSetCurrent(PubData.Calib.current[mRunningData.currentIdx]))
                        {
                            UpdateDataTable(mRunningData.devIdx, "calibCurrent", "A" + (mRunningData.currentIdx + 1) + "正在执行...", false);
                            mRunningData.curStep++;
                            mRunningData.steadyCnt = 0;
                            mRunningData.lastValue = 0;
                            mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                            mRunningData.currentSetTimestamp = mRunningData.lastTimestamp;
                            mRunningData.totalCnt = 0;
                        }
                        // lastLogTimestamp is refreshed on every call. The first sample in
                        // CalibCollectCurrent therefore comes at least one currentInterval after
                        // this step.
                        mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
                        break;
                    }
                case CALIB_CURRENT_COLLECT_CURRENT:
                    {
                        // With manual ammeter mode, the user is prompted once. After confirmation,
                        // mRunningData.ammeterAo is stored directly as this point's current, and
                        // no averaging is done.
                        if (true == mRunningData.bAmmeterManualCtrl)
                        {
                            if (false == mRunningData.bWaitUserConfirm)
                            {
                                mRunningData.bWaitUserConfirm = true;
                                mRunningData.bUserConfirmed = false;
                                Log_AppendLog("等待用户输入电流......", true);
                                MessageBoxUser(2, "请输入实际电流值，然后点击‘确定’");
                            }
                            else {
                                if (true == mRunningData.bUserConfirmed)
                                {
                                    mRunningData.bWaitUserConfirm = false;
                                    Log_AppendLog("用户输入电流->" + mRunningData.ammeterAo.ToString("F3"), true);
                                    mCalibData[mRunningData.devIdx].calibCurrent[mRunningData.currentIdx] = mRunningData.ammeterAo;
                                    string displayStr = "A" + (mRunningData.currentIdx + 1) + "已完成";
                                    UpdateDataTable(mRunningData.devIdx, "calibCurrent", displayStr, false);
                                    Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[电流校准]->" + displayStr + ", [电流]->" + mRunningData.ammeterAo.ToString("F4"), true);
                                    mRunningData.totalCnt = 0;
                                    mRunningData.bSwNextChannel = true;
                                }
                            }
                            
                        }
                        else
                        {
                            if (true == CalibCollectCurrent())
                            {
                                mRunningData.bSwNextChannel = true;
                            }
                        }
                        break;
                    }
                case CALIB_CURRENT_COMPLETE:
                    {
                        // This ends the task by moving to the next task with all indices and the
                        // step reset. All 8 ammeter positions are switched with 0x11, the current
                        // progress is marked done with an end time, and the progress, results and
                        // database are written.
                        mRunningData.curTask++;
                        mRunningData.devIdx = 0;
                        mRunningData.tempIdx = 0;
                        mRunningData.currentIdx = 0;
                        mRunningData.presIdx = 0;
                        mRunningData.curStep = 0;
                        for (byte i = 0; i < 8; i++)
                        {
                            CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 0x11);
                        }
                        PubData.CalibProgress.calibCurrent = PubData.CALIB_PROGRESS_DONE;
                        PubData.CalibProgress.calibCurrentEnd = Common.GetTimeStampSeconds();
                        mObjProgress.UpdateProgress();
                        Report_WriteProgress();
                        Report_WriteCalibResult(PubData.deviceNum);
                        Report_SaveDataBase();
                        Log_AppendLog("[电流校准]--------------------完成--------------------", true);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        #endregion





        #region 压力传感器微调

        /// <summary>
        /// Sends the target pressure to the pressure generator. On success it clears presSteady and
        /// totalCnt, restarts lastTimestamp and advances curStep. On failure it logs the error and
        /// leaves the step unchanged, so the caller can try again.
        /// </summary>
        private bool SensorTrimSetPressure(float setPressure)
        {
            bool result = true;
            if (true == PressureGen.SetPressure(PubData.DevUart.presGen, PubData.DevType.presGen, setPressure))
            {
                mRunningData.presSteady = false;
                mRunningData.totalCnt = 0;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.curStep++;
            }
            else
            {
                Log_AppendLog("设置压力[" + setPressure.ToString(PubData.Check.cpcAccuracy) + "]失败", true);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Prepares a channel for trim measurement, then selects the channel. The board is
        /// reconfigured only for the first pressure point (presIdx 0), so later points on the same
        /// channel only switch the channel.
        /// </summary>
        private bool SensorTrimEnterMeasure(byte devIdx)
        {
            byte addr = (byte)((byte)(devIdx / 30));
            if (0 == mRunningData.presIdx)
            {
                // After the control box is configured for the current pressure configuration, all
                // ammeters are switched with 0x11. Register 97 is then written on every device of
                // the board, followed by 0x13 and then 0x12 on that board.
                if (true == TaskConfigCtrlBox(devIdx, mRunningData.pressCfgIdx))
                {
                    for (byte i = 0; i < 8; i++)
                    {
                        CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 0x11);
                    }
                    addr = (byte)((byte)(devIdx / 30));
                    if (false == WriteAllDevOneRegister(addr, 97, 93, false))
                    {
                        return false;
                    }
                    CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, (byte)(devIdx / 30), 0x13);
                    CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, (byte)(devIdx / 30), 0x12);
                }
            }
            // A failed channel switch is reported through TaskError and returns false.
            if (false == CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, devIdx))
            {
                TaskError("[检测]", "切换通道失败");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Waits for pressure to settle and then averages the output current, with at most one
        /// stage running per interval. The stages go in order: the generator reaches the target,
        /// the sensor settles for senPressDelay, the current settles for currentDelay, and then
        /// presAdcCollectNum readings are taken within tolerance. It returns true once the LRV or
        /// URV current has been stored.
        /// </summary>
        private bool SensorTrimWaitPress(float dstPressure)
        {
            bool bResult = false;
            uint curTimeStamp = Common.GetTimeStampSeconds();
            int remainTime;
            // The pressure checked against the target is mRunningData.cpcPres, not the setpoint
            // passed to the generator.
            float setPressure = mRunningData.cpcPres;
            int interval;
            // Before the pressure is steady, checks follow presInterval; after that they follow
            // presAdcCollectInterval.
            if (false == mRunningData.presSteady)
            {
                interval = PubData.Check.presInterval;
            }
            else
            {
                interval = PubData.Check.presAdcCollectInterval;
            }
            if (Math.Abs((long)(curTimeStamp - mRunningData.lastLogTimestamp)) >= interval)
            {
                Log_AppendLog("[等待压力稳定]，目标压力:" + dstPressure.ToString(PubData.Check.cpcAccuracy) + ",当前压力:" + setPressure.ToString(PubData.Check.cpcAccuracy) + ",允许误差:" + PubData.Check.pressDeviation + ",当前电流:" + mRunningData.ammeterAo.ToString("F3"), true);
                if (false == mRunningData.presSteady)
                {
                    mRunningData.presSteady = TestPressSteadyCheck(dstPressure);
                }
                else if (false == mRunningData.senPressSteady)
                {
                    // The sensor delay counts from lastTimestamp. That timestamp was set when the
                    // pressure was sent, not when presSteady became true. When the delay ends or
                    // bSkipWait is set, lastTimestamp is moved forward so the current delay is
                    // measured from here.
                    remainTime = (int)(PubData.Check.senPressDelay - (long)(curTimeStamp - mRunningData.lastTimestamp));
                    if (remainTime <= 0 || true == mRunningData.bSkipWait)
                    {
                        mRunningData.bSkipWait = false;
                        mRunningData.senPressSteady = true;
                        mRunningData.lastTimestamp = curTimeStamp;
                        Log_AppendLog("传感器压力稳定", true);
                    }
                    else
                    {
                        Log_AppendLog("等待传感器压力稳定, [剩余时间]->" + remainTime, true);
                    }
                }
                else if (Math.Abs((long)(curTimeStamp - mRunningData.lastTimestamp)) < PubData.Check.currentDelay)
                {
                    Log_AppendLog("等待电流稳定, [电流]->" + mRunningData.ammeterAo.ToString("F4"), true);
                }
                else if (Math.Abs(setPressure - dstPressure) <= PubData.Check.pressDeviation)
                {
                    mRunningData.totalCnt++;
                    mRunningData.currentAvg = Common.COM_CalAvg(mRunningData.currentAvg, mRunningData.ammeterAo, mRunningData.totalCnt);
                    
                    Log_AppendLog("稳定次数:"+mRunningData.totalCnt, true);
                    if (mRunningData.totalCnt >= PubData.Check.presAdcCollectNum)
                    {
                        // totalCnt is capped at presAdcCollectNum, so later calls that reach this
                        // point still see the limit.
                        mRunningData.totalCnt = PubData.Check.presAdcCollectNum;
                        Log_AppendLog("压力稳定, 电流=" + mRunningData.currentAvg.ToString("F4"), true);
                        float lrv = PubData.Param.pressLRV[PubData.DeviceData.pressCfgID[mRunningData.devIdx]];
                        float urv = PubData.Param.pressURV[PubData.DeviceData.pressCfgID[mRunningData.devIdx]];
                        // The first pressure point gives the current for the lower range value,
                        // and any later point gives the current for the upper range value.
                        if (0 == mRunningData.presIdx)
                        {
                            if (dstPressure == lrv)
                            {
                                mCalibData[mRunningData.devIdx].LRVCurrent = mRunningData.currentAvg;
                            }
                            else
                            {
                                // When the target is not exactly LRV, the measured average is
                                // scaled to a 4 mA equivalent using the ideal 4–20 mA current at
                                // that pressure. For example, with LRV 0, URV 100 and target 10,
                                // the ideal is 5.6. A measured 5.65 then gives 4 * 5.65 / 5.6 ≈
                                // 4.036.
                                double realCurrent = ((dstPressure - lrv) / (urv - lrv) * 16.0 + 4.0);
                                mCalibData[mRunningData.devIdx].LRVCurrent = 4.0 * mRunningData.currentAvg / realCurrent;
                            }
                        }
                        else
                        {
                            if (dstPressure == urv)
                            {
                                mCalibData[mRunningData.devIdx].URVCurrent = mRunningData.currentAvg;
                            }
                            else
                            {
                                // The upper point is scaled the same way to a 20 mA equivalent.
                                // For example, with target 90 the ideal is 18.4, so a measured
                                // 18.3 gives 20 * 18.3 / 18.4 ≈ 19.891.
                                double realCurrent = ((dstPressure - lrv) / (urv - lrv) * 16.0 + 4.0);
                                mCalibData[mRunningData.devIdx].URVCurrent = 20.0 * mRunningData.currentAvg / realCurrent;
                            }
                        }
                        bResult = true;
                    }
                }
                else
                {
                    mRunningData.totalCnt = 0;
                    Log_AppendLog("稳定次数:" + mRunningData.totalCnt, true);
                }
                // The interval timer restarts after each check, whether or not the check passed.
                mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
            }
            return bResult;
        }

        #endregion
    }
}
