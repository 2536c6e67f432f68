/*
 * Carries a task manager user record together with its area assignments, serialized through the
 * [DataMember] attribute on each property. The assignments live in TaskManagerUserDetailInfos, and
 * each assignment also stores its own UserID. The two levels are linked only by the values callers
 * set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the TASK_MANAGER_USER table with its areas.
    /// </summary>
    [DataContract]
    public class TaskManagerUserInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// EquipmentProfileID and TaskStrategyID are stored IDs only, and no profile or strategy is
        /// loaded or checked here.
        /// </summary>
        private string equipment_profile_id;
        [DataMember]
        public string EquipmentProfileID
        {
            get { return equipment_profile_id; }
            set { this.equipment_profile_id = value; }
        }

        /// <summary>
        /// This list is null until assigned, and deserialization skips constructors and field
        /// initializers. An empty assignment set may therefore arrive as null or as an empty list,
        /// so check for both.
        /// </summary>
        private List<TaskManagerUserDetailInfo> task_manager_user_detail_infos;
        [DataMember]
        public List<TaskManagerUserDetailInfo> TaskManagerUserDetailInfos
        {
            get { return task_manager_user_detail_infos; }
            set { this.task_manager_user_detail_infos = value; }
        }

        private string task_strategy_id;
        [DataMember]
        public string TaskStrategyID
        {
            get { return task_strategy_id; }
            set { this.task_strategy_id = value; }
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

        /// <summary>
        /// UserGroup is a free string, and no values are checked.
        /// </summary>
        private string user_group;
        [DataMember]
        public string UserGroup
        {
            get { return user_group; }
            set { this.user_group = value; }
        }

        private string user_id;
        [DataMember]
        public string UserID
        {
            get { return user_id; }
            set { this.user_id = value; }
        }
    }
}
