namespace WMS6.DataEntity
{
    /// <summary>
    /// 在途状态
    /// </summary>
    public class IntransitStatus
    {
        /// <summary>
        /// 新建
        /// </summary>
        public static string New { get { return "New"; } }
        /// <summary>
        /// 在途中
        /// </summary>
        public static string InTransit { get { return "InTransit"; } }
        /// <summary>
        /// 已完成
        /// </summary>
        public static string Completed { get { return "Completed"; } }

    }
}
