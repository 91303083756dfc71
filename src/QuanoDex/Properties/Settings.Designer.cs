namespace QuanoDex.Properties
{
    /// <summary>
    /// Program settings; defaults in app.config. LicenseStr is the licence key the register
    /// dialog saves once the key passes the check.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("1")]
        public byte DistID
        {
            get { return (byte)this["DistID"]; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string LicenseStr
        {
            get { return (string)this["LicenseStr"]; }
            set { this["LicenseStr"] = value; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("http://127.0.0.1:8321/")]
        public string UpgradeUrl
        {
            get { return (string)this["UpgradeUrl"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("ftp://127.0.0.1/")]
        public string FtpHost
        {
            get { return (string)this["FtpHost"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("calib")]
        public string FtpUser
        {
            get { return (string)this["FtpUser"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("calib")]
        public string FtpPassword
        {
            get { return (string)this["FtpPassword"]; }
        }
    }
}
