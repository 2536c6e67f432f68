/*
 * Holds the data for one putaway of received stock: the receipt line, item, owner, pack, lot and
 * quantity, and the source location and LPN it moves from to a target location. All seventeen
 * properties are DataMembers, so DataContractSerializer carries every one, and the class has no
 * logic beyond its two constructors.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class ReceiptPutawayInfo
    {
        [DataMember]
        public string TransID { get; set; }

        [DataMember]
        public string ReceiptID { get; set; }

        [DataMember]
        public string ReceiptLineID { get; set; }

        [DataMember]
        public string SkuID { get; set; }

        [DataMember]
        public string OwnerID { get; set; }

        [DataMember]
        public string Uom { get; set; }

        [DataMember]
        public string PackID { get; set; }

        [DataMember]
        public string FromLoc { get; set; }

        [DataMember]
        public string ToLoc { get; set; }

        [DataMember]
        public string Lpn { get; set; }
        
        [DataMember]
        public string Lot { get; set; }

        /// <summary>
        /// Decimal keeps fractional quantities exact, and the value is zero when unset.
        /// </summary>
        [DataMember]
        public decimal Qty { get; set; }

        /// <summary>
        /// The serialized member name comes from this spelling, so renaming the property changes
        /// the data contract.
        /// </summary>
        [DataMember]
        public string CondititonCode { get; set; }

        [DataMember]
        public string UpdatedBy { get; set; }

        [DataMember]
        public string WhID { get; set; }

        [DataMember]
        public string FromLpnID { get; set; }

        [DataMember]
        public string CaseID { get; set; }

        /// <summary>
        /// Strings stay null and Qty stays zero; deserialization does not run this constructor.
        /// </summary>
        public ReceiptPutawayInfo()
        {
        }

        /// <summary>
        /// Sixteen of the parameters are strings, so arguments passed in the wrong order still
        /// compile and silently fill the wrong properties.
        /// </summary>
        public ReceiptPutawayInfo(string transID, string receiptID, string receiptLineID, string skuID, string ownerID, string uom, string packID, string fromloc, string toloc, string lpn, string lot, decimal qty, string conditionCode, string updatedby, string whid, string fromlpnid, string caseid)
        {
            TransID = transID;
            ReceiptID = receiptID;
            ReceiptLineID = receiptLineID;
            SkuID = skuID;
            OwnerID = ownerID;
            Uom = uom;
            PackID = packID;
            FromLoc = fromloc;
            ToLoc = toloc;
            Lpn = lpn;
            Lot = lot;
            Qty = qty;
            CondititonCode = conditionCode;
            UpdatedBy = updatedby;
            WhID = whid;
            FromLpnID = fromlpnid;
            CaseID = caseid;
        }
    }
}
