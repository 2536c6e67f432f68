/*
 * Carries one department record for a warehouse: its id and description, contact details, a parent
 * department id, an active flag, a byte-array member Ts and creation and update audit stamps. All
 * properties are direct get/set pairs over private fields, and the full constructor simply assigns
 * each argument through its setter. Nothing here checks the values or keeps them consistent with
 * one another.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only DataMember-marked properties are serialized, under their own names. Deserialization
    /// skips the constructors, so absent members stay null, or DateTime.MinValue for the dates.
    /// </summary>
    [DataContractAttribute]
    public class DepartmentInfo
    {
        #region Private

        private int _rowID;
        private string _whID;
        private string _departmentID;
        private string _descr;
        private string _dpPhone;
        private string _dpFax;
        private string _dpAddress;
        private string _dpContact;
        private string _dpContactPhone;
        /// <summary>
        /// ParentDpID is a free string. Nothing here checks that it names an existing DepartmentID
        /// or that it differs from this record's own id.
        /// </summary>
        private string _parentDpID;
        private string _remark;
        /// <summary>
        /// IsActive is a string, not a bool, so what counts as active depends on whatever values
        /// callers write and compare.
        /// </summary>
        private string _isActive;
        private byte [] _ts;
        private string _createdBy;
        private System.DateTime _createdDate;
        private string _updatedBy;
        private System.DateTime _updatedDate;
        #endregion

        #region Properties

        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return _whID; }
            set { _whID = value; }
        }

        [DataMember]
        public string DepartmentID
        {
            get { return _departmentID; }
            set { _departmentID = value; }
        }

        [DataMember]
        public string Descr
        {
            get { return _descr; }
            set { _descr = value; }
        }

        [DataMember]
        public string DPPhone
        {
            get { return _dpPhone; }
            set { _dpPhone = value; }
        }

        [DataMember]
        public string DPFax
        {
            get { return _dpFax; }
            set { _dpFax = value; }
        }

        [DataMember]
        public string DPAddress
        {
            get { return _dpAddress; }
            set { _dpAddress = value; }
        }

        [DataMember]
        public string DPContact
        {
            get { return _dpContact; }
            set { _dpContact = value; }
        }

        [DataMember]
        public string DPContactPhone
        {
            get { return _dpContactPhone; }
            set { _dpContactPhone = value; }
        }

        [DataMember]
        public string ParentDpID
        {
            get { return _parentDpID; }
            set { _parentDpID = value; }
        }

        [DataMember]
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        [DataMember]
        public string IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so a caller changing its elements changes
        /// this object's Ts as well.
        /// </summary>
        [DataMember]
        public byte [] Ts
        {
            get { return _ts; }
            set { _ts = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { _updatedBy = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return _updatedDate; }
            set { _updatedDate = value; }
        }
        #endregion

        #region Constructors

        public DepartmentInfo() { } 
        /// <summary>
        /// Positional constructor with mostly string parameters. Swapping, for example, dpphone and
        /// dpfax compiles but stores each number in the other property.
        /// </summary>
        public DepartmentInfo(int rowid,string wh_id,string departmentID,string descr,string dpphone,string dpfax,string dpaddress,string dpcontact,string dpcontactphone,string parentdpid,string remark,string is_active,byte [] ts,string created_by,System.DateTime created_date,string updated_by,System.DateTime updated_date)
        {

            RowID = rowid;
            WhID = wh_id;
            DepartmentID = departmentID;
            Descr = descr;
            DPPhone = dpphone;
            DPFax = dpfax;
            DPAddress = dpaddress;
            DPContact = dpcontact;
            DPContactPhone = dpcontactphone;
            ParentDpID = parentdpid;
            Remark = remark;
            IsActive = is_active;
            // Only the array reference is stored. The caller and this object share one array
            // afterwards.
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;

         } 
         
        #endregion

    } 
}
