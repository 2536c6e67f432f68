/*
 * Holds one in-transit record together with its detail lines as a data-contract entity: private
 * fields behind get/set properties, an empty parameterless constructor and a positional
 * constructor. The positional constructor fills the twenty-nine scalar members through their
 * setters but takes no detail list. IntransitDetailInfos therefore stays null until a caller
 * assigns it or a deserializer supplies it. Nothing validates or derives values, and there is no
 * shared state or required call order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace WMS6.DataEntity
{
    /// <summary>
    /// Only DataMember properties are serialized, each under its property name. The detail list is
    /// serialized as part of this object, so a transferred header carries its lines with it.
    /// </summary>
    [DataContract]
    public class IntransitInfo
    {
        #region Model
        private int _rowid;
        private string _wh_id;
        private string _intransit_id;
        /// <summary>
        /// The source and destination database IDs are ints that default to 0; no member checks
        /// that they differ or that either one is set.
        /// </summary>
        private int _src_wh_db_id;
        private int _dest_wh_db_id;
        private string _owner_id;
        private string _order_id;
        private string _receipt_id;
        /// <summary>
        /// All three dates are non-nullable DateTime, so a ship or receipt date that is not yet
        /// known reads back as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _order_date;
        private DateTime _actual_ship_date;
        private DateTime _expected_receipt_date;
        /// <summary>
        /// Status is a string, not an enum. The IntransitStatus class defines the three values
        /// named in the property summary, but nothing here checks that an assigned value is one of
        /// them. String equality with == is case-sensitive, so a value that differs only in letter
        /// case will not match.
        /// </summary>
        private string _status;
        private string _udf1;
        private string _udf2;
        private string _udf3;
        private string _udf4;
        private string _udf5;
        private string _udf6;
        private string _udf7;
        private string _udf8;
        private string _udf9;
        private string _udf10;
        private string _remark;
        /// <summary>
        /// IsActive is stored as text rather than bool, and its allowed values are a convention
        /// this class does not enforce.
        /// </summary>
        private string _is_active;
        /// <summary>
        /// The byte array is stored and returned by reference, without copying.
        /// </summary>
        private byte[] _ts;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;
        /// <summary>
        /// Stays null after either constructor; code that iterates the details must test for null
        /// or assign a list first.
        /// </summary>
        private List<IntransitDetailInfo> _intransit_details;

        /// <summary>
        /// 主键
        /// </summary>
        [DataMember]
        public int RowID
        {
            set { _rowid = value; }
            get { return _rowid; }
        }
        /// <summary>
        /// 仓库编码
        /// </summary>
        [DataMember]
        public string WhID
        {
            set { _wh_id = value; }
            get { return _wh_id; }
        }

        /// <summary>
        /// 在途核心主键
        /// </summary>
        [DataMember]
        public string IntransitID
        {
            // IntransitID is a string key separate from the int RowID; the class keeps both
            // without linking them, and either may be unset.
            set { _intransit_id = value; }
            get { return _intransit_id; }
        }
        /// <summary>
        /// 源仓库数据库ID
        /// </summary>
        [DataMember]
        public int SrcWhDbID
        {
            set { _src_wh_db_id = value; }
            get { return _src_wh_db_id; }
        }
        /// <summary>
        /// 目标仓库数据库ID
        /// </summary>
        [DataMember]
        public int DestWhDbID
        {
            set { _dest_wh_db_id = value; }
            get { return _dest_wh_db_id; }
        }
        /// <summary>
        /// 货主代码
        /// </summary>
        [DataMember]
        public string OwnerID
        {
            set { _owner_id = value; }
            get { return _owner_id; }
        }
        /// <summary>
        /// 源单号
        /// </summary>
        [DataMember]
        public string OrderID
        {
            set { _order_id = value; }
            get { return _order_id; }
        }
        /// <summary>
        /// 收货单号
        /// </summary>
        [DataMember]
        public string ReceiptID
        {
            set { _receipt_id = value; }
            get { return _receipt_id; }
        }
        /// <summary>
        /// 发运日期
        /// </summary>
        [DataMember]
        public DateTime OrderDate
        {
            set { _order_date = value; }
            get { return _order_date; }
        }
        /// <summary>
        /// 实际发运日期
        /// </summary>
        [DataMember]
        public DateTime ActualShipDate
        {
            set { _actual_ship_date = value; }
            get { return _actual_ship_date; }
        }
        /// <summary>
        /// 预计入库日期
        /// </summary>
        [DataMember]
        public DateTime ExpectedReceiptDate
        {
            set { _expected_receipt_date = value; }
            get { return _expected_receipt_date; }
        }
        /// <summary>
        /// 状态：New； InTransit； Completed ；
        /// </summary>
        [DataMember]
        public string Status
        {
            set { _status = value; }
            get { return _status; }
        }
        /// <summary>
        /// 备用字段UDF1
        /// </summary>
        [DataMember]
        public string Udf1
        {
            set { _udf1 = value; }
            get { return _udf1; }
        }
        /// <summary>
        /// 备用字段UDF2
        /// </summary>
        [DataMember]
        public string Udf2
        {
            set { _udf2 = value; }
            get { return _udf2; }
        }
        /// <summary>
        /// 备用字段UDF3
        /// </summary>
        [DataMember]
        public string Udf3
        {
            set { _udf3 = value; }
            get { return _udf3; }
        }
        /// <summary>
        /// 备用字段UDF4
        /// </summary>
        [DataMember]
        public string Udf4
        {
            set { _udf4 = value; }
            get { return _udf4; }
        }
        /// <summary>
        /// 备用字段UDF5
        /// </summary>
        [DataMember]
        public string Udf5
        {
            set { _udf5 = value; }
            get { return _udf5; }
        }
        /// <summary>
        /// 备用字段UDF6
        /// </summary>
        [DataMember]
        public string Udf6
        {
            set { _udf6 = value; }
            get { return _udf6; }
        }
        /// <summary>
        /// 备用字段UDF7
        /// </summary>
        [DataMember]
        public string Udf7
        {
            set { _udf7 = value; }
            get { return _udf7; }
        }
        /// <summary>
        /// 备用字段UDF8
        /// </summary>
        [DataMember]
        public string Udf8
        {
            set { _udf8 = value; }
            get { return _udf8; }
        }
        /// <summary>
        /// 备用字段UDF9
        /// </summary>
        [DataMember]
        public string Udf9
        {
            set { _udf9 = value; }
            get { return _udf9; }
        }
        /// <summary>
        /// 备用字段UDF10
        /// </summary>
        [DataMember]
        public string Udf10
        {
            set { _udf10 = value; }
            get { return _udf10; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        /// <summary>
        /// 是否有效
        /// </summary>
        [DataMember]
        public string IsActive
        {
            set { _is_active = value; }
            get { return _is_active; }
        }
        /// <summary>
        /// 时间戳
        /// </summary>
        [DataMember]
        public byte[] Ts
        {
            set { _ts = value; }
            get { return _ts; }
        }
        /// <summary>
        /// 创建用户
        /// </summary>
        [DataMember]
        public string CreatedBy
        {
            set { _created_by = value; }
            get { return _created_by; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public DateTime CreatedDate
        {
            set { _created_date = value; }
            get { return _created_date; }
        }
        /// <summary>
        /// 编辑用户
        /// </summary>
        [DataMember]
        public string UpdatedBy
        {
            set { _updated_by = value; }
            get { return _updated_by; }
        }
        /// <summary>
        /// 编辑时间
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate
        {
            set { _updated_date = value; }
            get { return _updated_date; }
        }
        /// <summary>
        /// The list itself is exposed by reference, so adding or removing entries through the
        /// getter changes this object's details. The setter replaces the whole list rather than
        /// merging into it.
        /// </summary>
        [DataMember]
        public  List<IntransitDetailInfo> IntransitDetailInfos
        {
            set { _intransit_details = value; }
            get { return _intransit_details; }
        }
        #endregion Model

        /// <summary>
        /// Leaves every field at its type default, including a null detail list; this is the blank
        /// state that object initializers start from.
        /// </summary>
        public IntransitInfo()
        {
            

        }

        /// <summary>
        /// Assigns each argument to its property in declaration order. Neighbouring parameters of
        /// the same type, such as the two database IDs or the ten UDF strings, can be swapped
        /// without a compile error, so named arguments keep the mapping visible. The detail list is
        /// not a parameter and must be set separately.
        /// </summary>
        public IntransitInfo(int rowid, string wh_id, string intransit_id, int src_wh_db_id, int dest_wh_db_id, string owner_id, string order_id, string receipt_id, DateTime order_date, DateTime actual_ship_date, DateTime expected_receipt_date, string status, string udf1, string udf2, string udf3, string udf4, string udf5, string udf6, string udf7, string udf8, string udf9, string udf10, string remark, string is_active, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            RowID = rowid;
            WhID = wh_id;
            IntransitID = intransit_id;
            SrcWhDbID = src_wh_db_id;
            DestWhDbID = dest_wh_db_id;
            OwnerID = owner_id;
            OrderID = order_id;
            ReceiptID = receipt_id;
            OrderDate = order_date;
            ActualShipDate = actual_ship_date;
            ExpectedReceiptDate = expected_receipt_date;
            Status = status;
            // The ten UDF values are copied as given; each may be null, and this class assigns no
            // meaning to any slot.
            Udf1 = udf1;
            Udf2 = udf2;
            Udf3 = udf3;
            Udf4 = udf4;
            Udf5 = udf5;
            Udf6 = udf6;
            Udf7 = udf7;
            Udf8 = udf8;
            Udf9 = udf9;
            Udf10 = udf10;
            Remark = remark;
            IsActive = is_active;
            // Ts takes the caller's array itself, so later changes to that array show up here.
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }
    }
}
