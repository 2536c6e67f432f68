/*
 * Holds one link between a user and a billing entity, with an IsDefault flag, a byte-array member
 * Ts, audit stamps and a Company string. Two non-default constructors fill different subsets. The
 * short one sets only the billing entity, company and default flag, and the long one sets
 * everything except Company. So which properties are populated depends on which constructor built
 * the object.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 用户结算主体权限实体
    /// </summary>
    [DataContractAttribute]
    public class UserBillingentityInfo
    {
        #region Private

        private int _rowID;
        private string _userID;
        private string _billingentityID;
        private string _isDefault;
        private byte[] _ts;
        private string _createdBy;
        private System.DateTime _createdDate;
        private string _updatedBy;
        private System.DateTime _updatedDate;
        /// <summary>
        /// _company is set only by the three-argument constructor or the property setter. An object
        /// from the long constructor leaves Company null.
        /// </summary>
        private string _company;

        #endregion

        #region Properties

        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }

        [DataMember]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [DataMember]
        public string BillingentityID
        {
            get { return _billingentityID; }
            set { _billingentityID = value; }
        }

        [DataMember]
        public string IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        /// <summary>
        /// The getter and setter pass the array reference straight through, so changes to the
        /// array's elements made outside show up here.
        /// </summary>
        [DataMember]
        public byte[] Ts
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

        [DataMember]
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }
        #endregion

        #region Constructors

        public UserBillingentityInfo() { }
        /// <summary>
        /// Leaves RowID at 0, UserID and the audit strings null and the dates at DateTime.MinValue.
        /// Only the three given properties carry values.
        /// </summary>
        public UserBillingentityInfo(string billingentity_id, string company, string is_default)
        {
            BillingentityID = billingentity_id;
            Company = company;
            IsDefault = is_default;
        }
        /// <summary>
        /// Assigns every stored member except Company. A caller that also needs Company must set it
        /// afterwards through the property.
        /// </summary>
        public UserBillingentityInfo(int rowid, string user_id, string billingentity_id, string is_default, byte[] ts, string created_by, System.DateTime created_date, string updated_by, System.DateTime updated_date)
        {

            RowID = rowid;
            UserID = user_id;
            BillingentityID = billingentity_id;
            IsDefault = is_default;
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;

        }

        #endregion
    }
}
