/*
 * Carries one inbound detail record as a plain data holder: forty-nine private fields, each
 * exposed through a get/set property marked for data-contract serialization, plus two
 * constructors. Values get in in one of two ways. A caller can use the parameterless constructor
 * and then fill properties one by one, or pass everything to the positional constructor, which
 * routes each argument through the matching setter. No member validates, converts or derives
 * anything, so whatever a caller or deserializer supplies is stored and returned unchanged. No
 * state is shared between instances, and no order of calls is required.
 */
using System;
using System.Runtime.Serialization;
namespace WMS6.DataEntity
{
    /// <summary>
    /// Because the class carries DataContract, only members marked DataMember are serialized, and
    /// the private fields below carry no attribute, so values travel through the public properties.
    /// No Name or Order is given, so each member is written under its property name and in
    /// alphabetical order. Renaming a property therefore changes the serialized contract that the
    /// other side must match.
    /// </summary>
    [DataContract]
    public class InboundDetailInfo
    {
        #region Model
        /// <summary>
        /// RowID is an int, so an instance built by the parameterless constructor, or deserialized
        /// without this member, holds 0 here.
        /// </summary>
        private int _rowid;
        /// <summary>
        /// Reference-type fields such as these strings start as null, and nothing in the class
        /// replaces null with an empty string, so readers must handle both null and empty.
        /// </summary>
        private string _wh_id;
        private string _trans_id;
        private string _trans_type;
        private string _owner_id;
        private string _sku_id;
        private string _lot;
        private string _from_loc;
        private string _from_lpn_id;
        private string _to_loc;
        private string _to_lpn_id;
        private string _source_trans_id;
        private string _source_trans_type;
        /// <summary>
        /// Status is free text; this class defines no set of allowed values and checks none.
        /// </summary>
        private string _status;
        /// <summary>
        /// The ten lot attributes are independent strings with no shared logic. The positional
        /// constructor fills them in order from lot_attr01 to lot_attr10, so a misplaced argument
        /// lands silently in the wrong slot.
        /// </summary>
        private string _lot_attr01;
        private string _lot_attr02;
        private string _lot_attr03;
        private string _lot_attr04;
        private string _lot_attr05;
        private string _lot_attr06;
        private string _lot_attr07;
        private string _lot_attr08;
        private string _lot_attr09;
        private string _lot_attr10;
        /// <summary>
        /// Dates use the non-nullable DateTime, so an unknown date cannot be null. An unset value
        /// reads back as DateTime.MinValue, and callers that treat that value as no date must test
        /// for it explicitly.
        /// </summary>
        private DateTime _produce_date;
        private DateTime _expiry_date;
        private DateTime _receipt_date;
        private string _external_lot;
        /// <summary>
        /// Quantities are decimal while the volume and weights below are double. The class does no
        /// arithmetic between them, and C# has no implicit conversion between decimal and double,
        /// so a caller mixing the two needs an explicit cast.
        /// </summary>
        private decimal _qty;
        private decimal _case_cnt;
        private decimal _inner_pack;
        private decimal _pallet;
        /// <summary>
        /// Cube and the weights are binary floating point, so summing many of them can carry small
        /// rounding differences that the decimal quantities above would not.
        /// </summary>
        private double _cube;
        private double _gross_wgt;
        private double _net_wgt;
        private double _other_unit1;
        private double _other_unit2;
        private string _pack_id;
        private string _uom_id;
        /// <summary>
        /// UomCalc is an int while UomQty is a decimal; nothing here relates one to the other or to
        /// Qty, so any unit conversion has to be done by the caller.
        /// </summary>
        private int _uom_calc;
        private decimal _uom_qty;
        /// <summary>
        /// ReceiptID and ReceiptLineID are stored separately with no link checked between them, and
        /// ReceiptLineID reads 0 when unset.
        /// </summary>
        private string _receipt_id;
        private int _receipt_line_id;
        private string _hold_code;
        /// <summary>
        /// The byte array is held by reference: the setter and the constructor store the caller's
        /// array itself, and the getter returns that same array. Changing its contents through any
        /// holder changes what this object reports.
        /// </summary>
        private byte[] _ts;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;
        /// <summary>
        /// 主键
        /// </summary>
        [DataMember]
        public int RowID
        {
            // Every setter only stores the value and every getter only returns it. No property
            // checks range, length or null, so negative quantities, empty codes or a zero RowID
            // are all kept as given.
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
        /// 事务ID
        /// </summary>
        [DataMember]
        public string TransID
        {
            set { _trans_id = value; }
            get { return _trans_id; }
        }
        /// <summary>
        /// 事务类型
        /// </summary>
        [DataMember]
        public string TransType
        {
            set { _trans_type = value; }
            get { return _trans_type; }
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
        /// 商品编码
        /// </summary>
        [DataMember]
        public string SkuID
        {
            set { _sku_id = value; }
            get { return _sku_id; }
        }
        /// <summary>
        /// 商品批次
        /// </summary>
        [DataMember]
        public string Lot
        {
            set { _lot = value; }
            get { return _lot; }
        }
        /// <summary>
        /// 原始库位
        /// </summary>
        [DataMember]
        public string FromLoc
        {
            set { _from_loc = value; }
            get { return _from_loc; }
        }
        /// <summary>
        /// 原始托盘编码
        /// </summary>
        [DataMember]
        public string FromLpnID
        {
            set { _from_lpn_id = value; }
            get { return _from_lpn_id; }
        }
        /// <summary>
        /// 目标库位
        /// </summary>
        [DataMember]
        public string ToLoc
        {
            set { _to_loc = value; }
            get { return _to_loc; }
        }
        /// <summary>
        /// 目标托盘编码
        /// </summary>
        [DataMember]
        public string ToLpnID
        {
            set { _to_lpn_id = value; }
            get { return _to_lpn_id; }
        }
        /// <summary>
        /// 源事务ID
        /// </summary>
        [DataMember]
        public string SourceTransID
        {
            set { _source_trans_id = value; }
            get { return _source_trans_id; }
        }
        /// <summary>
        /// 源事务类型
        /// </summary>
        [DataMember]
        public string SourceTransType
        {
            set { _source_trans_type = value; }
            get { return _source_trans_type; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public string Status
        {
            set { _status = value; }
            get { return _status; }
        }
        /// <summary>
        /// 批次属性1
        /// </summary>
        [DataMember]
        public string LotAttr01
        {
            set { _lot_attr01 = value; }
            get { return _lot_attr01; }
        }
        /// <summary>
        /// 批次属性2
        /// </summary>
        [DataMember]
        public string LotAttr02
        {
            set { _lot_attr02 = value; }
            get { return _lot_attr02; }
        }
        /// <summary>
        /// 批次属性3
        /// </summary>
        [DataMember]
        public string LotAttr03
        {
            set { _lot_attr03 = value; }
            get { return _lot_attr03; }
        }
        /// <summary>
        /// 批次属性4
        /// </summary>
        [DataMember]
        public string LotAttr04
        {
            set { _lot_attr04 = value; }
            get { return _lot_attr04; }
        }
        /// <summary>
        /// 批次属性5
        /// </summary>
        [DataMember]
        public string LotAttr05
        {
            set { _lot_attr05 = value; }
            get { return _lot_attr05; }
        }
        /// <summary>
        /// 批次属性6
        /// </summary>
        [DataMember]
        public string LotAttr06
        {
            set { _lot_attr06 = value; }
            get { return _lot_attr06; }
        }
        /// <summary>
        /// 批次属性7
        /// </summary>
        [DataMember]
        public string LotAttr07
        {
            set { _lot_attr07 = value; }
            get { return _lot_attr07; }
        }
        /// <summary>
        /// 批次属性8
        /// </summary>
        [DataMember]
        public string LotAttr08
        {
            set { _lot_attr08 = value; }
            get { return _lot_attr08; }
        }
        /// <summary>
        /// 批次属性9
        /// </summary>
        [DataMember]
        public string LotAttr09
        {
            set { _lot_attr09 = value; }
            get { return _lot_attr09; }
        }
        /// <summary>
        /// 批次属性10
        /// </summary>
        [DataMember]
        public string LotAttr10
        {
            set { _lot_attr10 = value; }
            get { return _lot_attr10; }
        }
        /// <summary>
        /// 生产日期
        /// </summary>
        [DataMember]
        public DateTime ProduceDate
        {
            set { _produce_date = value; }
            get { return _produce_date; }
        }
        /// <summary>
        /// 过期日期
        /// </summary>
        [DataMember]
        public DateTime ExpiryDate
        {
            set { _expiry_date = value; }
            get { return _expiry_date; }
        }
        /// <summary>
        /// 入库日期
        /// </summary>
        [DataMember]
        public DateTime ReceiptDate
        {
            set { _receipt_date = value; }
            get { return _receipt_date; }
        }
        /// <summary>
        /// 外部批次
        /// </summary>
        [DataMember]
        public string ExternalLot
        {
            set { _external_lot = value; }
            get { return _external_lot; }
        }
        /// <summary>
        /// 收货数量
        /// </summary>
        [DataMember]
        public decimal Qty
        {
            // Qty, CaseCnt, InnerPack and Pallet are stored independently. Setting Qty does not
            // update the case, inner-pack or pallet counts, so callers must keep them consistent
            // themselves.
            set { _qty = value; }
            get { return _qty; }
        }
        /// <summary>
        /// 箱个数
        /// </summary>
        [DataMember]
        public decimal CaseCnt
        {
            set { _case_cnt = value; }
            get { return _case_cnt; }
        }
        /// <summary>
        /// 内包装数量
        /// </summary>
        [DataMember]
        public decimal InnerPack
        {
            set { _inner_pack = value; }
            get { return _inner_pack; }
        }
        /// <summary>
        /// 商品托数
        /// </summary>
        [DataMember]
        public decimal Pallet
        {
            set { _pallet = value; }
            get { return _pallet; }
        }
        /// <summary>
        /// 体积
        /// </summary>
        [DataMember]
        public double Cube
        {
            set { _cube = value; }
            get { return _cube; }
        }
        /// <summary>
        /// 毛重
        /// </summary>
        [DataMember]
        public double GrossWgt
        {
            set { _gross_wgt = value; }
            get { return _gross_wgt; }
        }
        /// <summary>
        /// 净重
        /// </summary>
        [DataMember]
        public double NetWgt
        {
            set { _net_wgt = value; }
            get { return _net_wgt; }
        }
        /// <summary>
        /// 其他单位1
        /// </summary>
        [DataMember]
        public double OtherUnit1
        {
            set { _other_unit1 = value; }
            get { return _other_unit1; }
        }
        /// <summary>
        /// 其他单位2
        /// </summary>
        [DataMember]
        public double OtherUnit2
        {
            set { _other_unit2 = value; }
            get { return _other_unit2; }
        }
        /// <summary>
        /// 包装编码
        /// </summary>
        [DataMember]
        public string PackID
        {
            set { _pack_id = value; }
            get { return _pack_id; }
        }
        /// <summary>
        /// 包装单位
        /// </summary>
        [DataMember]
        public string UomID
        {
            set { _uom_id = value; }
            get { return _uom_id; }
        }
        /// <summary>
        /// 单位换算前系数
        /// </summary>
        [DataMember]
        public int UomCalc
        {
            set { _uom_calc = value; }
            get { return _uom_calc; }
        }
        /// <summary>
        /// 转换系数单位数量
        /// </summary>
        [DataMember]
        public decimal UomQty
        {
            set { _uom_qty = value; }
            get { return _uom_qty; }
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
        /// 收货机行号
        /// </summary>
        [DataMember]
        public int ReceiptLineID
        {
            set { _receipt_line_id = value; }
            get { return _receipt_line_id; }
        }
        /// <summary>
        /// 锁定代码
        /// </summary>
        [DataMember]
        public string HoldCode
        {
            set { _hold_code = value; }
            get { return _hold_code; }
        }
        /// <summary>
        /// 时间戳
        /// </summary>
        [DataMember]
        public byte[] Ts
        {
            // Assigning null clears the stored array. A serializer round trip produces a new array
            // with the same bytes, so a reference comparison against the original array fails
            // after transfer.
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
            // The audit fields are plain properties too: nothing stamps CreatedDate or UpdatedDate
            // automatically. They stay at DateTime.MinValue unless a caller or the positional
            // constructor sets them.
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
        #endregion Model

       

        /// <summary>
        /// Leaves every field at its type default: null strings and array, zero numbers, and
        /// DateTime.MinValue dates. Object-initializer code starts from this blank state, the same
        /// one a data-contract deserializer starts from before filling members.
        /// </summary>
        public InboundDetailInfo()
        {
            

        }

        /// <summary>
        /// Copies all forty-nine arguments positionally into their properties in declaration order,
        /// going through the setters rather than the fields. Many neighbouring parameters share the
        /// type string, decimal or double, so swapping two of them still compiles and silently
        /// stores values in the wrong members. Named arguments at the call site guard against that.
        /// </summary>
        public InboundDetailInfo(int rowid, string wh_id, string trans_id, string trans_type, string owner_id, string sku_id, string lot, string from_loc, string from_lpn_id, string to_loc, string to_lpn_id, string source_trans_id, string source_trans_type, string status, string lot_attr01, string lot_attr02, string lot_attr03, string lot_attr04, string lot_attr05, string lot_attr06, string lot_attr07, string lot_attr08, string lot_attr09, string lot_attr10, DateTime produce_date, DateTime expiry_date, DateTime receipt_date, string external_lot, decimal qty, decimal case_cnt, decimal inner_pack, decimal pallet, double cube, double gross_wgt, double net_wgt, double other_unit1, double other_unit2, string pack_id, string uom_id, int uom_calc, decimal uom_qty, string receipt_id, int receipt_line_id, string hold_code, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            // Each assignment goes through the public setter, so any logic placed in a setter also
            // runs for values passed to this constructor.
            RowID = rowid;
            WhID = wh_id;
            TransID = trans_id;
            TransType = trans_type;
            OwnerID = owner_id;
            SkuID = sku_id;
            Lot = lot;
            FromLoc = from_loc;
            FromLpnID = from_lpn_id;
            ToLoc = to_loc;
            ToLpnID = to_lpn_id;
            SourceTransID = source_trans_id;
            SourceTransType = source_trans_type;
            Status = status;
            LotAttr01 = lot_attr01;
            LotAttr02 = lot_attr02;
            LotAttr03 = lot_attr03;
            LotAttr04 = lot_attr04;
            LotAttr05 = lot_attr05;
            LotAttr06 = lot_attr06;
            LotAttr07 = lot_attr07;
            LotAttr08 = lot_attr08;
            LotAttr09 = lot_attr09;
            LotAttr10 = lot_attr10;
            ProduceDate = produce_date;
            ExpiryDate = expiry_date;
            ReceiptDate = receipt_date;
            ExternalLot = external_lot;
            Qty = qty;
            CaseCnt = case_cnt;
            InnerPack = inner_pack;
            Pallet = pallet;
            Cube = cube;
            GrossWgt = gross_wgt;
            NetWgt = net_wgt;
            OtherUnit1 = other_unit1;
            OtherUnit2 = other_unit2;
            PackID = pack_id;
            UomID = uom_id;
            UomCalc = uom_calc;
            UomQty = uom_qty;
            ReceiptID = receipt_id;
            ReceiptLineID = receipt_line_id;
            HoldCode = hold_code;
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }
    }
}
