using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuanoDex
{
    /// <summary>
    /// 实时曲线: the ammeter current, the chamber temperature and the sensor's pressure and
    /// temperature readings as they come in during a run. The Draw calls come from worker
    /// threads and are handed to the UI thread.
    /// </summary>
    public class Curve : DevExpress.XtraEditors.XtraForm
    {
        private const int CURVE_MAX_POINTS = 600;

        public Label curveTitle;
        public Panel curvePanel;
        private readonly Series[] mSeries = new Series[4];
        private readonly int[] mCount = new int[4];

        public Curve()
        {
            string[] titles = { "电流(mA)", "温箱温度(℃)", "压力(P)", "温度(T)" };

            curveTitle = new Label { Text = "实时曲线", Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleCenter, BackColor = SystemColors.ActiveCaption };
            curvePanel = new Panel { Location = new Point(3, 25), Size = new Size(1096, 325) };
            for (int i = 0; i < mSeries.Length; i++)
            {
                GroupBox box = new GroupBox { Text = titles[i], Location = new Point((i % 2) * 548, (i / 2) * 162), Size = new Size(544, 160) };
                Chart chart = new Chart { Dock = DockStyle.Fill };
                chart.ChartAreas.Add(new ChartArea("ChartArea1"));
                chart.ChartAreas[0].AxisY.LabelStyle.Format = i < 2 ? "F3" : "F0";
                mSeries[i] = new Series(titles[i]) { ChartType = SeriesChartType.Line };
                chart.Series.Add(mSeries[i]);
                box.Controls.Add(chart);
                curvePanel.Controls.Add(box);
            }

            AutoScroll = true;
            ClientSize = new Size(1100, 354);
            Controls.Add(curvePanel);
            Controls.Add(curveTitle);
            Text = "实时曲线";
        }

        public void ClearCurveAO() { ClearCurve(0); }
        public void ClearCurveTempbox() { ClearCurve(1); }
        public void ClearCurvePAD() { ClearCurve(2); }
        public void ClearCurveTAD() { ClearCurve(3); }

        public void DrawCurveAO(float value) { DrawCurve(0, value); }
        public void DrawCurveTempbox(float value) { DrawCurve(1, value); }
        public void DrawCurvePAD(double value) { DrawCurve(2, value); }
        public void DrawCurveTAD(double value) { DrawCurve(3, value); }

        private void ClearCurve(int idx)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(ClearCurve), idx);
                return;
            }
            mCount[idx] = 0;
            mSeries[idx].Points.Clear();
        }

        private void DrawCurve(int idx, double value)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int, double>(DrawCurve), idx, value);
                return;
            }
            if (mSeries[idx].Points.Count >= CURVE_MAX_POINTS)
                mSeries[idx].Points.RemoveAt(0);
            mSeries[idx].Points.AddXY(mCount[idx]++, value);
        }
    }
}
