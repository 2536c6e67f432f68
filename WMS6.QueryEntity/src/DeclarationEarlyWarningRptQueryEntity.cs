/*
 * Serializable query parameters for a report, kept as a data contract derived from BaseQuery; each
 * property only reads and writes its private backing field.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContractAttribute]
    public class DeclarationEarlyWarningRptQueryEntity : BaseQuery
    {
        private string _OwnerID;
        [DataMemberAttribute()]
        public string OwnerID
        {
            get { return this._OwnerID; }
            set { this._OwnerID = value; }
        }
        /// <summary>
        /// Being an int, Days is zero unless a caller sets it.
        /// </summary>
        private int _Days;
        [DataMemberAttribute()]
        public int Days
        {
            get { return this._Days; }
            set { this._Days = value; }
        }

    }
}
