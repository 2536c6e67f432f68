/*
 * Handles bill of lading (Bol) headers for one warehouse database, which a constructor resolves
 * from the warehouse code. Reads pass element 0 of the resolved database ID list to the data
 * layer. UpdateBol writes the header inside its own connection and transaction and returns the Bol
 * ID when a row changed. The class does not implement IBaseInfo; its methods take typed Bol
 * entities rather than object.
 */
using System;
using System.Data;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data.Common;
using WMS6.BLL;
using System.Collections.Generic;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// BolBLL 的摘要说明 
    /// </summary>
    public class BolBLL
    {
        private static readonly IBolDetailDA BolDetailDA = WMS6.DALFactory.DataAccess.CreateBolDetailDA();
        private static readonly IBolDA BolDA = WMS6.DALFactory.DataAccess.CreateBolDA();
        private static readonly IDeliveryOrderDA DeliveryOrderDA = WMS6.DALFactory.DataAccess.CreateDeliveryOrderDA();
        private static readonly ITransportEquipmentDA TransportEquipmentDA = WMS6.DALFactory.DataAccess.CreateTransportEquipmentDA();
        private static readonly ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();

        /// <summary>
        /// Resolved database IDs. The read methods use element 0; the parameterless constructor
        /// leaves the list null.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        public BolBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public BolBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null list means the warehouse code is unknown (alert C001); an empty code
                // raises C002 instead.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                //判断是否存在指定WH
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
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数对象信息</param>
        public BolBLL(PubParasInfo tempPubParasInfo)
        {
            // CurrentWH is read directly, so tempPubParasInfo must not be null. The session
            // parameters are stored only when the warehouse resolves.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                //判断是否存在指定WH
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The field references the caller's object rather than the instance created on
                    // the line above.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        /// <summary>
        /// 返回Bol全部数据
        /// </summary>
        /// <returns>Bol数据</returns>
        public DataSet GetAllInfo()
        {
            return BolDA.GetAllBol(dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询条件实体查询Bol信息
        /// </summary>
        /// <param name="bolQuery">BolQueryEntity对象</param>
        public DataSet GetInfoByQueryEntity(BolQueryEntity bolQuery)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(bolQuery.BolID))
            {
                // Only BolID becomes a filter fragment, as " BOL_ID " followed by the value; other
                // criteria reach the data layer only through the entity passed with it.
                list.Add(" BOL_ID " + bolQuery.BolID);
            }
            return BolDA.GetBolByQueryList(list, bolQuery, dataBaseID[0]);
        }

        /// <summary>
        /// 根据BolID查询BolInfo
        /// </summary>
        /// <param name="bolID">bolID</param>
        /// <returns>Bol BolInfo</returns>
        public BolInfo GetInfoByID(string bolID)
        {
            return BolDA.GetBolByID(bolID, dataBaseID[0]);
        }

        /// <summary>
        /// 插入Bol
        /// </summary>
        /// <param name="bolInfo">bolInfo</param>
        public string InsertBol(BolInfo bolInfo)
        {
            string strReturnID = "";
            return strReturnID;
        }

        /// <summary>
        /// 修改Bol
        /// </summary>
        /// <param name="bolInfo">bolInfo</param>
        public string UpdateBol(BolInfo bolInfo)
        {
            // Each update gets its own connection and transaction, opened here and closed in the
            // finally block.
            DataBase db = new DataBase();

            DbConnection myConnection = db.connection;
            myConnection.Open();
            DbTransaction myTransaction = myConnection.BeginTransaction();
            string strReturnID = "";

            try
            {
                // Receives the whole database ID list rather than its first element, unlike the
                // read methods. A positive row count makes the Bol ID the return value.
                if (BolDA.UpdateBol(db, myTransaction, bolInfo, dataBaseID) > 0)
                {
                    strReturnID = bolInfo.BolID;
                }

                // Commits even when no row changed; the method then returns an empty string.
                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Any failure rolls back the update, goes to CommonErrorHandler, and leaves the
                // return value empty.
                myTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.error);
            }
            finally
            {
                myConnection.Close();
            }
            return strReturnID;
        }
        /// <summary>
        /// 删除Bol
        /// </summary>
        /// <param name="bolIDs">BolID集合</param>
        public string DeleteBol(List<string> bolIDs)
        {
            string strFinalID = "";
            return strFinalID;
        }
    }
}
