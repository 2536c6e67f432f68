/*
 * Carries one adjustment detail line as a plain data contract. Every public property wraps one
 * private field, and the property, not the field, carries [DataMember], so DataContractSerializer
 * reads and writes the values through the getters and setters. No member checks or converts its
 * value, so whatever a caller assigns is what gets serialized, including null strings or negative
 * quantities. Members left unset keep the CLR defaults: null for strings, 0 for numbers and
 * DateTime.MinValue for dates.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the ADJUSTMENT_DETAIL table.
    /// </summary>
    [DataContract]
    public class AdjustmentDetailInfo
    {
        /// <summary>
        /// A DateTime cannot be null, so an adjustment with no date set carries DateTime.MinValue
        /// rather than an empty value; a caller that must tell "unset" apart has to test for that
        /// value.
        /// </summary>
        private DateTime adjustment_date;
        [DataMember]
        public DateTime AdjustmentDate
        {
            get { return adjustment_date; }
            set { this.adjustment_date = value; }
        }

        private string adjustment_id;
        [DataMember]
        public string AdjustmentID
        {
            get { return adjustment_id; }
            set { this.adjustment_id = value; }
        }

        /// <summary>
        /// CaseCnt, InnerPack and Pallet are decimal, like Qty, while the weight, cube and
        /// other-unit fields are float; moving a value between decimal and float needs an explicit
        /// cast in C#.
        /// </summary>
        private decimal case_cnt;
        [DataMember]
        public decimal CaseCnt
        {
            get { return case_cnt; }
            set { this.case_cnt = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// Held as float, which keeps about seven significant digits: a value of 1234567.89 is
        /// stored as 1234567.875, the nearest float. The same holds for GrossWgt, NetWgt,
        /// OtherUnit1 and OtherUnit2.
        /// </summary>
        private float cube;
        [DataMember]
        public float Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        private float gross_wgt;
        [DataMember]
        public float GrossWgt
        {
            get { return gross_wgt; }
            set { this.gross_wgt = value; }
        }

        private decimal inner_pack;
        [DataMember]
        public decimal InnerPack
        {
            get { return inner_pack; }
            set { this.inner_pack = value; }
        }

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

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

        private float net_wgt;
        [DataMember]
        public float NetWgt
        {
            get { return net_wgt; }
            set { this.net_wgt = value; }
        }

        private float other_unit1;
        [DataMember]
        public float OtherUnit1
        {
            get { return other_unit1; }
            set { this.other_unit1 = value; }
        }

        private float other_unit2;
        [DataMember]
        public float OtherUnit2
        {
            get { return other_unit2; }
            set { this.other_unit2 = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        private decimal pallet;
        [DataMember]
        public decimal Pallet
        {
            get { return pallet; }
            set { this.pallet = value; }
        }

        /// <summary>
        /// Decimal, so fractional amounts such as 0.5 are kept exactly; the sign is not restricted
        /// here, so this class accepts a negative or zero quantity.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string reason_code;
        [DataMember]
        public string ReasonCode
        {
            get { return reason_code; }
            set { this.reason_code = value; }
        }

        private string receipt_id;
        [DataMember]
        public string ReceiptID
        {
            get { return receipt_id; }
            set { this.receipt_id = value; }
        }

        /// <summary>
        /// ReceiptID and ReceiptLineID are independent fields: setting one neither clears nor
        /// checks the other, and an unset ReceiptLineID reads 0.
        /// </summary>
        private int receipt_line_id;
        [DataMember]
        public int ReceiptLineID
        {
            get { return receipt_line_id; }
            set { this.receipt_line_id = value; }
        }

        private string reference_id;
        [DataMember]
        public string ReferenceID
        {
            get { return reference_id; }
            set { this.reference_id = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string trans_id;
        [DataMember]
        public string TransID
        {
            get { return trans_id; }
            set { this.trans_id = value; }
        }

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
        /// CreatedDate and UpdatedDate are plain settable values; no member stamps them, so they
        /// hold whatever the caller last assigned.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
