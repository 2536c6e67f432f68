/*
 * Holds the filters for the global inventory report broken down by warehouse, as a data contract
 * extending BaseQuery. Its string properties and its warehouse list are serialized under their
 * property names through DataMember, and each property only stores and returns its backing field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class GlobalInventoryWithWHRptQueryEntity : BaseQuery
    {
        private string _skuid;
        private string _ownerid;
        private string _skuclassid;
        private string _vendorId;
        /// <summary>
        /// Because _whId is a list, several warehouses can be given at once. It stays null until
        /// set, and the setter keeps the caller's list reference rather than a copy.
        /// </summary>
        private List<string> _whId;
        private string _externalLot;
        private string _showLot;

        [DataMember]
        public string SKU_ID
        {
            get { return _skuid; }
            set { _skuid = value; }
        }
        [DataMember]
        public string OWNER_ID
        {
            get { return _ownerid; }
            set { _ownerid = value; }
        }
        [DataMember]
        public string SKU_CLASS_ID
        {
            get { return _skuclassid; }
            set { _skuclassid = value; }
        }
        [DataMember]
        public string VENDOR_ID
        {
            get { return _vendorId; }
            set { _vendorId = value; }
        }

        [DataMember]
        public List<string> WhID
        {
            get { return _whId; }
            set { _whId = value; }
        }
        [DataMember]
        public string EXTENAL_LOT
        {
            // The serialized name is EXTENAL_LOT, exactly as spelled, so a sender must use that
            // name for this value to bind.
            get { return _externalLot; }
            set { _externalLot = value; }
        }
        [DataMember]
        public string SHOW_LOT
        {
            get { return _showLot; }
            set { _showLot = value; }
        }
    }
}
