/*
 * Carries one order-selection record as plain values: an identifier, a description and flag
 * strings, many paired Start/End bounds over order, party, shipping, item and Udf fields, a few
 * numeric batch limits, a byte array and audit fields. Every public property is marked DataMember
 * and only reads or writes its own private field, with no checks. Serializers and callers move
 * data in and out through these accessors. Values arrive either through the setters or through the
 * full positional constructor, which copies each argument into its field. No member reads another,
 * so there is no shared state and no required call order.
 */
using System;
using System.Runtime.Serialization;
namespace WMS6.DataEntity
{
	#region OrderSelectionInfo
	/// <summary>
	/// _OrderSelectionInfoINFO:实体类
	/// </summary>
	[DataContract]
	public class OrderSelectionInfo
	{
        /// <summary>
		/// RowID
        /// </summary>		
		
		private int _rowid;
		/// <summary>
		/// DataMember sits on the property, not on the private field above it, so the serializer
		/// goes through this getter and setter and uses the property name RowID as the element
		/// name. Renaming a property therefore changes its serialized name unless a Name is given
		/// in the attribute. As an int, RowID is 0 on any instance built with the empty
		/// constructor, so 0 cannot be told apart from a value never assigned.
		/// </summary>
		[DataMember]
		public int RowID
		{
			get{ return _rowid; }
			set{ _rowid = value; }
		}		
		/// <summary>
		/// WhID
        /// </summary>		
		
		private string _wh_id;
		/// <summary>
		/// WhID and the other string members accept null and empty strings alike. The setter stores
		/// the reference as given, with no trimming or length limit, so any normalisation must
		/// happen before assignment.
		/// </summary>
		[DataMember]
		public string WhID
		{
			get{ return _wh_id; }
			set{ _wh_id = value; }
		}		
		/// <summary>
		/// Order Selection ID
        /// </summary>		
		
		private string _order_selection_id;
		/// <summary>
		/// Nothing here requires OrderSelectionID to be unique or non-null. Equals and GetHashCode
		/// are not overridden, so two instances with the same values still compare unequal, by
		/// reference.
		/// </summary>
		[DataMember]
		public string OrderSelectionID
		{
			get{ return _order_selection_id; }
			set{ _order_selection_id = value; }
		}		
		/// <summary>
		/// Order Selection Description
        /// </summary>		
		
		private string _descr;
		/// <summary>
		/// No DataMember sets an Order, so DataContractSerializer writes members in alphabetical
		/// order of their names rather than in the order they appear here. Reordering properties in
		/// this file does not change the serialized layout.
		/// </summary>
		[DataMember]
		public string Descr
		{
			get{ return _descr; }
			set{ _descr = value; }
		}		
		/// <summary>
		/// IsDefault
        /// </summary>		
		
		private string _is_default;
		/// <summary>
		/// IsDefault is a string rather than a bool, so any text is accepted. IsActive,
		/// SystemCreated and EnablePacking follow the same pattern, and what their values mean is
		/// settled only by the code that reads them.
		/// </summary>
		[DataMember]
		public string IsDefault
		{
			get{ return _is_default; }
			set{ _is_default = value; }
		}		
		/// <summary>
		/// Order Status Start
        /// </summary>		
		
		private string _order_status_start;
		/// <summary>
		/// This is the first of the many Start/End pairs. The two halves are separate strings set
		/// independently, and no member compares them, so a start that sorts after its end, or a
		/// pair with only one half set, is stored unchanged. Any comparison of these strings
		/// happens outside this class, and that code decides whether ordinal or culture rules
		/// apply, for example whether "10" falls before or after "9".
		/// </summary>
		[DataMember]
		public string OrderStatusStart
		{
			get{ return _order_status_start; }
			set{ _order_status_start = value; }
		}		
		/// <summary>
		/// Order Status End
        /// </summary>		
		
		private string _order_status_end;
		[DataMember]
		public string OrderStatusEnd
		{
			get{ return _order_status_end; }
			set{ _order_status_end = value; }
		}		
		/// <summary>
		/// Order Date Start
        /// </summary>		
		
		private DateTime _order_date_start;
		/// <summary>
		/// DateTime is a value type, so an unassigned OrderDateStart holds DateTime.MinValue rather
		/// than null. With the empty constructor, all four order and delivery date bounds, plus
		/// CreatedDate and UpdatedDate, start at that value, and the type offers no separate absent
		/// state.
		/// </summary>
		[DataMember]
		public DateTime OrderDateStart
		{
			get{ return _order_date_start; }
			set{ _order_date_start = value; }
		}		
		/// <summary>
		/// Order Date End
        /// </summary>		
		
