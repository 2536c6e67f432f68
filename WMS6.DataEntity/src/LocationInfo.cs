/*
 * Holds one LOCATION row as a flat data contract: string keys such as Loc, LogicalLoc and ZoneID,
 * dimensions and capacities as doubles, flags as strings, and integer coordinates, level and stack
 * limit. Every one of the 32 properties only reads or writes its own private field, so no property
 * is derived from another and no value is validated or clamped.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the LOCATION table.
    /// </summary>
    [DataContract]
    public class LocationInfo
    {
        private string abc;
        [DataMember]
        public string Abc
        {
            get { return abc; }
            set { this.abc = value; }
        }

        /// <summary>
        /// CheckDig is stored as a string; it is not recomputed from Loc or checked against it.
        /// </summary>
        private string check_dig;
        [DataMember]
        public string CheckDig
        {
            get { return check_dig; }
            set { this.check_dig = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// Cube and CubicCapacity are separate doubles, and neither is computed from Length, Width
        /// and Height, so a caller that changes a dimension must update them too. For example,
        /// setting Length 2, Width 3 and Height 4 leaves Cube at whatever it held before, not 24.
        /// </summary>
        private double cube;
        [DataMember]
        public double Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        private double cubic_capacity;
        [DataMember]
        public double CubicCapacity
        {
            get { return cubic_capacity; }
            set { this.cubic_capacity = value; }
        }

        private string foot_print;
        [DataMember]
        public string FootPrint
        {
            get { return foot_print; }
            set { this.foot_print = value; }
        }

        /// <summary>
        /// The dimensions are binary doubles, so a value such as 0.1 is not held exactly and an
        /// equality test on them can fail after arithmetic.
        /// </summary>
        private double height;
        [DataMember]
        public double Height
        {
            get { return height; }
            set { this.height = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// IsLoseID, IsMultiLot and IsMultiSku are strings, not bools; the class accepts any
        /// content and does not act on them.
        /// </summary>
        private string is_lose_id;
        [DataMember]
        public string IsLoseID
        {
            get { return is_lose_id; }
            set { this.is_lose_id = value; }
        }

        private string is_multi_lot;
        [DataMember]
        public string IsMultiLot
        {
            get { return is_multi_lot; }
            set { this.is_multi_lot = value; }
        }

        private string is_multi_sku;
        [DataMember]
        public string IsMultiSku
        {
            get { return is_multi_sku; }
            set { this.is_multi_sku = value; }
        }

        private double length;
        [DataMember]
        public double Length
        {
            get { return length; }
            set { this.length = value; }
        }

        private string loc;
        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { this.loc = value; }
        }

        private string loc_category;
        [DataMember]
        public string LocCategory
        {
            get { return loc_category; }
            set { this.loc_category = value; }
        }

        private string loc_flag;
        [DataMember]
        public string LocFlag
        {
            get { return loc_flag; }
            set { this.loc_flag = value; }
        }

        private string loc_handling;
        [DataMember]
        public string LocHandling
        {
            get { return loc_handling; }
            set { this.loc_handling = value; }
        }

        /// <summary>
        /// LocLevel and StackLimit are ints defaulting to 0; nothing here treats 0 specially or
        /// limits their range.
        /// </summary>
        private int loc_level;
        [DataMember]
        public int LocLevel
        {
            get { return loc_level; }
            set { this.loc_level = value; }
        }

        /// <summary>
        /// LocTemplateID is a bare string; this class copies no template values into the dimensions
        /// or flags.
        /// </summary>
        private string loc_template_id;
        [DataMember]
        public string LocTemplateID
        {
            get { return loc_template_id; }
            set { this.loc_template_id = value; }
        }

        private string loc_usage;
        [DataMember]
        public string LocUsage
        {
            get { return loc_usage; }
            set { this.loc_usage = value; }
        }

        /// <summary>
        /// LogicalLoc is held apart from Loc, and the class never fills one from the other.
        /// </summary>
        private string logical_loc;
        [DataMember]
        public string LogicalLoc
        {
            get { return logical_loc; }
            set { this.logical_loc = value; }
        }

        private int stack_limit;
        [DataMember]
        public int StackLimit
        {
            get { return stack_limit; }
            set { this.stack_limit = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string system_created;
        [DataMember]
        public string SystemCreated
        {
            get { return system_created; }
            set { this.system_created = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// CreatedDate and UpdatedDate keep DateTime.MinValue until assigned, because nothing in
        /// the class stamps them.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// WeightCapacity is a double with no unit or range check, and it is not compared with any
        /// other member here.
        /// </summary>
        private double weight_capacity;
        [DataMember]
        public double WeightCapacity
        {
            get { return weight_capacity; }
            set { this.weight_capacity = value; }
        }

        private double width;
        [DataMember]
        public double Width
        {
            get { return width; }
            set { this.width = value; }
        }

        /// <summary>
        /// XCoord, YCoord and ZCoord are independent ints defaulting to 0, so a row whose
        /// coordinates were never set reads the same as one at 0, 0, 0.
        /// </summary>
        private int x_coord;
        [DataMember]
        public int XCoord
        {
            get { return x_coord; }
            set { this.x_coord = value; }
        }

        private int y_coord;
        [DataMember]
        public int YCoord
        {
            get { return y_coord; }
            set { this.y_coord = value; }
        }

        private int z_coord;
        [DataMember]
        public int ZCoord
        {
            get { return z_coord; }
            set { this.z_coord = value; }
        }

        private string zone_id;
        [DataMember]
        public string ZoneID
        {
            get { return zone_id; }
            set { this.zone_id = value; }
        }
    }
}
