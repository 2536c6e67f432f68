using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// FilterStatement Info
    /// </summary>
    [DataContract]
    public class FilterStatementInfo
    {
        /// <summary>
        /// RowID
        /// </summary>
        [DataMember]
        public Int32 RowID { get; set; }

        /// <summary>
        /// Wh
        /// </summary>
        [DataMember]
        public String WhID { get; set; }

        /// <summary>
        /// Record type
        /// </summary>
        [DataMember]
        public String RecordType { get; set; }
        /// <summary>
        /// filter name
        /// </summary>
        [DataMember]
        public String FilterName { get; set; }

        /// <summary>
        /// line id
        /// </summary>
        [DataMember]
        public Int32 LineID { get; set; }

        /// <summary>
        /// attribute
        /// </summary>
        [DataMember]
        public String Attribute { get; set; }

        /// <summary>
        /// operand
        /// </summary>
        [DataMember]
        public String Operand { get; set; }

        /// <summary>
        /// literal value
        /// </summary>
        [DataMember]
        public String LiteralValue { get; set; }

        /// <summary>
        /// and or
        /// </summary>
        [DataMember]
        public String AndOr { get; set; }
        /// <summary>
        /// left paren
        /// </summary>
        [DataMember]
        public Int32 LeftParen { get; set; }
        /// <summary>
        /// right paren
        /// </summary>
        [DataMember]
        public Int32 RightParen { get; set; }

        /// <summary>
        /// udf 1
        /// </summary>
        [DataMember]
        public String Udf1 { get; set; }

        /// <summary>
        /// udf 2
        /// </summary>
        [DataMember]
        public String Udf2 { get; set; }

        /// <summary>
        /// udf 3
        /// </summary>
        [DataMember]
        public String Udf3 { get; set; }

        /// <summary>
        /// udf 4
        /// </summary>
        [DataMember]
        public String Udf4 { get; set; }

        /// <summary>
        /// udf 5
        /// </summary>
        [DataMember]
        public String Udf5 { get; set; }

        /// <summary>
        /// udf 6
        /// </summary>
        [DataMember]
        public String Udf6 { get; set; }

        /// <summary>
        /// udf 7
        /// </summary>
        [DataMember]
        public String Udf7 { get; set; }

        /// <summary>
        /// udf 8
        /// </summary>
        [DataMember]
        public String Udf8 { get; set; }

        /// <summary>
        /// udf 9
        /// </summary>
        [DataMember]
        public String Udf9 { get; set; }

        /// <summary>
        /// udf 10
        /// </summary>
        [DataMember]
        public String Udf10 { get; set; }

        /// <summary>
        /// Created by
        /// </summary>
        [DataMember]
        public String CreatedBy { get; set; }

        /// <summary>
        /// Created date
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Updated by
        /// </summary>
        [DataMember]
        public String UpdatedBy { get; set; }

        /// <summary>
        /// Updated date
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate { get; set; }

        /// <summary>
        /// Deserialization with DataContractSerializer does not run this constructor or any other,
        /// so nothing placed here would apply to received records. When built this way, numbers
        /// start at zero, strings at null and both dates at DateTime.MinValue. Each [DataMember] is
        /// serialized under its property name, so renaming one breaks the exchange with parts still
        /// using the old name.
        /// </summary>
        public FilterStatementInfo()
        { }

        /// <summary>
        /// Values are taken by position only, and most neighbouring parameters share a type. Two
        /// swapped strings, or the Int32 pair line_id and left_paren, still compile and land in the
        /// wrong member.
        /// </summary>
        public FilterStatementInfo(Int32 rowid, String wh_id, String record_type, String filter_name, 
            Int32 line_id, String attribute, String operand, String literal_value, String and_or, 
            Int32 left_paren, Int32 right_paren, String udf1, String udf2, String udf3, String udf4, 
            String udf5, String udf6, String udf7, String udf8, String udf9, String udf10, 
            String created_by, DateTime created_date, String updated_by, DateTime updated_date)
        {
            // The assignments are plain copies with no checks, so null strings and zero numbers
            // are kept as given.
            RowID = rowid;
            WhID = wh_id;
            RecordType = record_type;
            FilterName = filter_name;
            LineID = line_id;
            Attribute = attribute;
            Operand = operand;
            LiteralValue = literal_value;
            AndOr = and_or;
            LeftParen = left_paren;
            RightParen = right_paren;
            Udf1 = udf1;
            Udf2 = udf2;
            Udf3 = udf3;
            Udf4 = udf4;
            Udf5 = udf5;
            Udf6 = udf6;
            Udf7 = udf7;
            Udf8 = udf8;
            Udf9 = udf9;
            Udf10 = udf10;
            // The audit fields are stored as passed, and nothing here fills in the dates or user
            // names.
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }
    }
}
