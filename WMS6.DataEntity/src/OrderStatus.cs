/*
 * Supplies fixed order status and order type names as read-only static string properties, so
 * status and type values are stored and compared as these exact strings. OrderStatus and
 * OrderTypes share no state, and each getter returns the same constant literal on every call.
 */
namespace WMS6.DataEntity
{
    public class OrderStatus
    {
        public static string New
        {
            get { return "New"; }
        }

        public static string PartPreAllocated
        {
            // Unlike most values here, this string differs from its property name: it carries a
            // hyphen, so text built from the property name would not match it.
            get { return "PartPre-Allocated"; }
        }

        public static string PreAllocated
        {
            // Also hyphenated, so stored statuses must use Pre-Allocated rather than the property
            // name.
            get { return "Pre-Allocated"; }
        }

        public static string PartAllocated
        {
            get { return "PartAllocated"; }
        }

        public static string Allocated
        {
            get { return "Allocated"; }
        }

        public static string Released
        {
            get { return "Released"; }
        }

        public static string PartPicked
        {
            get { return "PartPicked"; }
        }

        public static string Picked
        {
            get { return "Picked"; }
        }

        public static string InLoading
        {
            get { return "InLoading"; }
        }

        public static string Loaded
        {
            get { return "Loaded"; }
        }

        public static string PartShipped
        {
            get { return "PartShipped"; }
        }

        public static string Shipped
        {
            get { return "Shipped"; }
        }

        public static string Cancelled
        {
            get { return "Cancelled"; }
        }

        public static string Closed
        {
            get { return "Closed"; }
        }

        public static string Scheduled
        {
            get { return "Scheduled"; }
        }

        public static string Reviewed
        {
            get { return "Reviewed"; }
        }

        public static string PartReviewed
        {
            get { return "PartReviewed"; }
        }
	}

	/// <summary>
	/// Order type names, where each value equals its property name.
	/// </summary>
	public class OrderTypes
	{
		public static string Standard
		{
			get { return "Standard"; }
		}

		public static string Transfer
		{
			get { return "Transfer"; }
		}

		public static string Component
		{
			get { return "Component"; }
		}
	}
}
