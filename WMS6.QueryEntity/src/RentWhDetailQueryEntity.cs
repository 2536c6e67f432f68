using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Rent Wh Detail query conditions
    /// </summary>
    [DataContract]
    public class RentWhDetailQueryEntity : BaseQuery
    {
    }
}
