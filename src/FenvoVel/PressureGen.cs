/*
 * Routes each pressure-controller operation to the driver class chosen by the type code, and runs
 * all hardware calls one at a time through one semaphore. Each method first checks the debug flag
 * or the manual type and, if either applies, simulates the call. In simulation, SetPressure
 * remembers the setpoint in mSetPressure, GetPressure reads it back, venting resets it to zero,
 * and the leak test reports a pass. Otherwise the method waits up to one second for the semaphore,
 * returns false if it cannot get it, calls the driver and releases the semaphore. A type code that
 * a method's switch does nothing for leaves the result false.
 */
namespace FenvoVel
{
    public class PressureGen
    {
        /// <summary>
        /// Values for the type argument. Values outside 0 to 7 take and release the semaphore and
        /// return false.
        /// </summary>
        public const int PRE_GEN_MANUAL = 0;
        public const int PRE_GEN_CPC4000 = 1;
        public const int PRE_GEN_CPC6000 = 2;
        public const int PRE_GEN_CPC6050 = 3;
        public const int PRE_GEN_BEAMEX_POC8 = 4;
        public const int PRE_GEN_CONST82X = 5;
        public const int PRE_GEN_PACE5000 = 6;
        public const int PRE_GEN_CONST860 = 7;

        /// <summary>
        /// Count 1, so only one driver call runs at a time across all methods and threads. A
        /// Semaphore is not reentrant, so code holding it must not call another public method here,
        /// or that call waits the full second and fails.
        /// </summary>
        static private System.Threading.Semaphore mSem = new System.Threading.Semaphore(1, 1);
        /// <summary>
        /// Simulated setpoint, used only on the debug/manual path. SetPressure and SetVentMode
        /// write it; GetPressure reads it.
        /// </summary>
        private static float mSetPressure;

        public static bool InitConfig(Uart uart, int type)
        {
            bool ret = false;

            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
                return true;

            // If the semaphore stays busy for the whole second, the call returns false without
            // touching the device.
            if (!mSem.WaitOne(1000))
                return ret;

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.Init(uart);
                    break;
                // CPC4000 and CPC6000 share the PresGen_CPC driver. CPC6050 has its own Init,
                // SetVentMode and SetChannel, but every other method here sends it to PresGen_CPC.
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.Init(uart);
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC6050.Init(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    ret = PresGen_BeamexPOC8.Init(uart);
                    break;
                case PRE_GEN_CONST82X:
                    ret = PresGen_ConST82X.Init(uart);
                    break;
                case PRE_GEN_PACE5000:
                    ret = PresGen_PACE5000.Init(uart);
                    break;
                case PRE_GEN_CONST860:
                     ret = PresGen_ConST860.Init(uart);
                    break;
                default:
                    break;
            }

            // Released on every path through the switch, unknown types included, so each
            // successful WaitOne is matched by exactly one Release.
            mSem.Release();

            return ret;
        }

        public static bool StartZero(Uart uart, int type)
        {
            bool ret = false;
            
            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
                return true;

            if (!mSem.WaitOne(1000))
                return ret;

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.StartZero(uart);
                    break;
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.StartZero(uart);
                    break;
                // CPC6050 zeroes through PresGen_CPC, not PresGen_CPC6050.
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC.StartZero(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    ret = PresGen_BeamexPOC8.StartZero(uart);
                    break;
                case PRE_GEN_CONST82X:
                    ret = PresGen_ConST82X.StartZero(uart);
                    break;
                case PRE_GEN_PACE5000:
                    ret = PresGen_PACE5000.StartZero(uart);
                    break;
                case PRE_GEN_CONST860:
                     ret = PresGen_ConST860.StartZero(uart);
                    break;
                default:
                    break;
            }

            mSem.Release();

            return ret;
        }

        /// <summary>
        /// Leak testing reaches a driver only for the three CPC types; the others return false. The
        /// four float arguments go to the driver unchanged.
        /// </summary>
        public static bool StartLeakTest(Uart uart, int type, float fLeakVal, float fLeakDiff, float fLeakDelay, float fLeakTime)
        {
            bool ret = false;
            
            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
                return true;

            if (!mSem.WaitOne(1000))
                return ret;

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.StartLeakTest(uart, fLeakVal, fLeakDiff, fLeakDelay, fLeakTime);
                    break;
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.StartLeakTest(uart, fLeakVal, fLeakDiff, fLeakDelay, fLeakTime);
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC.StartLeakTest(uart, fLeakVal, fLeakDiff, fLeakDelay, fLeakTime);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    break;
                case PRE_GEN_CONST82X:
                    break;
                case PRE_GEN_PACE5000:
                    break;
                case PRE_GEN_CONST860:
                     break;
                default:
                    break;
            }

            mSem.Release();

            return ret;
        }

        public static bool GetLeakTestResult(Uart uart, int type, out bool result)
        {
            bool ret = false;
            // result starts false so it is set on every path, including a failed wait and the
            // types with no leak test. The simulated path reports both success and a pass.
            result = false;
            
            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
            {
                result = true;
                return true;
            }

            if (!mSem.WaitOne(1000))
                return ret;
            
            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.GetLeakTestResult(uart, out result);
                    break;
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.GetLeakTestResult(uart, out result);
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC.GetLeakTestResult(uart, out result);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    break;
                case PRE_GEN_CONST82X:
                    break;
                case PRE_GEN_PACE5000:
                    break;
                case PRE_GEN_CONST860:
                     break;
                default:
                    break;
            }

            mSem.Release();

