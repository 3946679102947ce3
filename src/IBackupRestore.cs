using SI.ControllerMode.Equipment;
using System.Collections.Generic;

namespace BackUpRestoreAccessor
{
    /// <summary>
    /// Backup and restore of receiving card parameters over one protocol.
    /// </summary>
    public interface IBackupRestore
    {
        /// <summary>
        /// Backs up the parameters of the cards to the factory area.
        /// </summary>
        bool BackupToFactory(List<AbstractEquipment> equipments);

        /// <summary>
        /// Backs up the parameters of the cards to the user area.
        /// </summary>
        bool BackupToUser(List<AbstractEquipment> equipments);

        /// <summary>
        /// Restores the parameters of the cards from the factory area.
        /// </summary>
        bool RestoreFromFactory(List<AbstractEquipment> equipments);

        /// <summary>
        /// Restores the parameters of the cards from the user area.
        /// </summary>
        bool RestoreFromUser(List<AbstractEquipment> equipments);

        /// <summary>
        /// Whether the card holds backup data.
        /// </summary>
        bool IsHasBackupData(AbstractEquipment equipment);

        /// <summary>
        /// Whether the card supports backup.
        /// </summary>
        bool IsSupportBackup(AbstractEquipment equipment);
    }
}