		private DateTime _order_date_end;
		/// <summary>
		/// No member checks that OrderDateEnd is at or after OrderDateStart, so an earlier end is
		/// kept as given. If the bounds are compared, DateTime comparison uses ticks alone and
		/// ignores Kind, so a UTC start and a local end are compared without conversion.
		/// </summary>
		[DataMember]
		public DateTime OrderDateEnd
		{
			get{ return _order_date_end; }
			set{ _order_date_end = value; }
		}		
		/// <summary>
		/// Delivery Date Start
        /// </summary>		
		
		private DateTime _delivery_date_start;
		[DataMember]
		public DateTime DeliveryDateStart
		{
			get{ return _delivery_date_start; }
			set{ _delivery_date_start = value; }
		}		
		/// <summary>
		/// Delivery Date End
        /// </summary>		
		
		private DateTime _delivery_date_end;
		[DataMember]
		public DateTime DeliveryDateEnd
		{
			get{ return _delivery_date_end; }
			set{ _delivery_date_end = value; }
		}		
		/// <summary>
		/// Order Type Start
        /// </summary>		
		
		private string _order_type_start;
		/// <summary>
		/// The order type, group and priority bounds are strings even where values look numeric, so
		/// they are kept exactly as supplied, including leading zeros or spaces. "05" and "5" are
		/// different stored values.
		/// </summary>
		[DataMember]
		public string OrderTypeStart
		{
			get{ return _order_type_start; }
			set{ _order_type_start = value; }
		}		
		/// <summary>
		/// Order Type End
        /// </summary>		
		
		private string _order_type_end;
		[DataMember]
		public string OrderTypeEnd
		{
			get{ return _order_type_end; }
			set{ _order_type_end = value; }
		}		
		/// <summary>
		/// Order Group Start
        /// </summary>		
		
		private string _order_group_start;
		[DataMember]
		public string OrderGroupStart
		{
			get{ return _order_group_start; }
			set{ _order_group_start = value; }
		}		
		/// <summary>
		/// Order Group End
        /// </summary>		
		
		private string _order_group_end;
		[DataMember]
		public string OrderGroupEnd
		{
			get{ return _order_group_end; }
			set{ _order_group_end = value; }
		}		
		/// <summary>
		/// Order Priority Start
        /// </summary>		
		
		private string _order_priority_start;
		[DataMember]
		public string OrderPriorityStart
		{
			get{ return _order_priority_start; }
			set{ _order_priority_start = value; }
		}		
		/// <summary>
		/// Order Priority End
        /// </summary>		
		
		private string _order_priority_end;
		[DataMember]
		public string OrderPriorityEnd
		{
			get{ return _order_priority_end; }
			set{ _order_priority_end = value; }
		}		
		/// <summary>
		/// Owner Id Start
        /// </summary>		
		
		private string _owner_id_start;
		[DataMember]
		public string OwnerIdStart
		{
			get{ return _owner_id_start; }
			set{ _owner_id_start = value; }
		}		
		/// <summary>
		/// Owner Id End
        /// </summary>		
		
		private string _owner_id_end;
		[DataMember]
		public string OwnerIdEnd
		{
			get{ return _owner_id_end; }
			set{ _owner_id_end = value; }
		}		
		/// <summary>
		/// order_id_start
        /// </summary>		
		
		private string _order_id_start;
		/// <summary>
		/// A null bound and an empty-string bound are stored as distinct values; the class does not
		/// collapse one into the other.
		/// </summary>
		[DataMember]
		public string OrderIdStart
		{
			get{ return _order_id_start; }
			set{ _order_id_start = value; }
		}		
		/// <summary>
		/// order_id_end
        /// </summary>		
		
		private string _order_id_end;
		[DataMember]
		public string OrderIdEnd
		{
			get{ return _order_id_end; }
			set{ _order_id_end = value; }
		}		
		/// <summary>
		/// ExternOrderId Start
        /// </summary>		
		
		private string _extern_order_id_start;
		[DataMember]
		public string ExternOrderIdStart
		{
			get{ return _extern_order_id_start; }
			set{ _extern_order_id_start = value; }
		}		
		/// <summary>
		/// ExternOrderId End
        /// </summary>		
		
