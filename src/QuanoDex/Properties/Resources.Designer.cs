namespace QuanoDex.Properties
{
    /// <summary>
    /// Images of the toolbar and the dialogs (blank placeholders), from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("QuanoDex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap close
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("close", resourceCulture); }
        }

        internal static System.Drawing.Bitmap curve
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("curve", resourceCulture); }
        }

        internal static System.Drawing.Bitmap device
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("device", resourceCulture); }
        }

        internal static System.Drawing.Bitmap download
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("download", resourceCulture); }
        }

        internal static System.Drawing.Bitmap load
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("load", resourceCulture); }
        }

        internal static System.Drawing.Bitmap log
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("log", resourceCulture); }
        }

        internal static System.Drawing.Bitmap param
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("param", resourceCulture); }
        }

        internal static System.Drawing.Bitmap pause
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pause", resourceCulture); }
        }

        internal static System.Drawing.Bitmap progress
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("progress", resourceCulture); }
        }

        internal static System.Drawing.Bitmap report
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("report", resourceCulture); }
        }

        internal static System.Drawing.Bitmap save
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save", resourceCulture); }
        }

        internal static System.Drawing.Bitmap scan
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("scan", resourceCulture); }
        }

        internal static System.Drawing.Bitmap start
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("start", resourceCulture); }
        }

        internal static System.Drawing.Bitmap stop
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop", resourceCulture); }
        }

        internal static System.Drawing.Bitmap test
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("test", resourceCulture); }
        }

        internal static System.Drawing.Bitmap right
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("right", resourceCulture); }
        }
    }
}
