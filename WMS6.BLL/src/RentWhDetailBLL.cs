/*
 * Gives create, read, update and delete access to the detail lines of a warehouse rent contract,
 * keyed by contract ID and line ID, in the database picked for one warehouse. A constructor
 * resolves the warehouse to a database ID list. Every method then sends its call to the shared
 * rent detail data-access object with the first entry of that list. Insert and update stamp audit
 * fields first. Delete runs in its own transaction. Write failures are caught and logged, and the
 * caller gets an empty string back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class RentWhDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Static, so all instances share one data-access object and one common-method object, both
        /// built by the factory.
        /// </summary>
        static readonly IRentWhDetailDA rentWhDetailDA = DataAccess.CreateRentWhDetailDA();
        static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Filled only by a constructor that takes a warehouse. It stays null after the
        /// parameterless constructor, an empty warehouse or a failed lookup, and every data method
        /// indexes its first element.
        /// </summary>
        private List<string> dataBaseID;
        PubParasInfo pubParasInfo = null;

        public RentWhDetailBLL()
        { }

        /// <summary>
        /// Shows alert C002 when no warehouse is given, or alert C001 when the warehouse maps to no
        /// database. In both cases dataBaseID is left null.
        /// </summary>
        public RentWhDetailBLL(string currentWH)
        {
            if (!String.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Same lookup as the string constructor, with alerts in the user's language. pubParasInfo
        /// is kept only when the lookup succeeds, and UpdateDetail reads the user ID from it.
        /// </summary>
        public RentWhDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new WMS6.DataEntity.PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region IBaseInfoDetail 成员

        public DataSet GetAllDetailInfo()
        {
            return rentWhDetailDA.GetAllRentWhDetail(dataBaseID[0]);
        }

        /// <summary>
        /// The condition list is always passed empty, so any filtering comes from the query entity
        /// alone. A null or wrongly typed argument reaches the data layer as null.
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(object detailQuery)
        {
            RentWhDetailQueryEntity query = detailQuery as RentWhDetailQueryEntity;
            List<string> conditionList = new List<string>();
            return rentWhDetailDA.GetRentWhDetailByQueryList(conditionList, query, dataBaseID[0]);
        }

        /// <summary>
        /// Gets all lines of the contract mainID, and subID is not used. Returns null, not an empty
        /// list, when the contract has no lines.
        /// </summary>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            List<RentWhDetailInfo> rentWhDetailInfos = rentWhDetailDA.GetRentWhDetailByID(mainID, dataBaseID[0]);
            List<object> objs = null;
            if (rentWhDetailInfos != null && rentWhDetailInfos.Count > 0)
            {
                objs = new List<object>();
                for (int i = 0; i < rentWhDetailInfos.Count; i++)
                {
                    objs.Add(rentWhDetailInfos[i]);
                }
            }
            return objs;
        }

        /// <summary>
        /// pk3 is ignored, and the line is found by contract ID (mainID) and line ID (subID).
        /// </summary>
        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            return rentWhDetailDA.GetRentWhDetailByID(mainID, subID, dataBaseID[0]);
        }

        /// <summary>
        /// Returns the new LineID as text when a row was written. It returns an empty string when
        /// obj is not a RentWhDetailInfo, no row was affected or an exception was logged.
        /// </summary>
        public string InsertDetail(object obj)
        {
            RentWhDetailInfo rentWhDetailInfo = obj as RentWhDetailInfo;
            string rst = string.Empty;
            try
            {
                if (rentWhDetailInfo != null)
                {
                    // The updater starts as the creator, and both dates get the current time.
                    rentWhDetailInfo.UpdatedBy = rentWhDetailInfo.CreatedBy;

                    rentWhDetailInfo.CreatedDate = DateTime.Now;
                    rentWhDetailInfo.UpdatedDate = DateTime.Now;
                    if (rentWhDetailDA.InsertRentWhDetail(rentWhDetailInfo, dataBaseID[0]) > 0)
                    {
                        rst = rentWhDetailInfo.LineID.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            return rst;
        }

        public string UpdateDetail(object obj)
        {
            string rst = string.Empty;
            try
            {
                RentWhDetailInfo rentWhDetailInfo = obj as RentWhDetailInfo;
                rentWhDetailInfo.UpdatedBy = pubParasInfo.UserID;
                rentWhDetailInfo.UpdatedDate = DateTime.Now;

                if (rentWhDetailDA.UpdateRentWhDetail(rentWhDetailInfo, dataBaseID[0]) > 0)
                {
                    //返回联合主键： ContractId + LineId
                    rst = rentWhDetailInfo.ContractID + " , " + rentWhDetailInfo.LineID;
                }
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            return rst;
        }

        /// <summary>
        /// Deletes the given line IDs under the first contract ID only, and pk3 is ignored. The
        /// connection is opened before the try, so an open failure is not caught here.
        /// </summary>
        public string DeleteDetail(List<string> ContractID, List<string> lineID, List<string> pk3)
        {
            string returnStr = string.Empty;
            DataBase mydb = new DataBase();
            DbConnection myconn = mydb.connection;
            myconn.Open();
            DbTransaction mytrans = myconn.BeginTransaction();

            try
            {
                // The result text is built only when at least one row was affected. The commit
                // follows in either case.
                if (rentWhDetailDA.DeleteRentWhDetail(mydb, mytrans, ContractID[0], lineID, dataBaseID[0]) > 0)
                {
                    //返回已删除的主键
                    for (int i = 0; i < lineID.Count; i++)
                    {
                        returnStr += "行项 " + lineID[i] + ";";
                    }
                }
                mytrans.Commit();
            }
            catch (Exception e)
            {
                mytrans.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                myconn.Close();
            }

            if (returnStr.Length > 0)
            {
                return returnStr.Substring(0, returnStr.Length - 1);
            }
            else
            {
                return "";
            }
        }

        #endregion

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }


}
