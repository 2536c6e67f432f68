/*
 * Holds the owner-transfer report's filter values as eight plain string properties on a BaseQuery
 * subclass, so WCF's DataContractSerializer can carry them between client and service.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Under DataContract only members tagged DataMember are serialized, so the private fields
    /// travel only through their properties.
    /// </summary>
    [DataContract]
    public class OwnerTransferRptQueryEntity:BaseQuery
    {
        /// <summary>
        /// Backing fields start as null; no setter trims, validates or rejects empty input.
        /// </summary>
        private string _transferid;
        private string _fromownerid;
        private string _toownerid;
        private string _fromskuid;
        private string _fromdescr;
        private string _toskuid;
        private string _todescr;
        /// <summary>
        /// Kept as text, so date format and parsing are left to the code that reads it.
        /// </summary>
        private string _transferdate;

        [DataMember]
        public string TransferID
        {
            get { return _transferid; }
            set { _transferid = value; }
        }

        [DataMember]
        public string FromOwnerID
        {
            get { return _fromownerid; }
            set { _fromownerid = value; }
        }

        [DataMember]
        public string ToOwnerID
        {
            get { return _toownerid; }
            set { _toownerid = value; }
        }

        [DataMember]
        public string FromSkuID
        {
            get { return _fromskuid; }
            set { _fromskuid = value; }
        }

        [DataMember]
        public string FromDescr
        {
            get { return _fromdescr; }
            set { _fromdescr = value; }
        }


        /// <summary>
        /// The To properties mirror the From pair for the receiving side of the transfer.
        /// </summary>
        [DataMember]
        public string ToSkuID
        {
            get { return _toskuid; }
            set { _toskuid = value; }
        }

        [DataMember]
        public string ToDescr
        {
            get { return _todescr; }
            set { _todescr = value; }
        }

        [DataMember]
        public string TransferDate
        {
            get { return _transferdate; }
            set { _transferdate = value; }
        }
    }
}
