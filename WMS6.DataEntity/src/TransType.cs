/*
 * Maps each transaction type to a short two-letter code; for example, Receipt returns "IN".
 */
namespace WMS6.DataEntity
{
    public class TransType
    {
        public static string Receipt { get { return "IN"; } } //入库		
        public static string Adjustment  { get { return "AJ"; } } //调整		
        public static string Movement { get { return "MV"; } } //移动	
        public static string Shipment { get { return "OT"; } } //出库		
     
    }
}
