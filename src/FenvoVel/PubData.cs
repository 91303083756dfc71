/*
 * Holds the program's shared state as static fields and nested static classes. This covers counts
 * and limits, option and debug switches, calibration and test set points, progress records,
 * per-device parameter tables and the serial ports of each instrument. Instance classes hold
 * report, calibration and runtime data. Arrays are sized from the count fields when their class is
 * first touched, so changing a count such as DEVICE_MAX_NUM or PRESS_CFG_NUM later does not resize
 * arrays already created. The static helpers at the end turn register codes into labels or numbers
 * and build register bytes from Param fields. The codes CalcA1RegisterValue produces are read back
 * by GetAlarmCurrentStr.
 */
namespace FenvoVel
{
    public class PubData
    {
        //厂商信息，用于识别是否为有效设备
        public static int MFR_ZENTANIA_ID = 0xA0;

        //最大设备数
        public static int DEVICE_MAX_NUM = 240;

        //任务数
        public const int MAX_TASK_NUM = 10;

        /// <summary>
        /// Number of pressure configurations. It sizes the Param, Calib and Test pressure limit
        /// arrays, presNum and the first dimension of both pressure grids.
        /// </summary>
        public static int PRESS_CFG_NUM = 5;

        /// <summary>
        /// CALIB_* counts size the calibration arrays and the per-temperature slots in
        /// CalibProgress; TEST_* counts size the test arrays. Both are read when those classes are
        /// initialized.
        /// </summary>
        public static byte CALIB_TEMP_NUM   = 3;
        public static byte CALIB_CURRENT_NUM= 3;
        public static byte CALIB_PRES_NUM   = 4;
        public static byte TEST_TEMP_NUM    = 5;
        public static byte TEST_CURRENT_NUM = 5;
        public static byte TEST_PRES_NUM    = 5;
        /// <summary>
        /// Sizes FactoryParam.testPoint and FactoryParam.current, which are parallel arrays of 5
        /// entries.
        /// </summary>
        public static int FACTORY_TEST_POINT_NUM = 5;

        /// <summary>
        /// The progress codes are not in step order: WAIT is 1, DONE is 2 and DOING is 3, so
        /// ordering by value does not follow the progress sequence.
        /// </summary>
        public static byte CALIB_PROGRESS_UNSELECT = 0;
        public static byte CALIB_PROGRESS_WAIT     = 1;
        public static byte CALIB_PROGRESS_DOING    = 3;
        public static byte CALIB_PROGRESS_DONE     = 2;

        // 0: 配置    1: 工厂
        public static byte authDistID;

        //已扫描离线设备数
        public static int deviceNum = 0;

        /// <summary>
        /// Six flags, each starting false.
        /// </summary>
        public static class DebugEn
        {
            public static bool bLicense = false;
            public static bool bAmmeter = false;
            public static bool bCtrlBoard = false;
            public static bool bOwi = false;
            public static bool bPresGen = false;
            public static bool bTempBox = false;
        }
        /// <summary>
        /// Most switches here start false, but bStartTempbox, bStopTempbox and bCpcVent start true.
        /// </summary>
        public static class Option
        {
            //写入Device参数
            public static bool wrParams = false;

            //校准电流
            public static bool calibCurrent = false;

            //校准压力
            public static bool calibPres = false;

            //测试电流
            public static bool testCurrent = false;

            //测试压力
            public static bool testPres = false;

            public static bool bCheckPress = false;//检测压力稳定性

            public static bool bStartTempbox = true;//启动温箱
            public static bool bStopTempbox = true;//停止温箱
            public static bool bCpcVent = true;//结束后打开cpc vent阀
            public static bool bBackToRoom = false;//温度设定为25
        }

        //标定/检测通用参数
        public static class Check
        {
            //温箱每升高5度的延时时间:30s,120s
            public static int tempBoxDelayDef = 30;

            //温箱每升高5度的延时时间:120s
            public static int tempBoxDelay = tempBoxDelayDef;

            //温度检测总时长 300s
            public static int tempBoxCheckNum = 300 / 5;//每个温度读温箱温度次数

            //温箱检测间隔时间 5s
            public static int tempBoxInterval = 5;

            //温箱检测偏差:节点与目标值偏差 0.075
            public static float tempBoxDeviation = 0.075f;

