/*
 * Holds one outbound validation record as a WCF data contract. It carries warehouse, owner, SKU
 * and consignee identifiers, a type, flag strings, a minimum shelf life, audit fields and a list
 * of detail records. Each property only reads and writes its private field, and no value is
 * checked or converted on the way. Instances are either built empty and filled through setters, or
 * built all at once by the full constructor. In both cases the detail list is attached separately
 * afterward.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Timers;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only the [DataMember] properties are serialized, not the private fields. With no Name or
    /// Order given, DataContractSerializer uses the property names and writes them in alphabetical
    /// order.
    /// </summary>
    [DataContract]
    public class OutboundValidationInfo
    {
        int _rowid;
        [DataMember]
        public int RowID
        {
            get { return this._rowid; }
            set { this._rowid = value; }
        }
        string _wh_id;
        [DataMember]
        public string WhID
        {
            get { return this._wh_id; }
            set { this._wh_id = value; }
        }
        string _validation_id;
        [DataMember]
        public string ValidationID
        {
            get { return this._validation_id; }
            set { this._validation_id = value; }
        }
        string _descr;
        [DataMember]
        public string Descr
        {
            get { return this._descr; }
            set { this._descr = value; }
        }
        string _owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return this._owner_id; }
            set { this._owner_id = value; }
        }
        string _sku_id;
        [DataMember]
        public string SkuID
        {
            get { return this._sku_id; }
            set { this._sku_id = value; }
        }
        string _consignee_id;
        [DataMember]
        public string ConsigneeID
        {
            get { return this._consignee_id; }
            set { this._consignee_id = value; }
        }
        string _type;
        [DataMember]
        public string Type
        {
            get { return this._type; }
            set { this._type = value; }
        }
        /// <summary>
        /// IsActive, SystemCreated and IsDefault are plain strings, so any text is stored exactly
        /// as given; this class defines and checks no allowed values.
        /// </summary>
        string _is_active;
        [DataMember]
        public string IsActive
        {
            get { return this._is_active; }
            set { this._is_active = value; }
        }
        string _system_created;
        [DataMember]
        public string SystemCreated
        {
            get { return this._system_created; }
            set { this._system_created = value; }
        }
        /// <summary>
        /// Being an int, an unset shelf life reads as 0 rather than as missing, and no range is
        /// enforced here.
        /// </summary>
        int _minimum_shelf_life;
        [DataMember]
        public int MinimumShelfLife
        {
            get { return this._minimum_shelf_life; }
            set { this._minimum_shelf_life = value; }
        }
        string _is_default;
        [DataMember]
        public string IsDefault
        {
            get { return this._is_default; }
            set { this._is_default = value; }
        }
        string _created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return this._created_by; }
            set { this._created_by = value; }
        }
        /// <summary>
        /// A DateTime member that is never set holds default(DateTime), which is DateTime.MinValue,
        /// and is serialized as that value.
        /// </summary>
        DateTime _created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return this._created_date; }
            set { this._created_date = value; }
        }
        string _updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return this._updated_by; }
            set { this._updated_by = value; }
        }
        DateTime _updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return this._updated_date; }
            set { this._updated_date = value; }
        }
        /// <summary>
        /// Neither constructor creates this list, so it is null after construction and stays null
        /// after deserialization when the incoming data lacks it. Assign a list before adding to
        /// it.
        /// </summary>
        List<OutboundValidationDetailInfo> _ovdetailinfos;
        [DataMember]
        public List<OutboundValidationDetailInfo> OutboundValidationDetailInfos
        {
            get { return this._ovdetailinfos; }
            set { this._ovdetailinfos = value; }
        }
        public OutboundValidationInfo() { }
        /// <summary>
        /// Sets every scalar property through its setter, in parameter order. The detail list is
        /// left untouched and stays null.
        /// </summary>
        public OutboundValidationInfo(int rowid, string wh_id, string validation_id, string descr, string owner_id, string sku_id, string consignee_id, string type, string is_active, string system_created, int minimum_shelf_life, string is_default, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.ValidationID = validation_id;
            this.Descr = descr;
            this.OwnerID = owner_id;
            this.SkuID = sku_id;
            this.ConsigneeID = consignee_id;
            this.Type = type;
            this.IsActive = is_active;
            this.SystemCreated = system_created;
            this.MinimumShelfLife = minimum_shelf_life;
            this.IsDefault = is_default;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
