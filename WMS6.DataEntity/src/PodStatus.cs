/*
 * Supplies three fixed status strings as static getter-only properties; the empty constructor adds
 * nothing.
 */
using System.Data.SqlClient;

namespace WMS6.DataEntity
{
    public class PodStatus
    {
        public PodStatus()
        {
        }

        public static string NEW { get { return "New"; } }
        public static string SIGNOFF { get { return "SignOff"; } }
        public static string POD { get { return "POD"; } }

    }
}
