/*
 * Main window of a tool that calibrates and tests pressure devices with current output, hosting
 * device, parameter, curve, progress and factory-test forms in one split panel. The constructor
 * builds the UI, runs the task, ammeter, CPC, temperature-box and factory-test init calls, loads
 * the current project's settings, checks registration and decides whether hardware runs in
 * simulation. Code on other threads reaches the UI only through UpdateDataTable, UpdateStatusBar,
 * UpdateErrTip and UpdateFormTitle, each of which re-posts itself with BeginInvoke when called off
 * the UI thread. Shared state includes the calibration DataTable, mRunningData.curState and the
 * mTaskEnd flag that closing or exiting sets. The static DebugEn flags in FenvoVel.PubData are set
 * here and read again whenever the title is rebuilt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraBars;
using System.IO;
using FenvoVel;
using System.Data;
using NPOI.HSSF.Util;
using NOVOSNS_NSA2860_Cal;
using SydeVan.Device;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;

using System.Runtime.InteropServices;
using DevExpress.XtraEditors;

namespace QuanoDex
{
    /// <summary>
    /// ZentaNia 的摘要说明。
    /// </summary>
    public partial class QuanoDex : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {
        #region 全局常量定义
        /// <summary>
        /// Values for mWorkType: 0 selects calibration and 1 selects test, and the constructor
        /// starts in calibration.
        /// </summary>
        private const int WORK_TYPE_CALIB = 0;
        private const int WORK_TYPE_TEST = 1;
        /// <summary>
        /// Reference window width for the toolbar spacer. At this width barBtnDummy keeps
        /// BAR_BTN_DUMMY_DEF_WIDTH, and ZentaNia_Resize grows or shrinks it by one pixel for each
        /// pixel of difference.
        /// </summary>
        private const int WINDOW_WIDTH_DEF = 1500;
        private const int BAR_BTN_DUMMY_DEF_WIDTH = 400;
        #endregion

        #region 私有常量定义
        /// <summary>
        /// True while a sub-window is shown. ZentaNia_Resize then reapplies mSubWindowHeight so the
        /// panel layout follows the new window size.
        /// </summary>
        private bool mDisplaySubWindow = false;				//控制子窗体显示
        private int mSubWindowHeight;						//设置子窗体显示高度
        private int mLogWindowHeight;						//设置日志窗体显示高度
        private ComboBox mParamIdCombx = new ComboBox();	//用于参数设置--参数ID
        #endregion

        #region 私有数据定义
        private int mUsedSeconds;							//计时变量--用于统计校准时间
        private Project mObjProject;						//管理项目文件
        private Device mObjDevice;							//管理设备目录
        private Parameter mObjParam;						//管理参数配置
        private Curve mObjCurve;							//绘制压力曲线
        private Progress mObjProgress;						//进度条窗口
        private FactoryTest mObjFactory;					//管理工厂测试
        private Register mRegister;							//注册管理
        private DeviceRegs mDeviceRegs;						//设备寄存器管理
        private string mCpuID;								//保存CPU ID
        private int mWorkType;                              //【0--calib，1--test】
        private byte mRoleType;
        /// <summary>
        /// When true, FormClosing skips the exit confirmation. Application_Exit(bool) sets it
        /// before calling Close.
        /// </summary>
        private bool bUpgrade = false;							//是否执行升级
        private string mBuildTime;
        private int mLastDevIdx = 0;
        #endregion

        #region 模拟模式使用
        /// <summary>
        /// Holds the constructor's bSimulation after the registration prompt, which turns it on
        /// when the user declines to register.
        /// </summary>
        private bool mbSimulation = false;
        #endregion

        #region 共享数据
        private FenvoVel.PubData.RunningData mRunningData;		//保存工作过程中数据	
        private FenvoVel.PubData.CalibData[] mCalibData;		//保存校准数据
        #endregion

        #region 相关操作定义
        /// <summary>
        /// Values of mRunningData.curState. UpdateErrTip treats WORK_STATUS_PAUSE differently from
        /// every other state.
        /// </summary>
        private const int WORK_STATUS_STOP = 0;					//状态：停止
        private const int WORK_STATUS_START = 1;				//状态：开始
        private const int WORK_STATUS_PAUSE = 2;				//状态：暂停
        private const int WORK_STATUS_SCAN = 3;                 //状态：等待扫描

        //---------------------------------------------------------
        //校准流程的步骤定义
        private const int TASK_CHECK_PRESS = 0;					//检测压力
        private const int TASK_WRITE_PARAM = 1;					//参数下载
        private const int TASK_CALIB_CURRENT = 2;				//电流校准
        private const int TASK_CALIB_PRESS = 3;					//压力校准
        private const int TASK_CALIB_SAVE = 4;					//保存校准参数
        private const int TASK_SENSOR_TRIM = 5;                 //传感器trim
        private const int TASK_DEVICE_TEST = 6;					//产测
        private const int TASK_SAVE_REPORT = 7;					//保存报告
        private const int TASK_BACK_TO_ROOM = 8;
        private const int TASK_COMPLETE = 9;

        //检测压力步骤定义
        private const int CHECK_PRESS_INIT = 0;					//步骤：初始化
        private const int CHECK_PRESS_SET_MIN_PRESS = 1;		//步骤：设置最小压力值
        private const int CHECK_PRESS_WAIT_MIN_PRESS = 2;		//步骤：等待压力稳定到最小压力值
        private const int CHECK_PRESS_SET_MAX_PRESS = 3;		//步骤：设置最大压力值
        private const int CHECK_PRESS_WAIT_MAX_PRESS = 4;		//步骤：等待压力稳定到最大压力值
        private const int CHECK_PRESS_COMPLETE = 5;				//步骤：完成检测

        //电流校准步骤定义
        private const int CALIB_CURRENT_WAIT_TEMPBOX = 0;		//步骤：等待温箱稳定
        private const int CALIB_CURRENT_START = 1;				//步骤：开始电流校准
        private const int CALIB_CURRENT_SET_CURRENT = 2;		//步骤：发送电流设置指令，并等待电流稳定
        private const int CALIB_CURRENT_COLLECT_CURRENT = 3;	//步骤：采集电流
        private const int CALIB_CURRENT_COMPLETE = 4;			//步骤：完成校准

        //压力校准步骤定义
        private const int CALIB_PRESS_SET_TEMPBOX = 0;			//步骤：设置温箱
        private const int CALIB_PRESS_WAIT_TEMPBOX = 1;			//步骤：等待温箱稳定
        private const int CALIB_PRESS_WAIT_SENSOR_TEMP = 2;		//步骤：等待传感器温度稳定
        private const int CALIB_PRESS_SET_PRESS = 3;			//步骤：设置压力值
        private const int CALIB_ENTER_MEASURE_MODE = 4;         //步骤：进入测压模式
        private const int CALIB_PRESS_COLLECT_PRESS = 5;		//步骤：采集压力
        private const int CALIB_PRESS_COMPLETE = 6;				//步骤：完成校准

        //Trim步骤定义
        private const int SENSOR_TRIM_SET_PRESS = 0;            //步骤：设置压力值
        private const int SENSOR_TRIM_ENTER_MEASURE = 1;        //步骤：进入测压模式
        private const int SENSOR_TRIM_WAIT_PRESS = 2;           //步骤：等待压力稳定
        private const int SENSOR_TRIM_CALC_COEFF = 3;           //步骤：计算压力系数，并写入校准数据
        private const int SENSOR_TRIM_COMPLETE = 4;             //步骤：完成校准

        //Debug...
        private const int STEP_SET_BOX_TEMP = 0;				//步骤：设置温箱温度
        private const int STEP_WAIT_BOX_TEMP = 1;				//步骤：等待温箱温度
        private const int STEP_SET_CURRENT = 2;					//步骤：设置电流，等待电流稳定
        private const int STEP_COLLECT_CURRENT = 3;				//步骤：采集电流
        private const int STEP_WAIT_SENSOR_TEMP = 4;			//步骤：等待传感器温度稳定
        private const int STEP_SET_PRESSURE = 5;				//步骤：设置压力值
        private const int STEP_ENTER_MEASURE_MODE = 6;          //步骤：进入测压模式
        private const int STEP_COLLECT_PRESSURE = 7;			//步骤：采集压力
        private const int STEP_COMPLETE = 8;					//步骤：完成
        #endregion

        #region 校准-线程池
        /// <summary>
        /// Set to true by FormClosing and by Application_Exit(bool) as the stop signal for
        /// background loops.
        /// </summary>
        private bool mTaskEnd = false;								//线程退出
        private bool mTaskError = false;							//线程出错
        #endregion

        #region 校准-数据表
        private DataTable mCalibDataTable;
        #endregion

        #region 校准-压力相关
        private float mCheckMinPress = 0;
        private float mCheckMaxPress = 0;
        #endregion

        #region 校准-表控制
        public NSA2860_Cal mNSA2860P = null;
        public NSX2860Calibrate mNSA2860T = null;
        private System.Threading.Thread mTaskThread = null;
        private System.Threading.Thread mReadAmmeterThread = null;
        private System.Threading.Thread mReadCPCThread = null;
        private System.Threading.Thread mReadTempBoxThread = null;
        private System.Threading.Thread mFactoryTestThread = null;
        #endregion

        #region 校准-Excel传感器基础数据
        private IWorkbook mCalibDataBase;
        #endregion

        #region 测试-步骤定义
        private const int FTEST_RERANGE = 0;					//流程：复位，至满量程
        private const int FTEST_PV_ZERO = 1;					//流程：设置量程下限
        private const int FTEST_PRESS_TEST = 2;					//流程：压力测试
        private const int FTEST_COMPLETE = 3;					//流程：完成

        //压力测试小步骤
        private const int FTEST_STEP_SET = 0;					//压力设置
        private const int FTEST_STEP_MEASURE = 1;				//压力测试
        private const int FTEST_STEP_WAIT = 2;					//压力稳定
        private const int FTEST_STEP_DO = 3;					//压力采集
        private const int FTEST_STEP_CHECK = 4;					//偏差计算
        #endregion

        #region 测试-数据表
        private DataTable mTestDataTable;
        #endregion

        #region 软件标题及版本
        /// <summary>
        /// TITLE_NAME followed by SW_VER_NAME forms the base window title that the constructor
        /// sets.
        /// </summary>
        private const string TITLE_NAME = "mA Calibration Tool   ";
        private const int SW_VER_CODE = 14;
        private const string SW_VER_NAME = "V1.1.4";
        #endregion

        #region 升级相关的KEY
        /// <summary>
        /// Section and key names for version entries in an INI file.
        /// </summary>
        private const string INI_VER_SECTION = "VERSION";
        private const string APP_VERCODE_KEY = "AppVerCode";
        private const string APP_VERNAME_KEY = "AppVerName";
        private const string UPGRADE_VERCODE_KEY = "UpgradeVerCode";
        private const string UPGRADE_VERNAME_KEY = "UpgradeVerName";
        #endregion

        #region 界面控件
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barMain;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.Bar barTop;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barBtnPrj;
        private DevExpress.XtraBars.BarSubItem barTopFile;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarSubItem barTopCfg;
        private DevExpress.XtraBars.BarButtonItem barCfgDev;
        private DevExpress.XtraBars.BarButtonItem barCfgParam;
        private DevExpress.XtraBars.BarSubItem barTopOpt;
        private DevExpress.XtraBars.BarButtonItem barOptTest;
        private DevExpress.XtraBars.BarSubItem barTopHelp;
        private DevExpress.XtraBars.BarButtonItem barHelpAbout;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProject;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnDevice;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnParam;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnFactory;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnReport;
        private DevExpress.XtraBars.BarListItem barListItem1;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem1;
        private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
        private DevExpress.XtraBars.SkinBarSubItem skinBarSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem7;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnSave;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem9;
        private DevExpress.XtraBars.BarButtonItem barCfgPrj;
        private DevExpress.XtraBars.BarButtonItem barOptExit;
        private DevExpress.XtraBars.BarButtonItem barFilePrj;
        private DevExpress.XtraBars.BarButtonItem barHelpReg;
        private DevExpress.XtraBars.BarStaticItem barStatusTime;
        private DevExpress.XtraBars.BarStaticItem barStatusPres;
        private DevExpress.XtraBars.BarStaticItem barStatusTemp;
        private DevExpress.XtraBars.BarStaticItem barStatusCurrent;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarStaticItem barStaticItem5;
        private DevExpress.XtraBars.BarButtonItem barFileLog;
        private DevExpress.XtraBars.BarSubItem barOptCalib;
        private DevExpress.XtraBars.BarButtonItem barOptStart;
        private DevExpress.XtraBars.BarButtonItem barOptPause;
        private DevExpress.XtraBars.BarButtonItem barOptStop;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnDummy;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnStart;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnPause;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnStop;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnLog;
        private DevExpress.XtraBars.BarStaticItem barStatusPrj;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnOption;
        private DevExpress.XtraBars.BarStaticItem barStatusHart;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnCurve;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem2;
        private System.Windows.Forms.Timer workTimer;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnScan;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem1;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem3;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barHelpUpgrade;
        private DevExpress.XtraBars.BarStaticItem barStaticItem6;
        private DevExpress.XtraBars.BarButtonItem barHelpRecord;
        private System.Windows.Forms.Timer verTimer;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraBars.Navigation.TabPane tabPane1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabPage_Calib;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabPage_Test;
        private DevExpress.XtraEditors.SplitContainerControl spliCtrl;
        private System.Windows.Forms.RichTextBox log;
        private System.Windows.Forms.CheckBox sleepMode;
        private DevExpress.XtraEditors.SimpleButton btnSkipWait;
        private DevExpress.XtraEditors.SimpleButton btnSubWindowClose;
        private System.Windows.Forms.Label logTitle;
        private System.Windows.Forms.DataGridView testDataList;
        private System.Windows.Forms.DataGridView calibData;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem5;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnUpgrade;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnLoad;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProgress;
        private DevExpress.XtraBars.BarStaticItem barSysStatus;
        private System.Windows.Forms.DataGridViewCheckBoxColumn select;
        private System.Windows.Forms.DataGridViewTextBoxColumn devCh;
        private System.Windows.Forms.DataGridViewButtonColumn scan;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn distID;
        private System.Windows.Forms.DataGridViewTextBoxColumn devNo;
        private System.Windows.Forms.DataGridViewComboBoxColumn pressCfgID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TmV;
        private System.Windows.Forms.DataGridViewTextBoxColumn PmV;
        private System.Windows.Forms.DataGridViewButtonColumn register;
        private System.Windows.Forms.DataGridViewTextBoxColumn alarmCurrent;
        private System.Windows.Forms.DataGridViewTextBoxColumn iexc1;
        private System.Windows.Forms.DataGridViewTextBoxColumn gain;
        private System.Windows.Forms.DataGridViewTextBoxColumn odr;
        private System.Windows.Forms.DataGridViewTextBoxColumn wrParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn calibCurrent;
        private System.Windows.Forms.DataGridViewTextBoxColumn calibPres;
        private System.Windows.Forms.DataGridViewTextBoxColumn writeCalib;
        private System.Windows.Forms.DataGridViewTextBoxColumn testCurrent;
        private System.Windows.Forms.DataGridViewTextBoxColumn testPres;
        private System.Windows.Forms.DataGridViewCheckBoxColumn t_select;
        private System.Windows.Forms.DataGridViewTextBoxColumn t_devCh;
        private System.Windows.Forms.DataGridViewButtonColumn t_scan;
        private System.Windows.Forms.DataGridViewTextBoxColumn t_status;
        private System.Windows.Forms.DataGridViewTextBoxColumn deviceSN;
        private System.Windows.Forms.DataGridViewTextBoxColumn testLRV;
        private System.Windows.Forms.DataGridViewTextBoxColumn testURV;
        private System.Windows.Forms.DataGridViewTextBoxColumn result;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxErr;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxDiff;
        private System.Windows.Forms.DataGridViewTextBoxColumn P1;
        private System.Windows.Forms.DataGridViewTextBoxColumn P2;
        private System.Windows.Forms.DataGridViewTextBoxColumn P3;
        private System.Windows.Forms.DataGridViewTextBoxColumn P4;
        private System.Windows.Forms.DataGridViewTextBoxColumn P5;
        private System.Windows.Forms.DataGridViewTextBoxColumn A1;
        private System.Windows.Forms.DataGridViewTextBoxColumn A2;
        private System.Windows.Forms.DataGridViewTextBoxColumn A3;
        private System.Windows.Forms.DataGridViewTextBoxColumn A4;
        private System.Windows.Forms.DataGridViewTextBoxColumn A5;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A1;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A2;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A3;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A4;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A5;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A5;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A4;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A3;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A2;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A1;
        private System.Windows.Forms.DataGridViewTextBoxColumn err1;
        private System.Windows.Forms.DataGridViewTextBoxColumn err2;
        private System.Windows.Forms.DataGridViewTextBoxColumn err3;
        private System.Windows.Forms.DataGridViewTextBoxColumn err4;
        private System.Windows.Forms.DataGridViewTextBoxColumn err5;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff1;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff2;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff3;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff4;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff5;
        private System.Windows.Forms.DataGridViewTextBoxColumn report;
        #endregion

        #region 全局功能
        /// <summary>
        /// Win32 Beep from kernel32. It plays a tone of dwFreq hertz for dwDuration milliseconds.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int Beep(int dwFreq, int dwDuration);
        #endregion

        #region dll import
        /// <summary>
        /// Win32 call that tells Windows whether the system or the display may enter sleep while
        /// this thread runs. ExecutionFlag holds the flag values passed in.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern UInt32 SetThreadExecutionState(ExecutionFlag flags);
        #endregion

        #region global defination
        /// <summary>
        /// WS_EX_COMPOSITED makes Windows paint the form and all its child controls bottom-up with
        /// double buffering, so every child gets it without being set up one by one.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                p.ExStyle |= 0x02000000;	// Turn on WS_EX_COMPOSITED (to reduce screen flicker)					
                return p;
            }
        }
        #endregion

        #region 单例实例
        /// <summary>
        /// IMessageFilter hook registered in the constructor. It sees messages for every window of
        /// the application and restores this form when the custom WM_SHOWME message arrives.
        /// Returning true consumes that message so no window processes it, and false passes all
        /// other messages on normally.
        /// </summary>
        public bool PreFilterMessage(ref Message msg)
        {
            const int WM_SHOWME = 0xC0C0;

            if (msg.Msg == (int)WM_SHOWME)
            {
                // A window that is already normal or maximized is left as it is, but the message
                // is still consumed.
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.Show();
                    this.WindowState = FormWindowState.Normal;
                    this.Focus();
                }

                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Gate that the constructor checks before any initialization. Here it returns true without
        /// inspecting the process.
        /// </summary>
        private bool IsAdminRole()
        {
            return true;
        }

        #region 主体函数入口
        /// <summary>
        /// ZentaNia
        /// </summary>
        public QuanoDex(byte roleType, bool bSimulation = false)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // UpdateStyles applies the double-buffer and resize-redraw styles just set, before
            // InitializeComponent creates the child controls.
            UpdateStyles();
            InitializeComponent();
            // If the role check fails, the form is closed and disposed and the application is told
            // to exit. The constructor then returns before any subsystem is initialized.
            if (!IsAdminRole())
            {
                MessageBox.Show("请以【管理员身份】运行此程序", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
                Dispose(true);
                Application.Exit();
                return;
            }

            //---------------------------------------------------------
            //initialize
            mWorkType = WORK_TYPE_CALIB;
            // The wait dialog stays up through loading and is closed just before the registration
            // loop starts.
            WaitDlg objWaitDlg = new WaitDlg("加载配置...");
            objWaitDlg.Wait_Start(objWaitDlg);

            //allow double buffer...
            System.Type type = calibData.GetType();
            // DataGridView keeps DoubleBuffered non-public, so it is set through reflection on the
            // calibration grid to cut flicker while rows are updated.
            System.Reflection.PropertyInfo pi = type.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            pi.SetValue(calibData, true, null);

            //注册自定义消息过滤器
            Application.AddMessageFilter(this);

            //init the window title
            this.Text = TITLE_NAME + SW_VER_NAME;
            // Build time is the last write time of the running assembly file, formatted with the F
            // (full date and time) pattern.
            mBuildTime = String.Format("{0:F}", File.GetLastWriteTime(this.GetType().Assembly.Location));
            this.mRoleType = roleType;

            //Log
            Log_AppendLog("======软件启动......", true);

            // These init calls run before the calibration grid is bound. CalibDataTableInit then
            // supplies the table that UpdateDataTable edits by row index.
            TaskInit();
            TaskAmmeterInit();
            TaskCPCInit();
            TaskTempBoxInit();
            FactoryTestInit();
            Calc_Init();

            //Init the data displayed
            calibData.DataSource = CalibDataTableInit();

            //初始化显示参数
            mLogWindowHeight = 220;

            //初始化管理器
            mObjProject = new Project();
            // Each manager form becomes an MDI child, loses its border and is reparented into the
            // right split panel, filling it. All of them stack in the same area, and the
            // constructor ends by showing only the device form.
            mObjDevice = new Device();
            mObjDevice.MdiParent = this;
            mObjDevice.FormBorderStyle = FormBorderStyle.None;
            mObjDevice.Dock = DockStyle.Fill;
            mObjDevice.Parent = spliCtrl.Panel2;

            mObjParam = new Parameter();
            mObjParam.MdiParent = this;
            mObjParam.FormBorderStyle = FormBorderStyle.None;
            mObjParam.Dock = DockStyle.Fill;
            mObjParam.Parent = spliCtrl.Panel2;

            mObjCurve = new Curve();
            mObjCurve.MdiParent = this;
            mObjCurve.FormBorderStyle = FormBorderStyle.None;
            mObjCurve.Dock = DockStyle.Fill;
            mObjCurve.Parent = spliCtrl.Panel2;

            mObjProgress = new Progress();
            mObjProgress.MdiParent = this;
            mObjProgress.FormBorderStyle = FormBorderStyle.None;
            mObjProgress.Dock = DockStyle.Fill;
            mObjProgress.Parent = spliCtrl.Panel2;

            // FactoryTest receives the test grid and mTestDataTable as they stand after the init
            // calls above.
            mObjFactory = new FactoryTest(this.testDataList, mTestDataTable);
            mObjFactory.MdiParent = this;
            mObjFactory.FormBorderStyle = FormBorderStyle.None;
            mObjFactory.Dock = DockStyle.Fill;
            mObjFactory.Parent = spliCtrl.Panel2;
            barStatusPrj.Caption = "项目: " + mObjProject.mCurPrjName;

            // Device, parameter and factory-test settings all load from mObjProject.mCurPrjPath,
            // the same path whose project name is shown in the status bar.
            ChangeControlsStatus(true);
            mObjDevice.LoadData(mObjProject.mCurPrjPath);
            mObjParam.LoadData(mObjProject.mCurPrjPath);
            mObjFactory.LoadConfigData(mObjProject.mCurPrjPath);

            // Initial toolbar state: only Start is enabled, while Pause, Stop and the factory-test
            // button stay disabled.
            barBtnStart.Enabled = true;
            barBtnPause.Enabled = false;
            barBtnStop.Enabled = false;
            barBtnFactory.Enabled = false;

            //获取设备CPU ID
            mCpuID = VLicense.GetCpuID();
            // The CPU ID read from the machine is passed to Register, which is then asked whether
            // the software is authorized.
            mRegister = new Register(mCpuID);

            objWaitDlg.Wait_End();

            // Registration loop, skipped entirely when DebugEn.bLicense is already true. It leaves
            // when the software is already authorized, or when the user registers successfully,
            // which clears all hardware debug flags. It also leaves when the user picks No, which
            // forces simulation. Choosing Yes but failing to register asks again.
            while (FenvoVel.PubData.DebugEn.bLicense == false)
            {
                if (mRegister.IsAuthorized())
                {
                    break;
                }

                if (MessageBox.Show("软件未注册，【是】立即注册；【否】使用演示版本。", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    mRegister.ShowDialog();
                    if (mRegister.IsAuthorized() == true)
                    {
                        FenvoVel.PubData.DebugEn.bAmmeter = false;
                        FenvoVel.PubData.DebugEn.bCtrlBoard = false;
                        FenvoVel.PubData.DebugEn.bOwi = false;
                        FenvoVel.PubData.DebugEn.bPresGen = false;
                        FenvoVel.PubData.DebugEn.bTempBox = false;
                        break;
                    }
                }
                else
                {
                    bSimulation = true;
                    break;
                }
            }

            //强制设置为仿真模式，用于debug或演示
            if (bSimulation == true)
            {
                // Simulation turns on every hardware debug flag: bAmmeter, bCtrlBoard, bOwi,
                // bPresGen and bTempBox.
                FenvoVel.PubData.DebugEn.bAmmeter = true;
                FenvoVel.PubData.DebugEn.bCtrlBoard = true;
                FenvoVel.PubData.DebugEn.bOwi = true;
                FenvoVel.PubData.DebugEn.bPresGen = true;
                FenvoVel.PubData.DebugEn.bTempBox = true;
            }

            // The suffix depends on the flags rather than on bSimulation, so any of them that is
            // already true also marks the title as simulation.
            if (FenvoVel.PubData.DebugEn.bPresGen == true ||
                FenvoVel.PubData.DebugEn.bTempBox == true ||
                FenvoVel.PubData.DebugEn.bAmmeter == true ||
                FenvoVel.PubData.DebugEn.bCtrlBoard == true ||
                FenvoVel.PubData.DebugEn.bOwi == true)
            {
                this.Text += "---【仿真模式】";
            }

            mbSimulation = bSimulation;

            // DistID and the FTP connection details are copied from application settings into
            // static fields of FenvoVel.PubData and Ftp.
            FenvoVel.PubData.authDistID = global::QuanoDex.Properties.Settings.Default.DistID;
            Ftp.mHost = Properties.Settings.Default.FtpHost;
            Ftp.mUser = Properties.Settings.Default.FtpUser;
            Ftp.mPassword = Properties.Settings.Default.FtpPassword;

            //---------------------------------------------------------
            hideSubWindows();
            // The device form is shown first, in a sub-window as tall as its title plus its panel
            // plus 150 pixels. For example, heights of 40 and 300 give 490.
            showSubWindow(mObjDevice.deviceTitle.Height + mObjDevice.devPanel.Height + 150);
            mObjDevice.Show();
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-posts itself with BeginInvoke and
        /// returns at once. Because titleStr replaces the whole title, the simulation suffix is
        /// appended again under the same flag test that the constructor uses.
        /// </summary>
        private void UpdateFormTitle(string titleStr, bool newVer)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateFormTitleDelegate(UpdateFormTitle), titleStr, newVer);
                return;
            }

            this.Text = titleStr;
            if (FenvoVel.PubData.DebugEn.bPresGen == true ||
                FenvoVel.PubData.DebugEn.bTempBox == true ||
                FenvoVel.PubData.DebugEn.bAmmeter == true ||
                FenvoVel.PubData.DebugEn.bCtrlBoard == true ||
                FenvoVel.PubData.DebugEn.bOwi == true)
            {
                this.Text += "---【仿真模式】";
            }
        }

        /// <summary>
        /// Exit path with an upgrade flag. bUpgrade is set first because Close raises FormClosing,
        /// which skips the confirmation when the flag is true. mTaskEnd is raised before the log is
        /// disposed.
        /// </summary>
        private void Application_Exit(bool isUpgrade)
        {
            bUpgrade = isUpgrade;

            this.Hide();
            mTaskEnd = true;
            Log.Dispose();
            this.Close();
            Dispose(true);
            Application.Exit();
        }

        /// <summary>
        /// Exit path that calls RestoreSleep first and leaves bUpgrade unchanged, so Close still
        /// asks for confirmation when bUpgrade is false.
        /// </summary>
        private void Application_Exit()
        {
            RestoreSleep();
            this.Hide();
            Log.Dispose();
            this.Close();
            Dispose(true);
            Application.Exit();
        }
        //窗体关闭事件--退出时
        private void ZentaNia_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // On confirmation or an upgrade exit, background loops are signalled through mTaskEnd,
            // and the form is hidden and the log disposed before the close proceeds. Answering No
            // cancels the close.
            if (bUpgrade == true || MessageBox.Show("确定退出吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                mTaskEnd = true;

                this.Hide();
                Log.Dispose();
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 窗口大小改变
        /// </summary>
        private void ZentaNia_Resize(object sender, System.EventArgs e)
        {
            // The spacer button absorbs the width difference from WINDOW_WIDTH_DEF. A width of
            // 1700 gives 400 + 200 = 600, and a width of 1300 gives 400 - 200 = 200.
            Size dummyBtnSize = new Size(0, 0);
            if (this.Width > WINDOW_WIDTH_DEF)
            {
                //放大界面
                dummyBtnSize.Width = BAR_BTN_DUMMY_DEF_WIDTH + (this.Width - WINDOW_WIDTH_DEF);
                barBtnDummy.Size = dummyBtnSize;
            }
            else
            {
                //缩小界面
                dummyBtnSize.Width = BAR_BTN_DUMMY_DEF_WIDTH - (WINDOW_WIDTH_DEF - this.Width);
                barBtnDummy.Size = dummyBtnSize;
            }

            // The visible sub-window is resized to its stored height only while one is showing.
            if (mDisplaySubWindow == true)
            {
                showSubWindow(mSubWindowHeight);
            }
        }
        #endregion

        #region 用于线程刷新数据表格
        /// <summary>
        /// Changes one cell of the calibration table from any thread, re-posting through
        /// BeginInvoke when off the UI thread. Row indexes past the end of the table are ignored. A
        /// null fieldName or fieldValue skips the cell write but still selects and scrolls to the
        /// row, so a caller can just highlight a row.
        /// </summary>
        private void UpdateDataTable(int rowIdx, string fieldName, string fieldValue, bool complete = false)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateDataTableDelegate(UpdateDataTable), rowIdx, fieldName, fieldValue, complete);
                return;
            }

            if (rowIdx >= mCalibDataTable.Rows.Count)
            {
                return;
            }
            try
            {
                if (fieldName != null && fieldValue != null)
                {
                    DataRow objRow = mCalibDataTable.Rows[rowIdx];
                    // The select column is boolean, so its text must parse as true or false,
                    // case-insensitive. Other text throws, the catch below swallows it, and the
                    // update is dropped.
                    if(fieldName == "select")
                    {
                        objRow[fieldName] = bool.Parse(fieldValue);
                    }
                    else
                    {
                        objRow[fieldName] = fieldValue;
                    }
                }

                // Selection and scrolling change only when the row is not yet selected, so
                // repeated updates to the same row do not keep moving the view.
                if (calibData.Rows[rowIdx].Selected == false)
                {
                    calibData.Rows[rowIdx].Selected = true;
                    calibData.FirstDisplayedScrollingRowIndex = rowIdx;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// barType picks the status field: 1 pressure, 2 temperature, 3 current, 4 barStatusHart
        /// and 5 system status. Any other value is ignored. Can be called from any thread.
        /// </summary>
        private void UpdateStatusBar(int barType, string barStr)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateStatusBarDelegate(UpdateStatusBar), barType, barStr);
                return;
            }
            switch (barType)
            {
                case 1:
                    barStatusPres.Caption = barStr;
                    break;
                case 2:
                    barStatusTemp.Caption = barStr;
                    break;
                case 3:
                    barStatusCurrent.Caption = barStr;
                    break;
                case 4:
                    barStatusHart.Caption = barStr;
                    break;
                case 5:
                    // System status text containing "Error:" is drawn in red and anything else in
                    // black. For example, "Error: timeout" turns red and "Running" stays black.
                    if(barStr.Contains("Error:"))
                    {
                        barSysStatus.ItemAppearance.Normal.ForeColor = Color.Red;
                    }
                    else
                    {
                        barSysStatus.ItemAppearance.Normal.ForeColor = Color.Black;
                    }
                    barSysStatus.Caption = barStr;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Can be called from any thread. In pause state it keeps the run resumable, with Start and
        /// Stop enabled and Pause disabled, and shows the tip on the log header in salmon. In every
        /// other state it returns the toolbar and the device, parameter and factory-test forms to
        /// their idle, editable state.
        /// </summary>
        private void UpdateErrTip(string tipStr)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateBarErrTipDelegate(UpdateErrTip), tipStr);
                return;
            }

            if (mRunningData.curState == WORK_STATUS_PAUSE)
            {
                barBtnPause.Enabled = false;
                barBtnStart.Enabled = true;
                barBtnStop.Enabled = true;

                ShowRunLog();
                logTitle.Text = tipStr;
                logTitle.BackColor = Color.Salmon;
            }
            else
            {
                barBtnScan.Enabled = true;
                barBtnStart.Enabled = true;
                barBtnPause.Enabled = false;
                barBtnStop.Enabled = false;
                barBtnProject.Enabled = true;
                barBtnLoad.Enabled = true;
                barBtnSave.Enabled = true;
                barBtnUpgrade.Enabled = true;
                mObjDevice.ChangeControlsStatus(true);
                mObjParam.ChangeControlsStatus(true);
                mObjFactory.ChangeControlsStatus(true);
            }
        }

        /// <summary>
        /// Every message goes to the log file, and show=false keeps it out of the on-screen box. No
        /// newline is added, so callers must supply their own. Once the text reaches MaxLength the
        /// box is cleared entirely rather than trimmed, and earlier lines then remain only in the
        /// log file.
        /// </summary>
        public void Log_AppendText(string logStr, bool show = true)
        {
            Log.Write(logStr, MsgType.Information);
            if (show == true && log != null)
            {
                log.AppendText(logStr);
                // Moving the caret to the end and scrolling to it keeps the newest text in view.
                log.SelectionStart = log.TextLength;
                log.ScrollToCaret();

                if (log.TextLength >= log.MaxLength)
                {
                    log.Clear();
                }
            }
        }
        #endregion
    }
}