            //压力表检测参数:2s
            public static int presCheckNum = 3;
            //压力检测间隔时间:3s
            public static int presInterval = 3;

            //气压偏差限制值 压力检测偏差:节点与目标值偏差 0.002
            public static float pressDeviation = 0.002f;

            public static string cpcAccuracy = "F3";


            //工厂标定检测参数
            //电流检测延时时间:10s
            public static int currentDelay = 6;
            //电流检测总时长:6s
            public static int currentCheckNum = 3;
            //电流检测间隔时间:3s
            public static int currentInterval = 3;

            //ADC检测延时时间:2s
            public static int presAdcCollectDelay = 6;
            //ADC总时长 6s
            public static int presAdcCollectNum = 3;
            //ADC间隔时间 3s
            public static int presAdcCollectInterval = 3;

            // 温箱测试， 未知原因device中的温度偏高约1度
            // 校准时可能滞后， 采集次数增加到60次

            public static int senTempDelay = 90; // seconds
            public static int senPressDelay = 10; // seconds
        }

        // 操作参数选择
        public static class Param
        {
            /// <summary>
            /// faultLvl feeds CalcA1RegisterValue, where 1 or 2 set extra bits and any other value
            /// sets none. iexc1 feeds CalcA3RegisterValue, and gainP and odrP feed
            /// CalcA4RegisterValue, where odrP must stay within 0 to 10 or indexing throws.
            /// </summary>
            public static int faultLvl;
            public static int iexc1;
            public static int gainP;
            public static int odrP;

            /// <summary>
            /// One upper and one lower range value per pressure configuration, 5 entries each.
            /// </summary>
            public static float[] pressURV = new float[PRESS_CFG_NUM];
            public static float[] pressLRV = new float[PRESS_CFG_NUM];
        }

        /// <summary>
        /// Fixed-size calibration storage: 3 temperatures, 3 currents and a 5 by 4 pressure grid
        /// whose first index is the pressure configuration.
        /// </summary>
        public static class Calib
        {
            public static int tempNum;
            public static int completeTempNum;//已经完成校准的温度
            public static float[] temp = new float[CALIB_TEMP_NUM];
            public static int currentNum;
            public static float[] current = new float[CALIB_CURRENT_NUM];
            /// <summary>
            /// presNum, presUpper and presLower hold one entry per pressure configuration, matching
            /// the first dimension of pressure.
            /// </summary>
            public static int[] presNum = new int[PRESS_CFG_NUM];

            public static float[] presUpper = new float[PRESS_CFG_NUM];
            public static float[] presLower = new float[PRESS_CFG_NUM];
            public static float[,] pressure = new float[PRESS_CFG_NUM, CALIB_PRES_NUM];
        }

        /// <summary>
        /// Same layout as Calib, but with 5 temperatures, 5 currents and a 5 by 5 pressure grid,
        /// plus a single upper and lower limit for temperature and for current.
        /// </summary>
        public static class Test
        {
            public static int tempNum;
            public static float tempUpper;
            public static float tempLower;
            public static int completeTempNum; //已经完成校准的温度
            public static float[] temp = new float[TEST_TEMP_NUM];
            public static int currentNum;
            public static float currentUpper;
            public static float currentLower;
            public static float[] current = new float[TEST_CURRENT_NUM];
            public static int[] presNum = new int[PRESS_CFG_NUM];

            public static float[] presUpper = new float[PRESS_CFG_NUM];
            public static float[] presLower = new float[PRESS_CFG_NUM];
            public static float[,] pressure = new float[PRESS_CFG_NUM, TEST_PRES_NUM];
        }

        //标定/检测进度状态
        public static class CalibProgress
        {
            /// <summary>
            /// Each step keeps a status byte with a start and an end value. Pressure calibration
            /// keeps one such set per calibration temperature (3 entries); test current and test
            /// pressure keep one per test temperature (5 entries).
            /// </summary>
            public static byte writeParam;
            public static uint writeParamStart;
            public static uint writeParamEnd;

            public static byte calibCurrent;
            public static uint calibCurrentStart;
            public static uint calibCurrentEnd;
            public static byte calibTempIdx;
            public static byte[] calibPress = new byte[CALIB_TEMP_NUM];
            public static uint[] calibPressStart = new uint[CALIB_TEMP_NUM];
            public static uint[] calibPressEnd = new uint[CALIB_TEMP_NUM];

