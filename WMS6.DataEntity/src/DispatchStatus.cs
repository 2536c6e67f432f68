/*
 * Supplies the three dispatch status texts as static read-only properties, so callers compare
 * against one spelling; being properties rather than constants, they cannot be used as switch case
 * labels.
 */
using System;

namespace WMS6.DataEntity
{
    public class DispatchStatus
    {
        public static String NEW
        {
            get
            {
                return "New";
            }
        }
        public static String COMPLETED
        {
            get
            {
                return "Completed";
            }
        }
        public static String CANCEL
        {
            get
            {
                return "Cancel";
            }
        }
    }
}
