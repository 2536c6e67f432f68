/*
 * Parameters for an inventory-by-location report, held as a serializable data contract derived
 * from BaseQuery. They cover owner and vendor strings, a date range, an inventory timestamp and
 * two boolean flags. Each property only reads and writes its private field.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContractAttribute]
    public class InvLocVeldeZaRptQueryEntity : BaseQuery
    {

        private string _OWNER_ID;
        [DataMemberAttribute()]
        public string OWNER_ID
        {
            get { return this._OWNER_ID; }
            set { this._OWNER_ID = value; }
        }

        private string _VENDOR_ID;
        [DataMemberAttribute()]
        public string VENDOR_ID
        {
            get { return this._VENDOR_ID; }
            set { this._VENDOR_ID = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset date holds DateTime.MinValue, not null. Nothing
        /// here checks that BEGIN_DATE falls before END_DATE.
        /// </summary>
        private DateTime _BEGIN_DATE;
        [DataMemberAttribute()]
        public DateTime BEGIN_DATE

        {
            get { return this._BEGIN_DATE; }
            set { this._BEGIN_DATE = value; }
        }
        private DateTime _END_DATE;
        [DataMemberAttribute()]
        public DateTime END_DATE
        {
            get { return this._END_DATE; }
            set { this._END_DATE = value; }
        }


        private DateTime _INV_DATETIME;
        [DataMemberAttribute()]
        public DateTime INV_DATETIME
        {
            get { return this._INV_DATETIME; }
            set { this._INV_DATETIME = value; }
        }


        /// <summary>
        /// Both boolean flags are false unless a caller sets them.
        /// </summary>
        private bool _INSERT_DAILY_DATA;
        [DataMemberAttribute()]
        public bool INSERT_DAILY_DATA
        {
            get { return this._INSERT_DAILY_DATA; }
            set { this._INSERT_DAILY_DATA = value; }
        }

        private bool _SHOW_DAMAGE_5DAYS;

        [DataMemberAttribute()]
        public bool SHOW_DAMAGE_5DAYS

        {
            get { return this._SHOW_DAMAGE_5DAYS; }
            set { this._SHOW_DAMAGE_5DAYS = value; }
        }
    }
}
