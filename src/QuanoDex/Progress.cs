/*
 * Shows a window of labelled boxes that track each calibration and test stage, with state and
 * elapsed time, read from the shared PubData.CalibProgress record. The constructor and the Resize
 * handler keep the panel centred. UpdateProgress may be called from any thread: it moves the call
 * onto the UI thread, where ProgUpdateState walks every stage and passes each state byte,
 * end-minus-start seconds and a row prefix to UpdateProgressInfo. That method picks the text and
 * colour from two parallel tables.
 */
namespace QuanoDex
{
    using DevExpress.XtraEditors;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using FenvoVel;

    public partial class Progress : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Parallel tables indexed by the state byte. There are four entries each, so any state
        /// above 3 throws IndexOutOfRangeException in UpdateProgressInfo.
        /// </summary>
        private static Color[] mStateBgColor = new Color[] { Color.DarkGray, Color.PeachPuff, Color.MediumTurquoise, Color.Violet };
        /// <summary>
        /// Each entry starts with a space so that it reads apart from the row prefix, for example
        /// "T2 等待执行".
        /// </summary>
        private static string[] mStateString = new string[] { " 未选择", " 等待执行", " 已完成", " 正在执行" };
        private Label progCalibAT1State;
        private Label progCalibPT1State;
        private Label progCalibPT2State;
        private Label progCalibPT3State;
        public Label progressTitle;
        public Panel progressPanel;
        private Label progTestAT1State;
        private Label progTestAT2State;
        private Label progTestAT3State;
        private Label progTestAT4State;
        private Label progTestAT5State;
        private Label progTestPT1State;
        private Label progTestPT2State;
        private Label progTestPT3State;
        private Label progTestPT4State;
        private Label progTestPT5State;
        private Label progWriteCalib;
        private Label progWriteParamState;
        public Progress()
        {
            this.InitializeComponent();
            // Centres the panel when the form is wider than it. For example, a width of 1116
            // against 1096 gives Left = 10. Otherwise the panel is pinned to the left edge, and
            // AutoScroll lets the user reach the rest.
            if (base.Width > this.progressPanel.Width)
            {
                this.progressPanel.Left = (base.Width - this.progressPanel.Width) / 2;
            }
            else
            {
                this.progressPanel.Left = 0;
            }
        }
        private void Progress_Resize(object sender, EventArgs e)
        {
            // Keeps the panel just under the docked title label, since its height can change with
            // font scaling.
            this.progressPanel.Top = this.progressTitle.Height;
            if (base.Width > this.progressPanel.Width)
            {
                this.progressPanel.Left = (base.Width - this.progressPanel.Width) / 2;
            }
            else
            {
                this.progressPanel.Left = 0;
            }
        }


        /// <summary>
        /// Sets the text and background of one stage label. Only a finished stage with a non-zero
        /// duration gets a second line with the elapsed time. For example, 3725 s gives 3725/3600 =
        /// 1 hour, remainder 125, then 2 minutes and 5 seconds, shown as "01时02分05秒".
        /// </summary>
        private void UpdateProgressInfo(Label objLabel, byte type, uint totalSeconds, string prefixStr)
        {
            if (type == PubData.CALIB_PROGRESS_DONE)
            {
                // A zero duration means no timing was recorded, so only the state word is shown.
                if (totalSeconds != 0)
                {
                    uint hours = totalSeconds / 3600;
                    totalSeconds = totalSeconds % 3600;
                    uint minutes = totalSeconds / 60;
                    uint seconds = totalSeconds % 60;
                    objLabel.Text = prefixStr + mStateString[type] + "\r\n用时:" + hours.ToString("D2") + "时" + minutes.ToString("D2") + "分" + seconds.ToString("D2") + "秒";
                }
                else
                {
                    objLabel.Text = prefixStr + mStateString[type];
                }
            }
            else
            {
                objLabel.Text = prefixStr + mStateString[type];
            }
            objLabel.BackColor = mStateBgColor[type];
        }

