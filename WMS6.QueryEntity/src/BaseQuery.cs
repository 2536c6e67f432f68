using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Paging and sorting shared by all query entities
    /// </summary>
    [DataContract]
    public class BaseQuery
    {
        /// <summary>
        /// 是否查询全部（不分页）
        /// </summary>
        [DataMember]
        public bool IsGetAll { get; set; }

        /// <summary>
        /// 当前页（从0开始）
        /// </summary>
        [DataMember]
        public string CurrentPage { get; set; }

        /// <summary>
        /// 每页行数
        /// </summary>
        [DataMember]
        public string PageSize { get; set; }

        /// <summary>
        /// 排序字段
        /// </summary>
        [DataMember]
        public string SortField { get; set; }

        /// <summary>
        /// 排序方向（ASC/DESC）
        /// </summary>
        [DataMember]
        public string SortDirection { get; set; }
    }
}
