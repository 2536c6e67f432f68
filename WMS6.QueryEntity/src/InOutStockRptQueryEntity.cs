/*
 * Holds the filter values for a stock ledger report query as a serializable data contract. The
 * values are owner, SKU, description, SKU class, a start/end time range, ten lot attributes and
 * several lot fields. Each property passes straight through to its private field, with no
 * validation, trimming or type conversion. Callers therefore get back exactly what they set,
 * including null.
 */
using System.Runtime.Serialization;



namespace WMS6.QueryEntity
{
	/// <summary>
	/// 流水账
	/// </summary>
	[DataContract]
	public class InOutStockRptQueryEntity : BaseQuery
	{
		/// <summary>
		/// Every criterion is kept as a raw string, dates included, so parsing and format checks
		/// fall to whatever code reads these values.
		/// </summary>
		private string _OWNER_ID;
		private string _SKU_ID;
		private string _DESCR;
		private string _SKUCLASS_ID;
		private string _STARTDATETIME;
		private string _ENDDATETIME;

		/// <summary>
		/// A string, not a bool, so callers must agree on the text values that mean yes or no.
		/// </summary>
		private string _IsLotAttri;////// 批次属性
		private string _LOT_ATTR01;
		private string _LOT_ATTR02;
		private string _LOT_ATTR03;
		private string _LOT_ATTR04;
		private string _LOT_ATTR05;
		private string _LOT_ATTR06;
		private string _LOT_ATTR07;
		private string _LOT_ATTR08;
		private string _LOT_ATTR09;
		private string _LOT_ATTR10;
		private string _PRODUCE_DATE;
		private string _EXPIRY_DATE;
		private string _EXTERNAL_LOT;
		private string _VENDOR_ID;

		/// <summary>
		/// With no Name given, each serialized member name equals the property name, so renaming a
		/// property changes the contract that clients see.
		/// </summary>
		[DataMember()]
		public string OWNER_ID
		{
			get { return _OWNER_ID; }
			set { _OWNER_ID = value; }
		}

		[DataMember()]
		public string SKU_ID
		{
			get { return _SKU_ID; }
			set { _SKU_ID = value; }
		}

		[DataMember()]
		public string DESCR
		{
			get { return _DESCR; }
			set { _DESCR = value; }
		}

		[DataMember()]
		public string SKUCLASS_ID
		{
			get { return _SKUCLASS_ID; }
			set { _SKUCLASS_ID = value; }
		}

		[DataMember()]
		public string STARTDATETIME
		{
			// Nothing checks that the start precedes the end, or that either is present.
			get { return _STARTDATETIME; }
			set { _STARTDATETIME = value; }
		}

		[DataMember()]
		public string ENDDATETIME
		{
			get { return _ENDDATETIME; }
			set { _ENDDATETIME = value; }
		}
		/// <summary>
		/// 属性是否需要显示
		/// </summary>
		[DataMember()]
		public string IsLotAttri
		{
			get { return _IsLotAttri; }
			set { _IsLotAttri = value; }
		}

		[DataMember()]
		public string LOT_ATTR01
		{
			// The ten lot attribute slots are independent; an unset slot stays null.
			get { return _LOT_ATTR01; }
			set { _LOT_ATTR01 = value; }
		}

		[DataMember()]
		public string LOT_ATTR02
		{
			get { return _LOT_ATTR02; }
			set { _LOT_ATTR02 = value; }
		}

		[DataMember()]
		public string LOT_ATTR03
		{
			get { return _LOT_ATTR03; }
			set { _LOT_ATTR03 = value; }
		}

		[DataMember()]
		public string LOT_ATTR04
		{
			get { return _LOT_ATTR04; }
			set { _LOT_ATTR04 = value; }
		}

		[DataMember()]
		public string LOT_ATTR05
		{
			get { return _LOT_ATTR05; }
			set { _LOT_ATTR05 = value; }
		}

		[DataMember()]
		public string LOT_ATTR06
		{
			get { return _LOT_ATTR06; }
			set { _LOT_ATTR06 = value; }
		}

		[DataMember()]
		public string LOT_ATTR07
		{
			get { return _LOT_ATTR07; }
			set { _LOT_ATTR07 = value; }
		}

		[DataMember()]
		public string LOT_ATTR08
		{
			get { return _LOT_ATTR08; }
			set { _LOT_ATTR08 = value; }
		}

		[DataMember()]
		public string LOT_ATTR09
		{
			get { return _LOT_ATTR09; }
			set { _LOT_ATTR09 = value; }
		}

		[DataMember()]
		public string LOT_ATTR10
		{
			get { return _LOT_ATTR10; }
			set { _LOT_ATTR10 = value; }
		}
		/// <summary>
		/// 生产日期
		/// </summary>
		[DataMember()]
		public string PRODUCE_DATE
		{
			// Like the other dates, this is never parsed, so an invalid date is accepted here.
			get { return _PRODUCE_DATE; }
			set { _PRODUCE_DATE = value; }
		}
		/// <summary>
		/// 过期日期
		/// </summary>
		[DataMember()]
		public string EXPIRY_DATE
		{
			get { return _EXPIRY_DATE; }
			set { _EXPIRY_DATE = value; }
		}
		/// <summary>
		/// 外部批次
		/// </summary>
		[DataMember()]
		public string EXTERNAL_LOT
		{
			get { return _EXTERNAL_LOT; }
			set { _EXTERNAL_LOT = value; }
		}
		/// <summary>
		/// 供应商
		/// </summary>
		[DataMember()]
		public string VENDOR_ID
		{
			get { return _VENDOR_ID; }
			set { _VENDOR_ID = value; }
		}
    }
}
