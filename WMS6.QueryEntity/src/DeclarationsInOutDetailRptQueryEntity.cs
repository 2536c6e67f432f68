using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// 保税区进出货物单耗清单报表查询实体
    /// </summary>
    [DataContract()]
    public class DeclarationsInOutDetailRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// 清单编号
        /// </summary>
        [DataMember()]
        public string DeclarationsID { get; set; }
        /// <summary>
        /// 进出口企业备案清单统一编号
        /// </summary>
        [DataMember()]
        public string CompanyDeclarationgsID { get; set; }
        /// <summary>
        /// 核放单号
        /// </summary>
        [DataMember()]
        public string VerificationFormID { get; set; }
        /// <summary>
        /// 进出仓日期
        /// </summary>
        [DataMember()]
        public string DeclarationsDate { get; set; }
        /// <summary>
        /// 商品料号
        /// </summary>
        [DataMember()]
        public string SkuID { get; set; }
        /// <summary>
        /// 货主ID
        /// </summary>
        [DataMember()]
        public string OwnerID { get; set; }
    }
}
