/*
 * Carries one export declaration header between layers as a WCF data contract, together with one
 * attachment object and a list of detail lines. Every public property is a [DataMember] that wraps
 * a private field with no logic, so DataContractSerializer writes the property values and never
 * the fields themselves. DeclarationsDate is a value type, so a header built without a date
 * serializes as DateTime.MinValue. The detail list starts null, and a header deserialized without
 * that element also leaves it null, so readers must check it before iterating.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the EXPORT_DECLARATIONS table.
    /// </summary>
    [DataContract]
    public class ExportDeclarationsInfo
    {
        /// <summary>
        /// A single AttachInfo object, not a collection, despite the plural name; the setter stores
        /// the reference it is given.
        /// </summary>
        private AttachInfo attachInfos;
        [DataMember]
        public AttachInfo AttachInfos
        {
            get { return attachInfos; }
            set { this.attachInfos = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime declarations_date;
        [DataMember]
        public DateTime DeclarationsDate
        {
            get { return declarations_date; }
            set { this.declarations_date = value; }
        }

        private string declarations_id;
        [DataMember]
        public string DeclarationsID
        {
            get { return declarations_id; }
            set { this.declarations_id = value; }
        }

        private string declarations_type;
        [DataMember]
        public string DeclarationsType
        {
            get { return declarations_type; }
            set { this.declarations_type = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// The property name starts lower-case, and with no Name on DataMember that exact spelling
        /// becomes the element name on the wire, so renaming it changes the contract for both
        /// sides.
        /// </summary>
        private List<ExportDeclarationsDetailInfo> _exportDeclarationsDetailInfos;
        [DataMember]
        public List<ExportDeclarationsDetailInfo> exportDeclarationsDetailInfos
        {
            get { return _exportDeclarationsDetailInfos; }
            set { this._exportDeclarationsDetailInfos = value; }
        }
    }
}
