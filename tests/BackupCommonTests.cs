using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using Singleton;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace BackUpRestoreAccessor.Tests
{
    /// <summary>
    /// The jobs of the library, called as a caller does, on stand-in cards. One class, so the
    /// shared stand-ins are used by one test at a time.
    /// </summary>
    public class BackupCommonTests
    {
        /// <summary>
        /// SetCommand must come after the mode is set, and the handler is read only after it, so
        /// the handler returned is the one picked for that mode.
        /// </summary>
        static IBackupRestore Select(EquipmentConnectionMode mode)
        {
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = mode;
            BackupCommon.Instance.SetCommand();
            return BackupCommon.Instance.BackupRestore;
        }

        static List<AbstractEquipment> Cards(byte completionFlag)
        {
            List<AbstractEquipment> cards = new List<AbstractEquipment>();
            for (int n = 0; n < 2; n++)
            {
                ReceivingCard card = new ReceivingCard();
                card.Registers[0x020004ce] = completionFlag;
                cards.Add(card);
            }
            return cards;
        }

        /// <summary>
        /// Gives the card one Flash verify record; it passes when first is 5.
        /// </summary>
        static void FlashRecord(AbstractEquipment card, byte first)
        {
            // Bytes 1 and 2 stay 5, and bytes 11 and 12 stay 0x55 and 0xAA; only byte 0 varies, so
            // first = 4 gives a record that fails the check.
            byte[] record = { first, 5, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0x55, 0xAA, 0, 0, 0 };
            Dictionary<uint, byte> registers = ((ReceivingCard)card).Registers;
            // Both count bytes are 1, so one 16-byte record is expected, written to 0x03003400
            // through 0x0300340F.
            registers[0x03002002] = 1;
            registers[0x03002003] = 1;
            for (uint i = 0; i < 16; i++)
            {
                registers[0x03003400 + i] = record[i];
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException when the address was never written, so checking a register
        /// the library skipped fails the test.
        /// </summary>
        static byte At(AbstractEquipment card, uint address)
        {
            return ((ReceivingCard)card).Registers[address];
        }

        [Fact]
        public void SetCommandPicksTheHandlerOfTheConnectionMode()
        {
            Assert.IsType<BackupRestoreV3>(Select(EquipmentConnectionMode.COM));
            Assert.IsType<BackupRestoreV3>(Select(EquipmentConnectionMode.UART));
            Assert.IsType<BackupRestoreV4>(Select(EquipmentConnectionMode.SOCKET));
            Assert.IsType<BackupRestoreV4>(Select(EquipmentConnectionMode.ETHERNET));
            // The loop above ends on ETHERNET, so this is the V4 handler, which answers false even
            // for cards whose flag is 0x5a.
            Assert.False(BackupCommon.Instance.BackupRestore.BackupToFactory(Cards(0x5a)));
        }

        [Fact]
        public void BackupToFactoryWritesTheFactoryFlagOnEveryCard()
        {
            List<AbstractEquipment> cards = Cards(0x5a);
            Assert.True(Select(EquipmentConnectionMode.COM).BackupToFactory(cards));
            Assert.All(cards, card => Assert.Equal(0xAA, At(card, 0x010000A8)));
        }

        [Fact]
        public void BackupToUserRunsEveryStepOnEveryCard()
        {
            List<AbstractEquipment> cards = Cards(0x5a);
            Assert.True(Select(EquipmentConnectionMode.COM).BackupToUser(cards));
            Assert.All(cards, card => Assert.Equal(0x0D, At(card, 0x01000011)));
            Assert.All(cards, card => Assert.Equal(0x01, At(card, 0x010000A4)));
        }

        [Fact]
        public void RestoreFromFactoryRunsToTheLastStepWhenTheFlagIsSet()
        {
            // Only card 0 gets flag 0x5a and a Flash record, yet the final check expects 0x05 on
            // both cards.
            List<AbstractEquipment> cards = Cards(0x00);
            ((ReceivingCard)cards[0]).Registers[0x020004ce] = 0x5a;
            FlashRecord(cards[0], 5);
            Assert.True(Select(EquipmentConnectionMode.COM).RestoreFromFactory(cards));
            Assert.All(cards, card => Assert.Equal(0x05, At(card, 0x100001A4)));
        }

        [Fact]
        public void RestoreFromUserWritesTheRestoreCommand()
        {
            List<AbstractEquipment> cards = Cards(0x5a);
            Assert.True(Select(EquipmentConnectionMode.COM).RestoreFromUser(cards));
            Assert.All(cards, card => Assert.Equal(0x07, At(card, 0x01000006)));

            List<AbstractEquipment> failed = Cards(0x5a);
            ((ReceivingCard)failed[1]).IsOnline = false;
            Assert.False(Select(EquipmentConnectionMode.COM).RestoreFromUser(failed));
            Assert.False(((ReceivingCard)failed[0]).Registers.ContainsKey(0x01000006));
        }

        [Fact]
        public void IsSupportBackupAnswersBit2OfTheFunctionByte()
        {
            List<AbstractEquipment> cards = Cards(0x5a);
            ((ReceivingCard)cards[0]).Registers[0x02000230] = 0x04;
            ((ReceivingCard)cards[1]).Registers[0x02000230] = 0xFB;
            IBackupRestore backupRestore = Select(EquipmentConnectionMode.COM);
            Assert.True(backupRestore.IsSupportBackup(cards[0]));
            Assert.False(backupRestore.IsSupportBackup(cards[1]));
        }

        [Fact]
        public void IsHasBackupDataAnswersTrueThroughV3()
        {
            Assert.True(Select(EquipmentConnectionMode.COM).IsHasBackupData(Cards(0x5a)[0]));
        }

        [Fact]
        public void BackupAndRestoreAnswerFalseForNoCardsAndForAnOfflineCard()
        {
            IBackupRestore backupRestore = Select(EquipmentConnectionMode.COM);
            // Each method group is bound to the one handler; each job then gets null, an empty
            // list, and a list whose second card is offline.
            List<Func<List<AbstractEquipment>, bool>> calls = new List<Func<List<AbstractEquipment>, bool>>
            {
                backupRestore.BackupToFactory, backupRestore.BackupToUser,
                backupRestore.RestoreFromFactory, backupRestore.RestoreFromUser
            };
            foreach (Func<List<AbstractEquipment>, bool> call in calls)
            {
                List<AbstractEquipment> cards = Cards(0x5a);
                ((ReceivingCard)cards[1]).IsOnline = false;
                Assert.False(call(null));
                Assert.False(call(new List<AbstractEquipment>()));
                Assert.False(call(cards));
            }
        }

        [Fact]
        public void RestoreFromFactoryStopsWhenTheFlagOrTheFlashCheckIsNotSuccess()
        {
            IBackupRestore backupRestore = Select(EquipmentConnectionMode.COM);
            // A completion flag other than 0x5a must stop the restore before it writes 0x01000096.
            List<AbstractEquipment> failed = Cards(0xa5);
            Assert.False(backupRestore.RestoreFromFactory(failed));
            Assert.False(((ReceivingCard)failed[0]).Registers.ContainsKey(0x01000096));

            List<AbstractEquipment> mismatched = Cards(0x5a);
            FlashRecord(mismatched[0], 4);
            Assert.False(backupRestore.RestoreFromFactory(mismatched));
            Assert.False(((ReceivingCard)mismatched[0]).Registers.ContainsKey(0x01000096));

            List<AbstractEquipment> unreadable = Cards(0x5a);
            ((ReceivingCard)unreadable[0]).Registers.Remove(0x020004ce);
            TextWriter error = Console.Error;
            StringWriter shown = new StringWriter();
            Console.SetError(shown);
            try
            {
                Assert.False(backupRestore.RestoreFromFactory(unreadable));
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.Contains("接收卡还原失败", shown.ToString());
            Assert.False(((ReceivingCard)unreadable[0]).Registers.ContainsKey(0x01000096));
        }

        [Fact]
        public void IsSupportBackupAnswersFalseWhenTheByteCannotBeRead()
        {
            // Cards sets no byte at 0x02000230, so the support byte cannot be read.
            Assert.False(Select(EquipmentConnectionMode.COM).IsSupportBackup(Cards(0x5a)[0]));
        }
    }
}
