/*
 * Sends framed requests to control boxes over a serial port and matches the replies.
 * OWI_BuildRequest writes address, length, command, payload and a CRC-8 into the static request
 * buffer. OWI_DoCommand then copies that request's address and command into mOwiFrame as match
 * keys, sends the frame, and polls until OWI_ParseFrame finds a CRC-valid reply; the reply's
 * result and data are left in mOwiFrame. Each CtrlBoard method picks a box address and command
 * number, builds its payload in mDataBuf and reads its outcome from mOwiFrame. All calls share
 * these static buffers, so each command must finish before the next request is built.
 */
using System;
using System.Linq;


namespace FenvoVel
{
    public class OWI
    {
        public static byte[] mRequestBuf = new byte[300];
        public static byte[] mRespBuf = new byte[300];
        /// <summary>
        /// Works as both input and output of parsing: boardAddr and commandNo are set before a read
        /// to choose which replies match, and byteCount, result and data hold the reply that was
        /// accepted.
        /// </summary>
        public static OWIRespFrame mOwiFrame = new OWIRespFrame();
 
        /// <summary>
        /// States of the reply parser, in the order the frame fields arrive; OWI_GET_DATA is
        /// skipped when the frame has no data.
        /// </summary>
        private const byte OWI_GET_BOARD_ADDR = 0;
        private const byte OWI_GET_LEN = 1;
        private const byte OWI_GET_CMD_NO = 2;
        private const byte OWI_GET_RESULT = 3;
        private const byte OWI_GET_DATA = 4;
        private const byte OWI_GET_CRC = 5;        

        public static int mRequestLen;
        public static int mRespLen;


