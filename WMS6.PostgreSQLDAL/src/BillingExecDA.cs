using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 计费执行: the interface has no members; the factory still creates this class.
    /// </summary>
    public class BillingExecDA : IBillingExecDA
    {
    }
}
