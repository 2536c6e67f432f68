/*
 * Holds a putaway record for one LpnID as a serializable data contract, with its ToLoc, FinalToLoc
 * and detail lines.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class RFPutawayInfo
    {
        private string _LpnID;
        /// <summary>
        /// Only properties marked DataMember are serialized, so the private backing fields are not
        /// part of the contract.
        /// </summary>
        [DataMember]
        public string LpnID
        {
            get { return _LpnID; }
            set { _LpnID = value; }
        }
        private string _ToLoc;
        [DataMember]
        public string ToLoc
        {
            get { return _ToLoc; }
            set { _ToLoc = value; }
        }

        private string _FinalToLoc;
        [DataMember]
        public string FinalToLoc
        {
            get { return _FinalToLoc; }
            set { _FinalToLoc = value; }
        }

        /// <summary>
        /// Neither constructor sets this list, so it stays null until it is assigned, and callers
        /// must check it before iterating.
        /// </summary>
        private List<RFPutawayDetailInfo> _RFPutawayDetailInfos;

        [DataMember]
        public List<RFPutawayDetailInfo> RFPutawayDetailInfos
        {
            get { return _RFPutawayDetailInfos; }
            set { _RFPutawayDetailInfos = value; }
        }


        public RFPutawayInfo()
        { }

        public RFPutawayInfo(string lpnid, string toloc, string finaltoloc)
        {
            this.LpnID = lpnid;
            this.ToLoc = toloc;
            this.FinalToLoc = finaltoloc;
        }
    }
}
