// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono's build of it throws
// NotImplementedException from Chart.ChartAreas.Add. This one draws each series of the first
// chart area as a line (with markers and value labels when asked) over the axis ranges and label
// formats that are set, on a plain Control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Spline }
    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum LegendStyle { Column, Row, Table }
    public enum TextOrientation { Auto, Horizontal, Rotated90, Rotated270, Stacked }

    public class NamedList<T> : List<T>
    {
        private readonly Func<T, string> mName;
        internal Action Changed;

        internal NamedList(Func<T, string> name) { mName = name; }

        public T this[string name] { get { return this.First(x => mName(x) == name); } }

        public new void Add(T item) { base.Add(item); Changed?.Invoke(); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
    }

    public class Axis
    {
        public readonly Grid MajorGrid = new Grid();
        public readonly LabelStyle LabelStyle = new LabelStyle();
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public bool IsMarginVisible { get; set; } = true;
        public string Title { get; set; } = "";
        public Color TitleForeColor { get; set; } = Color.Black;
        public TextOrientation TextOrientation { get; set; }
    }

    public class ChartArea
    {
        public readonly Axis AxisX = new Axis();
        public readonly Axis AxisY = new Axis();

        public ChartArea() { }
        public ChartArea(string name) { Name = name; }

        public string Name { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        public LegendStyle LegendStyle { get; set; }
    }

    public class DataPoint
    {
        public DataPoint(double x, double y) { XValue = x; YValues = new[] { y }; }
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        internal Action Changed;

        public DataPoint AddXY(double x, double y)
        {
            DataPoint p = new DataPoint(x, y);
            Add(p);
            Changed?.Invoke();
            return p;
        }

        public new void Clear() { base.Clear(); Changed?.Invoke(); }
    }

    public class Series
    {
        public readonly DataPointCollection Points = new DataPointCollection();

        public Series() : this("") { }
        public Series(string name) { Name = name; }

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public Color Color { get; set; } = Color.Empty;
        public int BorderWidth { get; set; } = 1;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public bool IsValueShownAsLabel { get; set; }
        public string LabelFormat { get; set; } = "";
    }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] Palette = { Color.SteelBlue, Color.OrangeRed, Color.SeaGreen, Color.DarkViolet, Color.Goldenrod, Color.Teal, Color.Brown };

        public readonly NamedList<ChartArea> ChartAreas = new NamedList<ChartArea>(a => a.Name);
        public readonly NamedList<Legend> Legends = new NamedList<Legend>(l => l.Name);
        public readonly NamedList<Series> Series = new NamedList<Series>(s => s.Name);

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Series.Changed = () =>
            {
                foreach (Series s in Series)
                    s.Points.Changed = Redraw;
                Redraw();
            };
        }

        public void BeginInit() { }
        public void EndInit() { }

        private void Redraw()
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new Action(Invalidate));
            else
                Invalidate();
        }

        private static void Range(Axis axis, IEnumerable<double> values, out double min, out double max)
        {
            double[] v = values.ToArray();
            min = !double.IsNaN(axis.Minimum) ? axis.Minimum : v.Length > 0 ? v.Min() : 0;
            max = !double.IsNaN(axis.Maximum) ? axis.Maximum : v.Length > 0 ? v.Max() : 1;
            if (max <= min)
                max = min + 1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0)
                return;

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            ChartArea area = ChartAreas[0];
            List<Series> series = Series.ToList();
            Range(area.AxisX, series.SelectMany(s => s.Points.Select(p => p.XValue)), out double x0, out double x1);
            Range(area.AxisY, series.SelectMany(s => s.Points.Select(p => p.YValues[0])), out double y0, out double y1);

            Rectangle plot = new Rectangle(70, 10, Math.Max(Width - 90, 10), Math.Max(Height - 50, 10));
            Func<double, float> px = x => (float)(plot.Left + (x - x0) / (x1 - x0) * plot.Width);
            Func<double, float> py = y => (float)(plot.Bottom - (y - y0) / (y1 - y0) * plot.Height);

            using (Pen axisPen = new Pen(Color.Black))
            using (Pen gridPen = new Pen(Color.Gainsboro))
            using (Brush text = new SolidBrush(ForeColor))
            {
                for (int i = 0; i <= 5; i++)
                {
                    double x = x0 + (x1 - x0) * i / 5, y = y0 + (y1 - y0) * i / 5;
                    if (area.AxisX.MajorGrid.Enabled) g.DrawLine(gridPen, px(x), plot.Top, px(x), plot.Bottom);
                    if (area.AxisY.MajorGrid.Enabled) g.DrawLine(gridPen, plot.Left, py(y), plot.Right, py(y));
                    string xs = x.ToString(area.AxisX.LabelStyle.Format), ys = y.ToString(area.AxisY.LabelStyle.Format);
                    SizeF xsz = g.MeasureString(xs, Font), ysz = g.MeasureString(ys, Font);
                    g.DrawString(xs, Font, text, px(x) - xsz.Width / 2, plot.Bottom + 4);
                    g.DrawString(ys, Font, text, plot.Left - ysz.Width - 4, py(y) - ysz.Height / 2);
                }
                g.DrawRectangle(axisPen, plot);
            }

            g.SetClip(plot);
            for (int i = 0; i < series.Count; i++)
            {
                Series s = series[i];
                Color color = s.Color.IsEmpty ? Palette[i % Palette.Length] : s.Color;
                PointF[] points = s.Points.Select(p => new PointF(px(p.XValue), py(p.YValues[0]))).ToArray();
                using (Pen pen = new Pen(color, s.BorderWidth))
                using (Brush brush = new SolidBrush(color))
                {
                    if (s.BorderDashStyle == ChartDashStyle.Dot) pen.DashStyle = DashStyle.Dot;
                    else if (s.BorderDashStyle == ChartDashStyle.Dash) pen.DashStyle = DashStyle.Dash;
                    if (points.Length > 1 && s.ChartType != SeriesChartType.Point && s.ChartType != SeriesChartType.FastPoint)
                        g.DrawLines(pen, points);
                    for (int k = 0; k < points.Length; k++)
                    {
                        if (s.MarkerStyle != MarkerStyle.None)
                            g.FillEllipse(brush, points[k].X - s.MarkerSize / 2f, points[k].Y - s.MarkerSize / 2f, s.MarkerSize, s.MarkerSize);
                        if (s.IsValueShownAsLabel)
                            g.DrawString(s.Points[k].YValues[0].ToString(s.LabelFormat), Font, brush, points[k].X + 3, points[k].Y - 14);
                    }
                }
            }
            g.ResetClip();
        }
    }
}