            public static byte writeCalib;
            public static uint writeCalibStart;
            public static uint writeCalibEnd;

            public static byte testTempIdx;
            public static byte[] testCurrent = new byte[TEST_TEMP_NUM];
            public static uint[] testCurrentStart = new uint[TEST_TEMP_NUM];
            public static uint[] testCurrentEnd = new uint[TEST_TEMP_NUM];
            public static byte[] testPress = new byte[TEST_TEMP_NUM];
            public static uint[] testPressStart = new uint[TEST_TEMP_NUM];
            public static uint[] testPressEnd = new uint[TEST_TEMP_NUM];
        }

        public static class FactoryParam
        {
            //量程含负量程的URV与LRV(典型值， 仅执行参考)
            //用户可以根据现场选择URV与LRV大于该值调整
            //低屏计算
            //readPressure = (point - targetURV) / (LRV - URV) * (userLRV - userURV) + userURV
            public static float newURV;
            public static float newLRV;
            public static bool reRange;
            public static bool pvZero;
            public static bool pressTest;
            public static float requiredAccuracy;
            /// <summary>
            /// testPoint and current are parallel arrays of FACTORY_TEST_POINT_NUM entries each.
            /// </summary>
            public static float[] testPoint = new float[FACTORY_TEST_POINT_NUM];
            public static float[] current = new float[FACTORY_TEST_POINT_NUM];

            public static string templatePath;
        }

        /// <summary>
        /// Per-device tables, each indexed by device slot 0 to 239 and created once with
        /// DEVICE_MAX_NUM entries.
        /// </summary>
        public static class DeviceData
        {
            public static double T0;
            public static double P0;

            /// <summary>
            /// Until filled, select and online are false for every slot, the numeric tables are 0
            /// and deviceNo holds null strings.
            /// </summary>
            public static byte[] pressCfgID = new byte[DEVICE_MAX_NUM];
            public static bool[] select = new bool[DEVICE_MAX_NUM];
            public static bool[] online = new bool[DEVICE_MAX_NUM];
            public static byte[] distID = new byte[DEVICE_MAX_NUM];//用于配置色标
            public static float[] LRV = new float[DEVICE_MAX_NUM];
            public static float[] URV = new float[DEVICE_MAX_NUM];
            public static string[] deviceNo = new string[DEVICE_MAX_NUM];
            public static int[] faultLvl = new int[DEVICE_MAX_NUM];
            public static int[] iexc1 = new int[DEVICE_MAX_NUM];
            public static int[] gainP = new int[DEVICE_MAX_NUM];
            public static int[] odrP = new int[DEVICE_MAX_NUM];
            public static int[] gainT = new int[DEVICE_MAX_NUM];
            public static double[] Offset0 = new double[DEVICE_MAX_NUM];
            public static double[] Ctc1 = new double[DEVICE_MAX_NUM];
            public static double[] Ctc2 = new double[DEVICE_MAX_NUM];
            public static double[] S0 = new double[DEVICE_MAX_NUM];
            public static double[] Stc1 = new double[DEVICE_MAX_NUM];
            public static double[] Stc2 = new double[DEVICE_MAX_NUM];
            public static double[] Ks = new double[DEVICE_MAX_NUM];
            public static double[] Kss = new double[DEVICE_MAX_NUM];
            public static double[] Scale_Off = new double[DEVICE_MAX_NUM];
            public static double[] Scale_S = new double[DEVICE_MAX_NUM];
            public static double[] Kts = new double[DEVICE_MAX_NUM];
            public static double[] MTO = new double[DEVICE_MAX_NUM];
            public static double[] KT = new double[DEVICE_MAX_NUM];
            public static double[] DAC_Off = new double[DEVICE_MAX_NUM];
            public static double[] DAC_Gain = new double[DEVICE_MAX_NUM];
            public static double[] PADC_OFF = new double[DEVICE_MAX_NUM];
            public static double[] PADC_GAIN = new double[DEVICE_MAX_NUM];
            public static byte[] DIG_GAIN = new byte[DEVICE_MAX_NUM];
        }

        /// <summary>
        /// Instance container with no constructor or initializers, so every array field starts null
        /// and must be created with suitable dimensions before it is indexed.
        /// </summary>
        public class CalibReportData
        {
            public int mDeviceNum;     // 校准文件的序列号
            public bool bPressCalib;
            public bool bCurrentCalib;
            public bool bPressTest;
            public bool bCurrentTest;
            public bool[] bChSelect;
            public int[] mConfigId;

