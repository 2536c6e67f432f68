/*
 * Supplies the fixed status strings for a physical request as read-only static properties, so
 * callers store and compare statuses through these names rather than retyping literals. Each
 * getter returns a constant literal and keeps no state, so no call order matters.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace WMS6.DataEntity
{
    [DataContract]
    public class PhysicalRequestStatus
    {

        /// <summary>
        /// Each property returns its own name as text, e.g. New returns "New"; string equality in
        /// C# is case-sensitive, so a stored "new" would not match.
        /// </summary>
        public static string New
        {
            get
            {
                return "New";
            }
        }
        public static string CReleased
        {
            get
            {
                return "CReleased";
            }
        }
        public static string Printed
        {
            get
            {
                return "Printed";
            }
        }
        public static string InCounting
        {
            get
            {
                return "InCounting";
            }
        }
        public static string Counted
        {
            get
            {
                return "Counted";
            }
        }
        /// <summary>
        /// Each recount status has its own string, so no recount step compares equal to a
        /// first-count status.
        /// </summary>
        public static string RCReleased
        {
            get
            {
                return "RCReleased";
            }
        }
        public static string RecountPrinted
        {
            get
            {
                return "RecountPrinted";
            }
        }
        public static string InRecounting
        {
            get
            {
                return "InRecounting";
            }
        }
        public static string Recounted
        {
            get
            {
                return "Recounted";
            }
        }
        public static string Cancelled
        {
            get
            {
                return "Cancelled";
            }
        }
        public static string Closed
        {
            get
            {
                return "Closed";
            }
        }
    }
}
