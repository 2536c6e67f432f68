/*
 * Describes one inventory move as a data contract with a source side and a target side. The source
 * side is FromOwnerID, FromSkuID, FromLot, FromLoc and FromLpn, and the target side is the
 * matching To* fields. Each side has its own quantity, pack and unit of measure, plus optional
 * DocID and DocLineID references. An empty constructor lets callers set properties one by one. Two
 * positional constructors assign the same seventeen leading values in the same order, and the
 * longer one also fills the document fields. No value is checked or converted, so keeping the two
 * quantities consistent is up to the code that builds the object.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One inventory move from a lot/location/LPN to another, with the target and source quantities.
    /// </summary>
    [DataContract]
    public class InvMovesInfo
    {
        private string doc_id;
        [DataMember]
        public string DocID
        {
            get { return doc_id; }
            set { this.doc_id = value; }
        }

        /// <summary>
        /// DocLineID stays 0 after the document-free constructor, the same as an unset line, so 0
        /// alone does not show which constructor was used.
        /// </summary>
        private int doc_line_id;
        [DataMember]
        public int DocLineID
        {
            get { return doc_line_id; }
            set { this.doc_line_id = value; }
        }

        private string from_loc;
        [DataMember]
        public string FromLoc
        {
            get { return from_loc; }
            set { this.from_loc = value; }
        }

        private string from_lot;
        [DataMember]
        public string FromLot
        {
            get { return from_lot; }
            set { this.from_lot = value; }
        }

        private string from_lpn;
        [DataMember]
        public string FromLpn
        {
            get { return from_lpn; }
            set { this.from_lpn = value; }
        }

        /// <summary>
        /// FromMoveQty is stored independently of MoveQty. Neither is derived from the other, and
        /// no pack or unit conversion happens here.
        /// </summary>
        private decimal from_move_qty;
        [DataMember]
        public decimal FromMoveQty
        {
            get { return from_move_qty; }
            set { this.from_move_qty = value; }
        }

        private string from_owner_id;
        [DataMember]
        public string FromOwnerID
        {
            get { return from_owner_id; }
            set { this.from_owner_id = value; }
        }

        private string from_pack_id;
        [DataMember]
        public string FromPackID
        {
            get { return from_pack_id; }
            set { this.from_pack_id = value; }
        }

        private string from_sku_id;
        [DataMember]
        public string FromSkuID
        {
            get { return from_sku_id; }
            set { this.from_sku_id = value; }
        }

        private string from_uom_id;
        [DataMember]
        public string FromUomID
        {
            get { return from_uom_id; }
            set { this.from_uom_id = value; }
        }

        /// <summary>
        /// Neither positional constructor assigns MoveDate, so it remains DateTime.MinValue unless
        /// a caller sets it through the property.
        /// </summary>
        private DateTime move_date;
        [DataMember]
        public DateTime MoveDate
        {
            get { return move_date; }
            set { this.move_date = value; }
        }

        private decimal move_qty;
        [DataMember]
        public decimal MoveQty
        {
            get { return move_qty; }
            set { this.move_qty = value; }
        }

        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        private string to_loc;
        [DataMember]
        public string ToLoc
        {
            get { return to_loc; }
            set { this.to_loc = value; }
        }

        private string to_lot;
        [DataMember]
        public string ToLot
        {
            get { return to_lot; }
            set { this.to_lot = value; }
        }

        private string to_lpn;
        [DataMember]
        public string ToLpn
        {
            get { return to_lpn; }
            set { this.to_lpn = value; }
        }

        private string to_owner_id;
        [DataMember]
        public string ToOwnerID
        {
            get { return to_owner_id; }
            set { this.to_owner_id = value; }
        }

        private string to_sku_id;
        [DataMember]
        public string ToSkuID
        {
            get { return to_sku_id; }
            set { this.to_sku_id = value; }
        }

        /// <summary>
        /// UomID is the unit paired with MoveQty, and FromUomID is the one paired with FromMoveQty.
        /// The class keeps both without relating them.
        /// </summary>
        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// This empty constructor exists explicitly because declaring the positional constructors
        /// removes the implicit one. DataContractSerializer does not call it when deserializing.
        /// </summary>
        public InvMovesInfo()
        {
        }

        /// <summary>
        /// A move with no document: source, target, target quantity and pack, source quantity and pack.
        /// </summary>
        public InvMovesInfo(string fromOwnerID, string fromSkuID, string fromLot, string fromLoc, string fromLpn, string toOwnerID, string toSkuID, string toLot, string toLoc, string toLpn, decimal moveQty, string packID, string uomID, decimal fromMoveQty, string fromPackID, string fromUomID, string updatedBy)
        {
            // The first ten parameters are all strings: five source values, then five target
            // values in the same owner, SKU, lot, loc, LPN order. Swapping fromLoc and toLoc still
            // compiles and reverses the locations in the stored move.
            this.FromOwnerID = fromOwnerID;
            this.FromSkuID = fromSkuID;
            this.FromLot = fromLot;
            this.FromLoc = fromLoc;
            this.FromLpn = fromLpn;
            this.ToOwnerID = toOwnerID;
            this.ToSkuID = toSkuID;
            this.ToLot = toLot;
            this.ToLoc = toLoc;
            this.ToLpn = toLpn;
            // Target quantity, pack and UOM come before the source quantity, pack and UOM. Both
            // sets are kept exactly as passed.
            this.MoveQty = moveQty;
            this.PackID = packID;
            this.UomID = uomID;
            this.FromMoveQty = fromMoveQty;
            this.FromPackID = fromPackID;
            this.FromUomID = fromUomID;
            this.UpdatedBy = updatedBy;
        }

        /// <summary>
        /// A move for a document line (DocID, DocLineID).
        /// </summary>
        public InvMovesInfo(string fromOwnerID, string fromSkuID, string fromLot, string fromLoc, string fromLpn, string toOwnerID, string toSkuID, string toLot, string toLoc, string toLpn, decimal moveQty, string packID, string uomID, decimal fromMoveQty, string fromPackID, string fromUomID, string updatedBy, string docID, int docLineID)
        {
            // This constructor repeats the first one's assignments instead of chaining to it. A
            // member added to one constructor has to be added to the other as well, or the two
            // kinds of move start to differ.
            this.FromOwnerID = fromOwnerID;
            this.FromSkuID = fromSkuID;
            this.FromLot = fromLot;
            this.FromLoc = fromLoc;
            this.FromLpn = fromLpn;
            this.ToOwnerID = toOwnerID;
            this.ToSkuID = toSkuID;
            this.ToLot = toLot;
            this.ToLoc = toLoc;
            this.ToLpn = toLpn;
            this.MoveQty = moveQty;
            this.PackID = packID;
            this.UomID = uomID;
            this.FromMoveQty = fromMoveQty;
            this.FromPackID = fromPackID;
            this.FromUomID = fromUomID;
            this.UpdatedBy = updatedBy;
            // Only this constructor sets DocID and DocLineID. After the other one, DocID is null
            // and DocLineID is 0.
            this.DocID = docID;
            this.DocLineID = docLineID;
        }
    }
}
