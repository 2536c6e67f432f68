/*
 * Carries the filter values for one sales report request as a serializable data contract on top of
 * BaseQuery. It has six string members, each a DataMember property over a private field with no
 * checks, so whatever a caller sets, null or empty text included, is passed through unchanged.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class LPSaleReportQueryEntity : BaseQuery
    {
        private string _OWNER_ID;
        [DataMember]
        public string OWNER_ID
        {
            get { return _OWNER_ID; }
            set { _OWNER_ID = value; }
        }

        private string _SKU_CLASS_ID;
        [DataMember]
        public string SKU_CLASS_ID
        {
            get { return _SKU_CLASS_ID; }
            set { _SKU_CLASS_ID = value; }
        }

        private string _SKU_ID;
        [DataMember]
        public string SKU_ID
        {
            get { return _SKU_ID; }
            set { _SKU_ID = value; }
        }

        private string _DESCR;
        [DataMember]
        public string DESCR
        {
            get { return _DESCR; }
            set { _DESCR = value; }
        }

        /// <summary>
        /// Both date bounds are plain strings: nothing here parses them or checks that BEGIN_DATE
        /// precedes END_DATE.
        /// </summary>
        private string _BEGIN_DATE;
        [DataMember]
        public string BEGIN_DATE
        {
            get { return _BEGIN_DATE; }
            set { _BEGIN_DATE = value; }
        }

        private string _END_DATE;
        [DataMember]
        public string END_DATE
        {
            get { return _END_DATE; }
            set { _END_DATE = value; }
        }
        
    }
}
