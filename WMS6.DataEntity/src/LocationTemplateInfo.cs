/*
 * Describes a per-warehouse location template as a WCF data contract, with five numbered slots
 * plus a separator string, an active flag and audit stamps; each slot has a length, a type string
 * and a description. Every public property is a DataMember named after itself, so any rename,
 * including the SeperatorChar spelling, changes the serialized contract. The full constructor
 * copies its twenty-five arguments into the properties one for one, with no checks. The empty
 * constructor leaves strings and the byte array null, lengths at zero and dates at
 * DateTime.MinValue. Serialized order is alphabetical, so for example Field1Desc precedes
 * Field1Length on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class LocationTemplateInfo
    {
        public LocationTemplateInfo()
        {
        }

        /// <summary>
        /// Arguments go in slot order, length then type then description for each of the five
        /// slots, so swapping two string arguments still compiles and silently stores them in the
        /// wrong properties.
        /// </summary>
        public LocationTemplateInfo(int rowid, string wh_id, string loc_template_id, int field1_length, string field1_type, string field1_desc, int field2_length, string field2_type, string field2_desc, int field3_length, string field3_type, string field3_desc, int field4_length, string field4_type, string field4_desc, int field5_length, string field5_type, string field5_desc, string seperator_char, string is_active, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.LocTemplateID = loc_template_id;
            this.Field1Length = field1_length;
            this.Field1Type = field1_type;
            this.Field1Desc = field1_desc;
            this.Field2Length = field2_length;
            this.Field2Type = field2_type;
            this.Field2Desc = field2_desc;
            this.Field3Length = field3_length;
            this.Field3Type = field3_type;
            this.Field3Desc = field3_desc;
            this.Field4Length = field4_length;
            this.Field4Type = field4_type;
            this.Field4Desc = field4_desc;
            this.Field5Length = field5_length;
            this.Field5Type = field5_type;
            this.Field5Desc = field5_desc;
            this.SeperatorChar = seperator_char;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }

        int rowId;
        [DataMember]
        public int RowID
        {
            get { return rowId; }
            set { rowId = value; }
        }

        string whId;
        [DataMember]
        public string WhID
        {
            get { return whId; }
            set { whId = value; }
        }

        string locTemplateId;
        [DataMember]
        public string LocTemplateID
        {
            get { return locTemplateId; }
            set { locTemplateId = value; }
        }

        /// <summary>
        /// Lengths are plain ints with no range check: zero is both the default and an accepted
        /// value, and negative numbers are stored as given.
        /// </summary>
        int field1Length;
        [DataMember]
        public int Field1Length
        {
            get { return field1Length; }
            set { field1Length = value; }
        }

        string field1Type;
        [DataMember]
        public string Field1Type
        {
            get { return field1Type; }
            set { field1Type = value; }
        }

        string field1Desc;
        [DataMember]
        public string Field1Desc
        {
            get { return field1Desc; }
            set { field1Desc = value; }
        }

        int field2Length;
        [DataMember]
        public int Field2Length
        {
            get { return field2Length; }
            set { field2Length = value; }
        }

        string field2Type;
        [DataMember]
        public string Field2Type
        {
            get { return field2Type; }
            set { field2Type = value; }
        }

        string field2Desc;
        [DataMember]
        public string Field2Desc
        {
            get { return field2Desc; }
            set { field2Desc = value; }
        }

        int field3Length;
        [DataMember]
        public int Field3Length
        {
            get { return field3Length; }
            set { field3Length = value; }
        }

        string field3Type;
        [DataMember]
        public string Field3Type
        {
            get { return field3Type; }
            set { field3Type = value; }
        }

        string field3Desc;
        [DataMember]
        public string Field3Desc
        {
            get { return field3Desc; }
            set { field3Desc = value; }
        }

        int field4Length;
        [DataMember]
        public int Field4Length
        {
            get { return field4Length; }
            set { field4Length = value; }
        }

        string field4Type;
        [DataMember]
        public string Field4Type
        {
            get { return field4Type; }
            set { field4Type = value; }
        }

        string field4Desc;
        [DataMember]
        public string Field4Desc
        {
            get { return field4Desc; }
            set { field4Desc = value; }
        }

        /// <summary>
        /// No member records how many of the five slots are filled, so callers can tell that only
        /// from the slot values themselves.
        /// </summary>
        int field5Length;
        [DataMember]
        public int Field5Length
        {
            get { return field5Length; }
            set { field5Length = value; }
        }

        string field5Type;
        [DataMember]
        public string Field5Type
        {
            get { return field5Type; }
            set { field5Type = value; }
        }

        string field5Desc;
        [DataMember]
        public string Field5Desc
        {
            get { return field5Desc; }
            set { field5Desc = value; }
        }

        /// <summary>
        /// The separator is a string, not a char, so it may hold null, an empty string or several
        /// characters; nothing limits it to one.
        /// </summary>
        string seperatorChar;
        [DataMember]
        public string SeperatorChar
        {
            get { return seperatorChar; }
            set { seperatorChar = value; }
        }

        /// <summary>
        /// The flag is text rather than a bool, and no set of allowed values is enforced here.
        /// </summary>
        string isActive;
        [DataMember]
        public string IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        /// <summary>
        /// The setter keeps the caller's array reference rather than a copy, so later changes to
        /// that array show in this object.
        /// </summary>
        byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { ts = value; }
        }

        string createdBy;
        [DataMember]
        public string CreatedBy
        {
            get { return createdBy; }
            set { createdBy= value; }
        }

        DateTime createdDate;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }

        string updatedBy;
        [DataMember]
        public string UpdatedBy
        {
            get { return updatedBy; }
            set { updatedBy = value; }
        }

        /// <summary>
        /// This is a non-nullable DateTime, so it cannot hold an absent value; unless set, it reads
        /// as DateTime.MinValue.
        /// </summary>
        DateTime updatedDate;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updatedDate; }
            set { updatedDate = value; }
        }
    }
}
