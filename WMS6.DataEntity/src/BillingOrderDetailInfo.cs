/*
 * Carries one billing-order detail as a data contract. Each property stores and returns its
 * private backing field unchanged, with no checks. Every property carries [DataMember], so
 * DataContractSerializer writes it under the property name. The quantities Case, Pallet and Qty
 * are decimal and start at 0 on a new instance. The string identifiers start as null until a
 * caller sets them.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the BILLING_ORDER_DETAIL table.
    /// </summary>
    [DataContract]
    public class BillingOrderDetailInfo
    {
        private string billing_object_id;
        [DataMember]
        public string BillingObjectID
        {
            get { return billing_object_id; }
            set { this.billing_object_id = value; }
        }

        private string billing_object_name;
        [DataMember]
        public string BillingObjectName
        {
            get { return billing_object_name; }
            set { this.billing_object_name = value; }
        }

        private string billing_type;
        [DataMember]
        public string BillingType
        {
            get { return billing_type; }
            set { this.billing_type = value; }
        }

        /// <summary>
        /// The field is named _case because case is a C# keyword; the serialized member name comes
        /// from the property, Case, not from this field.
        /// </summary>
        private decimal _case;
        [DataMember]
        public decimal Case
        {
            get { return _case; }
            set { this._case = value; }
        }

        private string doc_id;
        [DataMember]
        public string DocID
        {
            get { return doc_id; }
            set { this.doc_id = value; }
        }

        private string external_doc_id;
        [DataMember]
        public string ExternalDocID
        {
            get { return external_doc_id; }
            set { this.external_doc_id = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private decimal pallet;
        [DataMember]
        public decimal Pallet
        {
            get { return pallet; }
            set { this.pallet = value; }
        }

        /// <summary>
        /// Qty is decimal, so a value such as 0.1 is kept exactly, which a float would only
        /// approximate.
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
