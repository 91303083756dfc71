/*
 * Runs the factory test for a bank of transmitter channels on the main form. A DataTable bound to
 * the testDataList grid holds one row per channel, and row index i is channel i+1. A background
 * thread polls mRunningData.curState and, while it is WORK_STATUS_START, works through the
 * re-range, PV zero and pressure test tasks over every selected channel before finishing. Channel
 * state lives in the PubData.DeviceData arrays, indexed the same way as the rows, and the worker
 * thread changes rows only through FTestUpdateDataTable, which marshals the change to the UI
 * thread. FactoryTestInit must run first to build the columns and start the thread, and
 * FactoryTestStart then arms a run.
 */
using DevExpress.XtraEditors;
using FluentFTP;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using FenvoVel;
using Control = System.Windows.Forms.Control;

namespace QuanoDex
{
	public partial class QuanoDex : XtraForm, IMessageFilter
	{
		/// <summary>
		/// Clears the table and adds one blank, unselected row for each channel 1..deviceNum,
		/// labelled by its 1-based channel number. The column names must match the ones created in
		/// FactoryTestInit, or the indexer assignments throw.
		/// </summary>
		private void TestDataTableInit()
		{
			this.mTestDataTable.Rows.Clear();
			for (int i = 1; i <= (int)PubData.deviceNum; i++)
			{
				DataRow dataRow = this.mTestDataTable.NewRow();
				dataRow["t_select"] = false;
				dataRow["t_devCh"] = "通道" + i.ToString();
				dataRow["t_scan"] = "扫描";
				dataRow["t_status"] = "";
				dataRow["deviceSN"] = "";
				dataRow["testLRV"] = "";
				dataRow["testURV"] = "";
				dataRow["result"] = "";
				dataRow["maxErr"] = "";
				dataRow["maxDiff"] = "";
				dataRow["P1"] = "";
				dataRow["P2"] = "";
				dataRow["P3"] = "";
				dataRow["P4"] = "";
				dataRow["P5"] = "";
				dataRow["A1"] = "";
				dataRow["A2"] = "";
				dataRow["A3"] = "";
				dataRow["A4"] = "";
				dataRow["A5"] = "";
				dataRow["U_A1"] = "";
				dataRow["U_A2"] = "";
				dataRow["U_A3"] = "";
				dataRow["U_A4"] = "";
				dataRow["U_A5"] = "";
				dataRow["D_A5"] = "";
				dataRow["D_A4"] = "";
				dataRow["D_A3"] = "";
				dataRow["D_A2"] = "";
				dataRow["D_A1"] = "";
				dataRow["err1"] = "";
				dataRow["err2"] = "";
				dataRow["err3"] = "";
				dataRow["err4"] = "";
				dataRow["err5"] = "";
				dataRow["diff1"] = "";
				dataRow["diff2"] = "";
				dataRow["diff3"] = "";
				dataRow["diff4"] = "";
				dataRow["diff5"] = "";
				dataRow["report"] = "";
				this.mTestDataTable.Rows.Add(dataRow);
			}
		}

		/// <summary>
		/// Copies the current range, the five test points (formatted with cpcAccuracy) and the five
		/// expected currents (three decimals) into the rows of selected channels only. A row's
		/// serial number is filled once, from the current seconds timestamp as eight hex digits,
		/// and is kept on later updates because of the empty-string check.
		/// </summary>
		private void TestDataTableUpdate()
		{
			for (int i = 0; i < (int)PubData.deviceNum; i++)
			{
				if (PubData.DeviceData.select[i])
				{
					DataRow dataRow = this.mTestDataTable.Rows[i];
					if (dataRow["deviceSN"].ToString() == "")
					{
						dataRow["deviceSN"] = Common.GetTimeStampSeconds().ToString("X8");
					}
					dataRow["testLRV"] = PubData.FactoryParam.newLRV.ToString(PubData.Check.cpcAccuracy);
					dataRow["testURV"] = PubData.FactoryParam.newURV.ToString(PubData.Check.cpcAccuracy);
					dataRow["P1"] = PubData.FactoryParam.testPoint[0].ToString(PubData.Check.cpcAccuracy);
					dataRow["P2"] = PubData.FactoryParam.testPoint[1].ToString(PubData.Check.cpcAccuracy);
					dataRow["P3"] = PubData.FactoryParam.testPoint[2].ToString(PubData.Check.cpcAccuracy);
					dataRow["P4"] = PubData.FactoryParam.testPoint[3].ToString(PubData.Check.cpcAccuracy);
					dataRow["P5"] = PubData.FactoryParam.testPoint[4].ToString(PubData.Check.cpcAccuracy);
					dataRow["A1"] = PubData.FactoryParam.current[0].ToString("F3");
					dataRow["A2"] = PubData.FactoryParam.current[1].ToString("F3");
					dataRow["A3"] = PubData.FactoryParam.current[2].ToString("F3");
					dataRow["A4"] = PubData.FactoryParam.current[3].ToString("F3");
					dataRow["A5"] = PubData.FactoryParam.current[4].ToString("F3");
				}
			}
		}

