// Stand-in for the DevExpress bar manager (toolbar, main menu, status bar), which no registry here
// serves: the bars become a MenuStrip, ToolStrips and a StatusStrip in the form's dock controls,
// and each item raises ItemClick when its strip item is clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// This stub's ItemClickEventArgs carries only the item, while DevExpress's also gives the link
    /// that was clicked.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    public class LinksInfo : List<LinkPersistInfo>
    {
    }

    /// <summary>A toolbar, menu bar or status bar: its links become the items of one strip.</summary>
    public class Bar
    {
        public readonly LinksInfo LinksPersistInfo = new LinksInfo();
        public readonly BarOptions OptionsBar = new BarOptions();
        public readonly StateAppearances BarAppearance = new StateAppearances();
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
        public bool DrawSizeGrip { get; set; }
    }

    /// <summary>The strip area at one side of the form.</summary>
    public class BarDockControl : Panel
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        public readonly List<Bar> Bars = new List<Bar>();
        public readonly List<BarDockControl> DockControls = new List<BarDockControl>();
        public readonly List<BarItem> Items = new List<BarItem>();

        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }

        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }

        public void BeginInit() { }

        /// <summary>Builds the strips once the designer has set everything.</summary>
        public void EndInit()
        {
            List<Bar> bars = new List<Bar>(Bars);
            // Dock=Top controls stack from the last added, so the highest row goes in first.
            bars.Sort((a, b) => b.DockRow.CompareTo(a.DockRow));
            foreach (Bar bar in bars)
            {
                ToolStrip strip = bar == MainMenu ? new MenuStrip() : bar == StatusBar ? new StatusStrip() : new ToolStrip();
                // Only top and bottom docking exist in this stub. A bar docked Left, Right,
                // Standalone or None, or left floating, lands at the top. DevExpress would place
                // it at its own side or as a floating window. DockCol is not used for placement.
                strip.Dock = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top;
                // The grip is always hidden and the items overflow instead of wrapping, whatever
                // OptionsBar holds. DevExpress honours DrawDragBorder and MultiLine.
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
                strip.ShowItemToolTips = false;
                if (bar.BarAppearance.Normal.Options.UseBackColor)
                    strip.BackColor = bar.BarAppearance.Normal.BackColor;
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                    strip.Items.Add(link.Item.CreateStripItem(bar != MainMenu && bar != StatusBar, bar == StatusBar));

                BarDockControl dock = DockControls.Find(d => d.Dock == strip.Dock);
                Control host = (Control)dock ?? Form;
                host.Controls.Add(strip);
                if (dock != null)
                    dock.Height = dock.Controls.Count == 0 ? 0 : SumHeights(dock);
            }
        }

        private static int SumHeights(Control dock)
        {
            int height = 0;
            foreach (Control c in dock.Controls)
                height += c.Height;
            return height;
        }
    }

    /// <summary>
    /// An item of a bar; every strip item made for it follows its caption, glyph, enabled state
    /// and size.
    /// </summary>
    public abstract class BarItem : Component
    {
        private readonly List<ToolStripItem> mStripItems = new List<ToolStripItem>();
        private string mCaption = "";
        private Image mGlyph;
        private bool mEnabled = true;
        private Size mSize;
        private int mWidth;

        public event ItemClickEventHandler ItemClick;

        public readonly StateAppearances ItemAppearance = new StateAppearances();
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BorderStyles Border { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public bool CloseSubMenuOnClick { get; set; } = true;
        public bool DropDownEnabled { get; set; } = true;
        public bool ActAsDropDown { get; set; }
        public bool AllowRightClickInMenu { get; set; } = true;
        public DefaultBoolean AllowSerializeChildren { get; set; }
        public bool AutoFillEditorWidth { get; set; }
        public BarButtonStyle ButtonStyle { get; set; }
        public BarStaticItemSize AutoSize { get; set; } = BarStaticItemSize.Content;

        public string Caption { get { return mCaption; } set { mCaption = value ?? ""; Refresh(); } }
        public Image Glyph { get { return mGlyph; } set { mGlyph = value; Refresh(); } }
        public bool Enabled { get { return mEnabled; } set { mEnabled = value; Refresh(); } }
        public Size Size { get { return mSize; } set { mSize = value; Refresh(); } }
        public int Width { get { return mWidth; } set { mWidth = value; Refresh(); } }

        internal virtual ToolStripItem CreateStripItem(bool inToolBar, bool inStatusBar)
        {
            // In this stub, a toolbar item always shows its caption, under any glyph, unless
            // PaintStyle is Caption, and a Check button style does not stay down after a click. In
            // DevExpress, the Standard paint style shows only the glyph on a toolbar when there is
            // one, and a Check button toggles its down state.
            ToolStripItem item = inStatusBar ? new ToolStripStatusLabel() : inToolBar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
            if (inToolBar)
                item.TextImageRelation = TextImageRelation.ImageAboveText;
            item.Click += (s, e) => OnClick();
            mStripItems.Add(item);
            Refresh(item);
            return item;
        }

        protected void OnClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        private void Refresh()
        {
            foreach (ToolStripItem item in mStripItems)
            {
                if (item.Owner != null && item.Owner.InvokeRequired)
                    item.Owner.BeginInvoke(new Action<ToolStripItem>(Refresh), item);
                else
                    Refresh(item);
            }
        }

        private void Refresh(ToolStripItem item)
        {
            item.Text = mCaption;
            item.Image = PaintStyle == BarItemPaintStyle.Caption ? null : mGlyph;
            item.Enabled = mEnabled;
            ItemAppearance.Normal.ApplyTo(item);
            int width = mWidth > 0 ? mWidth : mSize.Width;
            if (width > 0 || AutoSize == BarStaticItemSize.None)
            {
                item.AutoSize = false;
                item.Size = new Size(Math.Max(width, 0), Math.Max(mSize.Height, item.GetCurrentParent() == null ? 22 : item.Height));
                item.TextAlign = TextAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
            }
            if (item.Owner != null)
            {
                item.Owner.PerformLayout();
                item.Owner.Invalidate();
            }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarLargeButtonItem : BarButtonItem
    {
    }

    public class BarStaticItem : BarItem
    {
    }

    /// <summary>A menu whose links become its drop-down items.</summary>
    public class BarSubItem : BarItem
    {
        public readonly LinksInfo LinksPersistInfo = new LinksInfo();

        internal override ToolStripItem CreateStripItem(bool inToolBar, bool inStatusBar)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)base.CreateStripItem(false, false);
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (link.BeginGroup)
                    menu.DropDownItems.Add(new ToolStripSeparator());
                menu.DropDownItems.Add(link.Item.CreateStripItem(false, false));
            }
            return menu;
        }
    }

    public class SkinBarSubItem : BarSubItem
    {
    }

    public class BarListItem : BarItem
    {
    }

    public class BarLinkContainerItem : BarItem
    {
    }

    public class BarToolbarsListItem : BarItem
    {
    }
}
