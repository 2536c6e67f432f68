/*
 * Holds one printable outbound line as a WCF data contract. It carries item, unit and pack
 * identity, ordered and shipped quantities, weight and cube, vendor details, ten lot attribute
 * slots, produce and expiry dates and a SKU property string. Each of the twenty-seven private
 * fields is wrapped by a DataMember property, and because the attribute sits on the properties,
 * the serialized names are property names such as PackID and LotAttr01. Objects are filled either
 * property by property after the parameterless constructor, or all at once through the
 * twenty-seven-argument constructor, which routes every value through its setter.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity 
{
    [DataContract]
    public class PrintOutboundDetailInfo
    {
        private int _linE_ID;
        private string _skU_ID;
        private string _descr;
        private string _uoM_ID;
        private string _uoM_Descr;
        private string _paC_ID;
        /// <summary>
        /// Quantities use decimal, so ordered and shipped amounts keep exact decimal digits.
        /// Nothing here requires ShippedQty to stay within OriginalQty.
        /// </summary>
        private decimal _originaL_QTY;
        private decimal _shippeD_QTY;
        /// <summary>
        /// Weight and cube are single-precision floats, unlike the decimal quantities. A value such
        /// as 0.1 is stored only approximately and can show rounding when summed or printed.
        /// </summary>
        private float _grosS_WGT;
        private float _cubE;
        private string _remark;
        private string _externaL_LOT;
        private string _vendoR_ID;
        private string _vendoR_NAME;
        /// <summary>
        /// There are ten fixed lot attribute slots rather than a collection. Adding an eleventh
        /// needs a new field, a DataMember property and a constructor parameter.
        /// </summary>
        private string _lottablE01;
        private string _lottablE02;
        private string _lottablE03;
        private string _lottablE04;
        private string _lottablE05;
        private string _lottablE06;
        private string _lottablE07;
        private string _lottablE08;
        private string _lottablE09;
        private string _lottablE10;
        /// <summary>
        /// These are non-nullable DateTime values, so a line with no produce or expiry date still
        /// carries a value, DateTime.MinValue when left unset.
        /// </summary>
        private DateTime _producE_DATE;
        private DateTime _expirY_DATE;
        private string _skU_PROPERTY;

        [DataMember]
        public int LineID
        {
            get { return _linE_ID; }
            set { _linE_ID = value; }
        }
        [DataMember]
        public string SkuID
        {
            get { return _skU_ID; }
            set { _skU_ID = value; }
        }
        [DataMember]
        public string Descr
        {
            get { return _descr; }
            set { _descr = value; }
        }
        [DataMember]
        public string UomID
        {
            get { return _uoM_ID; }
            set { _uoM_ID = value; }
        }
        [DataMember]
        public string UomDescr
        {
            get { return _uoM_Descr; }
            set { _uoM_Descr = value; }
        }
        /// <summary>
        /// The serialized name PackID comes from this property, not from the field behind it.
        /// Renaming the property changes the contract seen by the other side.
        /// </summary>
        [DataMember]
        public string PackID
        {
            get { return _paC_ID; }
            set { _paC_ID = value; }
        }
        [DataMember]
        public decimal OriginalQty
        {
            get { return _originaL_QTY; }
            set { _originaL_QTY = value; }
        }
        [DataMember]
        public decimal ShippedQty
        {
            get { return _shippeD_QTY; }
            set { _shippeD_QTY = value; }
        }
        [DataMember]
        public float GrossWgt
        {
            get { return _grosS_WGT; }
            set { _grosS_WGT = value; }
        }
        [DataMember]
        public float Cube
        {
            get { return _cubE; }
            set { _cubE = value; }
        }
        [DataMember]
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        [DataMember]
        public string ExternalLot
        {
            get { return _externaL_LOT; }
            set { _externaL_LOT = value; }
        }
        [DataMember]
        public string VendorID
        {
            get { return _vendoR_ID; }
            set { _vendoR_ID = value; }
        }
        [DataMember]
        public string VendorName
        {
            get { return _vendoR_NAME; }
            set { _vendoR_NAME = value; }
        }
        [DataMember]
        public string LotAttr01
        {
            get { return _lottablE01; }
            set { _lottablE01 = value; }
        }
        [DataMember]
        public string LotAttr02
        {
            get { return _lottablE02; }
            set { _lottablE02 = value; }
        }
        [DataMember]
        public string LotAttr03
        {
            get { return _lottablE03; }
            set { _lottablE03 = value; }
        }
        [DataMember]
        public string LotAttr04
        {
            get { return _lottablE04; }
            set { _lottablE04 = value; }
        }
        [DataMember]
        public string LotAttr05
        {
            get { return _lottablE05; }
            set { _lottablE05 = value; }
        }
        [DataMember]
        public string LotAttr06
        {
            get { return _lottablE06; }
            set { _lottablE06 = value; }
        }
        [DataMember]
        public string LotAttr07
        {
            get { return _lottablE07; }
            set { _lottablE07 = value; }
        }
        [DataMember]
        public string LotAttr08
        {
            get { return _lottablE08; }
            set { _lottablE08 = value; }
        }
        [DataMember]
        public string LotAttr09
        {
            get { return _lottablE09; }
            set { _lottablE09 = value; }
        }
        [DataMember]
        public string LotAttr10
        {
            get { return _lottablE10; }
            set { _lottablE10 = value; }
        }
        [DataMember]
        public DateTime ProduceDate
        {
            get { return _producE_DATE; }
            set { _producE_DATE = value; }
        }
        [DataMember]
        public DateTime ExpiryDate
        {
            get { return _expirY_DATE; }
            set { _expirY_DATE = value; }
        }
        [DataMember]
        public string SkuProperty
        {
            get { return _skU_PROPERTY; }
            set { _skU_PROPERTY = value; }
        }

        /// <summary>
        /// Leaves the strings null, the numbers at zero and both dates at DateTime.MinValue until
        /// properties are set.
        /// </summary>
        public PrintOutboundDetailInfo()
        {
        }
        /// <summary>
        /// Parameters follow the field order, and many adjacent ones share a type: runs of strings,
        /// the two decimals, the two floats and the two dates. A swapped pair therefore compiles
        /// silently. For example, for a line ordered at 10 and shipped at 5, passing shippedQty
        /// before originalQty would store 5 as OriginalQty and 10 as ShippedQty.
        /// </summary>
        public PrintOutboundDetailInfo(int lineID, string skuID, string descr, string uomID, string uomdescr, string packID,
                                        decimal originalQty, decimal shippedQty, float grossWgt, float cube, string remark, string externalLot,
            string vendorID, string vendorName, string lotAttr01, string lotAttr02, string lotAttr03, string lotAttr04, string lotAttr05,
            string lotAttr06, string lotAttr07, string lotAttr08, string lotAttr09, string lotAttr10, DateTime produceDate, DateTime expiryDate,
            string skuProperty)
        {
            LineID = lineID;
            SkuID = skuID;
            Descr = descr;
            UomID = uomID;
            UomDescr = uomdescr;
            PackID = packID;
            OriginalQty = originalQty;
            ShippedQty = shippedQty;
            GrossWgt = grossWgt;
            Cube = cube;
            Remark = remark;
            ExternalLot = externalLot;
            VendorID = vendorID;
            VendorName = vendorName;
            LotAttr01 = lotAttr01;
            LotAttr02 = lotAttr02;
            LotAttr03 = lotAttr03;
            LotAttr04 = lotAttr04;
            LotAttr05 = lotAttr05;
            LotAttr06 = lotAttr06;
            LotAttr07 = lotAttr07;
            LotAttr08 = lotAttr08;
            LotAttr09 = lotAttr09;
            LotAttr10 = lotAttr10;
            ProduceDate = produceDate;
            ExpiryDate = expiryDate;
            SkuProperty = skuProperty;
        }
    }
}
