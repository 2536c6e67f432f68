/*
 * Describes a delivery area by province, city and counties, together with the carriers and the
 * weight-based rates that apply there, as a data contract of pass-through properties. The class
 * stores the rate figures but performs no price calculation with them.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the DISTRIBUTION_RANGE table.
    /// </summary>
    [DataContract]
    public class DistributionRangeInfo
    {
        /// <summary>
        /// AlternateCarrierID is stored next to CarrierID; nothing here requires it to be set, or
        /// to differ from CarrierID.
        /// </summary>
        private string alternate_carrier_id;
        [DataMember]
        public string AlternateCarrierID
        {
            get { return alternate_carrier_id; }
            set { this.alternate_carrier_id = value; }
        }

        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
        }

        private string city;
        [DataMember]
        public string City
        {
            get { return city; }
            set { this.city = value; }
        }

        /// <summary>
        /// ContinuousWeight and ContinuousWeightPrice, like the initial pair, are decimals
        /// defaulting to 0, so an unset rate reads as a zero price rather than a missing one.
        /// </summary>
        private decimal continuous_weight;
        [DataMember]
        public decimal ContinuousWeight
        {
            get { return continuous_weight; }
            set { this.continuous_weight = value; }
        }

        private decimal continuous_weight_price;
        [DataMember]
        public decimal ContinuousWeightPrice
        {
            get { return continuous_weight_price; }
            set { this.continuous_weight_price = value; }
        }

        /// <summary>
        /// Counties is a single string field; this class does not parse or split it.
        /// </summary>
        private string counties;
        [DataMember]
        public string Counties
        {
            get { return counties; }
            set { this.counties = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private decimal initial_weight;
        [DataMember]
        public decimal InitialWeight
        {
            get { return initial_weight; }
            set { this.initial_weight = value; }
        }

        private decimal initial_weight_price;
        [DataMember]
        public decimal InitialWeightPrice
        {
            get { return initial_weight_price; }
            set { this.initial_weight_price = value; }
        }

        private string province;
        [DataMember]
        public string Province
        {
            get { return province; }
            set { this.province = value; }
        }

        /// <summary>
        /// There is a CreatedBy but no CreatedDate and no IsActive here; UpdatedDate is the only
        /// date and defaults to DateTime.MinValue.
        /// </summary>
        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
