using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Putaway Detail query conditions
    /// </summary>
    [DataContract]
    public class PutawayDetailQueryEntity : BaseQuery
    {
    }
}