		private string _extern_order_id_end;
		[DataMember]
		public string ExternOrderIdEnd
		{
			get{ return _extern_order_id_end; }
			set{ _extern_order_id_end = value; }
		}		
		/// <summary>
		/// ConsigneeId Start
        /// </summary>		
		
		private string _consignee_id_start;
		[DataMember]
		public string ConsigneeIdStart
		{
			get{ return _consignee_id_start; }
			set{ _consignee_id_start = value; }
		}		
		/// <summary>
		/// ConsigneeId End
        /// </summary>		
		
		private string _consignee_id_end;
		[DataMember]
		public string ConsigneeIdEnd
		{
			get{ return _consignee_id_end; }
			set{ _consignee_id_end = value; }
		}		
		/// <summary>
		/// Carrier Id Start
        /// </summary>		
		
		private string _carrier_id_start;
		[DataMember]
		public string CarrierIdStart
		{
			get{ return _carrier_id_start; }
			set{ _carrier_id_start = value; }
		}		
		/// <summary>
		/// Carrier Id End
        /// </summary>		
		
		private string _carrier_id_end;
		[DataMember]
		public string CarrierIdEnd
		{
			get{ return _carrier_id_end; }
			set{ _carrier_id_end = value; }
		}		
		/// <summary>
		/// Route Start
        /// </summary>		
		
		private string _route_start;
		[DataMember]
		public string RouteStart
		{
			get{ return _route_start; }
			set{ _route_start = value; }
		}		
		/// <summary>
		/// Route End
        /// </summary>		
		
		private string _route_end;
		[DataMember]
		public string RouteEnd
		{
			get{ return _route_end; }
			set{ _route_end = value; }
		}		
		/// <summary>
		/// Door Start
        /// </summary>		
		
		private string _door_start;
		[DataMember]
		public string DoorStart
		{
			get{ return _door_start; }
			set{ _door_start = value; }
		}		
		/// <summary>
		/// Door End
        /// </summary>		
		
		private string _door_end;
		[DataMember]
		public string DoorEnd
		{
			get{ return _door_end; }
			set{ _door_end = value; }
		}		
		/// <summary>
		/// Stop Start
        /// </summary>		
		
		private string _stop_start;
		[DataMember]
		public string StopStart
		{
			get{ return _stop_start; }
			set{ _stop_start = value; }
		}		
		/// <summary>
		/// Stop End
        /// </summary>		
		
		private string _stop_end;
		[DataMember]
		public string StopEnd
		{
			get{ return _stop_end; }
			set{ _stop_end = value; }
		}		
		/// <summary>
		/// Load Id Start
        /// </summary>		
		
		private string _load_id_start;
		[DataMember]
		public string LoadIdStart
		{
			get{ return _load_id_start; }
			set{ _load_id_start = value; }
		}		
		/// <summary>
		/// Load Id End
        /// </summary>		
		
		private string _load_id_end;
		[DataMember]
		public string LoadIdEnd
		{
			get{ return _load_id_end; }
			set{ _load_id_end = value; }
		}		
		/// <summary>
		/// Company Start
        /// </summary>		
		
		private string _company_start;
		[DataMember]
		public string CompanyStart
		{
			get{ return _company_start; }
			set{ _company_start = value; }
		}		
		/// <summary>
		/// Company End
        /// </summary>		
		
		private string _company_end;
		[DataMember]
		public string CompanyEnd
		{
			get{ return _company_end; }
			set{ _company_end = value; }
		}		
		/// <summary>
		/// State Start
        /// </summary>		
		
		private string _state_start;
		[DataMember]
		public string StateStart
		{
			get{ return _state_start; }
			set{ _state_start = value; }
		}		
		/// <summary>
		/// State End
        /// </summary>		
		
		private string _state_end;
		[DataMember]
		public string StateEnd
		{
			get{ return _state_end; }
			set{ _state_end = value; }
		}		
		/// <summary>
		/// Zip Start
        /// </summary>		
		
		private string _zip_start;
		[DataMember]
		public string ZipStart
		{
			get{ return _zip_start; }
			set{ _zip_start = value; }
		}		
		/// <summary>
		/// Zip End
        /// </summary>		
		
		private string _zip_end;
		[DataMember]
		public string ZipEnd
		{
			get{ return _zip_end; }
			set{ _zip_end = value; }
		}		
		/// <summary>
		/// City Begin
        /// </summary>		
		
