/*
 * Serializable string filters for owner, SKU, description, SKU class, SKU group and a start/end
 * time range, extending BaseQuery as a data contract.
 */
using System.Runtime.Serialization;
namespace WMS6.QueryEntity
{
    [DataContract]
    public class PELVAVIOInOutStockInvRptQueryEntity : BaseQuery
    {
        [DataMember]
        public string OWNER_ID { get; set; }
        [DataMember]
        public string SKU_ID { get; set; }
        [DataMember]
        public string DESCR { get; set; }
        [DataMember]
        public string SKU_CLASS_ID { get; set; }
        [DataMember]
        public string SKU_GROUP { get; set; }
        /// <summary>
        /// Both range bounds are plain strings, so nothing here checks their format or that start
        /// precedes end.
        /// </summary>
        [DataMember]
        public string START_DATETIME { get; set; }
        [DataMember]
        public string END_DATETIME { get; set; }
    }
}
