/*
 * Holds one manpower record for a warehouse order as a WCF data contract. It carries the
 * warehouse, order and order type, storeman and forklift driver values, work type and class, a
 * holiday flag, remarks, a byte array in Ts, and who created and last updated the record and when.
 * Each value lives in a private field behind a plain property marked [DataMember], so
 * serialization reads and writes through the properties. An instance is either built empty and
 * filled by setters, or built in one call through the full constructor.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 人力资源实体
    /// </summary>
    [DataContract]
    public class ManPowerResourceInfo
    {
        /// <summary>
        /// Leaves every string and the byte array null, RowID at 0 and both dates at
        /// DateTime.MinValue.
        /// </summary>
        public ManPowerResourceInfo() { }

        /// <summary>
        /// Takes every member in one positional call. Most parameters are strings, so swapping two
        /// of them, for example storeman and forkliftdriver, still compiles; callers must follow
        /// this exact order.
        /// </summary>
        public ManPowerResourceInfo(
            int rowid, string wh_id, string orderid,
            string ordertype, string storeman, string forkliftdriver,
            string worktype, string workclass, string equipmentprofileid,
            string isholiday, string remark, byte[] ts,
            string created_by, DateTime created_date,
            string updated_by, DateTime updated_date)
        {
            // Assigns through the properties rather than the fields, so any logic later added to a
            // setter also runs for constructor-built records.
            RowID = rowid; WhID = wh_id; OrderID = orderid;
            OrderType = ordertype; StoreMan = storeman; ForkliftDriver = forkliftdriver;
            WorkType = worktype; WorkClass = workclass; EquipmentProfileID = equipmentprofileid;
            IsHoliday = isholiday; Remark = remark; Ts = ts;
            CreatedBy = created_by; CreatedDate = created_date; UpdatedBy = updated_by; UpdatedDate = updated_date;
        }

        #region 字段声明
        /// <summary>
        /// Backing fields. Only the properties carry [DataMember], so a field without a matching
        /// property would never be serialized.
        /// </summary>
        private int rowid;
        private string wh_id;
        private string orderid;
        private string ordertype;
        private string storeman;
        private string forkliftdriver;
        private string worktype;
        private string workclass;
        private string equipmentprofileid;
        /// <summary>
        /// Kept as a string rather than a bool. The accepted values are whatever callers and
        /// storage agree on, and nothing here checks them.
        /// </summary>
        private string isholiday;
        private string remark;
        private byte[] ts;
        private string created_by;
        /// <summary>
        /// DateTime cannot be null, so an unassigned date reads as DateTime.MinValue. That equals
        /// default(DateTime), which is also what a deserialized instance holds when the member is
        /// absent, because DataContractSerializer runs no constructors or field initializers.
        /// </summary>
        private DateTime created_date = DateTime.MinValue;
        private string updated_by;
        private DateTime updated_date = DateTime.MinValue;
        #endregion

        #region 属性声明
        /// <summary>
        /// 自动编号
        /// </summary>
        [DataMember]
        public int RowID { get { return rowid; } set { this.rowid = value; } }
        /// <summary>
        /// 仓库
        /// </summary>
        [DataMember]
        public string WhID { get { return wh_id; } set { this.wh_id = value; } }
        /// <summary>
        /// 单号
        /// </summary>
        [DataMember]
        public string OrderID { get { return orderid; } set { this.orderid = value; } }
        /// <summary>
        /// 单据类型
        /// </summary>
        [DataMember]
        public string OrderType { get { return ordertype; } set { this.ordertype = value; } }
        /// <summary>
        /// 仓管员
        /// </summary>
        [DataMember]
        public string StoreMan { get { return storeman; } set { this.storeman = value; } }
        /// <summary>
        /// 叉车司机
        /// </summary>
        [DataMember]
        public string ForkliftDriver { get { return forkliftdriver; } set { this.forkliftdriver = value; } }
        /// <summary>
        /// 工时类型
        /// </summary>
        [DataMember]
        public string WorkType { get { return worktype; } set { this.worktype = value; } }
        /// <summary>
        /// 工时级别
        /// </summary>
        [DataMember]
        public string WorkClass { get { return workclass; } set { this.workclass = value; } }
        /// <summary>
        /// 工号
        /// </summary>
        [DataMember]
        public string EquipmentProfileID { get { return equipmentprofileid; } set { this.equipmentprofileid = value; } }
        /// <summary>
        /// 是否节假日
        /// </summary>
        [DataMember]
        public string IsHoliday { get { return isholiday; } set { this.isholiday = value; } }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get { return remark; } set { this.remark = value; } }
        /// <summary>
        /// Stores the array reference that is passed in, not a copy, so later changes to the
        /// caller's array show through this property.
        /// </summary>
        [DataMember]
        public byte[] Ts { get { return ts; } set { this.ts = value; } }
        /// <summary>
        /// 创建者
        /// </summary>
        [DataMember]
        public string CreatedBy { get { return created_by; } set { this.created_by = value; } }
        /// <summary>
        /// 创建日期
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get { return created_date; } set { this.created_date = value; } }
        /// <summary>
        /// 更新者
        /// </summary>
        [DataMember]
        public string UpdatedBy { get { return updated_by; } set { this.updated_by = value; } }
        /// <summary>
        /// 更新日期
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate { get { return updated_date; } set { this.updated_date = value; } }
        #endregion
    }
}
