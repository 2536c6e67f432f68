/*
 * Describes one equipment type: its dimensions, weight capacity and cubic capacity, with a
 * description, an IsActive string and audit fields. All values are stored and returned as given;
 * the class does not compute CubicCapacity from the dimensions or check that any figure is
 * positive.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the EQUIPMENT_TYPE table.
    /// </summary>
    [DataContract]
    public class EquipmentTypeInfo
    {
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
        /// CubicCapacity is kept separately from Length, Width and Height: an entry of 2 x 1 x 1.5
        /// can carry any CubicCapacity, not just 3, and 0 if none was assigned.
        /// </summary>
        private decimal cubic_capacity;
        [DataMember]
        public decimal CubicCapacity
        {
            get { return cubic_capacity; }
            set { this.cubic_capacity = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        private string equipment_type_id;
        [DataMember]
        public string EquipmentTypeID
        {
            get { return equipment_type_id; }
            set { this.equipment_type_id = value; }
        }

        /// <summary>
        /// Height, Length and Width are decimals with no unit stated in this class; callers must
        /// agree on the unit, because nothing converts it.
        /// </summary>
        private decimal height;
        [DataMember]
        public decimal Height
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

        private decimal length;
        [DataMember]
        public decimal Length
        {
            get { return length; }
            set { this.length = value; }
        }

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

        /// <summary>
        /// WeightCapacity defaults to 0, so an unset value reads as no capacity rather than
        /// unknown.
        /// </summary>
        private decimal weight_capacity;
        [DataMember]
        public decimal WeightCapacity
        {
            get { return weight_capacity; }
            set { this.weight_capacity = value; }
        }

        private decimal width;
        [DataMember]
        public decimal Width
        {
            get { return width; }
            set { this.width = value; }
        }
    }
}
