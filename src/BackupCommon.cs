/*
 * Chooses a backup and restore implementation from the selected equipment's connection mode. For
 * COM and UART links, it carries out each operation as a fixed chain of one-byte register writes
 * and register reads sent through the shared scan-board accessor. BackupCommon is a lazily built
 * singleton whose BackupRestore property holds the chosen implementation, and SetCommand picks it
 * again from the current connection mode. In BackupRestoreV3 each method reuses one request
 * object, changes its address, data and timeouts between sends, and stops at the first send that
 * does not return Success. Factory restore also reads back a completion flag and a Flash check
 * table from the first card before its remaining writes.
 */
using Common.Log;
using ProtocalLibComomon;
using Singleton;
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using ThirdGenProtocolLib;
using Controls.MessageBox;
using LangStrResource;
using Nova.SampleFrameWork.Utilities;

namespace BackUpRestoreAccessor
{
    /// <summary>
    /// 备份还原功能协议处理
    /// </summary>
    public class BackupCommon
    {
        /// <summary>
        /// Lock object for the double-checked creation in Instance. The outer null test skips
        /// locking once the instance exists, and the inner test stops two threads that both saw
        /// null from each building an instance.
        /// </summary>
        static readonly object syncRoot = new object();
        static BackupCommon instance;
        /// <summary>
        /// Creates the object on first access, so the connection mode read by SetCommand during
        /// construction is the one selected at that moment.
        /// </summary>
        public static BackupCommon Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new BackupCommon();
                        }
                    }
                }

                return instance;
            }
        }
        /// <summary>
        /// Holds the implementation chosen by SetCommand. When the mode is none of the four handled
        /// ones it keeps its old value, which is null before any match.
        /// </summary>
        public IBackupRestore BackupRestore { get; set; }

        /// <summary>
        /// The property has no initializer, so it is null here and SetCommand runs on every
        /// construction; through Instance that happens once.
        /// </summary>
        private BackupCommon()
        {
            if (BackupRestore == null)
            {
                SetCommand();
            }
        }

        /// <summary>
        /// 根据所选控制系统区分协议命令
        /// </summary>
        public void SetCommand()
        {
            // ETHERNET and SOCKET map to the V4 class, and COM and UART map to the V3 class; any
            // other mode leaves BackupRestore as it was. The mode is read from the manager at each
            // call, so calling this again after the connection changes replaces the implementation
            // seen through Instance.
            if (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.ETHERNET ||
                SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.SOCKET)
            {
                BackupRestore = new BackupRestoreV4();
            }
            else if (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.COM ||
                SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.UART)
            {
                BackupRestore = new BackupRestoreV3();
            }
        }
    }

    /// <summary>
    /// 备份还原功能协议处理
    /// </summary>
    public class BackupRestoreV4 : IBackupRestore
    {
        /// <summary>
        /// 备份至工厂区
        /// </summary>
        /// <param name="equipments"></param>
        /// <returns></returns>
        public bool BackupToFactory(List<AbstractEquipment> equipments)
        {
            return false;
        }
        /// <summary>
        /// 备份至用户区
        /// </summary>
        /// <param name="equipments"></param>
        /// <returns></returns>
        public bool BackupToUser(List<AbstractEquipment> equipments)
        {
            return false;
        }
        /// <summary>
        /// 是否有备份数据
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        public bool IsHasBackupData(AbstractEquipment equipment)
        {
            return false;
        }
        public bool IsSupportBackup(AbstractEquipment equipment)
        {
            return false;
        }
        /// <summary>
        /// 还原工厂参数
        /// </summary>
        /// <param name="equipments"></param>
        /// <returns></returns>
        public bool RestoreFromFactory(List<AbstractEquipment> equipments)
        {
            return false;
        }
        /// <summary>
        /// 还原用户参数
        /// </summary>
        /// <param name="equipments"></param>
        /// <returns></returns>
        public bool RestoreFromUser(List<AbstractEquipment> equipments)
        {
            return false;
        }
    }

    /// <summary>
    /// Serial-link implementation. Every write sends a one-byte DataThree array to a scan-board
    /// address, and every status check reads bytes back from a single equipment item.
    /// </summary>
    public class BackupRestoreV3 : IBackupRestore
    {
        /// <summary>
        /// 备份数据到工厂区域
        /// </summary>
        /// <param name="equipments"></param>
        public bool BackupToFactory(List<AbstractEquipment> equipments)
        {
            // A null or empty list returns false before anything is sent.
            if (equipments == null || equipments.Count == 0)
            {
                return false;
            }

            // One request object is reused for both sends. Each step overwrites DataThree,
            // ScanboardAddr, Timeout and AfterTimeout before sending, so any step that leaves one
            // of them unset inherits the previous step's value.
            PackageRequestV3 packageRequest = new PackageRequestV3();
            packageRequest.DataThree    = new byte[1];                                          // 写入参数所占的字节数                       

            // First write: a zero byte to 0x01000095 with a 12000 ms receive timeout.
            packageRequest.ScanboardAddr    = 0x01000095;
            packageRequest.Timeout          = 12000;                                            // 设置接收超时(单位:ms)
            packageRequest.AfterTimeout     = 1000;                                             // 发送超时(单位:ms)

            // The last argument is read from SelectedEquipmentManager at every send, so a change
            // to that broadcast setting takes effect on the next send.
            PackageResult result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            // Each log entry records the address, the first data byte and whether the send
            // returned Success, and it is written before the result is acted on.
            LogHelper.WriteLog(new MsgInfo() { Caption = "备份数据到工厂区", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            // Second write, reached only after the first returned Success: 0xAA to 0x010000A8.
            packageRequest.DataThree = new byte[] { 0xAA };
            packageRequest.ScanboardAddr = 0x010000A8;
            // The receive timeout for this write comes from the calibration solid time of the
            // receiver card instance rather than from a fixed value.
            packageRequest.Timeout = ScanBoardAccessor.SendScanBoardParameters.Instance.Param.GetCalibrationSolidTime(Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance);  //回读数据时预设的指定的超时时间（ms）
            packageRequest.AfterTimeout = 1000;                                              // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "备份数据到工厂区", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            // The method returns the second send's result, so a failed second write returns false
            // even though the first write has already been applied.
            return result == PackageResult.Success;
        }
        /// <summary>
        /// 备份数据到用户区域
        /// </summary>
        /// <param name="equipments"></param>
        public bool BackupToUser(List<AbstractEquipment> equipments)
        {
            // Same guard as the factory backup: a null or empty list sends nothing.
            if (equipments == null || equipments.Count == 0)
            {
                return false;
            }

            PackageRequestV3 packageRequest = new PackageRequestV3();
            packageRequest.DataThree    = new byte[1];                                   // 写入参数所占的字节数                       

            // Six writes run in order, each only if the previous one returned Success: 0 then 0x0D
            // to 0x01000011, 0 to 0x010000A8, 0 to 0x01000004, 0 to 0x010000B0, and 0x01 to
            // 0x010000A4. Any failure returns false and leaves the earlier writes in place.
            packageRequest.ScanboardAddr = 0x01000011;
            packageRequest.Timeout = 21000;
            packageRequest.AfterTimeout = 1000;                                             // 发送超时(单位:ms)

            PackageResult result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "备份数据到应用区", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            // The same address is written a second time, now with 0x0D instead of the zero byte
            // sent just before.
            packageRequest.DataThree = new byte[] { 0x0D };
            packageRequest.ScanboardAddr = 0x01000011;
            packageRequest.Timeout = 21000;
            packageRequest.AfterTimeout = 1000;                                             // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "备份数据到应用区", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            // Like the factory backup's last write, this one takes its receive timeout from the
            // calibration solid time, while the other writes in this method use 21000 ms.
            packageRequest.DataThree = new byte[1];
            packageRequest.ScanboardAddr = 0x010000A8;
            packageRequest.AfterTimeout = 1000;                                             // 发送超时(单位:ms)
            packageRequest.Timeout = ScanBoardAccessor.SendScanBoardParameters.Instance.Param.GetCalibrationSolidTime(Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance);

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "备份数据到应用区", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            packageRequest.DataThree = new byte[1];
            packageRequest.ScanboardAddr = 0x01000004;
            packageRequest.Timeout = 21000;
            packageRequest.AfterTimeout = 1000;                                             // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "备份数据到应用区", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            packageRequest.DataThree = new byte[1];
            packageRequest.ScanboardAddr = 0x010000B0;
            packageRequest.Timeout = 21000;
            packageRequest.AfterTimeout = 1000;                                             // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "备份数据到应用区", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            packageRequest.DataThree = new byte[1] { 0x01 };
            packageRequest.ScanboardAddr = 0x010000A4;
            packageRequest.Timeout = 21000;
            packageRequest.AfterTimeout = 1000;                                             // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "备份数据到应用区", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            // Reached only when all six sends returned Success.
            return true;
        }
        /// <summary>
        /// 从工厂还原
        /// </summary>
        /// <param name="equipments"></param>
        public bool RestoreFromFactory(List<AbstractEquipment> equipments)
        {
            // A null or empty list returns false before any check or send.
            if (equipments == null || equipments.Count == 0)
            {
                return false;
            }

            // Checked against the first card only. A false result is logged and stops the restore
            // before anything is written.
            if (IsHasBackupData(equipments[0]) == false)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "从工厂区还原", Content = "无备份数据", ErrLevel = ErrLevel.Debug });
                return false;
            }

            // The verify step writes 0x01 to 0x010000E0 with a 21000 ms receive timeout, longer
            // than the 5000 ms used by the later writes.
            PackageRequestV3 packageRequest = new PackageRequestV3();
            packageRequest.DataThree        = new byte[1] { 0x01 };                                         // 写入参数所占的字节数                       
            packageRequest.ScanboardAddr    = 0x010000E0;
            packageRequest.Timeout          = 21000;                                                        //（该命令需要20秒的时候）
            packageRequest.AfterTimeout     = 1000;                                                         // 发送超时(单位:ms)

            // This send is logged, while the five writes after the status checks are not, so only
            // this step and the status reads appear in the debug log.
            PackageResult result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "1、一键校验命令（校验工厂区和灯板Flash）", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            // After the verify command is sent, the completion flag and the Flash check of the
            // first card alone decide whether the restore continues, even when several cards were
            // addressed.
            if (IsSuccess(equipments[0]) == false)
            {
                return false;
            }

            if (IsFlashSuccess(equipments[0]) == false)
            {
                return false;
            }

            // After both checks pass, five writes follow with 5000 ms receive and 500 ms send
            // timeouts: 0 to 0x01000096, 0x06 to 0x01000006, 0 to 0x01000007, 0 to 0x100000BA, and
            // 0x05 to 0x100001A4. Any failure returns false and keeps the earlier writes.
            packageRequest.DataThree = new byte[1];
            packageRequest.ScanboardAddr = 0x01000096;
            packageRequest.Timeout = 5000;
            packageRequest.AfterTimeout = 500;                                                              // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            if (result != PackageResult.Success)
            {
                return false;
            }

            packageRequest.DataThree = new byte[1] { 0x06 };
            packageRequest.ScanboardAddr = 0x01000006;
            packageRequest.Timeout = 5000;
            packageRequest.AfterTimeout = 500;                                                              // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            if (result != PackageResult.Success)
            {
                return false;
            }

            packageRequest.DataThree = new byte[1];
            packageRequest.ScanboardAddr = 0x01000007;
            packageRequest.Timeout = 5000;
            packageRequest.AfterTimeout = 500;                                                              // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            if (result != PackageResult.Success)
            {
                return false;
            }

            packageRequest.DataThree = new byte[1];
            packageRequest.ScanboardAddr = 0x100000BA;
            packageRequest.Timeout = 5000;
            packageRequest.AfterTimeout = 500;                                                              // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            if (result != PackageResult.Success)
            {
                return false;
            }

            packageRequest.DataThree = new byte[1] { 0x05 };
            packageRequest.ScanboardAddr = 0x100001A4;
            packageRequest.Timeout = 5000;
            packageRequest.AfterTimeout = 500;                                                              // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            if (result != PackageResult.Success)
            {
                return false;
            }
            // Reached only after the verify command, both status reads and all five writes
            // succeeded.
            return true;
        }
        /// <summary>
        /// 从用户还原
        /// </summary>
        /// <param name="equipments"></param>
        public bool RestoreFromUser(List<AbstractEquipment> equipments)
        {
            // Unlike the factory restore, this path makes no stored-data check; only a null or
            // empty list is refused.
            if (equipments == null || equipments.Count == 0)
            {
                return false;
            }

            PackageRequestV3 packageRequest = new PackageRequestV3();
            packageRequest.DataThree        = new byte[1];                                                  // 写入参数所占的字节数   											
            packageRequest.ScanboardAddr    = 0x01000010;                                                   // 将用户参数还原至用户参数 ， 备份还原开始 
            packageRequest.Timeout          = 12000;                                                        // （该命令需要10秒的时候）
            packageRequest.AfterTimeout     = 1000;                                                         // 发送超时(单位:ms)

            // A failed first send stops the restore before the second write.
            PackageResult result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "从用户区还原", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            if (result != PackageResult.Success)
            {
                return false;
            }

            // The second write, 0x07 to 0x01000006, uses shorter 5000 and 500 ms timeouts. The
            // factory restore writes 0x06 to the same address.
            packageRequest.DataThree = new byte[] { 0x07 };
            packageRequest.ScanboardAddr = 0x01000006;
            packageRequest.Timeout = 5000;
            packageRequest.AfterTimeout = 500;															    // 发送超时(单位:ms)

            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(packageRequest, false, equipments, false, 30000, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
            LogHelper.WriteLog(new MsgInfo() { Caption = "从用户区还原", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageRequest.DataThree[0], result == PackageResult.Success), ErrLevel = ErrLevel.Debug });
            // Reached only if the first write succeeded; the second write's result becomes the
            // return value.
            return result == PackageResult.Success;
        }
        /// <summary>
        /// 是否有备份数据
        /// </summary>
        /// <param name="equipment"></param>
        public bool IsHasBackupData(AbstractEquipment equipment)
        {
            return true;
        }
        /// <summary>
        /// Reads one byte at 0x02000230 from the given equipment. A failed read is logged and
        /// returns false; otherwise the bit test below gives the answer.
        /// </summary>
        public bool IsSupportBackup(AbstractEquipment equipment)
        {
            PackageRequestV3 packageRequest = new PackageRequestV3();
            packageRequest.ScanboardAddr    = 0x02000230;
            packageRequest.Length           = 1;
            PackageReadResult packageResult = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.ReadData(packageRequest, false, equipment, 30000);
            if (packageResult.State != PackageResult.Success)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "是否支持备份", Content = "读取备份功能列表失败", ErrLevel = ErrLevel.Debug });
                return false;
            }
            // The logged flag uses the same bit extraction as the return value, so the log line
            // and the result agree.
            LogHelper.WriteLog(new MsgInfo() { Caption = "是否支持备份", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageResult.Data[0], PrimitiveTypeOperation.ByteOperation.GetBitsValue(packageResult.Data[0], 2, 2) == 0x1), ErrLevel = ErrLevel.Debug });
            // Bit 2 of the byte read from 0x02000230 decides support.
            return PrimitiveTypeOperation.ByteOperation.GetBitsValue(packageResult.Data[0], 2, 2) == 0x1;
        }
        /// <summary>
        /// 操作完成状态标志
        /// </summary>
        /// <param name="equip"></param>
        private bool IsSuccess(AbstractEquipment equip)
        {
            // Reads one byte from a single card. Any value other than 0x5a, including the failure
            // value 0xa5, yields false.
            PackageRequestV3 packageRequest = new PackageRequestV3();
            packageRequest.ScanboardAddr = 0x020004ce; // 命令操作完成状态标志,成功为 0x5a，失败为 0xa5
            packageRequest.Length = 1;
            PackageReadResult packageResult = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.ReadData(packageRequest, false, equip, 30000);
            if (packageResult.State != PackageResult.Success)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "操作完成状态标志", Content = "读取状态失败0x020004ce", ErrLevel = ErrLevel.Debug });
                // Only a failed read shows the restore-failed error box. A read that succeeds with
                // a non-success flag returns false with nothing but the debug log entry.
                NovaMessageBox.ShowError(LangStrResource.ModeBase.GetLangStrEx("接收卡还原失败", "CabinetStr_RestoreFailed"));
                return false;
            }
            LogHelper.WriteLog(new MsgInfo() { Caption = "操作完成状态标志", Content = string.Format("addr={0}|data={1}|{2}", packageRequest.ScanboardAddr, packageResult.Data[0], packageResult.Data[0] == 0x5a), ErrLevel = ErrLevel.Debug });
            return packageResult.Data[0] == 0x5a;
        }
        /// <summary>
        /// flash状态标志
        /// </summary>
        /// <param name="equip"></param>
        /// <returns></returns>
        private bool IsFlashSuccess(AbstractEquipment equip)
        {
            // First reads two bytes at 0x03002002 whose product is the number of 16-byte records,
            // then reads that many records from 0x03003400 and checks each one.
            PackageRequestV3 packageRequest = new PackageRequestV3();
            packageRequest.ScanboardAddr = 0x03002002;
            packageRequest.Length = 2;
            PackageReadResult packageResult = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.ReadData(packageRequest, false, equip, 30000);
            if (packageResult.State != PackageResult.Success)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "操作完成状态标志", Content = "读取flash状态失败", ErrLevel = ErrLevel.Debug });
                return false;
            }
            // The address is switched before the length is known because the request object is
            // reused for the second read; Length is set only after recordCount is validated.
            packageRequest.ScanboardAddr = 0x03003400;
            // Example: Data {3, 4} gives 12 records, so the second read asks for 16 * 12 = 192
            // bytes. If either byte is 0 the count is 0, and the method returns false before the
            // second read.
            int recordCount = packageResult.Data[0] * packageResult.Data[1];
            if (recordCount == 0)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "操作完成状态标志", Content = "读取flash长度异常", ErrLevel = ErrLevel.Debug });
                return false;
            }
            // Length is set only after the zero check, so the second read never asks for an empty
            // block.
            packageRequest.Length = 16 * recordCount;
            packageResult = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.ReadData(packageRequest, false, equip, 30000);
            if (packageResult.State != PackageResult.Success)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "操作完成状态标志", Content = "读取flash校验状态失败", ErrLevel = ErrLevel.Debug });
                return false;
            }
            // The first failing record returns false, so a true result needs every record in the
            // block to pass.
            for (int i = 0; i < recordCount; i++)
            {
                // A record passes when bytes 0, 1 and 2 are each 5, byte 11 is 0x55 and byte 12 is
                // 0xAA; the record's other bytes are not checked.
                if ((packageResult.Data[i * 16] == 5) &&
                    (packageResult.Data[i * 16 + 1] == 5) &&
                    (packageResult.Data[i * 16 + 2] == 5) &&

                    (packageResult.Data[i * 16 + 12] == 0xAA) &&
                    (packageResult.Data[i * 16 + 11] == 0x55))
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
    }
}