        private static bool _owiRecvResp(Uart uart, int delayMS)
        {
            bool ok = false;
            // Number of read attempts. With the 50 ms ReadTimeout set by OWI_DoCommand, a 1000 ms
            // budget gives 20 attempts and a 500 ms budget gives 10.
            int cnt = delayMS / uart.mSerialPort.ReadTimeout;
            int readByteNum;
            int recvPos = 0;

            mRespLen = 0;
            while(cnt-- > 0)
            {
                // Bytes accumulate at recvPos, so a reply that arrives over several reads is
                // joined before it is parsed.
                readByteNum = uart.Receive(mRespBuf, recvPos, mRespBuf.Length);
                if (readByteNum > 0)
                {
                    recvPos += readByteNum;
                    mRespLen += readByteNum;

                    // The whole buffer so far is parsed again after each read. The loop stops on
                    // the first CRC-valid frame and only then logs the bytes; using up every
                    // attempt leaves ok false.
                    ok = OWI_ParseFrame(mOwiFrame, mRespBuf, mRespLen);
                    if (ok)
                    {
                        string readResp = Common.COM_Bytes2String(mRespBuf, mRespLen);
                        string respLog = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: OWI Rx:" + readResp + "\r\n";
                        Log.Write(respLog, MsgType.Information);
                        break;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// CRC-8, MSB first, polynomial 0x07, starting from 0 with no final XOR. Example: for the
        /// single byte 0x01, seven shifts give 0x80, and the eighth shift carries out the top bit,
        /// giving 0x07. With len 0 the result is 0.
        /// </summary>
        public static byte OWI_CalcCRC(byte[] data, int len)
        {
            byte incrc = 0;

            for (int i = 0; i < len; i++)
            {
                incrc ^= data[i];
                for (int j = 0; j < 8; j++)
                {
                    if ((incrc & 0x80) == 0x80) incrc = (byte)((incrc << 1) ^ 0x07);
                    else incrc <<= 1;
                }
            }
            return (incrc);
        }

        /// <summary>
        /// Searches data for a reply frame: addr, len, cmd, result, then len-5 data bytes, then the
        /// CRC. The length byte counts the whole frame, so a reply with no data has len 5. Returns
        /// true on the first frame whose CRC matches. The matching fields and data are written into
        /// frame along the way, even for a frame that later fails the CRC.
        /// </summary>
        public static bool OWI_ParseFrame(OWIRespFrame frame, byte[] data, int dataLen)
        {
            byte owi_frame_state = OWI_GET_BOARD_ADDR;
            bool ret = false;
            byte cur_byte = 0;
            byte crc;
            byte data_idx = 0;
            int i = 0;

            // Any byte that does not fit the expected field sends the parser back to looking for
            // the board address, so leading noise and replies for another address or command are
            // passed over.
            for (int j = 0; j < dataLen; j++)
            {
                cur_byte = data[j];

                switch (owi_frame_state)
                {
                    case OWI_GET_BOARD_ADDR:
                        if (cur_byte == frame.boardAddr)
                        {
                            owi_frame_state = OWI_GET_LEN;
                            // i records where the matched address byte sits, so the CRC can cover
                            // the frame from its address onward.
                            i = j;
                        }
                        break;
                    case OWI_GET_LEN:
                        // A length below 5 cannot hold address, length, command, result and CRC,
                        // so the parser treats it as a false start.
                        if (cur_byte >= 5)
                        {
                            frame.byteCount = cur_byte;
                            owi_frame_state = OWI_GET_CMD_NO;
                        }
                        else
                        {
                            owi_frame_state = OWI_GET_BOARD_ADDR;
                        }
                        break;
                    case OWI_GET_CMD_NO:
                        if (cur_byte == frame.commandNo)
                            owi_frame_state = OWI_GET_RESULT;
                        else
                            owi_frame_state = OWI_GET_BOARD_ADDR;
                        break;
                    case OWI_GET_RESULT:
                        frame.result = cur_byte;
                        // Example: byteCount 8 means three data bytes follow before the CRC.
                        if (frame.byteCount == 5)
                        {
                            owi_frame_state = OWI_GET_CRC;
                            data_idx = 0;
                        }
                        else
                        {
                            owi_frame_state = OWI_GET_DATA;
                            data_idx = 0;
                        }
                        break;
                    case OWI_GET_DATA:
                        // data_idx is reset to 0 when the result byte is read.
                        frame.data[data_idx++] = cur_byte;
                        if (data_idx >= frame.byteCount - 5)
                            owi_frame_state = OWI_GET_CRC;
                        break;
                    case OWI_GET_CRC:
                        owi_frame_state = OWI_GET_BOARD_ADDR;
                        // The CRC covers the frame from the address byte up to, but not including,
                        // the CRC byte. Example: for a reply with no data at offset 0, the CRC
                        // byte is at j=4, so bytes 0 to 3 are checked. On a mismatch, scanning
                        // continues with the next byte.
                        crc = OWI_CalcCRC(data.Skip(i).ToArray(), j - i);
                        if (crc == cur_byte)
                            return true;
                        break;
                    default:
                        owi_frame_state = OWI_GET_BOARD_ADDR;
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the frame length and also stores it in mRequestLen, where OWI_DoCommand reads
        /// it. Example: a one-byte payload gives a 5-byte frame whose length byte is 5.
        /// </summary>
        public static int OWI_BuildRequest(byte ctrlBoardAddr, byte cmdNo, byte[] data, byte dataLen)
        {            
            mRequestLen = 0;
            byte crc;

            mRequestBuf[mRequestLen++] = ctrlBoardAddr;
            // The length byte counts the whole request: three header bytes, the payload and the
            // CRC.
            mRequestBuf[mRequestLen++] = (byte)(dataLen + 4);
            mRequestBuf[mRequestLen++] = cmdNo;

            // The shown callers pass null only with dataLen 0, which gives a four-byte frame.
            for (byte i = 0; i < dataLen && ( data != null ) ; i++)
                mRequestBuf[mRequestLen++] = data[i];

            crc = OWI_CalcCRC(mRequestBuf, mRequestLen);
            mRequestBuf[mRequestLen++] = crc;

            return mRequestLen;
        }

        /// <summary>
        /// Sends the last request built by OWI_BuildRequest and waits up to delayMS for a matching
        /// reply. It returns false if the port does not open or no CRC-valid reply arrives. The
        /// port is opened and closed around each call.
        /// </summary>
        public static bool OWI_DoCommand(Uart uart, int delayMS = 1000)
        {
            bool ret = false;

            uart.mSerialPort.WriteTimeout = -1;
            uart.mSerialPort.ReadTimeout = 50;
            if (uart.Open())
            {
                string reqStr = Common.COM_Bytes2String(mRequestBuf, mRequestLen);
                string logStr = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: OWI Tx:" + reqStr + "\r\n";
                Log.Write(logStr, MsgType.Information);

                // The parser accepts only replies that carry the same board address and command
                // number as this request.
                mOwiFrame.boardAddr = OWI.mRequestBuf[0];
                mOwiFrame.commandNo = OWI.mRequestBuf[2];

                uart.Send(OWI.mRequestBuf, mRequestLen);
                // This 100 ms pause after sending comes on top of the delayMS polling window.
                Common.COM_Sleep(100);
                ret = _owiRecvResp(uart, delayMS);
                uart.Close();
            }
            else
            {
                string strErr = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: 控制器串口打开失败，请确认端口号正确且未被其他工具占用\r\n";
                Log.Write(strErr, MsgType.Information);
            }

            return ret;
        }
    }

    /// <summary>
    /// Parsed reply. Sequential layout with Pack = 1 and a fixed 256-byte array give it a packed
    /// layout when marshaled.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class OWIRespFrame
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public Byte boardAddr;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public Byte byteCount;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public Byte commandNo;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public Byte result;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] data;

        /// <summary>
        /// Allocated at full size so the parser can write up to byteCount - 5 bytes, at most 250.
        /// </summary>
        public OWIRespFrame(){
            data = new Byte[256];
        }
    }

    /// <summary>
    /// Each command method returns true at once when PubData.DebugEn.bCtrlBoard is set, without
    /// using the port. Box n is addressed as 0x80 + n * 16: box 0 is 0x80 and box 3 is 0xB0.
    /// </summary>
    public class CtrlBoard
    {
        public const int CTRL_BOX_CC01C = 0;

        /// <summary>
        /// A global channel number splits into box channelNo / 30 and local channel channelNo % 30.
        /// </summary>
        public const int CHANNEL_NUM = 30;

        public const byte START_ADDR = 0x80;
        public const byte CTRL_BOX_NUM = 8;

        /// <summary>
        /// Shared scratch buffer. Methods build request payloads in it, and ReadChannelRegs also
        /// collects read bytes here.
        /// </summary>
        public static byte[] mDataBuf = new byte[300];


// return bool , firmware version 
        public static bool ReadMcuSwVer(Uart uart, byte ctrlBoxNo)
        {
            // Command 0 with no payload. Any reply is left in OWI.mOwiFrame; its result byte is
            // not checked here.
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;
            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 0, null, 0);
            ret = OWI.OWI_DoCommand(uart, 1000);

            return ret;
        }

		// return bool , hardware version 
        public static bool ReadMcuHwVer(Uart uart, byte ctrlBoxNo)
        {
            // Command 18 with no payload; otherwise the same as ReadMcuSwVer.
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;
            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 18, null, 0);
            ret = OWI.OWI_DoCommand(uart, 1000);

            return ret;
        }

        /// <summary>
        /// Command 10 with the ammeter value as payload and a 500 ms window. Success means a
        /// matching reply arrived; its result byte is not checked.
        /// </summary>
        public static bool SwitchAmmeter(Uart uart, byte ctrlBoxNo, byte ammter)
        {
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            mDataBuf[0] = ammter;
            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 10, mDataBuf, 1);
            ret = OWI.OWI_DoCommand(uart, 500);

            return ret;
        }

        public static bool SetSupplyVoltage(Uart uart, byte ctrlBoxNo, byte voltage)
        {
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            mDataBuf[0] = voltage;
            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 17, mDataBuf, 1);
            ret = OWI.OWI_DoCommand(uart, 1000);

            return ret;
        }

        public static bool SelectMode(Uart uart, byte ctrlBoxNo, byte mode)
        {
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            mDataBuf[0] = mode;
            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 6, mDataBuf, 1);
            ret = OWI.OWI_DoCommand(uart, 1000);

            return ret;
        }

