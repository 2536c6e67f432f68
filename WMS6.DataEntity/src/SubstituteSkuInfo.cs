/*
 * Carries one substitute SKU record as a WCF data contract. It pairs a SKU with a substitute SKU
 * under a warehouse and owner, together with a sequence number, the pack, unit and quantity values
 * for each side, a status, ten Udf text fields and audit columns. Each public property carries
 * DataMember, so the DataContractSerializer exchanges exactly these thirty values under their
 * property names. No member validates, converts or relates one value to another, so quantities,
 * flags and codes are stored exactly as set.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Because no DataMember sets Order, the serializer writes members in alphabetical order of
    /// their names. Adding or renaming a property therefore shifts element order and changes the
    /// contract other parties read.
    /// </summary>
    [DataContract]
    public class SubstituteSkuInfo
    {
        private int rowID;
        private string whID;
        private string ownerID;
        private string skuID;
        private string substituteSkuID;
        /// <summary>
        /// An int that defaults to 0 when not set; nothing here keeps sequence numbers unique or
        /// ordered across records.
        /// </summary>
        private int seqNo;
        private string packID;
        private string uomID;
        /// <summary>
        /// The decimal quantities default to 0. No code here ties UomQty to Qty or the sub-side
        /// quantities to each other, so any unit conversion must be done by the caller before
        /// setting them.
        /// </summary>
        private decimal uomQty;
        private decimal qty;
        /// <summary>
        /// The sub-side fields mirror PackID, UomID, UomQty and Qty for the substitute. The unit
        /// property's serialized name is SubUom, exactly as written, not SubUomID.
        /// </summary>
        private string subPackID;
        private string subUom;
        private decimal subUomQty;
        private decimal subQty;
        private string status;
        /// <summary>
        /// The ten Udf fields are free text stored verbatim. Null is allowed, and by default the
        /// serializer writes a null string as a nil element rather than omitting it.
        /// </summary>
        private string udf1;
        private string udf2;
        private string udf3;
        private string udf4;
        private string udf5;
        private string udf6;
        private string udf7;
        private string udf8;
        private string udf9;
        private string udf10;
        /// <summary>
        /// IsActive is a string, not a bool. Any flag convention belongs to the callers and the
        /// store, and nothing here checks its value.
        /// </summary>
        private string isActive;
        private string createdBy;
        /// <summary>
        /// Both DateTime fields stay at DateTime.MinValue if the parameterless constructor is used
        /// and they are never set, so a serialized record can carry that value.
        /// </summary>
        private DateTime createdDate;
        private string updatedBy;
        private DateTime updatedDate;

        [DataMember]
        public int RowID
        {
            get { return this.rowID; }
            set { this.rowID = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return this.whID; }
            set { this.whID = value; }
        }

        [DataMember]
        public string OwnerID
        {
            get { return this.ownerID; }
            set { this.ownerID = value; }
        }

        [DataMember]
        public string SkuID
        {
            get { return this.skuID; }
            set { this.skuID = value; }
        }

        [DataMember]
        public string SubstituteSkuID
        {
            get { return this.substituteSkuID; }
            set { this.substituteSkuID = value; }
        }

        [DataMember]
        public int SeqNo
        {
            get { return this.seqNo; }
            set { this.seqNo = value; }
        }

        [DataMember]
        public string PackID
        {
            get { return this.packID; }
            set { this.packID = value; }
        }

        [DataMember]
        public string UomID
        {
            get { return this.uomID; }
            set { this.uomID = value; }
        }

        [DataMember]
        public decimal UomQty
        {
            get { return this.uomQty; }
            set { this.uomQty = value; }
        }

        [DataMember]
        public decimal Qty
        {
            get { return this.qty; }
            set { this.qty = value; }
        }

        [DataMember]
        public string SubPackID
        {
            get { return this.subPackID; }
            set { this.subPackID = value; }
        }

        [DataMember]
        public string SubUom
        {
            get { return this.subUom; }
            set { this.subUom = value; }
        }

        [DataMember]
        public decimal SubUomQty
        {
            get { return this.subUomQty; }
            set { this.subUomQty = value; }
        }

        [DataMember]
        public decimal SubQty
        {
            get { return this.subQty; }
            set { this.subQty = value; }
        }

        [DataMember]
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        [DataMember]
        public string Udf1
        {
            get { return this.udf1; }
            set { this.udf1 = value; }
        }

        [DataMember]
        public string Udf2
        {
            get { return this.udf2; }
            set { this.udf2 = value; }
        }

        [DataMember]
        public string Udf3
        {
            get { return this.udf3; }
            set { this.udf3 = value; }
        }

        [DataMember]
        public string Udf4
        {
            get { return this.udf4; }
            set { this.udf4 = value; }
        }

        [DataMember]
        public string Udf5
        {
            get { return this.udf5; }
            set { this.udf5 = value; }
        }

        [DataMember]
        public string Udf6
        {
            get { return this.udf6; }
            set { this.udf6 = value; }
        }

        [DataMember]
        public string Udf7
        {
            get { return this.udf7; }
            set { this.udf7 = value; }
        }

        [DataMember]
        public string Udf8
        {
            get { return this.udf8; }
            set { this.udf8 = value; }
        }

        [DataMember]
        public string Udf9
        {
            get { return this.udf9; }
            set { this.udf9 = value; }
        }

        [DataMember]
        public string Udf10
        {
            get { return this.udf10; }
            set { this.udf10 = value; }
        }

        [DataMember]
        public string IsActive
        {
            get { return this.isActive; }
            set { this.isActive = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return this.createdBy; }
            set { this.createdBy = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return this.createdDate; }
            set { this.createdDate = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return this.updatedBy; }
            set { this.updatedBy = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return this.updatedDate; }
            set { this.updatedDate = value; }
        }

        /// <summary>
        /// Leaves every field at its default: null strings, 0 for the int and decimals, and
        /// DateTime.MinValue for the dates. Values are then filled in afterwards through the
        /// setters.
        /// </summary>
        public SubstituteSkuInfo() { }

        /// <summary>
        /// Assigns all thirty arguments to the properties in parameter order. Many parameters share
        /// a type, so values passed in swapped positions still compile and are silently stored in
        /// the wrong members. For example, swapping uom_qty and qty, both decimal, stores the
        /// quantity in UomQty.
        /// </summary>
        public SubstituteSkuInfo(int rowid, string wh_id, string owner_id, string sku_id, string substitute_sku_id, int seq_no, string pack_id, string uom_id, decimal uom_qty, decimal qty, string sub_pack_id, string sub_uom, decimal sub_uom_qty, decimal sub_qty, string status, string udf1, string udf2, string udf3, string udf4, string udf5, string udf6, string udf7, string udf8, string udf9, string udf10, string is_active, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.OwnerID = owner_id;
            this.SkuID = sku_id;
            this.SubstituteSkuID = substitute_sku_id;
            this.SeqNo = seq_no;
            this.PackID = pack_id;
            this.UomID = uom_id;
            this.UomQty = uom_qty;
            this.Qty = qty;
            this.SubPackID = sub_pack_id;
            this.SubUom = sub_uom;
            this.SubUomQty = sub_uom_qty;
            this.SubQty = sub_qty;
            this.Status = status;
            this.Udf1 = udf1;
            this.Udf2 = udf2;
            this.Udf3 = udf3;
            this.Udf4 = udf4;
            this.Udf5 = udf5;
            this.Udf6 = udf6;
            this.Udf7 = udf7;
            this.Udf8 = udf8;
            this.Udf9 = udf9;
            this.Udf10 = udf10;
            this.IsActive = is_active;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
