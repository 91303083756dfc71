/*
 * Programs the devices channel by channel through their control boards, then records settings and
 * calibration results in an NPOI Excel workbook held in mCalibDataBase. TaskWriteParamsFun resets
 * the board paths and then calls TaskWriteParam for each channel, starting at mRunningData.devIdx.
 * TaskWriteParam does board-wide register writes only when TaskConfigCtrlBox allows them, and
 * always does its per-device writes. After the last channel succeeds, the loop fills the
 * device-parameter, calibration-result and progress sheets and saves the workbook. Every Report_
 * writer finds its sheet by the name Report_DataBaseInit gave it, with headers in row 0 and device
 * j in row j+1.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace QuanoDex
{
    public partial class QuanoDex : XtraForm, IMessageFilter
    {
        /**************************************************************
         * Function: TaskWriteParam
         * Description: 写入设备参数
         * Input: devIdx: 设备序号
		 * Output: succeed or failed
         * Others: None
         **************************************************************/
    private bool TaskWriteParam(byte devIdx)
    {
        // Index of the control board that owns this channel. It is computed only inside the
        // board-wide block.
        byte number;
        // Byte offset into mParamDataBuf while the range floats are packed. It ends as the length
        // of the payload.
        byte i=0;
        
        /* 没有被选择，直接退出 */
        if(FenvoVel.PubData.DeviceData.select[devIdx] == false)
        	return true;

        // The row is marked as running before any hardware access, so the UI shows it even if an
        // early step fails.
        UpdateDataTable(devIdx, "wrParam", "正在执行...", false);

        /* 控制面板切回本通道  */
        if(TaskConfigCtrlBox(devIdx, 0xFF) == true)
        {
        	/* 通道所属的控制板号 */
            number = (byte)(devIdx / 30);
            // The board index is devIdx / 30 by integer division, so devIdx 45 gives board 1,
            // logged as "01". When TaskConfigCtrlBox returns false, this whole board-wide block is
            // skipped, but the per-device writes further down still run. A failed OWI entry
            // returns false, which makes TaskWriteParamsFun stop at this channel.
            if (!FenvoVel.CtrlBoard.EnterOwiModeAll(FenvoVel.PubData.DevUart.ctrlBoard, number))
            {
                Log_AppendLog("[写入参数]->控制板[" + number.ToString("X2") + "]->[进入OWI]->失败", true);
                return false;
            }
            Log_AppendLog("[写入参数]->控制板[" + number.ToString("X2") + "]->[进入OWI]->成功", true);
            
            // WriteAllDevOneRegister sends one value to every device on the board, not only
            // devIdx. A failure here returns without a log line of its own, unlike the unlock
            // steps below.
            if(WriteAllDevOneRegister(number, 0x30, 0x00, true) == false)
                return false;
            
            /* 解除加密 */
            if(WriteAllDevOneRegister(number, 0x7F, 0x72, false) == false)
            {
                // The log text takes its task name from mTaskName[mRunningData.curTask], so
                // curTask must be a valid index into that array.
                Log_AppendLog(mTaskName[mRunningData.curTask] + "->控制板[" + number.ToString("X2") + "]->EE解锁失败", true);
                return false;
            }
            // Second write to register 0x7F. The three 0x7F values go out in the fixed order 0x72,
            // 0xAC, 0x5D, and each step runs only if the one before it succeeded.
            if(WriteAllDevOneRegister(number, 0x7F, 0xAC, false) == false)
            {
                Log_AppendLog(mTaskName[mRunningData.curTask] + "->控制板[" + number.ToString("X2") + "]->EE解锁失败", true);
                return false;
            }
            if(WriteAllDevOneRegister(number, 0x7F, 0x5D, false) == false)
            {
                Log_AppendLog(mTaskName[mRunningData.curTask] + "->控制板[" + number.ToString("X2") + "]->EE解锁失败", true);
                return false;
            }
            
            // The 0xD9 write ends the sequence and uses the same unlock-failure message as the
            // 0x7F steps.
            if(WriteAllDevOneRegister(number, 0xD9, 0x00, false) == false)
            {
                Log_AppendLog(mTaskName[mRunningData.curTask] + "->控制板[" + number.ToString("X2") + "]->EE解锁失败", true);
                return false;
            }

            /* 写入标定系数 */
            if(WriteAllDevOneRegister(number, 0xA1, FenvoVel.PubData.CalcA1RegisterValue(), true) == false)
                return false;
            // Registers A1 to A6 follow one pattern: PubData computes the value and the same value
            // goes to every device on the board. The first failure returns false with no extra log
            // line.
            if(WriteAllDevOneRegister(number, 0xA2, FenvoVel.PubData.CalcA2RegisterValue(), true) == false)
                return false;
            if(WriteAllDevOneRegister(number, 0xA3, FenvoVel.PubData.CalcA3RegisterValue(), true) == false)
                return false;
            if(WriteAllDevOneRegister(number, 0xA4, FenvoVel.PubData.CalcA4RegisterValue(), true) == false)
                return false;
            // A5 and A6 are the only coefficients whose calculation takes an argument, and it is
            // passed as 0 here.
            if(WriteAllDevOneRegister(number, 0xA5, FenvoVel.PubData.CalcA5RegisterValue(0), true) == false)
                return false;
            if(WriteAllDevOneRegister(number, 0xA6, FenvoVel.PubData.CalcA6RegisterValue(0), true) == false)
                return false;

            /* 授权, 写入经销商ID */
            FenvoVel.PubData.DeviceData.distID[devIdx] = (byte)(FenvoVel.PubData.MFR_ZENTANIA_ID | FenvoVel.PubData.authDistID);
            // The ID is the bitwise OR of the manufacturer ID and authDistID, so 0x10 | 0x03 would
            // give 0x13. It is cached only for devIdx but written to every device on the board.
            if(WriteAllDevOneRegister(number, 0xD8, FenvoVel.PubData.DeviceData.distID[devIdx], true) == false)
                return false;

        }
        // This runs also when TaskConfigCtrlBox returns false: an earlier channel on the board
        // then wrote the distributor ID to every device there.
        UpdateDataTable(devIdx, "distID", FenvoVel.PubData.authDistID.ToString(), false);

        /* 第一次或者配置改变时，压力量程才会有变化 */
        if((FenvoVel.PubData.DeviceData.LRV[devIdx] != FenvoVel.PubData.Param.pressLRV[FenvoVel.PubData.DeviceData.pressCfgID[devIdx]]) ||
           (FenvoVel.PubData.DeviceData.URV[devIdx] != FenvoVel.PubData.Param.pressURV[FenvoVel.PubData.DeviceData.pressCfgID[devIdx]]))
        {
            // The range is written only when the cached LRV/URV differ from the values configured
            // for this device's pressCfgID. For example, a cache of 0/100 against a config of
            // 0/200 triggers the write, while matching values skip it.
            i = 0;
            /* 写入量程 */
            FenvoVel.PubData.DeviceData.LRV[devIdx] = FenvoVel.PubData.Param.pressLRV[FenvoVel.PubData.DeviceData.pressCfgID[devIdx]];
            FenvoVel.PubData.DeviceData.URV[devIdx] = FenvoVel.PubData.Param.pressURV[FenvoVel.PubData.DeviceData.pressCfgID[devIdx]];
            // LRV takes bytes 0–3 of the buffer.
            FenvoVel.Common.COM_PutFloat(mParamDataBuf, i, FenvoVel.PubData.DeviceData.LRV[devIdx]); 
            i += 4; 
            // URV takes bytes 4–7, so i becomes 8 and is passed as the length of the write
            // starting at register 0xCF.
            FenvoVel.Common.COM_PutFloat(mParamDataBuf, i, FenvoVel.PubData.DeviceData.URV[devIdx]); 
            i += 4;
            // WriteDevRegisters addresses only the single device devIdx, unlike the board-wide
            // writes above.
            if(WriteDevRegisters(devIdx, 0xCF, i, mParamDataBuf, true) == false)
                return false;
        }
        /* 保存温度和压力增益 */
        FenvoVel.PubData.DeviceData.gainT[devIdx] = 4;
        // These gains are stored in DeviceData only. No device write happens here.
        FenvoVel.PubData.DeviceData.gainP[devIdx] = FenvoVel.PubData.Param.gainP;
        
        // mParamDataBuf is reused as a one-byte payload. Register 0x30 gets 0x33 now and 0x03
        // after the ODR write and the delay, and that order is kept.
        mParamDataBuf[0] = 0x33;
        /* 写入增益配置 */
        if(WriteDevRegisters(devIdx, 0x30, 1, mParamDataBuf, true) == false)
            return false;

        /* 写入ODR配置 */
        mParamDataBuf[0] = 0x1E;
        // Register 0x6A gets the value 0x1E, using the same buffer byte 0.
        if(WriteDevRegisters(devIdx, 0x6A, 1, mParamDataBuf, false) == false)
            return false;

        /* 非调试控制板时延时2秒 */
        if(FenvoVel.PubData.DebugEn.bCtrlBoard == false)
            FenvoVel.Common.COM_Sleep(2000);
        // The second write to register 0x30 comes after the optional 2 s wait. The wait is skipped
        // when DebugEn.bCtrlBoard is true.
        mParamDataBuf[0] = 0x03;
        if(WriteDevRegisters(devIdx, 0x30, 1, mParamDataBuf, true) == false)
            return false;
        
        /* 设备编号为空时按时间戳生成 */
        DataRow dr = mCalibDataTable.Rows[devIdx];
        if(dr["devNo"].ToString() == "")
        {
        	// An empty device number is replaced by the timestamp in seconds as eight uppercase
        	// hex digits, so 4096 becomes "00001000". The value is shown in the table as well.
        	FenvoVel.PubData.DeviceData.deviceNo[devIdx] = FenvoVel.Common.GetTimeStampSeconds().ToString("X8");
            UpdateDataTable(devIdx, "devNo", FenvoVel.PubData.DeviceData.deviceNo[devIdx], false);
        }
        else
        {
        	// An existing number in the table wins and is copied into DeviceData.
        	FenvoVel.PubData.DeviceData.deviceNo[devIdx]= dr["devNo"].ToString();
        }

        // The table shows the configured parameters as text from mObjParam. The values are the
        // same global Param values for every channel.
        UpdateDataTable(devIdx, "alarmCurrent", mObjParam.GetAlarmCurrentStr(FenvoVel.PubData.Param.faultLvl), false);
        UpdateDataTable(devIdx, "iexc1", mObjParam.GetIEXC1Str(FenvoVel.PubData.Param.iexc1), false);
        UpdateDataTable(devIdx, "gain", mObjParam.GetGainStr(FenvoVel.PubData.Param.gainP), false);
        UpdateDataTable(devIdx, "odr", mObjParam.GetOdrStr(FenvoVel.PubData.Param.odrP), false);
        // "已完成" is reached only after every write above has succeeded. Any failure leaves
        // "正在执行..." in place.
        UpdateDataTable(devIdx, "wrParam", "已完成", false);

        // True is also returned at the top for unselected channels. The loop then moves past them
        // without touching them.
        return true;
    }
        
        /**************************************************************
         * Function: TaskWriteParamsFun
         * Description: 写入设备参数 
         * Input: None
         * Output: None
         * Others: 先复位所有板卡通路，再逐通道写参数
         **************************************************************/
        public void TaskWriteParamsFun()
        {
            // The start is recorded in CalibProgress before any board access, and the progress
            // display is refreshed.
            FenvoVel.PubData.CalibProgress.writeParam = FenvoVel.PubData.CALIB_PROGRESS_DOING;
            FenvoVel.PubData.CalibProgress.writeParamStart = FenvoVel.Common.GetTimeStampSeconds();
            mObjProgress.UpdateProgress();

            /* 断开电测板和控制板所有通路 */
            for(byte i=0; i<8; i++)
            {
                // This runs once for each of boards 0 to 7, each getting SwitchAmmeter with the
                // value 17, so the same log line appears eight times.
                Log_AppendLog("[写入参数]->复位板卡状态", true);
                FenvoVel.CtrlBoard.SwitchAmmeter(FenvoVel.PubData.DevUart.ctrlBoard, i, 17);
            }

            // The loop resumes from mRunningData.devIdx instead of 0. After a stop or failure, a
            // rerun continues at the same channel unless the caller resets devIdx.
            while(mRunningData.devIdx < FenvoVel.PubData.deviceNum)
            {
                // Leaving the START state stops the loop before the next channel is written.
                if(mRunningData.curState != WORK_STATUS_START)
                {
                    mRunningData.bSwNextChannel = false;
                    break;
                }
                // Only success advances devIdx. bSwNextChannel tells other code that the next
                // channel may be switched in.
                if(TaskWriteParam(mRunningData.devIdx))
                {
                    mRunningData.devIdx++;
                    mRunningData.bSwNextChannel = true;
                    // The finish steps run only once, when the last channel succeeds. The sheets
                    // are filled in memory first, and Report_SaveDataBase comes last so the saved
                    // file holds them.
                    if(mRunningData.devIdx >= FenvoVel.PubData.deviceNum)
                    {
                        FenvoVel.PubData.CalibProgress.writeParam = FenvoVel.PubData.CALIB_PROGRESS_DONE;
                        FenvoVel.PubData.CalibProgress.writeParamEnd = FenvoVel.Common.GetTimeStampSeconds();
                        mObjProgress.UpdateProgress();
                        /* 写入报告设备参数 */
                        Report_WriteDevParam(FenvoVel.PubData.deviceNum);
                        Report_WriteCalibResult(FenvoVel.PubData.deviceNum);
                        Report_WriteProgress();
                        Report_SaveDataBase();
                    }
                }
                else
                {
                	/* 执行失败，本通道未写成功，退出 */
                    mRunningData.bSwNextChannel = false;
                    // devIdx is not advanced, so the failed channel is retried first on the next
                    // run.
                    break;
                }
                // Elapsed time is passed to the status bar as mUsedSeconds / 60.
                UpdateBarTime(mUsedSeconds / 60);
            }
        }
        
        /**************************************************************
         * Function: Report_DataBaseLoad
         * Description: 导入数据库
         * Input: strings
         * Output: None
         * Others: None
         **************************************************************/
        private void Report_DataBaseLoad(string oldPath, string newPath)
        {
            // Any exception from the copy or the read is logged and swallowed. The caller is not
            // told, and mCalibDataBase keeps its previous workbook.
            try
            {
                // oldPath is copied over newPath, overwriting it, and the workbook is read from
                // the copy. Later saves that target newPath therefore leave oldPath as it was.
                File.Copy(oldPath, newPath, true);
                // FileShare.ReadWrite lets the file open even while another process holds it open.
                // The stream is closed once XSSFWorkbook has read it.
                using (FileStream fs = new FileStream(newPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    mCalibDataBase = new XSSFWorkbook(fs);
                }
            }
            catch(Exception e)
            {
                Log_AppendText("Report_DataBaseLoad: " + e.Message, false);
            }
        }
        
        /**************************************************************
         * Function: Report_LoadData
         * Description: 打开文件，将文件导入工作簿
         * Input: 文件路径
         * Output: None
         * Others: None
         **************************************************************/
        private IWorkbook Report_LoadData(string filePath)
        {
            // The same load without the copy. On failure the log line says Report_LoadOldFile.
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    mCalibDataBase = new XSSFWorkbook(fs);
                }
            }
            catch (Exception e)
            {
                Log_AppendText("Report_LoadOldFile: " + e.Message, false);
            }
            // If loading failed, the return value is whatever mCalibDataBase held before, which
            // may be an earlier workbook or null.
            return mCalibDataBase;
        }

        /**************************************************************
         * Function: Report_DataBaseInit
         * Description: 数据库初始化
         * Input: devices
         * Output: None
         * Others: None
         **************************************************************/
        private void Report_DataBaseInit(int deviceNum)
        {
            // If a step throws, the error is logged and mCalibDataBase keeps the partly built
            // workbook.
            try
            {
                /* 新建报告，创建sheet，并初始化信息存储框架 */
                mCalibDataBase = new XSSFWorkbook();

                /* 存储设备参数 */
                mObjParam.SaveDataToWorkbook(mCalibDataBase);

                // Each header array fixes the column order that the matching Report_Write method
                // must follow cell by cell.
                ISheet nsheet = mCalibDataBase.CreateSheet("芯体参数");
                IRow nRow = nsheet.CreateRow(0);
                int i = 0;
                for(i=0; i<mDevParam.Length; i++)
            	{
                    // Headers go in row 0, which is why the writers put device j in row j+1.
                    nRow.CreateCell(i).SetCellValue(mDevParam[i]);
            	}

                nsheet = mCalibDataBase.CreateSheet("校准参数");
                nRow = nsheet.CreateRow(0);
                for(i=0; i<mCalibParam.Length; i++)
            	{
                    nRow.CreateCell(i).SetCellValue(mCalibParam[i]);
            	}

            	nsheet = mCalibDataBase.CreateSheet("测试参数");
                nRow = nsheet.CreateRow(0);
                for(i=0; i<mTestParam.Length; i++)
            	{
                    nRow.CreateCell(i).SetCellValue(mTestParam[i]);
            	}

                nsheet = mCalibDataBase.CreateSheet("校准任务");
                nRow = nsheet.CreateRow(0);
                for(i=0; i<mTaskInfo.Length; i++)
            	{
                    nRow.CreateCell(i).SetCellValue(mTaskInfo[i]);
            	}

                nsheet = mCalibDataBase.CreateSheet("校准进度");
                nRow = nsheet.CreateRow(0);
                for(i=0; i<mCalibProgress.Length; i++)
            	{
                    nRow.CreateCell(i).SetCellValue(mCalibProgress[i]);
            	}

                nsheet = mCalibDataBase.CreateSheet("校准结果");
                nRow = nsheet.CreateRow(0);
                for(i=0; i<mCalibResult.Length; i++)
            	{
                    nRow.CreateCell(i).SetCellValue(mCalibResult[i]);
            	}

                nsheet = mCalibDataBase.CreateSheet("寄存器");
                nRow = nsheet.CreateRow(0);
                for(i=0; i<mCalibRegister.Length; i++)
            	{
                    nRow.CreateCell(i).SetCellValue(mCalibRegister[i]);
            	}

                // Channel sheets are numbered from 1. With deviceNum 2, the order is 电流测试-CH1,
                // 压力测试-CH1, 电流测试-CH2, 压力测试-CH2.
                for(int idx=1; idx<=deviceNum; idx++)
                {
                    nsheet = mCalibDataBase.CreateSheet("电流测试-CH"+idx);
                    nRow = nsheet.CreateRow(0);
                    for(i=0; i<mCurrentTest.Length; i++)
                	{
                        nRow.CreateCell(i).SetCellValue(mCurrentTest[i]);
                	}

                    nsheet = mCalibDataBase.CreateSheet("压力测试-CH"+idx);
                    nRow = nsheet.CreateRow(0);
                    for(i=0; i<mPressTest.Length; i++)
                	{
                        nRow.CreateCell(i).SetCellValue(mPressTest[i]);
                	}
                }
            }
            catch(Exception e)
            {
                Log_AppendText("Report_DataBaseInit: " + e.Message, false);
            }
        }

        /**************************************************************
         * Function: Report_WriteDevParam
         * Description: 写入设备参数
         * Input: deviceNum: 设备序号
         * Output: None
         * Others: None
         **************************************************************/
        private void Report_WriteDevParam(int deviceNum)
        {
            ISheet nsheet;
            IRow nrow;
            int k = 0;

            try{
            nsheet = mCalibDataBase.GetSheet("芯体参数");
            for(int j=0; j<deviceNum; j++)
        	{
                // LastRowNum is the index of the last row, counting from 0. With only the header
                // it is 0, so j = 0 creates row 1, and an existing row is reused instead of
                // duplicated.
                if(nsheet.LastRowNum > j)
                {
        	        nrow = nsheet.GetRow(j + 1);
                }
                else
                {
                    nrow = nsheet.CreateRow(j + 1);
                }                    
        		// CreateCell on an existing row replaces that column's cell, so rewriting the
        		// sheet overwrites old values instead of appending.
        		k = 0;
                // The first four columns repeat the same global Param values on every row. Only
                // the report path differs per device, and the last column is left blank.
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Param.faultLvl);
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Param.iexc1);
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Param.gainP);
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Param.odrP);
                nrow.CreateCell(k++).SetCellValue(mRunningData.reportPath[j]);
                nrow.CreateCell(k++).SetCellValue("");
        	}
            }
            catch(Exception e)
            {
                Log_AppendText("Report_WriteDevParam: " + e.Message, false);
            }
        }

        /**************************************************************
         * Function: Report_WriteCalibParam
         * Description: 写入校准参数
         * Input: deviceNum: 设备序号
         * Output: None
         * Others: None
         **************************************************************/
        private void Report_WriteCalibParam(int deviceNum)
        {
            ISheet nsheet;
            IRow nrow;
            int k = 0;
            byte pressCfgID;

            try{
            nsheet = mCalibDataBase.GetSheet("校准参数");
        	for(int j=0; j<deviceNum; j++)
        	{
                // Each device's pressCfgID selects which pressure list and count go into its row.
                pressCfgID = FenvoVel.PubData.DeviceData.pressCfgID[j];
                if(nsheet.LastRowNum > j)
                {
        	        nrow = nsheet.GetRow(j + 1);
                }
                else
                {
                    nrow = nsheet.CreateRow(j + 1);
                }                    

                k = 0;
                // The layout is a count, then the values, then blanks up to the maximum, repeated
                // for temperature, current and pressure. With tempNum 3 and CALIB_TEMP_NUM 5,
                // columns 1–3 hold temperatures, 4–5 are blank and the current count lands in
                // column 6. Columns line up with the header only while each count stays within its
                // maximum.
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Calib.tempNum);
            	for(int l=0; l<FenvoVel.PubData.Calib.tempNum; l++)
            	{
                    nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Calib.temp[l]);
            	}
            	for(int l=FenvoVel.PubData.Calib.tempNum; l<FenvoVel.PubData.CALIB_TEMP_NUM; l++)
            	{
                    nrow.CreateCell(k++).SetCellValue("");
            	}
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Calib.currentNum);
                for(int l=0; l<FenvoVel.PubData.Calib.currentNum; l++)
            	{
                    nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Calib.current[l]);
            	}
                for (int l=FenvoVel.PubData.Calib.currentNum; l<FenvoVel.PubData.CALIB_CURRENT_NUM; l++)
            	{
                    nrow.CreateCell(k++).SetCellValue("");
            	}
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Calib.presNum[pressCfgID]);
            	for(int l=0; l<FenvoVel.PubData.Calib.presNum[pressCfgID]; l++)
            	{
                    nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Calib.pressure[pressCfgID, l]);
            	}
            	for(int l=FenvoVel.PubData.Calib.presNum[pressCfgID]; l<FenvoVel.PubData.CALIB_PRES_NUM; l++)
            	{
                    nrow.CreateCell(k++).SetCellValue("");
            	}
        	}
            }
            catch(Exception e)
            {
                Log_AppendText("Report_WriteCalibParam: " + e.Message, false);
            }
        }
        
    /**************************************************************
     * Function: Report_WriteTestParam
     * Description: 写入测试参数
     * Input: deviceNum: 写入通道数
     * Output: Null
     * Others: Null
     **************************************************************/
    private void Report_WriteTestParam(int deviceNum)
    {
        ISheet nsheet;
        IRow nrow;
        int k = 0;
        byte pressCfgID;
        
        try
        {
            nsheet = mCalibDataBase.GetSheet("测试参数");
    		for(int j=0; j<deviceNum; j++)
    	    {
                
                // Same layout as the calibration sheet, but using the Test counts and the TEST_
                // maxima.
                pressCfgID = FenvoVel.PubData.DeviceData.pressCfgID[j];

                if(nsheet.LastRowNum>j)
                {
    	            nrow = nsheet.GetRow(j+1);
                }
                else
                {
                    nrow = nsheet.CreateRow(j+1);
                }                    

                k = 0;
                // The temperature block, padded with blanks to TEST_TEMP_NUM so the current block
                // starts at a fixed column.
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Test.tempNum);
                for(int l=0; l<FenvoVel.PubData.Test.tempNum;l++)
                {
                    nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Test.temp[l]);
                }
                for(int l=FenvoVel.PubData.Test.tempNum; l<FenvoVel.PubData.TEST_TEMP_NUM; l++)
                {
                    nrow.CreateCell(k++).SetCellValue("");
                }
               
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Test.currentNum);
                for(int l=0; l<FenvoVel.PubData.Test.currentNum; l++)
                {
                        nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Test.current[l]);
                }
                for (int l = FenvoVel.PubData.Test.currentNum; l < FenvoVel.PubData.TEST_CURRENT_NUM; l++)
                {
                        nrow.CreateCell(k++).SetCellValue("");
                }

                // The pressure count and list come from this device's pressCfgID, padded to
                // TEST_PRES_NUM.
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Test.presNum[pressCfgID]);
                for(int l=0; l<FenvoVel.PubData.Test.presNum[pressCfgID]; l++)
                {
                        nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Test.pressure[pressCfgID, l]);
                }
                for (int l = FenvoVel.PubData.Test.presNum[pressCfgID]; l < FenvoVel.PubData.TEST_PRES_NUM; l++)
                {
                        nrow.CreateCell(k++).SetCellValue("");
                }
    	    }
        }
        catch(Exception e)
        {
            Log_AppendText("Report_WriteTestParam: " + e.Message, false);
        }
    }

        /**************************************************************
         * Function: Report_WriteTaskInfo
         * Description: 写入校准任务
         * Input: None
         * Output: None
         * Others: None
         **************************************************************/
        private void Report_WriteTaskInfo()
        {
            ISheet nsheet;
            IRow nrow;
            int k = 0;

            try{
            nsheet = mCalibDataBase.GetSheet("校准任务");
            // This sheet holds a single data row at index 1. LastRowNum 0 means only the header
            // exists, so the row is created. Otherwise row 1 is reused.
            if(nsheet.LastRowNum == 0)
            {
                nrow = nsheet.CreateRow(1);
            }
            else
            {
                nrow = nsheet.GetRow(1);
            }
            // The five task flags are written in the order of the mTaskInfo header.
            nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Option.wrParams);
            nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Option.calibCurrent);
            nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Option.calibPres);
            nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Option.testCurrent);
            nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.Option.testPres);
            }
            catch(Exception e)
            {
                Log_AppendText("Report_WriteTaskInfo: " + e.Message, false);
            }
        }

        /**************************************************************
         * Function: Report_WriteProgress
         * Description: 写入进度信息
         * Input: None
         * Output: None
         * Others: None
         **************************************************************/
        private void Report_WriteProgress()
        {
            ISheet nsheet;
            IRow nrow;
            int k = 0;

            try{
            nsheet = mCalibDataBase.GetSheet("校准进度");
            // Same single-row handling as the task sheet.
            if(nsheet.LastRowNum == 0)
            {
                nrow = nsheet.CreateRow(1);
            }
            else
            {
                nrow = nsheet.GetRow(1);
            }
            // The layout is writeParam, calibCurrent, then CALIB_TEMP_NUM calibPress entries, then
            // writeCalib.
            nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.CalibProgress.writeParam);
            nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.CalibProgress.calibCurrent);
            for(int j=0; j<FenvoVel.PubData.CALIB_TEMP_NUM; j++)
            {
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.CalibProgress.calibPress[j]);
            }
            nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.CalibProgress.writeCalib);
            // The test entries are interleaved per temperature. With two test temperatures, the
            // order is testCurrent[0], testPress[0], testCurrent[1], testPress[1].
            for(int j=0; j<FenvoVel.PubData.TEST_TEMP_NUM; j++)
            {
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.CalibProgress.testCurrent[j]);
                nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.CalibProgress.testPress[j]);
            }
            }
            catch(Exception e)
            {
                Log_AppendText("Report_WriteProgress: " + e.Message, false);
            }
        }

        /**************************************************************
         * Function: Report_WriteCalibResult
         * Description: 写入校准结果
         * Input: deviceNum: 结果记录通道数
         * Output: None
         * Others: None
         **************************************************************/
        private void Report_WriteCalibResult(int deviceNum)
        {
       		ISheet nsheet;
            IRow nrow;
            int i, j, k;

            try 
            {
                nsheet = mCalibDataBase.GetSheet("校准结果");

                for(j=0; j<deviceNum; j++)
                {
                    if(nsheet.LastRowNum > j)
            		{
                        nrow = nsheet.GetRow(j+1);
            		}
                    else
                    {
                    	nrow = nsheet.CreateRow(j+1);
                    }
                    k = 0;
                    // The row starts with every column of table row j as text, so adding a table
                    // column shifts all the cells after it.
                    for(i=0; i<mCalibDataTable.Columns.Count; i++)
                    {
                        nrow.CreateCell(k++).SetCellValue(mCalibDataTable.Rows[j][i].ToString());
                    }
                    for(i=0; i<FenvoVel.PubData.Calib.currentNum; i++)
                    {
                        // The currents are rounded to 4 decimals, so 4.123456 is written as
                        // 4.1235, then padded to CALIB_CURRENT_NUM.
                        nrow.CreateCell(k++).SetCellValue(Math.Round(mCalibData[j].calibCurrent[i], 4));
                    }
            		for(i=FenvoVel.PubData.Calib.currentNum; i<FenvoVel.PubData.CALIB_CURRENT_NUM; i++)
                    {
        				nrow.CreateCell(k++).SetCellValue("");
                    }
                    for(i=0; i<FenvoVel.PubData.Calib.tempNum; i++)
                    {
            			// When pressure calibration is off, the loop exits with i still 0, so the
            			// padding loop below blanks every temperature block.
            			if(FenvoVel.PubData.Option.calibPres == false)
							break;
						for(int l=0; l<FenvoVel.PubData.Calib.presNum[FenvoVel.PubData.DeviceData.pressCfgID[j]]; l++)
						{
                			// Each pressure point takes two cells, sensor-temperature ADC then
                			// pressure ADC, padded to CALIB_PRES_NUM pairs.
                			nrow.CreateCell(k++).SetCellValue(mCalibData[j].calibSenTempAdc[i,l]);
                    		nrow.CreateCell(k++).SetCellValue(mCalibData[j].calibPresAdc[i,l]);
						}
                        for(int l=FenvoVel.PubData.Calib.presNum[FenvoVel.PubData.DeviceData.pressCfgID[j]]; l<FenvoVel.PubData.CALIB_PRES_NUM; l++)
                        {
                    		nrow.CreateCell(k++).SetCellValue("");
                    		nrow.CreateCell(k++).SetCellValue("");
                		}
                    }
                    // i carries over from the loop above. With tempNum 2 and CALIB_TEMP_NUM 3,
                    // only the third temperature block is written as blanks.
                    for(; i<FenvoVel.PubData.CALIB_TEMP_NUM; i++)
                    {
                 		for(int l=0; l<FenvoVel.PubData.CALIB_PRES_NUM; l++)
						{
                			nrow.CreateCell(k++).SetCellValue("");
                    		nrow.CreateCell(k++).SetCellValue("");
						}
                    }

            		// Twenty coefficient cells close the row. T0 and P0 are single values, so
            		// every device row shows the same T0 and P0.
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Offset0[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Ctc1[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Ctc2[j]);
					nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.S0[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Stc1[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Stc2[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Ks[j]);
					nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Kss[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Scale_Off[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Scale_S[j]);
					nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.T0);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.Kts[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.MTO[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.KT[j]);
					nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.DAC_Off[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.DAC_Gain[j]);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.PADC_OFF[j]);
					nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.PADC_GAIN[j]);                    
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.P0);
            		nrow.CreateCell(k++).SetCellValue(FenvoVel.PubData.DeviceData.DIG_GAIN[j]);
                }
            }
            catch(Exception e)
            {
                Log_AppendText("Report_WriteProgress: " + e.Message, false);
            }
        }
    }
}
