/*
 * Holds one rate header record as a serializable data contract, with its detail lines attached as
 * a list of RateDetailInfo. Every field is reached through a plain [DataMember] get/set property,
 * so nothing is validated or derived. The full constructor fills the header columns but never the
 * detail list.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace WMS6.DataEntity
{
    [DataContract]
    public class RateInfo
    {
        #region Field
        /// <summary>
        /// No field has an initializer: the strings and the byte array start null, RowID starts at
        /// 0 and both dates start at DateTime.MinValue.
        /// </summary>
        private Int32 rowId;
        private String wh_id;
        private String rate_id;
        private String rate_name;
        private String descr;
        /// <summary>
        /// IsActive and SystemCreated are kept as strings, not booleans, and no set of allowed
        /// values is enforced here.
        /// </summary>
        private String is_active;
        private String system_created;
        /// <summary>
        /// The Ts property hands out and stores the same array reference without copying, so
        /// changing the returned bytes also changes this instance's value.
        /// </summary>
        private Byte[] ts;
        private String created_by;
        private DateTime created_date;
        private String updated_by;
        private DateTime updated_date;
        /// <summary>
        /// Neither constructor creates this list, so it stays null until a caller assigns one, and
        /// code that enumerates RateDetailInfos must check for null first.
        /// </summary>
        private List<RateDetailInfo> rateDetailInfos;
        #endregion

        [DataMember]
        public Int32 RowID
        {
            get { return rowId; }
            set { rowId = value; }
        }

        [DataMember]
        public String WhID
        {
            get { return wh_id; }
            set { wh_id = value; }
        }

        [DataMember]
        public String RateID
        {
            get { return rate_id; }
            set { rate_id = value; }
        }

        [DataMember]
        public String RateName
        {
            get { return rate_name; }
            set { rate_name = value; }
        }

        [DataMember]
        public String Descr
        {
            get { return descr; }
            set { descr = value; }
        }

        [DataMember]
        public String IsActive
        {
            get { return is_active; }
            set { is_active = value; }
        }

        [DataMember]
        public String SystemCreated
        {
            get { return system_created; }
            set { system_created = value; }
        }

        [DataMember]
        public Byte[] Ts
        {
            get { return ts; }
            set { ts = value; }
        }

        [DataMember]
        public String CreatedBy
        {
            get { return created_by; }
            set { created_by = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { created_date = value; }
        }

        [DataMember]
        public String UpdatedBy
        {
            get { return updated_by; }
            set { updated_by = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { updated_date = value; }
        }

        [DataMember]
        public List<RateDetailInfo> RateDetailInfos
        {
            get { return rateDetailInfos; }
            set { rateDetailInfos = value; }
        }


        #region Constructor
        public RateInfo()
        {
        }

        /// <summary>
        /// Copies each header argument through its setter in declaration order; rowid arrives as
        /// int, the same type as Int32, and the byte array is stored by reference.
        /// </summary>
        public RateInfo(int rowid, String wh_id, String rate_id, String rate_name, String descr, String is_active, String system_created, Byte[] ts, String created_by,
                            DateTime created_date, String updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.RateID = rate_id;
            this.RateName = rate_name;
            this.Descr = descr;
            this.IsActive = is_active;
            this.SystemCreated = system_created;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
        #endregion
    }
}
