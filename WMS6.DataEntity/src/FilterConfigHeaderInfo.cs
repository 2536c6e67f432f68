/*
 * Groups a filter configuration header with its detail, its order-by rows and its statement rows
 * into one serializable object. The header names the table the filter applies to, and each child
 * travels nested inside it, so serializing the header serializes the whole graph. The two list
 * properties start null and nothing here creates them, so code that adds rows must assign a list
 * first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the FILTER_CONFIG_HEADER table.
    /// </summary>
    [DataContract]
    public class FilterConfigHeaderInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        /// <summary>
        /// Despite the plural name this holds one FilterConfigDetailInfo object, not a list, so a
        /// header carries at most one detail.
        /// </summary>
        private FilterConfigDetailInfo filterConfigDetailInfos;
        [DataMember]
        public FilterConfigDetailInfo FilterConfigDetailInfos
        {
            get { return filterConfigDetailInfos; }
            set { this.filterConfigDetailInfos = value; }
        }

        private List<FilterOrderByInfo> filterOrderByInfos;
        [DataMember]
        public List<FilterOrderByInfo> FilterOrderByInfos
        {
            get { return filterOrderByInfos; }
            set { this.filterOrderByInfos = value; }
        }

        private List<FilterStatementInfo> filterStatementInfos;
        [DataMember]
        public List<FilterStatementInfo> FilterStatementInfos
        {
            get { return filterStatementInfos; }
            set { this.filterStatementInfos = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string record_type;
        [DataMember]
        public string RecordType
        {
            get { return record_type; }
            set { this.record_type = value; }
        }

        private string system_created;
        [DataMember]
        public string SystemCreated
        {
            get { return system_created; }
            set { this.system_created = value; }
        }

        /// <summary>
        /// TableName is plain text; nothing here checks it against any list of tables.
        /// </summary>
        private string table_name;
        [DataMember]
        public string TableName
        {
            get { return table_name; }
            set { this.table_name = value; }
        }
    }
}
