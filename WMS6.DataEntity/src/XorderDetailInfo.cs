/*
 * Holds one Xorder detail line as a data object serialized by DataContractSerializer: its order
 * and line keys, owner and SKU, quantities, status, base order id and audit fields. Every property
 * simply stores and returns its own private field, so the class keeps no rule linking one value to
 * another. Values arrive through the setters, through the full constructor, or from the serializer
 * without any constructor running. Keeping related values consistent is up to whoever fills the
 * object.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only the [DataMember] properties define the serialized form, written alphabetically because
    /// no Order is set. The unattributed private fields are not serialized on their own.
    /// </summary>
    [DataContract]
    public class XorderDetailInfo
    {
        #region private variables 
        private int _row_id;
	    private string _wh_id;
	    private string _order_id;
	    private int _line_id;
	    private string _owner_id;
	    private string _sku_id;
	    /// <summary>
	    /// The six decimal quantities are stored independently. For example, setting OriginalQty 10
	    /// and ShippedQty 4 leaves OpenQty at whatever it was last given (0 on a new object),
	    /// because nothing here computes it.
	    /// </summary>
	    private decimal _original_qty;
	    private decimal _shipped_qty;
	    private decimal _open_qty;
	    private decimal _processed_qty;
	    private string _status;
	    private decimal _to_process_qty;
	    /// <summary>
	    /// Sequence is a decimal, unlike the int LineID, and nothing in the class relates the two.
	    /// </summary>
	    private decimal _sequence;
	    private string _base_order_id;
	    private decimal _converted_qty;
	    private byte[] _ts;
	    private string _created_by;
	    private DateTime _created_date;
	    private string _updated_by;
	    private DateTime _updated_date;

       #endregion

        #region public properties
        /// <summary>
        /// Each property name is its contract member name, as no DataMember sets Name. Renaming a
        /// property changes the serialized form.
        /// </summary>
        [DataMember]
        public int RowID
        {
            get { return this._row_id; }
            set { this._row_id = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return this._wh_id; }
            set { this._wh_id = value; }
        }

        [DataMember]
        public string OrderID
        {
            get { return this._order_id; }
            set { this._order_id = value; }
        }

        [DataMember]
        public int LineID
        {
            get { return this._line_id; }
            set { this._line_id = value; }
        }

        [DataMember]
        public string OwnerID
        {
            get { return this._owner_id; }
            set { this._owner_id = value; }
        }

        [DataMember]
        public string SkuID
        {
            get { return this._sku_id; }
            set { this._sku_id = value; }
        }

        [DataMember]
        public decimal OriginalQty
        {
            get { return this._original_qty; }
            set { this._original_qty = value; }
        }

        [DataMember]
        public decimal ShippedQty
        {
            get { return this._shipped_qty; }
            set { this._shipped_qty = value; }
        }

        [DataMember]
        public decimal OpenQty
        {
            get { return this._open_qty; }
            set { this._open_qty = value; }
        }

        [DataMember]
        public decimal ProcessedQty
        {
            get { return this._processed_qty; }
            set { this._processed_qty = value; }
        }

        [DataMember]
        public string Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        [DataMember]
        public decimal ToProcessQty
        {
            get { return this._to_process_qty; }
            set { this._to_process_qty = value; }
        }

        [DataMember]
        public decimal Sequence
        {
            get { return this._sequence; }
            set { this._sequence = value; }
        }

        [DataMember]
        public string BaseOrderID
        {
            get { return this._base_order_id; }
            set { this._base_order_id = value; }
        }

        [DataMember]
        public decimal ConvertedQty
        {
            get { return this._converted_qty; }
            set { this._converted_qty = value; }
        }

        /// <summary>
        /// The setter keeps the caller's array reference, so later edits to that array show through
        /// Ts.
        /// </summary>
        [DataMember]
        public byte[] Ts
        {
            get { return this._ts; }
            set { this._ts = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return this._created_by; }
            set { this._created_by = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return this._created_date; }
            set { this._created_date = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return this._updated_by; }
            set { this._updated_by = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return this._updated_date; }
            set { this._updated_date = value; }
        }


        #endregion

        #region constructors

        /// <summary>
        /// Leaves strings and Ts null, numbers 0 and both dates DateTime.MinValue. Deserialization
        /// bypasses this constructor as well as the full one.
        /// </summary>
        public XorderDetailInfo() { }

        /// <summary>
        /// Assigns all twenty arguments through the setters in parameter order. original_qty,
        /// shipped_qty, open_qty and processed_qty are four decimals in a row, so passing them in a
        /// different order compiles and stores each quantity in the wrong property.
        /// </summary>
        public XorderDetailInfo(
                int rowid,
                string wh_id,
                string order_id,
                int line_id,
                string owner_id,
                string sku_id,
                decimal original_qty,
                decimal shipped_qty,
                decimal open_qty,
                decimal processed_qty,
                string status,
                decimal to_process_qty,
                decimal sequence,
                string base_order_id,
                decimal converted_qty,
                byte[] ts,
                string created_by,
                DateTime created_date,
                string updated_by,
                DateTime updated_date
            )
        {
            this.RowID = rowid;
		    this.WhID = wh_id;
		    this.OrderID = order_id;
		    this.LineID = line_id;
		    this.OwnerID = owner_id;
		    this.SkuID = sku_id;
		    this.OriginalQty = original_qty;
		    this.ShippedQty = shipped_qty;
		    this.OpenQty = open_qty;
		    this.ProcessedQty = processed_qty;
		    this.Status = status;
		    this.ToProcessQty = to_process_qty;
		    this.Sequence = sequence;
		    this.BaseOrderID = base_order_id;
		    this.ConvertedQty = converted_qty;
		    this.Ts = ts;
		    this.CreatedBy = created_by;
		    this.CreatedDate = created_date;
		    this.UpdatedBy = updated_by;
		    this.UpdatedDate = updated_date;

        }


        #endregion
    }
}
