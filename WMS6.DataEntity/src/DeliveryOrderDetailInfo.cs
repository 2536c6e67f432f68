/*
 * Carries one delivery order detail line as a data contract in which every public property is a
 * [DataMember] whose accessors only read and write a private field, so a value read back is
 * exactly the value last assigned. The serializer writes only the marked properties, under their
 * property names, so renaming one changes what the other side of the contract sees. Quantities are
 * decimals and dates are DateTime values, so unset ones read as 0 and DateTime.MinValue rather
 * than null; only the string members can be null.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the DELIVERY_ORDER_DETAIL table.
    /// </summary>
    [DataContract]
    public class DeliveryOrderDetailInfo
    {
        /// <summary>
        /// AcceptQty and the other decimal quantities below default to 0, so a line that never had
        /// a quantity assigned cannot be told apart from one that recorded zero.
        /// </summary>
        private decimal accept_qty;
        [DataMember]
        public decimal AcceptQty
        {
            get { return accept_qty; }
            set { this.accept_qty = value; }
        }

        private decimal breakage_qty;
        [DataMember]
        public decimal BreakageQty
        {
            get { return breakage_qty; }
            set { this.breakage_qty = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate is a value type: an instance that was never filled, or incoming data that
        /// omits the member, leaves it at DateTime.MinValue rather than null, so callers that need
        /// "no date" must test for that value.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// DeliveryOrderID ties this line to its header; DeliveryOrderInfo holds the same field,
        /// and nothing in either class checks that the two match when lines are added to a header's
        /// DeliveryOrderDetailInfos list.
        /// </summary>
        private string delivery_order_id;
        [DataMember]
        public string DeliveryOrderID
        {
            get { return delivery_order_id; }
            set { this.delivery_order_id = value; }
        }

        private string extern_order_id;
        [DataMember]
        public string ExternOrderID
        {
            get { return extern_order_id; }
            set { this.extern_order_id = value; }
        }

        private string extern_order_line_id;
        [DataMember]
        public string ExternOrderLineID
        {
            get { return extern_order_line_id; }
            set { this.extern_order_line_id = value; }
        }

        /// <summary>
        /// IsActive is a string, not a bool, so any text the source supplies is accepted and null
        /// is possible; this class imposes no allowed set of values.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// LineID defaults to 0, so it is only meaningful alongside DeliveryOrderID once a caller
        /// has assigned it.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private decimal loading_qty;
        [DataMember]
        public decimal LoadingQty
        {
            get { return loading_qty; }
            set { this.loading_qty = value; }
        }

        private decimal lose_qty;
        [DataMember]
        public decimal LoseQty
        {
            get { return lose_qty; }
            set { this.lose_qty = value; }
        }

        /// <summary>
        /// OriginalQty sits beside LoadingQty, AcceptQty, RejectedQty, BreakageQty, LoseQty and
        /// PkgDemagedQty, but the class computes no totals or differences among them; any balance
        /// between these figures is kept by whatever code fills them.
        /// </summary>
        private decimal original_qty;
        [DataMember]
        public decimal OriginalQty
        {
            get { return original_qty; }
            set { this.original_qty = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        /// <summary>
        /// The member is serialized under the property's exact spelling, PkgDemagedQty, so both
        /// ends of the contract must use that spelling.
        /// </summary>
        private decimal pkg_demaged_qty;
        [DataMember]
        public decimal PkgDemagedQty
        {
            get { return pkg_demaged_qty; }
            set { this.pkg_demaged_qty = value; }
        }

        private decimal rejected_qty;
        [DataMember]
        public decimal RejectedQty
        {
            get { return rejected_qty; }
            set { this.rejected_qty = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        /// <summary>
        /// Status and DOD_Status further down are two independent strings; setting one does not
        /// touch the other.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        /// <summary>
        /// With no Order set on any [DataMember], the serializer emits members in ordinal name
        /// order, so Udf1 is followed by Udf10 and only then by Udf2.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string udf10;
        [DataMember]
        public string Udf10
        {
            get { return udf10; }
            set { this.udf10 = value; }
        }

        private string udf2;
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { this.udf2 = value; }
        }

        private string udf3;
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { this.udf3 = value; }
        }

        private string udf4;
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { this.udf4 = value; }
        }

        private string udf5;
        [DataMember]
        public string Udf5
        {
            get { return udf5; }
            set { this.udf5 = value; }
        }

        private string udf6;
        [DataMember]
        public string Udf6
        {
            get { return udf6; }
            set { this.udf6 = value; }
        }

        private string udf7;
        [DataMember]
        public string Udf7
        {
            get { return udf7; }
            set { this.udf7 = value; }
        }

        private string udf8;
        [DataMember]
        public string Udf8
        {
            get { return udf8; }
            set { this.udf8 = value; }
        }

        private string udf9;
        [DataMember]
        public string Udf9
        {
            get { return udf9; }
            set { this.udf9 = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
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
        /// Ordinal ordering puts uppercase before lowercase, so DOD_Status is written ahead of
        /// DeliveryOrderID ('O' sorts before 'e') even though it is declared last.
        /// </summary>
        private string dod_status;
        [DataMember]
        public string DOD_Status
        {
            get { return dod_status; }
            set { this.dod_status = value; }
        }
    }
}
