namespace WMS6.DataEntity
{
    /// <summary>
    /// Audit action codes, stored in AUDIT_DATA.ACTION ('Insert', 'Update', 'Delete' in the AuditDataBLL filters).
    /// </summary>
    public class AuditAction
    {
        public static string Insert { get { return "Insert"; } }

        public static string Update { get { return "Update"; } }

        public static string Delete { get { return "Delete"; } }
    }
}
