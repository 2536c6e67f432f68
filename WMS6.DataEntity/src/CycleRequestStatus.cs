/*
 * Provides the text values for cycle count request states as static read-only properties, so
 * callers share one spelling; the class keeps no state and needs no instance.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class CycleRequestStatus
    {
        /// <summary>
        /// Each getter returns text equal to its property name, for example "New".
        /// </summary>
        public static string New
        {
            get { return "New"; }
        }
        public static string CReleased
        {
            get { return "CReleased"; }
        }
        public static string Printed
        {
            get { return "Printed"; }
        }
        public static string InCounting
        {
            get { return "InCounting"; }
        }
        public static string Counted
        {
            get { return "Counted"; }
        }
        public static string Cancelled
        {
            get { return "Cancelled"; }
        }
        public static string Closed
        {
            get { return "Closed"; }
        }
    }
}
