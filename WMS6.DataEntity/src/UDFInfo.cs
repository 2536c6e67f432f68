/*
 * Carries ten numbered free-text values and a remark as a data contract; each property simply
 * passes through to its own private field, so any string, including null or empty, is stored and
 * returned unchanged.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;



namespace WMS6.DataEntity
{
    /// <summary>
    /// With DataContract on the class, only members marked DataMember are serialized; here that is
    /// every property, not the fields behind them.
    /// </summary>
    [DataContract]
    public class UDFInfo
    {
        /// <summary>
        /// Every field starts as null until set.
        /// </summary>
        string udf1;
        string udf2;
        string udf3;
        string udf4;
        string udf5;
        string udf6;
        string udf7;
        string udf8;
        string udf9;
        string udf10;
        string remark;


        /// <summary>
        /// Serialized member names default to the property names, such as Udf1, since the attribute
        /// gives no Name.
        /// </summary>
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { udf1 = value; }
        }
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { udf2 = value; }
        }
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { udf3 = value; }
        }
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { udf4 = value; }
        }
        [DataMember]
        public string Udf5
        {
            get { return udf5; }
            set { udf5 = value; }
        }
        [DataMember]
        public string Udf6
        {
            get { return udf6; }
            set { udf6 = value; }
        }
        [DataMember]
        public string Udf7
        {
            get { return udf7; }
            set { udf7 = value; }
        }
        [DataMember]
        public string Udf8
        {
            get { return udf8; }
            set { udf8 = value; }
        }
        [DataMember]
        public string Udf9
        {
            get { return udf9; }
            set { udf9 = value; }
        }
        /// <summary>
        /// With no Order given, the data contract serializer writes members in alphabetical order,
        /// so Remark comes first and Udf10 precedes Udf2.
        /// </summary>
        [DataMember]
        public string Udf10
        {
            get { return udf10; }
            set { udf10 = value; }
        }
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

    }

}
