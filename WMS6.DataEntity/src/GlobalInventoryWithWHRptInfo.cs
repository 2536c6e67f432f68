/*
 * Holds one row of a per-warehouse inventory report: warehouse, owner, SKU and class identifiers,
 * quantities split by condition, vendor and lot details, cube and weight totals, and dates. Each
 * property simply reads and writes its backing field and is marked for DataContract serialization.
 * No quantity is derived or checked here, so OkInvQty, AllocatedQty and the rest hold whatever the
 * caller supplies. Callers either set properties one by one after the empty constructor or pass
 * all 22 values to the full constructor.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized, so the public properties
    /// go on the wire and the private backing fields do not.
    /// </summary>
    [DataContract]
    public class GlobalInventoryWithWHRptInfo
    {
        string whID;

        [DataMember]
        public string WhID
        {
            get { return whID; }
            set { whID = value; }
        }
        string ownerID;

        [DataMember]
        public string OwnerID
        {
            get { return ownerID; }
            set { ownerID = value; }
        }
        string skuID;

        [DataMember]
        public string SkuID
        {
            get { return skuID; }
            set { skuID = value; }
        }
        string skuDescr;

        [DataMember]
        public string SkuDescr
        {
            get { return skuDescr; }
            set { skuDescr = value; }
        }
        string skuDescr2;

        [DataMember]
        public string SkuDescr2
        {
            get { return skuDescr2; }
            set { skuDescr2 = value; }
        }
        string skuClassID;

        [DataMember]
        public string SkuClassID
        {
            get { return skuClassID; }
            set { skuClassID = value; }
        }
        string skuClassDescr;

        [DataMember]
        public string SkuClassDescr
        {
            get { return skuClassDescr; }
            set { skuClassDescr = value; }
        }
        /// <summary>
        /// Quantities are decimal, so sums over many report rows keep exact base-10 values, unlike
        /// the float cube and weight totals further down.
        /// </summary>
        decimal invQty;

        [DataMember]
        public decimal InvQty
        {
            get { return invQty; }
            set { invQty = value; }
        }
        string uomID;

        [DataMember]
        public string UomID
        {
            get { return uomID; }
            set { uomID = value; }
        }
        decimal okQty;

        [DataMember]
        public decimal OkQty
        {
            get { return okQty; }
            set { okQty = value; }
        }
        decimal damageQty;

        [DataMember]
        public decimal DamageQty
        {
            get { return damageQty; }
            set { damageQty = value; }
        }
        decimal badQty;

        [DataMember]
        public decimal BadQty
        {
            get { return badQty; }
            set { badQty = value; }
        }
        decimal holdQty;

        [DataMember]
        public decimal HoldQty
        {
            get { return holdQty; }
            set { holdQty = value; }
        }
        decimal allocatedQty;

        [DataMember]
        public decimal AllocatedQty
        {
            get { return allocatedQty; }
            set { allocatedQty = value; }
        }
        decimal okInvQty;

        [DataMember]
        public decimal OkInvQty
        {
            get { return okInvQty; }
            set { okInvQty = value; }
        }
        string vendorID;

        [DataMember]
        public string VendorID
        {
            get { return vendorID; }
            set { vendorID = value; }
        }
        string externalLot;

        [DataMember]
        public string ExternalLot
        {
            get { return externalLot; }
            set { externalLot = value; }
        }
        /// <summary>
        /// DateTime is a value type, so an unset date reads as DateTime.MinValue rather than null,
        /// and the serializer still writes that value out.
        /// </summary>
        DateTime produceDate;

        [DataMember]
        public DateTime ProduceDate
        {
            get { return produceDate; }
            set { produceDate = value; }
        }
        /// <summary>
        /// float keeps about seven significant digits, so large cube or weight totals can round,
        /// and values converted to decimal may not match exactly.
        /// </summary>
        float totalCube;

        [DataMember]
        public float TotalCube
        {
            get { return totalCube; }
            set { totalCube = value; }
        }
        float totalWgt;

        [DataMember]
        public float TotalWgt
        {
            get { return totalWgt; }
            set { totalWgt = value; }
        }
        DateTime inboundDate;

        [DataMember]
        public DateTime InboundDate
        {
            get { return inboundDate; }
            set { inboundDate = value; }
        }
        DateTime outboundDate;

        [DataMember]
        public DateTime OutboundDate
        {
            get { return outboundDate; }
            set { outboundDate = value; }
        }

        /// <summary>
        /// Fields start at their defaults: strings null, numbers zero, dates DateTime.MinValue.
        /// DataContractSerializer does not run this constructor when it deserializes, so any setup
        /// added here would be skipped on that path.
        /// </summary>
        public GlobalInventoryWithWHRptInfo()
        {

        }

        /// <summary>
        /// Arguments are matched only by position, and long runs share a type (six decimals in a
        /// row, several strings), so swapped arguments still compile and silently land in the wrong
        /// property.
        /// </summary>
        public GlobalInventoryWithWHRptInfo(string wh_id, string owner_id, string sku_id, string sku_descr, string sku_descr2, string sku_class_id, string sku_class_descr, decimal inv_qty, string uom_id, decimal ok_qty, decimal damage_qty
            , decimal bad_qty, decimal hold_qty, decimal allocated_qty, decimal ok_inv_qty, string vendor_id, string external_lot, DateTime produce_date, float total_cube, float total_wgt, DateTime inbound_date, DateTime outbound_date)
        {
            // Values are assigned through the property setters in parameter order, and each setter
            // only stores its value.
            this.WhID = wh_id;
            this.OwnerID = owner_id;
            this.SkuID = sku_id;
            this.SkuDescr = sku_descr;
            this.SkuDescr2 = sku_descr2;
            this.SkuClassID = sku_class_id;
            this.SkuClassDescr = sku_class_descr;
            this.InvQty = inv_qty;
            this.UomID = uom_id;
            this.OkQty = ok_qty;
            this.DamageQty = damage_qty;
            this.BadQty = bad_qty;
            this.HoldQty = hold_qty;
            this.AllocatedQty = allocated_qty;
            this.OkInvQty = ok_inv_qty;
            this.VendorID = vendor_id;
            this.ExternalLot = external_lot;
            this.ProduceDate = produce_date;
            this.TotalCube = total_cube;
            this.TotalWgt = total_wgt;
            this.InboundDate = inbound_date;
            this.OutboundDate = outbound_date;
        }

    }
}
