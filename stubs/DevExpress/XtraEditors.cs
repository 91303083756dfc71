// Stand-in for the DevExpress WinForms editors (XtraForm, SimpleButton, SplitContainerControl),
// which no registry here serves: each type is the nearest plain WinForms control with only the
// members the project uses.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    /// <summary>Colours and font of a control or item; applied by its owner when set.</summary>
    public class AppearanceObject
    {
        public readonly AppearanceOptions Options = new AppearanceOptions();
        private Color mBackColor, mForeColor;
        private Font mFont;
        internal System.Action Changed;

        public Color BackColor { get { return mBackColor; } set { mBackColor = value; Options.UseBackColor = true; Changed?.Invoke(); } }
        public Color ForeColor { get { return mForeColor; } set { mForeColor = value; Options.UseForeColor = true; Changed?.Invoke(); } }
        public Font Font { get { return mFont; } set { mFont = value; Options.UseFont = true; Changed?.Invoke(); } }

        internal void ApplyTo(Control c)
        {
            if (Options.UseBackColor) c.BackColor = mBackColor;
            if (Options.UseForeColor) c.ForeColor = mForeColor;
            if (Options.UseFont && mFont != null) c.Font = mFont;
        }

        internal void ApplyTo(ToolStripItem c)
        {
            if (Options.UseBackColor) c.BackColor = mBackColor;
            if (Options.UseForeColor) c.ForeColor = mForeColor;
            if (Options.UseFont && mFont != null) c.Font = mFont;
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>The Normal state's appearance of a bar or bar item.</summary>
    public class StateAppearances
    {
        public readonly AppearanceObject Normal = new AppearanceObject();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    [System.Flags]
    public enum BorderStyles { NoBorder = 0, Simple = 1, Flat = 2, HotFlat = 4, UltraFlat = 8, Style3D = 16, Office2003 = 32, Default = 64 }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class SimpleButton : Button
    {
        public readonly Utils.AppearanceObject Appearance = new Utils.AppearanceObject();

        public SimpleButton()
        {
            Appearance.Changed = () => Appearance.ApplyTo(this);
        }
    }

    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    /// <summary>
    /// Two panels; Horizontal (the default) puts them side by side, SplitterPosition is the size
    /// of Panel1.
    /// </summary>
    public class SplitContainerControl : SplitContainer
    {
        private bool mHorizontal = true;

        public bool Horizontal
        {
            get { return mHorizontal; }
            set { mHorizontal = value; Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set { if (value > 0) SplitterDistance = value; }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return Panel1Collapsed ? SplitPanelVisibility.Panel2 : Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; }
            set
            {
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }
    }
}
