using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for tracking detail.</summary>
    public interface ITrackingDetailDA
    {
        /// <summary>Checks whether the tracking detail ID already exists.</summary>
        bool CheckTrackingDetailIDUnique(DataBase dataBase, DbTransaction tran, string trackingID, string whLoginID);

        /// <summary>Deletes tracking detail.</summary>
        int DeleteTrackingDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Gets all tracking detail records.</summary>
        DataSet GetAllTrackingDetail(string whLoginID);

        /// <summary>Gets the tracking records matching the query conditions.</summary>
        DataSet GetTrackingByQueryList(List<string> sqlAppendList, TrackingDetailQueryEntity trackingDetailQueryEntity, string whLoginID);

        /// <summary>Gets tracking detail by ID.</summary>
        TrackingDetailInfo GetTrackingDetailByID(string trackingDetailID, string whLoginID);

        /// <summary>Gets tracking detail by ID.</summary>
        TrackingDetailInfo GetTrackingDetailByID(DataBase dataBase, DbTransaction tran, string trackingID, string whLoginID);

        /// <summary>Gets the tracking detail records matching the query conditions.</summary>
        DataSet GetTrackingDetailByQueryList(List<string> sqlAppendList, TrackingDetailQueryEntity trackingDetailQueryEntity, string whLoginID);

        /// <summary>Inserts tracking detail.</summary>
        int InsertTrackingDetail(DataBase dataBase, DbTransaction tran, TrackingDetailInfo trackingDetailInfo, List<string> dataBaseID);

        /// <summary>Updates tracking detail.</summary>
        int UpdateTrackingDetail(DataBase dataBase, DbTransaction tran, TrackingDetailInfo trackingDetailInfo, List<string> dataBaseID);
    }
}