            public int mCalibTempNum;
            public float[] mCalibTemps;

            public int[] mCalibPressNum;
            public float[,] mCalibPress;

            public int[,,] mCalibPAD;
            public int mTestTempNum;
            public float[] mTestTemps;

            public int[] mTestPressNum;
            public float[,] mTestPress;
            public float[,,] mDeviation;
            public float[,] mReadPress;

            public float[,,] mPressDeviation;

            public int mTestCurrentNum;
            public float[] mTestCurrent;
            public float[,,] mCurrentDeviation;



        }

        /// <summary>
        /// The constructor sizes each array from the calibration counts: calibCurrent gets 3
        /// entries and both ADC grids are 3 by 4, with the temperature index first and the pressure
        /// point second.
        /// </summary>
        public class CalibData
        {
            //校准前一次读取的输出电流
            public float[] calibCurrent;

            //壳体温度传感器的AD值
            public int[,] calibSenTempAdc;
            public int[,] calibPresAdc;

            /// <summary>
            /// Both start at 0 until assigned.
            /// </summary>
            public double LRVCurrent;
            public double URVCurrent;

            public CalibData()
            {
                calibCurrent = new float[CALIB_CURRENT_NUM];
                calibSenTempAdc = new int[CALIB_TEMP_NUM, CALIB_PRES_NUM];
                calibPresAdc = new int[CALIB_TEMP_NUM, CALIB_PRES_NUM];
            }
        }


        /// <summary>
        /// Per-run working state with no constructor: numbers start at 0, flags start false, and
        /// rawPDATA, rawTDATA, the path strings and the path arrays start null.
        /// </summary>
        public class RunningData
        {
            public int curState;
            public int curTask;
            public int curStep;
            public bool bSwNextChannel;
            public bool bSkipWait;

            public bool bScanned;
            public bool bLoadFromFile;

            public int errCount;

            //分组校准索引序号
            public byte devIdx;

            //config PRESS_CFG_NUM
            public byte pressCfgIdx;

            //CALIB_TEMP_NUM
            public int tempIdx;
            public int currentIdx;
            public int presIdx;

            public int steadyCnt;

            //1s log
            public uint lastLogTimestamp;

            public uint lastTimestamp;
            public float lastValue;

            //暂停生产的开始时间
            public uint pauseTimestamp;

            //完成一个压力点需要在线的最大时间
            public uint tempSetTimestamp;

            //完成一个压力点需要在线的最大时间
            public uint currentSetTimestamp;

            #region steady
            public bool tempBoxSteady;
            public bool senTempSteady;

            public bool presSteady;
            public bool senPressSteady;
            #endregion

            #region manual control mode
            public bool bPresManualCtrl;
            public bool bTempManualCtrl;
            public bool bAmmeterManualCtrl;

            public bool bWaitUserConfirm;
            public bool bUserConfirmed;

            public float cpcPres;
            public float tempBoxTemp;
            public float ammeterAo;
            #endregion

            #region live data

            //TPADC_MSG_t
            public int[] rawPDATA;
            public int[] rawTDATA;

            public ushort currentDac;

            public float meterPres;
            public float meterAo;

            public float sensorTemp;

            public int direction;
            public bool currentSteady;
            //为了找出差异值最小的电流值，依次扫描的次数
            public int totalCnt;
            public float currentAvg;
            public float precisionAvg;
            #endregion

            public string fileDir;
            public string databasePath;
            public string[] reportPath;
            public string[] testReportPath;

            public int retryNum;
            public uint lastErrorTime;
        }

        /// <summary>
        /// Type selections stored as ints, each starting at 0; for tempBox, 0 is the same value as
        /// TempBoxType.NONE.
        /// </summary>
        public static class DevType
        {
            public static int presGen;
            public static int tempBox;
            public static int ammeter;
            public static int ctrlBoard;
            public static int cpc6050ch;

        }

        //温箱类型
        public static class TempBoxType
        {
            public const int NONE = 0;      //无温箱, 手动
            public const int DENKI = 1;
        }

        //器件寄存器地址
        public static class DevRegAddr
        {
            public const byte RegA5 = 0xA5;
            public const byte RegA9 = 0xA9;
            public const byte RegB1 = 0xB1;
            public const byte RegB9 = 0xB9;
            public const byte RegC0 = 0xC0;
            public const byte RegC9 = 0xC9;
        }

