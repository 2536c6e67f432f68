using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Outbound Validation Detail query conditions
    /// </summary>
    [DataContract]
    public class OutboundValidationDetailQueryEntity : BaseQuery
    {
    }
}
