/*
 * Holds one equipment profile as a WCF data contract, with identity, description, a maximum
 * weight, two string flags, a byte array and audit fields. Each public property is a DataMember
 * that reads or writes its own private field. The full constructor simply fills all twelve values
 * through those properties.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class EquipmentProfileInfo
    {
        private int _rowid;
        private string _wh_id;
        private string _equipment_profile_id;
        private string _descr;
        /// <summary>
        /// MaximumWeight is a double with no range check, so zero, negative or NaN values are kept
        /// as given, and this class fixes no unit.
        /// </summary>
        private double _maximum_weight;
        /// <summary>
        /// IsActive and SystemCreated are strings, not bools, so any text, including null, is
        /// accepted and the reading code decides what it means.
        /// </summary>
        private string _is_active;
        private string _system_created;
        /// <summary>
        /// The setter keeps the reference passed in, so the caller and this object share one array.
        /// </summary>
        private byte[] _ts;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;

        [DataMember]
        public int RowID
        {
            get { return _rowid; }
            set { _rowid = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return _wh_id; }
            set { _wh_id = value; }
        }

        [DataMember]
        public string EquipmentProfileID
        {
            get { return _equipment_profile_id; }
            set { _equipment_profile_id = value; }
        }

        [DataMember]
        public string Descr
        {
            get { return _descr; }
            set { _descr = value; }
        }

        [DataMember]
        public double MaximumWeight
        {
            get { return _maximum_weight; }
            set { _maximum_weight = value; }
        }

        [DataMember]
        public string IsActive
        {
            get { return _is_active; }
            set { _is_active = value; }
        }

        [DataMember]
        public string SystemCreated
        {
            get { return _system_created; }
            set { _system_created = value; }
        }
        
        [DataMember]
        public byte[] Ts
        {
            get { return _ts; }
            set { _ts = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _created_by; }
            set { _created_by = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return _created_date; }
            set { _created_date = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return _updated_by; }
            set { _updated_by = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return _updated_date; }
            set { _updated_date = value; }
        }

        /// <summary>
        /// Leaves MaximumWeight at 0, both dates at DateTime.MinValue, and every string and the
        /// array null until set.
        /// </summary>
        public EquipmentProfileInfo() { }
        /// <summary>
        /// Parameters follow the field declaration order. wh_id, equipment_profile_id and descr are
        /// adjacent strings, so swapping any of them compiles without warning.
        /// </summary>
        public EquipmentProfileInfo(int rowid, string wh_id, string equipment_profile_id, string descr, double maximum_weight, string is_active, string system_created, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            RowID = rowid;

            WhID = wh_id;

            EquipmentProfileID = equipment_profile_id;

            Descr = descr;

            MaximumWeight = maximum_weight;

            IsActive = is_active;

            SystemCreated = system_created;

            Ts = ts;

            CreatedBy = created_by;

            CreatedDate = created_date;

            UpdatedBy = updated_by;

            UpdatedDate = updated_date;
        }
    }
}
