// Stand-in for the DevExpress tab pane (TabPane, TabNavigationPage), which no registry here
// serves: a TabControl whose pages are TabPages, raising SelectedPageChanging (cancellable) and
// SelectedPageIndexChanged as the project's handlers expect.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    public enum ItemShowMode { Default, Image, Text, ImageAndText }

    public delegate void SelectedPageChangingEventHandler(object sender, SelectedPageChangingEventArgs e);

    public class SelectedPageChangingEventArgs : CancelEventArgs
    {
        public SelectedPageChangingEventArgs(NavigationPageBase oldPage, NavigationPageBase page)
        {
            OldPage = oldPage;
            Page = page;
        }

        public NavigationPageBase OldPage { get; }
        public NavigationPageBase Page { get; }
    }

    public class NavigationPageBase : TabPage
    {
        public readonly AppearanceObject Appearance = new AppearanceObject();

        public NavigationPageBase()
        {
            Appearance.Changed = () => Appearance.ApplyTo(this);
        }

        public string Caption { get { return Text; } set { Text = value; } }
    }

    public class TabNavigationPage : NavigationPageBase
    {
        public readonly TabNavigationPageProperties Properties = new TabNavigationPageProperties();
        public ItemShowMode ItemShowMode { get; set; }
    }

    public class TabNavigationPageProperties
    {
        public ItemShowMode ShowMode { get; set; }
    }

    public class TabPane : TabControl, ISupportInitialize
    {
        private readonly PageCollection mPages;

        public event SelectedPageChangingEventHandler SelectedPageChanging;
        public event EventHandler SelectedPageIndexChanged;

        public TabPane()
        {
            mPages = new PageCollection(this);
        }

        public PageCollection Pages { get { return mPages; } }
        public Size RegularSize { get; set; }
        public bool AllowResize { get; set; }

        public NavigationPageBase SelectedPage
        {
            get { return (NavigationPageBase)SelectedTab; }
            set { SelectedTab = value; }
        }

        public int SelectedPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            SelectedPageChangingEventArgs args = new SelectedPageChangingEventArgs(SelectedPage, e.TabPage as NavigationPageBase);
            SelectedPageChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
            base.OnSelecting(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageIndexChanged?.Invoke(this, e);
        }

        public class PageCollection
        {
            private readonly TabPane mOwner;

            internal PageCollection(TabPane owner) { mOwner = owner; }

            public int Count { get { return mOwner.TabPages.Count; } }
            public NavigationPageBase this[int index] { get { return (NavigationPageBase)mOwner.TabPages[index]; } }
            public void Add(NavigationPageBase page) { mOwner.TabPages.Add(page); }
            public void AddRange(IEnumerable<NavigationPageBase> pages) { foreach (NavigationPageBase p in pages) Add(p); }
        }
    }
}