        /// <summary>
        /// Selects a channel within its box with command 1. Example: channel 47 goes to box 1
        /// (address 0x90) as local channel 17.
        /// </summary>
        public static bool SwitchDevChannel(Uart uart, byte channelNo)
        {
            bool ret = false;
			byte ctrlBoxNo;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

			// channeNo/30=address offset  30 is channel num
            ctrlBoxNo = (byte)(channelNo / CtrlBoard.CHANNEL_NUM);
            channelNo = (byte)(channelNo % CtrlBoard.CHANNEL_NUM);

            mDataBuf[0] = channelNo;

            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 1, mDataBuf, 1);
            ret = OWI.OWI_DoCommand(uart, 1000);

            return ret;
        }

        /// <summary>
        /// Sends command 2 only if switching the ammeter to 17 succeeds. Command 2 goes to the
        /// channel's box with payload [1, local channel] and a 2500 ms window.
        /// </summary>
        public static bool EnterOwiMode(Uart uart, byte channelNo)
        {
            bool ret = false;
            byte ctrlBoxNo;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            ctrlBoxNo = (byte)(channelNo / CHANNEL_NUM);
            channelNo = (byte)(channelNo % CHANNEL_NUM);

            if( SwitchAmmeter(uart, ctrlBoxNo, 17 ) ){
                // mDataBuf is filled only after SwitchAmmeter returns, because that call writes
                // its own payload into the same buffer.
                mDataBuf[0] = 1;     // OWI : 1
                mDataBuf[1] = channelNo;

                OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 2, mDataBuf, 2);
                ret = OWI.OWI_DoCommand(uart, 2500);
            }
            return ret;
        }

        /// <summary>
        /// Like EnterOwiMode, but sends command 3 with payload [1] to the whole box and waits 3000
        /// ms.
        /// </summary>
        public static bool EnterOwiModeAll(Uart uart, byte ctrlBoxNo)
        {
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

			// ammeter current measurement
            if( SwitchAmmeter(uart, ctrlBoxNo, 17 ) ){
                mDataBuf[0] = 1;     // OWI mode : 1

                OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 3, mDataBuf, 1);
                ret = OWI.OWI_DoCommand(uart, 3000);
            }
            return ret;
        }
           
        /// <summary>
        /// Sends command 11 with payload [0x61, 1, 0x5D], the same layout WriteChannelRegs uses,
        /// without calling SwitchDevChannel first. Success needs a reply with result 0.
        /// </summary>
        public static bool ExitOwiMode(Uart uart, byte channelNo)
        {
            bool ret = false;
            byte ctrlBoxNo;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            ctrlBoxNo = (byte)(channelNo / CHANNEL_NUM);

            mDataBuf[0] = 0x61;       //TC_MODE register[R/W] 
            mDataBuf[1] = 1;    //number of register to write
            mDataBuf[2] = 0x5D; //新建立协议

            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 11, mDataBuf, 3);

            if ( OWI.OWI_DoCommand(uart, 1000) && (OWI.mOwiFrame.result == 0) )
                ret = true;
            return ret;

        }

        /// <summary>
        /// Reads num registers in requests of three, using command 12 with payload [register,
        /// count, 1]; each request needs result 0. Example: num 7 from 0x10 reads 0x10-0x12, then
        /// 0x13-0x15, then 0x16 alone. On success, the collected bytes replace OWI.mOwiFrame.data
        /// and byteCount becomes idx + 5, so callers see one combined reply. With num 0 no read is
        /// sent and the result is true with byteCount 5.
        /// </summary>
        public static bool ReadChannelRegs(Uart uart, byte channelNo, byte startReg, byte num)
        {
            bool ret = true;
            byte ctrlBoxNo, tmpNum;
            byte[] lBuf = new byte[3];
            byte idx = 0;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            if (SwitchDevChannel(uart, channelNo) == false)
                return false;

            ctrlBoxNo = (byte)(channelNo / CHANNEL_NUM);

            // The first failed request ends the loop. The leftover read and the copy are then
            // skipped because ret is false.
            while ((num >= 3) && (ret == true))
            {
                lBuf[0] = (byte)(startReg + idx);
                lBuf[1] = 3;
                lBuf[2] = 1;

                OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 12, lBuf, 3);
                if (OWI.OWI_DoCommand(uart, 1000) && (OWI.mOwiFrame.result == 0))
                {
                    for (tmpNum = 0; tmpNum < 3; tmpNum++)
                        mDataBuf[idx++] = OWI.mOwiFrame.data[tmpNum];
                    ret = true;
                }
                else
                    ret = false;
                num -= 3;
            }

            //last: addr: idx, len: num, data read
            if ((ret == true) && (num > 0))
            {
                // idx equals the number of bytes already read, so it is also the register offset
                // from startReg.
                lBuf[0] = (byte)(startReg + idx);
                lBuf[1] = (byte)num;
                lBuf[2] = 1;             
                OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 12, lBuf, 3);
                if (OWI.OWI_DoCommand(uart, 1000) && (OWI.mOwiFrame.result == 0))
                {
                    for (tmpNum = 0; tmpNum < num; tmpNum++)
                        mDataBuf[idx++] = OWI.mOwiFrame.data[tmpNum];
                    ret = true;
                }
                else
                    ret = false;
            }

            //save the read value into the last frame
            if(ret == true)
            {
                 OWI.mOwiFrame.byteCount = (byte) (idx + 5);

				Array.Copy(mDataBuf, 0, OWI.mOwiFrame.data, 0, idx);
            }
            return ret;
        }

        /// <summary>
        /// Selects the channel, then writes num bytes from data using command 11 with payload
        /// [startReg, num, data...]. data must hold at least num bytes. Returns true only for a
        /// reply with result 0.
        /// </summary>
        public static bool WriteChannelRegs(Uart uart, byte channelNo, byte startReg, byte num, byte []data)
        {
            bool ret = false;
            byte tmpNum;
            byte idx = 0;
            byte ctrlBoxNo;

            if (PubData.DebugEn.bCtrlBoard)
                return true;


            if (SwitchDevChannel(uart, channelNo) == false)
                return false;

            ctrlBoxNo = (byte)(channelNo / CHANNEL_NUM);

            mDataBuf[idx++] = startReg;    //register address
            mDataBuf[idx++] = num;         //byte count to write
            for (tmpNum = 0; tmpNum < num; tmpNum++)
                mDataBuf[idx++] = data[tmpNum];

            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 11, mDataBuf, idx);
            if (OWI.OWI_DoCommand(uart, 1000) && (OWI.mOwiFrame.result == 0))
            {
               ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Saves register 0xd9 and writes 0 to 0x30. Then writes 0x72, 0xac and 0x5d to 0x7f in
        /// that order. Then writes back the saved 0xd9 value with bit 7 changed, writes 0x33 to
        /// 0x30 and 0x3e to 0x6a, and waits 3 s.
        /// </summary>
        public static bool LockUnlockEE(Uart uart, byte channelNo, byte lockFlag)
        {
            bool ret = false;
            byte[] lBuf = new byte[2];
            byte bI2cCtrl;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            if (ReadChannelRegs(uart, channelNo, 0xd9, 1) == false)
            return false;

            // For a one-register read, the value is data[0] of the combined reply that
            // ReadChannelRegs leaves.
            bI2cCtrl = OWI.mOwiFrame.data[0];
            lBuf[0] = 0;
            if (WriteChannelRegs(uart, channelNo, 0x30, 1, lBuf) == false)
                return false;

            lBuf[0] = 0x72;
            if (WriteChannelRegs(uart, channelNo, 0x7f, 1, lBuf) == false)
                return false;

            lBuf[0] = 0xac;
            if (WriteChannelRegs(uart, channelNo, 0x7f, 1, lBuf) == false)
                return false;

            lBuf[0] = 0x5d;
            if (WriteChannelRegs(uart, channelNo, 0x7f, 1, lBuf) == false)
                return false;

            // Example: a saved 0x15 becomes 0x95 when locking, and a saved 0x95 becomes 0x15 when
            // unlocking; the other bits are kept.
            if (lockFlag == 0)
                lBuf[0] = (byte)(bI2cCtrl & 0x7f);
            else
                lBuf[0] = (byte)(bI2cCtrl | 0x80);
            // This write's outcome is the return value, but its failure does not stop the writes
            // that follow. Any later failure returns false and skips the 3 s wait.
            ret = WriteChannelRegs(uart, channelNo, 0xd9, 1, lBuf);

            lBuf[0] = 0x33;
            if (WriteChannelRegs(uart, channelNo, 0x30, 1, lBuf) == false)
                return false;

            lBuf[0] = 0x3e;
            if (WriteChannelRegs(uart, channelNo, 0x6a, 1, lBuf) == false)
                return false;

            Common.COM_Sleep(3000);

            return ret;
        }

        public static bool Scan(Uart uart, byte channelNo)
        {
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;
            // Reads ten registers from 0xcf in requests of 3, 3, 3 and 1; on success they sit in
            // OWI.mOwiFrame.data[0..9].
            ret = ReadChannelRegs(uart, channelNo, 0xcf, 10);

            return ret;
        }

        /// <summary>
        /// Box-wide read with command 16 and payload [register, 1]. The reply stays in
        /// OWI.mOwiFrame; true only with result 0.
        /// </summary>
        public static bool ReadAllChannelsReg(Uart uart, byte ctrlBoxNo, byte register)
        {
            bool ret = false;            

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            mDataBuf[0] = register;    //register address
            mDataBuf[1] = 1;    //byte count to read
            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 16, mDataBuf, 2);
            if (OWI.OWI_DoCommand(uart, 1000)  && (OWI.mOwiFrame.result == 0) )
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Box-wide write with command 15 and payload [register, val]; true only with result 0.
        /// </summary>
        public static bool WriteAllChannelsReg(Uart uart, byte ctrlBoxNo, byte register, byte val)
        {
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            mDataBuf[0] = register;    //register address
            mDataBuf[1] = val;    //value to write

            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 15, mDataBuf, 2);
            if (OWI.OWI_DoCommand(uart, 1000) && (OWI.mOwiFrame.result == 0))
            {
                ret = true;
            }

            return ret;
        }

        public static bool ReadAllChannelsPTData(Uart uart, byte ctrlBoxNo)
        {
            bool ret = false;

            if (PubData.DebugEn.bCtrlBoard)
                return true;

            //read PTSENSOR
            mDataBuf[0] = 1;
            // Command 48 with payload [1, 0xa7, 1] and a 3000 ms window. The reply stays in
            // OWI.mOwiFrame and counts only with result 0.
            mDataBuf[1] = 0xa7;
            mDataBuf[2] = 1;
            OWI.OWI_BuildRequest((byte)(CtrlBoard.START_ADDR + ctrlBoxNo * 16), 48, mDataBuf, 3);
            if (OWI.OWI_DoCommand(uart, 3000) && (OWI.mOwiFrame.result == 0))
            {
                ret = true;
            }   

            return ret;
        }
    }
}
