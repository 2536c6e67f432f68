/*
 * Carries one accessorial-charges order across a data-contract boundary. It holds header fields
 * identifying the warehouse, order and owner, plus two child lists: one of
 * AccessorialChargesOrderDetailInfo lines and one of AccessorialChargesInfo entries. Only members
 * marked DataMember are serialized, and callers fill the lists after construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// The data-contract serializer does not run constructors when deserializing, so a deserialized
    /// instance gets its lists only from the serialized data.
    /// </summary>
    [DataContract]
    public class AccessorialChargesOrderInfo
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
        /// Order ID
        /// </summary>
        [DataMember]
        public String OrderID { get; set; }
        
        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public String OwnerID { get; set; }
        
        /// <summary>
        /// Accessorial Type
        /// </summary>
        [DataMember]
        public String AccessorialType { get; set; }
        /// <summary>
        /// Type
        /// </summary>
        [DataMember]
        public String Type { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public String Status { get; set; }
        /// <summary>
        /// AccessorialChargesOrderDetailInfos
        /// </summary>
        [DataMember]
        public List<AccessorialChargesOrderDetailInfo> AccessorialChargesOrderDetailInfos { get; set; }
        /// <summary>
        /// AccessorialChargesInfos
        /// </summary>
        [DataMember]
        public List<AccessorialChargesInfo> AccessorialChargesInfos { get; set; }

        /// <summary>
        /// 空構造
        /// </summary>
        public AccessorialChargesOrderInfo()
        { }

        /// <summary>
        /// Takes status before type, the reverse of the property declaration order, so positional
        /// callers must follow this signature. Neither child list is set here, so both stay null
        /// until assigned.
        /// </summary>
        public AccessorialChargesOrderInfo(Int32 rowid, String wh_id, String order_id, String owner_id, String accessorial_type, 
            String status, String type)
        {
            RowID = rowid;
            WhID = wh_id;
            OrderID = order_id;
            OwnerID = owner_id;
            AccessorialType = accessorial_type;
            Status = status;
            Type = type;
        }
    }
}
