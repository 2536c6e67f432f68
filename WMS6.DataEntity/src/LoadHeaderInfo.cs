/*
 * Holds one LOAD_HEADER row and, in two list properties, the LOAD_DETAIL and LOAD_PICK_DETAIL rows
 * that go with it, so a whole load can travel as one serialized object graph. Every property is a
 * plain pass-through to its field. The class never creates the lists, so on a new instance both
 * are null and a caller must assign a list before adding to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the LOAD_HEADER table.
    /// </summary>
    [DataContract]
    public class LoadHeaderInfo
    {
        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// DepartureTime is a non-nullable DateTime, so an unset departure time reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime departure_time;
        [DataMember]
        public DateTime DepartureTime
        {
            get { return departure_time; }
            set { this.departure_time = value; }
        }

        private string door;
        [DataMember]
        public string Door
        {
            get { return door; }
            set { this.door = value; }
        }

        private string external_id;
        [DataMember]
        public string ExternalID
        {
            get { return external_id; }
            set { this.external_id = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so adding to or removing from it changes this
        /// header's contents directly; DataContractSerializer writes a null list as a nil element.
        /// </summary>
        private List<LoadDetailInfo> loadDetailInfos;
        [DataMember]
        public List<LoadDetailInfo> LoadDetailInfos
        {
            get { return loadDetailInfos; }
            set { this.loadDetailInfos = value; }
        }

        private string load_id;
        [DataMember]
        public string LoadID
        {
            get { return load_id; }
            set { this.load_id = value; }
        }

        /// <summary>
        /// Handled the same way as LoadDetailInfos; the two lists are independent, and nothing here
        /// checks that their entries carry this header's LoadID.
        /// </summary>
        private List<LoadPickDetailInfo> loadPickDetailInfos;
        [DataMember]
        public List<LoadPickDetailInfo> LoadPickDetailInfos
        {
            get { return loadPickDetailInfos; }
            set { this.loadPickDetailInfos = value; }
        }

        private string route;
        [DataMember]
        public string Route
        {
            get { return route; }
            set { this.route = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        private string vehicle_number;
        [DataMember]
        public string VehicleNumber
        {
            get { return vehicle_number; }
            set { this.vehicle_number = value; }
        }
    }
}
