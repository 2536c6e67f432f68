/*
 * Holds a transfer header and its lines as one data contract, so a single serialized object
 * carries the whole transfer, nested TransferDetailInfo objects included. The header repeats the
 * owner, transfer ID and date that each line also has. Nothing here copies or checks those values,
 * so keeping header and lines consistent is up to the code that fills them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A transfer header with its lines.
    /// </summary>
    [DataContract]
    public class TransferInfo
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
        /// The header Status is independent of each line's Status. Changing one does not update the
        /// other.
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

        private DateTime transfer_date;
        [DataMember]
        public DateTime TransferDate
        {
            get { return transfer_date; }
            set { this.transfer_date = value; }
        }

        /// <summary>
        /// The list is null until it is assigned. The serializer runs no constructor or initializer
        /// when reading, so a header whose list element is absent stays null. An empty element
        /// yields an empty list, so readers should treat null and empty both as "no lines".
        /// </summary>
        private List<TransferDetailInfo> transfer_detail_infos;
        [DataMember]
        public List<TransferDetailInfo> TransferDetailInfos
        {
            get { return transfer_detail_infos; }
            set { this.transfer_detail_infos = value; }
        }

        private string transfer_id;
        [DataMember]
        public string TransferID
        {
            get { return transfer_id; }
            set { this.transfer_id = value; }
        }

        /// <summary>
        /// TransferType is an unchecked string, not an enum, so unknown type values still
        /// deserialize without error.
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
    }
}