		private string _city_begin;
		/// <summary>
		/// This pair is named CityBegin and CityEnd, not CityStart. Code or mappings that build
		/// member names from a stem plus "Start" will not find it, and the serialized name is also
		/// CityBegin.
		/// </summary>
		[DataMember]
		public string CityBegin
		{
			get{ return _city_begin; }
			set{ _city_begin = value; }
		}		
		/// <summary>
		/// City End
        /// </summary>		
		
		private string _city_end;
		[DataMember]
		public string CityEnd
		{
			get{ return _city_end; }
			set{ _city_end = value; }
		}		
		/// <summary>
		/// CartonGroup
        /// </summary>		
		
		private string _carton_group;
		/// <summary>
		/// CartonGroup is a single value, not a Start/End pair like the members around it, so it
		/// holds one string with no range.
		/// </summary>
		[DataMember]
		public string CartonGroup
		{
			get{ return _carton_group; }
			set{ _carton_group = value; }
		}		
		/// <summary>
		/// EnablePacking
        /// </summary>		
		
		private string _enable_packing;
		[DataMember]
		public string EnablePacking
		{
			get{ return _enable_packing; }
			set{ _enable_packing = value; }
		}		
		/// <summary>
		/// MaxOrders
        /// </summary>		
		
		private int _max_orders;
		/// <summary>
		/// MaxOrders is an int, so zero or a negative number passes through the setter. An instance
		/// from the empty constructor reports 0.
		/// </summary>
		[DataMember]
		public int MaxOrders
		{
			get{ return _max_orders; }
			set{ _max_orders = value; }
		}		
		/// <summary>
		/// BatchPickMaxCube
        /// </summary>		
		
		private decimal _batch_pick_max_cube;
		/// <summary>
		/// BatchPickMaxCube is a decimal, which stores base-ten fractions exactly: 0.1m + 0.2m
		/// equals exactly 0.3m, where double arithmetic would not. The value has no lower or upper
		/// limit here.
		/// </summary>
		[DataMember]
		public decimal BatchPickMaxCube
		{
			get{ return _batch_pick_max_cube; }
			set{ _batch_pick_max_cube = value; }
		}		
		/// <summary>
		/// BatchPickMaxCount
        /// </summary>		
		
		private decimal _batch_pick_max_count;
		/// <summary>
		/// BatchPickMaxCount is also a decimal, so a fractional value such as 2.5m is accepted and
		/// kept as is. Nothing here rounds it to a whole number.
		/// </summary>
		[DataMember]
		public decimal BatchPickMaxCount
		{
			get{ return _batch_pick_max_count; }
			set{ _batch_pick_max_count = value; }
		}		
		/// <summary>
		/// OrderHandingTypeStart
        /// </summary>		
		
		private string _order_handing_type_start;
		/// <summary>
		/// The OrderHandingType pair is serialized under exactly these names, so any client must
		/// use the same spelling.
		/// </summary>
		[DataMember]
		public string OrderHandingTypeStart
		{
			get{ return _order_handing_type_start; }
			set{ _order_handing_type_start = value; }
		}		
		/// <summary>
		/// OrderHandingTypeEnd
        /// </summary>		
		
		private string _order_handing_type_end;
		[DataMember]
		public string OrderHandingTypeEnd
		{
			get{ return _order_handing_type_end; }
			set{ _order_handing_type_end = value; }
		}		
		/// <summary>
		/// SkuClassIdStart
        /// </summary>		
		
		private string _sku_class_id_start;
		/// <summary>
		/// The item-level bounds from here on (class, two group levels, id, Abc and lot) follow the
		/// same string-pair rules as the order-level bounds above.
		/// </summary>
		[DataMember]
		public string SkuClassIdStart
		{
			get{ return _sku_class_id_start; }
			set{ _sku_class_id_start = value; }
		}		
		/// <summary>
		/// SkuClassIdEnd
        /// </summary>		
		
		private string _sku_class_id_end;
		[DataMember]
		public string SkuClassIdEnd
		{
			get{ return _sku_class_id_end; }
			set{ _sku_class_id_end = value; }
		}		
		/// <summary>
		/// SkuGroupStart
        /// </summary>		
		
