/*
 * Holds one LOC_ADDR row, the contact and postal details of a location address within a warehouse,
 * for use by the data layer and for DataContractSerializer. Every column is a private field behind
 * a [DataMember] property that stores and returns values unchanged. As a result, the schema's
 * rules (NOT NULL keys, the '1'/'0' and 'Y'/'N' checks, column lengths) are enforced only when the
 * row reaches the database. The object starts either empty or fully populated through a positional
 * constructor with one argument per member.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 有关LOC_ADDR.docx
    /// CREATE TABLE dbo.LOC_ADDR
    ///(
    ///	WH_ID               nvarchar(20) NOT NULL,     
    ///	LOC_ADDR_ID         nvarchar(20) NOT NULL,
    ///	LOC_SITE_ID          nvarchar(20) NULL,     
    ///	CONTACT_NAME        nvarchar(40) NULL, 
    ///	TELEPHONE           nvarchar(40) NULL,
    ///	EMAIL               nvarchar(40) NULL, 
    ///	FAX                 nvarchar(40) NULL,
    ///	PROVINCE            nvarchar(20) NULL, 
    ///	CITY                nvarchar(20) NULL, 
    ///	ZIP                 nvarchar(20) NULL, 
    ///	[ADDRESS]           nvarchar(50) NULL,    
    ///	IS_WEEKEND_WORK     char(1) CHECK (IS_WEEKEND_WORK IN('1','0')) NOT NULL DEFAULT('0') ,     
    ///	REMARK              nvarchar(40) NULL,
    ///	IS_ACTIVE           char(1) CHECK (IS_ACTIVE IN('Y','N')) DEFAULT('Y')  NULL,     
    ///	TS                  timestamp NOT NULL,     
    ///	CREATED_BY          nvarchar(20) NULL, 
    ///	CREATED_DATE        datetime NOT NULL DEFAULT(getdate()), 
    ///	UPDATED_BY          nvarchar(20) NULL, 
    ///	UPDATED_DATE        datetime NOT NULL DEFAULT(getdate()), 
    ///	CONSTRAINT PK_LOC_ADDRESS PRIMARY KEY CLUSTERED (WH_ID,LOC_ADDR_ID)
    ///)
    /// </summary>
    [DataContract]
    public class LocAddrInfo
    {

        /// <summary>
        /// Defaults to 0. Rows are told apart by the WhID and LocAddrID pair, which forms the
        /// primary key shown above; RowID is not part of that key.
        /// </summary>
        private int rowid = 0;
        [DataMember]
        public int RowID
        {
            get { return rowid; }
            set { this.rowid = value; }
        }

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }

        /// <summary>
        /// LOC_ADDR_ID and WH_ID are both NOT NULL, but a null assigned here is kept until a write
        /// to the database rejects it.
        /// </summary>
        private string loc_addr_id;
        [DataMember]
        public string LocAddrID
        {
            get { return loc_addr_id; }
            set { this.loc_addr_id = value; }
        }

        /// <summary>
        /// LOC_SITE_ID allows NULL, so a null here is a valid row value.
        /// </summary>
        private string loc_site_id;
        [DataMember]
        public string LocSiteID
        {
            get { return loc_site_id; }
            set { this.loc_site_id = value; }
        }

        private string contact_name;
        [DataMember]
        public string ContactName
        {
            get { return contact_name; }
            set { this.contact_name = value; }
        }

        private string telephone;
        [DataMember]
        public string Telephone
        {
            get { return telephone; }
            set { this.telephone = value; }
        }

        private string email;
        [DataMember]
        public string Email
        {
            get { return email; }
            set { this.email = value; }
        }

        private string fax;
        [DataMember]
        public string Fax
        {
            get { return fax; }
            set { this.fax = value; }
        }

        private string province;
        [DataMember]
        public string Province
        {
            get { return province; }
            set { this.province = value; }
        }

        private string city;
        [DataMember]
        public string City
        {
            get { return city; }
            set { this.city = value; }
        }

        private string zip;
        [DataMember]
        public string Zip
        {
            get { return zip; }
            set { this.zip = value; }
        }

        private string address;
        [DataMember]
        public string Address
        {
            get { return address; }
            set { this.address = value; }
        }

        /// <summary>
        /// The column accepts only '1' or '0' and defaults to '0'. The property takes any string,
        /// so a value like "Y" passes here and fails only at the CHECK constraint.
        /// </summary>
        private string is_weekend_work;
        [DataMember]
        public string IsWeekendWork
        {
            get { return is_weekend_work; }
            set { this.is_weekend_work = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        /// <summary>
        /// This flag uses 'Y'/'N', a different encoding from IsWeekendWork's '1'/'0', so each must
        /// be compared against its own letters.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// TS is a SQL Server timestamp (rowversion), an 8-byte value the server changes on every
        /// update of the row. The setter stores the array reference rather than a copy, so later
        /// changes to the caller's array show through this property.
        /// </summary>
        private byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { this.ts = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// The database defaults CREATED_DATE and UPDATED_DATE to getdate(). In the object, an
        /// unset date reads DateTime.MinValue.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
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
        /// Leaves strings and Ts null, RowID 0 and both dates DateTime.MinValue.
        /// </summary>
        public LocAddrInfo()
        {

        }
        /// <summary>
        /// Arguments are positional and several neighbours share the type string (telephone, email,
        /// fax; province, city, zip). Passing two of them in swapped order still compiles and
        /// silently fills the wrong properties.
        /// </summary>
        public LocAddrInfo(
            int rowid,
            string wh_id,
            string loc_addr_id,
            string loc_site_id,
            string contact_name,
            string telephone,
            string email,
            string fax,
            string province,
            string city,
            string zip,
            string address,
            string is_weekend_work,
            string remark,
            string is_active,
            byte[] ts,
            string created_by,
            DateTime created_date,
            string updated_by,
            DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.LocAddrID = loc_addr_id;
            this.LocSiteID = loc_site_id;
            this.ContactName = contact_name;
            this.Telephone = telephone;
            this.Email = email;
            this.Fax = fax;
            this.Province = province;
            this.City = city;
            this.Zip = zip;
            this.Address = address;
            this.IsWeekendWork = is_weekend_work;
            this.Remark = remark;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
