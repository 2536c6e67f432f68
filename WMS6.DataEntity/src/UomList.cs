/*
 * Describes a unit of measure by ID, description and quantity as a data contract; the
 * three-argument constructor sets every member, while the parameterless one leaves both strings
 * null and the quantity zero.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class UomList
    {
        private string _uomID;
        private string _uomDescr;
        private float _uomQty;

        [DataMember]
        public string UomID
        {
            get { return _uomID; }
            set { _uomID = value; }
        }

        [DataMember]
        public string UomDescr
        {
            get { return _uomDescr; }
            set { _uomDescr = value; }
        }

        /// <summary>
        /// Single-precision float keeps about seven significant digits, so 12345678.9 is stored as
        /// 12345679.
        /// </summary>
        [DataMember]
        public float UomQty
        {
            get { return _uomQty; }
            set { _uomQty = value; }
        }

        public UomList()
        {
        }

        public UomList(string uomID, string uomDescr, float uomQty)
        {
            this.UomID = uomID;
            this.UomDescr = uomDescr;
            this.UomQty = uomQty;
        }
    }
}
