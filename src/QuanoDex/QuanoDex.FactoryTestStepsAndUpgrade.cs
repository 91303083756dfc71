/*
 * Runs the factory-test and maintenance work of the main form: keeping the PC awake, a zero-point
 * calibration step machine, an up-and-down pressure stroke test that records the averaged loop
 * current at each test point, error scoring with an xlsx report, rewriting a device's range
 * coefficients over OWI, and checking for and launching program upgrades. The test methods are
 * re-entrant step machines: each call does one step of mRunningData.curStep and returns, so they
 * are meant to be called over and over, for example from a timer. Progress lives in shared
 * mRunningData fields (curStep, presIdx, direction, counters and timestamps), and later steps rely
 * on values earlier steps left there. FTestPressTest writes U_A/D_A cells into mTestDataTable,
 * ReportCalcMistake scores those cells, and ReportSaveReport writes the table to disk, so they
 * must run in that order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FenvoVel;
using static FenvoVel.PubData;
using DevExpress.XtraEditors;
using NOVOSNS_NSA2860_Cal;

namespace QuanoDex
{
    public partial class QuanoDex : DevExpress.XtraEditors.XtraForm, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Both branches pass Continus, so under the Win32 SetThreadExecutionState rules the
        /// request stays in force until RestoreSleep calls it again with Continus alone.
        /// </summary>
        public static void PreventSleep(bool includeDisplay = false)
        {
            if (includeDisplay)
            {
                SetThreadExecutionState(ExecutionFlag.Continus | ExecutionFlag.System | ExecutionFlag.Display);  //不休眠(包含显示)
            }
            else
            {
                SetThreadExecutionState(ExecutionFlag.Continus | ExecutionFlag.System);  //不休眠(不包含显示)
            }
        }

        //恢复休眠
        public static void RestoreSleep()
        {
            SetThreadExecutionState(ExecutionFlag.Continus);
        }

        //重置休眠计时器
        public static void ResetSleepTimer(bool includeDisplay = false)
        {
            if (includeDisplay)
            {
                SetThreadExecutionState(ExecutionFlag.System | ExecutionFlag.Display);  //不休眠(包含显示)
            }
            else
            {
                SetThreadExecutionState(ExecutionFlag.System);  //不休眠(不包含显示)
            }
        }

        /// <summary>
        /// Zero-point step machine for one channel. Unselected channels return true at once so the
        /// caller can move past them. Each call refreshes the readings and runs the step in
        /// mRunningData.curStep. Steps 0 to 3 only advance curStep and return false; only step 4
        /// returns a result, from SensorTrimCheck.
        /// </summary>
        private bool FactoryTest_Zero(byte devIdx)
        {
            bool bRet = false;

            if (!DeviceData.select[devIdx])
            {
                return true;
            }

            // Selection is checked with the devIdx argument, but the readings and the steps below
            // use mRunningData.devIdx.
            FTestReadFunc(mRunningData.devIdx);

            switch (mRunningData.curStep)
            {
                case 0:  //发送压力到PCG40
                    Log_AppendLog("[PV调零]->设置压力: 0.000");
                    // In manual mode the first call shows the prompt and the following calls wait
                    // until another path sets bUserConfirmed. presSteady is set to true on
                    // confirmation, so TestWaitPress skips its CPC steady count and starts from
                    // the sensor delay.
                    if (mRunningData.bPresManualCtrl)  //设置为用户操作，而不是自动操作
                    {
                        if (!mRunningData.bWaitUserConfirm)  //等待用户确认压力流程还未开始
                        {
                            mRunningData.bWaitUserConfirm = true;  //进入等待用户确认流程
                            mRunningData.bUserConfirmed = false;  //未确认压力稳定
                            Log_AppendLog("等待用户设定压力......");
                            mRunningData.cpcPres = 0.0f;
                            MessageBoxUser(0, "请将压力设置为：" + mRunningData.cpcPres.ToString("F3") + " kPa，等待稳定后点击‘确定’");
                        }
                        else if (mRunningData.bUserConfirmed)  //用户已确认压力稳定
                        {
                            mRunningData.bWaitUserConfirm = false;  //用户等待结束
                            mRunningData.curStep++;
                            mRunningData.steadyCnt = 0;
                            mRunningData.lastValue = mRunningData.cpcPres;
                            mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                            mRunningData.presSteady = true;
                            Log_AppendLog("用户已确认压力稳定->" + mRunningData.cpcPres.ToString("F3"));
                        }
                    }
                    else
                    {
                        // On success FTestSetPressure advances curStep itself; on failure the step
                        // stays at 0 and is retried on the next call.
                        FTestSetPressure(0.0f);
                    }
                    break;
                case 1:  //进入OWI模式
                    if (FTestEnterOWIMode(mRunningData.devIdx))
                    {
                        mRunningData.curStep++;
                    }
                    break;
                case 2:  //夹断阀关阀，等待压力稳定
                    if (TestWaitPress(0.0f))  //等待压力稳定
                    {
                        mRunningData.curStep++;
                    }
                    break;
                case 3:  //开始调零, 零点值设置为AD值
                    if (PvZeroHandler(mRunningData.devIdx))
                    {
                        mRunningData.curStep++;
                    }
                    break;
                case 4:  //出厂测试前发送4-20电流
                    // Maps 0 kPa onto the 4 to 20 mA span of the new range. For example, newLRV
                    // -50 and newURV 50 give 4 + (50/100)*16 = 12 mA; a range starting at 0 gives
                    // 4 mA.
                    float current = 4.0f + ((0.0f - FactoryParam.newLRV) / (FactoryParam.newURV - FactoryParam.newLRV)) * 16.0f;
                    bRet = SensorTrimCheck(devIdx, current);
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Sends the target to the pressure generator. On success it clears presSteady and totalCnt
        /// and stamps lastTimestamp, so TestWaitPress starts over from the CPC steady check, and it
        /// moves curStep forward. On failure it logs, returns false and leaves the step unchanged.
        /// </summary>
        private bool FTestSetPressure(float setPressure)
        {
            bool bRet = true;

            if (PressureGen.SetPressure(DevUart.presGen, DevType.presGen, setPressure))
            {
                mRunningData.presSteady = false;
                mRunningData.totalCnt = 0;
                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                mRunningData.curStep++;
            }
            else
            {
                Log_AppendLog("设置压力[" + setPressure.ToString(Check.cpcAccuracy) + "]失败");
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// 进入测量模式(先所有电流表为计量模式，然后将测量通道的电流表设置为测量模式，同时切换到目标压力传感器通道)
        /// </summary>
        /// <param name="devIdx"></param>
        /// <returns></returns>
        private bool FTestEnterMeasureMode(byte devIdx)
        {
            // Board index is the channel divided by 30; for example channel 45 is on board 1.
            byte dstBoard = (byte)(devIdx / 30);
            // The ammeter reconfiguration below runs only when TaskConfigCtrlBox reports a change.
            // The channel switch after the block runs on every call.
            if (TaskConfigCtrlBox(devIdx, 0xff))  //设备配置发生变化
            {
                //所有电流表为计量模式
                for (byte i = 0; i < 8; i++)
                {
                    CtrlBoard.SwitchAmmeter(DevUart.ctrlBoard, i, 17);
                }

                dstBoard = (byte)(devIdx / 30);
                // A failed register write returns false before the channel switch, so the caller
                // stays on this step and tries again.
                if (!WriteAllDevOneRegister(dstBoard, (byte)RegName.reg_amCommonParam, 93, false))  //电流表设置默认工作方式
                {
                    return false;
                }

                //电流表设置为测量模式
                CtrlBoard.SwitchAmmeter(DevUart.ctrlBoard, dstBoard, 19);
                CtrlBoard.SwitchAmmeter(DevUart.ctrlBoard, dstBoard, 18);
            }

            //控制板通道切换
            CtrlBoard.SwitchDevChannel(DevUart.ctrlBoard, devIdx);
            
            return true;
        }

        /// <summary>
        /// 检查CPC值是否稳定
        /// </summary>
        /// <param name="dstPressure"></param>
        /// <returns></returns>
        private bool TestPressSteadyCheck(float dstPressure)
        {
            // Counts consecutive readings of the current CPC pressure that fall within
            // pressDeviation of the target. Any reading outside the band resets the count to zero.
            bool bRet = false;

            Int32 PDATA = mRunningData.rawPDATA[mRunningData.devIdx];
            float cpcPres = mRunningData.cpcPres;

            //检查压力值，进行压力稳定check
            if (Math.Abs(cpcPres - dstPressure) <= FenvoVel.PubData.Check.pressDeviation)
            {
                mRunningData.steadyCnt++;
                // For example, with presCheckNum 3, three in-band calls in a row return true. On
                // success the counters are cleared, senPressSteady is cleared and lastTimestamp is
                // stamped, so the sensor settling delay in TestWaitPress is measured from this
                // moment.
                if (mRunningData.steadyCnt >= FenvoVel.PubData.Check.presCheckNum)
                {
                    Log_AppendLog("通道[" + (mRunningData.devIdx + 1) + "]->[CPC压力稳定]->" + cpcPres.ToString("F3") + ", " + PDATA);
                    mRunningData.totalCnt = 0;
                    mRunningData.steadyCnt = 0;
                    mRunningData.senPressSteady = false;
                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                    bRet = true;
                }
            }
            else
            {
                mRunningData.steadyCnt = 0;
            }

            return bRet;
        }

        /// <summary>
        /// 等待压力稳定
        /// </summary>
        /// <param name="dstPressure"></param>
        /// <returns></returns>
        private bool TestWaitPress(float dstPressure)
        {
            // Waits for a stable pressure in stages, advancing at most one stage per log interval:
            // CPC steady count, then senPressDelay seconds for the sensor, then delayTime seconds
            // for the ADC, then presAdcCollectNum in-band samples whose ammeter current is
            // averaged into currentAvg. It returns true only on the call that completes the last
            // stage.
            bool bRet = false;
            uint curTime = Common.GetTimeStampSeconds();
            int delayTime = FenvoVel.PubData.Check.presAdcCollectDelay;
            float cpcPres = mRunningData.cpcPres;  //当前压力值
            int logInterval;

            // Before the CPC pressure is steady the stage is checked every presInterval seconds;
            // after that, every presAdcCollectInterval seconds.
            if (!mRunningData.presSteady)
            {
                logInterval = FenvoVel.PubData.Check.presInterval;
            }
            else
            {
                logInterval = FenvoVel.PubData.Check.presAdcCollectInterval;
            }

            if (Math.Abs(curTime - mRunningData.lastLogTimestamp) >= logInterval)
            {
                Log_AppendLog("[等待压力稳定]，目标压力:" + dstPressure.ToString(FenvoVel.PubData.Check.cpcAccuracy) +
                    ",当前压力:" + cpcPres.ToString(FenvoVel.PubData.Check.cpcAccuracy) +
                    ",允许误差:" + FenvoVel.PubData.Check.pressDeviation.ToString() +
                    ",当前电流:" + mRunningData.ammeterAo.ToString("F3"));

                if (dstPressure == 0.0f)
                {
                    // A target of exactly 0 doubles the ADC settling wait.
                    delayTime *= 2;
                }

                if (!mRunningData.presSteady)  //检查压力稳定
                {
                    mRunningData.presSteady = TestPressSteadyCheck(dstPressure);
                }
                else if (!mRunningData.senPressSteady)  //等待传感器压力值稳定
                {
                    // Seconds left of the sensor delay, measured from the lastTimestamp stamped
                    // when the CPC pressure became steady. bSkipWait ends the wait early and is
                    // cleared as soon as it is used.
                    int leftTime = (int)(FenvoVel.PubData.Check.senPressDelay - (curTime - mRunningData.lastTimestamp));
                    if ((leftTime <= 0) || mRunningData.bSkipWait)
                    {
                        mRunningData.bSkipWait = false;
                        mRunningData.senPressSteady = true;
                        mRunningData.lastTimestamp = curTime;
                        Log_AppendLog("传感器压力稳定");
                    }
                    else
                    {
                        Log_AppendLog("等待传感器压力稳定, [剩余时间]->" + leftTime.ToString());
                    }
                }
                else if (Math.Abs(curTime - mRunningData.lastTimestamp) < delayTime)
                {
                    Log_AppendLog("等待AD值稳定, [压力AD]->" + mRunningData.rawPDATA[mRunningData.devIdx].ToString());

                }
                else if (Math.Abs(cpcPres - dstPressure) <= FenvoVel.PubData.Check.pressDeviation)
                {
                    mRunningData.totalCnt++;
                    mRunningData.currentAvg = Common.COM_CalAvg(mRunningData.currentAvg, mRunningData.ammeterAo, mRunningData.totalCnt);//计算平均值
                    Log_AppendLog("稳定次数:" + mRunningData.totalCnt.ToString());
                    if (mRunningData.totalCnt >= FenvoVel.PubData.Check.presAdcCollectNum)
                    {
                        // The count is clamped at presAdcCollectNum, and currentAvg holds the mean
                        // that FTEST_STEP_DO records.
                        mRunningData.totalCnt = FenvoVel.PubData.Check.presAdcCollectNum;
                        Log_AppendLog("压力稳定, 电流=" + mRunningData.currentAvg.ToString("F4"));
                        bRet = true;
                    }
                }
                else
                {
                    mRunningData.totalCnt = 0;
                    Log_AppendLog("稳定次数:" + mRunningData.totalCnt.ToString());
                }
                mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
            }

            return bRet;
        }

        /// <summary>
        /// 压力保持通道切换的时候做行程切换操作
        /// 传参主要为了保持函数独立性
        /// </summary>
        /// <param name="bIsLastCh"></param>
        public void FTestPressChangeCh(bool bIsLastCh)
        {
            if (bIsLastCh)
            {
                mRunningData.curStep = FTEST_STEP_SET;
                if (++mRunningData.presIdx >= FenvoVel.PubData.FACTORY_TEST_POINT_NUM)
                {
                    if (mRunningData.direction == 0)
                    {
                        mRunningData.presIdx = 0;
                        mRunningData.direction = 1;
                        Log_AppendLog("改变行程方向");
                    }
                    else
                    {
                        mRunningData.presIdx = 0;
                        mRunningData.totalCnt = 0;
                        mRunningData.direction = 0;
                        mRunningData.curTask++;
                        Log_AppendLog("所有行程完成");
                    }
                }
            }
        }


        /// <summary>
        /// 压力保持Timer的响应方法
        /// </summary>
        public void FTestPressTest()
        {
            float tmpDstPressure;
            string tmpStr;

            switch (mRunningData.curStep)
            {
                // On the down stroke presIdx counts the same points in reverse: with 5 points,
                // presIdx 0 targets testPoint[4].
                case FTEST_STEP_SET:  //发送压力到PCG40
                    if (mRunningData.presIdx < FenvoVel.PubData.FACTORY_TEST_POINT_NUM)
                    {
                        if (mRunningData.direction == 0)
                        {
                            tmpDstPressure = FenvoVel.PubData.FactoryParam.testPoint[mRunningData.presIdx];
                            Log_AppendLog("[上行程]->设置压力：" + tmpDstPressure.ToString(FenvoVel.PubData.Check.cpcAccuracy));
                        }
                        else
                        {
                            tmpDstPressure = FenvoVel.PubData.FactoryParam.testPoint[FenvoVel.PubData.FACTORY_TEST_POINT_NUM - 1 - mRunningData.presIdx];
                            Log_AppendLog("[下行程]->设置压力：" + tmpDstPressure.ToString(FenvoVel.PubData.Check.cpcAccuracy));
                        }

                        if (mRunningData.bPresManualCtrl)  //设置为用户操作，而不是自动操作
                        {
                            if (!mRunningData.bWaitUserConfirm)  //等待用户确认压力流程还未开始
                            {
                                mRunningData.bWaitUserConfirm = true;  //进入等待用户确认流程
                                mRunningData.bUserConfirmed = false;  //未确认压力稳定
                                Log_AppendLog("等待用户设定压力......");
                                mRunningData.cpcPres = tmpDstPressure;
                                MessageBoxUser(0, "请将压力设置为：" + mRunningData.cpcPres.ToString("F3") + " kPa，等待稳定后点击‘确定’");
                            }
                            else if (mRunningData.bUserConfirmed)  //用户已确认压力稳定
                            {
                                mRunningData.bWaitUserConfirm = false;  //用户等待结束
                                mRunningData.curStep++;
                                mRunningData.steadyCnt = 0;
                                mRunningData.lastValue = mRunningData.cpcPres;
                                mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                                mRunningData.presSteady = true;
                                Log_AppendLog("用户已确认压力稳定->" + mRunningData.cpcPres.ToString("F3"));
                            }
                            else
                            {
                                // Still waiting for the user to confirm, so the thread pauses to
                                // slow down polling.
                                Thread.Sleep(500);
                            }
                        }
                        else
                        {
                            FTestSetPressure(tmpDstPressure);
                        }
                    }
                    else
                    {
                        // This covers presIdx already past the last point when the step runs. On
                        // the down stroke it only advances curTask and leaves presIdx and
                        // direction unchanged.
                        if (mRunningData.direction == 0)  //修改行程方向
                        {
                            mRunningData.presIdx = 0;
                            mRunningData.direction = 1;
                            Log_AppendLog("改变行程方向");
                        }
                        else
                        {
                            mRunningData.curTask++;
                        }
                    }
                    break;
                case FTEST_STEP_MEASURE:  //执行通道如果测试打开，所有电流表设置为计量模式，测试通道的电流表设置为测量模式
                    if (FTestEnterMeasureMode(mRunningData.devIdx))
                    {
                        mRunningData.curStep++;
                    }
                    break;
                case FTEST_STEP_WAIT:  //检查压力稳定
                    if (mRunningData.direction == 0)
                    {
                        tmpDstPressure = FenvoVel.PubData.FactoryParam.testPoint[mRunningData.presIdx];
                    }
                    else
                    {
                        tmpDstPressure = FenvoVel.PubData.FactoryParam.testPoint[FenvoVel.PubData.FACTORY_TEST_POINT_NUM - 1 - mRunningData.presIdx];
                    }
                    if (TestWaitPress(tmpDstPressure))  //等待压力稳定
                    {
                        mRunningData.curStep++;
                    }
                    break;
                case FTEST_STEP_DO:  //记录电流值
                    if (mRunningData.direction == 0)
                    {
                        // Column names tie each reading to its test point. Up stroke presIdx 0
                        // gives U_A1; down stroke presIdx 0 with 5 points gives D_A5, the same
                        // pressure as U_A5, so ReportCalcMistake can pair U_Aj with D_Aj.
                        tmpStr = "U_A" + (mRunningData.presIdx + 1);  //测点1:U_A1 测点2:U_A2

                    }
                    else
                    {
                        tmpStr = "D_A" + (FenvoVel.PubData.FACTORY_TEST_POINT_NUM - (mRunningData.presIdx));
                    }
                    
                    Log_AppendLog("记录测试数据，通道：" + (mRunningData.devIdx + 1) + ", A：" + mRunningData.currentAvg.ToString("F3"));
                    FTestUpdateDataTable(mRunningData.devIdx, tmpStr, mRunningData.currentAvg.ToString("F3"));
                    mRunningData.totalCnt = 0;
                    // Goes back to the measure step with bSwNextChannel set rather than to
                    // FTEST_STEP_SET. The point index moves on only when FTestPressChangeCh is
                    // called for the last channel.
                    mRunningData.curStep = FTEST_STEP_MEASURE;
                    mRunningData.lastLogTimestamp = Common.GetTimeStampSeconds();
                    mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
                    mRunningData.bSwNextChannel = true;
                    break;
                case FTEST_STEP_CHECK:
                    break;
            }
        }

        /// <summary>
        /// 计算误差，比较数据
        /// </summary>
        public void ReportCalcMistake()
        {
            float maxErr = 0, maxDiff = 0, err = 0, diff = 0;
            // Rows are indexed by channel, so DeviceData.select[i] skips channels that were not
            // tested.
            for (int i = 0; i < mTestDataTable.Rows.Count; i++)
            {
                if (!DeviceData.select[i])
                {
                    continue;
                }
                var row = mTestDataTable.Rows[i];
                maxErr = 0;
                maxDiff = 0;
                // err and diff are reset for each point. err holds the larger-magnitude of the up
                // and down deviations from FactoryParam.current, keeping its sign. diff is just
                // |up - down| at that point.
                for (int j = 1; j <= FenvoVel.PubData.FACTORY_TEST_POINT_NUM; j++)
                {
                    err = 0;
                    diff = 0;
                    string key = null;
                    float up, down;

                    key = "U_A" + j.ToString();
                    // If a cell does not parse, TryParse yields 0, so a missing reading counts as
                    // 0 mA minus the expected current.
                    float.TryParse(row[key].ToString(), out up);
                    up -= FenvoVel.PubData.FactoryParam.current[j - 1];

                    key = "D_A" + j.ToString();
                    float.TryParse(row[key].ToString(), out down);
                    down -= FenvoVel.PubData.FactoryParam.current[j - 1];

                    if (Math.Abs(up) > Math.Abs(err))
                    {
                        err = up;
                    }

                    if (Math.Abs(down) > Math.Abs(err))
                    {
                        err = down;
                    }

                    if (Math.Abs(up - down) >= diff)
                    {
                        diff = Math.Abs(up - down);
                    }

                    row["err" + j.ToString()] = err.ToString(FenvoVel.PubData.Check.cpcAccuracy);
                    row["diff" + j.ToString()] = diff.ToString(FenvoVel.PubData.Check.cpcAccuracy);

                    if (Math.Abs(err) > Math.Abs(maxErr))
                    {
                        maxErr = err;
                    }

                    if (Math.Abs(diff) > Math.Abs(maxDiff))
                    {
                        maxDiff = diff;
                    }
                }

                row["maxErr"] = maxErr.ToString(FenvoVel.PubData.Check.cpcAccuracy);
                row["maxDiff"] = maxDiff.ToString(FenvoVel.PubData.Check.cpcAccuracy);

                // Set on the row at once, like the errors above, so the report saved next has it.
                row["result"] = (Math.Round(Math.Abs(maxErr), 3) <= FenvoVel.PubData.FactoryParam.requiredAccuracy * 16.0) ? "OK" : "NG";
                FTestUpdateDataTable(i, "result", row["result"].ToString());
            }
        }

        /// <summary>
        /// 保存出厂测试报告
        /// </summary>
        /// <param name="prjPath"></param>
        private void ReportSaveReport(string prjPath)
        {
            NPOI.SS.UserModel.IWorkbook workbook;
            string fileName;
            string fileDir;

            //获取文件保存路径
            fileDir = System.DateTime.Now.ToString(@"yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "_Test";
            fileName = prjPath + fileDir + "\\Test-" + System.DateTime.Now.ToString(@"HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + ".xlsx";
            if (!Directory.Exists(prjPath + fileDir))
            {
                Directory.CreateDirectory(prjPath + fileDir);
            }

            workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet("测试报告");

            //xlssheet第一行为标题行，与dataTable一致
            NPOI.SS.UserModel.IRow row = sheet.CreateRow(0);
            for (int i = 0; i < mTestDataTable.Columns.Count; ++i)
            {
                // Header text comes from the grid's columns by position, so the grid and
                // mTestDataTable must have the same column order and count.
                row.CreateCell(i).SetCellValue(testDataList.Columns[i].HeaderText);
            }

            //每行第一列设置datatable的相应列,例如datatable第4行 = xlssheet的第5行
            for (int i = 0; i < mTestDataTable.Rows.Count; ++i)
            {
                row = sheet.CreateRow(i + 1);
                var dataRow = mTestDataTable.Rows[i];
                for (int j = 0; j < mTestDataTable.Columns.Count; ++j)
                {
                    // Every cell is written as text, including numbers.
                    row.CreateCell(j).SetCellValue(dataRow[j].ToString());
                }
            }

            //最终写入文件
            try
            {
                using (var file = new FileStream(fileName, FileMode.Create))
                {
                    workbook.Write(file);
                }
                Log_AppendLog("出厂测试完成，生成报告：" + fileName);
                // The report path is handed on only after a successful write. On an exception the
                // failure is only logged.
                mObjFactory.SetReportPath(fileName);
            }
            catch (Exception ex)
            {
                Log_AppendLog("出厂测试完成，生成报告失败：" + ex.Message);
            }
        }


        /// <summary>
        /// Changes a channel to the new range by rescaling its gain and offset coefficients. Steps
        /// in order: read the coefficients, unlock, write the new ones, enter EE mode, burn EE,
        /// wait, lock, exit OWI. Unselected channels return true. Any failed step after the read
        /// returns false at once and skips the remaining steps; DeviceData then keeps the
        /// coefficients that were read.
        /// </summary>
        public bool FactoryTest_ReRange(byte devIdx)
        {
            bool bRet;

            if (!DeviceData.select[devIdx])
            {
                return true;
            }

            bRet = CtrlBoard.EnterOwiMode(DevUart.ctrlBoard, devIdx);  //进入OWI的目的是因为开发板需要进入OWI
 
            double Scale;
            double Off;
            int dat;
            uint regVal;

            // 读取原来的Scale系数
            bRet = CtrlBoard.ReadChannelRegs(DevUart.ctrlBoard, devIdx, (int)RegName.reg_sysScaleOff0, 6);
            if (bRet)
            {
                // 读出来的Scale系数存储到数组中
                dat = FenvoVel.OWI.mOwiFrame.data[0] << 24 | FenvoVel.OWI.mOwiFrame.data[1] << 16 | FenvoVel.OWI.mOwiFrame.data[2] << 8;
                dat >>= 8;
                DeviceData.Scale_Off[devIdx] = dat / 8388608.0;
                // The gain is an unsigned 24-bit value with 16 fraction bits: bytes 01 00 00 give
                // 65536, which is 1.0.
                regVal = (uint)(FenvoVel.OWI.mOwiFrame.data[3] << 16 | FenvoVel.OWI.mOwiFrame.data[4] << 8 | FenvoVel.OWI.mOwiFrame.data[5]);
                DeviceData.Scale_S[devIdx] = regVal / 65536.0;

                // A zero gain would divide by zero in the offset formula below, so it is treated
                // as 1.
                if (DeviceData.Scale_S[devIdx] == 0.0)
                {
                    DeviceData.Scale_S[devIdx] = 1;
                }

                Log_AppendLog("[量程迁移]->通道[" + (devIdx + 1) + "]->Scale_S=" + DeviceData.Scale_S[devIdx].ToString("F6") + ", Scale_Off=" + DeviceData.Scale_Off[devIdx].ToString("F6"));
            }
            else
            {
                Log_AppendLog("[量程迁移]->通道[" + (devIdx + 1) + "]->读取系数失败");
                return bRet;
            }

            // 计算新的Scale系数
            Scale = (5 * (FactoryParam.newLRV - DeviceData.LRV[devIdx]) + (DeviceData.URV[devIdx] - FactoryParam.newURV)) / (6 *  DeviceData.Scale_S[devIdx] * (DeviceData.URV[devIdx] - DeviceData.LRV[devIdx])) + DeviceData.Scale_Off[devIdx];
            Off = ((DeviceData.URV[devIdx] - DeviceData.LRV[devIdx]) / (FactoryParam.newURV - FactoryParam.newLRV) * DeviceData.Scale_S[devIdx]);
            Log_AppendLog("[量程迁移]->通道[" + (devIdx + 1) + "]->Scale_S=" + Off.ToString("F6") + ", Scale_Off=" + Scale.ToString("F6"));

            mParamDataBuf[0] = 0x00;
            bRet = WriteDevRegisters(devIdx, (int)RegName.reg_sysLock, 1, mParamDataBuf);
            if (!bRet)
            {
                return bRet;
            }

            // 将新的Scale系数写入开发板里
            dat = (int)(Scale * 8388608);
            regVal = (UInt32)(Off * 65536);

            mParamDataBuf[0] = (byte)((dat >> 16) & 0xff);
            mParamDataBuf[1] = (byte)((dat >> 8) & 0xff);
            mParamDataBuf[2] = (byte)((dat >> 0) & 0xff);
            mParamDataBuf[3] = (byte)((regVal >> 16) & 0xff);
            mParamDataBuf[4] = (byte)((regVal >> 8) & 0xff);
            mParamDataBuf[5] = (byte)((regVal >> 0) & 0xff);

            bRet = WriteDevRegisters(devIdx, (int)RegName.reg_sysScaleOff0, 6, mParamDataBuf);
            if (!bRet)
            {
                Log_AppendLog("[量程迁移]->通道[" + (devIdx + 1) + "]->写入系数失败");
                return bRet;
            }

            // 进入寄存器EE烧写模式
            mParamDataBuf[0] = 0x33;
            bRet = WriteDevRegisters(devIdx, (int)RegName.reg_sysLock, 1, mParamDataBuf);
            if (!bRet)
            {
                Log_AppendLog("[量程迁移]->通道[" + (devIdx + 1) + "]->进入EE烧写失败");
                return bRet;
            }

            // 烧写EE
            mParamDataBuf[0] = 0x1E;
            bRet = WriteDevRegisters(devIdx, (int)RegName.reg_sysEEOP, 1, mParamDataBuf, false);
            if (!bRet)
            {
                Log_AppendLog("[量程迁移]->通道[" + (devIdx + 1) + "]->写入EE失败");
                return bRet;
            }
            else
            {
                // 等待2s延时，否则通信会失败
                if (!FenvoVel.PubData.DebugEn.bCtrlBoard)
                {
                    // The wait is skipped when DebugEn.bCtrlBoard is set.
                    FenvoVel.Common.COM_Sleep(2000);
                }
            }

            // 退出EE烧写模式
            mParamDataBuf[0] = 0x03;
            bRet = WriteDevRegisters(devIdx, (int)RegName.reg_sysLock, 1, mParamDataBuf, true);
            if (!bRet)
            {
                return bRet;
            }

            bRet = CtrlBoard.ExitOwiMode(DevUart.ctrlBoard, devIdx);  //退出OWI模式
            if (!bRet)
            {
                Log_AppendLog("[量程迁移]->通道[" + (devIdx + 1) + "]->退出OWI失败");
                return bRet;
            }

            // 将新的Scale系数存储到DeviceData里
            DeviceData.Scale_Off[devIdx] = Scale;
            DeviceData.Scale_S[devIdx] = Off;

            return bRet;
        }

        //////////////////////////////// 版本升级 //////////////////////////////////////////
        /// <summary>
        /// 结束指定名称的进程
        /// </summary>
        /// <param name="strProcessesByName"></param>
        private void KillProcess(string strProcessesByName)
        {
            // Process names have no extension, so a name such as "Upgrade.exe" also matches
            // processes named "Upgrade". Each match is killed and given up to one second to exit.
            // Errors, such as a process that has already gone, are ignored.
            string[] nameParts = strProcessesByName.Split('.');
            foreach (Process proc in Process.GetProcesses())
            {
                if (proc.ProcessName.Equals(strProcessesByName) || proc.ProcessName.Equals(nameParts[0]))
                {
                    try
                    {
                        proc.Kill();
                        proc.WaitForExit(1000);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// 启动升级进程
        /// </summary>
        private void StartUpgradeProcess()
        {
            // The upgrader receives the download URL, app name and both ini names as one argument
            // joined by '|'.
            string urls = mAppUrl + "|" + mAppName + "|" + mIniName + "|" + mIniName_;
            if(File.Exists(mRunDir + mUpgradeName))
            {
                // The running app is backed up first. Any running upgrader is closed before a new
                // one is started, and then this application exits so its files can be replaced.
                File.Copy(mAppName, mAppBakName, true);  //备份当前APP
                KillProcess(mUpgradeName);
                System.Diagnostics.Process.Start(mRunDir + mUpgradeName, urls);
                Application_Exit(true);
            }
            else
            {
                MessageBox.Show("升级文件缺失，无法完成版本升级。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //检查版本信息是否更新
        private bool checkVerInfo()
        {
            // Returns true only when the downloaded ini reports an app version code higher than
            // SW_VER_CODE. A failed download, an ini that fails the header check, or any exception
            // while reading gives false.
            bool retVal = false;
            if(FenvoVel.Upgrade.Download(mAppUrl, mIniName, mRunDir, mIniName_))
            {
                string[] tmp = File.ReadAllLines(mRunDir + mIniName_);
                if ((tmp != null) && (tmp.Length >= 3) && tmp[0].Contains(INI_VER_SECTION) && tmp[1].Contains(APP_VERCODE_KEY))
                {
                    // On first run the local ini is seeded from the downloaded copy, so the
                    // upgrader versions compare equal and no upgrader download happens.
                    if(!File.Exists(mRunDir + mIniName))
                    {
                        File.Copy(mRunDir + mIniName_, mRunDir + mIniName, true);
                    }

                    try
                    {
                        //读取下载文件
                        int upgradeVerCode = FenvoVel.Profile.ReadIntValue(INI_VER_SECTION, UPGRADE_VERCODE_KEY, mRunDir + mIniName);
                        int upgradeVerCode_ = FenvoVel.Profile.ReadIntValue(INI_VER_SECTION, UPGRADE_VERCODE_KEY, mRunDir + mIniName_);
                        // The upgrader is refreshed and its version recorded in the local ini
                        // whenever the server's upgrader code is higher, even when the app itself
                        // is current.
                        if (upgradeVerCode < upgradeVerCode_)
                        {
                            FenvoVel.Upgrade.Download(mUpgradeExeUrl, mUpgradeName, mRunDir, mUpgradeName);  //更新升级程序
                            FenvoVel.Profile.WriteIntValue(INI_VER_SECTION, UPGRADE_VERCODE_KEY, upgradeVerCode_, mRunDir + mIniName);
                            FenvoVel.Profile.WriteStringValue(INI_VER_SECTION, UPGRADE_VERNAME_KEY, FenvoVel.Profile.ReadStringValue(INI_VER_SECTION, UPGRADE_VERNAME_KEY, mRunDir + mIniName_), mRunDir + mIniName);
                        }

                        int appVerCode = QuanoDex.SW_VER_CODE;
                        int appVerCode_ = FenvoVel.Profile.ReadIntValue(INI_VER_SECTION, APP_VERCODE_KEY, mRunDir + mIniName_);
                        if(appVerCode < appVerCode_)
                        {
                            retVal = true;  //发现程序新版本
                        }
                    }
                    catch { }
                }
            }
            return retVal;
        }

        private void verTimer_Tick(object sender, EventArgs e)
        {
            //Stop timer
            verTimer.Stop();
            if(!File.Exists(mRunDir + "MathNet.Numerics.dll"))
            {
                // Fetches MathNet.Numerics.dll from the app URL if it is missing from the run
                // directory.
                FenvoVel.Upgrade.Download(mAppUrl, "MathNet.Numerics.dll", mRunDir, "MathNet.Numerics.dll");
            }
            //check for new version
            if (checkVerInfo())//发现新版本
            {
                string appVer = FenvoVel.Profile.ReadStringValue(INI_VER_SECTION, APP_VERNAME_KEY, mRunDir + mIniName_);
                UpdateFormTitle("mA Calibration Tool   V1.1.4（发现新版本 V" + appVer + "）", true);
            }
            else
            {
                UpdateFormTitle("mA Calibration Tool   V1.1.4", false);
            }
            //restart timer
            verTimer.Interval = TIMER_INTERVAL;
            verTimer.Start();
        }

        //手动检查版本
        private void CheckVer_Click()
        {
            // The wait dialog is closed on both branches before any message box appears. tInfo
            // stays empty if the release notes cannot be downloaded.
            string tInfo = "";
            WaitDlg objWaitDlg = new WaitDlg("检查版本...");
            objWaitDlg.Wait_Start(objWaitDlg);
            if (checkVerInfo())
            {
                if(FenvoVel.Upgrade.Download(mAppUrl, mUpdateInfoName, mRunDir, mUpdateInfoName))
                {
                    tInfo = File.ReadAllText(mRunDir + mUpdateInfoName);
                }
                objWaitDlg.Wait_End();
                string appVer = FenvoVel.Profile.ReadStringValue(INI_VER_SECTION, APP_VERNAME_KEY, mRunDir + mIniName_);
                if (DialogResult.Yes == MessageBox.Show("发现新版本，是否立即升级？ (V" + appVer + ")\r\n" + tInfo, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    StartUpgradeProcess();
                }
            }
            else
            {
                objWaitDlg.Wait_End();
                // Even when no newer version is found, the user may force the upgrade, which runs
                // the same StartUpgradeProcess path.
                if (DialogResult.Yes == MessageBox.Show("未检测到新版本，是否强制升级？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    StartUpgradeProcess();
                }
            }
        }

        /// <summary>
        /// Disposes the designer components container only on an explicit dispose, and then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
