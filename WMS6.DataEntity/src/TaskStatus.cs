/*
 * Supplies task status values as static read-only strings, each equal to its own property name.
 */
namespace WMS6.DataEntity
{
	/// <summary>
	/// Only static getters; no instance state is kept.
	/// </summary>
	public class TaskStatus
	{
		public static string Pending { get { return "Pending"; } }
		public static string InProcess { get { return "InProcess"; } }
		public static string Awaiting { get { return "Awaiting"; } }
		public static string Completed { get { return "Completed"; } }
		public static string Held { get { return "Held"; } }
		public static string Rejected { get { return "Rejected"; } }
		public static string Cancelled { get { return "Cancelled"; } }
	}
}
