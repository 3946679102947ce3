// Stand-in for the maker's controller model library (namespace SI.ControllerMode), which can't be
// had; ReceivingCard is a plain stand-in for the receiving card device, holding its registers.
using System.Collections.Generic;

namespace SI.ControllerMode
{
    /// <summary>
    /// How the controller is connected.
    /// </summary>
    public enum EquipmentConnectionMode
    {
        ETHERNET,
        SOCKET,
        COM,
        UART
    }
}

namespace SI.ControllerMode.Equipment
{
    /// <summary>
    /// A piece of equipment on the link.
    /// </summary>
    public abstract class AbstractEquipment
    {
    }

    /// <summary>
    /// Stand-in receiving card: the bytes it holds, by register address.
    /// </summary>
    public class ReceivingCard : AbstractEquipment
    {
        /// <summary>
        /// The bytes the card holds, by address.
        /// </summary>
        public Dictionary<uint, byte> Registers { get; } = new Dictionary<uint, byte>();

        /// <summary>
        /// Whether the card answers on the link.
        /// </summary>
        public bool IsOnline { get; set; } = true;
    }
}
