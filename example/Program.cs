using BackUpRestoreAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using Singleton;
using System;
using System.Collections.Generic;

namespace Example
{
    /// <summary>
    /// Backs up and restores two stand-in receiving cards as a caller of the library would.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// A Flash verify record that passes: bytes 0-2 are 5, byte 11 is 0x55, byte 12 is 0xAA.
        /// </summary>
        static readonly byte[] FlashRecord = { 5, 5, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0x55, 0xAA, 0, 0, 0 };

        /// <summary>
        /// Runs each call once and prints its answer.
        /// </summary>
        public static void Main()
        {
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.COM;
            IBackupRestore backupRestore = BackupCommon.Instance.BackupRestore;
            Console.WriteLine("handler: " + backupRestore.GetType().Name);

            List<AbstractEquipment> cards = new List<AbstractEquipment>();
            for (int n = 0; n < 2; n++)
            {
                ReceivingCard card = new ReceivingCard();
                card.Registers[0x020004ce] = 0x5a;          // completion flag: success
                card.Registers[0x03002002] = 1;             // Flash record count: 1 x 2 records
                card.Registers[0x03002003] = 2;
                for (uint i = 0; i < 2 * 16; i++)
                {
                    card.Registers[0x03003400 + i] = FlashRecord[i % 16];
                }
                card.Registers[0x02000230] = 0x04;          // backup function list: bit 2 set
                cards.Add(card);
            }

            Console.WriteLine("IsSupportBackup: " + backupRestore.IsSupportBackup(cards[0]));
            Console.WriteLine("IsHasBackupData: " + backupRestore.IsHasBackupData(cards[0]));
            Console.WriteLine("BackupToFactory: " + backupRestore.BackupToFactory(cards));
            Console.WriteLine("BackupToUser: " + backupRestore.BackupToUser(cards));
            Console.WriteLine("RestoreFromFactory: " + backupRestore.RestoreFromFactory(cards));
            Console.WriteLine("RestoreFromUser: " + backupRestore.RestoreFromUser(cards));
            Console.WriteLine("BackupToFactory, no cards: " + backupRestore.BackupToFactory(new List<AbstractEquipment>()));

            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.ETHERNET;
            BackupCommon.Instance.SetCommand();
            Console.WriteLine("handler: " + BackupCommon.Instance.BackupRestore.GetType().Name);
            Console.WriteLine("BackupToFactory: " + BackupCommon.Instance.BackupRestore.BackupToFactory(cards));
        }
    }
}
