/*
 * Drives the sensor-trim task and the early test steps as a step machine over the shared
 * mRunningData state. TaskSensorTrim runs the current step for one channel and raises
 * bSwNextChannel when that channel is done with it. TaskSensorTrimSwChannelCB then picks the next
 * channel, pressure point, pressure configuration or step. After all configurations,
 * SensorTrimCalcCoeff turns the LRV and URV currents held in mCalibData into new scale
 * coefficients and writes them to each device over OWI. The setting and waiting Test* methods
 * advance curStep on success and reset the counters and timestamps the next step reads, while
 * TestTempBoxSteadyCheck and TestCollectCurrent only report through their return value.
 */
using DevExpress.XtraEditors;
using FenvoVel;
using System;
using System.Collections.Concurrent;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace QuanoDex
{
    public partial class QuanoDex : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {
        /// <summary>
        /// Converts the two measured loop currents into pressures on the configured LRV..URV span
        /// and derives new Scale_Off and Scale_S from them and the current coefficients. It writes
        /// the range and coefficients into the device, commits them with an EE write sequence and
        /// only then updates the cached coefficients. Any failed write returns false with the
        /// cached values unchanged, and TaskSensorTrim leaves the step in place to run it again.
        /// </summary>
        private bool SensorTrimCalcCoeff(byte devIdx)
        {
            double scaleOff;
            double scaleS;
            // The range comes from the channel's pressure configuration, indexed through
            // mRunningData.devIdx; TaskSensorTrim passes that same index as devIdx.
            double dN = PubData.Param.pressLRV[PubData.DeviceData.pressCfgID[mRunningData.devIdx]];
            double dM = PubData.Param.pressURV[PubData.DeviceData.pressCfgID[mRunningData.devIdx]];
            // Maps a current on the 4 to 20 span linearly onto dN..dM. Example: dN 0, dM 100 and
            // LRVCurrent 4.0 give dA 0; URVCurrent 19.84 gives dB (15.84/16)*100 = 99.
            double dA = ((mCalibData[mRunningData.devIdx].LRVCurrent - 4.0) / 16.0) * (dM - dN) + dN;
            double dB = ((mCalibData[mRunningData.devIdx].URVCurrent - 4.0) / 16.0) * (dM - dN) + dN;

            // Enters OWI mode on the control board for this channel; the register writes below
            // depend on it, and ExitOwiMode closes it at the end.
            CtrlBoard.EnterOwiMode(PubData.DevUart.ctrlBoard, devIdx);
            // With dA 0, dB 99, dN 0 and dM 100, scaleOff adds (0 + 1)/(600*Scale_S) to the old
            // offset, and scaleS becomes 100/99 of the old gain. Ideal currents (dA equal to dN,
            // dB equal to dM) leave both coefficients unchanged.
            scaleOff = (5.0 * (dA - dN) + (dM - dB)) / (6.0 * PubData.DeviceData.Scale_S[devIdx] * (dM - dN)) + PubData.DeviceData.Scale_Off[devIdx];
            scaleS = (dM - dN) / (dB - dA) * PubData.DeviceData.Scale_S[devIdx];

            Log_AppendLog("[检测]->通道[" + (devIdx + 1) + "]->Scale_S=" + scaleS.ToString("F6") + ", Scale_Off=" + scaleOff.ToString("F6"), true);

            // mParamDataBuf is one scratch buffer shared by every write here, so each write fills
            // it just before its call.
            mParamDataBuf[0] = 0;
            if (!WriteDevRegisters(devIdx, 0x30, 1, mParamDataBuf)) return false;

            // The float range pair dA, dB goes into 8 bytes at register 0xCF, placed by
            // Common.COM_PutFloat at offsets 0 and 4.
            Common.COM_PutFloat(mParamDataBuf, 0, (float)dA);
            Common.COM_PutFloat(mParamDataBuf, 4, (float)dB);
            if (!WriteDevRegisters(devIdx, 0xCF, 8, mParamDataBuf))
            {
                Log_AppendLog("[检测]->通道[" + (devIdx + 1) + "]->写入量程失败", true);
                return false;
            }

            int offset;
            // Fixed point: offset is scaleOff times 2^23 and span is scaleS times 2^16, both
            // truncated toward zero, and each is sent as its low 24 bits, most significant byte
            // first. Example: scaleOff 0.5 gives 4194304 = 0x400000, bytes 40 00 00; scaleS 1.25
            // gives 81920 = 0x014000, bytes 01 40 00. A negative offset sends its two's-complement
            // low bytes.
            offset = (int)(scaleOff * 8388608);
            UInt32 span;
            span = (UInt32)(scaleS * 65536);
            mParamDataBuf[0] = (byte)((offset >> 16) & 0xFF);
            mParamDataBuf[1] = (byte)((offset >> 8) & 0xFF);
            mParamDataBuf[2] = (byte)((offset >> 0) & 0xFF);
            mParamDataBuf[3] = (byte)((span >> 16) & 0xFF);
            mParamDataBuf[4] = (byte)((span >> 8) & 0xFF);
            mParamDataBuf[5] = (byte)((span >> 0) & 0xFF);

            if (!WriteDevRegisters(devIdx, 0xB9, 6, mParamDataBuf))
            {
                Log_AppendLog("[检测]->通道[" + (devIdx + 1) + "]->写入系数失败", true);
                return false;
            }

            // Per the failure messages, writing 0x33 to register 0x30 enters EE programming and
            // writing 0x1E to 0x6A performs the EE write; the 0x6A write passes false as its last
            // argument, unlike the other writes.
            mParamDataBuf[0] = 0x33;
            if (!WriteDevRegisters(devIdx, 0x30, 1, mParamDataBuf))
            {
                Log_AppendLog("[检测]->通道[" + (devIdx + 1) + "]->进入EE烧写失败", true);
                return false;
            }

            mParamDataBuf[0] = 0x1E;
            if (!WriteDevRegisters(devIdx, 0x6A, 1, mParamDataBuf, false))
            {
                Log_AppendLog("[检测]->通道[" + (devIdx + 1) + "]->写入EE失败", true);
                return false;
            }

            // Waits 2 seconds after the EE write before touching the device again, except when the
            // bCtrlBoard debug flag is set.
            if (!PubData.DebugEn.bCtrlBoard) Common.COM_Sleep(2000);

            mParamDataBuf[0] = 0x03;
            if (!WriteDevRegisters(devIdx, 0x30, 1, mParamDataBuf)) return false;

            if (!CtrlBoard.ExitOwiMode(PubData.DevUart.ctrlBoard, devIdx))
            {
                Log_AppendLog("[检测]->通道[" + (devIdx + 1) + "]->退出OWI失败", true);
                return false;
            }

            // The cached coefficients are replaced only after every write and the OWI exit
            // succeeded, so a retry starts from the old values and computes the same result.
            PubData.DeviceData.Scale_Off[devIdx] = scaleOff;
            PubData.DeviceData.Scale_S[devIdx] = scaleS;
            return true;
        }


        /// <summary>
        /// Chooses where the shared step machine goes when a channel is left, based on curStep and
        /// whether the last channel was just left. For other channels it scans forward for the next
        /// selected device in the running pressure configuration. For the last channel it moves on
        /// to the next point, the next configuration that has valid devices, or the next step.
        /// </summary>
        private void TaskSensorTrimSwChannelCB(bool bIsLastCh)
        {
            int pressCfgID = PubData.DeviceData.pressCfgID[mRunningData.devIdx];

            // The while loop runs once: each break inside the switch leaves only the switch, and
            // the break after it leaves the loop.
            while (true)
            {
                switch (mRunningData.curStep)
                {
                    case SENSOR_TRIM_SET_PRESS:
                        // When the last channel is left while still in SET_PRESS, pressCfgIdx
                        // moves to the next configuration for which TaskGetValidNum reports a
                        // device. Running past PRESS_CFG_NUM ends the walk: the step goes straight
                        // to CALC_COEFF, the indices are reset and the pressure generator is
                        // vented.
                        if (bIsLastCh)
                        {
                            while (true)
                            {
                                mRunningData.pressCfgIdx++; // check next pressCfg
                                if (mRunningData.pressCfgIdx >= PubData.PRESS_CFG_NUM)
                                {
                                    mRunningData.curStep = SENSOR_TRIM_CALC_COEFF;
                                    mRunningData.currentIdx = 0;
                                    mRunningData.pressCfgIdx = 0;
                                    mRunningData.presIdx = 0;
                                    PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen);
                                    break;
                                }

                                if (TaskGetValidNum(PubData.deviceNum, mRunningData.pressCfgIdx) > 0) break;
                            }
                        }
                        else
                        {
                            // Scans forward from the current devIdx for a selected device of the
                            // running configuration. If none is left, devIdx is clamped to the
                            // last device and bSwNextChannel is set again, so SwitchDevChannel
                            // still gets an index inside the device range.
                            for (; mRunningData.devIdx < PubData.deviceNum; mRunningData.devIdx++)
                            {
                                if (!PubData.DeviceData.select[mRunningData.devIdx]) continue;

                                if (PubData.DeviceData.pressCfgID[mRunningData.devIdx] == mRunningData.pressCfgIdx) break;
                            }

                            if (mRunningData.devIdx >= PubData.deviceNum)
                            {
                                mRunningData.devIdx = (byte)(PubData.deviceNum - 1);
                                mRunningData.bSwNextChannel = true;
                            }

                            CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
                        }
                        break;

                    case SENSOR_TRIM_ENTER_MEASURE:
                        break;

                    case SENSOR_TRIM_WAIT_PRESS:
                        // On the first pass (presIdx 0), this repeats step 0 at the last pressure
                        // point of the configuration. Trim therefore measures two points, the
                        // first and the last; a configuration of one point measures it once.
                        if (bIsLastCh)
                        {
                            // Example: presNum 5 for this configuration and presIdx 0: presIdx
                            // jumps to 4 and the step returns to SET_PRESS. On the next pass
                            // presIdx is 4, so the else branch moves on.
                            if (mRunningData.presIdx == 0 && PubData.Calib.presNum[mRunningData.pressCfgIdx] > 1)
                            {
                                mRunningData.presIdx = PubData.Calib.presNum[mRunningData.pressCfgIdx] - 1;
                                mRunningData.curStep = SENSOR_TRIM_SET_PRESS;
                            }
                            else
                            {
                                // Looks for the next configuration with valid devices and restarts
                                // it at its first point. If none is found, or this was already the
                                // last configuration, the step advances, the indices and totalCnt
                                // are cleared and the generator is vented.
                                if (mRunningData.pressCfgIdx + 1 < PubData.PRESS_CFG_NUM)
                                {
                                    while (true)
                                    {
                                        mRunningData.pressCfgIdx++; // check next pressCfg
                                        if (mRunningData.pressCfgIdx >= PubData.PRESS_CFG_NUM)
                                        {
                                            mRunningData.curStep++;
                                            mRunningData.pressCfgIdx = 0;
                                            mRunningData.presIdx = 0;
                                            mRunningData.totalCnt = 0;
                                            PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen);
                                            break;
                                        }
                                        if (TaskGetValidNum(PubData.deviceNum, mRunningData.pressCfgIdx) > 0)
                                        {
                                            mRunningData.presIdx = 0;
                                            mRunningData.curStep = SENSOR_TRIM_SET_PRESS;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    mRunningData.curStep++;
                                    mRunningData.pressCfgIdx = 0;
                                    mRunningData.presIdx = 0;
                                    mRunningData.totalCnt = 0;
                                    PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen);
                                }
                            }
                        }
                        else
                        {
                            // The next selected device on this configuration restarts at
                            // ENTER_MEASURE with fresh timestamps and totalCnt, because curStep is
                            // shared by all channels and the channel just left had it at
                            // WAIT_PRESS.
                            for (; mRunningData.devIdx < PubData.deviceNum; mRunningData.devIdx++)
                            {
                                if (!PubData.DeviceData.select[mRunningData.devIdx]) continue;

                                if (PubData.DeviceData.pressCfgID[mRunningData.devIdx] == mRunningData.pressCfgIdx)
                                {
                                    mRunningData.curStep = SENSOR_TRIM_ENTER_MEASURE;
                                    mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
                                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                    mRunningData.totalCnt = 0;
                                    break;
                                }
                            }

                            // Same clamping as in SET_PRESS when no later device matches.
                            if (mRunningData.devIdx >= PubData.deviceNum)
                            {
                                mRunningData.devIdx = (byte)(PubData.deviceNum - 1);
                                mRunningData.bSwNextChannel = true;
                            }

                            CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
                        }
                        break;

                    case SENSOR_TRIM_CALC_COEFF:
                        // Each channel computes its own coefficients in CALC_COEFF; only leaving
                        // the last one moves on to COMPLETE.
                        if (bIsLastCh) mRunningData.curStep++;
                        break;

                    case SENSOR_TRIM_COMPLETE:
                        break;
                }
                break;
            }
        }

        /// <summary>
        /// Runs the current step for the channel at mRunningData.devIdx. It never picks the next
        /// channel itself: it sets bSwNextChannel when this channel is done with the step, and
        /// leaves it clear to run the same step again on the next call.
        /// </summary>
        private void TaskSensorTrim()
        {
            // Unselected channels are passed over at once, whatever the step.
            if (PubData.DeviceData.select[mRunningData.devIdx] == false)
            {
                mRunningData.bSwNextChannel = true;
                return;
            }

            int count = 4;
            UpdateStatusBar(count, "CH: " + (mRunningData.devIdx + 1));
            byte pressCfgID = PubData.DeviceData.pressCfgID[mRunningData.devIdx];

            switch (mRunningData.curStep)
            {
                case SENSOR_TRIM_SET_PRESS:
                    // Skips the channel if it is not in the configuration being run or has no
                    // calibration pressure points, the points the trim uses (as step 2 checks).
                    if (pressCfgID != mRunningData.pressCfgIdx || PubData.Calib.presNum[pressCfgID] == 0)
                    {
                        mRunningData.bSwNextChannel = true;
                        break;
                    }
                    Log_AppendLog("[检测]->设置压力: " + PubData.Calib.pressure[pressCfgID, mRunningData.presIdx], true);
                    // Manual pressure is a two-call handshake. The first call raises
                    // bWaitUserConfirm and shows the prompt, and later calls do nothing until
                    // bUserConfirmed is set. Then the wait is cleared, the step advances, the
                    // target is taken as the measured value and the pressure is marked as already
                    // steady, with steadyCnt at presCheckNum.
                    if (mRunningData.bPresManualCtrl)
                    {
                        if (!mRunningData.bWaitUserConfirm)
                        {
                            mRunningData.bWaitUserConfirm = true;
                            mRunningData.bUserConfirmed = false;
                            Log_AppendLog("等待用户设定压力......", true);
                            mRunningData.cpcPres = PubData.Calib.pressure[pressCfgID, mRunningData.presIdx];
                            MessageBoxUser(0, "请将压力设置为：" + mRunningData.cpcPres.ToString("F3") + " kPa，等待稳定后点击‘确定’");
                        }
                        else if (mRunningData.bUserConfirmed)
                        {
                            mRunningData.bWaitUserConfirm = false;
                            mRunningData.curStep++;
                            mRunningData.steadyCnt = (int)PubData.Check.presCheckNum;
                            mRunningData.lastValue = mRunningData.cpcPres;
                            mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                            mRunningData.presSteady = true;
                            Log_AppendLog("用户已确认压力稳定->" + mRunningData.cpcPres.ToString("F3"), true);
                        }
                    }
                    else
                        SensorTrimSetPressure(PubData.Calib.pressure[pressCfgID, mRunningData.presIdx]);
                    break;

                case SENSOR_TRIM_ENTER_MEASURE:
                    // Retried on each call until SensorTrimEnterMeasure succeeds; then totalCnt
                    // and lastTimestamp are reset for the wait that follows.
                    if (SensorTrimEnterMeasure(mRunningData.devIdx))
                    {
                        mRunningData.curStep++;
                        mRunningData.totalCnt = 0;
                        mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                    }
                    break;

                case SENSOR_TRIM_WAIT_PRESS:
                    // Makes the same configuration and point-count checks as SET_PRESS. The
                    // channel is also left once SensorTrimWaitPress reports it done with the
                    // current point.
                    if (pressCfgID != mRunningData.pressCfgIdx) mRunningData.bSwNextChannel = true;
                    else if (PubData.Calib.presNum[pressCfgID] == 0) mRunningData.bSwNextChannel = true;
                    else if (SensorTrimWaitPress(PubData.Calib.pressure[pressCfgID, mRunningData.presIdx]))
                    {
                        mRunningData.bSwNextChannel = true;
                    }
                    break;

                case SENSOR_TRIM_CALC_COEFF:
                    // On failure bSwNextChannel stays clear, so the whole coefficient write runs
                    // again for this channel on the next call.
                    if (SensorTrimCalcCoeff(mRunningData.devIdx)) mRunningData.bSwNextChannel = true;
                    break;

                case SENSOR_TRIM_COMPLETE:
                    // Moves to the next task with all per-task indices cleared, switches ammeter
                    // channels 0 to 7 to setting 17 and selects channel 0.
                    mRunningData.curTask++;
                    mRunningData.curStep = 0;
                    mRunningData.tempIdx = 0;
                    mRunningData.currentIdx = 0;
                    mRunningData.presIdx = 0;

                    for (byte i = 0; i < 8; i++) 
                        CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 17);
                    TaskSetChannel(0);
                    Log_AppendLog("[检测]--------------完成------------------", true);

                    // When the temperature box is started automatically and a current or pressure
                    // test is enabled, the box is set to the first test temperature here, before
                    // the test task begins.
                    if (!mRunningData.bTempManualCtrl && PubData.Option.bStartTempbox)
                    {
                        if (PubData.Option.testCurrent || PubData.Option.testPres) {
                            TempBox.SetTemperature(PubData.DevUart.tempBox, PubData.DevType.tempBox, PubData.Test.temp[0]);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Starts the temperature box and sets the target. A start failure only logs and leaves
        /// curStep as it is, while a set failure raises TaskError. On success tempSetTimestamp is
        /// stamped, and TestWaitTempBox measures its delay and timeout from it.
        /// </summary>
        private void TestSetTempBox(float setTemp)
        {
            if (!TempBox.TempboxStart(PubData.DevUart.tempBox, PubData.DevType.tempBox))
            {
                Log_AppendLog("启动温箱失败", true);
                return;
            }

            if (TempBox.SetTemperature(PubData.DevUart.tempBox, PubData.DevType.tempBox, setTemp))
            {
                Log_AppendLog("[测试]->[设置温箱温度]->" + setTemp.ToString("F1"), true);
                mRunningData.curStep++;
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

        /// <summary>
        /// Counts consecutive readings within tempBoxDeviation of the target, and one reading
        /// outside resets the count. Example: target 25.0, deviation 0.5 and tempBoxCheckNum 3 with
        /// readings 25.3, 25.6, 25.2, 25.1, 24.9 give counts 1, 0, 1, 2, 3, so only the fifth
        /// returns true. Once the count is reached, every further in-band reading also returns
        /// true.
        /// </summary>
        private bool TestTempBoxSteadyCheck(float dstTemp, float curTemp)
        {
            bool ret = false;

            if (Math.Abs(curTemp - dstTemp) <= PubData.Check.tempBoxDeviation)
            {
                mRunningData.steadyCnt++;
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[测试]->[温箱温度]->" + curTemp.ToString("F1") + ", " + "[稳定次数]->" + mRunningData.steadyCnt, true);
                if (mRunningData.steadyCnt >= PubData.Check.tempBoxCheckNum)
                {
                    Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[测试]->[温箱温度稳定]->" + curTemp.ToString("F1"), true);
                    ret = true;
                }
            }
            else
            {
                mRunningData.steadyCnt = 0;
            }
            return ret;
        }

        /// <summary>
        /// Decides whether the temperature box has settled, logging every 10 seconds. DENKI boxes
        /// count as settled a fixed tempBoxDelay minutes after tempSetTimestamp; other types are
        /// sampled every tempBoxInterval seconds through TestTempBoxSteadyCheck. On success it
        /// advances the step and restamps tempSetTimestamp, which is where TestWaitSensorTemp
        /// starts counting.
        /// </summary>
        private bool TestWaitTempBox(float dstTemp)
        {
            bool ret = false;
            UInt32 curTimestamp = Common.GetTimeStampSeconds();
            // dt is seconds since the target was set, and dividing it by 60 gives whole minutes.
            // Example: tempBoxDelay 30 and dt 605 show 30 - 10 = 20 minutes left.
            long dt = Math.Abs(curTimestamp - mRunningData.tempSetTimestamp);

            // log at interval of 10 seconds
            if (Math.Abs(curTimestamp - mRunningData.lastLogTimestamp) >= 10)
            {
                if (PubData.DevType.tempBox != PubData.TempBoxType.DENKI)
                    Log_AppendLog("[测试]->[温箱温度]->" + mRunningData.tempBoxTemp.ToString("F1") + ", [电流]->" + mRunningData.ammeterAo.ToString("F4"), true);
                else
                    Log_AppendLog("[测试]->[温箱温度]->" + mRunningData.tempBoxTemp.ToString("F1") + ", [电流]->" + mRunningData.ammeterAo.ToString("F4") + "-----剩余等待时间:" + (PubData.Check.tempBoxDelay - dt /60), true);
                mRunningData.lastLogTimestamp = curTimestamp;
            }

            // bSkipWait is a one-shot request: it is cleared as soon as it forces the box steady.
            if (mRunningData.bSkipWait)
            {
                mRunningData.bSkipWait = false;
                mRunningData.tempBoxSteady = true;
            }
            else if (PubData.DevType.tempBox != PubData.TempBoxType.DENKI)
            {
                if (Math.Abs(curTimestamp - mRunningData.lastTimestamp) >= PubData.Check.tempBoxInterval)
                {
                    mRunningData.tempBoxSteady = TestTempBoxSteadyCheck(dstTemp, mRunningData.tempBoxTemp);
                    mRunningData.lastTimestamp = curTimestamp;

                    // After 3600 seconds without settling, each further sample logs a warning,
                    // shows it in the status bar and beeps, but the wait continues.
                    if (mRunningData.tempBoxSteady == false && dt >= 3600)   // 1 hour timeout
                    {
                        string msg = "温箱" + dt /60 + "分钟未稳定, 请检查温箱状态";
                        Log_AppendLog("[测试]->" + msg, true);
                        UpdateStatusBar(5, "Error: " + msg);
                        Beep(2047, 1000);
                    }
                }
            }
            else
            {
                if (dt >= PubData.Check.tempBoxDelay * 60)
                {
                    Log_AppendLog("[测试]->[温箱温度]->到达指定时间" + mRunningData.tempBoxTemp.ToString("F1"), true);
                    mRunningData.tempBoxSteady = true;
                }
            }

            // When pressure calibration ran and its last temperature equals the first test
            // temperature, the box is already there, so the first test temperature needs no wait.
            if (mRunningData.tempIdx == 0 && PubData.Option.calibPres && PubData.Calib.temp[PubData.Calib.tempNum - 1] == PubData.Test.temp[0])
            {
                Log_AppendLog("[测试]: 第一个测试温度 = 最后一个校准温度, 无需再次等待", true);
                mRunningData.tempBoxSteady = true;
            }

            if (mRunningData.tempBoxSteady)
            {
                UpdateStatusBar(5, "");
                mRunningData.curStep++;
                mRunningData.steadyCnt = 0;
                mRunningData.lastValue = 0;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.currentSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.tempSetTimestamp = mRunningData.lastTimestamp;
                mRunningData.senTempSteady = false;
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Sets the loop current for a group of up to 30 devices at once, but only when devIdx
        /// starts a group: devIdx 0 covers devices 0 to 29 and devIdx 30 covers 30 to 59. Other
        /// devices only get their channel switched and the collection counters reset. Returns
        /// false, with curStep unchanged, on any failed OWI step.
        /// </summary>
        private bool TestSetCurrent(float setCurrent)
        {
            if (mRunningData.devIdx % 30 == 0)
            {
                // 每个大电源设置通道对应30个设备
                for (byte i = 0; i < 8; i++) CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, i, 17);
                byte bigChIdx = (byte)(mRunningData.devIdx / 30);
                if (!CtrlBoard.EnterOwiModeAll(PubData.DevUart.ctrlBoard, bigChIdx))
                {
                    Log_AppendLog("[电流校准]->进入通讯模式失败", true);
                    return false;
                }
                // clear fast-sleep-register for every OWI enter
                if (!WriteAllDevOneRegister(bigChIdx, 0x30, 0, true)) return false;

                // enable current(use bit1 as hardware access, bit4 as fast-sleep)
                if (!WriteAllDevOneRegister(bigChIdx, 0xA5, PubData.CalcA5RegisterValue(1), true)) return false;

                // update DAC registers for the devices of this channel group
                for (byte devIdx = mRunningData.devIdx; devIdx < PubData.deviceNum && devIdx < (bigChIdx + 1) * 30; devIdx++)
                {
                    if (!PubData.DeviceData.select[devIdx]) continue;

                    // DAC gain and offset are read from the device only at the first current point
                    // and cached in DeviceData for the later points.
                    if (mRunningData.currentIdx == 0)
                    {
                        // read gain/off from device
                        if (CtrlBoard.ReadChannelRegs(PubData.DevUart.ctrlBoard, devIdx, 0xC5, 4))
                            Calc_DACReg2Coeff(OWI.mOwiFrame.data, out PubData.DeviceData.DAC_Gain[devIdx], out PubData.DeviceData.DAC_Off[devIdx]);
                        else
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->读取DAC系数失败", true);
                            return false;
                        }
                    }

                    // The target is scaled by 1/24, corrected by the cached offset and gain, and
                    // scaled to a 16-bit code that is sent high byte first. Example: Gain 0, Off 0
                    // and setCurrent 12 give 0.5 * 24 * 2730.625 = 32767.5, truncated to 0x7FFF.
                    UInt16 wNew;
                    wNew = (UInt16)((setCurrent / 24d - PubData.DeviceData.DAC_Off[devIdx]) *
                                    (1.0d + PubData.DeviceData.DAC_Gain[devIdx]) * 24d * 2730.625);

                    Log_AppendLog("setCurrent=" + setCurrent.ToString("F3") + ", DAC Gain=" + PubData.DeviceData.DAC_Gain[devIdx].ToString("F6") +
                                  ", DAC Off=" + PubData.DeviceData.DAC_Off[devIdx].ToString("F6") + ", DAC=" + wNew.ToString("X4"), true);
                    mParamDataBuf[0] = (byte)(wNew >> 8);
                    mParamDataBuf[1] = (byte)(wNew & 0xFF);
                    if (!WriteDevRegisters(devIdx, 0x12, 2, mParamDataBuf)) return false;
                }

                // set current(use bit1 as hardware access, remove bit4 sleep-clear)
                if (!WriteAllDevOneRegister(bigChIdx, 0x30, 0x03, true)) return false;

                if (!WriteAllDevOneRegister(bigChIdx, 0x61, 0x5d, false)) return false;

                CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, bigChIdx, 19);       // switch AO(Current) and LOOP(Voltage)
                CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, bigChIdx, 18);       // enable current limit
            }


            // Every call, group start or not, selects this device's channel and stamps
            // currentSetTimestamp, from which TestCollectCurrent counts its settling delay.
            CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, mRunningData.devIdx);
            mRunningData.curStep++;
            mRunningData.steadyCnt = 0;
            mRunningData.lastValue = 0;
            mRunningData.totalCnt = 0;
            mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
            mRunningData.currentSetTimestamp = mRunningData.lastTimestamp;

            UpdateDataTable(mRunningData.devIdx, "testCurrent", "T" + (mRunningData.tempIdx + 1) + "A" + (mRunningData.currentIdx + 1) + "正在执行...", false);
            return true;
        }

        /// <summary>
        /// Samples the measured current after it settles. For currentDelay seconds after
        /// currentSetTimestamp each call only logs; after that a sample is taken every
        /// currentInterval seconds and folded into currentAvg with totalCnt. Once currentCheckNum
        /// samples are in, the point is marked done and written to the report against the
        /// configured current, the counters are cleared and true is returned.
        /// </summary>
        private bool TestCollectCurrent()
        {
            bool ret = false;
            UInt32 curTimestamp = Common.GetTimeStampSeconds();

            if (Math.Abs(curTimestamp - mRunningData.currentSetTimestamp) < PubData.Check.currentDelay)
            {
                Log_AppendLog("[电流测试]->等待电流稳定->" + mRunningData.ammeterAo.ToString("F4"), true);
                // Keeping lastLogTimestamp at now during the delay makes the first sample come one
                // currentInterval after the delay ends.
                mRunningData.lastLogTimestamp = curTimestamp;
            }
            else if (Math.Abs(curTimestamp - mRunningData.lastLogTimestamp) >= PubData.Check.currentInterval)
            {
                mRunningData.lastLogTimestamp = curTimestamp;
                mRunningData.totalCnt++;
                mRunningData.currentAvg = Common.COM_CalAvg(mRunningData.currentAvg, mRunningData.ammeterAo, mRunningData.totalCnt);

                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->第[" + mRunningData.totalCnt + "]次保存电流值" + mRunningData.ammeterAo.ToString("F4"), true);
                if (mRunningData.totalCnt >= PubData.Check.currentCheckNum)
                {
                    string str = "T" + (mRunningData.tempIdx + 1) + "A" + (mRunningData.currentIdx + 1) + "已完成";
                    UpdateDataTable(mRunningData.devIdx, "testCurrent", str, false);
                    Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[电流测试]->" + str + ", 平均电流->" + mRunningData.currentAvg.ToString("F4"), true);
                    mRunningData.steadyCnt = 0;
                    mRunningData.totalCnt = 0;
                    ret = true;
                    Report_WriteCurrentTest(mRunningData.devIdx, mRunningData.tempBoxTemp, PubData.Test.current[mRunningData.currentIdx], mRunningData.currentAvg);
                }
            }
            return ret;
        }

        /// <summary>
        /// Waits senTempDelay minutes from tempSetTimestamp, which TestWaitTempBox set when the box
        /// settled, for the sensor itself to follow. The wait is skipped by bSkipWait, by the same
        /// first-temperature shortcut as the box wait, or when the temperature box is not started
        /// at all.
        /// </summary>
        private void TestWaitSensorTemp()
        {
            UInt32 curTimestamp = Common.GetTimeStampSeconds();
            long dt = Math.Abs(curTimestamp - mRunningData.tempSetTimestamp);

            // log at interval of 10 seconds
            if (Math.Abs(curTimestamp - mRunningData.lastLogTimestamp) >= 10)
            {
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[压力测试]->[传感器温度]->" + mRunningData.sensorTemp.ToString("F2") + "-----传感器温度剩余等待时间:" + (PubData.Check.senTempDelay - dt /60), true);
                mRunningData.lastLogTimestamp = curTimestamp;
            }

            if (mRunningData.bSkipWait)
            {
                mRunningData.bSkipWait = false;
                mRunningData.senTempSteady = true;
            }
            else
            {
                if (dt >= PubData.Check.senTempDelay * 60)
                {
                    mRunningData.senTempSteady = true;
                }
            }

            if (mRunningData.tempIdx == 0 && PubData.Option.calibPres && PubData.Calib.temp[PubData.Calib.tempNum - 1] == PubData.Test.temp[0])
            {
                Log_AppendLog("[测试]: 第一个测试温度 = 最后一个校准温度, 无需再次等待", true);
                mRunningData.senTempSteady = true;
            }

            // Advancing starts the pressure test at the first configuration and point, and marks
            // this temperature's pressure test as in progress with its start time.
            if (mRunningData.senTempSteady || !PubData.Option.bStartTempbox)
            {
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[压力测试]->传感器温度稳定", true);
                mRunningData.curStep++;
                mRunningData.pressCfgIdx = 0;
                mRunningData.presIdx = 0;
                mRunningData.steadyCnt = 0;
                mRunningData.lastValue = 0;
                PubData.CalibProgress.testPress[mRunningData.tempIdx] = PubData.CALIB_PROGRESS_DOING;
                PubData.CalibProgress.testPressStart[mRunningData.tempIdx] = Common.GetTimeStampSeconds();
                mObjProgress.UpdateProgress();
            }
        }

        /// <summary>
        /// Sends the setpoint to the pressure generator. On success the step advances with
        /// presSteady false and lastValue at the setpoint, so the following wait starts from the
        /// target. On failure TaskError is raised and false is returned.
        /// </summary>
        private bool TestSetPressure(float setPressure)
        {
            bool ret = false;

            if (PressureGen.SetPressure(PubData.DevUart.presGen, PubData.DevType.presGen, setPressure))
            {
                Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[压力测试]->[设置压力]->" + setPressure.ToString("F3"), true);
                ret = true;
                mRunningData.curStep++;
                mRunningData.steadyCnt = 0;
                mRunningData.lastValue = setPressure;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
                mRunningData.presSteady = false;
            }
            else
            {
                ret = false;
                TaskError(mTaskName[mRunningData.curTask], "设置压力失败: " + setPressure.ToString("F3") + "KPa");
            }

            return ret;
        }
    }
}
