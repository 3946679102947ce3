// Stand-in for the maker's scan-board protocol libraries (namespaces ProtocalLibComomon and
// ThirdGenProtocolLib), which can't be had: the request and result types the accessor uses.

namespace ProtocalLibComomon
{
    /// <summary>
    /// Outcome of a send or read.
    /// </summary>
    public enum PackageResult
    {
        Success,
        Failed
    }

    /// <summary>
    /// Outcome of a read, with the bytes read.
    /// </summary>
    public class PackageReadResult
    {
        /// <summary>
        /// Whether the read succeeded.
        /// </summary>
        public PackageResult State { get; set; }

        /// <summary>
        /// The bytes read.
        /// </summary>
        public byte[] Data { get; set; }
    }
}

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// A register write or read on the receiving cards.
    /// </summary>
    public class PackageRequestV3
    {
        /// <summary>
        /// First register address.
        /// </summary>
        public uint ScanboardAddr { get; set; }

        /// <summary>
        /// Bytes to write from ScanboardAddr on.
        /// </summary>
        public byte[] DataThree { get; set; }

        /// <summary>
        /// Number of bytes to read.
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// Receive timeout in ms.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Send timeout in ms.
        /// </summary>
        public int AfterTimeout { get; set; }
    }
}
