using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access for physical tag.
    /// </summary>
    public interface IPhysicalTagDA
    {
        /// <summary>
        /// Deletes physical tag.
        /// </summary>
        int DeletePhysicalTag(List<string> ids, List<string> tagNo, string whLoginID);

        /// <summary>
        /// Deletes physical tag (in the given transaction).
        /// </summary>
        int DeletePhysicalTag(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all physical tag records.
        /// </summary>
        DataSet GetAllPhysicalTag(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets PT review list by ID.
        /// </summary>
        List<PhysicalTagInfo> GetPTReviewListByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets physical request status (in the given transaction).
        /// </summary>
        int GetPhysicalRequestStatus(DataBase dataBase, DbTransaction tran, string physicalRequestID, string status, string whLoginID);

        /// <summary>
        /// Gets physical tag by ID.
        /// </summary>
        PhysicalTagInfo GetPhysicalTagByID(string id, int tagNo, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets physical tag by ID (in the given transaction).
        /// </summary>
        PhysicalTagInfo GetPhysicalTagByID(DataBase dataBase, DbTransaction tran, string physicalRequestID, int tagNo, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the physical tag records matching the query conditions.
        /// </summary>
        DataSet GetPhysicalTagByQueryList(List<string> condition, PhysicalTagQueryEntity requestEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets physical tag list by ID (in the given transaction).
        /// </summary>
        List<PhysicalTagInfo> GetPhysicalTagListByID(DataBase dataBase, DbTransaction tran, string physicalRequestID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets physical tag list by ID.
        /// </summary>
        List<PhysicalTagInfo> GetPhysicalTagListByID(string physicalRequestID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets physical tag no list by ID.
        /// </summary>
        List<string> GetPhysicalTagNoListByID(string physicalRequestID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts physical tag (in the given transaction).
        /// </summary>
        int InsertPhysicalTag(DataBase dataBase, DbTransaction tran, PhysicalTagInfo physicalTagInfo, string whLoginID);

        /// <summary>
        /// Updates physical tag (in the given transaction).
        /// </summary>
        int UpdatePhysicalTag(DataBase dataBase, DbTransaction tran, PhysicalTagInfo obj, string whLoginID);

        /// <summary>
        /// Updates physical tag by count (in the given transaction).
        /// </summary>
        int UpdatePhysicalTagByCount(DataBase dataBase, DbTransaction tran, PhysicalTagInfo obj, string whLoginID);

        /// <summary>
        /// Updates physical tag by re count (in the given transaction).
        /// </summary>
        int UpdatePhysicalTagByReCount(DataBase dataBase, DbTransaction tran, PhysicalTagInfo obj, string whLoginID);

        /// <summary>
        /// Updates physical tag status (in the given transaction).
        /// </summary>
        int UpdatePhysicalTagStatus(DataBase dataBase, DbTransaction tran, string physicalRequestID, string status, string whLoginID);

        /// <summary>
        /// Updates physical tag status.
        /// </summary>
        int UpdatePhysicalTagStatus(string physicalRequestID, string status, string whLoginID);
    }
}
