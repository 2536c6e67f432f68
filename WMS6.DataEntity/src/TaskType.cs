/*
 * Supplies task type codes as static read-only strings, each returning a literal identical to its
 * own name, two letters for every code except the three-letter MSG.
 */
namespace WMS6.DataEntity
{
	/// <summary>
	/// Members keep no state, so the codes can be read without any setup first.
	/// </summary>
	public class TaskType
	{
        public static string CC { get { return "CC"; } }
        
		public static string CD { get { return "CD"; } }
        
		public static string CO { get { return "CO"; } }
        
		public static string LD { get { return "LD"; } }
        
		public static string MSG { get { return "MSG"; } }
        
		public static string MV { get { return "MV"; } }
        
		public static string PA { get { return "PA"; } }
        
		public static string PC { get { return "PC"; } }
        
		public static string PR { get { return "PR"; } }
        
		public static string PK { get { return "PK"; } }
        
		public static string QC { get { return "QC"; } }
        
		public static string RP { get { return "RP"; } }
	}
}
