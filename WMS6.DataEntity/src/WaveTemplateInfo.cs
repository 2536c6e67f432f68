/*
 * Holds one wave template as a WCF data contract. It has thirteen paired include and exclude
 * strings (carrier, city, customer, SKU, vehicle and so on) and min and max limits on orders,
 * lines, SKUs, quantity, volume and weight. It also has a before and after window split into days,
 * hours and minutes, plus several mode and flag strings. Every property is a plain getter and
 * setter with no checks, so the class stores a template but selects nothing itself.
 * DataContractSerializer handles the [DataMember] properties by name, in ordinal name order.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A wave template: the include and exclude lists, limits and time window that select orders for a wave.
    /// </summary>
    [DataContract]
    public class WaveTemplateInfo
    {
        /// <summary>
        /// Each include or exclude list is one string and the class imposes no separator or format.
        /// Nothing stops the same value appearing in both halves of a pair, for instance one
        /// carrier in both CarrierIncludes and CarrierExcludes.
        /// </summary>
        private string carrier_excludes;
        [DataMember]
        public string CarrierExcludes
        {
            get { return carrier_excludes; }
            set { this.carrier_excludes = value; }
        }

        private string carrier_includes;
        [DataMember]
        public string CarrierIncludes
        {
            get { return carrier_includes; }
            set { this.carrier_includes = value; }
        }

        private string city_excludes;
        [DataMember]
        public string CityExcludes
        {
            get { return city_excludes; }
            set { this.city_excludes = value; }
        }

        private string city_includes;
        [DataMember]
        public string CityIncludes
        {
            get { return city_includes; }
            set { this.city_includes = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate and UpdatedDate are DateTime, so an unset or missing stamp reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string customer_excludes;
        [DataMember]
        public string CustomerExcludes
        {
            get { return customer_excludes; }
            set { this.customer_excludes = value; }
        }

        /// <summary>
        /// An empty string and null are stored as distinct values; the class maps neither to the
        /// other.
        /// </summary>
        private string customer_includes;
        [DataMember]
        public string CustomerIncludes
        {
            get { return customer_includes; }
            set { this.customer_includes = value; }
        }

        /// <summary>
        /// The window is kept as separate day, hour and minute counts and is never combined or
        /// normalized here, so MinutesAfter 90 stays 90 rather than becoming HoursAfter 1 and
        /// MinutesAfter 30.
        /// </summary>
        private int days_after;
        [DataMember]
        public int DaysAfter
        {
            get { return days_after; }
            set { this.days_after = value; }
        }

        /// <summary>
        /// Before and after are independent ints with no sign or range check; a negative value such
        /// as DaysBefore -1 is stored unchanged.
        /// </summary>
        private int days_before;
        [DataMember]
        public int DaysBefore
        {
            get { return days_before; }
            set { this.days_before = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        private string driver_excludes;
        [DataMember]
        public string DriverExcludes
        {
            get { return driver_excludes; }
            set { this.driver_excludes = value; }
        }

        private string driver_includes;
        [DataMember]
        public string DriverIncludes
        {
            get { return driver_includes; }
            set { this.driver_includes = value; }
        }

        /// <summary>
        /// HoursAfter may exceed 23 since nothing caps it; 30 is stored as 30 hours, not carried
        /// into DaysAfter.
        /// </summary>
        private int hours_after;
        [DataMember]
        public int HoursAfter
        {
            get { return hours_after; }
            set { this.hours_after = value; }
        }

        private int hours_before;
        [DataMember]
        public int HoursBefore
        {
            get { return hours_before; }
            set { this.hours_before = value; }
        }

        /// <summary>
        /// IsActive is text rather than a bool and is stored exactly as given.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// Every limit defaults to 0 when unset or absent from the message, so an unset limit
        /// cannot be told from one deliberately set to 0.
        /// </summary>
        private int max_order_lines;
        [DataMember]
        public int MaxOrderLines
        {
            get { return max_order_lines; }
            set { this.max_order_lines = value; }
        }

        /// <summary>
        /// Min and max members are not checked against each other; MinOrders 5 with MaxOrders 3 is
        /// kept as set.
        /// </summary>
        private int max_orders;
        [DataMember]
        public int MaxOrders
        {
            get { return max_orders; }
            set { this.max_orders = value; }
        }

        /// <summary>
        /// Quantity, volume and weight limits are decimal while order, line and SKU limits are int,
        /// so MaxQty can hold 12.5 whereas MaxOrders holds only whole counts.
        /// </summary>
        private decimal max_qty;
        [DataMember]
        public decimal MaxQty
        {
            get { return max_qty; }
            set { this.max_qty = value; }
        }

        private int max_skus;
        [DataMember]
        public int MaxSkus
        {
            // MaxSkus, like the other int limits, may hold any int, negatives included; no lower
            // bound is enforced.
            get { return max_skus; }
            set { this.max_skus = value; }
        }

        private decimal max_volume;
        [DataMember]
        public decimal MaxVolume
        {
            get { return max_volume; }
            set { this.max_volume = value; }
        }

        private decimal max_weight;
        [DataMember]
        public decimal MaxWeight
        {
            get { return max_weight; }
            set { this.max_weight = value; }
        }

        /// <summary>
        /// MinOrderLines serializes just before MinOrders, since ordinal comparison reaches "L"
        /// against "s" at the ninth character and uppercase "L" sorts first.
        /// </summary>
        private int min_order_lines;
        [DataMember]
        public int MinOrderLines
        {
            get { return min_order_lines; }
            set { this.min_order_lines = value; }
        }

        private int min_orders;
        [DataMember]
        public int MinOrders
        {
            get { return min_orders; }
            set { this.min_orders = value; }
        }

        private decimal min_qty;
        [DataMember]
        public decimal MinQty
        {
            get { return min_qty; }
            set { this.min_qty = value; }
        }

        private int min_skus;
        [DataMember]
        public int MinSkus
        {
            get { return min_skus; }
            set { this.min_skus = value; }
        }

        private decimal min_volume;
        [DataMember]
        public decimal MinVolume
        {
            get { return min_volume; }
            set { this.min_volume = value; }
        }

        private decimal min_weight;
        [DataMember]
        public decimal MinWeight
        {
            get { return min_weight; }
            set { this.min_weight = value; }
        }

        /// <summary>
        /// The minutes members sort after the Min limits in serialized order ("MinWeight" precedes
        /// "MinutesAfter" because "W" sorts before "u"), which is why they sit here rather than
        /// beside the days and hours.
        /// </summary>
        private int minutes_after;
        [DataMember]
        public int MinutesAfter
        {
            get { return minutes_after; }
            set { this.minutes_after = value; }
        }

        private int minutes_before;
        [DataMember]
        public int MinutesBefore
        {
            get { return minutes_before; }
            set { this.minutes_before = value; }
        }

        /// <summary>
        /// MultiItemWave and SingleItemWave are separate strings with no rule tying them, so both
        /// or neither may be set.
        /// </summary>
        private string multi_item_wave;
        [DataMember]
        public string MultiItemWave
        {
            get { return multi_item_wave; }
            set { this.multi_item_wave = value; }
        }

        /// <summary>
        /// OrderQty is a decimal kept apart from MinQty and MaxQty; the class holds no relation
        /// between them.
        /// </summary>
        private decimal order_qty;
        [DataMember]
        public decimal OrderQty
        {
            get { return order_qty; }
            set { this.order_qty = value; }
        }

        private string order_type_excludes;
        [DataMember]
        public string OrderTypeExcludes
        {
            get { return order_type_excludes; }
            set { this.order_type_excludes = value; }
        }

        private string order_type_includes;
        [DataMember]
        public string OrderTypeIncludes
        {
            get { return order_type_includes; }
            set { this.order_type_includes = value; }
        }

        private string owner_excludes;
        [DataMember]
        public string OwnerExcludes
        {
            get { return owner_excludes; }
            set { this.owner_excludes = value; }
        }

        private string owner_includes;
        [DataMember]
        public string OwnerIncludes
        {
            get { return owner_includes; }
            set { this.owner_includes = value; }
        }

        private string province_excludes;
        [DataMember]
        public string ProvinceExcludes
        {
            get { return province_excludes; }
            set { this.province_excludes = value; }
        }

        private string province_includes;
        [DataMember]
        public string ProvinceIncludes
        {
            get { return province_includes; }
            set { this.province_includes = value; }
        }

        private string route_excludes;
        [DataMember]
        public string RouteExcludes
        {
            get { return route_excludes; }
            set { this.route_excludes = value; }
        }

        private string route_includes;
        [DataMember]
        public string RouteIncludes
        {
            get { return route_includes; }
            set { this.route_includes = value; }
        }

        /// <summary>
        /// RunMode and WaveSelection are free strings; the class defines no allowed values for
        /// them.
        /// </summary>
        private string run_mode;
        [DataMember]
        public string RunMode
        {
            get { return run_mode; }
            set { this.run_mode = value; }
        }

        private string single_item_wave;
        [DataMember]
        public string SingleItemWave
        {
            get { return single_item_wave; }
            set { this.single_item_wave = value; }
        }

        private string sku_class_excludes;
        [DataMember]
        public string SkuClassExcludes
        {
            get { return sku_class_excludes; }
            set { this.sku_class_excludes = value; }
        }

        private string sku_class_includes;
        [DataMember]
        public string SkuClassIncludes
        {
            get { return sku_class_includes; }
            set { this.sku_class_includes = value; }
        }

        private string sku_excludes;
        [DataMember]
        public string SkuExcludes
        {
            get { return sku_excludes; }
            set { this.sku_excludes = value; }
        }

        /// <summary>
        /// SkuIncludes and SkuExcludes are separate from the SKU class and style lists; nothing
        /// here resolves overlap between the three kinds.
        /// </summary>
        private string sku_includes;
        [DataMember]
        public string SkuIncludes
        {
            get { return sku_includes; }
            set { this.sku_includes = value; }
        }

        private string sku_style_excludes;
        [DataMember]
        public string SkuStyleExcludes
        {
            get { return sku_style_excludes; }
            set { this.sku_style_excludes = value; }
        }

        private string sku_style_includes;
        [DataMember]
        public string SkuStyleIncludes
        {
            get { return sku_style_includes; }
            set { this.sku_style_includes = value; }
        }

        private string trans_mode_excludes;
        [DataMember]
        public string TransModeExcludes
        {
            get { return trans_mode_excludes; }
            set { this.trans_mode_excludes = value; }
        }

        private string trans_mode_includes;
        [DataMember]
        public string TransModeIncludes
        {
            get { return trans_mode_includes; }
            set { this.trans_mode_includes = value; }
        }

        /// <summary>
        /// UpdatedBy is not set when another member changes; callers stamp it and UpdatedDate
        /// themselves.
        /// </summary>
        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        private string vehicle_excludes;
        [DataMember]
        public string VehicleExcludes
        {
            get { return vehicle_excludes; }
            set { this.vehicle_excludes = value; }
        }

        private string vehicle_includes;
        [DataMember]
        public string VehicleIncludes
        {
            get { return vehicle_includes; }
            set { this.vehicle_includes = value; }
        }

        /// <summary>
        /// The four WaveGeneratedBy members (carrier, customer, owner, transport mode) are
        /// independent strings; none is checked against the matching include or exclude lists.
        /// </summary>
        private string wave_generated_by_carrier;
        [DataMember]
        public string WaveGeneratedByCarrier
        {
            get { return wave_generated_by_carrier; }
            set { this.wave_generated_by_carrier = value; }
        }

        private string wave_generated_by_customer;
        [DataMember]
        public string WaveGeneratedByCustomer
        {
            get { return wave_generated_by_customer; }
            set { this.wave_generated_by_customer = value; }
        }

        private string wave_generated_by_owner;
        [DataMember]
        public string WaveGeneratedByOwner
        {
            get { return wave_generated_by_owner; }
            set { this.wave_generated_by_owner = value; }
        }

        private string wave_generated_by_trans_mode;
        [DataMember]
        public string WaveGeneratedByTransMode
        {
            get { return wave_generated_by_trans_mode; }
            set { this.wave_generated_by_trans_mode = value; }
        }

        private string wave_selection;
        [DataMember]
        public string WaveSelection
        {
            get { return wave_selection; }
            set { this.wave_selection = value; }
        }

        /// <summary>
        /// WaveTemplateID has no default; a new instance holds null until assigned.
        /// </summary>
        private string wave_template_id;
        [DataMember]
        public string WaveTemplateID
        {
            get { return wave_template_id; }
            set { this.wave_template_id = value; }
        }
    }
}
