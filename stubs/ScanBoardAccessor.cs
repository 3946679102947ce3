// Stand-in for the maker's scan-board access library (namespace ScanBoardAccessor), which can't be
// had: writes and reads the registers of the stand-in ReceivingCards. Timeouts and the other flags
// are taken and not waited on.
using System.Collections.Generic;
using Nova.DMLayer.Object;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;

namespace ScanBoardAccessor
{
    /// <summary>
    /// Entry point to the scan-board access.
    /// </summary>
    public class SendScanBoardParameters
    {
        /// <summary>
        /// The single instance.
        /// </summary>
        public static SendScanBoardParameters Instance { get; } = new SendScanBoardParameters();

        /// <summary>
        /// Sends and reads register data.
        /// </summary>
        public ScanBoardDataAccessor Accessor { get; } = new ScanBoardDataAccessor();

        /// <summary>
        /// Card parameters.
        /// </summary>
        public ScanBoardParam Param { get; } = new ScanBoardParam();
    }

    /// <summary>
    /// Sends and reads register data on the receiving cards.
    /// </summary>
    public class ScanBoardDataAccessor
    {
        /// <summary>
        /// Writes request.DataThree from request.ScanboardAddr on into every card of the list;
        /// answers Failed when a card is offline.
        /// </summary>
        public PackageResult SendData(PackageRequestV3 request, bool isAsync, List<AbstractEquipment> equipments, bool isBroadcast, int timeout, bool isSingleCardBoardCast)
        {
            PackageResult result = PackageResult.Success;
            foreach (ReceivingCard card in equipments)
            {
                if (!card.IsOnline)
                {
                    result = PackageResult.Failed;
                    continue;
                }
                for (int i = 0; i < request.DataThree.Length; i++)
                {
                    card.Registers[request.ScanboardAddr + (uint)i] = request.DataThree[i];
                }
            }
            return result;
        }

        /// <summary>
        /// Reads request.Length bytes of the card from request.ScanboardAddr on; the State is Failed
        /// when the card is offline or holds no byte at one of those addresses.
        /// </summary>
        public PackageReadResult ReadData(PackageRequestV3 request, bool isAsync, AbstractEquipment equipment, int timeout)
        {
            ReceivingCard card = (ReceivingCard)equipment;
            PackageReadResult result = new PackageReadResult { State = PackageResult.Failed };
            if (!card.IsOnline)
            {
                return result;
            }
            byte[] data = new byte[request.Length];
            for (int i = 0; i < data.Length; i++)
            {
                if (!card.Registers.TryGetValue(request.ScanboardAddr + (uint)i, out data[i]))
                {
                    return result;
                }
            }
            result.State = PackageResult.Success;
            result.Data = data;
            return result;
        }
    }

    /// <summary>
    /// Parameters of the receiving card models.
    /// </summary>
    public class ScanBoardParam
    {
        /// <summary>
        /// Answers the calibration solidify time in ms of the card model.
        /// </summary>
        public int GetCalibrationSolidTime(ReceiverCard receiverCard)
        {
            return receiverCard.CalibrationSolidTime;
        }
    }
}
