/*
 * Holds one cycle-count tag record as a serializable data carrier: the warehouse, release and tag
 * number, the item and location it covers, a system quantity beside a counted quantity and an
 * adjustment quantity, who counted and when, a status with message, and audit stamps. Every
 * property is a plain get/set over its own private field, with no validation, so whatever a caller
 * or the serializer supplies is stored unchanged. CycleCountTagStatus offers named status strings,
 * but nothing in CycleCountTagInfo ties its Status property to them.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Under DataContractSerializer only the DataMember-marked properties go over the wire, under
    /// their property names, and deserialization does not run either constructor, so a member
    /// missing from the stream keeps its type default.
    /// </summary>
    [DataContractAttribute]
    public class CycleCountTagInfo
    {
        #region Private

        private int _rowID;
        private string _whID;
        private string _releaseID;
        private int _tagNo;
        private string _requestID;
        private string _ownerID;
        private string _skuID;
        private string _lot;
        private string _loc;
        private string _lpnID;
        /// <summary>
        /// The three decimal quantities start at 0 when the parameterless constructor is used. No
        /// member here computes one from another; each is only as consistent as its caller makes
        /// it.
        /// </summary>
        private decimal _sysQty;
        private decimal _countQty;
        private string _countBy;
        /// <summary>
        /// The DateTime fields have no nullable form, so an unset date reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        private System.DateTime _countDate;
        private decimal _adjQty;
        private string _status;
        private string _statusMsg;
        private string _createdBy;
        private System.DateTime _createdDate;
        private string _updatedBy;
        private System.DateTime _updatedDate;
        private string _statusD;
        #endregion

        #region Properties

        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return _whID; }
            set { _whID = value; }
        }

        [DataMember]
        public string ReleaseID
        {
            get { return _releaseID; }
            set { _releaseID = value; }
        }

        [DataMember]
        public int TagNo
        {
            get { return _tagNo; }
            set { _tagNo = value; }
        }

        [DataMember]
        public string RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }

        [DataMember]
        public string OwnerID
        {
            get { return _ownerID; }
            set { _ownerID = value; }
        }

        [DataMember]
        public string SkuID
        {
            get { return _skuID; }
            set { _skuID = value; }
        }

        [DataMember]
        public string Lot
        {
            get { return _lot; }
            set { _lot = value; }
        }

        [DataMember]
        public string Loc
        {
            get { return _loc; }
            set { _loc = value; }
        }

        [DataMember]
        public string LpnID
        {
            get { return _lpnID; }
            set { _lpnID = value; }
        }

        [DataMember]
        public decimal SysQty
        {
            get { return _sysQty; }
            set { _sysQty = value; }
        }

        [DataMember]
        public decimal CountQty
        {
            get { return _countQty; }
            set { _countQty = value; }
        }

        [DataMember]
        public string CountBy
        {
            get { return _countBy; }
            set { _countBy = value; }
        }

        [DataMember]
        public DateTime CountDate
        {
            get { return _countDate; }
            set { _countDate = value; }
        }

        [DataMember]
        public decimal AdjQty
        {
            get { return _adjQty; }
            set { _adjQty = value; }
        }

        /// <summary>
        /// Status takes any string. The values in CycleCountTagStatus are not enforced here, and
        /// comparisons with == are case-sensitive, so "posted" would not match Posted.
        /// </summary>
        [DataMember]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [DataMember]
        public string StatusMsg
        {
            get { return _statusMsg; }
            set { _statusMsg = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { _updatedBy = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return _updatedDate; }
            set { _updatedDate = value; }
        }

        /// <summary>
        /// StatusD is stored separately from Status and StatusMsg; setting one never changes the
        /// others.
        /// </summary>
        [DataMember]
        public string StatusD
        {
            get { return _statusD; }
            set { _statusD = value; }
        }
        #endregion

        #region Constructors

        public CycleCountTagInfo() { } 
        /// <summary>
        /// The arguments are positional and many share a type, so swapping two strings or two
        /// decimals still compiles and silently stores values in the wrong properties. The order
        /// here must match every caller.
        /// </summary>
        public CycleCountTagInfo(int rowid,string wh_id,string release_id,int tag_no,string request_id,string owner_id,string sku_id,string lot,string loc,string lpn_id,decimal sys_qty,decimal count_qty,string count_by,System.DateTime count_date,decimal adj_qty,string status,string status_msg,string created_by,System.DateTime created_date,string updated_by,System.DateTime updated_date,string statusd)
        {

            RowID = rowid;
            WhID = wh_id;
            ReleaseID = release_id;
            TagNo = tag_no;
            RequestID = request_id;
            OwnerID = owner_id;
            SkuID = sku_id;
            Lot = lot;
            Loc = loc;
            LpnID = lpn_id;
            SysQty = sys_qty;
            CountQty = count_qty;
            CountBy = count_by;
            CountDate = count_date;
            AdjQty = adj_qty;
            Status = status;
            StatusMsg = status_msg;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
            StatusD = statusd;

         } 
         
        #endregion

    }

    /// <summary>
    /// 盘点标签状态
    /// </summary>
    public class CycleCountTagStatus
    {
        /// <summary>
        /// These are static get-only properties rather than const fields, so they cannot be used as
        /// switch case labels. Each call returns the same literal, which is the value stored in
        /// Status and compared against it.
        /// </summary>
        public static string New { get { return "New"; } }
        public static string Posted { get { return "Posted"; } }
        public static string NotPosted { get { return "NotPosted"; } }
        public static string OutOfVariance { get { return "OutOfVariance"; } }
        public static string Cancel { get { return "Cancel"; } }
    }
}
