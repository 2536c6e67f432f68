/*
 * Handles the detail lines of an outbound validation, each addressed by a validation ID and a line
 * ID, through a shared data-access object. The constructors map the warehouse to database IDs.
 * When given session parameters, they also keep them so inserts and updates can stamp the acting
 * user. Reads, inserts and updates call the data layer directly with the first database ID. Only
 * delete opens a connection and transaction, commits or rolls back, and always closes the
 * connection. Insert, update and delete catch their exceptions, pass them to the common error
 * handler and return an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using System.Data.Common;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;
using System.Transactions;
using WMS6.Common;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// The interface is the reason these methods take and return object and carry parameters such
    /// as subID and pk3.
    /// </summary>
    public class OutboundValidationDetailBLL : IBaseInfoDetail
    {
        private static readonly IOutboundValidationDetailDA OutboundValidationDetailDA = DataAccess.CreateOutboundValidationDetailDA();
        private static readonly ICommonMethodDA  commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Stays null until a constructor resolves a warehouse, and every method reads element [0].
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        public OutboundValidationDetailBLL()
        {

        }

        /// <summary>
        /// This does the same checks as the PubParasInfo constructor, but the alerts use the
        /// default language and no session parameters are kept.
        /// </summary>
        public OutboundValidationDetailBLL(string currentWH)
        {
            if (currentWH != "" && currentWH != null)
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                if (dataBaseID == null)
                {
                    //错误信息(C001):对不起,没有默认数据库
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                //错误信息(C002): 对不起,请先选择仓库
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Session parameters are stored only when the warehouse lookup returns a result. Without
        /// them, inserts and updates keep whatever user fields the caller set.
        /// </summary>
        public OutboundValidationDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    //错误信息(C001):对不起,没有默认数据库
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                //错误信息(C002): 对不起,请先选择仓库
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }


        #region IBaseDetailInfo 成员

        public DataSet GetAllDetailInfo()
        {
            return OutboundValidationDetailDA.GetAllOutboundValidationDetail(dataBaseID[0]);
        }

        /// <summary>
        /// No filter strings are built here. The list goes out empty, and the query entity carries
        /// all the criteria to the data layer; the entity is null if obj is any other type.
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            OutboundValidationDetailQueryEntity outboundValiddetailQuery = obj as OutboundValidationDetailQueryEntity;
            List<string> queryDetailParams = new List<string>();

            DataSet ds = OutboundValidationDetailDA.GetOutboundValidationDetailByQueryList(queryDetailParams, outboundValiddetailQuery, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// Copies the typed lines into an object list. If there are no rows, the method returns
        /// null rather than an empty list, so callers must check for null.
        /// </summary>
        public List<object> GetDetailInfoListByID(string id, string subID)
        {
            List<OutboundValidationDetailInfo> mDetailList = OutboundValidationDetailDA.GetOutboundValidationDetailByList(id, dataBaseID[0]);
            List<object> mObjectList = null;
            if (mDetailList != null && mDetailList.Count > 0)
            {
                mObjectList = new List<object>();
                for (int i = 0; i < mDetailList.Count; i++)
                {
                    mObjectList.Add(mDetailList[i]);
                }

            }
            return mObjectList;
        }

        public object GetDetailInfoByID(string id, string lineID, string pk3)
        {
            // This read runs outside any transaction, with no error handling of its own.
            return OutboundValidationDetailDA.GetOutboundValidationDetailByID(id, lineID, dataBaseID[0]);
        }

        public string InsertDetail(object obj)
        {
            OutboundValidationDetailInfo outboundvalidationdetailInfo = obj as OutboundValidationDetailInfo;
            string returnValue = string.Empty;
            try
            {
                // If obj is null or of another type, the method returns an empty string without
                // touching the database.
                if (outboundvalidationdetailInfo != null)
                {
                    // When session parameters are present, the session user replaces any CreatedBy
                    // set by the caller. UpdatedBy then copies whichever creator remains.
                    if (pubParasInfo != null)
                    {
                        outboundvalidationdetailInfo.CreatedBy = pubParasInfo.UserID;
                    }
                    outboundvalidationdetailInfo.UpdatedBy = outboundvalidationdetailInfo.CreatedBy;
                    outboundvalidationdetailInfo.CreatedDate = DateTime.Now;
                    outboundvalidationdetailInfo.UpdatedDate = DateTime.Now;

                    if (OutboundValidationDetailDA.InsertOutboundValidationDetail(outboundvalidationdetailInfo, dataBaseID[0]) > 0)
                    {
                        // The line's SeqNo is returned as text, but only when the insert reports
                        // affected rows.
                        returnValue = outboundvalidationdetailInfo.SeqNo.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return returnValue;
        }

        public string UpdateDetail(object obj)
        {
            string returnValue = string.Empty;
            try
            {
                OutboundValidationDetailInfo newOutboundvalidationdetailInfo = obj as OutboundValidationDetailInfo;

                //设置修改用户和时间

                if (pubParasInfo != null)
                {
                    // Without session parameters, the caller's UpdatedBy value is kept.
                    newOutboundvalidationdetailInfo.UpdatedBy = pubParasInfo.UserID;
                }
                // If obj is null or of another type, this line throws. The catch logs the
                // exception and the method returns an empty string.
                newOutboundvalidationdetailInfo.UpdatedDate = DateTime.Now;


                if (OutboundValidationDetailDA.UpdateOutboundValidationDetail(newOutboundvalidationdetailInfo, dataBaseID[0]) > 0)
                {
                    // The result joins the validation ID and the sequence number with " , ". For
                    // example, V1 and 3 give "V1 , 3".
                    returnValue = newOutboundvalidationdetailInfo.ValidationID + " , " + newOutboundvalidationdetailInfo.SeqNo;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }

            return returnValue;

        }

        public string DeleteDetail(List<string> id, List<string> lineID, List<string> pk3)
        {
            string deleteValue = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Only id[0] is used, so every entry in lineID is deleted under that one
                // validation ID in a single call.
                if (OutboundValidationDetailDA.DeleteOutboundValidationDetail(db, trans, id[0], lineID, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < lineID.Count; i++)
                    {
                        // For example, id ["V1"] with lineID ["1","2"] builds "V1,1;V1,2;".
                        deleteValue = deleteValue + id[0] + "," + lineID[i] + ";";
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            // The string is empty when the delete affected no rows or threw. Otherwise the
            // trailing semicolon is cut, which gives "V1,1;V1,2".
            if (deleteValue.Length > 0)
            {
                return deleteValue.Substring(0, deleteValue.Length - 1);
            }
            else
            {
                return "";
            }
        }
        #endregion

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // The interface requires this method, but this class always rejects it.
            throw new NotSupportedException();
        }
    }
}
