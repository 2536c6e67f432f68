/*
 * Carries one global setting record as a WCF data contract: an identifier, a description, a string
 * value, a byte array and audit stamps. Only the public properties marked DataMember are
 * serialized, each under its own property name, so renaming a property changes the contract, while
 * the private backing fields are not serialized. The full constructor sets every property through
 * its setter. The empty constructor leaves the strings and the array null and both dates at
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class GlobalSettingInfo
    {
        public GlobalSettingInfo()
        { }

        /// <summary>
        /// Assigns all nine properties in argument order with no checks, so null strings or a null
        /// array are stored as given.
        /// </summary>
        public GlobalSettingInfo(int rowid, string global_setting_id, string descr, string value, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.GlobalSettingID = global_setting_id;
            this.Descr = descr;
            this.Value = value;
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

        string globalSettingId;
        [DataMember]
        public string GlobalSettingID
        {
            get { return globalSettingId; }
            set { globalSettingId = value; }
        }

        string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { descr = value; }
        }

        string value;
        [DataMember]
        public string Value
        {
            get { return value; }
            // The parameter value hides the field of the same name inside this setter, so
            // this.value is needed to reach the field; the getter has no parameter, so there value
            // means the field.
            set { this.value = value; }
        }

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
            set { createdBy = value; }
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

        DateTime updatedDate;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updatedDate; }
            set { updatedDate = value; }
        }
    }
}
