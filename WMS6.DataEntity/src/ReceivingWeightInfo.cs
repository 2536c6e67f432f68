/*
 * Pairs a SKU ID with its style as a two-member data contract; both properties store and return
 * strings, null included, with no validation.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A SKU weighed at receiving.
    /// </summary>
    [DataContract]
    public class ReceivingWeightInfo
    {
        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string sku_style;
        [DataMember]
        public string SkuStyle
        {
            get { return sku_style; }
            set { this.sku_style = value; }
        }
    }
}
