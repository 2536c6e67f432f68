/*
 * Groups one owner transfer header with two child lists, its detail lines and its pick details,
 * together with the from and to owners, type, status, flags and audit stamps, all as serializable
 * data members. The class only holds the lists by reference and never creates them, so both stay
 * null until a caller assigns them, and any loop over them must handle null. Properties store and
 * return their backing fields unchanged. The header's owners, status and warehouse are not copied
 * to the lines or checked against them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// An owner transfer header with its lines and the picks allocated for it.
    /// </summary>
    [DataContract]
    public class OwnerTransferInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string from_owner_id;
        [DataMember]
        public string FromOwnerID
        {
            get { return from_owner_id; }
            set { this.from_owner_id = value; }
        }

        /// <summary>
        /// GenIsInCharges, GenOtCharges and IsActive are flags held as strings rather than bools,
        /// so their allowed values are not fixed here.
        /// </summary>
        private string gen_is_in_charges;
        [DataMember]
        public string GenIsInCharges
        {
            get { return gen_is_in_charges; }
            set { this.gen_is_in_charges = value; }
        }

        private string gen_ot_charges;
        [DataMember]
        public string GenOtCharges
        {
            get { return gen_ot_charges; }
            set { this.gen_ot_charges = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// Setting OwnerTransferDetailInfos replaces the whole list reference instead of merging
        /// with the list already held.
        /// </summary>
        private List<OwnerTransferDetailInfo> owner_transfer_detail_infos;
        [DataMember]
        public List<OwnerTransferDetailInfo> OwnerTransferDetailInfos
        {
            get { return owner_transfer_detail_infos; }
            set { this.owner_transfer_detail_infos = value; }
        }

        /// <summary>
        /// The header Status is an unchecked string, like the line Status, and nothing here derives
        /// it from the statuses of the lines.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string to_owner_id;
        [DataMember]
        public string ToOwnerID
        {
            get { return to_owner_id; }
            set { this.to_owner_id = value; }
        }

        /// <summary>
        /// TransferDate reads DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime transfer_date;
        [DataMember]
        public DateTime TransferDate
        {
            get { return transfer_date; }
            set { this.transfer_date = value; }
        }

        private string transfer_id;
        [DataMember]
        public string TransferID
        {
            get { return transfer_id; }
            set { this.transfer_id = value; }
        }

        /// <summary>
        /// TransferPickDetailInfos stays null until assigned, and its TransferPickDetailInfo
        /// elements are serialized as nested members of the header.
        /// </summary>
        private List<TransferPickDetailInfo> transfer_pick_detail_infos;
        [DataMember]
        public List<TransferPickDetailInfo> TransferPickDetailInfos
        {
            get { return transfer_pick_detail_infos; }
            set { this.transfer_pick_detail_infos = value; }
        }

        /// <summary>
        /// TransferType is free text with no fixed set of values in this class.
        /// </summary>
        private string transfer_type;
        [DataMember]
        public string TransferType
        {
            get { return transfer_type; }
            set { this.transfer_type = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
