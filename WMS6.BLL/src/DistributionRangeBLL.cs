/*
 * Manages distribution range records, which tie a province, city and county to a carrier and to
 * weight-based prices. The class resolves a warehouse into a database ID, then reads, queries,
 * updates and deletes ranges through a shared data-access object. Both carrier fields are checked
 * against vendor data before an update. It also imports ranges from a two-dimensional string table
 * whose first row names the columns. Delete and import run their writes inside one database
 * transaction, committing all or rolling back all. Errors are passed to the common error handler
 * rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;

using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data.Common;
using System.Data.SqlClient;

namespace WMS6.BLL
{
    /// <summary>
    /// Implements the generic IBaseInfo contract, so lookups, queries and updates take and return
    /// object and cast to the concrete entity types inside.
    /// </summary>
    public class DistributionRangeBLL : IBaseInfo
    {

        #region DistributionRange数据对象初始化===================================
        private static readonly IDistributionRangeDA distributionRangeDA = DataAccess.CreateDistributionRangeDA();
        /// <summary>
        /// Used only by Update, to validate the carrier and alternate carrier IDs before saving.
        /// </summary>
        private static readonly IVendorDA vendorDA = DataAccess.CreateVendorDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Resolved only by the two argument-taking constructors, and read as element 0 by every
        /// data method. With the parameterless constructor it is null, and each data method fails
        /// on first use.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;     // 系统参数

        public DistributionRangeBLL() { }

        public DistributionRangeBLL(string currentWH)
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
        /// Stores the caller's session parameters only when the warehouse resolves. Update and
        /// import later read UserID from them.
        /// </summary>
        public DistributionRangeBLL(PubParasInfo tempPubParasInfo)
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
                    // The freshly created instance is discarded at once. The field keeps a
                    // reference to the caller's object rather than a copy.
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

        #region 得到DistributionRange
        /// <summary>
        /// 得到所有的DistributionRange
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            // Returns every distribution range in the resolved database, with no filtering.
            return distributionRangeDA.GetAllDistributionRange(dataBaseID[0]);
        }

        /// <summary>
        /// 根据ID得到整个DistributionRange
        /// </summary>
        /// <param name="distributionRangeInfoID"></param>
        /// <returns></returns>
        public object GetInfoByID(String distributionRangeInfoID)
        {
            // The DistributionRangeInfo is returned as object to fit the IBaseInfo signature, so
            // callers must cast it back.
            DistributionRangeInfo distributionRangeInfo = distributionRangeDA.GetDistributionRangeByID(distributionRangeInfoID, dataBaseID[0]);
            return distributionRangeInfo;
        }
        /// <summary>
        /// by quey entity
        /// </summary>
        /// <param name="obj">待查询的对象</param>
        /// <returns>结果集</returns>
        public DataSet GetInfoByQueryEntity(Object obj)
        {
            // The as cast yields null for any other type. The first property access below then
            // throws NullReferenceException to the caller, since this method has no catch.
            DistributionRangeQueryEntity distributionRangeQueryEntity = obj as DistributionRangeQueryEntity;
            List<string> filterList = new List<string>();

            // Each entry is a column name followed by the raw entity value, which must supply its
            // own operator, e.g. Province "= 'P'" gives " Province = 'P'".
            if (!String.IsNullOrEmpty(distributionRangeQueryEntity.Province))
            {
                filterList.Add(" Province " + distributionRangeQueryEntity.Province);
            }

            if (!String.IsNullOrEmpty(distributionRangeQueryEntity.City))
            {
                filterList.Add(" City " + distributionRangeQueryEntity.City);
            }
            if (!String.IsNullOrEmpty(distributionRangeQueryEntity.Counties))
            {
                filterList.Add(" COUNTIES " + distributionRangeQueryEntity.Counties);
            }
            // Counties is tested twice, so a non-empty Counties adds the same condition to the
            // list two times.
            if (!String.IsNullOrEmpty(distributionRangeQueryEntity.Counties))
            {
                filterList.Add(" COUNTIES " + distributionRangeQueryEntity.Counties);
            }

            if (!String.IsNullOrEmpty(distributionRangeQueryEntity.CarrierID))
            {
                filterList.Add(" CARRIER_ID " + distributionRangeQueryEntity.CarrierID);
            }
            // The entity is passed along with the filters, so the data-access layer can also use
            // its paging or sort fields.
            DataSet dsResult = distributionRangeDA.GetDistributionRangeByQueryList(filterList, distributionRangeQueryEntity, dataBaseID[0]);
            return dsResult;
        }
        #endregion

        #region 添加DistributionRange
        /// <summary>
        /// 添加DistributionRange
        /// </summary>
        /// <param name="obj">DistributionRange对象</param>
        /// <returns>是否添加成功</returns>
        public string Insert(object obj)
        {
            string distributionRangeInfoID = string.Empty;
            return distributionRangeInfoID;
        }
        #endregion

        #region 修改DistributionRange
        /// <summary>
        /// 修改DistributionRange
        /// </summary>
        /// <param name="obj">DistributionRange对象</param>
        /// <returns>是否修改成功</returns>
        public string Update(object obj)
        {
            // Returned unchanged, so Update yields an empty string whether the save succeeds or
            // fails.
            string distributionRangeInfoID = string.Empty;
            try
            {
                DistributionRangeInfo distributionRangeInfo = obj as DistributionRangeInfo;
                // Each carrier field is checked only when filled in. A false result from the
                // vendor check throws, and the catch below logs it, so the range is not saved.
                if (!String.IsNullOrEmpty(distributionRangeInfo.CarrierID))
                    if (!vendorDA.CheckVendorIDUnique(distributionRangeInfo.CarrierID, dataBaseID[0]))
                        throw new Exception("供应商" + distributionRangeInfo.CarrierID + "不存在!");
                if (!String.IsNullOrEmpty(distributionRangeInfo.AlternateCarrierID))
                    if (!vendorDA.CheckVendorIDUnique(distributionRangeInfo.AlternateCarrierID, dataBaseID[0]))
                        throw new Exception("供应商" + distributionRangeInfo.AlternateCarrierID + "不存在!");
                // The audit fields are stamped here, just before the save. If pubParasInfo is
                // null, reading UserID throws, which is caught and logged the same way.
                distributionRangeInfo.UpdatedDate = DateTime.Now;
                distributionRangeInfo.UpdatedBy = pubParasInfo.UserID;

                distributionRangeDA.UpdateDistributionRange(distributionRangeInfo, dataBaseID[0]);
            }
            catch (Exception ex)
            {
                // Any failure, including a failed carrier check, a null cast result or an error
                // from the data layer, ends here, and no exception reaches the caller.
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return distributionRangeInfoID;
        }
        #endregion

        #region 删除DistributionRange
        /// <summary>
        /// 批量删除DistributionRange
        /// </summary>
        /// <param name="distributionRangeInfoIDS">要删除的DistributionRange</param>
        /// <returns>删除是否成功</returns>
        public String Delete(List<String> distributionRangeInfoIDS)
        {
            // Nothing is appended to this string in this method, so the trimming step at the end
            // returns "".
            string distributionRangeInfoID = string.Empty;

            //create the connection object
            DataBase dataBase = new DataBase();
            DbConnection cn = dataBase.connection;
            // The connection is opened outside the try, so a failure to connect or begin the
            // transaction propagates to the caller instead of being logged.
            cn.Open();
            //start the transaction
            DbTransaction ta = cn.BeginTransaction();
            try
            {
                distributionRangeDA.DeleteDistributionRange(dataBase, ta, distributionRangeInfoIDS, dataBaseID[0]);
                // Commit runs only after the data layer has removed all the given IDs within the
                // same transaction. A failure on any ID rolls back the whole batch.
                ta.Commit();
            }
            catch (Exception ex)
            {
                ta.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // The connection is closed in finally, so it is released on both the commit path
                // and the rollback path.
                cn.Close();
            }
            // Strips one trailing separator when the string is non-empty, e.g. "A;B;" becomes
            // "A;B".
            if (distributionRangeInfoID.Length > 0)
                return distributionRangeInfoID.Substring(0, distributionRangeInfoID.Length - 1);
            else
                return "";
        }
        #endregion

        #region 导入运费计算规则
        /// <summary>
        /// Row 0 of ImportByData is the header row, and each later row becomes one
        /// DistributionRangeInfo. Every row is parsed into memory before the database is touched,
        /// so a bad cell aborts the import with nothing inserted. The method always returns "", and
        /// failures are only logged.
        /// </summary>
        public string DistributionRangeImportByData(string[][] ImportByData)
        {
            try
            {
                // Read before parsing begins. If dataBaseID is null this throws at once and the
                // outer catch logs it.
                string whCode = dataBaseID[0];
                List<DistributionRangeInfo> distributionRangeInfoLst = new List<DistributionRangeInfo>();
                // Starts at 1 to skip the header row. A table holding only the header produces an
                // empty list, so no connection is opened.
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    DistributionRangeInfo DistributionRangeInfo = new DistributionRangeInfo();
                    DistributionRangeInfo.CreatedBy = pubParasInfo.UserID;
                    DistributionRangeInfo.UpdatedBy = pubParasInfo.UserID;

                    // Cells are matched to columns by position in the header row. A data row
                    // longer than the header throws IndexOutOfRangeException, which the outer
                    // catch logs.
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        // The header is upper-cased and trimmed before matching, so stray spaces
                        // around a header name are tolerated.
                        switch (ImportByData[0][j].ToUpper().Trim())
                        {
                            case "省份":
                                DistributionRangeInfo.Province = ImportByData[i][j];
                                break;
                            case "城市":
                                DistributionRangeInfo.City = ImportByData[i][j];
                                break;
                            case "区县":
                                DistributionRangeInfo.Counties = ImportByData[i][j];
                                break;
                            case "承运商":
                                // An empty or null carrier cell is stored as "" rather than null,
                                // and the alternate carrier below is handled the same way.
                                if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    DistributionRangeInfo.CarrierID = ImportByData[i][j];
                                }
                                else
                                {
                                    DistributionRangeInfo.CarrierID = "";
                                }
                                break;
                            // Empty numeric cells become 0. A non-empty cell goes through
                            // decimal.Parse, which throws FormatException on text such as "abc"
                            // and aborts the whole import.
                            case "首重重量":
                                if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    DistributionRangeInfo.InitialWeight = decimal.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    DistributionRangeInfo.InitialWeight = 0;
                                }
                                break;
                            case "首重价格":
                                if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    DistributionRangeInfo.InitialWeightPrice = decimal.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    DistributionRangeInfo.InitialWeightPrice = 0;
                                }
                                break;
                            case "续重重量":
                                if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    DistributionRangeInfo.ContinuousWeight = decimal.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    DistributionRangeInfo.ContinuousWeight = 0;
                                }
                                break;
                            case "续重价格":
                                if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    DistributionRangeInfo.ContinuousWeightPrice = decimal.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    DistributionRangeInfo.ContinuousWeightPrice = 0;
                                }
                                break;
                            case "备选承运商":
                                if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    DistributionRangeInfo.AlternateCarrierID = ImportByData[i][j];
                                }
                                else
                                {
                                    DistributionRangeInfo.AlternateCarrierID = "";
                                }
                                break;

                            // Columns with unrecognised headers are ignored. Fields with no
                            // matching column keep their defaults on the new object.
                            default:
                                break;
                        }

                    }
                    distributionRangeInfoLst.Add(DistributionRangeInfo);
                }

                // Only reached with a fully parsed list, so either every row is written or, on
                // failure, the rollback leaves none.
                if (null != distributionRangeInfoLst && distributionRangeInfoLst.Count > 0)
                {
                    //create the connection object
                    DataBase dataBase = new DataBase();
                    DbConnection cn = dataBase.connection;
                    cn.Open();
                    //start the transaction
                    DbTransaction ta = cn.BeginTransaction();
                    try
                    {
                        for (int i = 0; i < distributionRangeInfoLst.Count; i++)
                        {
                            // Every row uses the whCode captured before parsing and shares the
                            // single transaction opened above.
                            distributionRangeDA.InsertDistributionRange(dataBase, ta, distributionRangeInfoLst[i], whCode);
                        }
                        ta.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The rollback undoes the rows already inserted in this batch. The error
                        // is then logged, and the method still returns "".
                        ta.Rollback();
                        CommonErrorHandler.ErrorHandler(ex, LogType.Error);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
            catch (Exception ex1)
            {
                // Catches parsing and setup failures that occur before the transaction exists,
                // such as a null dataBaseID, a null pubParasInfo, a short header row or an
                // unparsable number.
                CommonErrorHandler.ErrorHandler(ex1, LogType.Error);
            }
            return "";
        }
        #endregion DistributionRangeImportByData
    }
}
