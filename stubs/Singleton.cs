// Stand-in for the maker's selection state (namespace Singleton), which can't be had: the
// connection mode and broadcast flag the caller selected.
using SI.ControllerMode;

namespace Singleton
{
    /// <summary>
    /// The equipment selection of the running program.
    /// </summary>
    public class SelectedEquipmentManager
    {
        /// <summary>
        /// The single instance.
        /// </summary>
        public static SelectedEquipmentManager Instance { get; } = new SelectedEquipmentManager();

        /// <summary>
        /// Connection mode of the selected equipment.
        /// </summary>
        public EquipmentConnectionMode SelectedEquipmentConnectionMode { get; set; }

        /// <summary>
        /// Whether writes are broadcast to the single card.
        /// </summary>
        public bool IsSingleCardBoardCast { get; set; }
    }
}
