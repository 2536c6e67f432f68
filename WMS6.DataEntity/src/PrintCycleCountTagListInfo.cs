/*
 * Holds one row of a printed cycle count tag list (tag number, owner, lot, location, LPN, SKU,
 * system quantity, counted quantity and remark) as a plain data contract. Each property reads and
 * writes its own private field with no checks, so values pass through unchanged.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    #region 打印盘点标签表
    /// <summary>
    /// Only members marked DataMember are serialized; all nine properties carry it, so the private
    /// fields travel through these accessors.
    /// </summary>
    [DataContract]
    public class PrintCycleCountTagListInfo
    {
        #region 变量
        private int _tagno;
        private string _ownerid;
        private string _lot;
        private string _loc;
        private string _lpnid;
        private string _skuid;
        private decimal _sysqty;
        private decimal _qty;
        private string _remark;
        #endregion
        #region 属性
         [DataMember]
        public int TagNo
        {
            get { return _tagno; }
            set { _tagno = value; }
        }
        [DataMember]
        public string OwnerID
        {
            get { return _ownerid; }
            set { _ownerid = value; }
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
            get { return _lpnid; }
            set { _lpnid = value; }
        }
        [DataMember]
        public string SkuID
        {
            get { return _skuid; }
            set { _skuid = value; }
        }
        [DataMember]
        public decimal SysQty
        {
            get { return _sysqty; }
            set { _sysqty = value; }
        }
        [DataMember]
        public decimal Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        [DataMember]
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        #endregion
        #region 构造函数
        /// <summary>
        /// Leaves every string null and TagNo, SysQty and Qty zero until the properties are set.
        /// </summary>
        public PrintCycleCountTagListInfo() { }

        /// <summary>
        /// The countqty argument goes into Qty, beside SysQty. Remark has no parameter, so it stays
        /// null until set.
        /// </summary>
        public PrintCycleCountTagListInfo(int tagno,string ownerid,string lot,string loc,string lpnid,string skuid,decimal sysqty,decimal countqty)
        {
            TagNo = tagno;
            OwnerID = ownerid;
            Lot = lot;
            Loc = loc;
            LpnID = lpnid;
            SkuID = skuid;
            SysQty = sysqty;
            Qty = countqty;
        }
        #endregion
    }
    #endregion
}
