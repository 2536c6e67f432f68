/*
 * Describes a wave header as a data contract: warehouse and wave keys, dispatch methods for
 * pallet, case and piece picking, label counts, several text flags, an external reference, audit
 * fields and StatusD. Four lists attach the wave's detail lines, orders, order details and
 * shipment containers. Both constructors leave all four lists null, so loading code must fill
 * whichever ones consumers read. The full constructor takes the scalar values positionally and
 * copies them straight into the properties without checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContractAttribute()] 
    public class WaveInfo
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
        public String WaveID
        {
            get;
            set;
        }
        [DataMember]
        public String WaveType
        {
            get;
            set;
        }
        [DataMember]
        public String Descr
        {
            get;
            set;
        }
        [DataMember]
        public String PalletPickDispatchMethod
        {
            get;
            set;
        }
        [DataMember]
        public String CasePickDispatchMethod
        {
            get;
            set;
        }
        [DataMember]
        public String PiecePickDispatchMethod
        {
            get;
            set;
        }
        /// <summary>
        /// Plain integers with no range check; a negative value is stored as given, and an instance
        /// built with the empty constructor holds zero for both.
        /// </summary>
        [DataMember]
        public Int32 LabelsPerCase
        {
            get;
            set;
        }
        [DataMember]
        public Int32 LabelsPerPallet
        {
            get;
            set;
        }
        [DataMember]
        public String Status
        {
            get;
            set;
        }
        /// <summary>
        /// BatchFlag, AutoBatch and AllowConsolidation are strings rather than bools, so their
        /// accepted values are set by the code that reads them, not here.
        /// </summary>
        [DataMember]
        public String BatchFlag
        {
            get;
            set;
        }
        [DataMember]
        public String AutoBatch
        {
            get;
            set;
        }
        [DataMember]
        public String AllowConsolidation
        {
            get;
            set;
        }
        [DataMember]
        public String ExternalWaveID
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
        /// <summary>
        /// Kept apart from Status and passed as the last constructor argument, after the audit
        /// fields, so it is easy to miss when calling positionally.
        /// </summary>
        [DataMember]
        public String StatusD
        {
            get;
            set;
        }
        /// <summary>
        /// Holds WaveDetailInfo rows; nothing here checks that their WaveID or WhID match this
        /// wave's.
        /// </summary>
        [DataMember]
        public List<WaveDetailInfo> WaveDetailInfo
        {
            get;
            set;
        }
        [DataMember]
        public List<OrdersInfo> OrdersInfo
        {
            get;
            set;
        }
        [DataMember]
        public List<OrderDetailInfo> OrderDetailsInfo
        {
            get;
            set;
        }
        [DataMember]
        public List<ShipmentContainerInfo> ShipmentContainerInfos
        {
            get;
            set;
        }
        public WaveInfo()
        {
        }
        /// <summary>
        /// Takes 21 positional arguments in the same order as the properties are declared. Because
        /// most are strings, swapping two neighbours such as the three dispatch methods compiles
        /// and silently stores them in the wrong properties.
        /// </summary>
        public WaveInfo(Int32 rowid, String wh_id, String wave_id, String wave_type, String descr, String pallet_pick_dispatch_method, String case_pick_dispatch_method, String piece_pick_dispatch_method, Int32 labels_per_case, Int32 labels_per_pallet, String status, String batch_flag, String auto_batch, String allow_consolidation, String external_wave_id, Byte[] ts, String created_by, DateTime created_date, String updated_by, DateTime updated_date, String statusd)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.WaveID = wave_id;
            this.WaveType = wave_type;
            this.Descr = descr;
            this.PalletPickDispatchMethod = pallet_pick_dispatch_method;
            this.CasePickDispatchMethod = case_pick_dispatch_method;
            this.PiecePickDispatchMethod = piece_pick_dispatch_method;
            this.LabelsPerCase = labels_per_case;
            this.LabelsPerPallet = labels_per_pallet;
            this.Status = status;
            this.BatchFlag = batch_flag;
            this.AutoBatch = auto_batch;
            this.AllowConsolidation = allow_consolidation;
            this.ExternalWaveID = external_wave_id;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
            this.StatusD = statusd;
        }
    }
}
