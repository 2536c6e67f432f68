/*
 * Holds one message passed from one user to another: sender and recipient IDs, a title, the
 * content, flag strings, audit fields, and the display names of both users. All fourteen fields
 * are exposed as DataMember properties for DataContractSerializer. The full constructor sets the
 * first twelve fields through their properties and the two names directly on their fields. This
 * has the same effect, because those two properties are plain wrappers.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class UserMessageInfo
    {
        #region Field


        private int _rowid;
        private string _from_user_id;
        private string _to_user_id;
        private string _message_title;
        private string _message_content;
        /// <summary>
        /// SystemCreated, IsRead and IsActive are strings, not bools. The class accepts any text
        /// for them and leaves the meaning of each value to its callers.
        /// </summary>
        private string _system_created;
        private string _is_read;
        private string _is_active;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;
        /// <summary>
        /// FromName and ToName are kept apart from the ID fields and are set only by the
        /// constructor or their own setters. Nothing here derives them from FromUserID or ToUserID,
        /// so the names and the IDs can disagree.
        /// </summary>
        private string _from_name;
        private string _to_name;

        #endregion

        #region Constructor

        public UserMessageInfo()
        {
        }

        /// <summary>
        /// Takes fourteen arguments, eleven of them strings, so arguments swapped by position still
        /// compile. The two name arguments come last, after the audit fields.
        /// </summary>
        public UserMessageInfo(int rowid, string from_user_id, string to_user_id, string message_title, string message_content, string system_created, string is_read, string is_active, string created_by, DateTime created_date, string updated_by, DateTime updated_date, string from_name, string to_name)
        {
            this.RowID = rowid;
            this.FromUserID = from_user_id;
            this.ToUserID = to_user_id;
            this.MessageTitle = message_title;
            this.MessageContent = message_content;
            this.SystemCreated = system_created;
            this.IsRead = is_read;
            this.IsActive = is_active;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
            // Writes the backing fields directly. If the FromName or ToName setters ever gain
            // logic, this constructor will bypass it.
            this._from_name = from_name;
            this._to_name = to_name;
        }

        #endregion

        #region Public Properity

        [DataMember]
        public int RowID
        {
            get { return _rowid; }
            set { _rowid = value; }
        }
        [DataMember]
        public string FromUserID
        {
            get { return _from_user_id; }
            set { _from_user_id = value; }
        }
        [DataMember]
        public string ToUserID
        {
            get { return _to_user_id; }
            set { _to_user_id = value; }
        }
        [DataMember]
        public string MessageTitle
        {
            get { return _message_title; }
            set { _message_title = value; }
        }
        [DataMember]
        public string MessageContent
        {
            get { return _message_content; }
            set { _message_content = value; }
        }
        [DataMember]
        public string SystemCreated
        {
            get { return _system_created; }
            set { _system_created = value; }
        }
        [DataMember]
        public string IsRead
        {
            get { return _is_read; }
            set { _is_read = value; }
        }
        [DataMember]
        public string IsActive
        {
            get { return _is_active; }
            set { _is_active = value; }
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

        [DataMember]
        public string FromName
        {
            get { return _from_name; }
            set { _from_name = value; }
        }

        [DataMember]
        public string ToName
        {
            get { return _to_name; }
            set { _to_name = value; }
        }

        #endregion
    }
}
