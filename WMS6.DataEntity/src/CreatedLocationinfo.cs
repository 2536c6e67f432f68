/*
 * Holds settings that travel through data contract serialization: a start and end string, a list
 * of integer lengths, a total length, a separator and five groups of begin string, end string,
 * type string and integer length. It has no logic. Each public property reads and writes one
 * private backing field with no checks, so any validation, or any agreement between the groups,
 * lives in the code that fills or reads it.
 */
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Collections.Generic;
namespace WMS6.DataEntity
{
    /// <summary>
    /// Only the properties marked DataMember are serialized, under their names exactly as spelled,
    /// so renaming a property changes the contract and breaks exchange with peers that still use
    /// the old name.
    /// </summary>
    [DataContract]
    public class CreatedLocationinfo
    {
        string locationStarteValue;
        string locationEndValue;
        /// <summary>
        /// The setter stores the caller's list reference, so later changes to that list show
        /// through the property; it stays null until set, and nothing ties its count to
        /// LocationLength.
        /// </summary>
        List<int> locationValueLength;
        int locationLength;
        /// <summary>
        /// The separator is a string, not a char, so nothing limits it to a single character.
        /// </summary>
        string seperatorChar;
        /// <summary>
        /// Each of the five numbered groups has the same four members; unset strings stay null and
        /// unset lengths stay 0, even after deserialization when a member is absent.
        /// </summary>
        string field1BeginStr;
        string field1EndStr;
        string field1Type;
        int field1Length;
        string field2BeginStr;
        string field2EndStr;
        string field2Type;
        int field2Length;
        string field3BeginStr;
        string field3EndStr;
        string field3Type;
        int field3Length;
        string field4BeginStr;
        string field4EndStr;
        string field4Type;
        int field4Length;
        string field5BeginStr;
        string field5EndStr;
        string field5Type;
        int field5Length;      
        [DataMember]
        public string LoactionStarteValue { get => locationStarteValue; set => locationStarteValue = value; }
        [DataMember]
        public string LoactionEndValue { get => locationEndValue; set => locationEndValue = value; }
        [DataMember]
        public List<int> LocationValueLength { get => locationValueLength; set => locationValueLength = value; }
        [DataMember]
        public int LocationLength { get => locationLength; set => locationLength = value; }
        [DataMember]
        public string SeperatorChar { get => seperatorChar; set => seperatorChar = value; }
        [DataMember]
        public string Field1BeginStr { get => field1BeginStr; set => field1BeginStr = value; }
        [DataMember]
        public string Field1EndStr { get => field1EndStr; set => field1EndStr = value; }
        [DataMember]
        public string Field1Type { get => field1Type; set => field1Type = value; }
        [DataMember]
        public int Field1Length { get => field1Length; set => field1Length = value; }
        [DataMember]
        public string Field2BeginStr { get => field2BeginStr; set => field2BeginStr = value; }
        [DataMember]
        public string Field2EndStr { get => field2EndStr; set => field2EndStr = value; }
        [DataMember]
        public string Field2Type { get => field2Type; set => field2Type = value; }
        [DataMember]
        public int Field2Length { get => field2Length; set => field2Length = value; }
        [DataMember]
        public string Field3BeginStr { get => field3BeginStr; set => field3BeginStr = value; }
        [DataMember]
        public string Field3EndStr { get => field3EndStr; set => field3EndStr = value; }
        [DataMember]
        public string Field3Type { get => field3Type; set => field3Type = value; }
        [DataMember]
        public int Field3Length { get => field3Length; set => field3Length = value; }
        [DataMember]
        public string Field4BeginStr { get => field4BeginStr; set => field4BeginStr = value; }
        [DataMember]
        public string Field4EndStr { get => field4EndStr; set => field4EndStr = value; }
        [DataMember]
        public string Field4Type { get => field4Type; set => field4Type = value; }
        [DataMember]
        public int Field4Length { get => field4Length; set => field4Length = value; }
        [DataMember]
        public string Field5BeginStr { get => field5BeginStr; set => field5BeginStr = value; }
        [DataMember]
        public string Field5EndStr { get => field5EndStr; set => field5EndStr = value; }
        [DataMember]
        public string Field5Type { get => field5Type; set => field5Type = value; }
        /// <summary>
        /// A sixth group would need four more fields and four more DataMember properties in this
        /// same pattern.
        /// </summary>
        [DataMember]
        public int Field5Length { get => field5Length; set => field5Length = value; }
    }
}
