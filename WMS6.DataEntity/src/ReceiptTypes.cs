/*
 * Supplies five receipt type strings as static getter-only properties whose text matches each
 * property name; the empty constructor adds nothing.
 */
using System.Data.SqlClient;

namespace WMS6.DataEntity
{
	public class ReceiptTypes
	{
		public ReceiptTypes()
		{		
		}

		public static string Normal { get { return "Normal"; } }
        public static string Return { get { return "Return"; } }
        public static string Transfer { get { return "Transfer"; } }
        public static string CaseLevel { get { return "CaseLevel"; } }
        public static string Blind { get { return "Blind"; } }
	}
}
