namespace WMS6.DataEntity
{
   /// <summary>
   /// Status codes are case-sensitive words matching their property names, for example "Cancelled"
   /// with double "l".
   /// </summary>
   public class TransStatus
    {
        public static string OK { get { return "OK"; } }        //OK	完成
        public static string Hold { get { return "Hold"; } }    //Hold	挂起，暂不处理
        public static string Cancelled { get { return "Cancelled"; } } //Cancelled	取消
       
    }
}
