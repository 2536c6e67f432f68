/*
 * Carries two integer counts as a data contract whose properties pass values straight to and from
 * their fields.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Registered user and warehouse counts read by AppRegBLL.
    /// </summary>
    [DataContract]
    public class AppRegInfo
    {
        /// <summary>
        /// Both counts default to 0, so a count that was never read and a true zero look the same.
        /// </summary>
        private int user_count;
        [DataMember]
        public int UserCount
        {
            get { return user_count; }
            set { this.user_count = value; }
        }

        private int warehouse_count;
        [DataMember]
        public int WarehouseCount
        {
            get { return warehouse_count; }
            set { this.warehouse_count = value; }
        }
    }
}
