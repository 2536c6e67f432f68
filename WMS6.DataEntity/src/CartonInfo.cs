/*
 * Holds carton master data as a plain WCF data contract: each value lives in a private field and
 * is exposed through a get/set property. Only the properties carry DataMember, so
 * DataContractSerializer reads and writes the properties, never the fields directly. Nothing
 * validates or converts a value on set.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CARTON table.
    /// </summary>
    [DataContract]
    public class CartonInfo
    {
        private string carton_group;
        [DataMember]
        public string CartonGroup
        {
            get { return carton_group; }
            set { this.carton_group = value; }
        }

        private string carton_id;
        [DataMember]
        public string CartonID
        {
            get { return carton_id; }
            set { this.carton_id = value; }
        }

        private string carton_type;
        [DataMember]
        public string CartonType
        {
            get { return carton_type; }
            set { this.carton_type = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// DateTime is a value type, so a carton built without setting CreatedDate holds
        /// DateTime.MinValue rather than null; the same holds for UpdatedDate.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string description;
        [DataMember]
        public string Description
        {
            get { return description; }
            set { this.description = value; }
        }

        /// <summary>
        /// IsActive is kept as a string, not a bool, so any text passes through unchanged; the
        /// property does no parsing.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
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
