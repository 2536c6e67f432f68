/*
 * Business logic for warehouse lanes. A constructor resolves the current warehouse to a list of
 * database IDs, and every method then passes the first entry (or the whole list) to the lane
 * data-access layer. Queries call straight through. Insert, Update and Delete each open their own
 * connection and transaction, change the lane rows, write an audit record in the same transaction,
 * and then commit. On any exception they roll back, log to file and return an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using WMS6.DBUtility;
using System.Data.Common;
using WMS6.Common;



namespace WMS6.BLL
{
    /// <summary>
    /// logic layer about Lane.
    /// </summary>
    public class LaneBLL
    {
        #region Member variables

        /// <summary>
        /// Created once per type and shared by all instances, so one data-access object serves
        /// every LaneBLL.
        /// </summary>
        private static readonly ILaneDA LaneDA = DataAccess.CreateLaneDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Set only when a constructor resolves the warehouse. Every method indexes it, so it must
        /// be non-null before any call.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Source of UserID and UserLanguage for the audit rows and alerts in Insert, Update and
        /// Delete. It is null unless the PubParasInfo constructor succeeds.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion Member variables

        /// <summary>
        /// constructure function with none param.
        /// </summary>
        public LaneBLL()
        { }

        /// <summary>
        /// constructure function with one param.
        /// </summary>
        /// <param name="currentWH">current ware house</param>
        public LaneBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // If the lookup returns null, the field stays null and an alert is raised instead.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                    return;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
                return;
            }
        }

        /// <summary>
        /// Same lookup as the string constructor, but alerts use the caller's language and the
        /// caller's settings are kept for later audit writes.
        /// </summary>
        public LaneBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                    return;
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Keeps a reference to the caller's object, so the write methods act as the
                    // user it describes.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
                return;
            }
        }

        #region MethodGroup#1 Query

        /// <summary>
        /// cGet all Lane information
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            DataSet ds = LaneDA.GetAllLane(dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// get Lane information by the query entity.
        /// </summary>
        /// <param name="laneQuery">the query entity</param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(LaneQueryEntity laneQuery)
        {
            // Each non-empty filter adds one fragment made of a column name followed directly by
            // the raw value, with no operator added. The comparison must therefore already be in
            // the value: a LaneID of "= 'A1'" gives " LANE_ID = 'A1'".
            List<string> aryCondition = new List<string>();

            if (!string.IsNullOrEmpty(laneQuery.LaneID))
            {
                aryCondition.Add(" LANE_ID " + laneQuery.LaneID);
            }

            if (!string.IsNullOrEmpty(laneQuery.LaneType))
            {
                aryCondition.Add(" LANE_TYPE " + laneQuery.LaneType);
            }

            if (!string.IsNullOrEmpty(laneQuery.OwnerID))
            {
                aryCondition.Add(" OWNER_ID " + laneQuery.OwnerID);
            }

            if (!string.IsNullOrEmpty(laneQuery.SkuID))
            {
                aryCondition.Add(" SKU_ID " + laneQuery.SkuID);
            }

            if (!string.IsNullOrEmpty(laneQuery.Door))
            {
                aryCondition.Add(" DOOR " + laneQuery.Door);
            }

            if (!string.IsNullOrEmpty(laneQuery.Status))
            {
                aryCondition.Add(" STATUS " + laneQuery.Status);
            }

            if (!string.IsNullOrEmpty(laneQuery.LaneSeq))
            {
                aryCondition.Add(" LANE_SEQ " + laneQuery.LaneSeq);
            }

            if (!string.IsNullOrEmpty(laneQuery.OhType))
            {
                aryCondition.Add(" OH_TYPE " + laneQuery.OhType);
            }

            // The query entity is passed along with the fragments, so the data layer can read any
            // other settings it needs from it.
            DataSet ds = LaneDA.GetLaneByQueryList(aryCondition, laneQuery, dataBaseID[0]);
            return ds;
        }


        /// <summary>
        /// get Lane information by the Lane id
        /// </summary>
        /// <param name="id">the Lane id</param>
        /// <returns></returns>
        public LaneInfo GetInfoByID(string id)
        {
            LaneInfo site = LaneDA.GetLaneByID(id, dataBaseID[0]);
            return site;
        }
        #endregion

        #region MethodGroup#2 Operation

        /// <summary>
        /// insert a Lane information into database
        /// </summary>
        /// <param name="lane">the Lane need to insert entity</param>
        /// <returns></returns>
        public string Insert(LaneInfo lane)
        {
            string returnQuery = string.Empty;

            #region trade action
            DataBase dbDataBase = new DataBase();
            //step#1:create connection
            DbConnection conn = dbDataBase.connection;
            // The connection is opened here and closed in the finally block, so it is released
            // whether the transaction commits or rolls back.
            conn.Open();

            //step#2:create transaction
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                #region Action#1

                // A caller-supplied ID is checked for uniqueness inside the transaction. When the
                // check returns true, an alert is raised with that ID.
                if (!string.IsNullOrEmpty(lane.LaneID))
                {
                    if (LaneDA.CheckLaneIDUnique(dbDataBase, tran, lane.LaneID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F79610_001", pubParasInfo.UserLanguage, new List<string> { lane.LaneID });
                    }
                }
                else
                {
                    // With no ID supplied, the next number in the "LANE" sequence is generated on
                    // the same connection and transaction.
                    lane.LaneID = commonMethod.GenNextNumStr
                        (dbDataBase, tran, "LANE", dataBaseID[0]);
                }

                // A new row's last updater is its creator, so both audit fields start equal.
                lane.UpdatedBy = lane.CreatedBy;
                lane.CreatedDate = System.DateTime.Now;
                lane.UpdatedDate = System.DateTime.Now;

                // The audit row and the returned ID are produced only when the insert affects at
                // least one row. Otherwise the method commits nothing new and returns an empty
                // string.
                if (LaneDA.InsertLane(dbDataBase, tran, lane, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // A null old value paired with the new lane records a pure insert.
                    auditDataBLL.InsertAuditData<LaneInfo>
                        (dbDataBase, tran, null, lane, AuditAction.Insert, pubParasInfo.UserID, "LANE", dataBaseID[0]);

                    returnQuery = lane.LaneID;
                }
                #endregion

                // The generated ID, the row and the audit record are committed together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // Errors are logged rather than rethrown, so callers see failure only as an empty
                // return value.
                CommonErrorHandler.ErrorHandler(ex, LogType.WriteToFile);
            }
            finally
            {
                conn.Close();
            }
            #endregion trade action

            return returnQuery;
        }

        /// <summary>
        /// update a Lane information into database
        /// </summary>
        /// <param name="lane">the Lane need to update entity</param>
        /// <returns></returns>
        public string Update(LaneInfo lane)
        {
            string returnQuery = string.Empty;

            #region trade action
            DataBase dbDataBase = new DataBase();
            //step#1:create connection
            DbConnection conn = dbDataBase.connection;
            conn.Open();

            //step#2:create transaction
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                #region Action#1
                lane.UpdatedDate = System.DateTime.Now;

                // The stored row is read before the update, on the same transaction, so the audit
                // can compare the old and new values.
                LaneInfo oldLane = LaneDA.GetLaneByID(dbDataBase, tran, lane.LaneID, dataBaseID[0]);

                // The lane ID is returned only when at least one row changed. Otherwise the result
                // is an empty string.
                if (LaneDA.UpdateLane(dbDataBase, tran, lane, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<LaneInfo>
                        (dbDataBase, tran, oldLane, lane, AuditAction.Update, pubParasInfo.UserID, "LANE", dataBaseID);

                    returnQuery = lane.LaneID;
                }
                #endregion

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WriteToFile);
            }
            finally
            {
                conn.Close();
            }
            #endregion trade action

            return returnQuery;
        }

        /// <summary>
        /// delete a Lane information from database
        /// </summary>
        /// <param name="IDS">the Lane ids</param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            string returnQuery = string.Empty;

            #region trade action
            DataBase dbDataBase = new DataBase();
            //step#1:create connection
            DbConnection conn = dbDataBase.connection;
            conn.Open();

            //step#2:create transaction
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                #region Action#2

                // Every lane is read before the delete so its prior state still exists for the
                // audit. lanes[i] lines up with IDS[i] because both follow the same order.
                List<LaneInfo> lanes = new List<LaneInfo>();
                LaneInfo lane = null;

                foreach (string laneId in IDS)
                {
                    lane = LaneDA.GetLaneByID(dbDataBase, tran, laneId, dataBaseID[0]);
                    lanes.Add(lane);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // A single call deletes all the given IDs, and the audits are written only if it
                // reports affected rows.
                if (LaneDA.DeleteLane(dbDataBase, tran, IDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        // The old lane paired with a null new value records a deletion, one audit
                        // row per requested ID.
                        auditDataBLL.InsertAuditData<LaneInfo>
                          (dbDataBase, tran, lanes[i], null, AuditAction.Delete, pubParasInfo.UserID, "LANE", dataBaseID);

                        returnQuery += IDS[i] + ",";
                    }
                    // Removes the trailing comma, so IDS ["A","B"] builds "A,B," and returns
                    // "A,B".
                    returnQuery = returnQuery.Substring(0, returnQuery.Length - 1);
                }
                #endregion

                // Deletes and audits commit as one unit. A failure on any ID rolls all of them
                // back and returns an empty string.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WriteToFile);
            }
            finally
            {
                conn.Close();
            }
            #endregion trade action

            return returnQuery;
        }

        #endregion
    }
}
