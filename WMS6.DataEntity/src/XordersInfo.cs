/*
 * Bundles an order's header values with its detail lines and pick rows, so they can cross a
 * service boundary as one DataContract object. Every value sits in a private field behind a
 * [DataMember] property that stores and returns it unchanged, with no checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// An X order with its lines and picks.
    /// </summary>
    [DataContract]
    public class XordersInfo
    {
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
        /// Holds whatever list reference the setter receives, without copying it. The field stays
        /// null until set, so callers must test for null before iterating.
        /// </summary>
        private List<XorderDetailInfo> x_order_detail_infos;
        [DataMember]
        public List<XorderDetailInfo> XOrderDetailInfos
        {
            get { return x_order_detail_infos; }
            set { this.x_order_detail_infos = value; }
        }

        /// <summary>
        /// Same null and reference rules as the detail list above.
        /// </summary>
        private List<XpickDetailInfo> xpick_detail_infos;
        [DataMember]
        public List<XpickDetailInfo> XpickDetailInfos
        {
            get { return xpick_detail_infos; }
            set { this.xpick_detail_infos = value; }
        }
    }
}
