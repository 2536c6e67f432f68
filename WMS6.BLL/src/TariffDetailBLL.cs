/**************************************************
 * 类名：TariffDetailBLL
 * 功能：[TARIFF_DETAIL]的CRUD
 **************************************************/

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
namespace WMS6.BLL
{
    /// <summary>
    /// Business layer for tariff detail rows. Each write method opens its own connection and
    /// transaction. Reads go through the shared static DA and use the first physical database ID.
    /// </summary>
    public class TariffDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Filled by the warehouse constructors. It stays null after the parameterless constructor
        /// or after a failed lookup.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// 新建收费标准DA
        /// </summary>
        private static readonly ITariffDetailDA tariffDetailDA = DataAccess.CreateTariffDetailDA();

        /// <summary>
        /// Static and shared by all instances, like the other DA fields. It supplies only the
        /// warehouse-to-database lookup.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// 语言参数
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// The ledger and rate DAs are used only by InsertDetail, to check that the referenced IDs
        /// exist before inserting.
        /// </summary>
        private static readonly IGeneralLedgerDA generalLedgerDA = DataAccess.CreateGeneralLedgerDA();
        private static readonly IRateDA rateDA = DataAccess.CreateRateDA();


        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null. Every data method below indexes dataBaseID[0],
        /// so none of them can run on an instance made this way.
        /// </summary>
        public TariffDetailBLL()
        { }

