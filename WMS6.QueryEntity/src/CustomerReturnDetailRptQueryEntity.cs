/*
 * Holds the filter values for a query as a data-contract object that can be serialized. Every
 * field is a string that stays null until set, so the dates are passed as text.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
  /// <summary>
  /// Only properties marked DataMember are serialized, so a new property without that attribute
  /// would be left out of the contract.
  /// </summary>
  [DataContract]
  public class CustomerReturnDetailRptQueryEntity : BaseQuery
  {
    [DataMember]
    public string OWNER_ID { get; set; }
    [DataMember]
    public string SKU_CLASS { get; set; }
    [DataMember]
    public string SKU_ID { get; set; }
    [DataMember]
    public string SKU_DESCR { get; set; }
    [DataMember]
    public string CUSTOMER_ID { get; set; }
    [DataMember]
    public string CUSTOMER_NAME{ get; set; }
    /// <summary>
    /// The start and end of the range are plain strings, so no date format is checked here.
    /// </summary>
    [DataMember]
    public string StartDateTime { get; set; }
    [DataMember]
    public string EndDateTime { get; set; }
    /// <summary>
    /// These ten lot attribute fields follow one numbered pattern, and each has its own data
    /// member.
    /// </summary>
    [DataMember]
    public string LOT_ATTR01 { get; set; }
    [DataMember]
    public string LOT_ATTR02 { get; set; }
    [DataMember]
    public string LOT_ATTR03 { get; set; }
    [DataMember]
    public string LOT_ATTR04 { get; set; }
    [DataMember]
    public string LOT_ATTR05 { get; set; }
    [DataMember]
    public string LOT_ATTR06 { get; set; }
    [DataMember]
    public string LOT_ATTR07 { get; set; }
    [DataMember]
    public string LOT_ATTR08 { get; set; }
    [DataMember]
    public string LOT_ATTR09 { get; set; }
    [DataMember]
    public string LOT_ATTR10 { get; set; }
    /// <summary>
    /// The production and expiry dates are also strings, separate from the StartDateTime and
    /// EndDateTime range.
    /// </summary>
    [DataMember]
    public string PRODUCE_DATE { get; set; }
    [DataMember]
    public string EXPIRY_DATE { get; set; }
    [DataMember]
    public string EXTERNAL_LOT { get; set; }
  }
}
