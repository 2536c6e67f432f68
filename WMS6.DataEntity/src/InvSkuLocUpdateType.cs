/*
 * Supplies a fixed set of string keys for kinds of inventory-location quantity update, each
 * read-only static property returning a literal identical to its own name. There is no state and
 * no validation.
 */
using System;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Every getter returns the same literal on each call, and because C# string literals are
    /// interned, repeated reads yield the same reference.
    /// </summary>
    public class InvSkuLocUpdateType
    {
        public static String Qty
        {
            get {
                return "Qty";
            }
        }
        public static String AllocatedQty
        {
            get{
                return "AllocatedQty";
            }
         }

        public static String FromLocAllocatedQty
        {
            get
            {
                return "FromLocAllocatedQty";
            }
        }

        public static String PickedQty
        {
            get { return "PickedQty"; }
        }

        public static String ToLocPickedQty
        {
            get { return "ToLocPickedQty"; }
        }

        public static String ShippedQty
        {
            get { return "ShippedQty"; }
        }
        public static String ExpectedQty
        {
            get { return "ExpectedQty"; }
        }

        public static String ReplenishmentQty
        {
            get { return "ReplenishmentQty"; }
        }

        public static String PickedQtyOnly
        {
            get { return "PickedQtyOnly"; }
        }

        public static String UnShippedQty
        {
            get { return "UnShippedQty"; }
        }

        public static String UnShippedQtyToPicked
        {
            get { return "UnShippedQtyToPicked"; }
        }

        /// <summary>
        /// The value keeps the X prefix exactly as in the property name.
        /// </summary>
        public static String XShippedQty
        {
            get { return "XShippedQty"; }

        }

      
    }
}
