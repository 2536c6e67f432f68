using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A billing order found by document ID and type; BillingOrderBLL only tests it for null.
    /// </summary>
    [DataContract]
    public class BillingOrderInfo
    {
    }
}
