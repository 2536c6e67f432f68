/*
 * Holds one LPN record as a flat data contract whose eighteen properties each wrap a private field
 * with no logic. Instances are built either empty and then filled property by property, or in one
 * call through the positional constructor, which routes every argument through the matching
 * setter. Only the properties carry DataMember, so serialization reads and writes through them
 * rather than through the fields.
 */
namespace WMS6.DataEntity {
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// With DataContractSerializer, members are matched by property name and, with no Order set,
    /// written alphabetically, so renaming a property changes the serialized form.
    /// </summary>
    [DataContract()]
    public class LpnInfo {
        private int rowID;
        private string whID;
        private string lpnID;
        private decimal qty;
        private string status;
        private string packID;
        private decimal putawayTi;
        private decimal putawayHi;
        private string ipskey;
        /// <summary>
        /// Kept as the caller's array reference; neither the setter nor the constructor copies it,
        /// so later changes to that array show through this object.
        /// </summary>
        private byte[] ts;
        private string createdBy;
        private DateTime createdDate;
        private string updatedBy;
        private DateTime updatedDate;
        private string docID;
        private string docType;
        /// <summary>
        /// Stored as a string rather than a Boolean, and its values are not checked here.
        /// </summary>
        private string isActive;
        private string externID;

        [DataMember()]
        public int RowID {
            get => this.rowID;
            set => this.rowID = value;
        }

        [DataMember()]
        public string WhID {
            get => this.whID;
            set => this.whID = value;
        }

        [DataMember()]
        public string LpnID {
            get => this.lpnID;
            set => this.lpnID = value;
        }

        [DataMember()]
        public decimal Qty {
            get => this.qty;
            set => this.qty = value;
        }

        [DataMember()]
        public string Status {
            get => this.status;
            set => this.status = value;
        }

        [DataMember()]
        public string PackID {
            get => this.packID;
            set => this.packID = value;
        }

        [DataMember()]
        public decimal PutawayTi {
            get => this.putawayTi;
            set => this.putawayTi = value;
        }

        [DataMember()]
        public decimal PutawayHi {
            get => this.putawayHi;
            set => this.putawayHi = value;
        }

        [DataMember()]
        public string Ipskey {
            get => this.ipskey;
            set => this.ipskey = value;
        }

        [DataMember()]
        public byte[] Ts {
            get => this.ts;
            set => this.ts = value;
        }

        [DataMember()]
        public string CreatedBy {
            get => this.createdBy;
            set => this.createdBy = value;
        }

        [DataMember()]
        public DateTime CreatedDate {
            get => this.createdDate;
            set => this.createdDate = value;
        }

        [DataMember()]
        public string UpdatedBy {
            get => this.updatedBy;
            set => this.updatedBy = value;
        }

        [DataMember()]
        public DateTime UpdatedDate {
            get => this.updatedDate;
            set => this.updatedDate = value;
        }

        [DataMember()]
        public string DocID {
            get => this.docID;
            set => this.docID = value;
        }

        [DataMember()]
        public string DocType {
            get => this.docType;
            set => this.docType = value;
        }

        [DataMember()]
        public string IsActive {
            get => this.isActive;
            set => this.isActive = value;
        }

        [DataMember()]
        public string ExternID {
            get => this.externID;
            set => this.externID = value;
        }

        /// <summary>
        /// Leaves strings and the byte array null, numbers zero and both dates at
        /// DateTime.MinValue; DataContractSerializer does not run this constructor when it
        /// deserializes.
        /// </summary>
        public LpnInfo() {
        }

        /// <summary>
        /// Arguments are purely positional and eleven of the eighteen are strings, so swapping two
        /// string arguments still compiles; the order follows the field declaration order and no
        /// parameter has a default.
        /// </summary>
        public LpnInfo(
                int rowid, 
                string wh_id, 
                string lpn_id, 
                decimal qty, 
                string status, 
                string pack_id, 
                decimal putaway_ti, 
                decimal putaway_hi, 
                string iPSKey, 
                byte[] ts, 
                string created_by, 
                DateTime created_date, 
                string updated_by, 
                DateTime updated_date, 
                string doc_id, 
                string doc_type, 
                string is_Active, 
                string extern_id) {
            // Every argument is stored as given, with no trimming, null checks or range checks on
            // the quantity or putaway values.
            RowID = rowid;
            WhID = wh_id;
            LpnID = lpn_id;
            Qty = qty;
            Status = status;
            PackID = pack_id;
            PutawayTi = putaway_ti;
            PutawayHi = putaway_hi;
            Ipskey = iPSKey;
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
            DocID = doc_id;
            DocType = doc_type;
            IsActive = is_Active;
            ExternID = extern_id;
        }
    }
}
