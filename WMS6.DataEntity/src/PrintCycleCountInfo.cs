/*
 * Bundles the header of a printed cycle count release with its list of tag lines as a serializable
 * data contract, so one object carries a release and all of its PrintCycleCountTagListInfo
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class PrintCycleCountInfo
    {
        private string _releaseID;
        private DateTime _releasedate;
        private string _createdBy;
        private string _cccriteriaID;
        /// <summary>
        /// A string, not a bool or number; whatever the caller sets is passed on unchanged.
        /// </summary>
        private string _showQty;

        /// <summary>
        /// Null until assigned. Neither constructor creates the list, so callers must set it before
        /// adding tags to it.
        /// </summary>
        private List<PrintCycleCountTagListInfo> _printCycleCountTagListInfos;


        [DataMember]
        public string ReleaseID
        {
            get { return _releaseID; }
            set { _releaseID = value; }
        }
        [DataMember]
        public DateTime ReleaseDate
        {
            get { return _releasedate; }
            set { _releasedate = value; }
        }
        [DataMember]
        public string CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; }
        }
        [DataMember]
        public string CCCriteriaID
        {
            get { return _cccriteriaID; }
            set { _cccriteriaID = value; }
        }
        [DataMember]
        public string ShowQty
        {
            get { return _showQty; }
            set { _showQty = value; }
        }

        [DataMember]
        public List<PrintCycleCountTagListInfo> PrintCycleCountTagListInfos
        {
            get { return _printCycleCountTagListInfos; }
            set { _printCycleCountTagListInfos = value; }

        }

        public PrintCycleCountInfo()
        { 
        }

        /// <summary>
        /// Sets only the four header values. ShowQty and the tag list stay null.
        /// </summary>
        public PrintCycleCountInfo(string releaseid, DateTime releaseDate, string createdBy, string cccriteriaID)
        { 
            ReleaseID = releaseid;
            ReleaseDate = releaseDate;
            CreatedBy = createdBy;
            CCCriteriaID = cccriteriaID;
        }
    }
}