		private string _sku_group_start;
		[DataMember]
		public string SkuGroupStart
		{
			get{ return _sku_group_start; }
			set{ _sku_group_start = value; }
		}		
		/// <summary>
		/// SkuGroupEnd
        /// </summary>		
		
		private string _sku_group_end;
		[DataMember]
		public string SkuGroupEnd
		{
			get{ return _sku_group_end; }
			set{ _sku_group_end = value; }
		}		
		/// <summary>
		/// SkuGroup2Start
        /// </summary>		
		
		private string _sku_group2_start;
		[DataMember]
		public string SkuGroup2Start
		{
			get{ return _sku_group2_start; }
			set{ _sku_group2_start = value; }
		}		
		/// <summary>
		/// SkuGroup2End
        /// </summary>		
		
		private string _sku_group2_end;
		[DataMember]
		public string SkuGroup2End
		{
			get{ return _sku_group2_end; }
			set{ _sku_group2_end = value; }
		}		
		/// <summary>
		/// SkuIdStart
        /// </summary>		
		
		private string _sku_id_start;
		[DataMember]
		public string SkuIdStart
		{
			get{ return _sku_id_start; }
			set{ _sku_id_start = value; }
		}		
		/// <summary>
		/// SkuIdEnd
        /// </summary>		
		
		private string _sku_id_end;
		[DataMember]
		public string SkuIdEnd
		{
			get{ return _sku_id_end; }
			set{ _sku_id_end = value; }
		}		
		/// <summary>
		/// AbcStart
        /// </summary>		
		
		private string _abc_start;
		[DataMember]
		public string AbcStart
		{
			get{ return _abc_start; }
			set{ _abc_start = value; }
		}		
		/// <summary>
		/// AbcEnd
        /// </summary>		
		
		private string _abc_end;
		[DataMember]
		public string AbcEnd
		{
			get{ return _abc_end; }
			set{ _abc_end = value; }
		}		
		/// <summary>
		/// LotStart
        /// </summary>		
		
		private string _lot_start;
		[DataMember]
		public string LotStart
		{
			get{ return _lot_start; }
			set{ _lot_start = value; }
		}		
		/// <summary>
		/// LotEnd
        /// </summary>		
		
		private string _lot_end;
		[DataMember]
		public string LotEnd
		{
			get{ return _lot_end; }
			set{ _lot_end = value; }
		}		
		/// <summary>
		/// Udf1Start
        /// </summary>		
		
		private string _udf1_start;
		/// <summary>
		/// The five numbered Udf pairs carry no type or format of their own. Each half is an
		/// unconstrained string whose meaning depends on the code that fills and reads it.
		/// </summary>
		[DataMember]
		public string Udf1Start
		{
			get{ return _udf1_start; }
			set{ _udf1_start = value; }
		}		
		/// <summary>
		/// Udf1End
        /// </summary>		
		
		private string _udf1_end;
		[DataMember]
		public string Udf1End
		{
			get{ return _udf1_end; }
			set{ _udf1_end = value; }
		}		
		/// <summary>
		/// Udf2Start
        /// </summary>		
		
		private string _udf2_start;
		[DataMember]
		public string Udf2Start
		{
			get{ return _udf2_start; }
			set{ _udf2_start = value; }
		}		
		/// <summary>
		/// Udf2End
        /// </summary>		
		
		private string _udf2_end;
		[DataMember]
		public string Udf2End
		{
			get{ return _udf2_end; }
			set{ _udf2_end = value; }
		}		
		/// <summary>
		/// Udf3Start
        /// </summary>		
		
		private string _udf3_start;
		[DataMember]
		public string Udf3Start
		{
			get{ return _udf3_start; }
			set{ _udf3_start = value; }
		}		
		/// <summary>
		/// Udf3End
        /// </summary>		
		
		private string _udf3_end;
		[DataMember]
		public string Udf3End
		{
			get{ return _udf3_end; }
			set{ _udf3_end = value; }
		}		
		/// <summary>
		/// Udf4Start
        /// </summary>		
		
		private string _udf4_start;
		[DataMember]
		public string Udf4Start
		{
			get{ return _udf4_start; }
			set{ _udf4_start = value; }
		}		
		/// <summary>
		/// Udf4End
        /// </summary>		
		
		private string _udf4_end;
		[DataMember]
		public string Udf4End
		{
			get{ return _udf4_end; }
			set{ _udf4_end = value; }
		}		
		/// <summary>
		/// Udf5Start
        /// </summary>		
		