        /// <summary>
        /// 构造方法
        /// 获取物理库编号
        /// </summary>
        /// <param name="currentWH">登入的逻辑仓库编号</param>
        public TariffDetailBLL(string currentWH)
        {
            // Same flow as in the other BLLs. On success pubParasInfo is still not set, so insert,
            // update and delete cannot read a user ID from this instance.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
                return;
            }
            PublicMethod.GetInstance().ShowAlertMessage("C002");
            return;
        }

        /// <summary>
        /// Resolves the database IDs and keeps the caller's parameters for alert language, audit
        /// user IDs and DA calls.
        /// </summary>
        public TariffDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    //获取物理仓库编号失败
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
                return;
            }
            //物理仓库编号为空
            PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            return;
        }

        public DataSet GetAllDetailInfo()
        {
            // Returns every tariff detail row from the first physical database.
            return tariffDetailDA.GetAllTariffDetail(dataBaseID[0]);
        }

        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            // Reads outside any transaction, using mainID and subID as the two lookup keys, with
            // the session parameters.
            TariffDetailInfo tariffDetailInfo = tariffDetailDA.GetTariffDetailByID(mainID, subID, dataBaseID[0], pubParasInfo);

            return tariffDetailInfo;
        }

        /// <summary>
        /// Stamps audit fields, checks the referenced IDs, inserts and audits, all in one
        /// transaction. Returns the LineID text, or an empty string when no row was inserted or an
        /// exception was handled.
        /// </summary>
        public string InsertDetail(object obj)
        {
            TariffDetailInfo tariffDetailInfo = obj as TariffDetailInfo;

            // Captured once so the insert uses the same database ID as the reference checks.
            string dataBaseId = dataBaseID[0];
            #region ++事务++
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            // The transaction starts before the try, so a failure to open or begin it is not
            // rolled back here.
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            string returnValue = string.Empty;
            try
            {
                // The caller's CreatedBy is copied to UpdatedBy, and both dates are set to the
                // current time.
                tariffDetailInfo.UpdatedBy = tariffDetailInfo.CreatedBy;
                tariffDetailInfo.CreatedDate = System.DateTime.Now;
                tariffDetailInfo.UpdatedDate = System.DateTime.Now;
                #region 判断科目编号和费率编号是否存在
                // Both checks run inside the open transaction against the first database. A false
                // result raises alert F9140_002 or F9140_003 with the missing ID as the {0}
                // argument. The insert below is reached only if that alert call returns.
                if (generalLedgerDA.CheckGeneralLedgerIDUnique(dataBase,dbTransaction,tariffDetailInfo.GeneralLedgerID,dataBaseID[0]) == false)
                {
                    //科目编号【{0}】不存在，无法维护数据明细！
                    PublicMethod.GetInstance().ShowAlertMessage("F9140_002", pubParasInfo.UserLanguage, new List<string> { tariffDetailInfo.GeneralLedgerID });
                }

                if (rateDA.CheckRateIDUnique(dataBase,dbTransaction,tariffDetailInfo.RateID, dataBaseID[0]) == false)
                {
                    //费率编号【{0}】不存在，无法维护数据明细！
                    PublicMethod.GetInstance().ShowAlertMessage("F9140_003", pubParasInfo.UserLanguage, new List<string> { tariffDetailInfo.RateID });
                }
          
                #endregion

                // The result is taken from the entity's LineID after InsertTariffDetail returns,
                // and only when it reports at least one row.
                if (tariffDetailDA.InsertTariffDetail(dataBase,dbTransaction,tariffDetailInfo,dataBaseId) > 0)
                {
                    returnValue = tariffDetailInfo.LineID.ToString();

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The caller's obj is audited as Object under table name TARIFF_DETAIL, with
                    // no old image.
                    auditDataBLL.InsertAuditData<Object>(dataBase,dbTransaction,null, obj, AuditAction.Insert, pubParasInfo.UserID, "TARIFF_DETAIL", dataBaseID[0]);
                }
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the checks, the insert and the audit row together.
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                dbConnection.Close();
              
            }
            #endregion

            return returnValue;

        }

        /// <summary>
        /// Reads the current row by TariffID and TariffType inside the transaction, updates it,
        /// then audits old against new. Returns TariffType, or an empty string when no row changed
        /// or an exception was handled.
        /// </summary>
        public string UpdateDetail(object obj)
        {
            TariffDetailInfo tariffDetailInfo = obj as TariffDetailInfo;

            string dataBaseId = dataBaseID[0];
            #region ++事务++
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            string returnValue = string.Empty;
            try
            {
                TariffDetailInfo oldTariffDetail = tariffDetailDA.GetTariffDetailByID(dataBase,dbTransaction, tariffDetailInfo.TariffID, tariffDetailInfo.TariffType, dataBaseID[0],pubParasInfo);

                if (tariffDetailDA.UpdateTariffDetail(dataBase,dbTransaction, tariffDetailInfo, dataBaseId) > 0)
                {
                    returnValue = tariffDetailInfo.TariffType;

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit entry uses table name TARIFF, with oldTariffDetail as the before
                    // image and the caller's obj as the after image.
                    auditDataBLL.InsertAuditData<object>(dataBase,dbTransaction,oldTariffDetail, obj, AuditAction.Update, pubParasInfo.UserID, "TARIFF", dataBaseID[0]);
                }
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                dbConnection.Close();

            }
            #endregion

            return returnValue;

        }

        /// <summary>
        /// Every row is keyed by mainID[0] together with each entry of TariffType. If mainID is
        /// empty, the index throws inside the try and the transaction is rolled back.
        /// </summary>
        public string DeleteDetail(List<string> mainID, List<string> TariffType, List<string> pk3)
        {

            #region ++事务++
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            string returnValue = string.Empty;
            try
            {

                List<TariffDetailInfo> oldTariffDetailInfos = new List<TariffDetailInfo>();
                TariffDetailInfo oldTariffDetailInfo = null;

                // Old images are collected in TariffType order, so oldTariffDetailInfos[i] matches
                // TariffType[i] in the audit loop.
                foreach (string TariffTypeItem in TariffType)
                {
                    oldTariffDetailInfo = tariffDetailDA.GetTariffDetailByID(dataBase, dbTransaction, mainID[0], TariffTypeItem, dataBaseID[0], pubParasInfo);
                    oldTariffDetailInfos.Add(oldTariffDetailInfo);
                }

                

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // A single DA call deletes every listed type under the same main ID.
                if (tariffDetailDA.DeleteTariffDetail(dataBase, dbTransaction, mainID[0], TariffType, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < TariffType.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<TariffDetailInfo>(dataBase, dbTransaction, oldTariffDetailInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "TARIFF_DETAIL", dataBaseID[0]);
                        returnValue = returnValue + TariffType[i] + ",";
                    }
                    // Trims the trailing comma. For example, types "20" and "30" build "20,30,"
                    // and return "20,30".
                    returnValue = returnValue.Substring(0, returnValue.Length - 1);

                }

                // Commit runs whether or not any row was deleted.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // The connection is closed on every path, after either commit or rollback.
                dbConnection.Close();

            }
            #endregion

            return returnValue;
        }

        /// <summary>
        /// 根据计费查询实体获取明细
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(object detailQuery)
        {
            // Only TariffID becomes a fragment, with its text appended after the column name as
            // supplied. The whole entity is also passed on to the DA.
            WMS6.QueryEntity.TariffQueryEntity queryEntity = detailQuery as WMS6.QueryEntity.TariffQueryEntity;
            List<string> whereClause = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.TariffID))
            {
                whereClause.Add(" TARIFF_ID " + queryEntity.TariffID);
            }
            return tariffDetailDA.GetTariffDetailByQueryList(whereClause, queryEntity, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 获取一个计费的明细
        /// </summary>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            // Loads every detail of mainID in one call.
            List<TariffDetailInfo> tariffDetailInfos = tariffDetailDA.GetTariffDetailListByID(mainID, dataBaseID[0], pubParasInfo);
            List<object> detailInfos = null;
            // Returns null, not an empty list, when the DA returns null or no rows. Otherwise the
            // same entities are copied one by one into a List<object>, keeping the DA's order.
            if (tariffDetailInfos != null && tariffDetailInfos.Count > 0)
            {
                detailInfos = new List<object>();
                for (int i = 0; i < tariffDetailInfos.Count; i++)
                {
                    detailInfos.Add(tariffDetailInfos[i]);
                }
            }
            return detailInfos;
        }

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Always throws NotSupportedException, so this class offers no way to change an active
            // flag.
            throw new NotSupportedException();
        }
    }
}
