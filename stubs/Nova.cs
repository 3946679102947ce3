// Stand-in for the maker's framework libraries (namespaces Nova.SampleFrameWork.Utilities and
// Nova.DMLayer.Object), which can't be had: bit operations and the receiving card model in use.

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// Operations on primitive values.
    /// </summary>
    public static class PrimitiveTypeOperation
    {
        /// <summary>
        /// Operations on bytes.
        /// </summary>
        public static class ByteOperation
        {
            /// <summary>
            /// Answers bits startBit..endBit of value, shifted down.
            /// </summary>
            public static byte GetBitsValue(byte value, int startBit, int endBit)
            {
                return (byte)((value >> startBit) & ((1 << (endBit - startBit + 1)) - 1));
            }
        }
    }
}

namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Description of a receiving card model.
    /// </summary>
    public class ReceiverCard
    {
        /// <summary>
        /// Time in ms the card takes to solidify calibration data.
        /// </summary>
        public int CalibrationSolidTime { get; set; }
    }

    /// <summary>
    /// Values fixed for the running program.
    /// </summary>
    public class CommonConstValue
    {
        /// <summary>
        /// The single instance.
        /// </summary>
        public static CommonConstValue Instance { get; } = new CommonConstValue();

        /// <summary>
        /// The receiving card model in use.
        /// </summary>
        public ReceiverCard ReceiverCardInstance { get; set; } = new ReceiverCard { CalibrationSolidTime = 20000 };
    }
}
