/*
 * Runs the device test as a state machine. TaskDeviceTest is called once per pass for the channel
 * at mRunningData.devIdx and branches on mRunningData.curStep through the box temperature, current
 * and pressure steps. TaskTestSwChannelCB receives a flag saying whether the last channel has been
 * reached and sets the step and channel that follow a switch. All state sits in mRunningData and
 * PubData, so a step that returns without changing curStep simply runs again on the next pass.
 * Pressure is tested one configuration at a time, and only selected channels whose pressCfgID
 * equals the active pressCfgIdx are measured. Finished current sweeps and finished temperatures
 * are recorded in PubData.CalibProgress and written to the report, progress and database, and
 * later passes check those records to skip work already done.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using FenvoVel;

namespace QuanoDex
{
    public partial class QuanoDex : XtraForm, IMessageFilter
    {
        /******************************************************************
        *
        *    测压任务函数
        *
        *******************************************************************/

        //进入压力测试模式
        bool TestPressEnterMeasureMode(byte devIdx)
        {
            // Prepares one channel for pressure measurement and returns true once the relay is on
            // that channel. False means communication mode or a register write failed;
            // STEP_ENTER_MEASURE_MODE then leaves curStep unchanged and calls again on the next
            // pass. Each control board serves 30 channels, so devIdx 65 maps to board 2.
            bool ret = false;
            byte boardIdx = (byte)(devIdx / 30);

            // The register setup and ammeter switching run only for the first pressure point
            // (presIdx 0) and only for the channel that configures its board (TaskConfigCtrlBox:
            // no earlier selected channel there did). Every other call just switches the channel.
            if (mRunningData.presIdx == 0 && TaskConfigCtrlBox(devIdx, mRunningData.pressCfgIdx))
            {
                byte i;

                // Applies setting 17 to ammeter indices 0 to 7 before communication mode is
                // entered. The same index argument takes boardIdx further down, and TaskDeviceTest
                // labels 17 as the voltage range.
                for (i = 0; i < 8; ++i) CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 17);

                boardIdx = (byte)(devIdx / 30);
                // Communication mode is entered for the whole board at once. If it fails, nothing
                // has been written and false is returned.
                if (!CtrlBoard.EnterOwiModeAll(PubData.DevUart.ctrlBoard, boardIdx))
                {
                    Log_AppendLog("[压力测试]->进入通讯模式失败", true);
                    return ret;
                }

                // Each write goes to every device on the board, in this order: 48 is set to 0, 165
                // and 166 get the values PubData computes for argument 0, 48 is set to 3, and 97
                // gets 0x5D. The first failed write returns false, which skips the remaining
                // writes and the channel switch.
                if (!WriteAllDevOneRegister(boardIdx, 48, 0, true)) return ret;
                if (!WriteAllDevOneRegister(boardIdx, 165, PubData.CalcA5RegisterValue(0), true)) return ret;
                if (!WriteAllDevOneRegister(boardIdx, 166, PubData.CalcA6RegisterValue(0), true)) return ret;
                if (!WriteAllDevOneRegister(boardIdx, 48, 3, true)) return ret;
                if (!WriteAllDevOneRegister(boardIdx, 97, 0x5D, false)) return ret;

                //反馈电流调零
                CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, boardIdx, 19);
                //读电压->测量模式会切换到电流档
                CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, boardIdx, 18);

            }

            // Every successful call ends here, including later pressure points that skip the setup
            // block, so the relay is switched to devIdx before measuring.
            CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, devIdx);
            return true;
        }

        //压力稳定性检查
        bool TestPresSteadyCheck(float fDiff)
        {
            // Counts consecutive passes whose CPC deviation lies within
            // PubData.Check.pressDeviation and returns true on the pass that reaches presCheckNum.
            // In manual pressure mode every pass counts, whatever fDiff is.
            bool ret = false;
            byte boardIdx = (byte)(mRunningData.devIdx / 30);
            float cpcPres = mRunningData.cpcPres;

            if (mRunningData.bPresManualCtrl || Math.Abs(fDiff) <= PubData.Check.pressDeviation)
            {
                // With presCheckNum 5, five in-range readings in a row return true on the fifth. A
                // single out-of-range reading in between sets the count back to 0.
                if (++mRunningData.steadyCnt >= PubData.Check.presCheckNum)
                {
                    //记录日志
                    Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[压力测试]->[CPC压力稳定]->" + cpcPres.ToString("F3"), true);

                    UpdateStatusBar(5, "");

                    // These resets set up the next phase of TestCollectPressure. lastTimestamp
                    // becomes the start of the sensor-lag wait, clearing senPressSteady makes that
                    // wait run, and totalCnt starts the average from zero.
                    mRunningData.totalCnt = 0;
                    mRunningData.steadyCnt = 0;
                    mRunningData.senPressSteady = false;
                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();

                    ret = true;
                }
            }
            else
            {
                mRunningData.steadyCnt = 0;
                // When out of range, the streak restarts and the time since lastTimestamp is
                // checked. From 120 seconds on, each such pass warns in the status bar and calls
                // Beep. At 300 seconds the task is failed through TaskError.
                if (Math.Abs(Common.GetTimeStampSeconds() - mRunningData.lastTimestamp) >= 300)
                {
                    TaskError(mTaskName[mRunningData.curTask], "压力长时间不能稳定,请检查气路.");
                }
                else if (Math.Abs(Common.GetTimeStampSeconds() - mRunningData.lastTimestamp) >= 120)
                {
                    UpdateStatusBar(5, "Error: 压力长时间不能稳定,请检查气路.");
                    Beep(2047, 1000);
                }
            }
            return ret;
        }

        //收集压力并记录
        bool TestCollectPressure(float dstPressure)
        {
            // Called once per pass during STEP_COLLECT_PRESSURE. Returns true only when the
            // averaged samples for this channel and pressure point have been written to the
            // report, which lets the caller request a channel switch.
            bool ret = false;

            float ammeterAo;
            float err;
            int iTimeDiff;

            int collectDelay = PubData.Check.presAdcCollectDelay;

            uint ts = Common.GetTimeStampSeconds();
            int cfgId = PubData.DeviceData.pressCfgID[mRunningData.devIdx];

            // Calls are rate-limited by the gap since the last logged pass. Before CPC is steady
            // the gap is presInterval, afterwards presAdcCollectInterval, and a call inside the
            // gap returns false without touching any state.
            int collectInterval = mRunningData.presSteady ? PubData.Check.presAdcCollectInterval :
                                  PubData.Check.presInterval;


            if (Math.Abs(ts - mRunningData.lastLogTimestamp) < collectInterval) return ret;

            float cpcPres_Psi = mRunningData.cpcPres;
            // uCpc is the CPC pressure as a fraction of the configured span, and iDevTheory is the
            // matching point on a 4-to-20 line. With LRV 0, URV 100 and CPC 25, uCpc is 0.25 and
            // iDevTheory is 0.25*16+4 = 8.0.
            float uCpc = (float)((cpcPres_Psi - PubData.Param.pressLRV[cfgId]) /
                        (PubData.Param.pressURV[cfgId] - PubData.Param.pressLRV[cfgId]));

            float iDevTheory = Common.COM_ftof((float)(uCpc * 16.0 + 4.0), 4);

            ammeterAo = mRunningData.ammeterAo;
            // err is the measured deviation as a percentage of the 16-unit span. A reading of 8.08
            // against a theoretical 8.0 gives 0.08*100/16 = 0.5.
            err = Common.COM_ftof((float)((ammeterAo - iDevTheory) * 100.0f / 16.00), 3);

            Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[压力测试]->[CPC压力], " + mRunningData.cpcPres.ToString("F3") +
                          ", [理论电流], " + iDevTheory.ToString("F4") + ", [实测电流], " + ammeterAo.ToString("F4") +
                          ", [误差], " + err.ToString("F3") + "%", true);

            // Restarting the log timestamp opens the next rate-limit gap.
            mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();

            //如果目标压力为0,延时增加一倍
            if (dstPressure == 0.0f) collectDelay *= 2;

            float pressDiff = mRunningData.cpcPres - dstPressure;
            // Exactly one phase runs per call, in this order: CPC steadiness; the sensor-lag wait
            // of senPressDelay seconds after steadiness; the AD settling wait of collectDelay
            // seconds; then sampling.
            if (!mRunningData.presSteady)
            {
                //压力稳定性检查
                mRunningData.presSteady = TestPresSteadyCheck(pressDiff);
            }
            else if (!mRunningData.senPressSteady)
            {
                //收集延时.传感器应部件压力滞后CPC压力
                iTimeDiff = (int)(PubData.Check.senPressDelay - (ts - mRunningData.lastTimestamp));
                // iTimeDiff counts down the seconds left. With senPressDelay 60 and 45 seconds
                // elapsed since steadiness, 15 remain and are logged. bSkipWait ends the wait at
                // once and is cleared when used, so it acts only once.
                if (iTimeDiff <= 0 || mRunningData.bSkipWait)
                {
                    mRunningData.bSkipWait = false;
                    mRunningData.senPressSteady = true;
                    // Restarting lastTimestamp here makes the collectDelay wait count from the end
                    // of the sensor wait.
                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();

                    Log_AppendLog("[压力测试]->传感器压力稳定", true);
                }
                else
                {
                    Log_AppendLog("[压力测试]->等待传感器压力稳定, [剩余时间]->" + iTimeDiff.ToString(), true);
                }
            }
            else if (Math.Abs(ts - mRunningData.lastTimestamp) < collectDelay)
            {
                //收集延时.1.保证AD值及压力稳定.2.让测量端读芯片AD寄存器值
                Log_AppendLog("[压力测试]->等待AD值稳定", true);
            }
            else if (Math.Abs(pressDiff) <= PubData.Check.pressDeviation)
            {
                //计算平均值
                mRunningData.totalCnt++;
                // Only in-band samples get here. A sample outside pressDeviation is ignored and
                // resets neither the counter nor the averages. precisionAvg and currentAvg take
                // the new err and ammeter reading, with totalCnt as the sample count.
                mRunningData.precisionAvg = Common.COM_CalAvg(mRunningData.precisionAvg, err, mRunningData.totalCnt);
                mRunningData.currentAvg = Common.COM_CalAvg(mRunningData.currentAvg, mRunningData.ammeterAo, mRunningData.totalCnt);
                // After presAdcCollectNum samples, the table cell shows T<temp>P<point> as
                // finished. The report gets the box temperature, the target, the CPC reading of
                // this call and the averaged current.
                if (mRunningData.totalCnt >= PubData.Check.presAdcCollectNum)
                {
                    string text = "T" + (mRunningData.tempIdx + 1) + "P" + (mRunningData.presIdx + 1) + "已完成";
                    UpdateDataTable(mRunningData.devIdx, "testPres", text, false);
                    Report_WritePressTest(mRunningData.devIdx, mRunningData.tempBoxTemp, dstPressure,
                                          cpcPres_Psi, mRunningData.currentAvg);

                    mRunningData.totalCnt = 0;
                    // totalCnt was zeroed above and lastTimestamp restarts here, so the next
                    // channel or point starts a fresh average.
                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();

                    ret = true;
                }
            }
            return ret;
        }

        /******************************************************************
        *
        *    设备通讯相关函数
        *
        *******************************************************************/
        //获取传感器,电流数据
        bool ReadDeviceValue()
        {
            // Logs the channel's CPC and current readings and shows the channel in status bar slot
            // 4. It queries no device here and returns true on every path, so TaskDeviceTest's
            // early return on failure is not taken.
            bool ret = false;
            String logMessage = "";

            logMessage = "CH: " + (mRunningData.devIdx + 1);

            // In ammeter debug mode the measured current is replaced by the test current of the
            // current index, so the flow runs without a real meter.
            if (PubData.DebugEn.bAmmeter) mRunningData.ammeterAo = PubData.Test.current[mRunningData.currentIdx];

            Log_AppendLog("[测试]->" + logMessage + ",[CPC]:" + mRunningData.cpcPres.ToString("F3") + ",[电流]:" + mRunningData.ammeterAo.ToString("F4"), true);

            UpdateStatusBar(4, logMessage);
            ret = true;

            return ret;
        }

        /******************************************************************
        *
        *    测试任务函数
        *
        *******************************************************************/

        void TaskTestSwChannelCB(bool bIsLastCh)
        {
            // Chooses what follows a channel switch for the current step. When bIsLastCh is true,
            // the loop indices (current, pressure point, configuration) advance. When it is false,
            // only the step or channel for the next channel is set.
            int cfgId = PubData.DeviceData.pressCfgID[mRunningData.devIdx];

            switch (mRunningData.curStep)
            {
                case STEP_COLLECT_CURRENT: //下一个电流
                    // Each current value is applied and collected channel by channel. A non-last
                    // switch sends the next channel back to STEP_SET_CURRENT with the same
                    // currentIdx, and currentIdx moves on only after the last channel. With
                    // currentNum 3, finishing the last channel at index 2 ends the sweep for this
                    // temperature and advances curStep.
                    if (bIsLastCh == true)
                    {
                        if (mRunningData.currentIdx + 1 >= PubData.Test.currentNum)
                        {
                            mRunningData.curStep++;
                            mRunningData.currentIdx = 0;
                            mRunningData.presIdx = 0;

                            // Finishing the sweep records the done state and end time for this
                            // temperature and refreshes the progress display. It then persists
                            // results, progress and database, so STEP_SET_CURRENT and
                            // STEP_COLLECT_CURRENT skip this sweep later.
                            PubData.CalibProgress.testCurrent[mRunningData.tempIdx] = PubData.CALIB_PROGRESS_DONE;
                            PubData.CalibProgress.testCurrentEnd[mRunningData.tempIdx] = Common.GetTimeStampSeconds();
                            mObjProgress.UpdateProgress();
                            Report_WriteCalibResult(PubData.deviceNum);

                            //writes saves progress to project file
                            Report_WriteProgress();

                            Report_SaveDataBase();
                        }
                        else
                        {
                            mRunningData.currentIdx++;
                            mRunningData.curStep = STEP_SET_CURRENT;
                        }
                    }
                    else mRunningData.curStep = STEP_SET_CURRENT;
                    break;

                // Switches during the sensor-temperature wait and at STEP_COMPLETE change neither
                // step nor indices.
                case STEP_WAIT_SENSOR_TEMP://下一个温度
                    break;

                case STEP_SET_PRESSURE: //下一个气压配置
                    // After the last channel, pressCfgIdx moves on to the next configuration that
                    // TaskGetValidNum reports with at least one channel. If none remains, the run
                    // goes to STEP_COMPLETE with all indices reset and the pressure generator set
                    // to vent.
                    if (bIsLastCh == true)
                    {
                        while (++mRunningData.pressCfgIdx < PubData.PRESS_CFG_NUM)
                        {
                            if (TaskGetValidNum(PubData.deviceNum, mRunningData.pressCfgIdx) > 0) break;
                        }

                        if (mRunningData.pressCfgIdx >= PubData.PRESS_CFG_NUM)
                        {
                            mRunningData.curStep = STEP_COMPLETE;
                            mRunningData.currentIdx = 0;
                            mRunningData.pressCfgIdx = 0;
                            mRunningData.presIdx = 0;
                            PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen);
                        }
                    }
                    else
                    {
                        // For a non-last switch, devIdx is scanned from its current value to the
                        // next selected channel on the active configuration, and the relay is
                        // switched there.
                        for (; mRunningData.devIdx < PubData.deviceNum; ++mRunningData.devIdx)
                        {
                            if (PubData.DeviceData.select[mRunningData.devIdx] == true &&
                                PubData.DeviceData.pressCfgID[mRunningData.devIdx] == mRunningData.pressCfgIdx
                               )
                            {
                                break;
                            }
                        }
                        // didn't find matching config index for other device
                        if(mRunningData.devIdx >= PubData.deviceNum) {
                            // If no later channel matches, devIdx is parked on the last channel
                            // and bSwNextChannel is set, so another switch is requested from the
                            // final index.
                            mRunningData.devIdx = (byte) (PubData.deviceNum - 1);
                            mRunningData.bSwNextChannel =
                                true; //force to check temp config below when 'SwitchNextChannel'
                        }

                        CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
                    }
                    break;

                case STEP_COLLECT_PRESSURE: //下一个压力点
                    if (bIsLastCh == true)
                    {
                        // Take presNum 4 for this configuration. At presIdx 0 to 2, the next point
                        // is chosen and the run goes back to STEP_SET_PRESSURE. At presIdx 3 the
                        // next configuration with valid channels is searched and starts at point
                        // 0; if none is left, the run completes and vents.
                        if (mRunningData.presIdx + 1 >= PubData.Test.presNum[mRunningData.pressCfgIdx])
                        {
                            while (++mRunningData.pressCfgIdx < PubData.PRESS_CFG_NUM)
                            {
                                if (TaskGetValidNum(PubData.deviceNum, mRunningData.pressCfgIdx) > 0)
                                {
                                    mRunningData.presIdx = 0;
                                    mRunningData.curStep = STEP_SET_PRESSURE;
                                    break;
                                }
                            }

                            if (mRunningData.pressCfgIdx >= PubData.PRESS_CFG_NUM)
                            {
                                mRunningData.curStep = STEP_COMPLETE;
                                mRunningData.currentIdx = 0;
                                mRunningData.pressCfgIdx = 0;
                                mRunningData.presIdx = 0;
                                PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen);
                            }
                        }
                        else //not last pres, go next setting
                        {
                            mRunningData.presIdx++;
                            mRunningData.curStep = STEP_SET_PRESSURE;
                        }
                    }
                    else
                    {
                        // For a non-last switch, the next selected channel on the active
                        // configuration is found from devIdx onward and sent to
                        // STEP_ENTER_MEASURE_MODE. Every matching channel therefore measures the
                        // same pressure point before the point changes. Both timestamps restart so
                        // the rate limit and stability timers begin at this channel.
                        for (; mRunningData.devIdx < PubData.deviceNum; ++mRunningData.devIdx)
                        {
                            if (PubData.DeviceData.select[mRunningData.devIdx] == true &&
                                PubData.DeviceData.pressCfgID[mRunningData.devIdx] == mRunningData.pressCfgIdx
                               )
                            {
                                mRunningData.curStep = STEP_ENTER_MEASURE_MODE;
                                string text = "T" + (mRunningData.tempIdx + 1) + "P" + (mRunningData.presIdx + 1) + "正在执行...";
                                UpdateDataTable(mRunningData.devIdx, "testPres", text, false);
                                mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
                                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                break;
                            }
                        }
                        // didn't find matching config index for other device
                        if(mRunningData.devIdx >= PubData.deviceNum) {
                            mRunningData.devIdx = (byte) (PubData.deviceNum - 1);
                            mRunningData.bSwNextChannel =
                                true; //force to check temp config below when 'SwitchNextChannel'
                        }
                        CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
                    }
                    break;

                case STEP_COMPLETE: //下一个温度
                    break;
            }
        }

        //测试任务
        void TaskDeviceTest()
        {
            byte i;

            // Runs one pass for the channel at devIdx. An unselected channel only requests a
            // switch and never reaches the step logic.
            if (PubData.DeviceData.select[mRunningData.devIdx] == false)
            {
                mRunningData.bSwNextChannel = true;
            }
            else
            {
                if (!ReadDeviceValue()) return;

                byte cfgId = PubData.DeviceData.pressCfgID[mRunningData.devIdx];

                switch (mRunningData.curStep)
                {
                    case STEP_SET_BOX_TEMP:
                        // On resume, if saved progress shows a later temperature was reached,
                        // tempIdx jumps to it. If that is the last temperature and its pressure
                        // test is already done, the run goes straight to STEP_COMPLETE.
                        if (mRunningData.tempIdx < PubData.CalibProgress.testTempIdx)
                        {
                            mRunningData.tempIdx = PubData.CalibProgress.testTempIdx;
                            if (mRunningData.tempIdx + 1 >= PubData.Test.tempNum &&
                                PubData.CalibProgress.testPress[mRunningData.tempIdx] == PubData.CALIB_PROGRESS_DONE)
                            {
                                mRunningData.curStep = STEP_COMPLETE;
                                break;
                            }
                        }

                        /* 切到电压档，防止电流偏大 */
                        for (i = 0; i < 8; ++i) CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 17);

                        var boardIdx = (byte)(mRunningData.devIdx / 30);
                        // Communication mode must succeed before the step can move on. On failure,
                        // break leaves curStep unchanged and the whole step, including the ammeter
                        // reset, repeats on the next pass.
                        if (!CtrlBoard.EnterOwiModeAll(PubData.DevUart.ctrlBoard, boardIdx)) {
                            Log_AppendLog("[测试]->进入通讯失败", true);
                            break;
                        }

                        CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);

                        // The box temperature is reached in one of three ways. Without the
                        // temperature box the step advances at once; in manual mode the user is
                        // asked; otherwise TestSetTempBox is called with the target for tempIdx.
                        if (!PubData.Option.bStartTempbox)
                        {
                            Log_AppendLog("[测试]->不启用温箱", true);
                            mRunningData.curStep++;
                            mRunningData.steadyCnt = 0;
                            mRunningData.presIdx = 0;
                            mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                            mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                            mRunningData.tempBoxSteady = false;
                        }
                        else if (mRunningData.bTempManualCtrl)
                        {
                            // Manual steps use a two-pass handshake. The first pass sets
                            // bWaitUserConfirm, clears bUserConfirmed and shows the prompt; later
                            // passes wait until bUserConfirmed is set, then clear the wait flag
                            // and advance. The temperature, current and pressure prompts all share
                            // this same pair of flags.
                            if (!mRunningData.bWaitUserConfirm)
                            {
                                mRunningData.bWaitUserConfirm = true;
                                mRunningData.bUserConfirmed = false;

                                Log_AppendLog("等待用户设定温度......", true);
                                mRunningData.tempBoxTemp = PubData.Test.temp[mRunningData.tempIdx];
                                MessageBoxUser(1, "请将温度设置为：" + mRunningData.tempBoxTemp.ToString("F1") + " ℃，然后点击‘确定’");
                            }
                            else if (mRunningData.bUserConfirmed)
                            {
                                mRunningData.bWaitUserConfirm = false;
                                mRunningData.curStep++;
                                mRunningData.steadyCnt = 0;
                                mRunningData.currentIdx = 0;
                                mRunningData.presIdx = 0;
                                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                                mRunningData.tempBoxSteady = false;

                                Log_AppendLog("用户已设定温度：" + mRunningData.tempBoxTemp.ToString("F1") + " ℃", true);
                            }
                        }
                        else
                        {
                            TestSetTempBox(PubData.Test.temp[mRunningData.tempIdx]);
                        }
                        break;

                    case STEP_WAIT_BOX_TEMP:
                        // The temperature wait runs only while the box is in use and not yet
                        // steady. This branch does not advance curStep itself, so the move to the
                        // next step comes from the else branch on a later pass.
                        if (!mRunningData.tempBoxSteady && PubData.Option.bStartTempbox)
                        {
                            if (!TestWaitTempBox(PubData.Test.temp[mRunningData.tempIdx]))
                            {
                                break;
                            }
                            /* 切换后再记录电流开始时间 */
                            else
                            {
                                // The current test is marked DOING with a start time only when it
                                // is enabled and not already done for this temperature.
                                if (PubData.Option.testCurrent && PubData.CalibProgress.testCurrent[mRunningData.tempIdx] != PubData.CALIB_PROGRESS_DONE)
                                {
                                    PubData.CalibProgress.testCurrent[mRunningData.tempIdx] = PubData.CALIB_PROGRESS_DOING;
                                    PubData.CalibProgress.testCurrentStart[mRunningData.tempIdx] = Common.GetTimeStampSeconds();
                                    mObjProgress.UpdateProgress();
                                }
                            }
                        }
                        else
                        {
                            if (PubData.Option.testCurrent && PubData.CalibProgress.testCurrent[mRunningData.tempIdx] != PubData.CALIB_PROGRESS_DONE)
                            {
                                PubData.CalibProgress.testCurrent[mRunningData.tempIdx] = PubData.CALIB_PROGRESS_DOING;
                                PubData.CalibProgress.testCurrentStart[mRunningData.tempIdx] = Common.GetTimeStampSeconds();
                                mObjProgress.UpdateProgress();
                            }

                            mRunningData.curStep++;
                        }
                        break;

                    case STEP_SET_CURRENT: //电流测试
                        // While this step lasts, each pass calls TestSetCurrent with the current
                        // for currentIdx. Restarting lastLogTimestamp makes collection logging
                        // count from here.
                        if (PubData.Option.testCurrent == true && PubData.CalibProgress.testCurrent[mRunningData.tempIdx] != PubData.CALIB_PROGRESS_DONE)
                        {
                            TestSetCurrent(PubData.Test.current[mRunningData.currentIdx]);

                            mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
                        }
                        else
                        {
                            mRunningData.curStep++;
                            Log_AppendLog("[电流测试]--------------------未选择或已完成--------------------", true);
                        }
                        break;

                    case STEP_COLLECT_CURRENT: //收集电流
                        // This step is skipped when the current test is off or already done. In
                        // manual ammeter mode, the value in ammeterAo after confirmation is
                        // logged, shown in the table and written to the report as the reading for
                        // this current.
                        if (PubData.Option.testCurrent == false || PubData.CalibProgress.testCurrent[mRunningData.tempIdx] == PubData.CALIB_PROGRESS_DONE)
                        {
                            mRunningData.curStep++;
                        }
                        else if (mRunningData.bAmmeterManualCtrl)
                        {
                            if (!mRunningData.bWaitUserConfirm)
                            {
                                mRunningData.bWaitUserConfirm = true;
                                mRunningData.bUserConfirmed = false;

                                Log_AppendLog("等待用户输入电流......", true);
                                MessageBoxUser(2, "请输入实际电流值，然后点击‘确定’");
                            }
                            else if (mRunningData.bUserConfirmed == true)
                            {
                                mRunningData.bWaitUserConfirm = false;
                                Log_AppendLog("用户输入电流->" + mRunningData.ammeterAo.ToString("F3"), true);

                                String text = "T" + (mRunningData.tempIdx + 1) + "A" + (mRunningData.currentIdx + 1) + "已完成";
                                UpdateDataTable(mRunningData.devIdx, "testCurrent", text, false);
                                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[电流测试]->" + text + ", 电流->" +
                                              mRunningData.ammeterAo.ToString("F4"), true);

                                mRunningData.steadyCnt = 0;
                                mRunningData.totalCnt = 0;
                                Report_WriteCurrentTest(mRunningData.devIdx, mRunningData.tempBoxTemp,
                                                        PubData.Test.current[mRunningData.currentIdx], mRunningData.ammeterAo);

                                mRunningData.bSwNextChannel = true;
                            }
                        }
                        else
                        {
                            if (TestCollectCurrent())
                            {
                                mRunningData.bSwNextChannel = true;
                            }
                        }
                        break;

                    case STEP_WAIT_SENSOR_TEMP:
                        if (PubData.Option.testPres == true && PubData.CalibProgress.testPress[mRunningData.tempIdx] != PubData.CALIB_PROGRESS_DONE)
                        {
                            TestWaitSensorTemp();
                        }
                        else
                        {
                            mRunningData.curStep++;
                            Log_AppendLog("[压力测试]--------------------未选择--------------------", true);
                        }
                        break;

                    case STEP_SET_PRESSURE:
                        if (PubData.Option.testPres == true && PubData.CalibProgress.testPress[mRunningData.tempIdx] != PubData.CALIB_PROGRESS_DONE)
                        {
                            // Channels on a configuration other than the active pressCfgIdx, or on
                            // a configuration with no points, are passed over with a switch
                            // request. A configuration with zero points is also marked as not
                            // selected in the table.
                            if (cfgId != mRunningData.pressCfgIdx || PubData.Test.presNum[cfgId] == 0)
                            {
                                if (PubData.Test.presNum[cfgId] == 0)
                                {
                                    UpdateDataTable(mRunningData.devIdx, "testPres", "未选择", false);
                                }

                                mRunningData.bSwNextChannel = true;
                                break;
                            }

                            String text = "T" + (mRunningData.tempIdx + 1) + "P" + (mRunningData.presIdx + 1) + "正在执行...";
                            UpdateDataTable(mRunningData.devIdx, "testPres", text, false);

                            if (mRunningData.bPresManualCtrl)
                            {
                                if (!mRunningData.bWaitUserConfirm)
                                {
                                    mRunningData.bWaitUserConfirm = true;
                                    mRunningData.bUserConfirmed = false;

                                    Log_AppendLog("等待用户设定压力......", true);
                                    // The target is written into cpcPres before the prompt, so the
                                    // prompt shows the requested pressure value.
                                    mRunningData.cpcPres = PubData.Test.pressure[cfgId, mRunningData.presIdx];
                                    MessageBoxUser(0, "请将压力设置为：" + mRunningData.cpcPres.ToString("F3") + " kPa，等待稳定后点击‘确定’");
                                }
                                else if (mRunningData.bUserConfirmed == true)
                                {
                                    mRunningData.bWaitUserConfirm = false;
                                    mRunningData.curStep++;
                                    mRunningData.lastValue = mRunningData.cpcPres;
                                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                    mRunningData.presSteady = false;
                                    // steadyCnt starts at presCheckNum, so the first
                                    // TestPresSteadyCheck call pushes it past the threshold and
                                    // returns true at once. Because presSteady is false, the
                                    // steadiness phase still runs that one time.
                                    mRunningData.steadyCnt = PubData.Check.presCheckNum;

                                    Log_AppendLog("用户已确认压力稳定->" + mRunningData.cpcPres.ToString("F3"), true);
                                }
                            }
                            else
                            {
                                // In automatic mode, each pass of this step calls TestSetPressure
                                // with this configuration's pressure for presIdx.
                                TestSetPressure(PubData.Test.pressure[cfgId,mRunningData.presIdx]);
                            }
                        }
                        else
                        {
                            mRunningData.curStep++;
                        }
                        break;

                    case STEP_ENTER_MEASURE_MODE:
                        if (PubData.Option.testPres == false || PubData.CalibProgress.testPress[mRunningData.tempIdx] == PubData.CALIB_PROGRESS_DONE)
                        {
                            mRunningData.curStep++;
                        }
                        else if(TestPressEnterMeasureMode(mRunningData.devIdx))
                        {
                            // A false result from TestPressEnterMeasureMode leaves curStep here,
                            // so the call is retried on the next pass. On success, lastTimestamp
                            // restarts for the pressure timers.
                            Log_AppendLog("[压力测试]->进入测试模式", true);
                            mRunningData.curStep++;
                            mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                        }
                        break;

                    case STEP_COLLECT_PRESSURE:
                        if (PubData.Option.testPres == false || PubData.CalibProgress.testPress[mRunningData.tempIdx] == PubData.CALIB_PROGRESS_DONE)
                        {
                            mRunningData.curStep++;
                        }
                        else if (cfgId != mRunningData.pressCfgIdx || PubData.Test.presNum[cfgId] == 0 ||
                            TestCollectPressure(PubData.Test.pressure[cfgId, mRunningData.presIdx]))
                        {
                            // The condition short-circuits. A channel off the active
                            // configuration, or with no points, switches away without collecting.
                            // Otherwise TestCollectPressure runs, and a switch is requested only
                            // once it has reported the point.
                            mRunningData.bSwNextChannel = true;
                        }
                        break;

                    case STEP_COMPLETE:
                        // Reached once per temperature. Step and indices reset so the next
                        // temperature starts from STEP_SET_BOX_TEMP, and the pressure test for
                        // this temperature is recorded as done and persisted.
                        mRunningData.currentIdx = 0;
                        mRunningData.presIdx = 0;
                        mRunningData.curStep = STEP_SET_BOX_TEMP;
                        /* 标记压力已完成 */
                        PubData.CalibProgress.testPress[mRunningData.tempIdx] = PubData.CALIB_PROGRESS_DONE;
                        PubData.CalibProgress.testPressEnd[mRunningData.tempIdx] = Common.GetTimeStampSeconds();
                        mObjProgress.UpdateProgress();
                        Report_WriteCalibResult(PubData.deviceNum);

                        Report_WriteProgress();

                        Report_SaveDataBase();

                        // tempIdx is incremented before logging, so the log shows the 1-based
                        // number of the finished temperature; finishing index 0 logs T1.
                        mRunningData.tempIdx++;
                        Log_AppendLog("[测试]->[T" + mRunningData.tempIdx + "]-------------------完成--------------------", true);

                        // After the last temperature, the task index moves on and the indices
                        // reset. Ammeter indices 0 to 7 get setting 17 again, and
                        // TaskSetChannel(0) returns to the first channel.
                        if (mRunningData.tempIdx >= PubData.Test.tempNum)
                        {
                            mRunningData.curTask++;

                            mRunningData.tempIdx = 0;
                            mRunningData.currentIdx = 0;
                            mRunningData.presIdx = 0;

                            for (i = 0; i < 8; ++i) CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 17);

                            TaskSetChannel(0);
                            Log_AppendLog("[测试]--------------------完成--------------------", true);
                        }
                        break;
                }
            }
        }

        /******************************************************************
        *
        * Task 扫描任务
        *
        *******************************************************************/
        bool TaskScanSetOwiMode(byte devIdx)
        {
            // Writes two registers to every device on the board of devIdx. First 0x30 (48, the
            // register TestPressEnterMeasureMode also writes) is set to 0, then 0xA1 gets
            // PubData.CalcA1RegisterValue. The first failed write returns false and skips the
            // second. mParamDataBuf[0] is zeroed before either write.
            bool bReturn = false;

            mParamDataBuf[0] = 0x00;
            if (!WriteAllDevOneRegister((byte)(devIdx / 30), 0x30, 0x00, false)) return bReturn;
            if (!WriteAllDevOneRegister((byte)(devIdx / 30), 0xA1, PubData.CalcA1RegisterValue(), false)) return bReturn;

            bReturn = true;
            return bReturn;
        }
    }
}
