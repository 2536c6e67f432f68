/*
 * Describes one counted inventory position as a DataContract, holding the location, lot, LPN,
 * owner and SKU that identify it plus its quantity.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CYCLE_COUNT_INVENTORY table.
    /// </summary>
    [DataContract]
    public class CycleCountInventoryInfo
    {
        private string loc;
        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { this.loc = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        private string lpn_id;
        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { this.lpn_id = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        /// <summary>
        /// Qty is the only non-string member. As a decimal it defaults to 0, so an instance whose
        /// Qty was never set reads as 0. The class has no audit fields.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }
    }
}
