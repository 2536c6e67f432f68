/*
 * Defines two serializable data classes: a header for a SKU's bill of materials, with audit fields
 * and an attached detail list, and a record of per-column settings keyed by table and column name.
 * Each class can be filled property by property after the empty constructor, or in one call
 * through a constructor that copies each argument into one scalar property.
 */
using System.Collections.Generic;

namespace WMS6.DataEntity
{
    using System;
    using System.Runtime.Serialization;

    #region Data Entity Info
    /// <summary>
    /// Identified by warehouse, owner and SKU IDs. BomOnly and IsActive are strings rather than
    /// booleans, so their allowed values are set by whatever code fills them.
    /// </summary>
    [DataContract]
    public class BomInfo
    {
        [DataMember] public int RowID { get; set; }
        [DataMember] public string WhID { get; set; }
        [DataMember] public string OwnerID { get; set; }
        [DataMember] public string SkuID { get; set; }
        [DataMember] public string BomOnly { get; set; }
        [DataMember] public string Remark { get; set; }
        [DataMember] public string IsActive { get; set; }
        [DataMember] public byte[] Ts { get; set; }
        [DataMember] public string CreatedBy { get; set; }
        [DataMember] public DateTime CreatedDate { get; set; }
        [DataMember] public string UpdatedBy { get; set; }
        [DataMember] public DateTime UpdatedDate { get; set; }
        /// <summary>
        /// The full constructor does not set this list, so it stays null until a caller assigns it;
        /// check for null before iterating.
        /// </summary>
        [DataMember] public List<BomDetailInfo> BomDetailInfo { get; set; }
        public BomInfo() {}
        /// <summary>
        /// Arguments are assigned in the order the properties are declared, and Ts keeps the same
        /// array reference that was passed in.
        /// </summary>
        public BomInfo(int rowid, string wh_id, string owner_id, string sku_id, string bom_only, string remark,
            string is_active, byte[] ts, string created_by, System.DateTime created_date, string updated_by, System.DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.OwnerID = owner_id;
            this.SkuID = sku_id;
            this.BomOnly = bom_only;
            this.Remark = remark;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
    /// <summary>
    /// Describes one column of one table: whether it is primary and, through the ForInsert,
    /// ForUpdate and ForDelete string flags, which operations it applies to.
    /// </summary>
    [DataContract]
    public class AuditDefinitionInfo
    {
        [DataMember] public int RowID { get; set; }
        [DataMember] public string TableName { get; set; }
        [DataMember] public string ColName { get; set; }
        [DataMember] public string IsPrimary { get; set; }
        [DataMember] public string ColType { get; set; }
        [DataMember] public string ForInsert { get; set; }
        [DataMember] public string ForUpdate { get; set; }
        [DataMember] public string ForDelete { get; set; }
        public AuditDefinitionInfo() { }
        public AuditDefinitionInfo(int rowid, string table_name, string col_name, string is_primary, string col_type,
            string for_insert, string for_update, string for_delete)
        {
            this.RowID = rowid;
            this.TableName = table_name;
            this.ColName = col_name;
            this.IsPrimary = is_primary;
            this.ColType = col_type;
            this.ForInsert = for_insert;
            this.ForUpdate = for_update;
            this.ForDelete = for_delete;
        }
    }
    #endregion

}
