/*
 * Carries one vanning header and its detail lines as a WCF data contract. Every property is a bare
 * getter and setter over its own private field, with no checks, defaults or derived values. Only
 * the properties carry [DataMember], so DataContractSerializer reads and writes them under the
 * property names rather than the snake_case field names. With no Order given, it emits them in
 * ordinal name order. Detail lines travel nested inside the header through VanningDetailInfos.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A vanning (container loading) header with its lines.
    /// </summary>
    [DataContract]
    public class VanningInfo
    {
        /// <summary>
        /// Renaming a property changes its serialized element name and breaks exchange with peers
        /// that expect the current name; renaming the private field has no such effect.
        /// </summary>
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// DateTime is a value type, so a header whose creation time was never set, or was absent
        /// from the incoming message, reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string external_order_id;
        [DataMember]
        public string ExternalOrderID
        {
            get { return external_order_id; }
            set { this.external_order_id = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        private string order_type;
        [DataMember]
        public string OrderType
        {
            get { return order_type; }
            set { this.order_type = value; }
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

        /// <summary>
        /// Unlike the audit dates, this one is a string, so the class neither parses nor checks its
        /// format.
        /// </summary>
        private string vanning_date;
        [DataMember]
        public string VanningDate
        {
            get { return vanning_date; }
            set { this.vanning_date = value; }
        }

        /// <summary>
        /// Starts as null, not an empty list. Callers must assign a list before adding lines, and a
        /// header sent without lines deserializes with this still null.
        /// </summary>
        private List<VanningDetailInfo> vanning_detail_infos;
        [DataMember]
        public List<VanningDetailInfo> VanningDetailInfos
        {
            get { return vanning_detail_infos; }
            set { this.vanning_detail_infos = value; }
        }

        private string vanning_id;
        [DataMember]
        public string VanningID
        {
            get { return vanning_id; }
            set { this.vanning_id = value; }
        }

        private string vanning_type;
        [DataMember]
        public string VanningType
        {
            get { return vanning_type; }
            set { this.vanning_type = value; }
        }
    }
}
