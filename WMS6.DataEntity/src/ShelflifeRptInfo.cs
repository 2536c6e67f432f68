/*
 * Holds one row of a shelf-life report as a data contract that DataContractSerializer can send
 * across a service boundary. Each private field backs one [DataMember] property, and only those
 * properties are serialized, under their property names. The 23-argument constructor fills most
 * fields through the property setters. SKU_CLASS_ID and the three paging values are left for
 * callers to set afterwards. No member checks or relates one value to another.
 */
namespace WMS6.DataEntity
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// With no Order set on any [DataMember], the serializer writes the members in alphabetical
    /// order of their property names. Renaming a property therefore changes both the element name
    /// and its position on the wire.
    /// </summary>
    [DataContract]
    public class ShelflifeRptInfo
    {
        private string ownerId;
        private string skuId;
        private string skuDescr;
        private string lot;
        /// <summary>
        /// Single precision keeps only about seven significant digits, so a quantity such as
        /// 16777217 is stored as 16777216.
        /// </summary>
        private float qty;
        private string skuClassId;
        private string isExpiry;
        private int expiryDayCount;
        private int shelfLife;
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
        /// Until they are assigned, the DateTime fields hold DateTime.MinValue, which is also what
        /// a report row shows for a date that was never set.
        /// </summary>
        private DateTime produceDate;
        private DateTime expiryDate;
        private string externalLot;
        private string vendorId;
        private DateTime exceptExpiryDate;
        /// <summary>
        /// The paging values are kept as strings and are not parsed or checked here. Neither
        /// constructor sets them.
        /// </summary>
        private string currentPage;
        private string totalPagesCount;
        private string totalRecordsCount;

        /// <summary>
        /// Leaves strings null, numbers zero and dates at DateTime.MinValue. DataContractSerializer
        /// does not run constructors when it deserializes, so any setup added here would not apply
        /// to objects read off the wire.
        /// </summary>
        public ShelflifeRptInfo()
        {
        }

        /// <summary>
        /// The arguments are positional, and twenty of the twenty-three are strings. Swapping two
        /// of them, such as two lot attributes, compiles and silently stores the values in the
        /// wrong fields. shelf_life comes last, after except_expiry_date, although its field is
        /// declared much earlier.
        /// </summary>
        public ShelflifeRptInfo(string ownerID, string skuID, string skuDescr, string lot, float qty, string isExpiry, int expiryDayCount, string lot_attr01, string lot_attr02, string lot_attr03, string lot_attr04, string lot_attr05, string lot_attr06, string lot_attr07, string lot_attr08, string lot_attr09, string lot_attr10, DateTime produce_date, DateTime expiry_date, string external_lot, string vendorID, DateTime except_expiry_date, int shelf_life)
        {
            // The constructor assigns through the properties rather than the fields, so any logic
            // later added to a setter also runs here.
            this.OWNER_ID = ownerID;
            this.SKU_ID = skuID;
            this.SKU_DESCR = skuDescr;
            this.LOT = lot;
            this.QTY = qty;
            this.IS_EXPIRY = isExpiry;
            this.EXPIRY_DAY_COUNT = expiryDayCount;
            this.LOT_ATTR01 = lot_attr01;
            this.LOT_ATTR02 = lot_attr02;
            this.LOT_ATTR03 = lot_attr03;
            this.LOT_ATTR04 = lot_attr04;
            this.LOT_ATTR05 = lot_attr05;
            this.LOT_ATTR06 = lot_attr06;
            this.LOT_ATTR07 = lot_attr07;
            this.LOT_ATTR08 = lot_attr08;
            this.LOT_ATTR09 = lot_attr09;
            this.LOT_ATTR10 = lot_attr10;
            this.PRODUCE_DATE = produce_date;
            this.EXPIRY_DATE = expiry_date;
            this.EXTERNAL_LOT = external_lot;
            this.VENDOR_ID = vendorID;
            this.EXCEPT_EXPIRY_DATE = except_expiry_date;
            this.SHELF_LIFE = shelf_life;
        }

        [DataMember]
        public string OWNER_ID
        {
            get { return this.ownerId; }
            set { this.ownerId = value; }
        }

        [DataMember]
        public string SKU_ID
        {
            get { return this.skuId; }
            set { this.skuId = value; }
        }

        [DataMember]
        public string SKU_DESCR
        {
            get { return this.skuDescr; }
            set { this.skuDescr = value; }
        }

        [DataMember]
        public string LOT
        {
            get { return this.lot; }
            set { this.lot = value; }
        }

        [DataMember]
        public float QTY
        {
            get { return this.qty; }
            set { this.qty = value; }
        }

        /// <summary>
        /// The constructor has no parameter for this value, so it stays null unless a caller sets
        /// it directly.
        /// </summary>
        [DataMember]
        public string SKU_CLASS_ID
        {
            get { return this.skuClassId; }
            set { this.skuClassId = value; }
        }

        /// <summary>
        /// Held as free text rather than a bool, so it carries whatever value the producer
        /// supplied, null included.
        /// </summary>
        [DataMember]
        public string IS_EXPIRY
        {
            get { return this.isExpiry; }
            set { this.isExpiry = value; }
        }

        /// <summary>
        /// This value is stored as given and nothing here keeps it consistent with EXPIRY_DATE or
        /// SHELF_LIFE.
        /// </summary>
        [DataMember]
        public int EXPIRY_DAY_COUNT
        {
            get { return this.expiryDayCount; }
            set { this.expiryDayCount = value; }
        }

        [DataMember]
        public int SHELF_LIFE
        {
            get { return this.shelfLife; }
            set { this.shelfLife = value; }
        }

        /// <summary>
        /// The ten lot attributes are passed through unchanged, with no format or length rule
        /// applied.
        /// </summary>
        [DataMember]
        public string LOT_ATTR01
        {
            get { return this.lotAttr01; }
            set { this.lotAttr01 = value; }
        }

        [DataMember]
        public string LOT_ATTR02
        {
            get { return this.lotAttr02; }
            set { this.lotAttr02 = value; }
        }

        [DataMember]
        public string LOT_ATTR03
        {
            get { return this.lotAttr03; }
            set { this.lotAttr03 = value; }
        }

        [DataMember]
        public string LOT_ATTR04
        {
            get { return this.lotAttr04; }
            set { this.lotAttr04 = value; }
        }

        [DataMember]
        public string LOT_ATTR05
        {
            get { return this.lotAttr05; }
            set { this.lotAttr05 = value; }
        }

        [DataMember]
        public string LOT_ATTR06
        {
            get { return this.lotAttr06; }
            set { this.lotAttr06 = value; }
        }

        [DataMember]
        public string LOT_ATTR07
        {
            get { return this.lotAttr07; }
            set { this.lotAttr07 = value; }
        }

        [DataMember]
        public string LOT_ATTR08
        {
            get { return this.lotAttr08; }
            set { this.lotAttr08 = value; }
        }

        [DataMember]
        public string LOT_ATTR09
        {
            get { return this.lotAttr09; }
            set { this.lotAttr09 = value; }
        }

        [DataMember]
        public string LOT_ATTR10
        {
            get { return this.lotAttr10; }
            set { this.lotAttr10 = value; }
        }

        /// <summary>
        /// Nothing enforces that PRODUCE_DATE is on or before EXPIRY_DATE. An unset date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime PRODUCE_DATE
        {
            get { return this.produceDate; }
            set { this.produceDate = value; }
        }

        [DataMember]
        public DateTime EXPIRY_DATE
        {
            get { return this.expiryDate; }
            set { this.expiryDate = value; }
        }

        [DataMember]
        public string EXTERNAL_LOT
        {
            get { return this.externalLot; }
            set { this.externalLot = value; }
        }

        [DataMember]
        public string VENDOR_ID
        {
            get { return this.vendorId; }
            set { this.vendorId = value; }
        }

        [DataMember]
        public DateTime EXCEPT_EXPIRY_DATE
        {
            get { return this.exceptExpiryDate; }
            set { this.exceptExpiryDate = value; }
        }

        /// <summary>
        /// Every row carries its own copy of the paging values, so a list of rows can hold
        /// differing values unless the producer sets them alike.
        /// </summary>
        [DataMember]
        public string CURRENTPAGE
        {
            get { return this.currentPage; }
            set { this.currentPage = value; }
        }

        [DataMember]
        public string TOTALPAGESCOUNT
        {
            get { return this.totalPagesCount; }
            set { this.totalPagesCount = value; }
        }

        /// <summary>
        /// This is a string, like the other paging values, so a consumer must parse it before doing
        /// arithmetic with it.
        /// </summary>
        [DataMember]
        public string TOTALRECORDSCOUNT
        {
            get { return this.totalRecordsCount; }
            set { this.totalRecordsCount = value; }
        }
    }
}
