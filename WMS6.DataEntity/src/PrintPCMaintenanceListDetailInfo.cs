/*
 * Holds one detail row: a tag number, owner, lot, location, LPN, SKU and unit-of-measure
 * identifiers, a system quantity, a counted quantity and a remark. It is a plain data contract
 * whose public properties, each marked as a data member, wrap private fields with no checks. Any
 * value, including null text or negative quantities, is stored as given. It can be filled property
 * by property after the empty constructor, or all at once through the nine-argument constructor.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only members tagged DataMember are serialized, and the backing fields are not, so the
    /// serialized names are the property names.
    /// </summary>
    [DataContract]
    public class PrintPCMaintenanceListDetailInfo
    {
        private int _TagNo;
        private string _OwnerID;
        private string _Lot;
        private string _Loc;
        private string _LpnID;
        private string _SkuID;
        private string _UomID;
        /// <summary>
        /// Both quantities start at zero when not assigned, since decimal fields default to zero.
        /// </summary>
        private decimal _SysQty;
        private decimal _Qty;
        /// <summary>
        /// Neither constructor sets the remark, so it stays null unless assigned.
        /// </summary>
        private string _Remark;

        [DataMember]
        public int TagNo
        {
            get
            {
                return _TagNo;
            }
            set
            {
                _TagNo = value;
            }
        }
        [DataMember]
        public string OwnerID
        {
            get
            {
                return _OwnerID;
            }
            set
            {
                _OwnerID = value;
            }
        }
        [DataMember]
        public string Lot
        {
            get
            {
                return _Lot;
            }
            set
            {
                _Lot = value;
            }
        }
        [DataMember]
        public string Loc
        {
            get
            {
                return _Loc;
            }
            set
            {
                _Loc = value;
            }
        }
        [DataMember]
        public string LpnID
        {
            get
            {
                return _LpnID;
            }
            set
            {
                _LpnID = value;
            }
        }
        [DataMember]
        public string SkuID
        {
            get
            {
                return _SkuID;
            }
            set
            {
                _SkuID = value;
            }
        }
        [DataMember]
        public string UomID
        {
            get
            {
                return _UomID;
            }
            set
            {
                _UomID = value;
            }
        }
        [DataMember]
        public decimal SysQty
        {
            get
            {
                return _SysQty;
            }
            set
            {
                _SysQty = value;
            }
        }
        [DataMember]
        public decimal Qty
        {
            get
            {
                return _Qty;
            }
            set
            {
                _Qty = value;
            }
        }
        [DataMember]
        public string Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
            }
        }
        public PrintPCMaintenanceListDetailInfo()
        {
        }
        public PrintPCMaintenanceListDetailInfo(int tagno,
            string ownerid, string lot, string loc,
            string lpnid, string skuid, string uomid,
            decimal sysqty, decimal countqty)
        {
            this.TagNo = tagno;
            this.OwnerID = ownerid;
            this.Lot = lot;
            this.Loc = loc;
            this.LpnID = lpnid;
            this.SkuID = skuid;
            this.UomID = uomid;
            this.SysQty = sysqty;
            // The countqty argument goes into Qty and sysqty goes into SysQty; for example,
            // arguments 10 and 8 give SysQty 10 and Qty 8.
            this.Qty = countqty;
        }
    }
}
