/*
 * Holds one operation row as a plain data carrier. Each of its ten private fields is exposed by a
 * get/set property marked as a data member, so DataContract serialization moves values through
 * those properties. An instance is filled either property by property after the empty constructor,
 * or all at once by the full constructor. The full constructor passes each argument to its setter
 * without checks, so nulls are stored unchanged.
 */
using System;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Property names set the serialized element names under this contract, and the unmarked fields
    /// are not serialized on their own.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class OperationInfo
    {
        int rowID;
        string whID;
        string operationID;
        string descr;
        string operationType;
        string isActive;
        string createdBy;
        /// <summary>
        /// Without an assignment these dates stay at DateTime.MinValue, since DateTime cannot be
        /// null.
        /// </summary>
        DateTime createdDate;
        string updatedBy;
        DateTime updatedDate;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RowID
        {
            get => rowID;
            set => rowID = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WhID
        {
            get => whID;
            set => whID = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OperationID
        {
            get => operationID;
            set => operationID = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr
        {
            get => descr;
            set => descr = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OperationType
        {
            get => operationType;
            set => operationType = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsActive
        {
            get => isActive;
            set => isActive = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedBy
        {
            get => createdBy;
            set => createdBy = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime CreatedDate
        {
            get => createdDate;
            set => createdDate = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UpdatedBy
        {
            get => updatedBy;
            set => updatedBy = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime UpdatedDate
        {
            get => updatedDate;
            set => updatedDate = value;
        }

        public OperationInfo()
        {
        }

        public OperationInfo(int rowid, string wh_id, string operation_id, string descr, string operation_type, string is_active, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            RowID = rowid;
            WhID = wh_id;
            OperationID = operation_id;
            // Here descr is the parameter, which hides the field of the same name, so the value
            // reaches the field through the Descr property.
            Descr = descr;
            OperationType = operation_type;
            IsActive = is_active;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }



    }
}
