/*
 * Gathers the filters for a shipment order report into one data contract derived from BaseQuery.
 * Every member is a string property with a DataMember attribute over a private field, so order
 * numbers, dates and lot attributes all travel as text with no parsing or validation in this
 * class. Members carry no Name or Order settings, so their contract names equal the property names
 * and DataContractSerializer writes the base class members first, then these in alphabetical
 * order.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// With no Name given on the attribute, the contract name is the class name, so renaming the
    /// class changes what the other side of the serialization must expect.
    /// </summary>
    [DataContract]
    public class ShipmentOrderRptQueryEntity:BaseQuery
    {
        private string _ORDER_ID;
        [DataMember]
        public string ORDER_ID
        {
            get { return _ORDER_ID; }
            set { _ORDER_ID = value; }
        }

        private string _EXTERN_ORDER_ID;
        [DataMember]
        public string EXTERN_ORDER_ID
        {
            get { return _EXTERN_ORDER_ID; }
            set { _EXTERN_ORDER_ID = value; }
        }

        /// <summary>
        /// The contract name is taken verbatim from the property, so EXTERNAL_ORDER_ID2 and
        /// EXTERN_ORDER_ID keep their different spellings on the wire; renaming either breaks
        /// callers built against the current contract.
        /// </summary>
        private string _EXTERNAL_ORDER_ID2;
        [DataMember]
        public string EXTERNAL_ORDER_ID2
        {
            get { return _EXTERNAL_ORDER_ID2; }
            set { _EXTERNAL_ORDER_ID2 = value; }
        }
        

        private string _OWNER_ID;
        [DataMember]
        public string OWNER_ID
        {
            get { return _OWNER_ID; }
            set { _OWNER_ID = value; }
        }

        private string _DESCR;
        [DataMember]
        public string DESCR
        {
            get { return _DESCR; }
            set { _DESCR = value; }
        }

        private string _TYPE;
        [DataMember]
        public string TYPE
        {
            get { return _TYPE; }
            set { _TYPE = value; }
        }

        /// <summary>
        /// The time range is two free-form strings; nothing checks their format or that
        /// StartDateTime is not later than EndDateTime, and either may be left null.
        /// </summary>
        private string _StartDateTime;
        [DataMember]
        public string StartDateTime
        {
            get { return _StartDateTime; }
            set { _StartDateTime = value; }
        }

        private string _EndDateTime;
        [DataMember]
        public string EndDateTime
        {
            get { return _EndDateTime; }
            set { _EndDateTime = value; }
        }

        /// <summary>
        /// Spelled SKUCLASS_ID here, unlike SKU_CLASS_ID in the other report query entities, so
        /// values copied between these contracts must be mapped by hand rather than by matching
        /// names.
        /// </summary>
        private string _SKUCLASS_ID;
        [DataMember]
        public string SKUCLASS_ID
        {
            get { return _SKUCLASS_ID; }
            set { _SKUCLASS_ID = value; }
        }

        private string _SKU_ID;
        [DataMember]
        public string SKU_ID
        {
            get { return _SKU_ID; }
            set { _SKU_ID = value; }
        }

        private string _CONSIGNEE_ID;
        [DataMember]
        public string CONSIGNEE_ID
        {
            get { return _CONSIGNEE_ID; }
            set { _CONSIGNEE_ID = value; }
        }

        /// <summary>
        /// The ten lot attributes are separate members rather than a collection; supporting another
        /// one means adding a new field and DataMember property, which changes the contract that
        /// both ends share.
        /// </summary>
        private string _LOT_ATTR01;
        [DataMember]
        public string LOT_ATTR01
        {
            get { return _LOT_ATTR01; }
            set { _LOT_ATTR01 = value; }
        }

        private string _LOT_ATTR02;
        [DataMember]
        public string LOT_ATTR02
        {
            get { return _LOT_ATTR02; }
            set { _LOT_ATTR02 = value; }
        }

        private string _LOT_ATTR03;
        [DataMember]
        public string LOT_ATTR03
        {
            get { return _LOT_ATTR03; }
            set { _LOT_ATTR03 = value; }
        }

        private string _LOT_ATTR04;
        [DataMember]
        public string LOT_ATTR04
        {
            get { return _LOT_ATTR04; }
            set { _LOT_ATTR04 = value; }
        }

        private string _LOT_ATTR05;
        [DataMember]
        public string LOT_ATTR05
        {
            get { return _LOT_ATTR05; }
            set { _LOT_ATTR05 = value; }
        }

        private string _LOT_ATTR06;
        [DataMember]
        public string LOT_ATTR06
        {
            get { return _LOT_ATTR06; }
            set { _LOT_ATTR06 = value; }
        }

        private string _LOT_ATTR07;
        [DataMember]
        public string LOT_ATTR07
        {
            get { return _LOT_ATTR07; }
            set { _LOT_ATTR07 = value; }
        }

        private string _LOT_ATTR08;
        [DataMember]
        public string LOT_ATTR08
        {
            get { return _LOT_ATTR08; }
            set { _LOT_ATTR08 = value; }
        }

        private string _LOT_ATTR09;
        [DataMember]
        public string LOT_ATTR09
        {
            get { return _LOT_ATTR09; }
            set { _LOT_ATTR09 = value; }
        }

        private string _LOT_ATTR10;
        [DataMember]
        public string LOT_ATTR10
        {
            get { return _LOT_ATTR10; }
            set { _LOT_ATTR10 = value; }
        }

        /// <summary>
        /// Production and expiry dates are text like the other filters, with no date type or range
        /// check.
        /// </summary>
        private string _PRODUCE_DATE;
        [DataMember]
        public string PRODUCE_DATE
        {
            get { return _PRODUCE_DATE; }
            set { _PRODUCE_DATE = value; }
        }

        private string _EXPIRY_DATE;
        [DataMember]
        public string EXPIRY_DATE
        {
            get { return _EXPIRY_DATE; }
            set { _EXPIRY_DATE = value; }
        }

        private string _EXTERNAL_LOT;
        [DataMember]
        public string EXTERNAL_LOT
        {
            get { return _EXTERNAL_LOT; }
            set { _EXTERNAL_LOT = value; }
        }
    }
}
