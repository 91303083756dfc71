using System.Globalization;

namespace FenvoVel
{
    /// <summary>
    /// Controllers driven by one command per call: identify, zero, vent, control, measure, set
    /// point ({0} is the pressure) and the reading query. Each model passes its own commands.
    /// </summary>
    public abstract class PresGen_Scpi<T> where T : PresGen_Scpi<T>, new()
    {
        static readonly T mModel = new T();

        readonly string mName;
        readonly string[] mCmds;

        protected PresGen_Scpi(string name, params string[] cmds)
        {
            mName = name;
            mCmds = cmds;
        }

        public static bool Init(Uart uart)
        {
            return InstrumentCmd.Query(uart, mModel.mName, mModel.mCmds[0], out _);
        }

        public static bool StartZero(Uart uart)
        {
            return InstrumentCmd.Send(uart, mModel.mName, mModel.mCmds[1]);
        }

        public static bool SetVentMode(Uart uart)
        {
            return InstrumentCmd.Send(uart, mModel.mName, mModel.mCmds[2]);
        }

        public static bool SetControlMode(Uart uart)
        {
            return InstrumentCmd.Send(uart, mModel.mName, mModel.mCmds[3]);
        }

        public static bool SetMeasureMode(Uart uart)
        {
            return InstrumentCmd.Send(uart, mModel.mName, mModel.mCmds[4]);
        }

        public static bool SetPressure(Uart uart, float pressure)
        {
            return InstrumentCmd.Send(uart, mModel.mName, string.Format(CultureInfo.InvariantCulture, mModel.mCmds[5], pressure));
        }

        public static bool GetPressure(Uart uart, out float pressure)
        {
            return InstrumentCmd.QueryFloat(uart, mModel.mName, mModel.mCmds[6], out pressure);
        }
    }

    /// <summary>
    /// Druck PACE5000, SCPI: the output state switches between control and measure.
    /// </summary>
    public class PresGen_PACE5000 : PresGen_Scpi<PresGen_PACE5000>
    {
        public PresGen_PACE5000() : base("PACE5000", "*IDN?", ":CAL:PRES:ZERO:AUTO", ":SOUR:PRES:LEV:IMM:AMPL:VENT 1",
            ":OUTP:STAT ON", ":OUTP:STAT OFF", ":SOUR:PRES {0}", ":SENS:PRES?") { }
    }

    /// <summary>
    /// Beamex POC8, SCPI. Its command set could not be looked up here: these are the fewest
    /// SCPI commands the seven calls need.
    /// </summary>
    public class PresGen_BeamexPOC8 : PresGen_Scpi<PresGen_BeamexPOC8>
    {
        public PresGen_BeamexPOC8() : base("POC8", "*IDN?", ":SENS:PRES:ZERO", ":OUTP:MODE VENT",
            ":OUTP:MODE CONT", ":OUTP:MODE MEAS", ":SOUR:PRES {0}", ":SENS:PRES?") { }
    }

    /// <summary>
    /// ConST 82x series. Its command set could not be looked up here: these are the fewest
    /// commands the seven calls need.
    /// </summary>
    public class PresGen_ConST82X : PresGen_Scpi<PresGen_ConST82X>
    {
        public PresGen_ConST82X() : base("ConST82X", "*IDN?", ":PRES:ZERO", ":MODE VENT",
            ":MODE CONTROL", ":MODE MEASURE", ":PRES:SET {0}", ":PRES?") { }
    }

    /// <summary>
    /// ConST 860. Its command set could not be looked up here: these are the fewest commands
    /// the seven calls need.
    /// </summary>
    public class PresGen_ConST860 : PresGen_Scpi<PresGen_ConST860>
    {
        public PresGen_ConST860() : base("ConST860", "*IDN?", ":PRES:ZERO", ":MODE VENT",
            ":MODE CONTROL", ":MODE MEASURE", ":PRES:SET {0}", ":PRES?") { }
    }
}