		/// <summary>
		/// Handles grid clicks; header clicks (index -1) are ignored. Selection can only change on
		/// an online channel: in STOP it toggles freely unless a scan marked the row with the
		/// rejected-ID status, and in PAUSE a selected channel can only be dropped, after
		/// confirmation, and is then marked as skipped.
		/// </summary>
		private void testDataList_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			string name = this.testDataList.Columns[e.ColumnIndex].Name;
			if (name == "t_select")
			{
				if (PubData.DeviceData.online[e.RowIndex])
				{
					DataRow dataRow = this.mTestDataTable.Rows[e.RowIndex];
					if (this.mRunningData.curState == WORK_STATUS_STOP && dataRow["t_status"].ToString() != "非法")
					{
						PubData.DeviceData.select[e.RowIndex] = !PubData.DeviceData.select[e.RowIndex];
					}
					else if (this.mRunningData.curState == WORK_STATUS_PAUSE && PubData.DeviceData.select[e.RowIndex] && MessageBox.Show("确定取消通道【" + (e.RowIndex + 1).ToString() + "】吗？取消后本次不能重新添加。", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						PubData.DeviceData.select[e.RowIndex] = false;
						dataRow["t_status"] = "跳过";
					}
					// Writes the PubData flag back into the cell, so a click that was refused
					// leaves the checkbox showing the real selection.
					dataRow[name] = PubData.DeviceData.select[e.RowIndex];
					return;
				}
			}
			else if (name == "t_scan" && this.mRunningData.curState == WORK_STATUS_STOP)
			{
				// The prompt shows the channel number, the row index plus 1, as other messages do.
				WaitDlg waitDlg = new WaitDlg("扫描CH" + (e.RowIndex + 1).ToString() + "...");
				// The scan runs on the UI thread, between opening and closing the wait dialog, and
				// is only offered while stopped so it cannot race the worker thread on the control
				// board.
				waitDlg.Wait_Start(waitDlg);
				this.FTestScanAfterChangeCh((byte)e.RowIndex);
				waitDlg.Wait_End();
			}
		}

