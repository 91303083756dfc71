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
        public readonly Utils.AppearanceObject Appearance = new Utils.AppearanceObject();

        public XtraForm()
        {
            Appearance.Changed = () => Appearance.ApplyTo(this);
        }

        /// <summary>
        /// The project makes its sub-forms MDI children and then docks them into a panel of the
        /// main window; Mono refuses a form with an MDI parent in a panel, so here the MDI parent
        /// is only remembered and the form becomes a child window.
        /// </summary>
        public new Form MdiParent
        {
            get { return mMdiParent; }
            set { mMdiParent = value; TopLevel = value == null; }
        }

        private Form mMdiParent;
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

    public class SplitGroupPanel : Panel
    {
        public int MinSize { get; set; }
    }

    /// <summary>
    /// Two panels with a splitter between them; Horizontal (the default) puts them side by side,
    /// SplitterPosition is the size of Panel1, PanelVisibility hides one of them.
    /// </summary>
    public class SplitContainerControl : Control, System.ComponentModel.ISupportInitialize
    {
        private readonly Splitter mSplitter = new Splitter();
        private bool mHorizontal = true;
        private SplitPanelVisibility mVisibility = SplitPanelVisibility.Both;

        public readonly SplitGroupPanel Panel1 = new SplitGroupPanel();
        public readonly SplitGroupPanel Panel2 = new SplitGroupPanel();

        public SplitContainerControl()
        {
            Panel2.Dock = DockStyle.Fill;
            Controls.Add(Panel2);
            Controls.Add(mSplitter);
            Controls.Add(Panel1);
            Horizontal = true;
        }

        public bool Horizontal
        {
            get { return mHorizontal; }
            set { mHorizontal = value; PanelVisibility = mVisibility; }
        }

        public int SplitterPosition
        {
            get { return mHorizontal ? Panel1.Width : Panel1.Height; }
            set
            {
                int size = System.Math.Max(value, Panel1.MinSize);
                if (mHorizontal) Panel1.Width = size; else Panel1.Height = size;
            }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return mVisibility; }
            set
            {
                mVisibility = value;
                DockStyle side = mHorizontal ? DockStyle.Left : DockStyle.Top;
                mSplitter.Dock = side;
                mSplitter.MinSize = Panel1.MinSize;
                mSplitter.Visible = value == SplitPanelVisibility.Both;
                Panel1.Visible = value != SplitPanelVisibility.Panel2;
                Panel2.Visible = value != SplitPanelVisibility.Panel1;
                Panel1.Dock = value == SplitPanelVisibility.Panel1 ? DockStyle.Fill : side;
            }
        }

        // The designer fills the panels before it sizes this control: their controls take their
        // anchors once the panels have their size, at the first layout after BeginInit.
        private bool mPanelsSuspended;

        public void BeginInit()
        {
            Panel1.SuspendLayout();
            Panel2.SuspendLayout();
            mPanelsSuspended = true;
        }

        public void EndInit() { }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (mPanelsSuspended)
            {
                mPanelsSuspended = false;
                Panel1.ResumeLayout(false);
                Panel2.ResumeLayout(false);
            }
        }
    }
}
