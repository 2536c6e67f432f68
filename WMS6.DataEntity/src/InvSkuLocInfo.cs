/*
 * Carries one row of per-SKU, per-location inventory and replenishment settings as a data-contract
 * object, so its properties can travel through DataContractSerializer. It holds no logic:
 * quantities are decimals, the three allow flags are ints, and the full constructor only copies
 * each argument into the matching property. Either build it empty and set properties one by one,
 * or pass every value positionally to the full constructor.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only members tagged DataMember are serialized under DataContract; every property here
    /// carries the tag, so the whole row is sent.
    /// </summary>
    [DataContract]
    public class InvSkuLocInfo
    {
        [DataMember]
        public int RowID { get; set; }
        [DataMember]
        public string WhID { get; set; }
        [DataMember]
        public string OwnerID { get; set; }
        [DataMember]
        public string SkuID { get; set; }
        [DataMember]
        public string Loc { get; set; }
        /// <summary>
        /// Qty, AllocatedQty, PickedQty, ExpectedQty and QtyPickInprocess are independent decimals;
        /// nothing in this class keeps them consistent with each other.
        /// </summary>
        [DataMember]
        public decimal Qty { get; set; }
        [DataMember]
        public decimal AllocatedQty { get; set; }
        [DataMember]
        public decimal PickedQty { get; set; }
        [DataMember]
        public decimal ExpectedQty { get; set; }
        [DataMember]
        public decimal QtyPickInprocess { get; set; }
        [DataMember]
        public decimal QtyLocationLimit { get; set; }//库位限制（最大）量
        [DataMember]
        public decimal QtyLocationMinimum { get; set; }//库位限制（最小）量
        [DataMember]
        public decimal QtyReplenishmentOverride { get; set; }
        [DataMember]
        public string ReplenishmentPriority { get; set; }
        [DataMember]
        public decimal ReplenishmentSeverity { get; set; }
        [DataMember]
        public decimal ReplenishmentCasecnt { get; set; }
        [DataMember]
        public string LocationType { get; set; }
        [DataMember]
        public string LocationUom { get; set; }
        [DataMember]
        public string ReplenishmentUom { get; set; }
        [DataMember]
        public decimal ReplenishmentQty { get; set; }
        [DataMember]
        public string TodoUser { get; set; }
        /// <summary>
        /// These flags are plain ints rather than bools, and the class checks no range, so any
        /// value supplied is kept as is.
        /// </summary>
        [DataMember]
        public int AllowReplenishFromCasepick { get; set; }
        [DataMember]
        public int AllowReplenishFromBulk { get; set; }
        [DataMember]
        public int AllowReplenishFromPiecepick { get; set; }
        [DataMember]
        public string OptBatchid { get; set; }
        [DataMember]
        public string OptSequence { get; set; }
        [DataMember]
        public string OptAddDelFlag { get; set; }
        /// <summary>
        /// Ts is an array held by reference, so the constructor stores the caller's array and later
        /// changes to it show through this object.
        /// </summary>
        [DataMember]
        public byte[] Ts { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// DateTime is a value type, so an object built with the empty constructor holds
        /// DateTime.MinValue here and in UpdatedDate, never null.
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedDate { get; set; }
        /// <summary>
        /// LocationTypeD and ReplenishmentUomD are separate strings from LocationType and
        /// ReplenishmentUom; nothing here derives one from the other.
        /// </summary>
        [DataMember]
        public string LocationTypeD { get; set; }
        [DataMember]
        public string ReplenishmentUomD { get; set; }

        /// <summary>
        /// Leaves every string and Ts null and every number zero; DataContractSerializer does not
        /// run constructors when it deserializes.
        /// </summary>
        public InvSkuLocInfo()
        {
        }

        /// <summary>
        /// Arguments follow the property order except at the end, where replenishment_uom_d comes
        /// before location_type_d, the reverse of the property declarations; passing those two in
        /// property order would swap their values.
        /// </summary>
        public InvSkuLocInfo(
            int rowid,
             string wh_id,
             string owner_id,
            string sku_id,
            string loc,
            decimal qty, decimal allocated_qty,
            decimal picked_qty, decimal expected_qty,
            decimal qty_pick_inprocess,
            decimal qty_location_limit,
            decimal qty_location_minimum,
            decimal qty_replenishment_override,
            string replenishment_priority,
            decimal replenishment_severity,
            decimal replenishment_casecnt,
            string location_type,
            string location_uom,
            string replenishment_uom,
            decimal replenishment_qty,
            string todo_user,
            int allow_replenish_from_casepick,
            int allow_replenish_from_bulk,
            int allow_replenish_from_piecepick,
            string opt_batchid,
            string opt_sequence,
            string opt_add_del_flag,
            byte[] ts,
            string created_by,
            DateTime created_date,
            string updated_by,
            DateTime updated_date,
            string replenishment_uom_d,
            string location_type_d
        )
        {
            RowID = rowid;
            WhID = wh_id;
            OwnerID = owner_id;
            SkuID = sku_id;
            Loc = loc;
            Qty = qty; AllocatedQty = allocated_qty;
            PickedQty = picked_qty; ExpectedQty = expected_qty;
            QtyPickInprocess = qty_pick_inprocess;
            QtyLocationLimit = qty_location_limit;
            QtyLocationMinimum = qty_location_minimum;
            QtyReplenishmentOverride = qty_replenishment_override;
            ReplenishmentPriority = replenishment_priority;
            ReplenishmentSeverity = replenishment_severity;
            ReplenishmentCasecnt = replenishment_casecnt;
            LocationType = location_type;
            LocationUom = location_uom;
            ReplenishmentUom = replenishment_uom;
            ReplenishmentQty =replenishment_qty;
            TodoUser = todo_user;
            AllowReplenishFromCasepick = allow_replenish_from_casepick;
            AllowReplenishFromBulk = allow_replenish_from_bulk;
            AllowReplenishFromPiecepick = allow_replenish_from_piecepick;
            OptBatchid = opt_batchid;
            OptSequence = opt_sequence;
            OptAddDelFlag = opt_add_del_flag;
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
            ReplenishmentUomD = replenishment_uom_d;
            LocationTypeD = location_type_d;
        }
    }
}
