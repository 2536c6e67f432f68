/*
 * Declares a WCF service contract with five operations, each taking one string argument and
 * returning a string. The operations become callable service operations when an implementing class
 * is hosted.
 */
using System.ServiceModel;
using WMS6.DataEntity;
using WMS6.Common;

namespace WMS6.BLL
{
    [ServiceContract]
    public interface IServiceHosting
    {
        [OperationContract]
        string POCheck(string xmlPO);

        [OperationContract]
        string MIGO(string XmlMigoInfo);

        //创建销售交货单【XMLSO  ZSD_SALES_ORDERS】;
        [OperationContract]
        string SODelivery(string SoDeliveryInfo);

        //交货单拣货完成过账【ZSD_POST_DEL】;
        [OperationContract]
        string SODeliveryPost(string SoDeliveryPostInfo);

        //交货单签收【ZPP_TRACE_PAPER   ZSD_MOBILE_DELIVERY】
        [OperationContract]
        string SODeliverySignIn(string SoDeliverySignInInfo);
    }
}
