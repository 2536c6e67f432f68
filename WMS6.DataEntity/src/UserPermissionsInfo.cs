/*
 * Gathers, for one UserID, paired lists of authorized and unauthorized items of six kinds, plus
 * the user's roles. One serialized object can therefore describe everything a user may and may not
 * select. Each kind uses the same element type on both sides, so code can move an item between its
 * two lists without conversion. The class creates none of the lists; each is null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// What a user may and may not use: warehouses, owners, customers, vendors, carriers and billing entities, with the user's roles.
    /// </summary>
    [DataContract]
    public class UserPermissionsInfo
    {
        /// <summary>
        /// Each authorized list and its unauthorized counterpart are independent; nothing here
        /// keeps an item out of both.
        /// </summary>
        private List<UserBillingentityInfo> authorized_billing_entity;
        [DataMember]
        public List<UserBillingentityInfo> AuthorizedBillingEntity
        {
            get { return authorized_billing_entity; }
            set { this.authorized_billing_entity = value; }
        }

        private List<UserCarrierInfo> authorized_carrier;
        [DataMember]
        public List<UserCarrierInfo> AuthorizedCarrier
        {
            get { return authorized_carrier; }
            set { this.authorized_carrier = value; }
        }

        private List<UserCustomerInfo> authorized_customer;
        [DataMember]
        public List<UserCustomerInfo> AuthorizedCustomer
        {
            get { return authorized_customer; }
            set { this.authorized_customer = value; }
        }

        /// <summary>
        /// Owners are held as OwnerInfo, not as the UserOwnerInfo link type. Carriers, customers
        /// and vendors, by contrast, use their User link types. Code that fills these two lists
        /// must produce OwnerInfo objects.
        /// </summary>
        private List<OwnerInfo> authorized_owner;
        [DataMember]
        public List<OwnerInfo> AuthorizedOwner
        {
            get { return authorized_owner; }
            set { this.authorized_owner = value; }
        }

        private List<UserVendorInfo> authorized_vendor;
        [DataMember]
        public List<UserVendorInfo> AuthorizedVendor
        {
            get { return authorized_vendor; }
            set { this.authorized_vendor = value; }
        }

        /// <summary>
        /// Warehouses are listed as DbConfigInfo entries in both the authorized and unauthorized
        /// lists.
        /// </summary>
        private List<DbConfigInfo> authorized_wh;
        [DataMember]
        public List<DbConfigInfo> AuthorizedWH
        {
            get { return authorized_wh; }
            set { this.authorized_wh = value; }
        }

        private List<UserBillingentityInfo> unauthorized_billing_entity;
        [DataMember]
        public List<UserBillingentityInfo> UnauthorizedBillingEntity
        {
            get { return unauthorized_billing_entity; }
            set { this.unauthorized_billing_entity = value; }
        }

        private List<UserCarrierInfo> unauthorized_carrier;
        [DataMember]
        public List<UserCarrierInfo> UnauthorizedCarrier
        {
            get { return unauthorized_carrier; }
            set { this.unauthorized_carrier = value; }
        }

        private List<UserCustomerInfo> unauthorized_customer;
        [DataMember]
        public List<UserCustomerInfo> UnauthorizedCustomer
        {
            get { return unauthorized_customer; }
            set { this.unauthorized_customer = value; }
        }

        private List<OwnerInfo> unauthorized_owner;
        [DataMember]
        public List<OwnerInfo> UnauthorizedOwner
        {
            get { return unauthorized_owner; }
            set { this.unauthorized_owner = value; }
        }

        private List<UserVendorInfo> unauthorized_vendor;
        [DataMember]
        public List<UserVendorInfo> UnauthorizedVendor
        {
            get { return unauthorized_vendor; }
            set { this.unauthorized_vendor = value; }
        }

        private List<DbConfigInfo> unauthorized_wh;
        [DataMember]
        public List<DbConfigInfo> UnauthorizedWH
        {
            get { return unauthorized_wh; }
            set { this.unauthorized_wh = value; }
        }

        /// <summary>
        /// A single UserID serves the whole object. The entries in the lists are not checked
        /// against it, so a list may hold rows that carry another user's UserID without error.
        /// </summary>
        private string user_id;
        [DataMember]
        public string UserID
        {
            get { return user_id; }
            set { this.user_id = value; }
        }

        /// <summary>
        /// This is the only list on the class with no unauthorized counterpart.
        /// </summary>
        private List<UserRoleInfo> user_role_info;
        [DataMember]
        public List<UserRoleInfo> UserRoleInfo
        {
            get { return user_role_info; }
            set { this.user_role_info = value; }
        }
    }
}
