/*
 * Carries one warehouse task as a flat data-contract object. It holds IDs for the task, order,
 * wave, list and source document, the from and to positions, quantities, timing, status text and
 * the users involved. Every property simply returns or stores its private field and is serialized
 * through its [DataMember] attribute. The class holds no logic, so pairs that look related, such
 * as FromLoc and LogicalFromLoc or UserID and UserIdOverride, are separate values that callers
 * must keep consistent.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the TASK_DETAIL table: one warehouse task with its source document, locations and user.
    /// </summary>
    [DataContract]
    public class TaskDetailInfo
    {
        private string case_id;
        [DataMember]
        public string CaseID
        {
            get { return case_id; }
            set { this.case_id = value; }
        }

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

        private string doc_id;
        [DataMember]
        public string DocID
        {
            get { return doc_id; }
            set { this.doc_id = value; }
        }

        /// <summary>
        /// DocLineID and OrderLineID are ints that default to 0, so 0 cannot be told apart from
        /// never set. The string IDs beside them default to null instead.
        /// </summary>
        private int doc_line_id;
        [DataMember]
        public int DocLineID
        {
            get { return doc_line_id; }
            set { this.doc_line_id = value; }
        }

        /// <summary>
        /// No check ties EndTime to StartTime. An EndTime never assigned reads as
        /// DateTime.MinValue, and an end earlier than the start is stored as given.
        /// </summary>
        private DateTime end_time;
        [DataMember]
        public DateTime EndTime
        {
            get { return end_time; }
            set { this.end_time = value; }
        }

        /// <summary>
        /// FinalToLoc, ToLoc and LogicalToLoc are three independent strings, and setting one leaves
        /// the others unchanged.
        /// </summary>
        private string final_to_loc;
        [DataMember]
        public string FinalToLoc
        {
            get { return final_to_loc; }
            set { this.final_to_loc = value; }
        }

        /// <summary>
        /// FromLoc and LogicalFromLoc are likewise stored separately, with no mapping between them
        /// in this class.
        /// </summary>
        private string from_loc;
        [DataMember]
        public string FromLoc
        {
            get { return from_loc; }
            set { this.from_loc = value; }
        }

        /// <summary>
        /// The LPN and transaction IDs come in from and to pairs, and none is copied to its
        /// partner, so if both sides should match, both must be assigned.
        /// </summary>
        private string from_lpn_id;
        [DataMember]
        public string FromLpnID
        {
            get { return from_lpn_id; }
            set { this.from_lpn_id = value; }
        }

        private string from_trans_id;
        [DataMember]
        public string FromTransID
        {
            get { return from_trans_id; }
            set { this.from_trans_id = value; }
        }

        /// <summary>
        /// HoldID and ReasonID are plain strings, and the class does not look them up or check that
        /// they exist.
        /// </summary>
        private string hold_id;
        [DataMember]
        public string HoldID
        {
            get { return hold_id; }
            set { this.hold_id = value; }
        }

        private string list_id;
        [DataMember]
        public string ListID
        {
            get { return list_id; }
            set { this.list_id = value; }
        }

        private string logical_from_loc;
        [DataMember]
        public string LogicalFromLoc
        {
            get { return logical_from_loc; }
            set { this.logical_from_loc = value; }
        }

        private string logical_to_loc;
        [DataMember]
        public string LogicalToLoc
        {
            get { return logical_to_loc; }
            set { this.logical_to_loc = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        /// <summary>
        /// Message01 to Message03 are three fixed slots rather than a collection. Adding a fourth
        /// needs a new field and property, which also adds a member to the serialized contract.
        /// </summary>
        private string message01;
        [DataMember]
        public string Message01
        {
            get { return message01; }
            set { this.message01 = value; }
        }

        private string message02;
        [DataMember]
        public string Message02
        {
            get { return message02; }
            set { this.message02 = value; }
        }

        private string message03;
        [DataMember]
        public string Message03
        {
            get { return message03; }
            set { this.message03 = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        private int order_line_id;
        [DataMember]
        public int OrderLineID
        {
            get { return order_line_id; }
            set { this.order_line_id = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string pick_detail_id;
        [DataMember]
        public string PickDetailID
        {
            get { return pick_detail_id; }
            set { this.pick_detail_id = value; }
        }

        private string pick_method;
        [DataMember]
        public string PickMethod
        {
            get { return pick_method; }
            set { this.pick_method = value; }
        }

        /// <summary>
        /// Priority and SourcePriority are strings, so any ordering by them compares text: "10"
        /// sorts before "9" unless callers convert.
        /// </summary>
        private string priority;
        [DataMember]
        public string Priority
        {
            get { return priority; }
            set { this.priority = value; }
        }

        /// <summary>
        /// Qty and UomQty are separate decimals with no conversion between them. For example, Qty
        /// 24 with UomQty 2 is stored as given, and whether that means 2 units of 12 is not checked
        /// here.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string reason_id;
        [DataMember]
        public string ReasonID
        {
            get { return reason_id; }
            set { this.reason_id = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string source_priority;
        [DataMember]
        public string SourcePriority
        {
            get { return source_priority; }
            set { this.source_priority = value; }
        }

        /// <summary>
        /// SourceType is stored apart from DocID and DocLineID, and nothing here checks that the
        /// three agree.
        /// </summary>
        private string source_type;
        [DataMember]
        public string SourceType
        {
            get { return source_type; }
            set { this.source_type = value; }
        }

        private DateTime start_time;
        [DataMember]
        public DateTime StartTime
        {
            get { return start_time; }
            set { this.start_time = value; }
        }

        /// <summary>
        /// Status and StatusMsg are independent strings, so changing Status does not clear or
        /// update StatusMsg.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string status_msg;
        [DataMember]
        public string StatusMsg
        {
            get { return status_msg; }
            set { this.status_msg = value; }
        }

        /// <summary>
        /// TaskDetailID is an ordinary settable string, with no generation or uniqueness check in
        /// this class.
        /// </summary>
        private string task_detail_id;
        [DataMember]
        public string TaskDetailID
        {
            get { return task_detail_id; }
            set { this.task_detail_id = value; }
        }

        /// <summary>
        /// TaskType is a free string, and no set of task types is defined or enforced here.
        /// </summary>
        private string task_type;
        [DataMember]
        public string TaskType
        {
            get { return task_type; }
            set { this.task_type = value; }
        }

        private string to_loc;
        [DataMember]
        public string ToLoc
        {
            get { return to_loc; }
            set { this.to_loc = value; }
        }

        private string to_lpn_id;
        [DataMember]
        public string ToLpnID
        {
            get { return to_lpn_id; }
            set { this.to_lpn_id = value; }
        }

        private string to_trans_id;
        [DataMember]
        public string ToTransID
        {
            get { return to_trans_id; }
            set { this.to_trans_id = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
        }

        private decimal uom_qty;
        [DataMember]
        public decimal UomQty
        {
            get { return uom_qty; }
            set { this.uom_qty = value; }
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
        /// UserID is returned as stored even when UserIdOverride is set, so any rule for which user
        /// applies must live in the code that reads both.
        /// </summary>
        private string user_id;
        [DataMember]
        public string UserID
        {
            get { return user_id; }
            set { this.user_id = value; }
        }

        private string user_id_override;
        [DataMember]
        public string UserIdOverride
        {
            get { return user_id_override; }
            set { this.user_id_override = value; }
        }

        private string user_position;
        [DataMember]
        public string UserPosition
        {
            get { return user_position; }
            set { this.user_position = value; }
        }

        private string wave_id;
        [DataMember]
        public string WaveID
        {
            get { return wave_id; }
            set { this.wave_id = value; }
        }

        /// <summary>
        /// WhID defaults to null like the other strings, and no member here filters or validates by
        /// it.
        /// </summary>
        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
