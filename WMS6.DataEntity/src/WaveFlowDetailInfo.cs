/*
 * Holds one detail line of a wave flow as a WCF data contract: four plain get/set properties,
 * serialized by DataContractSerializer under their property names.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the WAVE_FLOW_DETAIL table.
    /// </summary>
    [DataContract]
    public class WaveFlowDetailInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// LineID is an int that defaults to 0, so a line whose number was never set, or was
        /// missing from the message, cannot be told apart from an explicit 0.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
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