		private string _udf5_start;
		[DataMember]
		public string Udf5Start
		{
			get{ return _udf5_start; }
			set{ _udf5_start = value; }
		}		
		/// <summary>
		/// Udf5End
        /// </summary>		
		
		private string _udf5_end;
		[DataMember]
		public string Udf5End
		{
			get{ return _udf5_end; }
			set{ _udf5_end = value; }
		}		
		/// <summary>
		/// IsActive
        /// </summary>		
		
		private string _is_active;
		[DataMember]
		public string IsActive
		{
			get{ return _is_active; }
			set{ _is_active = value; }
		}		
		/// <summary>
		/// SystemCreated
        /// </summary>		
		
		private string _system_created;
		/// <summary>
		/// SystemCreated, like IsActive, is plain text. Every setter is public, so nothing here
		/// stops a caller from changing it after the record is built.
		/// </summary>
		[DataMember]
		public string SystemCreated
		{
			get{ return _system_created; }
			set{ _system_created = value; }
		}		
		/// <summary>
		/// Ts
        /// </summary>		
		
		private byte[] _ts;
		/// <summary>
		/// Ts holds a byte array by reference. The setter and the constructor keep the caller's
		/// array itself, so writing into that array afterwards also changes what this instance
		/// holds and what it will serialize. Null is accepted.
		/// </summary>
		[DataMember]
		public byte[] Ts
		{
			get{ return _ts; }
			set{ _ts = value; }
		}		
		/// <summary>
		/// CreatedBy
        /// </summary>		
		
		private string _created_by;
		/// <summary>
		/// The audit members CreatedBy, CreatedDate, UpdatedBy and UpdatedDate are filled only by
		/// whoever assigns them. The class does not stamp a user or time on construction or on any
		/// set.
		/// </summary>
		[DataMember]
		public string CreatedBy
		{
			get{ return _created_by; }
			set{ _created_by = value; }
		}		
		/// <summary>
		/// CreatedDate
        /// </summary>		
		
		private DateTime _created_date;
		[DataMember]
		public DateTime CreatedDate
		{
			get{ return _created_date; }
			set{ _created_date = value; }
		}		
		/// <summary>
		/// UpdatedBy
        /// </summary>		
		
		private string _updated_by;
		[DataMember]
		public string UpdatedBy
		{
			get{ return _updated_by; }
			set{ _updated_by = value; }
		}		
		/// <summary>
		/// UpdatedDate
        /// </summary>		
		
