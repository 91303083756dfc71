/*
 * Holds one timestamped message with its text and type. The two shorter constructors chain to the
 * full one and stamp the current time; with no arguments the text is empty and the type is
 * MsgType.Unknown.
 */
using System;


namespace FenvoVel
{
    /// <summary>
    /// 提示消息
    /// </summary>
    public class Msg
    {
        private System.DateTime datetime;
        private String text;
        private MsgType type;
        public Msg()
            : this("", MsgType.Unknown)
        {
        }
        public Msg(String t, MsgType p)
            : this(System.DateTime.Now, t, p)
        {
        }
        public Msg(System.DateTime dt, String t, MsgType p)
        {
            this.datetime = dt;
            this.type = p;
            this.text = t;
        }

        public System.DateTime Datetime
        {
            set { this.datetime = value; }
            get { return datetime; }
        }
        public String Text
        {
            set { this.text = value; }
            get { return text; }
        }
        public MsgType Type
        {
            set { this.type = value; }
            get { return type; }
        }
        /// <summary>
        /// Declared without override, so this format (time, tab, text, newline) is used only when
        /// called through a Msg-typed reference.
        /// </summary>
        public String ToString()
        {
            return datetime.ToString() + "\t" + text + "\n";
        }
    }

}
