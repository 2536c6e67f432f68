/*
 * Holds one order line's identity, the order ID and the line ID, together with the quantity
 * shipped on that line, as plain read-write properties with no checks.
 */
namespace WMS6.BLL
{
    public class OrderDetailIDCollection
    {
        private string orderID;
        private string orderLindID;
        private decimal shippedQty;

        public string OrderID
        {
            get { return this.orderID; }
            set { this.orderID = value; }
        }
        public string OrderLineID
        {
            get { return this.orderLindID; }
            set { this.orderLindID = value; }
        }

        public decimal ShippedQty
        {
            get { return this.shippedQty; }
            set { this.shippedQty = value; }
        }
    }
}
