/*
 * Carries one dispatch header as a data contract: warehouse and dispatch keys, pickup and delivery
 * dates, status, transport fields, ten free user-defined text slots, an active flag, audit fields
 * and a list of detail rows. The object has no behaviour of its own. Values flow in through
 * property setters or the 25-argument constructor and out through serialization of every member
 * marked DataMember. The detail list is not a constructor argument, so code that loads a header
 * and its lines must fill it as a second step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContractAttribute()] 
    public class DispatchInfo
    {
        [DataMember]
        public Int32 RowID
        {
            get;
            set;
        }
        [DataMember]
        public String WhID
        {
            get;
            set;
        }
        [DataMember]
        public String DispatchID
        {
            get;
            set;
        }
        [DataMember]
        public DateTime PickupDate
        {
            get;
            set;
        }
        [DataMember]
        public DateTime DeliveryDate
        {
            get;
            set;
        }
        /// <summary>
        /// Plain text with no check; the values in DispatchStatus are not enforced here, so a
        /// mistyped or differently cased status is stored as given.
        /// </summary>
        [DataMember]
        public String Status
        {
            get;
            set;
        }
        [DataMember]
        public String PlanTransportMode
        {
            get;
            set;
        }
        [DataMember]
        public String ShipmentCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Udf1 to Udf10 are untyped strings that this class never reads or validates; their
        /// meaning is decided by whichever code fills them.
        /// </summary>
        [DataMember]
        public String Udf1
        {
            get;
            set;
        }
        [DataMember]
        public String Udf2
        {
            get;
            set;
        }
        [DataMember]
        public String Udf3
        {
            get;
            set;
        }
        [DataMember]
        public String Udf4
        {
            get;
            set;
        }
        [DataMember]
        public String Udf5
        {
            get;
            set;
        }
        [DataMember]
        public String Udf6
        {
            get;
            set;
        }
        [DataMember]
        public String Udf7
        {
            get;
            set;
        }
        [DataMember]
        public String Udf8
        {
            get;
            set;
        }
        [DataMember]
        public String Udf9
        {
            get;
            set;
        }
        [DataMember]
        public String Udf10
        {
            get;
            set;
        }
        [DataMember]
        public String Remark
        {
            get;
            set;
        }
        /// <summary>
        /// A string rather than a bool, so any text is accepted; code comparing it must agree on
        /// the exact values used.
        /// </summary>
        [DataMember]
        public String IsActive
        {
            get;
            set;
        }
        [DataMember]
        public Byte[] Ts
        {
            get;
            set;
        }
        [DataMember]
        public String CreatedBy
        {
            get;
            set;
        }
        [DataMember]
        public DateTime CreatedDate
        {
            get;
            set;
        }
        [DataMember]
        public String UpdatedBy
        {
            get;
            set;
        }
        [DataMember]
        public DateTime UpdatedDate
        {
            get;
            set;
        }
        [DataMember]
        public List<DispatchDetailInfo> DispatchDetailInfos
        {
            get;
            set;
        }
        public DispatchInfo()
        {
        }
        /// <summary>
        /// Arguments are positional and many share the String type. Swapping two of them, for
        /// example udf3 and udf4 or created_by and updated_by, compiles without error and silently
        /// stores values in the wrong properties; the two DateTime pairs carry the same risk. The
        /// detail list is not among the arguments and stays null.
        /// </summary>
        public DispatchInfo(Int32 rowid, String wh_id, String dispatch_id, DateTime pickup_date, DateTime delivery_date, String status, String plan_transport_mode, String shipment_command, String udf1, String udf2, String udf3, String udf4, String udf5, String udf6, String udf7, String udf8, String udf9, String udf10, String remark, String is_active, Byte[] ts, String created_by, DateTime created_date, String updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.DispatchID = dispatch_id;
            this.PickupDate = pickup_date;
            this.DeliveryDate = delivery_date;
            this.Status = status;
            this.PlanTransportMode = plan_transport_mode;
            this.ShipmentCommand = shipment_command;
            this.Udf1 = udf1;
            this.Udf2 = udf2;
            this.Udf3 = udf3;
            this.Udf4 = udf4;
            this.Udf5 = udf5;
            this.Udf6 = udf6;
            this.Udf7 = udf7;
            this.Udf8 = udf8;
            this.Udf9 = udf9;
            this.Udf10 = udf10;
            this.Remark = remark;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