        /// <summary>
        /// One Uart reference per named instrument plus one named device, each null until assigned.
        /// </summary>
        public static class DevUart
        {
            public static Uart presGen;
            public static Uart tempBox;
            public static Uart ammeter;
            public static Uart ctrlBoard;

            public static Uart device;
        }
        /// <summary>
        /// One byte per register name from A7 through CE, 40 fields in all, each starting at 0.
        /// </summary>
        public static class DeviceRegister
        {
            public static byte regA7;
            public static byte regA8;
            public static byte regA9;
            public static byte regAA;
            public static byte regAB;
            public static byte regAC;
            public static byte regAD;
            public static byte regAE;
            public static byte regAF;
            public static byte regB0;
            public static byte regB1;
            public static byte regB2;
            public static byte regB3;
            public static byte regB4;
            public static byte regB5;
            public static byte regB6;
            public static byte regB7;
            public static byte regB8;
            public static byte regB9;
            public static byte regBA;
            public static byte regBB;
            public static byte regBC;
            public static byte regBD;
            public static byte regBE;
            public static byte regBF;
            public static byte regC0;
            public static byte regC1;
            public static byte regC2;
            public static byte regC3;
            public static byte regC4;
            public static byte regC5;
            public static byte regC6;
            public static byte regC7;
            public static byte regC8;
            public static byte regC9;
            public static byte regCA;
            public static byte regCB;
            public static byte regCC;
            public static byte regCD;
            public static byte regCE;
        }

        //各种值偏差容许值
        public static float GetDeviationValue(int selectIdx)
        {
            // An index from 0 to 4 picks a tolerance from this table, so 2 gives 0.004; a negative
            // index or one of 5 or more falls through to 0.00075.
            float[] pressVals = { 
                0.001f, 
                0.002f, 
                0.004f, 
                0.005f, 
                0.010f, 
            };

            if ((selectIdx >= 0) && (selectIdx < pressVals.Length))
            {
                return pressVals[selectIdx];
            }

            //0.075
            return 0.00075f;
        }

        //A1寄存器位
        public static string GetAlarmCurrentStr(int val)
        {
            string strRet = "关闭";

            // Only bits 4 and 5 matter. Masked with 0x30, a value of 0x20 gives "3.375mA", 0x30
            // gives "21.75mA", and 0x00 or 0x10 keep the default label. For example, 0x68 masks to
            // 0x20.
            if ((val & 0x30) == 0x20)
            {
                strRet = "3.375mA";
            }
            else if ((val & 0x30) == 0x30)
            {
                //x X X 1 x X X X
                strRet = "21.75mA";
            }

            return strRet;
        }

        /// <summary>
        /// Table lookup in which entry 0 is a text label and entry n is n times 50uA, so 4 gives
        /// "200uA"; any value of 16 or more falls back to entry 0.
        /// </summary>
        public static string GetIEXC1Str(int val)
        {
            string[] ieStrings = { 
                "开路", 
                "50uA",
                "100uA",
                "150uA",
                "200uA",
                "250uA",
                "300uA",
                "350uA",
                "400uA",
                "450uA",
                "500uA",
                "550uA",
                "600uA",
                "650uA",
                "700uA",
                "750uA",
            };

            if (val < ieStrings.Length)
            {
                return ieStrings[val];
            }

            return ieStrings[0];
        }
        /// <summary>
        /// Maps a 4-bit gain code to its multiplier, so 3 gives 6 and 12 gives 128; code 15 and any
        /// value of 16 or more give 1.
        /// </summary>
        public static int GetGainVal(int val)
        {
            int[] gainVals =
            {
                1,
                2,
                4,
                6,
                8,
                12,
                16,
                24,
                32,
                48,
                64,
                96,
                128,
                192,
                256,
                1,
            };
            if (val < gainVals.Length)
            {
                return gainVals[val];
            }

            return gainVals[0];

        }
        /// <summary>
        /// Same table as GetGainVal in text form, so both must be edited together to stay in step.
        /// </summary>
        public static string GetGainStr(int val)
        {
            string[] gainStrings = 
            { 
                "1X",
                "2X",
                "4X",
                "6X",
                "8X", 
                "12X",
                "16X",
                "24X",
                "32X",
                "48X", 
                "64X",
                "96X",
                "128X", 
                "192X",
                "256X", 
                "1X",
            };

            if (val < gainStrings.Length)
            {
                return gainStrings[val];
            }

            return gainStrings[0];
        }

