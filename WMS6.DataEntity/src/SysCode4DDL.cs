/*
 * Holds one system code as a value and its display text, exposed as two data contract members that
 * are read and written through the public properties.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class SysCode4DDL
    {
        private string _syscodeValue;
        private string _syscodeText;

        [DataMember]
        public string SysCodeValue
        {
            get { return _syscodeValue; }
            set { _syscodeValue = value; }
        }

        [DataMember]
        public string SysCodeText
        {
            get { return _syscodeText; }
            set { _syscodeText = value; }
        }

        public SysCode4DDL()
        {
        }

        /// <summary>
        /// Arguments are stored as given, so null or empty values pass through unchanged.
        /// </summary>
        public SysCode4DDL(string syscodevalue, string syscodetext)
        {
            this.SysCodeValue = syscodevalue;
            this.SysCodeText = syscodetext;
        }
    }
}
