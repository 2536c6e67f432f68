/*
 * Describes a cycle count request as a WCF data contract. Besides identity, status, release and
 * audit fields, it holds a start and an end bound for owner, SKU, location, location level, zone
 * and area. Every property is a DataMember backed by its own private field, so
 * DataContractSerializer carries all twenty-one values. Assignments go straight to the fields, so
 * a request is only as consistent as the code that fills it.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class CycleCountRequestInfo
    {
        private int _rowid;
        private string _wh_id;
        private string _request_id;
        /// <summary>
        /// Status is free text here, and this class applies no list of allowed values.
        /// </summary>
        private string _status;
        /// <summary>
        /// Each Start field has a matching End field. Both are stored as given, with no check that
        /// a start comes before its end or that both are set.
        /// </summary>
        private string _owner_id_start;
        private string _owner_id_end;
        private string _sku_id_start;
        private string _sku_id_end;
        private string _loc_start;
        private string _loc_end;
        /// <summary>
        /// The level bounds are ints, unlike the other bounds. An unset level therefore reads as 0
        /// rather than null and cannot be told apart from a level explicitly set to 0.
        /// </summary>
        private int _loc_level_start;
        private int _loc_level_end;
        private string _zone_id_start;
        private string _zone_id_end;
        private string _area_id_start;
        private string _area_id_end;
        private string _release_id;
        private string _created_by;
        /// <summary>
        /// CreatedDate and UpdatedDate keep DateTime.MinValue until assigned, because DateTime
        /// cannot be null.
        /// </summary>
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;

        /// <summary>
        /// RowID is a plain int and is 0 when the request is built empty.
        /// </summary>
        [DataMember]
        public int RowID
        {
            get { return _rowid; }
            set { _rowid = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return _wh_id; }
            set { _wh_id = value; }
        }

        [DataMember]
        public string RequestID
        {
            get { return _request_id; }
            set { _request_id = value; }
        }

        [DataMember]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [DataMember]
        public string OwnerIdStart
        {
            get { return _owner_id_start; }
            set { _owner_id_start = value; }
        }

        [DataMember]
        public string OwnerIdEnd
        {
            get { return _owner_id_end; }
            set { _owner_id_end = value; }
        }

        [DataMember]
        public string SkuIdStart
        {
            get { return _sku_id_start; }
            set { _sku_id_start = value; }
        }

        [DataMember]
        public string SkuIdEnd
        {
            get { return _sku_id_end; }
            set { _sku_id_end = value; }
        }

        [DataMember]
        public string LocStart
        {
            get { return _loc_start; }
            set { _loc_start = value; }
        }

        [DataMember]
        public string LocEnd
        {
            get { return _loc_end; }
            set { _loc_end = value; }
        }

        [DataMember]
        public int LocLevelStart
        {
            get { return _loc_level_start; }
            set { _loc_level_start = value; }
        }

        [DataMember]
        public int LocLevelEnd
        {
            get { return _loc_level_end; }
            set { _loc_level_end = value; }
        }

        [DataMember]
        public string ZoneIdStart
        {
            get { return _zone_id_start; }
            set { _zone_id_start = value; }
        }

        [DataMember]
        public string ZoneIdEnd
        {
            get { return _zone_id_end; }
            set { _zone_id_end = value; }
        }

        [DataMember]
        public string AreaIdStart
        {
            get { return _area_id_start; }
            set { _area_id_start = value; }
        }

        [DataMember]
        public string AreaIdEnd
        {
            get { return _area_id_end; }
            set { _area_id_end = value; }
        }

        [DataMember]
        public string ReleaseID
        {
            get { return _release_id; }
            set { _release_id = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _created_by; }
            set { _created_by = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return _created_date; }
            set { _created_date = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return _updated_by; }
            set { _updated_by = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return _updated_date; }
            set { _updated_date = value; }
        }
        
        /// <summary>
        /// Lets serializers and callers build an empty request and fill it property by property;
        /// strings start as null and ints as 0.
        /// </summary>
        public CycleCountRequestInfo() { }

        /// <summary>
        /// Arguments are assigned by position. The owner, SKU, location, zone and area bounds are
        /// all strings, so mixing up any two of them still compiles. For example, passing
        /// sku_id_start where owner_id_start belongs puts a SKU into OwnerIdStart without any
        /// error.
        /// </summary>
        public CycleCountRequestInfo(int rowid, string wh_id, string request_id, string status, string owner_id_start, string owner_id_end, string sku_id_start, string sku_id_end, string loc_start, string loc_end, int loc_level_start, int loc_level_end, string zone_id_start, string zone_id_end, string area_id_start, string area_id_end, string release_id, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            RowID = rowid;

            WhID = wh_id;

            RequestID = request_id;

            Status = status;

            OwnerIdStart = owner_id_start;

            OwnerIdEnd = owner_id_end;

            SkuIdStart = sku_id_start;

            SkuIdEnd = sku_id_end;

            LocStart = loc_start;

            LocEnd = loc_end;

            LocLevelStart = loc_level_start;

            LocLevelEnd = loc_level_end;

            ZoneIdStart = zone_id_start;

            ZoneIdEnd = zone_id_end;

            AreaIdStart = area_id_start;

            AreaIdEnd = area_id_end;

            ReleaseID = release_id;

            CreatedBy = created_by;

            CreatedDate = created_date;

            UpdatedBy = updated_by;

            UpdatedDate = updated_date;
        }
    }
}