        public void ProgUpdateState()
        {
            // These arrays map loop indexes to labels. CALIB_TEMP_NUM must not exceed 3, and
            // TEST_TEMP_NUM must not exceed 5, or the loops index past the end.
            Label[] progressCalibPTAry = new Label[] { this.progCalibPT1State, this.progCalibPT2State, this.progCalibPT3State };
            Label[] progressTestATAry = new Label[] { this.progTestAT1State, this.progTestAT2State, this.progTestAT3State, this.progTestAT4State, this.progTestAT5State };
            Label[] progressTestPTAry = new Label[] { this.progTestPT1State, this.progTestPT2State, this.progTestPT3State, this.progTestPT4State, this.progTestPT5State };

            UpdateProgressInfo(progWriteParamState, PubData.CalibProgress.writeParam, PubData.CalibProgress.writeParamEnd - PubData.CalibProgress.writeParamStart, "");
            UpdateProgressInfo(progCalibAT1State, PubData.CalibProgress.calibCurrent, PubData.CalibProgress.calibCurrentEnd - PubData.CalibProgress.calibCurrentStart, "");
            for (int i = 0; i < PubData.CALIB_TEMP_NUM; i++)
            {
                // Unselected rows are tagged "T1", "T2", … by position. Selected rows show their
                // set temperature from PubData.Calib.temp with one decimal instead.
                if (PubData.CalibProgress.calibPress[i] == PubData.CALIB_PROGRESS_UNSELECT)
                {
                    UpdateProgressInfo(progressCalibPTAry[i], PubData.CalibProgress.calibPress[i],
                                         PubData.CalibProgress.calibPressEnd[i] - PubData.CalibProgress.calibPressStart[i], "T" + (i + 1));
                }
                else
                {
                    UpdateProgressInfo(progressCalibPTAry[i], PubData.CalibProgress.calibPress[i],
                                         PubData.CalibProgress.calibPressEnd[i] - PubData.CalibProgress.calibPressStart[i],
                                         PubData.Calib.temp[i].ToString("F1"));
                }
            }
            UpdateProgressInfo(progWriteCalib, PubData.CalibProgress.writeCalib, PubData.CalibProgress.writeCalibEnd - PubData.CalibProgress.writeCalibStart, "");
            for (int i = 0; i < PubData.TEST_TEMP_NUM; i++)
            {
                // The current and pressure test rows share the same index and the same temperature
                // list, PubData.Test.temp, but each has its own state.
                if (PubData.CalibProgress.testCurrent[i] == PubData.CALIB_PROGRESS_UNSELECT)
                {
                    UpdateProgressInfo(progressTestATAry[i], PubData.CalibProgress.testCurrent[i],
                                         PubData.CalibProgress.testCurrentEnd[i] - PubData.CalibProgress.testCurrentStart[i], "T" + (i + 1));
                }
                else
                {
                    UpdateProgressInfo(progressTestATAry[i], PubData.CalibProgress.testCurrent[i],
                                         PubData.CalibProgress.testCurrentEnd[i] - PubData.CalibProgress.testCurrentStart[i],
                                         PubData.Test.temp[i].ToString("F1"));
                }
                if (PubData.CalibProgress.testPress[i] == PubData.CALIB_PROGRESS_UNSELECT)
                {
                    UpdateProgressInfo(progressTestPTAry[i], PubData.CalibProgress.testPress[i],
                                         PubData.CalibProgress.testPressEnd[i] - PubData.CalibProgress.testPressStart[i], "T" + (i + 1));
                }
                else
                {
                    UpdateProgressInfo(progressTestPTAry[i], PubData.CalibProgress.testPress[i],
                                         PubData.CalibProgress.testPressEnd[i] - PubData.CalibProgress.testPressStart[i],
                                         PubData.Test.temp[i].ToString("F1"));
                }
            }
        }
        /// <summary>
        /// When called from a worker thread, BeginInvoke queues this same method on the UI thread
        /// and returns at once, without waiting. The rerun then finds InvokeRequired false and
        /// refreshes the labels.
        /// </summary>
        public void UpdateProgress()
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new UpdateProgressDelegate(UpdateProgress));
            }
            else
                ProgUpdateState();
        }
        
        public delegate void UpdateProgressDelegate();
    }
}
