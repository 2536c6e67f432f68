/*
 * Maintains carrier master data: a filtered query, a read by ID, insert, update, batch delete, and
 * a bulk import from a table of strings. Queries and reads pass pubParasInfo, together with the
 * first database ID, to the ICarrierDA implementation. Each write method opens its own connection
 * and transaction, reads the old record where there is one, makes the change, adds an audit entry
 * for table CARRIER on the same transaction and commits; on any exception it rolls back and logs.
 * The import handles every row in one transaction and reports per-carrier outcomes as message
 * text. Only the PubParasInfo constructor sets pubParasInfo, which writes and import use for
 * UserID and UserLanguage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.Common;
namespace WMS6.BLL
{
    /// <summary>
    /// 业务逻辑对象CarrierBLL
    /// CarrierBLL基础数据维护
    /// </summary>
    public class CarrierBLL:IBaseInfo
    {
        //获取实例化CarrierDA对象
        private static readonly ICarrierDA CarrierDA = DataAccess.CreateCarrierDA();
        //获取实例化CommonMethodDA对象
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        //得到仓库的连接字符串
        private List<string> dataBaseID;
        //声明PubParasInfo
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 业务逻辑类构造函数
        /// </summary>
        public CarrierBLL()
        {
        }

        /// <summary>
        /// 业务逻辑类构造函数
        /// </summary>
        public CarrierBLL(string currentWH)
        {
            // This constructor never sets pubParasInfo, so the reads pass null to the data layer
            // and the write and import methods, which read pubParasInfo, need the other
            // constructor. An empty warehouse also leaves dataBaseID null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                //得到仓库的连接字符串
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                //数据库连接错误
                if (dataBaseID == null) { PublicMethod.GetInstance().ShowAlertMessage("C001"); }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }


        /// <summary>
        /// 业务逻辑类构造函数
        /// </summary>
        public CarrierBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must not be null. It is kept only when the database lookup for its
            // warehouse returns a list; after either alert, both fields stay null.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                //得到仓库的连接字符串
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                //数据库连接错误
                if (dataBaseID == null) { PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage); }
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

        #region 接口

        #region C001承运商基本信息查询
        /// <summary>
        /// 获取所有记录集
        /// </summary>
        /// <returns>记录集</returns>
        public DataSet GetAllInfo()
        {
           // pubParasInfo goes to the data layer with each read, together with the first database
           // ID.
           return CarrierDA.GetAllCarrier(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 通过查询实体获取记录集
        /// </summary>
        /// <returns>记录集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a CarrierQueryEntity, because a failed as cast yields null and the
            // checks below dereference it. The column names carry the alias C.
            CarrierQueryEntity carrierQuery = obj as CarrierQueryEntity;
            List<string> conList = new List<string>();
            //承运商ID
            if (!string.IsNullOrEmpty(carrierQuery.CarrierID))
            {
                // Each condition is the column name followed by the raw value; for example, a
                // CarrierID of "LIKE '%EXP%'" yields " C.CARRIER_ID LIKE '%EXP%'". A field left
                // empty adds no condition.
                conList.Add(" C.CARRIER_ID " + carrierQuery.CarrierID);
            }
            //公司名
            if (!string.IsNullOrEmpty(carrierQuery.Company))
            {
                conList.Add(" C.COMPANY " + carrierQuery.Company);
            }
            //城市
            if (!string.IsNullOrEmpty(carrierQuery.City))
            {
                conList.Add(" C.CITY " + carrierQuery.City);
            }
            //地址行
            if (!string.IsNullOrEmpty(carrierQuery.Address))
            {
                conList.Add(" C.ADDRESS " + carrierQuery.Address);
            }
            //是否有效
            if (!string.IsNullOrEmpty(carrierQuery.IsActive))
            {
                conList.Add(" C.IS_ACTIVE " + carrierQuery.IsActive);
            }
            DataSet ds = CarrierDA.GetCarrierByQueryList(conList, carrierQuery, dataBaseID[0], pubParasInfo);
            return ds;
        }
        #endregion

        /// <summary>
        /// 通过索引获取记录集
        /// </summary>
        /// <returns>记录集</returns>
        public object GetInfoByID(string CarrierID)
        {
            // Returns whatever CarrierDA gives back for the ID, typed as object to fit IBaseInfo.
            return CarrierDA.GetCarrierByID(CarrierID, dataBaseID[0], pubParasInfo);
        }

        #region C002承运商新增

        /// <summary>
        /// 新增记录
        /// </summary>
        /// <param name="obj">数据实体对象</param>
        /// <returns>承运商ID</returns>
        public string Insert(object obj)
        {
            // Holds the carrier ID only once the insert reports rows; otherwise the caller
            // receives an empty string.
            string strOwner = string.Empty;
            //数据库连接对象
            DataBase currDatabase = new DataBase();
            DbConnection cnn = currDatabase.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();

            // The cast is inside try, so an object of the wrong type fails at the first member
            // access and takes the rollback path.
            try
            {
                CarrierInfo carrier = obj as CarrierInfo;

                // A true result means the ID already exists, which is also how the import reads
                // it. The ID is passed to the alert as its message argument.
                if (CarrierDA.CheckCarrierIDUnique(currDatabase, trans, carrier.CarrierID, dataBaseID[0]))
                {
                    //承运商ID重复
                    PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string>() { carrier.CarrierID });
                }
               
                // The creating user also becomes the updating user, and both dates are taken from
                // the local clock.
                carrier.UpdatedBy = carrier.CreatedBy;
                carrier.CreatedDate = System.DateTime.Now;
                carrier.UpdatedDate = System.DateTime.Now;




                // Unlike the reads, insert, update, delete and the audit call receive the whole
                // dataBaseID list rather than its first entry.
                if (CarrierDA.InsertCarrier(currDatabase, trans, carrier, dataBaseID) > 0)
                {
                    AuditDataBLL aduitBLL = new AuditDataBLL();
                    aduitBLL.InsertAuditData<CarrierInfo>(currDatabase, trans, null, carrier, AuditAction.Insert, pubParasInfo.UserID, "CARRIER", dataBaseID);
                    strOwner = carrier.CarrierID;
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
                cnn.Close();
            }
            return strOwner;
        }
        #endregion

        #region C003承运商修改
        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="obj">数据实体对象</param>
        /// <returns>承运商ID</returns>
        public string Update(object obj)
        {
            string strOwner = string.Empty;
            //数据库连接对象
            DataBase currDatabase = new DataBase();
            DbConnection cnn = currDatabase.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();
            try
            {
                CarrierInfo carrier = obj as CarrierInfo;

                
                // Only UpdatedDate is stamped here; UpdatedBy keeps whatever value the caller put
                // on the entity.
                carrier.UpdatedDate = System.DateTime.Now;
                //通过id获取原来值
                CarrierInfo carrierOrg = CarrierDA.GetCarrierByID(currDatabase, trans, carrier.CarrierID, dataBaseID[0], pubParasInfo);

          
                
                // carrierOrg was read on the same transaction before this update, so the audit
                // entry records the carrier as it was.
                if (CarrierDA.UpdateCarrier(currDatabase, trans, carrier, dataBaseID) > 0)
                {
                    AuditDataBLL aduitBLL = new AuditDataBLL();
                    aduitBLL.InsertAuditData<CarrierInfo>(currDatabase, trans, carrierOrg, carrier, AuditAction.Update, pubParasInfo.UserID, "CARRIER", dataBaseID);
                    strOwner = carrier.CarrierID;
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
                cnn.Close();
            }
            return strOwner;
        }
        #endregion

        #region C004承运商删除
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="CarrierIDS">承运商ID List集合</param>
        /// <returns>已删除的承运商ID</returns>
        public string Delete(List<string> CarrierIDS)
        {
            // Filled only when the delete reports rows; otherwise the method returns an empty
            // string.
            string strOwner = string.Empty;
            //数据库连接对象
            DataBase currDatabase = new DataBase();
            DbConnection cnn = currDatabase.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();
            try
            {
                // Old carriers are read first, one per ID in order, so oldCarrierList[i] matches
                // CarrierIDS[i] in the audit loop.
                List<CarrierInfo> oldCarrierList = new List<CarrierInfo>();
                CarrierInfo carrier = null;
                foreach (string carrierID in CarrierIDS)
                {
                    carrier = CarrierDA.GetCarrierByID(currDatabase, trans, carrierID, dataBaseID[0], pubParasInfo);
                    oldCarrierList.Add(carrier);
                }

                AuditDataBLL aduitBLL = new AuditDataBLL();
                // All IDs go to a single delete call. Audit entries and the result string are
                // produced only when that call reports rows.
                if (CarrierDA.DeleteCarrier(currDatabase, trans, CarrierIDS, dataBaseID) > 0)
                {
                    int i = 0;
                    for (; i < CarrierIDS.Count; i++)
                    {
                        aduitBLL.InsertAuditData<CarrierInfo>(currDatabase, trans, oldCarrierList[i], null, AuditAction.Delete, pubParasInfo.UserID, "CARRIER", dataBaseID);
                        // IDs X and Y build "X,Y,"; the Substring after the loop drops the final
                        // comma, giving "X,Y".
                        strOwner = strOwner + CarrierIDS[i] + ",";
                    }
                    strOwner = strOwner.Substring(0, strOwner.Length - 1);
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
                cnn.Close();
            }
            return strOwner;

        }
        #endregion

        #region C005承运商导入
        /// <summary>
        /// 根据导入提示进行导入
        /// </summary>
        /// <param name="ImportByData">导入数据</param>
        /// <param name="IsUpdate">是否更新</param>
        /// <returns>导入结果信息</returns>
        public string CarrierImportByData(string[][] ImportByData, string IsUpdate)
        {
            // strImportResult collects one message per carrier ID, each ending in <br/>, and is
            // the value the method returns.
            string strResult = string.Empty;
            string strImportResult = string.Empty;
            //数据库连接
            DataBase currDatabase = new DataBase();
            DbConnection cnn = currDatabase.connection;
            cnn.Open();
            // All rows share this transaction, so a failure outside the per-row catches rolls back
            // every row, including those already written.
            DbTransaction trans = cnn.BeginTransaction();

            try
            {
                //循环从第一行开始导入
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    //实例化实体
                    CarrierInfo carrier = new CarrierInfo();
                    // Row 0 holds the header names and data starts at row 1. Each cell is matched
                    // to a field by the header text in its column, so column order in the file
                    // does not matter and unknown headers are ignored.
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        //赋值
                        try
                        {
                            // If a data row has more cells than the header row, ImportByData[0][j]
                            // throws. The catch below then handles only that cell, and adds a C003
                            // message only if the carrier code was already read from an earlier
                            // column.
                            switch (ImportByData[0][j])
                            {
                                //承运商代码
                                case "承运商代码":
                                    // An empty code cell leaves CarrierID unset, and such a row is
                                    // skipped once all its cells are read.
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        carrier.CarrierID = ImportByData[i][j];
                                    }
                                    break;
                                //承运商名称
                                case "承运商名称":
                                    carrier.Company = ImportByData[i][j];
                                    break;
                                //描述
                                case "描述":
                                    carrier.Description = ImportByData[i][j];
                                    break;
                                //增值税号
                                case "增值税号":
                                    carrier.Vat = ImportByData[i][j];
                                    break;
                                //城市
                                case "城市":
                                    carrier.City = ImportByData[i][j];
                                    break;
                                //省份
                                case "省份":
                                    carrier.State = ImportByData[i][j];
                                    break;
                                //邮编
                                case "邮编":
                                    carrier.Zip = ImportByData[i][j];
                                    break;
                                //国家
                                case "国家":
                                    carrier.Country = ImportByData[i][j];
                                    break;
                                //ISO国家代码
                                case "ISO国家码":
                                    carrier.CountryCode = ImportByData[i][j];
                                    break;
                                //地址行
                                case "地址行":
                                    carrier.Address = ImportByData[i][j];
                                    break;
                                //联系人1
                                case "联系人1":
                                    carrier.Contact1 = ImportByData[i][j];
                                    break;
                                //电话1
                                case "电话1":
                                    carrier.Phone1 = ImportByData[i][j];
                                    break;
                                //传真1
                                case "传真1":
                                    carrier.Fax1 = ImportByData[i][j];
                                    break;
                                //电子邮件1
                                case "联系人1电子邮件":
                                    carrier.Email1 = ImportByData[i][j];
                                    break;
                                //联系人2
                                case "联系人2":
                                    carrier.Contact2 = ImportByData[i][j];
                                    break;
                                //电话2
                                case "电话2":
                                    carrier.Phone2 = ImportByData[i][j];
                                    break;
                                //传真2
                                case "传真2":
                                    carrier.Fax2 = ImportByData[i][j];
                                    break;
                                //电子邮件2
                                case "联系人2电子邮件":
                                    carrier.Email2 = ImportByData[i][j];
                                    break;
                                //城市
                                case "B城市":
                                    // Headers starting with B fill the billing counterparts of the
                                    // address and contact fields above.
                                    carrier.BCity = ImportByData[i][j];
                                    break;
                                //省份
                                case "B省份":
                                    carrier.BState = ImportByData[i][j];
                                    break;
                                //邮编
                                case "B邮编":
                                    carrier.BZip = ImportByData[i][j];
                                    break;
                                //国家
                                case "B国家":
                                    carrier.BCountry = ImportByData[i][j];
                                    break;
                                //ISO国家代码
                                case "BISO国家码":
                                    carrier.BCountryCode = ImportByData[i][j];
                                    break;
                                //账单地址
                                case "B账单地址":
                                    carrier.BAddress = ImportByData[i][j];
                                    break;
                                //账单联系人1
                                case "B账单联系人1":
                                    carrier.BContact1 = ImportByData[i][j];
                                    break;
                                //账单电话1
                                case "B电话1":
                                    carrier.BPhone1 = ImportByData[i][j];
                                    break;
                                //账单传真1
                                case "B传真1":
                                    carrier.BFax1 = ImportByData[i][j];
                                    break;
                                //账单电子邮件1
                                case "B电子邮件1":
                                    carrier.BEmail1 = ImportByData[i][j];
                                    break;
                                //账单联系人2
                                case "B账单联系人2":
                                    carrier.BContact2 = ImportByData[i][j];
                                    break;
                                //账单电话2
                                case "B电话2":
                                    carrier.BPhone2 = ImportByData[i][j];
                                    break;
                                //账单传真2
                                case "B传真2":
                                    carrier.BFax2 = ImportByData[i][j];
                                    break;
                                //账单电子邮件2
                                case "B电子邮件2":
                                    carrier.BEmail2 = ImportByData[i][j];
                                    break;
                                //自定义字段1
                                case "自定义字段1":
                                    carrier.Udf1 = ImportByData[i][j];
                                    break;
                                //自定义字段2
                                case "自定义字段2":
                                    carrier.Udf2 = ImportByData[i][j];
                                    break;
                                //自定义字段3
                                case "自定义字段3":
                                    carrier.Udf3 = ImportByData[i][j];
                                    break;
                                //自定义字段4
                                case "自定义字段4":
                                    carrier.Udf4 = ImportByData[i][j];
                                    break;
                                //自定义字段5
                                case "自定义字段5":
                                    carrier.Udf5 = ImportByData[i][j];
                                    break;
                                //自定义字段6
                                case "自定义字段6":
                                    carrier.Udf6 = ImportByData[i][j];
                                    break;
                                //自定义字段7
                                case "自定义字段7":
                                    carrier.Udf7 = ImportByData[i][j];
                                    break;
                                //自定义字段8
                                case "自定义字段8":
                                    carrier.Udf8 = ImportByData[i][j];
                                    break;
                                //自定义字段9
                                case "自定义字段9":
                                    carrier.Udf9 = ImportByData[i][j];
                                    break;
                                //自定义字段10
                                case "自定义字段10":
                                    carrier.Udf10 = ImportByData[i][j];
                                    break;
                                case "备注":
                                    carrier.Remark = ImportByData[i][j];
                                    break;
                                case "创建人":
                                    // CreatedBy is taken from the file and copied to UpdatedBy
                                    // after the row is read. The import does not set created or
                                    // updated dates.
                                    carrier.CreatedBy = ImportByData[i][j];
                                    break;
                                default: break;
                            }
                        }
                        catch
                        {
                            if (!string.IsNullOrEmpty(carrier.CarrierID))
                            {
                                // A message is added for every failing cell, so one row can
                                // collect several.
                                strImportResult = strImportResult + carrier.CarrierID + PublicMethod.GetInstance().GetGlobalMsgResource("C003", pubParasInfo.UserLanguage) + "<br/>";//承运商导入失败
                            }
                        }

                    }

                    //设置默认值
                    carrier.IsActive = "N";
                    // Along with IsActive set to N just above, these defaults apply both to new
                    // carriers and to existing ones that get updated.
                    carrier.UpdatedBy = carrier.CreatedBy;

                    // A row with no carrier code produces no message and no write.
                    if (!string.IsNullOrEmpty(carrier.CarrierID))
                    {
                        // Existing IDs are checked against the user's authorization before
                        // anything else. If that check fails, a C008 message is added and continue
                        // moves on to the next row.
                        try
                        {
                            //如果主键重复，更新数据
                            if (CarrierDA.CheckCarrierIDUnique(currDatabase, trans, carrier.CarrierID, dataBaseID[0]))
                            {
                                //是否可授权的承运商
                                if (!CarrierDA.CheckAuthorizationCarrierUserID(currDatabase, trans, carrier.CarrierID, dataBaseID[0], pubParasInfo))
                                {
                                    strImportResult = strImportResult + carrier.CarrierID + PublicMethod.GetInstance().GetGlobalMsgResource("C008", pubParasInfo.UserLanguage) + "<br/>";//无权限操作的承运商
                                    continue;
                                }

                                //判断是否更新已存在的数据
                                if (IsUpdate == "Y")
                                {
                                    // An update that reports no rows adds no message.
                                    if (CarrierDA.UpdateCarrier(currDatabase, trans, carrier, dataBaseID) > 0)
                                    {
                                        strImportResult = strImportResult + carrier.CarrierID + PublicMethod.GetInstance().GetGlobalMsgResource("C004", pubParasInfo.UserLanguage) + "<br/>";//承运商更新成功
                                    }
                                }
                                else
                                {
                                    // Any IsUpdate value other than exactly "Y", including "y" or
                                    // null, reaches this branch.
                                    strImportResult = strImportResult + carrier.CarrierID + PublicMethod.GetInstance().GetGlobalMsgResource("C005", pubParasInfo.UserLanguage) + "<br/>";//承运商重複未更新
                                }
                            }
                            else
                            {
                                // New carriers are inserted without an audit entry, and a
                                // successful insert only extends strResult without adding to the
                                // returned text.
                                if (CarrierDA.InsertCarrier(currDatabase, trans, carrier, dataBaseID) > 0)
                                {
                                    strResult = strResult + carrier.CarrierID + ";";
                                }

                            }
                        }
                        catch
                        {
                            // A failed check, update or insert for one carrier is caught here, so
                            // the loop goes on with the next row inside the same transaction.
                            if (!string.IsNullOrEmpty(carrier.CarrierID))
                            {
                                strImportResult = strImportResult + carrier.CarrierID + PublicMethod.GetInstance().GetGlobalMsgResource("C006", pubParasInfo.UserLanguage) + "<br/>";//承运商导入失败
                            }
                        }
                    }

                }
                // Commit runs once after all rows, so every write from this call becomes visible
                // together.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                cnn.Close();
            }
            // Successful inserts add nothing to this text, so an import made up entirely of new
            // carriers returns an empty string.
            return strImportResult;
        }
        #endregion

        #endregion
    }
}