        /// <summary>
        /// Codes 8 and 9, 10 and 11, and 12 and 13 share a rate label, while 14 and 15 give the
        /// disabled label. Any value of 16 or more falls back to "2.4KHz".
        /// </summary>
        public static string GetOdrStr(int val)
        {
            string[] odrStrings = { 
                "2.4KHz",
                "1.2KHz",
                "600Hz",
                "300Hz",
                "150Hz",
                "75Hz",
                "37.5Hz",
                "18.75Hz",
                "10Hz",
                "10Hz",
                "5Hz",				
                "5Hz",
                "2.5Hz",
                "2.5Hz",
                "禁用",
                "禁用",				
            };

            if (val < odrStrings.Length)
            {
                return odrStrings[val];
            }

            return odrStrings[0];
        }
       
        //故障电流配置时使能
        public static byte CalcA1RegisterValue()
        {
            // Starts from 0x08. faultLvl 1 adds 0x60 to make 0x68, and faultLvl 2 adds 0x70 to
            // make 0x78; any other level returns 0x08. GetAlarmCurrentStr turns these into
            // 3.375mA, 21.75mA and the default label.
            byte val = 0x08;

            if (PubData.Param.faultLvl == 1)
            {
                // x X 1 1 x X X X
                val |= 0x60;
            }
            else if (PubData.Param.faultLvl == 2)
            {
                // x 1 1 1 x X X X
                val |= 0x70;
            }

            return val;
        }

        /// <summary>
        /// Ignores every Param field and always returns 0x02.
        /// </summary>
        public static byte CalcA2RegisterValue()
        {
            //仅需电流 X X✱  X  X  X  C C C
            //[7..6] = XX
            //[5] = CM - 通路模式。0 = 电流； 1 = 功率。
            //[4] = SF - 安全模式。0 = 正常； 1 = 安全。
            //[3] = SM - 传感器限位模式。0 = 电压保护； 1 = 钳位。
            //[2..0] = ccc
            //     000 = 48.75mA， 最小电流下降到 3.375mA。
            //     001 = 21.75mA， 最小电流下降到 3.375mA。
            //     010 = 21.00mA， 最小电流下降到 4.0mA。
            //     011 = 21.00mA， 最小电流下降到 3.8mA。
            //     100 = 21.75mA， 最小电流下降到 4.0mA。
            //     101 = 21.75mA， 最小电流下降到 3.8mA。
            //     110 = 48.75mA， 最小电流下降到 4.0mA。
            //     111 = 48.75mA， 最小电流下降到 3.8mA。
            //29	0xA8	16	8	XX       0	SM
            //A9-31 = 48.75mA，3.375mA
            //2 = 21 mA，4mA
            //6 = 48.75mA，4mA
            //4 = 21.75   4mA



            // 选择stayclamped和21.75的设置
            byte val = 0x02;

            return val;
        }

        //量程为20mA
        public static byte CalcA3RegisterValue()
        {
            //X X IEXC1[6:1]
            // 001010 200uA
            byte val = 0x0f;

            // iexc1 fills the bits above the fixed low 0x0f, so 2 gives 0x2f and 10 gives 0xaf.
            // Bits shifted past bit 7 are dropped by the byte cast, so 16 gives 0x0f.
            val |= (byte)(PubData.Param.iexc1 << 4);

            return val;
        }

