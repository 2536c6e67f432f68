/*
 * Carries one general ledger header with its detail lines as a WCF data contract. Each property is
 * a pass-through over a private field, and only the properties are marked for serialization. The
 * detail list is not created here, so it is null on a new object until a caller assigns one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the GENERAL_LEDGER table.
    /// </summary>
    [DataContract]
    public class GeneralLedgerInfo
    {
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
        /// Adding to or removing from this list does not touch the header's other fields, since the
        /// property only stores the list reference.
        /// </summary>
        private List<GeneralLedgerDetailInfo> generalLedgerDetailInfos;
        [DataMember]
        public List<GeneralLedgerDetailInfo> GeneralLedgerDetailInfos
        {
            get { return generalLedgerDetailInfos; }
            set { this.generalLedgerDetailInfos = value; }
        }

        private string general_ledger_id;
        [DataMember]
        public string GeneralLedgerID
        {
            get { return general_ledger_id; }
            set { this.general_ledger_id = value; }
        }

        private string general_ledger_name;
        [DataMember]
        public string GeneralLedgerName
        {
            get { return general_ledger_name; }
            set { this.general_ledger_name = value; }
        }

        /// <summary>
        /// IsActive is a string flag, so any text set is kept; no mapping to bool happens here.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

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
