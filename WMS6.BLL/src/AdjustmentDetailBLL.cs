/*
 * Reads, inserts, updates and batch-deletes adjustment detail rows for one warehouse database, and
 * writes an audit record for each change. A constructor turns the warehouse code into a list of
 * database IDs, and every method passes the first entry, dataBaseID[0], to the data-access layer.
 * Insert and update each open their own connection and transaction. They run the data change and
 * the audit insert on that transaction, then commit, or roll back and pass the exception to
 * CommonErrorHandler. The batch delete runs without a transaction, and it audits each line only
 * after the delete call reports affected rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
namespace WMS6.BLL
{
  public  class AdjustmentDetailBLL
    {
        private static readonly IAdjustmentDetailDA adjustmentdetailDA = DataAccess.CreateAdjustmentDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Holds the database IDs for the current warehouse and is filled by either argument
        /// constructor. It stays null after the parameterless constructor or a failed lookup, yet
        /// every method reads element 0.
        /// </summary>
        List<string> dataBaseID;

        /// <summary>
        /// 页面上公共参数对象
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 无参数构造
        /// </summary>
        public AdjustmentDetailBLL() { }

        /// <summary>
        /// Raises alert C002 for an empty warehouse and C001 when the warehouse maps to no database
        /// IDs. This overload never sets pubParasInfo, but the write methods read
        /// pubParasInfo.UserID when auditing.
        /// </summary>
        public AdjustmentDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C001);
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C002);
            }
        }

        public AdjustmentDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C001, tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The field is set only after a successful lookup, and it ends up referring to
                    // the caller's object, because the new instance is replaced at once.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C002, tempPubParasInfo.UserLanguage);
            }
        }
        /// <summary>
        /// 根据id取得内部调整单明细信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AdjustmentDetailInfo GetAdJustMentDetailInfoByID(string id)
        {
            AdjustmentDetailInfo adjustmentInfo = adjustmentdetailDA.GetAdjustmentDetailByID(id, dataBaseID[0]);

              
            return adjustmentInfo;
        }

        /// <summary>
        /// 添加一个内部调整单
        /// </summary>
        /// <param name="obj"></param>
        public string InsertAdJustMentDetail(AdjustmentDetailInfo obj)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string id = string.Empty;  //返回结果

            try
            {
                // On insert the updater is the creator, and both timestamps are taken from the
                // current time.
                obj.UpdatedBy = obj.CreatedBy;
                obj.CreatedDate = System.DateTime.Now;
                obj.UpdatedDate = System.DateTime.Now;



                // The audit row goes on the same transaction, so the detail and its audit commit
                // or roll back together. id is filled only when the insert reports at least one
                // affected row.
                if (adjustmentdetailDA.InsertAdjustmentDetail(db, tran, obj, dataBaseID[0]) > 0)
                {
                    //审计数据
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<AdjustmentDetailInfo>(db, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.ADJUSTMENT_DETAIL, dataBaseID[0]);

                    id = obj.AdjustmentID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // The exception is handed to CommonErrorHandler rather than rethrown here, and the
                // method then goes on to return id.
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }

            return id;
        }

        /// <summary>
        /// 修改内部调整单
        /// </summary>
        /// <param name="obj"></param>
        public string UpdateAdJustMentDetail(AdjustmentDetailInfo obj)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string id = string.Empty;

            try
            {

                //取得修改前的内部调整单明细
                AdjustmentDetailInfo adjustmentdetailInfo_Old = adjustmentdetailDA.GetAdjustmentDetailByID(db, tran, obj.AdjustmentID, dataBaseID[0]);

              
                // The old record was read just above on the same transaction, so the audit can
                // store both old and new values. Unlike insert, the updater here comes from the
                // session user, not from the object.
                obj.UpdatedBy = pubParasInfo.UserID;
                obj.UpdatedDate = System.DateTime.Now;



                // If no row is updated, nothing is audited, the transaction still commits, and an
                // empty string is returned.
                if (adjustmentdetailDA.UpdateAdjustmentDetail(db, tran, obj, dataBaseID[0]) > 0)
                {
                    //审计数据
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<AdjustmentDetailInfo>(db, tran, adjustmentdetailInfo_Old, obj, AuditAction.Update, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.ADJUSTMENT_DETAIL, dataBaseID[0]);

                    id = obj.AdjustmentID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }

            return id;
        }

        /// <summary>
        /// 批量删除内部调整单明细
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string DeleteAdJustMentDetail(string IDS, List<string> LineID)
        {
            string successIDS = string.Empty;
            
            try
            {

                List<AdjustmentDetailInfo> adjistmentdetailInfo_Old_List = new List<AdjustmentDetailInfo>();
                AdjustmentDetailInfo adjistmentdetailInfo_Old = null;

                // Old rows are read one per line ID, outside any transaction and in LineID order,
                // so index i of this list pairs with LineID[i] in the audit loop.
                foreach (string item in LineID)
                {
                    adjistmentdetailInfo_Old = adjustmentdetailDA.GetAdjustmentDetailByID(item, dataBaseID[0]);
                    adjistmentdetailInfo_Old_List.Add(adjistmentdetailInfo_Old);
                }

                //审计数据
                AuditDataBLL auditData = new AuditDataBLL();

                // The delete receives both the IDS string and the line IDs. Only a positive
                // affected-row count triggers the audit and the result list.
                if (adjustmentdetailDA.DeleteAdjustmentDetail(IDS, LineID, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < LineID.Count; i++)
                    {
                        auditData.InsertAuditData<AdjustmentDetailInfo>(adjistmentdetailInfo_Old_List[i], null, AuditAction.Delete, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.ADJUSTMENT_DETAIL, dataBaseID[0]);

                        // Builds a comma list such as "1,2,", and the return strips the last comma
                        // to give "1,2".
                        successIDS = successIDS + LineID[i] + ",";
                    }

                    return successIDS.Substring(0, successIDS.Length - 1);
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }



            // This line is reached when the delete affects no rows or after an exception has been
            // handled.
            return successIDS;

        }
    }
}