		/// <summary>
		/// Builds the grid's table schema, binds it, and starts the worker thread. The table has to
		/// exist before the thread starts, because the thread's updates index into its rows. The
		/// thread is a background thread, so it will not keep the process alive when the form
		/// closes.
		/// </summary>
		private void FactoryTestInit()
		{
			this.mTestDataTable = new DataTable();
			this.mTestDataTable.Columns.Add("t_select", Type.GetType("System.Boolean"));
			this.mTestDataTable.Columns.Add("t_devCh", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("t_scan", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("t_status", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("deviceSN", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("testLRV", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("testURV", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("result", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("maxErr", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("maxDiff", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("P1", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("P2", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("P3", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("P4", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("P5", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("A1", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("A2", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("A3", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("A4", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("A5", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("U_A1", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("U_A2", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("U_A3", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("U_A4", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("U_A5", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("D_A5", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("D_A4", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("D_A3", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("D_A2", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("D_A1", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("err1", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("err2", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("err3", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("err4", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("err5", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("diff1", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("diff2", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("diff3", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("diff4", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("diff5", Type.GetType("System.String"));
			this.mTestDataTable.Columns.Add("report", Type.GetType("System.String"));
			this.testDataList.DataSource = this.mTestDataTable;
			this.mFactoryTestThread = new Thread(new ThreadStart(this.FactoryTestThreadFunc));
			this.mFactoryTestThread.IsBackground = true;
			this.mFactoryTestThread.Start();
		}

		/// <summary>
		/// Thread-safe row update. Off the UI thread it re-posts itself with BeginInvoke and
		/// returns at once, without waiting. A null field name or value skips the write and only
		/// selects and scrolls to the row. An index past the row count is ignored.
		/// </summary>
		private void FTestUpdateDataTable(int rowIdx, string fieldName, string fieldValue, bool complete = false)
		{
			if (base.InvokeRequired)
			{
				base.BeginInvoke(new QuanoDex.UpdateDataTableDelegate(this.FTestUpdateDataTable), new object[]
				{
					rowIdx,
					fieldName,
					fieldValue,
					complete
				});
			}
			else
			{
				if (rowIdx >= this.mTestDataTable.Rows.Count)
				{
					return;
				}
				try
				{
					if (fieldName != null && fieldValue != null)
					{
						DataRow dataRow = this.mTestDataTable.Rows[rowIdx];
						if (fieldName == "t_select")
						{
							// t_select is the only Boolean column, so its text value
							// ("true"/"false") is parsed before it is stored.
							dataRow[fieldName] = bool.Parse(fieldValue);
						}
						else
						{
							dataRow[fieldName] = fieldValue;
						}
					}
					this.testDataList.Rows[rowIdx].Selected = true;
					this.testDataList.FirstDisplayedScrollingRowIndex = rowIdx;
					// complete=true marks the end of a run: it re-enables the toolbar and
					// sub-panels and shows page 1 of the factory window.
					if (complete)
					{
						this.barBtnScan.Enabled = true;
						this.barBtnStart.Enabled = true;
						this.barBtnPause.Enabled = false;
						this.barBtnStop.Enabled = false;
						this.barBtnProject.Enabled = true;
						this.barBtnLoad.Enabled = true;
						this.barBtnSave.Enabled = true;
						this.barBtnUpgrade.Enabled = true;
						this.mObjDevice.ChangeControlsStatus(true);
						this.mObjParam.ChangeControlsStatus(true);
						this.mObjFactory.ChangeControlsStatus(true);
						this.hideSubWindows();
						this.showSubWindow(this.mObjFactory.factoryTitle.Height + this.mObjFactory.factoryPanel.Height);
						this.mObjFactory.Show();
						this.mObjFactory.SetSelectedPage(1);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Starts a run from STOP or resumes one from PAUSE, then sets the state to START for the
		/// worker thread. Returns false only when the pressure controller or the meter cannot be
		/// set up, and those devices are set up only when PV zero or the pressure test is enabled.
		/// </summary>
		private bool FactoryTestStart()
		{
			if (this.mRunningData.curState == WORK_STATUS_STOP)
			{
				WaitDlg waitDlg = new WaitDlg("正在启动...");
				waitDlg.Wait_Start(waitDlg);
				// A device type of 0 switches the pressure source and the meter to manual control.
				this.mRunningData.bPresManualCtrl = (PubData.DevType.presGen == 0);
				this.mRunningData.bAmmeterManualCtrl = (PubData.DevType.ammeter == 0);
				if ((PubData.FactoryParam.pvZero || PubData.FactoryParam.pressTest) && !PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen))
				{
					waitDlg.Wait_End();
					this.Log_AppendLog("切换压力控制器失败", true);
					MessageBox.Show("切换压力控制器失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
				if ((PubData.FactoryParam.pvZero || PubData.FactoryParam.pressTest) && !Ammeter.InitConfig(PubData.DevUart.ammeter, PubData.DevType.ammeter))
				{
					waitDlg.Wait_End();
					this.Log_AppendLog("配置万用表失败", true);
					MessageBox.Show("配置万用表失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
				waitDlg.Wait_End();
				// A fresh run begins at the first task and step, with all counters cleared;
				// pauseTimestamp is seeded here so that a later resume has a base time.
				this.mRunningData.curTask = FTEST_RERANGE;
				this.mRunningData.curStep = 0;
				this.mRunningData.bSwNextChannel = false;
				this.mRunningData.devIdx = 0;
				this.mRunningData.direction = 0;
				this.mRunningData.currentIdx = 0;
				this.mRunningData.presIdx = 0;
				this.mRunningData.lastTimestamp = 0U;
				this.mRunningData.steadyCnt = 0;
				this.mRunningData.currentSteady = false;
				this.mRunningData.totalCnt = 0;
				this.mRunningData.retryNum = 0;
				this.mRunningData.pauseTimestamp = Common.GetTimeStampSeconds();
				this.mRunningData.devIdx = 0;
				// Points the run at the first selected channel and switches the control board to
				// it. If no channel is selected, devIdx ends equal to deviceNum.
				while (this.mRunningData.devIdx < (int)PubData.deviceNum)
				{
					if (PubData.DeviceData.select[(int)this.mRunningData.devIdx])
					{
						CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, this.mRunningData.devIdx);
						break;
					}
					this.mRunningData.devIdx += 1;
				}
				this.mObjCurve.ClearCurveAO();
				this.mObjCurve.ClearCurvePAD();
				this.mObjCurve.ClearCurveTAD();
				this.mObjCurve.ClearCurveTempbox();
			}
			else
			{
				// On resume, the pause length is added to each stored timestamp so waits in
				// progress do not count the paused time. Example: paused at 1000 and resumed at
				// 1030, so lastTimestamp moves forward by 30.
				uint num = Common.GetTimeStampSeconds() - this.mRunningData.pauseTimestamp;
				this.mRunningData.lastTimestamp += num;
				this.mRunningData.tempSetTimestamp += num;
				this.mRunningData.currentSetTimestamp += num;
				// If the current channel was deselected during the pause, the run is forced onward
				// to the next selected channel.
				if (!PubData.DeviceData.select[(int)this.mRunningData.devIdx])
				{
					this.mRunningData.bSwNextChannel = true;
				}
			}
			this.mRunningData.bWaitUserConfirm = false;
			this.mRunningData.bUserConfirmed = false;
			this.mRunningData.errCount = 0;
			this.mTaskError = false;
			this.logTitle.Text = "运行日志";
			this.logTitle.BackColor = SystemColors.ActiveCaption;
			this.mRunningData.curState = WORK_STATUS_START;
			return true;
		}

		/// <summary>
		/// Called after a channel switch. Only when the switch wrapped past the last channel,
		/// meaning every selected channel has done the current task, does it log completion and
		/// move on to the next task at step 0.
		/// </summary>
		private void FTestUpdateTaskStep(bool bIsLastCh)
		{
			if (bIsLastCh)
			{
				this.Log_AppendLog(this.mTestTaskName[this.mRunningData.curTask] + "-----------------完成-----------------", true);
				this.mRunningData.curTask++;
				this.mRunningData.curStep = 0;
				this.FTestUpdateDataTable(this.mRunningData.devIdx, null, null, false);
			}
		}

		/// <summary>
		/// Moves to the next selected channel when bSwNextChannel is set and returns true;
		/// otherwise it returns true without doing anything. It returns false when no channel is
		/// selected, which pauses the run, or when the board switch fails; in the second case
		/// bSwNextChannel stays set, so the thread retries.
		/// </summary>
		private bool FTestSwitchChannel()
		{
			bool result = true;
			byte b = (byte)(this.mRunningData.devIdx + 1);
			bool bIsLastCh = false;
			if (!this.mRunningData.bSwNextChannel)
			{
				return true;
			}
			// Searches forward from the channel after the current one. If it runs off the end, it
			// wraps to 0 and marks a full pass. Example: deviceNum 4, selected {1,3}. From 3 the
			// search hits 4, wraps, skips 0 and picks 1 with bIsLastCh true. From 1 it picks 3
			// with bIsLastCh false.
			while (b < (int)PubData.deviceNum && !PubData.DeviceData.select[(int)b])
			{
				b += 1;
			}
			if (b >= (int)PubData.deviceNum)
			{
				b = 0;
				bIsLastCh = true;
			}
			while (b < (int)PubData.deviceNum && !PubData.DeviceData.select[(int)b])
			{
				b += 1;
			}
			if (b == (int)PubData.deviceNum)
			{
				this.mRunningData.errCount = 0;
				this.mRunningData.curState = WORK_STATUS_PAUSE;
				this.UpdateErrTip("！！！！没有可用通道，暂停！！！！");
				this.workTimer.Stop();
				return false;
			}
			this.Log_AppendLog("[切换通道]->" + (b + 1).ToString(), true);
			if (CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, b))
			{
				this.mRunningData.bSwNextChannel = false;
				this.mRunningData.devIdx = b;
				// The pressure test has its own channel-change handling; the other two tasks only
				// advance on a full pass.
				switch (this.mRunningData.curTask)
				{
				case FTEST_RERANGE:
				case FTEST_PV_ZERO:
					this.FTestUpdateTaskStep(bIsLastCh);
					break;
				case FTEST_PRESS_TEST:
					this.FTestPressChangeCh(bIsLastCh);
					break;
				}
				this.FTestUpdateDataTable(this.mRunningData.devIdx, null, null, false);
				return result;
			}
			result = false;
			this.TaskError(mTaskName[this.mRunningData.curTask], "切换通道失败");
			return result;
		}

		/// <summary>
		/// Ends a run: it stops the work timer, vents the pressure controller and waits 500 ms,
		/// then sets STOP so the worker thread goes idle. The report values are calculated before
		/// the grid is restored and before the report is saved to the current project path, so that
		/// step has to come first.
		/// </summary>
		private void FTestComplete()
		{
			this.workTimer.Stop();
			PressureGen.SetVentMode(PubData.DevUart.presGen, PubData.DevType.presGen);
			Common.COM_Sleep(500);
			this.mRunningData.bScanned = false;
			this.mRunningData.curState = WORK_STATUS_STOP;
			this.ReportCalcMistake();
			this.FTestUpdateDataTable(0, null, null, true);
			this.ReportSaveReport(this.mObjProject.mCurPrjPath);
		}

		/// <summary>
		/// Worker loop. It sleeps 2 s while the work type is not the test type, and 2 s while the
		/// run is stopped or paused. While running, it does one step of the current task each 200
		/// ms, or sleeps 1 s if the channel switch failed.
		/// </summary>
		private void FactoryTestThreadFunc()
		{
			while (!this.mTaskEnd)
			{
				if (this.mWorkType != WORK_TYPE_TEST)
				{
					Thread.Sleep(2000);
				}
				else if (this.mRunningData.curState == WORK_STATUS_START)
				{
					if (!this.FTestSwitchChannel())
					{
						Thread.Sleep(1000);
					}
					else
					{
						switch (this.mRunningData.curTask)
						{
						// Tasks run in order: re-range, PV zero, pressure test, then
						// completion. The re-range moves to the next channel only after
						// that channel succeeds.
						case FTEST_RERANGE:
							// A disabled task is skipped without a channel switch, so the next
							// task starts on the channel the run is already on.
							if (!PubData.FactoryParam.reRange)
							{
								this.mRunningData.curTask++;
								this.Log_AppendLog("[量程迁移]-----------------未选择-----------------", true);
							}
							else if (this.FactoryTest_ReRange(this.mRunningData.devIdx))
							{
								this.mRunningData.bSwNextChannel = true;
							}
							else
							{
								this.mRunningData.bSwNextChannel = false;
							}
							break;
						// A failed zero leaves bSwNextChannel unchanged, which was cleared by the
						// last successful switch, so the same channel is retried on the next pass
						// of the loop.
						case FTEST_PV_ZERO:
							if (!PubData.FactoryParam.pvZero)
							{
								this.mRunningData.curTask++;
								this.Log_AppendLog("[PV调零]-----------------未选择-----------------", true);
							}
							else if (this.FactoryTest_Zero(this.mRunningData.devIdx))
							{
								this.mRunningData.curStep = 0;
								this.mRunningData.bSwNextChannel = true;
							}
							break;
						case FTEST_PRESS_TEST:
							if (PubData.FactoryParam.pressTest)
							{
								this.FTestPressTest();
							}
							else
							{
								this.mRunningData.curTask++;
								this.Log_AppendLog("[压力测试]-----------------未选择-----------------", true);
							}
							break;
						case FTEST_COMPLETE:
							this.FTestComplete();
							break;
						}
						Thread.Sleep(200);
					}
				}
				else
				{
					// A run paused by a task error beeps about every 2.5 s until it is resumed or
					// stopped.
					if (this.mTaskError && this.mRunningData.curState == WORK_STATUS_PAUSE)
					{
						Thread.Sleep(500);
						Beep(2047, 1000);
					}
					Thread.Sleep(2000);
				}
			}
		}

		/// <summary>
		/// Reads a channel's scan reply, assuming the control board is already switched to devIdx.
		/// It returns true whenever the device answers, even if its ID is rejected, and only an
		/// accepted ID selects the channel.
		/// </summary>
		private bool FTestScanAfterChangeCh(byte devIdx)
		{
			bool result = false;
			PubData.DeviceData.online[(int)devIdx] = CtrlBoard.Scan(PubData.DevUart.ctrlBoard, devIdx);
			if (PubData.DeviceData.online[(int)devIdx])
			{
				result = true;
				// The reply frame holds LRV as a float at byte 0, URV as a float at byte 4, and
				// the ID byte at byte 9.
				PubData.DeviceData.LRV[(int)devIdx] = Common.COM_PickFloat(OWI.mOwiFrame.data, 0);
				PubData.DeviceData.URV[(int)devIdx] = Common.COM_PickFloat(OWI.mOwiFrame.data, 4);
				PubData.DeviceData.distID[(int)devIdx] = OWI.mOwiFrame.data[9];
				// The ID is accepted when the bits under mask 160 equal PubData.MFR_ZENTANIA_ID
				// (skipped in simulation) and the low five bits (mask 31) equal authDistID.
				// Otherwise the channel is deselected and flagged.
				if ((this.mbSimulation || (int)(PubData.DeviceData.distID[(int)devIdx] & 160) == PubData.MFR_ZENTANIA_ID) && (int)(PubData.DeviceData.distID[(int)devIdx] & 31) == (int)PubData.authDistID)
				{
					PubData.DeviceData.select[(int)devIdx] = true;
					this.FTestUpdateDataTable((int)devIdx, "t_select", "true", false);
					this.FTestUpdateDataTable((int)devIdx, "t_status", "在线", false);
				}
				else
				{
					PubData.DeviceData.select[(int)devIdx] = false;
					this.FTestUpdateDataTable((int)devIdx, "t_select", "false", false);
					this.FTestUpdateDataTable((int)devIdx, "t_status", "非法", false);
				}
			}
			else
			{
				// An offline channel gets its status and selection flag cleared, but its grid
				// checkbox is not updated here.
				PubData.DeviceData.select[(int)devIdx] = false;
				this.FTestUpdateDataTable((int)devIdx, "t_status", "离线", false);
				this.Log_AppendLog("通道[" + (devIdx + 1).ToString() + "]->[扫描变送器]->离线", true);
			}
			return result;
		}

		/// <summary>
		/// Switches to devIdx and scans it, and returns false when either step fails. When devIdx
		/// is a multiple of 30 (0, 30, 60...), it first calls EnterOwiModeAll for group devIdx/30,
		/// so a scan that goes through channels in ascending order covers every group before
		/// scanning into it. Example: devIdx 45 belongs to group 1, which was entered at channel
		/// 30.
		/// </summary>
		private bool FTestScanDevice(byte devIdx)
		{
			bool result = true;
			if (devIdx % 30 == 0)
			{
				CtrlBoard.EnterOwiModeAll(PubData.DevUart.ctrlBoard, (byte)(devIdx / 30));
			}
			this.Log_AppendLog("[切换通道]->" + (devIdx + 1).ToString(), true);
			if (CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, devIdx))
			{
				result = this.FTestScanAfterChangeCh(devIdx);
			}
			else
			{
				this.TaskError("[扫描变送器]", "切换通道失败");
				PubData.DeviceData.select[(int)devIdx] = false;
				this.FTestUpdateDataTable((int)devIdx, "t_status", "通道异常", false);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Prepares the 30-channel group of devIdx and switches to the channel. The ammeter
		/// switching loop and the group-wide register write run only when TaskConfigCtrlBox
		/// succeeds, and a failed write aborts. Otherwise it goes straight to the final ammeter
		/// switches, using the group index b, and the channel switch.
		/// </summary>
		private bool FTestEnterOWIMode(byte devIdx)
		{
			byte b = (byte)(devIdx / 30);
			if (this.TaskConfigCtrlBox(devIdx, byte.MaxValue))
			{
				for (byte b2 = 0; b2 < 8; b2 += 1)
				{
					CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, b2, 17);
				}
				b = (byte)(devIdx / 30);
				if (!this.WriteAllDevOneRegister(b, 97, 93, false))
				{
					return false;
				}
			}
			CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, b, 19);
			CtrlBoard.SwitchAmmeter(PubData.DevUart.ctrlBoard, b, 18);
			if (!CtrlBoard.SwitchDevChannel(PubData.DevUart.ctrlBoard, devIdx))
			{
				this.TaskError("[主量调零]", "切换通道失败");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Zeroes a channel's PV by rewriting its offset coefficient. It reads the coefficients,
		/// derives the PV from the averaged loop current, computes a new offset, and then runs the
		/// write sequence. The new offset is stored in Scale_Off only after every write and the OWI
		/// exit succeed; any failure returns false with the old value kept.
		/// </summary>
		private bool PvZeroHandler(byte devIdx)
		{
			CtrlBoard.EnterOwiMode(PubData.DevUart.ctrlBoard, devIdx);
			if (CtrlBoard.ReadChannelRegs(PubData.DevUart.ctrlBoard, devIdx, 185, 6))
			{
				this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->读取系数: " + Common.COM_Bytes2String(OWI.mOwiFrame.data, 6), true);
				// Bytes 0..2 are put into the top 24 bits and then shifted right arithmetically,
				// which sign-extends a 24-bit signed value; dividing by 2^23 gives the offset.
				// Example: 0x40 0x00 0x00 gives 4194304, which is 0.5, and 0xFF 0xFF 0xFF gives
				// -1/8388608.
				int i = ((int)(OWI.mOwiFrame.data[0] << 24 | OWI.mOwiFrame.data[1] << 16 | OWI.mOwiFrame.data[2] << 8)) >> 8;
				PubData.DeviceData.Scale_Off[(int)devIdx] = (double)i / 8388608.0;
				uint num = (uint)(OWI.mOwiFrame.data[3] << 16 | OWI.mOwiFrame.data[4] << 8 | (int)OWI.mOwiFrame.data[5]);
				PubData.DeviceData.Scale_S[(int)devIdx] = num / 65536.0;
				if (PubData.DeviceData.Scale_S[(int)devIdx] == 0.0)
				{
					PubData.DeviceData.Scale_S[(int)devIdx] = 1.0;
				}
				this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->Scale_S=" + PubData.DeviceData.Scale_S[(int)devIdx].ToString("F6") + ", Scale_Off=" + PubData.DeviceData.Scale_Off[(int)devIdx].ToString("F6"), true);
			}
			else
			{
				this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->读取系数失败", true);
				return false;
			}
			// Maps the averaged current linearly from the 4..20 span onto newLRV..newURV. Example:
			// 12.0 with a range of 0..100 gives (8/16)*100 = 50.
			double num2 = (this.mRunningData.currentAvg - 4.0) / 16.0 * (PubData.FactoryParam.newURV - PubData.FactoryParam.newLRV) + PubData.FactoryParam.newLRV;
			this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->new PV=" + num2.ToString("F4"), true);
			// The new offset is the old offset plus the PV divided by the gain. Example: 0.1 +
			// 50/100 = 0.6.
			double num3 = PubData.DeviceData.Scale_Off[(int)devIdx] + num2 / PubData.DeviceData.Scale_S[(int)devIdx];
			this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->Scale_S=" + PubData.DeviceData.Scale_S[(int)devIdx].ToString("F6") + ", N-Scale_Off=" + num3.ToString("F6"), true);
			// Register 48 is written with 0 before the coefficient, then with 51 and 3 around the
			// write of 30 to register 106. The failure messages name each of these steps, so they
			// must keep this order.
			mParamDataBuf[0] = 0;
			if (!this.WriteDevRegisters(devIdx, 48, 1, mParamDataBuf, true))
			{
				return false;
			}
			// Scales back by 2^23, truncating toward zero, and sends the low 24 bits most
			// significant byte first. Example: 0.6 gives 5033164, sent as 4C CC CC.
			int num4 = (int)(num3 * 8388608.0);
			mParamDataBuf[0] = (byte)(num4 >> 16 & 255);
			mParamDataBuf[1] = (byte)(num4 >> 8 & 255);
			mParamDataBuf[2] = (byte)(num4 & 255);
			this.Log_AppendLog("iVal=" + num4.ToString() + ", " + Common.COM_Bytes2String(mParamDataBuf, 3), true);
			if (!this.WriteDevRegisters(devIdx, 185, 3, mParamDataBuf, true))
			{
				this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->写入系数失败", true);
				return false;
			}
			mParamDataBuf[0] = 51;
			if (!this.WriteDevRegisters(devIdx, 48, 1, mParamDataBuf, true))
			{
				this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->进入EE烧写失败", true);
				return false;
			}
			mParamDataBuf[0] = 30;
			if (!this.WriteDevRegisters(devIdx, 106, 1, mParamDataBuf, false))
			{
				this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->写入EE失败", true);
				return false;
			}
			// The 2 s wait after the register 106 write is skipped when the control-board debug
			// flag is set.
			if (!PubData.DebugEn.bCtrlBoard)
			{
				Common.COM_Sleep(2000);
			}
			mParamDataBuf[0] = 3;
			if (!this.WriteDevRegisters(devIdx, 48, 1, mParamDataBuf, true))
			{
				this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->进入连续测量模式失败", true);
				return false;
			}
			if (!CtrlBoard.ExitOwiMode(PubData.DevUart.ctrlBoard, devIdx))
			{
				this.Log_AppendLog("[主量调零]->通道[" + (devIdx + 1).ToString() + "]->退出OWI失败", true);
				return false;
			}
			PubData.DeviceData.Scale_Off[(int)devIdx] = num3;
			return true;
		}

		/// <summary>
		/// Checks the current after a trim, called once per loop step. Until currentCheckNum
		/// samples exist, it adds one reading to the running average each time more than
		/// currentInterval seconds have passed since the last sample, and it returns false. On the
		/// call after the last sample, it logs the error from fDstCurrent rounded to three
		/// decimals, resets the count, sets step 1, requests the next channel, and returns true.
		/// Example: with 3 samples and a 2 s interval, it takes about 6+ s per channel.
		/// </summary>
		private bool SensorTrimCheck(byte devIdx, float fDstCurrent)
		{
			bool result = false;
			if (this.mRunningData.totalCnt < PubData.Check.currentCheckNum)
			{
				if (Math.Abs((long)(Common.GetTimeStampSeconds() - this.mRunningData.lastTimestamp)) > (long)((ulong)PubData.Check.currentInterval))
				{
					this.mRunningData.totalCnt++;
					// Common.COM_CalAvg receives the previous average, the new ammeter reading and
					// the count that now includes this reading. currentAvg is also the value
					// PvZeroHandler turns into a PV.
					this.mRunningData.currentAvg = Common.COM_CalAvg(this.mRunningData.currentAvg, this.mRunningData.ammeterAo, this.mRunningData.totalCnt);
					this.Log_AppendLog("[检查微调结果]->记录本次电流：" + this.mRunningData.ammeterAo.ToString("F3"), true);
					this.mRunningData.lastTimestamp = Common.GetTimeStampSeconds();
				}
			}
			else
			{
				float num2 = (float)Math.Round((double)Math.Abs(this.mRunningData.currentAvg - fDstCurrent), 3);
				this.Log_AppendLog("微调后，电流误差：" + num2.ToString("F3"), true);
				this.Log_AppendLog("通道[" + (devIdx + 1).ToString() + "]->微调完成", true);
				this.mRunningData.totalCnt = 0;
				this.mRunningData.curStep = 1;
				this.mRunningData.bSwNextChannel = true;
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Shows the current run channel, taken from mRunningData.devIdx and numbered from 1, and
		/// the last ammeter reading to four decimals in status bar slot 4.
		/// </summary>
		private void FTestReadFunc(byte devIdx)
		{
			string text = "";
			text = "CH: " + (this.mRunningData.devIdx + 1).ToString();
			text = text + ", AO: " + this.mRunningData.ammeterAo.ToString("F4");
			this.UpdateStatusBar(4, text);
		}
	}
}