            return ret;
        }

        /// <summary>
        /// Only CPC6050 supports channel selection; every other real type returns false.
        /// </summary>
        public static bool SetChannel(Uart uart, int type, string chName)
        {
            bool ret = false;
            
            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
                return true;

            if (!mSem.WaitOne(1000))
                return ret;

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    break;
                case PRE_GEN_CPC6000:
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC6050.SetChannel(uart, chName);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    break;
                case PRE_GEN_CONST82X:
                    break;
                case PRE_GEN_PACE5000:
                    break;
                case PRE_GEN_CONST860:
                     break;
                default:
                    break;
            }

            mSem.Release();

            return ret;
        }

        public static bool SetVentMode(Uart uart, int type)
        {
            bool ret = false;

            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
            {
                // Venting in simulation clears the remembered setpoint, so a later GetPressure
                // reads 0.
                mSetPressure = 0;
                Common.COM_Sleep(100);
                return true;
            }

            if (!mSem.WaitOne(1000))
                return ret;

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.SetVentMode(uart);
                    break;
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.SetVentMode(uart);
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC6050.SetVentMode(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    ret = PresGen_BeamexPOC8.SetVentMode(uart);
                    break;
                case PRE_GEN_CONST82X:
                    ret = PresGen_ConST82X.SetVentMode(uart);
                    break;
                case PRE_GEN_PACE5000:
                    ret = PresGen_PACE5000.SetVentMode(uart);
                    break;
                case PRE_GEN_CONST860:
                     ret = PresGen_ConST860.SetVentMode(uart);
                    break;
                default:
                    break;
            }

            mSem.Release();

            return ret;
        }

        /// <summary>
        /// Dispatches like SetVentMode, except that CPC6050 goes to PresGen_CPC here.
        /// </summary>
        public static bool SetControlMode(Uart uart, int type)
        {
            bool ret = false;

            // A simulated mode change only waits 100 ms.
            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
            {
                Common.COM_Sleep(100);
                return true;
            }

            if (!mSem.WaitOne(1000))
                return ret;

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.SetControlMode(uart);
                    break;
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.SetControlMode(uart);
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC.SetControlMode(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    ret = PresGen_BeamexPOC8.SetControlMode(uart);
                    break;
                case PRE_GEN_CONST82X:
                    ret = PresGen_ConST82X.SetControlMode(uart);
                    break;
                case PRE_GEN_PACE5000:
                    ret = PresGen_PACE5000.SetControlMode(uart);
                    break;
                case PRE_GEN_CONST860:
                     ret = PresGen_ConST860.SetControlMode(uart);
                    break;
                default:
                    break;
            }

            mSem.Release();

            return ret;
        }

        public static bool SetMeasureMode(Uart uart, int type)
        {
            bool ret = false;

            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
                return true;

            if (!mSem.WaitOne(1000))
                return ret;

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.SetMeasureMode(uart);
                    break;
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.SetMeasureMode(uart);
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC.SetMeasureMode(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    ret = PresGen_BeamexPOC8.SetMeasureMode(uart);
                    break;
                case PRE_GEN_CONST82X:
                    ret = PresGen_ConST82X.SetMeasureMode(uart);
                    break;
                case PRE_GEN_PACE5000:
                    ret = PresGen_PACE5000.SetMeasureMode(uart);
                    break;
                case PRE_GEN_CONST860:
                     ret = PresGen_ConST860.SetMeasureMode(uart);
                    break;
                default:
                    break;
            }

            mSem.Release();

            return ret;
        }

        public static bool SetPressure(Uart uart, int type, float pressure)
        {
            bool ret = false;

            // Simulation only stores the value. On real hardware, a zero setpoint becomes a vent
            // through SetVentMode for every type except 6 (PRE_GEN_PACE5000), which gets
            // SetPressure(0) instead. The redirect comes before WaitOne because SetVentMode takes
            // the semaphore itself.
            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
            {
                mSetPressure = pressure;
                return true;
            }
            else if ( (pressure == 0) && ( type != 6) )
                return SetVentMode(uart, type);

            if (!mSem.WaitOne(1000))
                return ret;
            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    ret = PresGen_BeamexPOC8.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_CONST82X:
                    ret = PresGen_ConST82X.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_PACE5000:
                    ret = PresGen_PACE5000.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_CONST860:
                     ret = PresGen_ConST860.SetPressure(uart, pressure);
                    break;
                default:
                    break;
            }
            mSem.Release();

            return ret;
        }

        public static bool GetPressure(Uart uart, int type, out float pressure)
        {
            bool ret = false;
            // pressure stays 0 unless the simulated value or a driver reading replaces it; a
            // failed wait returns false with 0.
            pressure = 0;
            
            if (PubData.DebugEn.bPresGen || (type == PRE_GEN_MANUAL))
            {
                Common.COM_Sleep(100);
                // Example: after SetPressure(uart, PRE_GEN_MANUAL, 2.5f) this returns 2.5, and
                // after a simulated SetVentMode it returns 0.
                pressure = mSetPressure;
                return true;
            }

            if (!mSem.WaitOne(1000))
                return ret;

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ret = PresGen_CPC.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_CPC6000:
                    ret = PresGen_CPC.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_CPC6050:
                    ret = PresGen_CPC.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    ret = PresGen_BeamexPOC8.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_CONST82X:
                    ret = PresGen_ConST82X.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_PACE5000:
                    ret = PresGen_PACE5000.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_CONST860:
                     ret = PresGen_ConST860.GetPressure(uart, out pressure);
                    break;
                default:
                    break;
            }

            mSem.Release();

            return ret;
        }
    }
}
