/*
 * Holds one lot attribute code row as a plain data carrier. Each of its thirteen private fields is
 * exposed by a get/set property marked as a data member, so DataContract serialization moves
 * values through those properties. An instance is either built empty and filled property by
 * property, or built in one step by the full constructor, which passes each argument to its
 * setter. Nothing is validated or defaulted, so null strings are stored as given.
 */
using System;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only members marked DataMember belong to this contract, so the fields are serialized only
    /// through their properties. Each property's name becomes its element name, so renaming a
    /// property changes the serialized form.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class LotAttributeCodeInfo
    {
        int rowID;
        string whID;
        string groupID;
        string codeID;
        int seqNo;
        string descr;
        string descr2;
        string isActive;
        /// <summary>
        /// The array is held by reference: the setter and constructor keep the caller's array, so
        /// later changes to that array show through this object.
        /// </summary>
        byte[] ts;
        string createdBy;
        /// <summary>
        /// DateTime is a value type, so when these dates are not assigned they hold
        /// DateTime.MinValue rather than null.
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
        public string GroupID
        {
            get => groupID;
            set => groupID = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodeID
        {
            get => codeID;
            set => codeID = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SeqNo
        {
            get => seqNo;
            set => seqNo = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr
        {
            get => descr;
            set => descr = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr2
        {
            get => descr2;
            set => descr2 = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsActive
        {
            get => isActive;
            set => isActive = value;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Ts
        {
            get => ts;
            set => ts = value;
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

        /// <summary>
        /// Leaves strings and the array null, the integers zero and both dates at
        /// DateTime.MinValue.
        /// </summary>
        public LotAttributeCodeInfo()
        {
        }

        public LotAttributeCodeInfo(int rowid, string wh_id, string group_id, string code_id, int seq_no, string descr, string descr2, string is_active, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            RowID = rowid;
            WhID = wh_id;
            GroupID = group_id;
            CodeID = code_id;
            SeqNo = seq_no;
            // The parameters descr, descr2 and ts share names with fields, so inside this body
            // those bare names mean the parameters, and the values reach the fields through the
            // capitalized properties.
            Descr = descr;
            Descr2 = descr2;
            IsActive = is_active;
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }



    }
}
