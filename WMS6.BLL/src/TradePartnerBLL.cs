/*
 * Maintains trade partner records for one warehouse through the IBaseInfo operations. Inserts and
 * updates are routed by the partner's Type: Type "1" goes through the owner data-access object
 * with an audit entry on OWNER, and any other type goes through the trade partner data-access
 * object. A constructor resolves the warehouse to database IDs. Reads pass element 0 of that list,
 * while inserts, updates, deletes and audits pass the whole list. Each write runs in one
 * connection and transaction, rolling back and handing exceptions to the common error handler.
 * OwnerImportByData turns a grid with a header row into owner records and returns per-owner
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class TradePartnerBLL : IBaseInfo
    {
        /// <summary>
        /// Static data-access objects shared by every instance.
        /// </summary>
        private static readonly ITradePartnerDA tradePartnerDA = DataAccess.CreateTradePartnerDA();

        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Database IDs for the current warehouse. Reads and snapshot lookups pass element 0, while
        /// inserts, updates, deletes and audit calls pass the whole list.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Session parameters, set only by the PubParasInfo constructor once the warehouse
        /// resolves. They supply the alert language, the audit user ID and the import authorization
        /// user.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数
        /// <summary>
        /// An empty warehouse code reports alert C002, and a code that resolves to no database IDs
        /// reports C001.
        /// </summary>
        public TradePartnerBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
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
        /// Resolves the warehouse the same way as the string constructor, but alerts use the
        /// caller's language and the parameters are kept only when resolution succeeds.
        /// </summary>
        public TradePartnerBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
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
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        public DataSet GetAllInfo()
        {
            return tradePartnerDA.GetAllTradePartner(dataBaseID[0],pubParasInfo);
        }

        public DataSet GetInfoByQueryEntity(Object obj)
        {
            // obj must be a TradePartnerQueryEntity, because the as cast gives null for any other
            // type.
            TradePartnerQueryEntity tradePartnerQuery = obj as TradePartnerQueryEntity;

            // Each non-empty filter becomes the OWNER column name followed by the raw value, e.g.
            // City "X" gives " OWNER.CITY X". Empty filters are skipped.
            List<string> stringList = new List<string>();

            if (!string.IsNullOrEmpty(tradePartnerQuery.OwnerID))
            {
                stringList.Add(" OWNER.OWNER_ID " + tradePartnerQuery.OwnerID);
            }
            if (!string.IsNullOrEmpty(tradePartnerQuery.Description))
            {
                stringList.Add(" OWNER.DESCRIPTION " + tradePartnerQuery.Description);
            }
            if (!string.IsNullOrEmpty(tradePartnerQuery.Company))
            {
                stringList.Add(" OWNER.COMPANY " + tradePartnerQuery.Company);
            }
            if (!string.IsNullOrEmpty(tradePartnerQuery.City))
            {
                stringList.Add(" OWNER.CITY " + tradePartnerQuery.City);
            }
            if (!string.IsNullOrEmpty(tradePartnerQuery.IsActive))
            {
                stringList.Add(" OWNER.IS_ACTIVE " + tradePartnerQuery.IsActive);
            }
            // The type filter is always added as a quoted equality, with single quotes doubled and
            // null treated as empty. For example, Type "1" gives " OWNER.TYPE = '1' " and Type
            // "a'b" gives " OWNER.TYPE = 'a''b' ".
            stringList.Add(" OWNER.TYPE = '" + (tradePartnerQuery.Type ?? string.Empty).Replace("'", "''") + "' ");

            DataSet tradePartnerDataSet = tradePartnerDA.GetTradePartnerByQueryList(stringList, tradePartnerQuery, dataBaseID[0], pubParasInfo);
            return tradePartnerDataSet;
        }

        //TradePartnerInfo
        public object GetInfoByID(string tradePartnerID)
        {
            return tradePartnerDA.GetTradePartnerByID(tradePartnerID, dataBaseID[0], pubParasInfo);
        }

        //InsertTradePartner
        public string Insert(object obj)
        {
            // Holds the OwnerID once the chosen DA reports an inserted row, and stays empty when
            // the insert count is zero.
            string tradePartnerID = string.Empty;
            DataBase db = new DataBase();
            System.Data.Common.DbConnection dbConn = db.connection;
            dbConn.Open();
            System.Data.Common.DbTransaction dbTran = dbConn.BeginTransaction();

            try
            {
                // obj must be a TradePartnerInfo. The owner ID check below runs inside the
                // transaction, and a true result raises alert F2110_001 with the OwnerID.
                TradePartnerInfo tradePartnerDAInfo = obj as TradePartnerInfo;
                
                //判断客户OWNER表是否已经存在
                if (ownerDA.CheckTradePartnerIDUnique(db, dbTran, tradePartnerDAInfo.OwnerID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2110_001", pubParasInfo.UserLanguage, new List<string> { tradePartnerDAInfo.OwnerID });
                }

                // UpdatedBy copies CreatedBy and both timestamps come from the clock, so a new
                // record shows its creator as the last editor.
                tradePartnerDAInfo.UpdatedBy = tradePartnerDAInfo.CreatedBy;
                tradePartnerDAInfo.CreatedDate = DateTime.Now;
                tradePartnerDAInfo.UpdatedDate = DateTime.Now;
                
                // Type "1" marks an owner, which is written by the owner DA and audited on OWNER.
                // Every other type is written by the trade partner DA and gets no audit entry.
                if (tradePartnerDAInfo.Type == "1")
                {
                    if (ownerDA.InsertTradePartner(db, dbTran, tradePartnerDAInfo, dataBaseID) > 0)
                    {
                        //插入审计表
                        AuditDataBLL auditdatebll = new AuditDataBLL();
                        // The audit entry has a null old value, marking an insert, and shares the
                        // transaction so it commits or rolls back with the row.
                        auditdatebll.InsertAuditData<TradePartnerInfo>(db, dbTran, null, tradePartnerDAInfo, AuditAction.Insert, pubParasInfo.UserID, "OWNER", dataBaseID);
                        tradePartnerID = tradePartnerDAInfo.OwnerID;
                    }
                }
                else
                {
                    if (tradePartnerDA.InsertTradePartner(db, dbTran, tradePartnerDAInfo, dataBaseID) > 0)
                    {
                        tradePartnerID = tradePartnerDAInfo.OwnerID;
                    }
                }

                dbTran.Commit();
            }
            catch (Exception ex)
            {
                dbTran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.MyLog);
            }
            finally
            {
                dbConn.Close();
            }
            return tradePartnerID;
        }

        //UpdateTradePartner
        public string Update(object obj)
        {
            // Holds the OwnerID once the chosen DA reports an updated row, and stays empty when
            // the update count is zero.
            string tradePartnerID = string.Empty;

            DataBase db = new DataBase();
            System.Data.Common.DbConnection dbConn = db.connection;
            dbConn.Open();
            System.Data.Common.DbTransaction dbTran = dbConn.BeginTransaction();
            try
            {
                TradePartnerInfo tradePartnerDAInfo = obj as TradePartnerInfo;

                // Routed like Insert. For Type "1", the old owner row is read inside the
                // transaction before the update so the audit can pair the before and after values
                // on OWNER. Other types are updated through the trade partner DA without an audit.
                if (tradePartnerDAInfo.Type == "1")
                {
                    TradePartnerInfo tradePartnerDAInfoOld = ownerDA.GetTradePartnerByID(db, dbTran, tradePartnerDAInfo.OwnerID, dataBaseID[0]);

                    if (ownerDA.UpdateTradePartner(db, dbTran, tradePartnerDAInfo, dataBaseID) > 0)
                    {
                        //插入审计表
                        AuditDataBLL auditdatebll = new AuditDataBLL();
                        auditdatebll.InsertAuditData<TradePartnerInfo>(db, dbTran, tradePartnerDAInfoOld, tradePartnerDAInfo, AuditAction.Update, pubParasInfo.UserID, "OWNER", dataBaseID);
                        tradePartnerID = tradePartnerDAInfo.OwnerID;
                    }
                }
                else
                {
                    if (tradePartnerDA.UpdateTradePartner(db, dbTran, tradePartnerDAInfo, dataBaseID) > 0)
                    {
                        tradePartnerID = tradePartnerDAInfo.OwnerID;
                    }
                }

                dbTran.Commit();
            }
            catch (Exception ex)
            {
                dbTran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.MyLog);
            }
            finally
            {
                dbConn.Close();
            }
            return tradePartnerID;

        }

        //DeleteTradePartner
        public string Delete(List<string> tradePartnerIDS)
        {
            // The comma-joined deleted IDs, whose trailing comma is trimmed after the connection
            // closes; e.g. ["A","B"] gives "A,B".
            string returnIDs = string.Empty;

            DataBase db = new DataBase();
            System.Data.Common.DbConnection dbConn = db.connection;
            dbConn.Open();
            System.Data.Common.DbTransaction dbTran = dbConn.BeginTransaction();
            try
            {
                //插入审计表
                List<TradePartnerInfo> auditTradePartnerInfo = new List<TradePartnerInfo>();
                TradePartnerInfo tradePartnerInfo = null;
                // Snapshots are read through the trade partner DA before the delete, one per ID in
                // input order, so index i in the audit loop pairs each ID with its snapshot.
                foreach (string propertyInfo in tradePartnerIDS)
                {
                    tradePartnerInfo = tradePartnerDA.GetTradePartnerByID(db, dbTran, propertyInfo, dataBaseID[0], pubParasInfo);
                    auditTradePartnerInfo.Add(tradePartnerInfo);
                }

                AuditDataBLL auditdatebll = new AuditDataBLL();

                // Whenever the delete reports at least one row, audits and the returned list cover
                // every requested ID. A zero count returns an empty string.
                if (tradePartnerDA.DeleteTradePartner(db, dbTran, tradePartnerIDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < tradePartnerIDS.Count; i++)
                    {
                        auditdatebll.InsertAuditData<TradePartnerInfo>(db, dbTran, auditTradePartnerInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "OWNER", dataBaseID);
                        returnIDs = returnIDs + tradePartnerIDS[i] + ",";
                    }
                }

                dbTran.Commit();
            }
            catch (Exception ex)
            {
                dbTran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.MyLog);
            }
            finally
            {
                dbConn.Close();
            }
            // Drops the trailing comma left by the loop.
            if (!string.IsNullOrEmpty(returnIDs))
                return returnIDs.Substring(0, returnIDs.Length - 1);

            return returnIDs;
        }

        #region 货主入口获取数据
        /// <summary>
        /// ImportByData is row-major, and row 0 holds the column headers. With IsUpdate "Y", rows
        /// whose owner already exists are updated; any other value only reports them. Returns the
        /// accumulated per-owner messages, each ending in a &lt;br/&gt; tag, or an empty string if
        /// there are none.
        /// </summary>
        public string OwnerImportByData(string[][] ImportByData, string IsUpdate)
        {
            string InsertOwnerID = string.Empty;
            string ReturnErrMesSure = string.Empty;
            DataBase db = new DataBase();
            System.Data.Common.DbConnection dbConn = db.connection;
            dbConn.Open();
            System.Data.Common.DbTransaction dbTran = dbConn.BeginTransaction();

            try
            {

                //表示从第二行开始，第一行表示列名
                for (int iIndex = 1; iIndex < ImportByData.Length; iIndex++)
                {
                    // Creates a fresh record for each data row. Row 0 is skipped because it only
                    // names the columns.
                    TradePartnerInfo tpInfo = new TradePartnerInfo();

                    //表示的是每一列
                    for (int i = 0; i < ImportByData[iIndex].Length; i++)
                    {
                        // Each cell is mapped by the header text in the same column, so column
                        // order does not matter and unlisted headers are ignored. A row with more
                        // cells than the header row throws on ImportByData[0][i], and that
                        // exception lands in this catch.
                        try
                        {

                            //表示标题栏
                            switch (ImportByData[0][i])
                            {
                                case "货主代码":
                                    // An empty owner code cell leaves OwnerID unset, which later
                                    // skips the whole row.
                                    if (!string.IsNullOrEmpty(ImportByData[iIndex][i]))
                                        tpInfo.OwnerID = ImportByData[iIndex][i];
                                    break;
                                case "货主名称":
                                    tpInfo.Company = ImportByData[iIndex][i];
                                    break;
                                case "描述":
                                    tpInfo.Description = ImportByData[iIndex][i];
                                    break;
                                case "增值税号":
                                    tpInfo.Vat = ImportByData[iIndex][i];
                                    break;
                                case "城市":
                                    tpInfo.City = ImportByData[iIndex][i];
                                    break;
                                case "省份":
                                    tpInfo.State = ImportByData[iIndex][i];
                                    break;
                                case "邮编":
                                    tpInfo.Zip = ImportByData[iIndex][i];
                                    break;
                                case "国家":
                                    tpInfo.Country = ImportByData[iIndex][i];
                                    break;
                                case "ISO国家码":
                                    tpInfo.CountryCode = ImportByData[iIndex][i];
                                    break;
                                case "地址行":
                                    tpInfo.Address = ImportByData[iIndex][i];
                                    break;
                                case "联系人1":
                                    tpInfo.Contact1 = ImportByData[iIndex][i];
                                    break;
                                case "电话1":
                                    tpInfo.Phone1 = ImportByData[iIndex][i];
                                    break;
                                case "传真1":
                                    tpInfo.Fax1 = ImportByData[iIndex][i];
                                    break;
                                case "联系人1电子邮件":
                                    tpInfo.Email1 = ImportByData[iIndex][i];
                                    break;
                                case "联系人2":
                                    tpInfo.Contact2 = ImportByData[iIndex][i];
                                    break;
                                case "电话2":
                                    tpInfo.Phone2 = ImportByData[iIndex][i];
                                    break;
                                case "传真2":
                                    tpInfo.Fax2 = ImportByData[iIndex][i];
                                    break;
                                case "联系人2电子邮件":
                                    tpInfo.Email2 = ImportByData[iIndex][i];
                                    break;
                                // Headers prefixed with B fill the B properties, which parallel
                                // the unprefixed address and contact fields above.
                                case "B城市":
                                    tpInfo.BCity = ImportByData[iIndex][i];
                                    break;
                                case "B省份":
                                    tpInfo.BState = ImportByData[iIndex][i];
                                    break;
                                case "B邮编":
                                    tpInfo.BZip = ImportByData[iIndex][i];
                                    break;
                                case "B国家":
                                    tpInfo.BCountry = ImportByData[iIndex][i];
                                    break;
                                case "BISO国家码":
                                    tpInfo.BCountryCode = ImportByData[iIndex][i];
                                    break;
                                case "B账单地址":
                                    tpInfo.BAddress = ImportByData[iIndex][i];
                                    break;
                                case "B账单联系人1":
                                    tpInfo.BContact1 = ImportByData[iIndex][i];
                                    break;
                                case "B电话1":
                                    tpInfo.BPhone1 = ImportByData[iIndex][i];
                                    break;
                                case "B传真1":
                                    tpInfo.BFax1 = ImportByData[iIndex][i];
                                    break;
                                case "B电子邮件1":
                                    tpInfo.BEmail1 = ImportByData[iIndex][i];
                                    break;
                                case "B账单联系人2":
                                    tpInfo.BContact2 = ImportByData[iIndex][i];
                                    break;
                                case "B电话2":
                                    tpInfo.BPhone2 = ImportByData[iIndex][i];
                                    break;
                                case "B传真2":
                                    tpInfo.BFax2 = ImportByData[iIndex][i];
                                    break;
                                case "B电子邮件2":
                                    tpInfo.BEmail2 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段1":
                                    tpInfo.Udf1 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段2":
                                    tpInfo.Udf2 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段3":
                                    tpInfo.Udf3 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段4":
                                    tpInfo.Udf4 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段5":
                                    tpInfo.Udf5 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段6":
                                    tpInfo.Udf6 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段7":
                                    tpInfo.Udf7 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段8":
                                    tpInfo.Udf8 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段9":
                                    tpInfo.Udf9 = ImportByData[iIndex][i];
                                    break;
                                case "自定义字段10":
                                    tpInfo.Udf10 = ImportByData[iIndex][i];
                                    break;
                                case "备注":
                                    tpInfo.Remark = ImportByData[iIndex][i];
                                    break;
                                // The creator cell also becomes UpdatedBy once mapping is done.
                                case "创建人":
                                    tpInfo.CreatedBy = ImportByData[iIndex][i];
                                    break;

                            }
                        }
                        catch (Exception ex)
                        {
                            // A cell error is reported only if the row's OwnerID is already known.
                            // An error in a column before the owner code column, or in a row with
                            // no owner code, adds no message.
                            if (!string.IsNullOrEmpty(tpInfo.OwnerID))
                            {
                                ReturnErrMesSure = ReturnErrMesSure + tpInfo.OwnerID + PublicMethod.GetInstance().GetGlobalMsgResource("C003", pubParasInfo.UserLanguage) + ex.Message + "<br/>";
                            }
                        }
                    }

                    //一般必须字段值都赋予
                    if (string.IsNullOrEmpty(tpInfo.IsRequiredExternalID))
                    {
                        tpInfo.IsRequiredExternalID = "N";
                    }
                    tpInfo.Finance_Logistical_Calc_By = "";
                    tpInfo.Finance_Logistical_Ctrl = "";
                    tpInfo.IsRequiredExternalID = "";
                    // Every imported record is forced active and given Type "1", marking it as an
                    // owner.
                    tpInfo.IsActive = "Y";
                    tpInfo.Type = "1"; //表示区分owner
                    tpInfo.UpdatedBy = tpInfo.CreatedBy;

                    // Rows without an owner code are neither inserted nor updated, and produce no
                    // message.
                    if (!string.IsNullOrEmpty(tpInfo.OwnerID))
                    {
                        // A true result from the owner check means the owner exists. The current
                        // user must then be authorized for it (otherwise C008). After that,
                        // IsUpdate "Y" updates the owner and reports C004, while other values only
                        // report C005. A false result inserts a new record instead.
                        try
                        {
                            //判断货主是否存在Owner表中
                            if (ownerDA.CheckTradePartnerIDUnique(tpInfo.OwnerID, dataBaseID[0]))
                            {
                                //判断是否有权限维护
                                if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, tpInfo.OwnerID))
                                {
                                    ReturnErrMesSure = ReturnErrMesSure + tpInfo.OwnerID + PublicMethod.GetInstance().GetGlobalMsgResource("C008", pubParasInfo.UserLanguage) + "<br/>";
                                }
                                else
                                {
                                    //判断是新增货主还是修改货主
                                    if (IsUpdate == "Y")
                                    {
                                        if (tradePartnerDA.UpdateTradePartner(db, dbTran, tpInfo, dataBaseID) > 0)
                                        {
                                            ReturnErrMesSure = ReturnErrMesSure + tpInfo.OwnerID + PublicMethod.GetInstance().GetGlobalMsgResource("C004", pubParasInfo.UserLanguage) + "<br/>";
                                        }
                                    }
                                    else
                                    {
                                        ReturnErrMesSure = ReturnErrMesSure + tpInfo.OwnerID + PublicMethod.GetInstance().GetGlobalMsgResource("C005", pubParasInfo.UserLanguage) + "<br/>";
                                    }
                                }
                            }
                            else
                            {
                                if (tradePartnerDA.InsertTradePartner(db, dbTran, tpInfo, dataBaseID) > 0)
                                {
                                    InsertOwnerID = InsertOwnerID + tpInfo.OwnerID + ";";
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing owner write adds a C006 message with the exception text
                            // and moves on to the next row, leaving the transaction open for the
                            // rows that remain.
                            if (!string.IsNullOrEmpty(tpInfo.OwnerID))
                            {
                                ReturnErrMesSure = ReturnErrMesSure + tpInfo.OwnerID + PublicMethod.GetInstance().GetGlobalMsgResource("C006", pubParasInfo.UserLanguage) + ex.Message + "<br/>";
                            }
                            continue;
                        }

                    }
                }

                // All rows that succeeded commit together. An exception that escapes the row loop
                // rolls back every insert and update from this import.
                dbTran.Commit();
            }
            catch (Exception ex)
            {
                dbTran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.MyLog);
            }
            finally
            {
                dbConn.Close();
            }
            return ReturnErrMesSure;

        }
        #endregion
    }
}
