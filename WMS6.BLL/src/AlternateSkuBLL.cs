/*
 * Business logic for alternate SKU (alias) records: each method uses the warehouse database IDs
 * resolved at construction, calls the shared static data-access objects, and records audit entries
 * around writes. Only the PubParasInfo constructor also keeps the user's language and ID, which
 * insert, update, delete and import read, so those calls need an instance built that way. Single
 * inserts and updates run without an explicit transaction. Delete and bulk import open one
 * connection and transaction and pass it to every lookup, write and audit call, so their work
 * commits or rolls back together. Caught errors are logged and reach callers as empty or partial
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.QueryEntity;
using System.Data.OleDb;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// 别名数据处理BLL类
    /// </summary>
    public class AlternateSkuBLL : IBaseInfoDetail
    {
        /// <summary>
        /// 数据操作接口
        /// </summary>
        private static readonly IAlternateSkuDA alternateDA = DataAccess.CreateAlternateSkuDA();
        /// <summary>
        /// Data-access objects are static, so every instance of this class shares the same ones;
        /// they hold no per-warehouse state because each call passes a database ID.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        //货品
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();

        //货主
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        /// <summary>
        /// Used only by the import to confirm that a row's pack ID exists before it is written.
        /// </summary>
        private static readonly IPackDA iPackDA = DataAccess.CreatePackDA();
        /// <summary>
        /// 数据库链接
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// 参数实体
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public AlternateSkuBLL()
        {
            
        }

        /// <summary>
        /// 根据当前仓库获取对应的数据库索引
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public AlternateSkuBLL(string currentWH)
        {
            // On a null or empty warehouse the C002 alert is raised and dataBaseID stays null, so
            // any later call that indexes dataBaseID[0] fails.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // GetDataBaseID maps the warehouse to its list of database IDs; reads and audits
                // use element 0, while insert, update and delete receive the whole list.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");// 该仓库没有设置相应的数据库
                }
            }
            else
            {
                //当前仓库没有设定
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public AlternateSkuBLL(PubParasInfo tempPubParasInfo)
        {
            // Reads tempPubParasInfo.CurrentWH before any null check, so a null argument throws
            // here.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);// 该仓库没有设置相应的数据库
                }
                else
                {
                    // pubParasInfo is set only when a database list was found; otherwise it stays
                    // null and methods reading UserLanguage or UserID fail.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                //当前仓库没有设定
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取所有的并别名数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            // Returns every alias in the first database of the warehouse; needs a constructor that
            // resolved dataBaseID.
            return alternateDA.GetAllAlternateSku(dataBaseID[0]);
        }

        /// <summary>
        /// 获取符合查询条件的并别名
        /// </summary>
        /// <param name="obj">查询对象</param>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // An object that is not an AlternateSkuQueryEntity becomes null and the first property
            // read throws.
            AlternateSkuQueryEntity alterQueryEntiy = obj as AlternateSkuQueryEntity;
            List<string> whList = new List<string>();

            if (!string.IsNullOrEmpty(alterQueryEntiy.SkuID))
            {
                // Each filter fragment is the column name followed directly by the entity's value,
                // so the value as given must carry whatever the data layer expects after the
                // column; empty filters add nothing.
                whList.Add(" SKU_ID " + alterQueryEntiy.SkuID);
            }

            if (!string.IsNullOrEmpty(alterQueryEntiy.OwnerID))
            {
                whList.Add(" OWNER_ID " + alterQueryEntiy.OwnerID);
            }

            if (!string.IsNullOrEmpty(alterQueryEntiy.AltSkuID))
            {
                whList.Add(" ALT_SKU_ID " + alterQueryEntiy.AltSkuID);
            }

            if (!string.IsNullOrEmpty(alterQueryEntiy.VendorID))
            {
                whList.Add(" VENDOR_ID " + alterQueryEntiy.VendorID);
            }

            // The fragment list and the entity itself both go to the data layer, which builds the
            // final query; with no filters set the list is empty.
            DataSet resultDataSet = alternateDA.GetAlternateSkuByQueryList(whList, alterQueryEntiy, dataBaseID[0]);
            return resultDataSet;
        }

        /// <summary>
        /// 根据ID号查询符合的明细信息
        /// </summary>
        /// <param name="ownerID">货主ID</param>
        /// <param name="skuID">货品ID</param>
        /// <returns></returns>
        public List<object> GetDetailInfoListByID(string ownerID, string skuID)
        {
            List<AlternateSkuInfo> resInfoList = alternateDA.GetAlternateSkuListByID(ownerID, skuID, dataBaseID[0]);
            // Stays null when nothing matches, so callers get null rather than an empty list.
            List<object> resObjectList = null;
            if (resInfoList != null && resInfoList.Count > 0)
            {
                resObjectList = new List<object>();
                // Copies each typed record into an object list to fit the interface's return type.
                for (int i = 0; i < resInfoList.Count; i++)
                {
                    resObjectList.Add(resInfoList[i]);
                }
            }
            return resObjectList;
        }

        /// <summary>
        /// 根据ID查询对应的数据信息
        /// </summary>
        /// <param name="ownerID">货主ID</param>
        /// <param name="skuID">货品ID</param>
        /// <param name="alternateSkuID">别名ID</param>
        /// <returns></returns>
        public object GetDetailInfoByID(string ownerID, string skuID, string alternateSkuID)
        {
            // The alias key is "AltSkuID\rVendorID"; for example "A100\rV01" splits into "A100"
            // and "V01", while "A100" alone yields one part and is looked up with an empty vendor.
            // Parts beyond the second are ignored.
            string[] resarr = alternateSkuID.Split('\r');
            if (resarr.Length == 1)
                return alternateDA.GetAlternateSkuByID(ownerID, skuID, resarr[0], "", dataBaseID[0]);
            else
                return alternateDA.GetAlternateSkuByID(ownerID, skuID, resarr[0], resarr[1], dataBaseID[0]);
        }

        /// <summary>
        /// 新建并别
        /// </summary>
        /// <param name="obj">并别名明细信息</param>
        /// <returns></returns>
        public string InsertDetail(object obj)
        {
            // A non-AlternateSkuInfo argument becomes null, which skips all work and returns the
            // empty string.
            AlternateSkuInfo alternate = obj as AlternateSkuInfo;
            string result = string.Empty;

            try
            {
                if (alternate != null)
                {
                    // True means a record with this owner, SKU, alias and vendor already exists;
                    // the alert carries the alias ID as its message argument.
                    if(alternateDA.CheckAlternateSkuIDUnique(alternate.OwnerID,alternate.SkuID,alternate.AltSkuID,alternate.VendorID,dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_001",pubParasInfo.UserLanguage,new List<string>(){alternate.AltSkuID}); //你要导入的信息已经存在  
                    }

                    // The record's creator is copied to its updater, and both timestamps take the
                    // current time just before the write.
                    alternate.UpdatedBy = alternate.CreatedBy;
                    alternate.CreatedDate = DateTime.Now;
                    alternate.UpdatedDate = DateTime.Now;

                    //调用数据库操作接口，执行添加工作
                    if (alternateDA.InsertAlternateSku(alternate, dataBaseID) > 0)
                    {
                        // 添加审计日志
                        AuditDataBLL AuditDataBLL = new AuditDataBLL();
                        // The audit entry has no old value and the inserted record as the new
                        // value, written to the first database under table name ALTERNATE_SKU.
                        AuditDataBLL.InsertAuditData<AlternateSkuInfo>(null, alternate, AuditAction.Insert, pubParasInfo.UserID, "ALTERNATE_SKU", dataBaseID[0]);

                        // Success returns the alias ID; a zero-row insert or a caught exception
                        // leaves the empty string.
                        result = alternate.AltSkuID;
                    }
                }
            }
            catch (Exception ex)
            {
                //捕获异常
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }

            return result;
        }

        /// <summary>
        /// 修改并别名明细信息
        /// </summary>
        /// <param name="obj">并别名明细信息</param>
        /// <returns></returns>
        public string UpdateDetail(object obj)
        {
            // Stays empty unless the update changes at least one row.
            string result = string.Empty;

            try
            {
                AlternateSkuInfo alternate = obj as AlternateSkuInfo;
                // The stored record is read before the update so the audit can record old against
                // new values; running it after the update would log the new values twice.
                AlternateSkuInfo tempAlternate = alternateDA.GetAlternateSkuByID(alternate.OwnerID, alternate.SkuID, alternate.AltSkuID, alternate.VendorID, dataBaseID[0]);
                if (alternateDA.UpdateAlternateSku(alternate, dataBaseID) > 0)
                {
                    // 添加审计日志
                    AuditDataBLL AuditDataBLL = new AuditDataBLL();
                    // The audit uses the pre-update copy as old value and the submitted record as
                    // new value.
                    AuditDataBLL.InsertAuditData<AlternateSkuInfo>(tempAlternate, alternate, AuditAction.Update, pubParasInfo.UserID, "ALTERNATE_SKU", dataBaseID[0]);

                    result = alternate.AltSkuID;
                }
            }
            catch (Exception ex)
            {
                //捕获异常
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }

            return result;
        }

        /// <summary>
        /// 删除指定的并别名资料
        /// </summary>
        /// <param name="ownerID">货主ID</param>
        /// <param name="skuID">货品ID</param>
        /// <param name="alternateSkuID">并别名ID</param>
        /// <returns>删除信息</returns>
        public string DeleteDetail(List<string> ownerID, List<string>skuID, List<string> alternateSkuID)
        {
            // Built up as "owner,sku,alias;" per deleted entry and trimmed at the end.
            string result = string.Empty;

            // One connection and transaction cover the lookups, the delete and the audit rows, so
            // a failure in any of them undoes all.
            DataBase dataBase = new DataBase();
            DbConnection sqlConn = dataBase.connection;
            sqlConn.Open();
            DbTransaction sqlTran = sqlConn.BeginTransaction();

            try
            {
                // Owner and SKU lists are expected to pair up one to one; a mismatch raises the
                // F2210_002 alert.
                if(ownerID.Count!=skuID.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2210_002", pubParasInfo.UserLanguage); 
                }

                //在更新之前取得相应的数据信息
                List<AlternateSkuInfo> tempAlterNateSkuInfo=new List<AlternateSkuInfo>();
                AlternateSkuInfo alternateSkuInfo = null;
                string[] tempArr;
                foreach (string tempStr in alternateSkuID)
                {
                    //并别名的值格式为“AltSkuID\rVendorID”，所以按照‘\r’切分
                    tempArr = tempStr.Split('\r');
                    // Each alias is looked up under the first owner and SKU entries. A key without
                    // "\r" has no second part, so tempArr[1] throws and the whole delete is rolled
                    // back.
                    alternateSkuInfo = alternateDA.GetAlternateSkuByID(dataBase, sqlTran, ownerID[0], skuID[0],tempArr[0], tempArr[1], dataBaseID[0]);
                    tempAlterNateSkuInfo.Add(alternateSkuInfo);
                }

                //审计日志信息
                AuditDataBLL AuditDataBLL = new AuditDataBLL();

                // The loop index also selects the matching before-image, owner, SKU and alias
                // entry, so all four lists must have at least ownerID.Count items.
                int i;
                //调用数据库操作接口，执行删除工作
                if (alternateDA.DeleteAlternateSku(dataBase, sqlTran, ownerID,skuID, alternateSkuID, dataBaseID) > 0)
                {                   
                    //添加审计日志
                    for (i = 0; i < ownerID.Count; ++i)
                    {
                        // The before-image is the old value and null the new value, written inside
                        // the same transaction as the delete.
                        AuditDataBLL.InsertAuditData<AlternateSkuInfo>(dataBase, sqlTran,tempAlterNateSkuInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "ALTERNATE_SKU",dataBaseID[0]);
                        // For owner O1, SKU S1 and keys "A1\rV1" and "A2\rV2", this builds
                        // "O1,S1,A1\rV1;O1,S1,A2\rV2;".
                        result += ownerID[i] + "," + skuID[i] + "," + alternateSkuID[i] + ";";
                    }
                }               
                // Commits even when the delete affected no rows; in that case no audit rows were
                // written and the result stays empty.
                sqlTran.Commit();               
            }
            catch (Exception ex)
            {
                // Rolls back the lookups, delete and audit together before the error is logged.
                sqlTran.Rollback();
                //捕获异常
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // Runs on success and failure alike, so the connection is released either way.
                sqlConn.Close();
            }
            // Strips the final semicolon; an empty result returns "".
            if (result.Length > 0)
                return result.Substring(0, result.Length - 1);
            else return "";
        }

        /// <summary>
        /// 数据导入
        /// </summary>
        /// <param name="ImportByData">导入数据</param>
        /// <param name="IsUpdate">是否更新重复数据</param>
        /// <returns></returns>
        #region 数据导入
        public string AlternateSkuImportByData(string[][] ImportByData, string IsUpdate)
        {
            // Collects the SKU IDs of inserted rows; only errdata is returned.
            string result = string.Empty;
            // Accumulates one HTML-separated message per skipped, failed or updated row; this is
            // the method's return value.
            string errdata = string.Empty;
            // A single transaction spans the whole import and is committed once after every row
            // has been processed.
            DataBase dataBase = new DataBase();
            DbConnection sqlConn = dataBase.connection;
            sqlConn.Open();
            DbTransaction sqlTran = sqlConn.BeginTransaction();
            try
            {
                // Row 0 is the header row holding column titles; data starts at row 1, so an array
                // with only a header imports nothing.
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    AlternateSkuInfo alternate = new AlternateSkuInfo();
                    // Each cell is matched to a field by the header title in the same column, so
                    // columns may appear in any order and unknown titles are ignored.
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        try
                        {
                            // Empty cells are skipped, leaving that field at the entity's default.
                            if (!string.IsNullOrEmpty(ImportByData[i][j]))
                            {
                                // A data row longer than the header row makes ImportByData[0][j]
                                // throw; that is caught per cell below.
                                switch (ImportByData[0][j])
                                {
                                    #region  导入数据处理
                                    case "货主代码":
                                        alternate.OwnerID = ImportByData[i][j];
                                        break;
                                    case "货品代码":
                                        alternate.SkuID = ImportByData[i][j];
                                        break;
                                    case "别名":
                                        alternate.AltSkuID = ImportByData[i][j];
                                        break;
                                    case "包装":
                                        alternate.PackID = ImportByData[i][j];
                                        break;
                                    case "类型":
                                        alternate.Type = ImportByData[i][j];
                                        break;
                                    case "供应商":
                                        alternate.VendorID = ImportByData[i][j];
                                        break;
                                    case "默认计量单位":
                                        alternate.DefaultUomID = ImportByData[i][j];
                                        break;
                                    case "自定义01":
                                        alternate.Udf1 = ImportByData[i][j];
                                        break;
                                    case "自定义02":
                                        alternate.Udf2 = ImportByData[i][j];
                                        break;
                                    case "自定义03":
                                        alternate.Udf3 = ImportByData[i][j];
                                        break;
                                    case "自定义04":
                                        alternate.Udf4 = ImportByData[i][j];
                                        break;
                                    case "自定义05":
                                        alternate.Udf5 = ImportByData[i][j];
                                        break;
                                    case "自定义06":
                                        alternate.Udf6 = ImportByData[i][j];
                                        break;
                                    case "自定义07":
                                        alternate.Udf7 = ImportByData[i][j];
                                        break;
                                    case "自定义08":
                                        alternate.Udf8 = ImportByData[i][j];
                                        break;
                                    case "自定义09":
                                        alternate.Udf9 = ImportByData[i][j];
                                        break;
                                    case "自定义10":
                                        alternate.Udf10 = ImportByData[i][j];
                                        break;
                                    case "创建人":
                                        alternate.CreatedBy = ImportByData[i][j];
                                        break;
                                    #endregion  
                                }
                            }
                        }
                        catch (Exception tmpex)
                        {
                            // A cell error is reported only once the row's SKU ID has been read,
                            // so errors in columns before the SKU column go unreported.
                            if (!string.IsNullOrEmpty(alternate.SkuID))
                            {
                                errdata = errdata + alternate.SkuID + "(数据内容异常,导入失败);" + tmpex.Message + "<br/>";
                            }
                        }
                    }


                    // Every imported row is marked active, and its updater is taken from the
                    // creator column.
                    alternate.IsActive = "Y";
                    alternate.UpdatedBy = alternate.CreatedBy;

                    // An absent pack defaults to STD, which must then pass the pack existence
                    // check below.
                    if (string.IsNullOrEmpty(alternate.PackID))
                    {
                        alternate.PackID = "STD";
                    }

                    // Rows without a SKU ID are skipped with no message at all.
                    if (!string.IsNullOrEmpty(alternate.SkuID))
                    {
                        try
                        {

                            // True from this check means the owner exists; a false result records
                            // "does not exist" and moves on to the next row.
                            if (!ownerDA.CheckTradePartnerIDUnique(dataBase, sqlTran, alternate.OwnerID, dataBaseID[0]))
                            {
                                errdata = errdata + alternate.SkuID + "(数据的货主 " + alternate.OwnerID + " 不存在);<br/>";
                                continue;
                            }

                            // Checks that the importing user may act for this owner; this call
                            // does not take the open transaction.
                            if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, alternate.OwnerID))
                            {
                                errdata = errdata + alternate.SkuID + "(数据的货主 " + alternate.OwnerID + " 未授权);<br/>";
                                continue;
                            }


                            // True means the pack exists; otherwise the row is reported and
                            // skipped.
                            if (!iPackDA.CheckPackIDUnique(dataBase, sqlTran, alternate.PackID, dataBaseID[0]))
                            {
                                errdata = errdata + alternate.SkuID + "(数据包装 " + alternate.PackID + " 不存在);<br/>";
                                continue;
                            }
                            // An existing owner, SKU, alias and vendor combination is updated only
                            // when IsUpdate is exactly "Y"; any other value, including "y",
                            // reports the row as a duplicate.
                            if (alternateDA.CheckAlternateSkuIDUnique(dataBase, sqlTran, alternate.OwnerID, alternate.SkuID, alternate.AltSkuID, alternate.VendorID, dataBaseID[0]))
                            {
                                if (IsUpdate == "Y")
                                {
                                    // The update keeps the creator column value as UpdatedBy, and
                                    // only a changed row produces the "updated" message.
                                    if (alternateDA.UpdateAlternateSku(dataBase, sqlTran, alternate, dataBaseID) > 0)
                                    {
                                        errdata = errdata + alternate.SkuID + "(数据已经更新);<br/>";
                                    }
                                }
                                else
                                {
                                    errdata = errdata + alternate.SkuID + "(数据已经存在,导入失败);<br/>";
                                }
                            }
                            else
                            {
                                // New rows always record the importing user as creator and
                                // updater, overriding the creator column.
                                alternate.CreatedBy = pubParasInfo.UserID;
                                alternate.CreatedDate = DateTime.Now;
                                alternate.UpdatedBy = pubParasInfo.UserID;
                                alternate.UpdatedDate = DateTime.Now;
                                // Every text field that stays null or empty is written as "", so
                                // no null reaches the insert; Descr has no header mapping, so it
                                // comes from the entity default or becomes "".
                                alternate.DefaultUomID = string.IsNullOrEmpty(alternate.DefaultUomID) ? "" : alternate.DefaultUomID;
                                alternate.Descr = string.IsNullOrEmpty(alternate.Descr) ? "" : alternate.Descr;
                                alternate.IsActive = "Y";
                                // PackID was defaulted to STD above, so this branch always keeps
                                // the existing value.
                                alternate.PackID = string.IsNullOrEmpty(alternate.PackID) ? "" : alternate.PackID;
                                alternate.Type = string.IsNullOrEmpty(alternate.Type) ? "" : alternate.Type;
                                alternate.VendorID = string.IsNullOrEmpty(alternate.VendorID) ? "" : alternate.VendorID;
                                alternate.Udf1 = string.IsNullOrEmpty(alternate.Udf1) ? "" : alternate.Udf1;
                                alternate.Udf10 = string.IsNullOrEmpty(alternate.Udf10) ? "" : alternate.Udf10;
                                alternate.Udf2 = string.IsNullOrEmpty(alternate.Udf2) ? "" : alternate.Udf2;
                                alternate.Udf3 = string.IsNullOrEmpty(alternate.Udf3) ? "" : alternate.Udf3;
                                alternate.Udf4 = string.IsNullOrEmpty(alternate.Udf4) ? "" : alternate.Udf4;
                                alternate.Udf5 = string.IsNullOrEmpty(alternate.Udf5) ? "" : alternate.Udf5;
                                alternate.Udf6 = string.IsNullOrEmpty(alternate.Udf6) ? "" : alternate.Udf6;
                                alternate.Udf7 = string.IsNullOrEmpty(alternate.Udf7) ? "" : alternate.Udf7;
                                alternate.Udf8 = string.IsNullOrEmpty(alternate.Udf8) ? "" : alternate.Udf8;
                                alternate.Udf9 = string.IsNullOrEmpty(alternate.Udf9) ? "" : alternate.Udf9;
                                //调用数据库操作接口，执行添加工作
                                if (alternateDA.InsertAlternateSku(dataBase, sqlTran, alternate, dataBaseID) > 0)
                                {
                                    // Inserted SKU IDs are appended here, for example "S1;S2;".
                                    result = result + alternate.SkuID + ";";
                                }
                            }
                        }
                        catch (Exception tmpex)
                        {
                            // Database errors for one row are recorded and the loop continues, so
                            // earlier and later rows still commit with the shared transaction.
                            if (!string.IsNullOrEmpty(alternate.SkuID))
                            {
                                errdata = errdata + alternate.SkuID + "(数据交互时出现异常,导入失败);" + tmpex.Message + "<br/>";
                            }
                        }
                    }
                }

                // Commits all rows that passed their checks; row-level failures were already
                // caught and do not block this.
                sqlTran.Commit();
            }
            catch (Exception ex)
            {
                // Only an error outside the per-row handlers reaches here, and it rolls back every
                // row written so far.
                sqlTran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                sqlConn.Close();
            }

            // Returns only the messages; an empty string means every row with a SKU ID was
            // inserted without remark.
            return errdata;
        }
        #endregion


        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Always throws, so activation cannot be toggled through this class.
            throw new NotSupportedException();
        }
    }
}
