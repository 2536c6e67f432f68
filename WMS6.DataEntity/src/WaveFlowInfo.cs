/*
 * Holds one wave flow with its lines as a WCF data contract. WaveFlowDetailInfos nests
 * WaveFlowDetailInfo items, each of which repeats a WaveFlowID. Unlike the other entities here, it
 * has no created or updated date members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the WAVE_FLOW table with its lines.
    /// </summary>
    [DataContract]
    public class WaveFlowInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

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

        /// <summary>
        /// Null until assigned. Nothing here copies the header's WaveFlowID into the lines, so the
        /// two can differ unless callers keep them equal.
        /// </summary>
        private List<WaveFlowDetailInfo> wave_flow_detail_infos;
        [DataMember]
        public List<WaveFlowDetailInfo> WaveFlowDetailInfos
        {
            get { return wave_flow_detail_infos; }
            set { this.wave_flow_detail_infos = value; }
        }

        private string wave_flow_id;
        [DataMember]
        public string WaveFlowID
        {
            get { return wave_flow_id; }
            set { this.wave_flow_id = value; }
        }
    }
}
