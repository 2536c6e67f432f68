/*
 * Filter values for a global inventory report, held as a data contract derived from BaseQuery so a
 * serializer can carry them between caller and service. Every property passes straight through to
 * its private field, with no validation, trimming or defaulting. The string filters stay null
 * until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContractAttribute]
    public class GlobalInventoryRptQueryEntity : BaseQuery
    {

        private string _SKU_ID;
        [DataMemberAttribute()]
        public string SKU_ID
        {
            get { return this._SKU_ID; }
            set { this._SKU_ID = value; }
        }



        private string _OWNER_ID;
        [DataMemberAttribute()]
        public string OWNER_ID
        {
            get { return this._OWNER_ID; }
            set { this._OWNER_ID = value; }
        }


        private string _DESCR;
        [DataMemberAttribute()]
        public string DESCR
        {
            get { return this._DESCR; }
            set { this._DESCR = value; }
        }

        private string _SKU_CLASS_ID;
        [DataMemberAttribute()]
        public string SKU_CLASS_ID
        {
            get { return this._SKU_CLASS_ID; }
            set { this._SKU_CLASS_ID = value; }
        }
        private string _EXTERNAL_LOT;
        [DataMemberAttribute()]
        public string EXTERNAL_LOT
        {
            get { return this._EXTERNAL_LOT; }
            set { this._EXTERNAL_LOT = value; }
        }
        /// <summary>
        /// RECEIPT_DATE and SHIPPED_DATE are plain strings, not DateTime, so no date format is
        /// checked or converted here.
        /// </summary>
        private string _RECEIPT_DATE;
        [DataMemberAttribute()]
        public string RECEIPT_DATE
        {
            get { return this._RECEIPT_DATE; }
            set { this._RECEIPT_DATE = value; }
        }
        private string _SHIPPED_DATE;
        [DataMemberAttribute()]
        public string SHIPPED_DATE
        {
            get { return this._SHIPPED_DATE; }
            set { this._SHIPPED_DATE = value; }
        }


        private string _VENDOR_ID;
        [DataMemberAttribute()]
        public string VENDOR_ID
        {
            get { return this._VENDOR_ID; }
            set { this._VENDOR_ID = value; }
        }

        /// <summary>
        /// WhID stays null until assigned. The getter returns the stored list itself, so items a
        /// caller adds to it change this query's filter.
        /// </summary>
        private List<string> _WhID;
        [DataMemberAttribute()]
        public List<string> WhID
        {
            get { return this._WhID; }
            set { this._WhID = value; }
        }

    }
}