        public static byte CalcA4RegisterValue()
        {
            /*   0  2.4kHz
                 1  1.2kHz
                 2  600Hz
                 3  300Hz
                 4  150 Hz
                 5  75 Hz
                 6  37.25 Hz
                 7  18.75 Hz
                 8  10Hz
                 9  10Hz
                 10 5Hz
                 11 5Hz
                 12 2.5Hz
                 13 2.5Hz*/
            byte[] odrVals = { 0, 1, 2, 3, 4, 5, 6, 7, 9, 11, 13 };

            // The result is ((gainP + 5) << 4) | odrVals[odrP]. gainP 0 with odrP 8 gives 0x50 | 9
            // = 0x59, and gainP 3 with odrP 10 gives 0x80 | 13 = 0x8D. odrVals has 11 entries and
            // indices 8 to 10 pick codes 9, 11 and 13, so codes 8, 10 and 12 are never produced.
            byte val = 0x00;

            //([7..5] = GAINP) 压力增益倍数	[100] 8x
            //[4..0] = ODRP: 压力 ODR.
            //     00000 = 2.4 kHz
            //     00001 = 1.2 kHz
            //     00010 = 600 Hz
            //     00011 = 300 Hz
            //     00100 = 150 Hz
            //     00101 = 75 Hz
            //     00110 = 37.5 Hz
            //     00111 = 18.75 Hz
            //     01000 = 10 Hz
            //     01001 = 10 Hz  sinc5 + sinc1
            //     01010 = 5 Hz
            //     01011 = 5 Hz  sinc5 + sinc1
            //     01100 = 2.5 Hz
            //     01101 = 2.5 Hz  sinc5 + sinc1
            //     01110 = 禁用
            //     01111 = 禁用
            //     10000 = 2.4 kHz
            //     10001 = 1.2 kHz
            //     10010 = 600 Hz
            //     10011 = 300 Hz
            //     10100 = 150 Hz
            //     10101 = 75 Hz
            //     10110 = 37.5 Hz
            //     10111 = 18.75 Hz
            //     11000 = 10 Hz
            //     11001 = 10 Hz  sinc5 + sinc1
            //     11010 = 5 Hz
            //     11011 = 5 Hz  sinc5 + sinc1
            //     11100 = 2.5 Hz
            //     11101 = 2.5 Hz  sinc5 + sinc1
            //     11110 = 禁用
            //     11111 = 禁用
            //(unsips5compare) 0xa9
            //[7..5] = GAINP
            //    000 1x default
            //    001 2x
            //    010 4x
            //    011 6x
            //    100 8x
            //    101 12碞
            //    110 16x
            //    111 24x 
            //[4..0] = ODRP
            //00000 2400
            //00001 1200
            //00010 600
            //00011 300
            //00100 150
            //00101 75
            //00110 37.5
            //00111 18.75
            //01000 10
            //01001 10 sinc5_sinc1
            //01010 5
            //01011 5
            //01100 2.5
            //01101 2.5


            val = (byte)(((PubData.Param.gainP + 5) << 4) | odrVals[PubData.Param.odrP]);

            return val;
        }

        /// <summary>
        /// ORs rawP into a fixed 0x02, so bit 1 is always set whatever rawP holds; rawP 0x10 gives
        /// 0x12.
        /// </summary>
        public static byte CalcA5RegisterValue(byte rawP)
        {
            byte val = 0x02;

            //(suclpmode) 0xAB  0000   0XXXXX
            //[4] = LPMODE（低功率）
            //     0 = 高分辨率模式
            //     1 = 低功率模式（仅在内部参考模式下有效）
            val |= rawP;

            return val;
        }
        public static byte CalcA6RegisterValue(byte rawT)
        {
            //Ac
            // 1 O | O O 0 O | O O
            //[1..0] = REFSELT. 传感器电压参考选择
            //     00 = REF1.25
            //     01 = REF1.25共享
            //     10 = AVDD共享
            //     11 = AVDD
            //[4..3] = GAINT: 温度增益倍数
            //     00 = 1x
            //     01 = 2x
            //     10 = 4x
            //     11 = 6x
            //[6] = ODRT: 温度 ODR.
            //     0 = 40 Hz
            //     1 = 禁用
            //[7] = Must be 1.
            //xx入以下处理
            //(sigagcparambits) 0XXX 
            //[7] 必需是 1
            //[6] ODRT：温度 ODR
            //    1：40Hz
            //    0：禁用
            //[5:3]  sigagcparambits默认是000
            //   温度增益倍数:
            //    000 1X
            //    001 2X
            //    010 4X
            //    011 6X
            //    100 1X(和 000 相同)
            //[2]	必须是  1
            //[1:0] REFSELT：传感器电压参考选择
            //     00 = REF1.25
            //     01 = REF1.25 共享
            //     10 = AVDD 共享
            //     11 = AVDD

            //(sigagcsenscbits)  10111010  0xBA


            byte val = 0xb2;

            // OR can only add bits to the base 0xb2, never clear them; rawT 0x08 gives 0xba.
            val |= rawT;

            return val;
        }
    }
}
