/*
 * Holds a cycle count adjustment rule's ID and description as a data contract, built by the
 * two-argument constructor or by a deserializer through the parameterless constructor and the
 * setters.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class CycleCountRule4DDL
    {
        private string _cc_ADJ_RULE_ID;
        /// <summary>
        /// Backs DESCR, whose property name is the name the serialized member carries.
        /// </summary>
        private string _desert;

        [DataMember]
        public string CC_ADJ_RULE_ID
        {
            get { return _cc_ADJ_RULE_ID; }
            set { _cc_ADJ_RULE_ID = value; }
        }

        [DataMember]
        public string DESCR
        {
            get { return _desert; }
            set { _desert = value; }
        }

        public CycleCountRule4DDL()
        {
        }

        public CycleCountRule4DDL(string cc_adj_rule_id, string descr)
        {
            this.CC_ADJ_RULE_ID = cc_adj_rule_id;
            this.DESCR = descr;
        }
    }
}
