/*
 * Carries receipt history values as a serializable data contract, with every value held as a
 * string in a private field and exposed through a plain get/set property. The DataContract and
 * DataMember attributes from System.Runtime.Serialization make each property part of the form the
 * DataContractSerializer writes and reads. No property validates, trims or converts what it
 * receives, so null, empty and non-numeric text are stored and returned unchanged. The class adds
 * only these members to whatever the base query type carries.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// The contract is opt-in, so only members marked DataMember are serialized; the backing fields
    /// carry no attribute and travel only through their properties. With no Name or Namespace
    /// given, the contract name is the class name and its namespace comes from the CLR namespace,
    /// so renaming or moving the class changes the serialized contract.
    /// </summary>
    [DataContract]
    public class ReceiptHistoryQueryEntity : WMS6.QueryEntity.BaseQuery
    {
        /// <summary>
        /// Nothing here sets a default, so reading an unset property returns null rather than an
        /// empty string.
        /// </summary>
        private string transID;
        private string receiptID;
        private string receiptLineID;
        private string skuID;
        private string ownerID;
        private string vendorID;
        private string packID;
        private string uom;
        private string lpn;
        private string lotID;
        private string loc;
        /// <summary>
        /// Quantities are text, so arithmetic needs parsing by the caller, and "10" and "10.0"
        /// compare as different values.
        /// </summary>
        private string receivedQty;
        private string condititonCode;
        private string status;
        private string completedQty;
        private string remainQty;
        private string allocatedQty;
        private string isPutAwayed;
        private string isGenPutAway;
        private string skuDescr;
        /// <summary>
        /// The ten lot attribute slots are independent strings with no link to each other or to
        /// LotID in this class.
        /// </summary>
        private string lotAttr01;
        private string lotAttr02;
        private string lotAttr03;
        private string lotAttr04;
        private string lotAttr05;
        private string lotAttr06;
        private string lotAttr07;
        private string lotAttr08;
        private string lotAttr09;
        private string lotAttr10;
        /// <summary>
        /// Dates are text too, so no format is enforced and each value is serialized exactly as
        /// assigned.
        /// </summary>
        private string produceDate;
        private string expiryDate;
        private string receiptDate;
        private string externalLot;

        /// <summary>
        /// With no Name or Order on DataMember, each property name becomes its element name. The
        /// serializer writes base-class members first, then these in alphabetical order rather than
        /// declaration order, for example AllocatedQty, then CompletedQty, then CondititonCode.
        /// </summary>
        [DataMember]
        public string TransID
        {
            get { return transID; }
            set { transID = value; }
        }

        [DataMember]
        public string ReceiptID
        {
            get { return receiptID; }
            set { receiptID = value; }
        }

        [DataMember]
        public string ReceiptLineID
        {
            get { return receiptLineID; }
            set { receiptLineID = value; }
        }

        [DataMember]
        public string SkuID
        {
            get { return skuID; }
            set { skuID = value; }
        }

        [DataMember]
        public string OwnerID
        {
            get { return ownerID; }
            set { ownerID = value; }
        }

        [DataMember]
        public string VendorID
        {
            get { return vendorID; }
            set { vendorID = value; }
        }

        [DataMember]
        public string PackID
        {
            get { return packID; }
            set { packID = value; }
        }

        [DataMember]
        public string Uom
        {
            get { return uom; }
            set { uom = value; }
        }

        [DataMember]
        public string Lpn
        {
            get { return lpn; }
            set { lpn = value; }
        }

        [DataMember]
        public string LotID
        {
            get { return lotID; }
            set { lotID = value; }
        }

        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { loc = value; }
        }

        [DataMember]
        public string ReceivedQty
        {
            get { return receivedQty; }
            set { receivedQty = value; }
        }

        /// <summary>
        /// The element name is this property name exactly as spelled, so both ends of the exchange
        /// must use this spelling for the value to bind.
        /// </summary>
        [DataMember]
        public string CondititonCode
        {
            get { return condititonCode; }
            set { condititonCode = value; }
        }

        [DataMember]
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        [DataMember]
        public string CompletedQty
        {
            get { return completedQty; }
            set { completedQty = value; }
        }

        [DataMember]
        public string RemainQty
        {
            get { return remainQty; }
            set { remainQty = value; }
        }

        [DataMember]
        public string AllocatedQty
        {
            get { return allocatedQty; }
            set { allocatedQty = value; }
        }

        /// <summary>
        /// Flags are strings rather than booleans, so any text is accepted and interpreting it is
        /// left to the caller.
        /// </summary>
        [DataMember]
        public string IsPutAwayed
        {
            get { return isPutAwayed; }
            set { isPutAwayed = value; }
        }

        [DataMember]
        public string IsGenPutAway
        {
            get { return isGenPutAway; }
            set { isGenPutAway = value; }
        }

        [DataMember]
        public string SkuDescr
        {
            get { return skuDescr; }
            set { skuDescr = value; }
        }

        [DataMember]
        public string LotAttr01
        {
            get { return lotAttr01; }
            set { lotAttr01 = value; }
        }

        [DataMember]
        public string LotAttr02
        {
            get { return lotAttr02; }
            set { lotAttr02 = value; }
        }

        [DataMember]
        public string LotAttr03
        {
            get { return lotAttr03; }
            set { lotAttr03 = value; }
        }

        [DataMember]
        public string LotAttr04
        {
            get { return lotAttr04; }
            set { lotAttr04 = value; }
        }

        [DataMember]
        public string LotAttr05
        {
            get { return lotAttr05; }
            set { lotAttr05 = value; }
        }

        [DataMember]
        public string LotAttr06
        {
            get { return lotAttr06; }
            set { lotAttr06 = value; }
        }

        [DataMember]
        public string LotAttr07
        {
            get { return lotAttr07; }
            set { lotAttr07 = value; }
        }

        [DataMember]
        public string LotAttr08
        {
            get { return lotAttr08; }
            set { lotAttr08 = value; }
        }

        [DataMember]
        public string LotAttr09
        {
            get { return lotAttr09; }
            set { lotAttr09 = value; }
        }

        [DataMember]
        public string LotAttr10
        {
            get { return lotAttr10; }
            set { lotAttr10 = value; }
        }

        [DataMember]
        public string ProduceDate
        {
            get { return produceDate; }
            set { produceDate = value; }
        }

        [DataMember]
        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }

        [DataMember]
        public string ReceiptDate
        {
            get { return receiptDate; }
            set { receiptDate = value; }
        }

        /// <summary>
        /// Being declared last does not make it last on the wire: alphabetical ordering places it
        /// between ExpiryDate and IsGenPutAway.
        /// </summary>
        [DataMember]
        public string ExternalLot
        {
            get { return externalLot; }
            set { externalLot = value; }
        }
    }
}
