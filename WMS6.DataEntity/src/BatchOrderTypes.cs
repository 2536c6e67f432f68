/*
 * Exposes fixed batch operation names as read-only static string properties, each returning its
 * own property name, so callers pass these strings instead of writing the literals.
 */
using System.Runtime.Serialization;


namespace WMS6.DataEntity
{
	[DataContract]
	public class BatchOrderTypes
	{
		[DataMember]
		static public string PreAllocation
		{
			get { return "PreAllocation"; }
		}

		[DataMember]
		static public string RevertPreAllocation
		{
			get { return "RevertPreAllocation"; }
		}

		[DataMember]
		static public string Allocation
		{
			get { return "Allocation"; }
		}

		[DataMember]
		static public string RevertAllocation
		{
			get { return "RevertAllocation"; }
		}

		[DataMember]
		static public string ReleaseTasks
		{
			get { return "ReleaseTasks"; }
		}
	}
}