		private DateTime _updated_date;
		/// <summary>
		/// UpdatedDate may be earlier than CreatedDate or left at DateTime.MinValue; no ordering
		/// between the two is kept.
		/// </summary>
		[DataMember]
		public DateTime UpdatedDate
		{
			get{ return _updated_date; }
			set{ _updated_date = value; }
		}		
		#region 构造函数
		/// <summary>
		/// The empty constructor leaves every string and Ts null, RowID and MaxOrders at 0, both
		/// decimals at 0, and every DateTime at DateTime.MinValue. DataContractSerializer does not
		/// call a constructor when it deserializes, so setup placed in either constructor would not
		/// run for instances read from serialized data.
		/// </summary>
		public OrderSelectionInfo()
		{}
		/// <summary>
		/// This constructor takes all 79 values positionally, in the same order the fields are
		/// declared. Many neighbouring parameters are strings, so two swapped arguments still
		/// compile and land in the wrong fields without error. The empty constructor with
		/// object-initializer syntax names each property instead.
		/// </summary>
		public OrderSelectionInfo(int rowid,string wh_id,string order_selection_id,string descr,string is_default,string order_status_start,string order_status_end,DateTime order_date_start,DateTime order_date_end,DateTime delivery_date_start,DateTime delivery_date_end,string order_type_start,string order_type_end,string order_group_start,string order_group_end,string order_priority_start,string order_priority_end,string owner_id_start,string owner_id_end,string order_id_start,string order_id_end,string extern_order_id_start,string extern_order_id_end,string consignee_id_start,string consignee_id_end,string carrier_id_start,string carrier_id_end,string route_start,string route_end,string door_start,string door_end,string stop_start,string stop_end,string load_id_start,string load_id_end,string company_start,string company_end,string state_start,string state_end,string zip_start,string zip_end,string city_begin,string city_end,string carton_group,string enable_packing,int max_orders,decimal batch_pick_max_cube,decimal batch_pick_max_count,string order_handing_type_start,string order_handing_type_end,string sku_class_id_start,string sku_class_id_end,string sku_group_start,string sku_group_end,string sku_group2_start,string sku_group2_end,string sku_id_start,string sku_id_end,string abc_start,string abc_end,string lot_start,string lot_end,string udf1_start,string udf1_end,string udf2_start,string udf2_end,string udf3_start,string udf3_end,string udf4_start,string udf4_end,string udf5_start,string udf5_end,string is_active,string system_created,byte[] ts,string created_by,DateTime created_date,string updated_by,DateTime updated_date)
		{
			// Each argument is written straight into its backing field, not through the property
			// setter. Any logic later added to a setter would therefore not apply to instances
			// built here.
			this._rowid=rowid;
			this._wh_id=wh_id;
			this._order_selection_id=order_selection_id;
			this._descr=descr;
			this._is_default=is_default;
			this._order_status_start=order_status_start;
			this._order_status_end=order_status_end;
			// Date bounds are copied as values. The two DateTime arguments are not compared, so an
			// end before its start is kept.
			this._order_date_start=order_date_start;
			this._order_date_end=order_date_end;
			this._delivery_date_start=delivery_date_start;
			this._delivery_date_end=delivery_date_end;
			this._order_type_start=order_type_start;
			this._order_type_end=order_type_end;
			this._order_group_start=order_group_start;
			this._order_group_end=order_group_end;
			this._order_priority_start=order_priority_start;
			this._order_priority_end=order_priority_end;
			this._owner_id_start=owner_id_start;
			this._owner_id_end=owner_id_end;
			this._order_id_start=order_id_start;
			this._order_id_end=order_id_end;
			this._extern_order_id_start=extern_order_id_start;
			this._extern_order_id_end=extern_order_id_end;
			this._consignee_id_start=consignee_id_start;
			this._consignee_id_end=consignee_id_end;
			this._carrier_id_start=carrier_id_start;
			this._carrier_id_end=carrier_id_end;
			this._route_start=route_start;
			this._route_end=route_end;
			this._door_start=door_start;
			this._door_end=door_end;
			this._stop_start=stop_start;
			this._stop_end=stop_end;
			this._load_id_start=load_id_start;
			this._load_id_end=load_id_end;
			this._company_start=company_start;
			this._company_end=company_end;
			this._state_start=state_start;
			this._state_end=state_end;
			this._zip_start=zip_start;
			this._zip_end=zip_end;
			this._city_begin=city_begin;
			this._city_end=city_end;
			this._carton_group=carton_group;
			this._enable_packing=enable_packing;
			// The numeric limits arrive unchecked: a negative max_orders or batch_pick_max_cube is
			// stored exactly as passed.
			this._max_orders=max_orders;
			this._batch_pick_max_cube=batch_pick_max_cube;
			this._batch_pick_max_count=batch_pick_max_count;
			this._order_handing_type_start=order_handing_type_start;
			this._order_handing_type_end=order_handing_type_end;
			this._sku_class_id_start=sku_class_id_start;
			this._sku_class_id_end=sku_class_id_end;
			this._sku_group_start=sku_group_start;
			this._sku_group_end=sku_group_end;
			this._sku_group2_start=sku_group2_start;
			this._sku_group2_end=sku_group2_end;
			this._sku_id_start=sku_id_start;
			this._sku_id_end=sku_id_end;
			this._abc_start=abc_start;
			this._abc_end=abc_end;
			this._lot_start=lot_start;
			this._lot_end=lot_end;
			this._udf1_start=udf1_start;
			this._udf1_end=udf1_end;
			this._udf2_start=udf2_start;
			this._udf2_end=udf2_end;
			this._udf3_start=udf3_start;
			this._udf3_end=udf3_end;
			this._udf4_start=udf4_start;
			this._udf4_end=udf4_end;
			this._udf5_start=udf5_start;
			this._udf5_end=udf5_end;
			this._is_active=is_active;
			this._system_created=system_created;
			// Only the array reference is stored, so the instance and the caller share the same ts
			// bytes.
			this._ts=ts;
			this._created_by=created_by;
			this._created_date=created_date;
			this._updated_by=updated_by;
			// UpdatedDate is the last assignment. Every field declared in the class receives its
			// argument, so none is left at its default when this constructor is used.
			this._updated_date=updated_date;
		}
		#endregion
	}
	#endregion
}
