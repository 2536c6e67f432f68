/*
 * Carries one transport equipment record as a data contract: each value sits in a private field
 * behind a plain get/set property marked DataMember, so the serializer reads and writes the
 * properties, not the fields. No member checks or converts what it is given. The record ties an
 * equipment identifier to a carrier and an equipment type, and it carries created and updated
 * stamps.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A transport equipment (vehicle) of a carrier.
    /// </summary>
    [DataContract]
    public class TransportEquipmentInfo
    {
        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// A non-nullable DateTime, so a record whose date was never set carries DateTime.MinValue
        /// rather than null; the same holds for UpdatedDate.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string equipment_type_id;
        [DataMember]
        public string EquipmentTypeID
        {
            get { return equipment_type_id; }
            set { this.equipment_type_id = value; }
        }

        /// <summary>
        /// IsActive is a string, not a bool, so any text round-trips unchanged; which values count
        /// as active is decided by the code that reads it, not here.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string transport_equipment_id;
        [DataMember]
        public string TransportEquipmentID
        {
            get { return transport_equipment_id; }
            set { this.transport_equipment_id = value; }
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
