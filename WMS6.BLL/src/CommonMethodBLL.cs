/*
 * Serves as the business-layer entry point for shared warehouse operations: drop-down sources,
 * generated storage locations, data import, grid layouts, user links to trading partners, contract
 * audit, print tracking and order field updates. Each instance turns the current warehouse into a
 * list of database IDs when it is built. Most methods pass the first of those IDs, often with the
 * stored PubParasInfo, to static data-access objects made by the DataAccess factory. Location
 * generation builds every combination of per-field value ranges and inserts them in one
 * transaction. The write methods open their own connection and transaction, commit or roll back,
 * and close the connection in a finally block.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using System.Data;
using System.Data.OleDb;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// Common methods
    /// 公共方法类
    /// 描述：连接数据库需要用到货主ID，仓库ID等参数，采用重载构造函数的方法
    /// 可以根据现实情况调用不同的构造方法
    /// </summary>
    /// <returns></returns>
    public class CommonMethodBLL
    {
        /// <summary>
        /// Data-access objects shared by every instance; each is built once by the DataAccess
        /// factory when the class is first used. Methods reach the database through these, or
        /// through local factory calls, and pass in a database ID.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IAppSettingDA appSettingDA = DataAccess.CreateAppSettingDA();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly IUserOwnerDA userownerDA = DataAccess.CreateUserOwnerDA();
        private static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();
        private static readonly IUserCustomerDA usercustomerDA = DataAccess.CreateUserCustomerDA();
        private static readonly IVendorDA vendorDA = DataAccess.CreateVendorDA();
        private static readonly IUserVendorDA uservendorDA = DataAccess.CreateUserVendorDA();
        private static readonly ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
        private static readonly IUserCarrierDA usercarrierDA = DataAccess.CreateUserCarrierDA();
        private static readonly IBillingEntityDA billingentityDA = DataAccess.CreateBillingEntityDA();
        private static readonly IUserBillingentityDA userbillingentityDA = DataAccess.CreateUserBillingentityDA();
        private static readonly IGlobalSettingDA globalSettingDA = DataAccess.CreateGlobalSettingDA();
        private static readonly IContractDA contractDA = DataAccess.CreateContractDA();
        private static readonly IPrintControlDA printControlDA = DataAccess.CreatePrintControlDA();
        private static readonly IImportDeclarationsDA importDeclarationsDA = DataAccess.CreateImportDeclarationsDA();
        private static readonly IExportDeclarationsDA exportDeclarationsDA = DataAccess.CreateExportDeclarationsDA();
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();

        /// <summary>
        /// Database IDs for the current warehouse, as returned by GetDataBaseID; only the first
        /// entry is ever read. It stays null after the parameterless constructor, when the
        /// warehouse is empty, or when the lookup finds nothing. Any method that indexes it
        /// therefore needs an instance built with a warehouse that resolves.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// 公共参数对象
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <returns></returns>
        public CommonMethodBLL()
        {


        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <returns></returns>
        public CommonMethodBLL(string currentWH)
        {
            // An empty or null warehouse skips the lookup entirely and raises the C002 alert
            // instead, leaving both dataBaseID and pubParasInfo unset.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // This constructor never sets pubParasInfo, so methods that read UserLanguage or
                // UserID from it need the PubParasInfo constructor instead.
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // A null result means the warehouse has no database entry, and the C001 alert is
                // raised with the default language.
                if (this.dataBaseID == null)
                {
                    // The alert is raised without a language argument, unlike the PubParasInfo
                    // constructor, which passes the user's language.
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001");//当前仓库在数据库中没有对应的数据库信息
                }
            }
            else
            {
                // C002 is the alert for a missing warehouse selection, raised here with the
                // default language.
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002");//请先选择仓库.
            }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="tempPubParasInfo">含有公共参数的对象</param>
        /// <returns></returns>
        public CommonMethodBLL(PubParasInfo tempPubParasInfo)
        {
            //Check the params is valid or not.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // Same lookup as the string constructor, keyed on the CurrentWH of the passed
                // parameters. The argument itself must not be null, because CurrentWH is read
                // before any check.
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (this.dataBaseID == null)
                {
                    // On a failed lookup the alert uses the caller's language, and pubParasInfo is
                    // left null.
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);//当前仓库在数据库中没有对应的数据库信息
                }
                else
                {
                    // The new object is replaced on the next line, so the field ends up holding
                    // the caller's own PubParasInfo object. Later changes the caller makes to it
                    // are seen by this instance.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                // An empty CurrentWH raises C002 in the caller's language and sets neither field.
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);//请先选择仓库.
            }
        }


        #region GET DropDownList Source

        # region -----

        /// <summary>
        /// 从SysCode表中获取下拉菜单数据
        /// </summary>
        /// <param name="sysCodeType">系统代码类型</param>
        /// <param name="language">语言</param>
        /// <returns>返回List对象</returns>
        public List<SysCode4DDL> GetSysCodeForDropDownList(string sysCodeType, string language)
        {
            // The caller supplies the language, so this method does not depend on pubParasInfo
            // being set.
            return commonMethod.GetSysCodeForDropDownList(sysCodeType, language, this.dataBaseID[0]);
        }

        /// <summary>
        /// 获取针对不同的数据来源的下拉框信息集合txtBaseInfo InfoFrom
        /// 如：OWNER_ID, WH_ID, ROUTE_ID, EXIT_ID, EXTERNAL_ID
        /// </summary>
        /// <param name="sourceFrom">数据源</param>
        /// <returns>返回list查询对象</returns>
        public List<SysCode4DDL> GetBaseInfoForDDLSource(string sourceFrom)
        {
            // The result comes straight from the data-access call against the current database;
            // the null start value is overwritten at once.
            List<SysCode4DDL> retList = null;
            retList = commonMethod.GetBaseInfoForDDLSource(sourceFrom, this.dataBaseID[0]);
            return retList;
        }

        /// <summary>
        /// 根据lot模板配置的lot属性Lot01~Lot20获取对应的lot属性代码的信息
        /// </summary>
        /// <returns></returns>
        public List<string> GetLotAttributeCode4LotTemplate()
        {
            // Reads the lot attribute codes from the current warehouse database.
            return commonMethod.GetLotAttributeCode4LotTemplate(dataBaseID[0]);
        }

        /// <summary>
        /// 规则策略类型。
        /// </summary>
        /// <returns></returns>
        public List<Rule4DDL> GetRules4Select(string ruleID)
        {
            // ruleID is passed through unchanged together with the current database ID.
            return commonMethod.GetRules4Select(ruleID, dataBaseID[0]);
        }

        /// <summary>
        /// 获取当前仓库的名称集合。
        /// </summary>
        /// <returns></returns>
        public List<WareHouseName4DDL> GetWareHouseName4Select()
        {
            // No database ID is passed, so this call works even on an instance built with the
            // parameterless constructor.
            return commonMethod.GetWareHouse4Select();
        }

        /// <summary>
        /// 获取用户权限范围内的仓库的名称集合。
        /// </summary>
        /// <param name="userID">用户ID</param> 
        /// <returns></returns>
        public List<WareHouseName4DDL> GetUserPermissionWareHouse(string userID)
        {
            // Also independent of dataBaseID; the permission lookup is keyed only on the user ID.
            return commonMethod.GetUserPermissionWareHouse(userID);
        }

        /// <summary>
        /// 获取用户权限范围内的委托方信息集合。
        /// </summary>
        /// <param name="userID">用户ID</param> 
        /// <returns></returns>
        public List<Owner4DDL> GetUserPermissionOwner(string userID)
        {
            // Like the warehouse permission lookup, this one needs no database ID or PubParasInfo.
            return commonMethod.GetUserPermissionOwner(userID);
        }

        /// <summary>
        /// 通过package_id获取得到以包装号为查询条件的单位集合。
        /// </summary>
        /// <param name="packID"></param> 
        /// <returns></returns>
        public List<UomList> GetUomListByPackID(string packID)
        {
            // Unit list for one pack, read from the current warehouse database.
            return commonMethod.GetUomListByPackID(packID, dataBaseID[0]);
        }

        /// <summary>
        /// GetPreferenceValueByID
        /// </summary>
        /// <param name="preferenceID"></param> 
        /// <returns></returns>
        public List<PreferenceValueInfo> GetPreferenceValueByID(string preferenceID)
        {
            // Keyed only on the preference ID; no database ID is passed.
            return commonMethod.GetPreferenceValueByID(preferenceID);
        }

        /// <summary>
        /// GetCartonGroup4Select
        /// </summary>
        /// <returns></returns>
        public List<CartonGroup4DDL> GetCartonGroup4Select()
        {
            // Reads the carton groups from the current warehouse database.
            return commonMethod.GetCartonGroup4Select(this.dataBaseID[0]);
        }

        /// <summary>
        /// GetReceiptValidation4Select
        /// </summary>
        /// <returns></returns>
        public List<ReceiptValidation4DDL> GetReceiptValidation4Select()
        {
            // Reads the receipt validation entries from the current warehouse database.
            return commonMethod.GetReceiptValidation4Select(this.dataBaseID[0]);
        }
        /// <summary>
        /// GetAvailableQty
        /// </summary>
        /// <returns></returns>
        public decimal GetAvailableQty(string ownerID, string skuID)
        {
            // The quantity is whatever the data-access layer computes for this owner and SKU in
            // the current database; no adjustment is made here.
            return commonMethod.GetAvailableQty(ownerID, skuID, this.dataBaseID[0]);
        }


        /// <summary>
        /// GetCycleCountRule4Select
        /// </summary>
        /// <returns></returns>
        public List<CycleCountRule4DDL> GetCycleCountRule4Select()
        {
            // Reads the cycle count rules from the current warehouse database.
            return commonMethod.GetCycleCountRule4Select(this.dataBaseID[0]);
        }

        /// <summary>
        /// GetLotTemplate4Select
        /// </summary>
        /// <returns></returns>
        public List<LotTemplate4DDL> GetLotTemplate4Select()
        {
            // Reads the lot templates from the current warehouse database.
            return commonMethod.GetLotTemplate4Select(this.dataBaseID[0]);
        }


        /// <summary>
        /// 获得所有lot 属性字段名称
        /// </summary>
        /// <returns></returns>
        public List<FieldNameInfo> GetFieldNameByTableName(string TableName)
        {
            // The table name is passed through as given to the data-access layer with the current
            // database ID.
            return commonMethod.GetFieldNameByTableName(TableName, this.dataBaseID[0]);
        }

        /// <summary>
        /// 根据SKUID ,OWNERID 得到属性
        /// </summary>
        /// <returns></returns>
        public LotTemplateInfo GetAttributeInfoBySkuID(string SkuID, string OwnerID)
        {
            // The SKU and owner pair selects the lot template attributes in the current database.
            LotTemplateInfo attInfo = commonMethod.GetAttributeInfoBySkuID(SkuID, OwnerID, dataBaseID[0]);
            return attInfo;
        }

        /// <summary>
        /// 通过GroupID得到大类属性
        /// </summary>
        /// <returns></returns>
        public List<LotAttributeCodeInfo> GetLotAttributCodeByGroupID(string groupID)
        {
            // Attribute codes for one group, from the current database.
            List<LotAttributeCodeInfo> lotAttributeCodeInfoList = commonMethod.GetLotAttributCodeByGroupID(groupID, this.dataBaseID[0]);
            return lotAttributeCodeInfoList;
        }


        /// <summary>
        /// 根据sql语句查询是否能通过
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public string SqlAnalyse(string strSql)
        {

            // The caller's SQL text is handed unchanged to the data-access layer to run against
            // the current database. The string that layer returns becomes the result.
            return commonMethod.SqlAnalyse(strSql, this.dataBaseID[0]);
        }
        #endregion
        #endregion

        #region 生成库位

        /// <summary>
        /// 生成库位
        /// </summary>
        /// <param name="createLocation"></param>
        /// <param name="Location"></param>
        /// <returns></returns>
        public string CreatedLocation(CreatedLocationinfo createLocation, LocationInfo Location)
        {
            // Stays empty when every location is inserted and committed; otherwise it holds the
            // exception message.
            string strResult = string.Empty;
            //生成所有LocationID
            List<string> LoIdlist = new List<string>();
            // Every location ID is generated in memory before the connection opens. An exception
            // here, such as a non-numeric bound in a numeric field, escapes the method, because
            // the try block has not begun yet.
            LoIdlist = this.GetTotalLocatinIDs(createLocation);
            // A location data-access object is made for each call rather than kept in a static
            // field.
            ILocationDA locationda = DataAccess.CreateLocationDA();

            // The DataBase object and the transaction are passed to both the uniqueness check and
            // the insert, so they run on the same connection.
            DataBase data = new DataBase();
            DbConnection conn = data.connection;
            conn.Open();
            // One transaction covers every generated location, so either all of them are saved or
            // none are.
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                // If the generated list is empty, for example when LocationLength is outside one
                // to five, the loop does nothing and an empty transaction is committed.
                for (int i = 0; i < LoIdlist.Count; i++)
                {
                    // Every generated location is a fresh copy of the template. UpdatedBy is taken
                    // from the template's CreatedBy and UpdatedDate is set to the current time;
                    // only Loc differs between copies.
                    LocationInfo LocationInfo = new LocationInfo();
                    LocationInfo.Abc = Location.Abc;
                    LocationInfo.CheckDig = Location.CheckDig;
                    LocationInfo.CreatedBy = Location.CreatedBy;
                    LocationInfo.CreatedDate = Location.CreatedDate;
                    LocationInfo.Cube = Location.Cube;
                    LocationInfo.CubicCapacity = Location.CubicCapacity;
                    LocationInfo.FootPrint = Location.FootPrint;
                    LocationInfo.Height = Location.Height;
                    LocationInfo.IsActive = Location.IsActive;
                    LocationInfo.IsLoseID = Location.IsLoseID;
                    LocationInfo.IsMultiLot = Location.IsMultiLot;
                    LocationInfo.IsMultiSku = Location.IsMultiSku;
                    LocationInfo.Length = Location.Length;
                    LocationInfo.LocCategory = Location.LocCategory;
                    LocationInfo.LocFlag = Location.LocFlag;
                    LocationInfo.LocHandling = Location.LocHandling;
                    LocationInfo.LocLevel = Location.LocLevel;
                    LocationInfo.LocTemplateID = Location.LocTemplateID;
                    LocationInfo.LocUsage = Location.LocUsage;
                    LocationInfo.LogicalLoc = Location.LogicalLoc;
                    LocationInfo.StackLimit = Location.StackLimit;
                    LocationInfo.Status = Location.Status;
                    LocationInfo.SystemCreated = Location.SystemCreated;
                    LocationInfo.UpdatedBy = Location.CreatedBy;
                    LocationInfo.UpdatedDate = System.DateTime.Now;
                    LocationInfo.WeightCapacity = Location.WeightCapacity;
                    LocationInfo.Width = Location.Width;
                    LocationInfo.XCoord = Location.XCoord;
                    LocationInfo.YCoord = Location.YCoord;
                    LocationInfo.ZCoord = Location.ZCoord;
                    LocationInfo.ZoneID = Location.ZoneID;
                    LocationInfo.Loc = LoIdlist[i];
                    // When the check returns true, the F2330_001 alert is raised with the location
                    // ID. It reads pubParasInfo.UserLanguage, so the instance must have been built
                    // from PubParasInfo.
                    if (locationda.CheckLocationIDUnique(data, trans, LocationInfo.Loc, this.dataBaseID[0]))//检查主键是否重复
                    {
                        WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F2330_001", pubParasInfo.UserLanguage, new List<string> { LocationInfo.Loc });
                    }
                    // Any exception raised by the check, the alert or this insert lands in the
                    // catch block, which rolls back every location inserted earlier in the loop.
                    locationda.InsertLocation(data, trans, LocationInfo, this.dataBaseID[0]);
                }

                // The commit happens only after all inserts have run.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // The message is returned to the caller, and the full exception is passed to the
                // shared error handler after the rollback.
                strResult = ex.Message;
                trans.Rollback();
                // 写入错误文件
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                // The connection is closed in finally, so it closes on success and on failure
                // alike.
                conn.Close();
            }

            return strResult;
        }

        /// <summary>
        /// 获取所有库位信息字段
        /// </summary>
        /// <param name="createLocation"></param>
        /// <returns></returns>
        private List<string> GetTotalLocatinIDs(CreatedLocationinfo createLocation)
        {
            // Builds the Cartesian product of up to five field value lists, with the first field
            // changing slowest. For example, LocationLength 2, field 1 alpha "A" to "B" of length
            // 1, field 2 numeric 1 to 3 of length 2 and separator "-" give A-01, A-02, A-03, B-01,
            // B-02, B-03. The total count is the product of the list sizes.
            List<string> myresult = new List<string>();
            // The separator goes only between fields, never at the start or end. With one field it
            // is not used at all.
            string attribute = createLocation.SeperatorChar;

            // Only the fields up to LocationLength are read. Any other LocationLength value
            // matches no branch and returns an empty list.
            if (createLocation.LocationLength == 1)
            {
                List<string> Field1list = new List<string>();
                // Bounds and type are upper-cased, so lower-case alpha bounds such as "a" to "c"
                // produce the same IDs as "A" to "C".
                Field1list = GetEveryFieldLocString(createLocation.Field1BeginStr.ToUpper(),
                    createLocation.Field1EndStr.ToUpper(),
                    createLocation.Field1Length,
                    createLocation.Field1Type.ToUpper());//字段1 全部组合库位
                for (int i = 0; i < Field1list.Count; i++)
                {
                    // With one field, the field values themselves are the location IDs.
                    myresult.Add(Field1list[i]);
                }
            }
            else if (createLocation.LocationLength == 2)
            {
                List<string> Field1list = new List<string>();
                List<string> Field2list = new List<string>();
                // Each field's list is built once, before the nested loops, rather than inside
                // them.
                Field1list = GetEveryFieldLocString(createLocation.Field1BeginStr.ToUpper(),
                    createLocation.Field1EndStr.ToUpper(),
                    createLocation.Field1Length,
                    createLocation.Field1Type.ToUpper());//字段1 全部组合库位
                Field2list = GetEveryFieldLocString(createLocation.Field2BeginStr.ToUpper(),
                    createLocation.Field2EndStr.ToUpper(),
                    createLocation.Field2Length,
                    createLocation.Field2Type.ToUpper());//字段2 全部组合库位

                // If either list is empty the nested loop adds nothing, so the whole result is
                // empty.
                for (int i = 0; i < Field1list.Count; i++)
                {
                    for (int j = 0; j < Field2list.Count; j++)
                    {
                        // For instance field values "A" and "01" with separator "-" give "A-01".
                        myresult.Add(Field1list[i] + attribute + Field2list[j]);
                    }
                }
            }
            else if (createLocation.LocationLength == 3)
            {
                List<string> Field1list = new List<string>();
                List<string> Field2list = new List<string>();
                List<string> Field3list = new List<string>();
                // Three fields are expanded the same way; for example, 2, 3 and 4 values give 24
                // IDs.
                Field1list = GetEveryFieldLocString(createLocation.Field1BeginStr.ToUpper(),
                    createLocation.Field1EndStr.ToUpper(),
                    createLocation.Field1Length,
                    createLocation.Field1Type.ToUpper());//字段1 全部组合库位
                Field2list = GetEveryFieldLocString(createLocation.Field2BeginStr.ToUpper(),
                    createLocation.Field2EndStr.ToUpper(),
                    createLocation.Field2Length,
                    createLocation.Field2Type.ToUpper());//字段2 全部组合库位
                Field3list = GetEveryFieldLocString(createLocation.Field3BeginStr.ToUpper(),
                    createLocation.Field3EndStr.ToUpper(),
                    createLocation.Field3Length,
                    createLocation.Field3Type.ToUpper());//字段3 全部组合库位

                // The third field varies fastest, then the second, then the first.
                for (int i = 0; i < Field1list.Count; i++)
                {
                    for (int j = 0; j < Field2list.Count; j++)
                    {
                        for (int k = 0; k < Field3list.Count; k++)
                        {
                            // With separator "-", the values "A", "01" and "1" give "A-01-1".
                            myresult.Add(Field1list[i] + attribute + Field2list[j] + attribute + Field3list[k]);
                        }
                    }
                }
            }
            else if (createLocation.LocationLength == 4)
            {
                List<string> Field1list = new List<string>();
                List<string> Field2list = new List<string>();
                List<string> Field3list = new List<string>();
                List<string> Field4list = new List<string>();
                // Four fields are expanded in the same way; the ID count is the product of all
                // four list sizes.
                Field1list = GetEveryFieldLocString(createLocation.Field1BeginStr.ToUpper(),
                    createLocation.Field1EndStr.ToUpper(),
                    createLocation.Field1Length,
                    createLocation.Field1Type.ToUpper());//字段1 全部组合库位
                Field2list = GetEveryFieldLocString(createLocation.Field2BeginStr.ToUpper(),
                    createLocation.Field2EndStr.ToUpper(),
                    createLocation.Field2Length,
                    createLocation.Field2Type.ToUpper());//字段2 全部组合库位
                Field3list = GetEveryFieldLocString(createLocation.Field3BeginStr.ToUpper(),
                    createLocation.Field3EndStr.ToUpper(),
                    createLocation.Field3Length,
                    createLocation.Field3Type.ToUpper());//字段3 全部组合库位
                Field4list = GetEveryFieldLocString(createLocation.Field4BeginStr.ToUpper(),
                    createLocation.Field4EndStr.ToUpper(),
                    createLocation.Field4Length,
                    createLocation.Field4Type.ToUpper());//字段4 全部组合库位

                // The fourth field varies fastest and the first slowest.
                for (int i = 0; i < Field1list.Count; i++)
                {
                    for (int j = 0; j < Field2list.Count; j++)
                    {
                        for (int k = 0; k < Field3list.Count; k++)
                        {
                            for (int l = 0; l < Field4list.Count; l++)
                            {
                                // Three separators are inserted, one between each pair of adjacent
                                // fields.
                                myresult.Add(Field1list[i] + attribute + Field2list[j] + attribute + Field3list[k] + attribute + Field4list[l]);
                            }
                        }
                    }
                }
            }
            else if (createLocation.LocationLength == 5)
            {
                List<string> Field1list = new List<string>();
                List<string> Field2list = new List<string>();
                List<string> Field3list = new List<string>();
                List<string> Field4list = new List<string>();
                List<string> Field5list = new List<string>();
                // Five fields is the largest combination supported; more fields are never read.
                Field1list = GetEveryFieldLocString(createLocation.Field1BeginStr.ToUpper(),
                   createLocation.Field1EndStr.ToUpper(),
                   createLocation.Field1Length,
                   createLocation.Field1Type.ToUpper());//字段1 全部组合库位
                Field2list = GetEveryFieldLocString(createLocation.Field2BeginStr.ToUpper(),
                    createLocation.Field2EndStr.ToUpper(),
                    createLocation.Field2Length,
                    createLocation.Field2Type.ToUpper());//字段2 全部组合库位
                Field3list = GetEveryFieldLocString(createLocation.Field3BeginStr.ToUpper(),
                    createLocation.Field3EndStr.ToUpper(),
                    createLocation.Field3Length,
                    createLocation.Field3Type.ToUpper());//字段3 全部组合库位
                Field4list = GetEveryFieldLocString(createLocation.Field4BeginStr.ToUpper(),
                    createLocation.Field4EndStr.ToUpper(),
                    createLocation.Field4Length,
                    createLocation.Field4Type.ToUpper());//字段4 全部组合库位
                Field5list = GetEveryFieldLocString(createLocation.Field5BeginStr.ToUpper(),
                    createLocation.Field5EndStr.ToUpper(),
                    createLocation.Field5Length,
                    createLocation.Field5Type.ToUpper());//字段5 全部组合库位

                // The number of IDs grows as the product of five list sizes; for example, five
                // fields of 10 values each give 100,000 locations in one transaction.
                for (int i = 0; i < Field1list.Count; i++)
                {
                    for (int j = 0; j < Field2list.Count; j++)
                    {
                        for (int k = 0; k < Field3list.Count; k++)
                        {
                            for (int l = 0; l < Field4list.Count; l++)
                            {
                                for (int m = 0; m < Field5list.Count; m++)
                                {
                                    // Four separators join the five field values.
                                    myresult.Add(Field1list[i] + attribute + Field2list[j] + attribute + Field3list[k] + attribute + Field4list[l] + attribute + Field5list[m]);
                                }
                            }
                        }
                    }
                }
            }
            // Returns an empty list when LocationLength is not one to five.
            return myresult;
        }
        /// <summary>
        /// 获取每个字符串list
        /// 可以更具type(N,C)判断后获得(begin,end,length)所有值的list
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="length"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<string> GetEveryFieldLocString(string begin, string end, int length, string type)
        {
            // Any type outside the two switch cases cannot occur after the mapping below, so the
            // list is always replaced by one of the two generators.
            List<string> locationStrlist = new List<string>();
            // Only "ALPHA", in any case, selects the character path; every other value, including
            // empty, is treated as numeric.
            type = type.ToUpper() == "ALPHA" ? "C" : "N";

            switch (type)
            {
                case "N":
                    // Numeric bounds must parse as integers, or int.Parse throws a
                    // FormatException. The range is inclusive, and begin greater than end yields
                    // an empty list.
                    locationStrlist = GetLocStringField(int.Parse(begin), int.Parse(end), length);
                    break;
                case "C":
                    // Character bounds are expanded position by position, with length giving how
                    // many positions are used.
                    locationStrlist = GetLocStringField4Char(begin, end, length);
                    break;

            }

            return locationStrlist;
        }
        /// <summary>
        /// 获取C字符串（除了number)的list
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private List<string> GetLocStringField4Char(string begin, string end, int length)
        {
            // Each character position ranges on its own from begin[i] to end[i] in the order A to
            // Z, then 0 to 9. For example, begin "A1", end "B2", length 2 gives A1, A2, B1, B2.
            char[] Field1Begin = begin.ToCharArray();
            char[] Field1End = end.ToCharArray();
            List<char> Field1char = new List<char>();
            List<char> Field1char2 = new List<char>();

            // The loop follows the length of begin and reads end at the same index, so end must be
            // at least as long as begin or an index exception is thrown.
            for (int i = 0; i < Field1Begin.Length; i++)
            {
                Field1char.Add(Field1Begin[i]);
                Field1char2.Add(Field1End[i]);
            }

            List<List<int>> Fieldxxxxx = new List<List<int>>();
            // length must not exceed the length of begin, since positions past it are not in the
            // character lists.
            for (int i = 0; i < length; i++)
            {
                // A character outside A to Z and 0 to 9 maps to 0; a position from such a
                // character to itself yields one value 0, which converts back to an empty string.
                int begin1 = ExchangeLetter2Num(Field1char[i].ToString());
                int end1 = ExchangeLetter2Num(Field1char2[i].ToString());
                List<int> lis = new List<int>();
                // The range is inclusive. If a position's begin code is above its end code, that
                // position's list is empty, and so the whole result is empty.
                for (int j = begin1; j < end1 + 1; j++)
                {
                    lis.Add(j);
                }
                Fieldxxxxx.Add(lis);
            }

            List<string> locationStrlist = new List<string>();
            // Only lengths one to five are combined; any other length returns an empty list.
            switch (length)
            {
                case 1:
                    // A single position needs no combination, only conversion of codes back to
                    // characters.
                    locationStrlist = GetLocStringField(Fieldxxxxx[0]);
                    break;
                case 2:
                    locationStrlist = GetLocStringField(Fieldxxxxx[0], Fieldxxxxx[1]);
                    break;
                case 3:
                    locationStrlist = GetLocStringField(Fieldxxxxx[0], Fieldxxxxx[1], Fieldxxxxx[2]);
                    break;
                case 4:
                    locationStrlist = GetLocStringField(Fieldxxxxx[0], Fieldxxxxx[1], Fieldxxxxx[2], Fieldxxxxx[3]);
                    break;
                case 5:
                    locationStrlist = GetLocStringField(Fieldxxxxx[0], Fieldxxxxx[1], Fieldxxxxx[2], Fieldxxxxx[3], Fieldxxxxx[4]);
                    break;
            }

            return locationStrlist;
        }
        /// <summary>
        /// 获取N字符串的list
        /// </summary>
        /// <param name="beginNum"></param>
        /// <param name="endNum"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private List<string> GetLocStringField(int beginNum, int endNum, int length)
        {
            //单个字段
            List<string> Field1list = new List<string>();
            // Inclusive range with zero padding: begin 8, end 11, length 2 gives "08", "09", "10",
            // "11". Numbers with more digits than length are kept whole, so 100 with length 2
            // stays "100".
            for (int i = beginNum; i < endNum + 1; i++)
            {
                Field1list.Add(FormatStrLength(i.ToString(), length));
            }
            return Field1list;
        }
        /// <summary>
        /// Left-pads str with "0" until it reaches length; a string already at or beyond that
        /// length is returned unchanged. For example, "7" with length 3 becomes "007".
        /// </summary>
        private string FormatStrLength(string str, int length)
        {
            if (str.Length < length)
            {
                int lengthZero = length - str.Length;
                for (int i = 0; i < lengthZero; i++)
                {
                    str = "0" + str;
                }
            }
            return str;
        }

        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <param name="Field1"></param>
        /// <returns></returns>
        private List<string> GetLocStringField(List<int> Field1)
        {
            // Converts each code back to its character with ExchangeNum2Letter, keeping the range
            // order.
            List<string> Field1list = new List<string>();
            for (int i = 0; i < Field1.Count; i++)
            {
                Field1list.Add(ExchangeNum2Letter(Field1[i]));
            }
            return Field1list;

        }

        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <param name="Field1"></param>
        /// <param name="Field2"></param>
        /// <returns></returns>
        private List<string> GetLocStringField(List<int> Field1, List<int> Field2)
        {
            // The first position changes slowest. Lists [1,2] and [28,29] give A1, A2, B1, B2.
            List<string> Field1list = new List<string>();
            for (int i = 0; i < Field1.Count; i++)
            {
                for (int j = 0; j < Field2.Count; j++)
                {
                    Field1list.Add(ExchangeNum2Letter(Field1[i]) + ExchangeNum2Letter(Field2[j]));
                }
            }
            return Field1list;

        }
        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <param name="Field1"></param>
        /// <param name="Field2"></param>
        /// <param name="Field3"></param>
        /// <returns></returns>
        private List<string> GetLocStringField(List<int> Field1, List<int> Field2, List<int> Field3)
        {
            // Three positions combine in the same nested order; the result has the product of the
            // three list sizes.
            List<string> Field1list = new List<string>();
            for (int i = 0; i < Field1.Count; i++)
            {
                for (int j = 0; j < Field2.Count; j++)
                {
                    for (int k = 0; k < Field3.Count; k++)
                    {
                        Field1list.Add(ExchangeNum2Letter(Field1[i]) + ExchangeNum2Letter(Field2[j]) + ExchangeNum2Letter(Field3[k]));
                    }
                }
            }
            return Field1list;
        }
        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <param name="Field1"></param>
        /// <param name="Field2"></param>
        /// <param name="Field3"></param>
        /// <param name="Field4"></param>
        /// <returns></returns>
        private List<string> GetLocStringField(List<int> Field1, List<int> Field2, List<int> Field3, List<int> Field4)
        {
            // Four positions combine in the same nested order, with the last position changing
            // fastest.
            List<string> Field1list = new List<string>();
            for (int i = 0; i < Field1.Count; i++)
            {
                for (int j = 0; j < Field2.Count; j++)
                {
                    for (int k = 0; k < Field3.Count; k++)
                    {
                        for (int l = 0; l < Field4.Count; l++)
                        {
                            Field1list.Add(ExchangeNum2Letter(Field1[i]) + ExchangeNum2Letter(Field2[j]) + ExchangeNum2Letter(Field3[k]) + ExchangeNum2Letter(Field4[l]));
                        }
                    }
                }
            }
            return Field1list;
        }
        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <param name="Field1"></param>
        /// <param name="Field2"></param>
        /// <param name="Field3"></param>
        /// <param name="Field4"></param>
        /// <param name="Field5"></param>
        /// <returns></returns>
        private List<string> GetLocStringField(List<int> Field1, List<int> Field2, List<int> Field3, List<int> Field4, List<int> Field5)
        {
            // Five positions is the largest number combined; the last list varies fastest.
            List<string> Field1list = new List<string>();
            for (int i = 0; i < Field1.Count; i++)
            {
                for (int j = 0; j < Field2.Count; j++)
                {
                    for (int k = 0; k < Field3.Count; k++)
                    {
                        for (int l = 0; l < Field4.Count; l++)
                        {
                            for (int l2 = 0; l2 < Field5.Count; l2++)
                            {
                                Field1list.Add(ExchangeNum2Letter(Field1[i]) + ExchangeNum2Letter(Field2[j]) + ExchangeNum2Letter(Field3[k]) + ExchangeNum2Letter(Field4[l]) + ExchangeNum2Letter(Field5[l2]));
                            }
                        }
                    }
                }
            }
            return Field1list;

        }

        /// <summary>
        /// 字母转换成数字
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        private int ExchangeLetter2Num(string letter)
        {
            // Maps A to Z onto 1 to 26 and 0 to 9 onto 27 to 36, so digits come after letters. A
            // range from "Y" to "1" therefore runs Y, Z, 0, 1. Input is upper-cased first; any
            // other string gives 0.
            int num = 0;
            switch (letter.ToUpper())
            {
                case "A": num = 1;
                    break;
                case "B": num = 2;
                    break;
                case "C": num = 3;
                    break;
                case "D": num = 4;
                    break;
                case "E": num = 5;
                    break;
                case "F": num = 6;
                    break;
                case "G": num = 7;
                    break;
                case "H": num = 8;
                    break;
                case "I": num = 9;
                    break;
                case "J": num = 10;
                    break;
                case "K": num = 11;
                    break;
                case "L": num = 12;
                    break;
                case "M": num = 13;
                    break;
                case "N": num = 14;
                    break;
                case "O": num = 15;
                    break;
                case "P": num = 16;
                    break;
                case "Q": num = 17;
                    break;
                case "R": num = 18;
                    break;
                case "S": num = 19;
                    break;
                case "T": num = 20;
                    break;
                case "U": num = 21;
                    break;
                case "V": num = 22;
                    break;
                case "W": num = 23;
                    break;
                case "X": num = 24;
                    break;
                case "Y": num = 25;
                    break;
                case "Z": num = 26;
                    break;
                // Digits continue after Z, so "0" is 27 and "9" is 36.
                case "0": num = 27;
                    break;
                case "1": num = 28;
                    break;
                case "2": num = 29;
                    break;
                case "3": num = 30;
                    break;
                case "4": num = 31;
                    break;
                case "5": num = 32;
                    break;
                case "6": num = 33;
                    break;
                case "7": num = 34;
                    break;
                case "8": num = 35;
                    break;
                case "9": num = 36;
                    break;
            }
            return num;

        }
        /// <summary>
        ///  数字转换字母 
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string ExchangeNum2Letter(int num)
        {
            // Inverse of ExchangeLetter2Num: 1 to 26 give A to Z and 27 to 36 give 0 to 9. Any
            // other number, including 0, gives an empty string.
            string letteristr = string.Empty;
            switch (num.ToString())
            {
                case "1": letteristr = "A";
                    break;
                case "2": letteristr = "B";
                    break;
                case "3": letteristr = "C";
                    break;
                case "4": letteristr = "D";
                    break;
                case "5": letteristr = "E";
                    break;
                case "6": letteristr = "F";
                    break;
                case "7": letteristr = "G";
                    break;
                case "8": letteristr = "H";
                    break;
                case "9": letteristr = "I";
                    break;
                case "10": letteristr = "J";
                    break;
                case "11": letteristr = "K";
                    break;
                case "12": letteristr = "L";
                    break;
                case "13": letteristr = "M";
                    break;
                case "14": letteristr = "N";
                    break;
                case "15": letteristr = "O";
                    break;
                case "16": letteristr = "P";
                    break;
                case "17": letteristr = "Q";
                    break;
                case "18": letteristr = "R";
                    break;
                case "19": letteristr = "S";
                    break;
                case "20": letteristr = "T";
                    break;
                case "21": letteristr = "U";
                    break;
                case "22": letteristr = "V";
                    break;
                case "23": letteristr = "W";
                    break;
                case "24": letteristr = "X";
                    break;
                case "25": letteristr = "Y";
                    break;
                case "26": letteristr = "Z";
                    break;
                // 27 maps back to the digit "0", matching the letter-to-number table.
                case "27": letteristr = "0";
                    break;
                case "28": letteristr = "1";
                    break;
                case "29": letteristr = "2";
                    break;
                case "30": letteristr = "3";
                    break;
                case "31": letteristr = "4";
                    break;
                case "32": letteristr = "5";
                    break;
                case "33": letteristr = "6";
                    break;
                case "34": letteristr = "7";
                    break;
                case "35": letteristr = "8";
                    break;
                case "36": letteristr = "9";
                    break;
            }
            return letteristr;
        }

        #endregion

        #region 导入参数化数据到数据库

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="ImportByData">导入数据集合</param>
        /// <param name="IsUpdate">是否需要取代已存在数据</param>
        /// <param name="dataName">数据类型</param>
        /// <returns>返回导入结果字符串</returns>
        public string ImportByData(string[][] ImportByData, string dataName, string IsUpdate, WMS6.DataEntity.PubParasInfo pubParasInfo)
        {
            // Chooses the importer by the upper-cased data name and builds that entity's BLL from
            // the pubParasInfo argument, not from the field. dataName must not be null.
            switch (dataName.ToUpper())
            {
                // Master-data imports such as customer receive the IsUpdate flag, which is
                // documented as whether existing data may be replaced.
                case "CUSTOMER":
                    CustomerBLL customerBLL = new CustomerBLL(pubParasInfo);
                    return customerBLL.CustomerImportByData(ImportByData, IsUpdate);
                case "CARRIER":
                    CarrierBLL carrierBLL = new CarrierBLL(pubParasInfo);
                    return carrierBLL.CarrierImportByData(ImportByData, IsUpdate);
                case "BILLINGENTITY":
                    BillingEntityBLL billingEntityBLL = new BillingEntityBLL(pubParasInfo);
                    return billingEntityBLL.BillingImportByData(ImportByData, IsUpdate);
                case "VENDOR":
                    VendorBLL vendorBLL = new VendorBLL(pubParasInfo);
                    return vendorBLL.VendorImportByData(ImportByData, IsUpdate);
                case "SKU":
                    SkuBLL skuBLL = new SkuBLL(pubParasInfo);
                    return skuBLL.SkuImportByData(ImportByData, IsUpdate);
                case "LOCATION":
                    LocationBLL locationBLL = new LocationBLL(pubParasInfo);
                    return locationBLL.LocImportByData(ImportByData, IsUpdate);
                // Detail imports such as receipt detail take only the rows; IsUpdate is not passed
                // to them.
                case "RECEIPTDETAIL":
                    ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL(pubParasInfo);
                    return receiptDetailBLL.AsnDetailImportByData(ImportByData);
                case "SHIPPINGORDERDETAIL":
                    OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
                    return orderDetailBLL.ShippingOrderDetailImportByData(ImportByData);
                // The owner import is handled by the trade partner BLL and receives IsUpdate.
                case "OWNER":
                    TradePartnerBLL tradePartnerBLL = new TradePartnerBLL(pubParasInfo);
                    return tradePartnerBLL.OwnerImportByData(ImportByData, IsUpdate);
                case "ALTERNATESKU":
                    AlternateSkuBLL alternateSkuBLL = new AlternateSkuBLL(pubParasInfo);
                    return alternateSkuBLL.AlternateSkuImportByData(ImportByData, IsUpdate);
                case "PURCHASEORDERDETAIL":
                    PurchaseOrderDetailBLL purchaseOrderDetailBLL = new PurchaseOrderDetailBLL(pubParasInfo);
                    return purchaseOrderDetailBLL.purchaseOrderDetailImportByData(ImportByData);
                case "MOVEMENTDETAIL":
                    MovementDetailBLL movementDetailBLL = new MovementDetailBLL(pubParasInfo);
                    return movementDetailBLL.MovementDetailImportByData(ImportByData);
                case "DISTRIBUTIONRANGE":
                    DistributionRangeBLL disRangeBLL = new DistributionRangeBLL(pubParasInfo);
                    return disRangeBLL.DistributionRangeImportByData(ImportByData);
                // Order tracking rows go to the orders BLL rather than a detail BLL.
                case "ORDERTRACKING":
                    OrdersBLL orderBLL = new OrdersBLL(pubParasInfo);
                    return orderBLL.OrderTrackingImportByData(ImportByData);
                case "SHIPPINGCONTAINERDETAIL":
                    ShipmentContainerBLL shipmentContainerDetailBLL = new ShipmentContainerBLL(pubParasInfo);
                    return shipmentContainerDetailBLL.ShippingContainerDetailImportByData(ImportByData);
                case "LPN":
                    LpnBLL lpnBLL = new LpnBLL(pubParasInfo);
                    return lpnBLL.LPNImportByData(ImportByData);
                // An unknown data name returns a fixed message string instead of throwing.
                default:
                    return "未找到合适的数据导入地址!";
            }
        }

        /// <summary>
        /// 根据dataset导入送货单和要货单
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dataName"></param>
        /// <returns></returns>
        public string ImportByDataSet(DataSet ds, string dataName, WMS6.DataEntity.PubParasInfo pubParasInfo)
        {
            // Works like ImportByData but passes a whole DataSet. Only the two names below are
            // recognised, matched after upper-casing.
            switch (dataName.ToUpper())
            {
                case "SHIPPINGORDER":
                    OrdersBLL orderBLL = new OrdersBLL(pubParasInfo);
                    return orderBLL.ImportByDataSet(ds);
                case "SALESORDERDETAIL":
                    SalesOrderBLL salesBLL = new SalesOrderBLL(pubParasInfo);
                    return salesBLL.ImportByDataSet(ds);
                // Unknown names get the same fixed message as in ImportByData.
                default:
                    return "未找到合适的数据导入地址!";
            }
        }

        #endregion

        #region 可视化库位

        /// <summary>
        /// 获取所有可视化库位信息
        /// </summary>
        /// <param name="VisualLocQuery"></param>
        /// <returns></returns>
        public List<VisualLocationInfo> GetAllVisualLocationInfo(VisualLocationQueryEntity VisualLocQuery)
        {
            // Builds one equality condition for each non-empty filter; empty or null filters add
            // nothing. The table prefixes L, LLL and ISL must match the aliases in the data-access
            // query.
            List<string> strQueryConditionlist = new List<string>();
            // Each single quote in the value is doubled so the value stays inside its SQL string
            // literal; for example O'B becomes O''B.
            if (!string.IsNullOrEmpty(VisualLocQuery.Loc)) { strQueryConditionlist.Add(" L.Loc ='" + VisualLocQuery.Loc.Replace("'", "''") + "'"); }
            if (!string.IsNullOrEmpty(VisualLocQuery.Lot)) { strQueryConditionlist.Add(" LLL.Lot ='" + VisualLocQuery.Lot.Replace("'", "''") + "'"); }
            if (!string.IsNullOrEmpty(VisualLocQuery.Lpn)) { strQueryConditionlist.Add(" LLL.LPN_ID ='" + VisualLocQuery.Lpn.Replace("'", "''") + "'"); }
            if (!string.IsNullOrEmpty(VisualLocQuery.OwnerID)) { strQueryConditionlist.Add(" ISL.Owner_ID ='" + VisualLocQuery.OwnerID.Replace("'", "''") + "'"); }
            if (!string.IsNullOrEmpty(VisualLocQuery.SkuID)) { strQueryConditionlist.Add(" ISL.SKU_ID ='" + VisualLocQuery.SkuID.Replace("'", "''") + "'"); }
            if (!string.IsNullOrEmpty(VisualLocQuery.Status)) { strQueryConditionlist.Add(" L.STATUS ='" + VisualLocQuery.Status.Replace("'", "''") + "'"); }
            if (!string.IsNullOrEmpty(VisualLocQuery.ZoneID)) { strQueryConditionlist.Add(" L.ZONE_ID ='" + VisualLocQuery.ZoneID.Replace("'", "''") + "'"); }

            // The condition list and the current database ID are handed on together; how the
            // conditions are combined is decided by the data-access call.
            string DataBasestr = this.dataBaseID[0];
            return commonMethod.GetAllVisualLocationInfo(strQueryConditionlist, DataBasestr);
        }

        #endregion

        #region 根据条码获取相对应的sku信息
        /// <summary>
        /// 根据条码获取相对应的sku信息
        /// </summary>
        /// <param name="barcode">条码</param>
        /// <returns></returns>

        public SkuInfo GetSkuByBarcode(string barcode)
        {
            // The SKU data-access object is created for each call; the stored PubParasInfo is
            // passed along with the barcode.
            ISkuDA skuDA = DataAccess.CreateSkuDA();
            return skuDA.GetSkuByBarcode(barcode, this.dataBaseID[0], this.pubParasInfo);
        }
        /// <summary>
        /// Same pattern as the barcode lookup, narrowed to one owner and returning every matching
        /// SKU.
        /// </summary>
        public List<SkuInfo> GetSkuInfosByOwnerIDAndBarCode(string ownerID, string barCode)
        {
            ISkuDA skuDA = DataAccess.CreateSkuDA();
            return skuDA.GetSkuInfosByOwnerIDAndBarCode(ownerID, barCode, this.dataBaseID[0], this.pubParasInfo);
        }
        #endregion

        #region 根据查询条件进行模糊检索//KEY是用于可查询的类型中返回Name属性
        /// <summary>   
        /// 根据查询条件进行模糊检索      
        /// </summary>   
        /// <param name="key">查询关键字</param>   
        /// <param name="key2">查询关键字2</param>   
        /// <param name="Type">查询类型</param>   
        /// <returns>查询结果</returns> 
        public DataSet SearchDataByKey(string key, string key2,string Type)
        {
            // Both keys, the type and the stored PubParasInfo go to the data-access search against
            // the current database.
            return commonMethod.SearchDataByKey(key, key2, Type, dataBaseID[0], pubParasInfo);         
        }
        #endregion

        #region SqlQuery 执行查询语句
            /// <summary>
        /// 执行查询语句
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="baseQuery"></param>
        /// <returns></returns>
        public DataSet SqlQuery(string sql, BaseQuery baseQuery)
        {
            // No database ID is added here; the target is decided by the BaseQuery passed in.
            return commonMethod.SqlQuery(sql, baseQuery);
        }
        #endregion

        #region GetSysCode4DDL
        /// <summary>
        /// GetSysCode4DDL
        /// </summary>
        /// <returns></returns>
        public List<SysCode4DDL> GetSysCode4DDL()
        {

            string DataBasestr = this.dataBaseID[0];
            // Needs pubParasInfo, since the user's language picks the code texts.
            return commonMethod.GetSysCode4DDL(this.pubParasInfo.UserLanguage, DataBasestr);
        }
        #endregion

        #region 获取库存库龄按照存储主体统计
        /// <summary>
        /// 获取库存库龄按照存储主体统计
        /// </summary>
        /// <param name="ownerID"></param>
        /// <returns></returns>
        public DataSet GetInvSkuQtyByOwnerID( string ownerID)
        {

            // The owner ID is passed together with the current database ID.
            string DataBasestr = this.dataBaseID[0];
            return commonMethod.GetInvSkuQtyByOwnerID(ownerID, DataBasestr);
        }
        #endregion

        #region GetInitGridViewInfoByQueryEntity
        /// <summary>
        /// 根据查询条件获得GridView初始化集合信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetInitGridViewInfoByQueryEntity(InitGridviewQueryEntity initGridviewQuery)
        {
            // A null query entity returns null without touching the database.
            DataSet dataSet = null;
            if (null != initGridviewQuery)
            {
                List<string> sqlConditionStrList = new List<string>();
                if (!string.IsNullOrEmpty(initGridviewQuery.FunctionID))
                {
                    // The value is appended straight after the column name with no operator or
                    // quoting, so the value must itself supply the comparison text.
                    sqlConditionStrList.Add(" FL.MENU_STRING " + initGridviewQuery.FunctionID);
                }
                if (!string.IsNullOrEmpty(initGridviewQuery.GridviewID))
                {
                    sqlConditionStrList.Add(" IG.GRIDVIEW_ID " + initGridviewQuery.GridviewID);
                }
                if (!string.IsNullOrEmpty(initGridviewQuery.FunctionName))
                {
                    sqlConditionStrList.Add(" T.[TEXT] " + initGridviewQuery.FunctionName);
                }
                if (!string.IsNullOrEmpty(initGridviewQuery.FunctionGroupName))
                {
                    sqlConditionStrList.Add(" T2.[TEXT] " + initGridviewQuery.FunctionGroupName);
                }

                // The data-access call receives both the built condition list and the whole query
                // entity.
                IInitGridviewDA initGridviewDA = DataAccess.CreateInitGridviewDA();

                dataSet = initGridviewDA.GetInitGridViewInfoByQueryEntity(sqlConditionStrList, initGridviewQuery, dataBaseID[0]);
            }
            return dataSet;

        }


        /// <summary>
        /// 根据查询条件获得GridView初始化集合信息
        /// </summary>
        /// <returns></returns>
        public List<InitGridviewInfo> GetInitGridviewInfos(string functionID, string gridviewID)
        {
            // Unlike the query-entity version, this looks the rows up directly by the function and
            // grid view IDs.
            IInitGridviewDA initGridviewDA = DataAccess.CreateInitGridviewDA();
            return initGridviewDA.GetInitGridviewByID(functionID, gridviewID, this.dataBaseID[0]);
        }

        #endregion

        #region GetCustGridviewInfoByQueryEntity
        /// <summary>
        /// 根据查询条件获得自定义GridView集合信息
        /// </summary>
        /// <returns></returns>
        public List<CustGridviewInfo> GetCustGridviewInfos(string functionID, string gridviewID)
        {
            // Custom layouts are read together with the stored PubParasInfo.
            ICustGridviewDA custGridviewDA = DataAccess.CreateCustGridviewDA();
            return custGridviewDA.GetCustGridviewInfos(functionID, gridviewID, this.dataBaseID[0], this.pubParasInfo);
        }
        #endregion

        #region InsertCustGridviewInfos
        /// <summary>
        /// 插入自定义CustGridview
        /// </summary>
        /// <returns></returns>
        public string InsertCustGridviewInfos(List<CustGridviewInfo> custGridviewInfo)
        {
            // Stays 0 unless the insert returns a count, so a failure anywhere makes the method
            // return an empty string.
            int returnResult = 0;
            string functionIDgisrviewIDstr = string.Empty;
            DataBase data = new DataBase();
            DbConnection conn = data.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            // The delete and the insert share one transaction, so a saved layout is replaced as a
            // whole or left as it was.
            try
            {
                // Only the first entry's FunctionID and GirdviewID choose the rows to delete. An
                // empty list throws inside the try, is rolled back and returns "".
                ICustGridviewDA custGridviewDA = DataAccess.CreateCustGridviewDA();
                //删除Cust_gridview表中功能代码和GridView代码相同的值。
                custGridviewDA.DeleteCustGridview(data, trans, custGridviewInfo[0].FunctionID,
                    custGridviewInfo[0].GirdviewID, dataBaseID[0], pubParasInfo);

                // The insert count decides the result below; a count of zero means an empty string
                // is returned even after a commit.
                returnResult = custGridviewDA.InsertCustGridview(data, trans, custGridviewInfo, this.dataBaseID[0], this.pubParasInfo);
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                // 写入错误文件
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            // On success the result is the first entry's function ID and grid view ID joined by a
            // space, for example "F1 GV1".
            if (returnResult > 0)
            {
                functionIDgisrviewIDstr = custGridviewInfo[0].FunctionID + " " + custGridviewInfo[0].GirdviewID;
            }
            else
            {
                functionIDgisrviewIDstr = "";
            }
            return functionIDgisrviewIDstr;
        }
        #endregion

        #region DeleteCustGridviewInfos
        /// <summary>
        /// 删除自定义CustGridview
        /// </summary>
        /// <returns></returns>
        public string DeleteCustGridviewInfos(string functionID, string gridviewID)
        {
            // Unlike InsertCustGridviewInfos, this runs without an explicit transaction and joins
            // the IDs with a comma.
            string retStr = string.Empty;
            ICustGridviewDA custGridviewDA = DataAccess.CreateCustGridviewDA();

            int result = custGridviewDA.DeleteCustGridview(functionID, gridviewID, this.dataBaseID[0], this.pubParasInfo);
            // A positive deleted-row count returns "functionID,gridviewID"; zero or a negative
            // count returns "".
            if (result > 0)
            {
                retStr = functionID + "," + gridviewID;
            }
            else
            {
                retStr = "";
            }
            return retStr;
        }
        #endregion

        #region 根据功能菜单和GV关联表ID获得GridView显示信息
        /// <summary>
        /// 根据功能菜单和GV关联表ID获得GridView显示信息
        /// </summary>
        /// <param name="functionID">功能菜单ID</param>
        /// <param name="gridviewID">GV关联表ID</param>
        /// <returns></returns>
        public DataSet GetShowGridviewInfo(string functionID, string gridviewID)
        {
            // The stored PubParasInfo is passed with both IDs to the data-access call.
            DataSet retDataSet = commonMethod.GetShowGridviewInfo(functionID, gridviewID, this.dataBaseID[0], this.pubParasInfo);

            return retDataSet;
        }
        #endregion


        /// <summary>
        /// 获得所有系统设置信息
        /// </summary>
        /// <returns></returns>
        public List<AppSettingInfo> GetAllAppSettingInfo()
        {
            // Reads every application setting without a database ID, so any instance can call it.
            return appSettingDA.GetAllAppSetting();
        }

        #region 根据生成代码表生成LPN
        /// <summary>
        /// 根据生成代码表生成LPN
        /// </summary>
        /// <returns></returns>
        public string LpnGenerateByGenerateType(LPNGenParams lpnGenParams)
        {
            // Only the generate type "VELDEZA", compared after upper-casing, has a generator. Any
            // other type returns a fixed message string, and a null type throws.
            string retStr = string.Empty;
            LPNGenerate lpn = new LPNGenerate();
            switch (lpnGenParams.GenerateType.ToUpper())
            {
                case "VELDEZA":
                    // The generator receives the stored PubParasInfo and the current database ID.
                    retStr = lpn.VeldeZaLpnGenerate(lpnGenParams, pubParasInfo, dataBaseID[0]);
                    break;
                default:
                    retStr = "未找到与生成类型匹配的lpn生成方法,请核对！";
                    break;
            }
            return retStr;
        }
        #endregion

        #region  更新UDF数据
        /// <summary>
        /// 更新UDF数据，并获得成功、失败的KeyID（ASN_ID，BATCH_ID）
        /// </summary>
        /// <param name="ID">入库单ID或者关单ID</param>
        /// <param name="udfInfo">UDF实体</param>
        /// <param name="strType">UDF类型，ASN-入库单，BATCH-关单</param>
        /// <returns></returns>
        public string UpdateUDF(string ID, UDFInfo udfInfo, string strType)
        {
            // Returns the passed ID when at least one row was updated. If no row changed or an
            // exception was logged, it returns an empty string, and the exception is not rethrown.
            string KeyID = string.Empty;
            try
            {
                // strType chooses which UDF is updated; per the parameter notes, ASN or BATCH.
                int count = commonMethod.UpdateUDF(ID, udfInfo, strType, this.dataBaseID[0], this.pubParasInfo);
                if (count > 0)
                    KeyID = ID;
            }
            catch (Exception ex)
            {
                // 写入错误文件
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            return KeyID;
        }
        #endregion

        #region 获取库存关联订单
        /// <summary>
        /// 获取库存关联订单
        /// </summary>
        /// <param name="Type">订单类型（入库，出库）</param>
        /// <param name="skuID">商品ID</param>
        /// <param name="ownerID">货主ID</param>
        /// <param name="lot">批次号</param>
        /// <param name="loc">库位</param>
        /// <param name="lpn">LPN</param>
        /// <returns>返回订单ID</returns>
        public DataSet GetRelatedOrders(string Type, string skuID, string ownerID, string lot, string loc, string lpn)
        {
            // All six filters and the current database ID go unchanged to the data-access call.
            return commonMethod.GetRelatedOrders(Type, skuID, ownerID, lot, loc, lpn, this.dataBaseID[0]);
        }
        #endregion

        #region GetAuthorizedOwnerByUserID
        /// <summary>
        /// 获得用户OWNER信息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public List<OwnerInfo> GetAuthorizedOwnerByUserID(string userID)
        {
            // A fresh user-owner data-access object is used for this lookup against the current
            // database.
            IUserOwnerDA userOwner = DataAccess.CreateUserOwnerDA();
            List<OwnerInfo> retList=userOwner.GetAuthorizedOwnerByUserID(userID,dataBaseID[0]);
            return retList;        
        }
        #endregion

        #region GetSkuInfoByUserOwner
        /// <summary>
        /// 得到sku信息
        /// </summary>
        /// <returns></returns>

        public SkuInfo GetSkuInfoByUserOwner(string skuID, string userID)
        {
            // The SKU is read in the context of the user's owners, with the stored PubParasInfo
            // passed along.
            return commonMethod.GetSkuInfoByUserOwner(skuID, userID, this.dataBaseID[0], this.pubParasInfo);
        }
        #endregion

        #region 根据类型获取对应关联对象中的用户
        /// <summary>
        /// 根据类型获取对应关联对象中的用户
        /// </summary>
        /// <param name="Type">类型，货主（OWNER）,客户(CUSTOMER)，供应商（VENDOR）,承运商（CARRIER）,费用实体（BILLING_ENTITY）</param>
        /// <param name="entityID">相对应类型的ID</param>
        /// <returns></returns>
        public DataSet GetAuthorizationUserByType(string Type,string entityID)
        {
             // The type must match one of five exact, case-sensitive strings; any other value
             // returns null.
             DataSet dataSet = null;
             switch (Type)
             {
                 case "OWNER":      //货主
                     // Each branch reads the users linked to the given entity from the current
                     // database.
                     dataSet = userownerDA.GetAuthorizationUserByOwnerID(entityID,dataBaseID[0]);
                     break;
                 case "CUSTOMER":       //客户
                     dataSet =usercustomerDA.GetAuthorizationUserByCustomerID(entityID, dataBaseID[0]);
                     break;
                 case "VENDOR":         //供应商
                     dataSet = uservendorDA.GetAuthorizationUserByVendorID(entityID, dataBaseID[0]);
                     break;
                 case "CARRIER":        //承运商
                     dataSet = usercarrierDA.GetAuthorizationUserByCarrierID(entityID, dataBaseID[0]);
                     break;
                 case "BILLING_ENTITY":     //费用实体
                     dataSet = userbillingentityDA.GetAuthorizationUserByBillingentityID(entityID, dataBaseID[0]);
                     break;
             }
            return dataSet;
        }
        #endregion
        
        #region 根据类型更新对应关联对象中的用户
        /// <summary>
        /// 根据类型更新对应关联对象中的用户
        /// </summary>
        /// <param name="authorizationUser">授权用户字符串集合，用;分隔</param>
        /// <param name="Type">类型，货主（OWNER）,客户(CUSTOMER)，供应商（VENDOR）,承运商（CARRIER）,费用实体（BILLING_ENTITY）</param>
        /// <param name="entityID">相对应类型的ID</param>
        /// <returns>返回插入条数</returns>
        public int UpdateAuthorizationUserByType(string authorizationUser, string Type, string entityID)
        {
            // Stays -1 when the type matches none of the five values, or when the delete or insert
            // throws before a count is returned.
            int count = -1;
            string isdefault = string.Empty;
            // Each ';'-separated entry becomes one user link. "u1;u2" gives two entries, while an
            // empty string or a trailing ';' adds an empty entry.
            string[] strUsers = authorizationUser.Split(';');
            // The five branches use separate if statements, but the type can equal only one
            // string, so at most one branch runs.
            if (Type == "OWNER")
            {
                // When this check returns false, the F2210_003 alert is raised with the owner ID
                // in the user's language.
                if (!ownerDA.CheckTradePartnerIDUnique(entityID, this.dataBaseID[0]))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F2210_003", pubParasInfo.UserLanguage, new List<string> { entityID });
                }

                List<UserOwnerInfo> userOwnerInfoList = new List<UserOwnerInfo>();
                // Existing links are read from the global table, not the warehouse database, so
                // IsDefault flags can be carried over.
                List<UserOwnerInfo> userOwnerInfoList1 = userownerDA.GetUserOwnerInfoByOwnerIDandUserID(entityID, ConstUtils.CONST_GLOBAL_TABLE);//1.获得原来数据信息集合
                for (int i = 0; strUsers.Length > i; i++)
                {
                    // A user who was already linked keeps their IsDefault flag, and a new user
                    // gets "N". For example, an existing u1 with "Y" plus input "u1;u2" gives u1
                    // "Y" and u2 "N".
                    isdefault = "N";
                    if (userOwnerInfoList1 != null)
                    {
                        isdefault = "N";
                        foreach (UserOwnerInfo userInfo in userOwnerInfoList1)
                        {
                            if (strUsers[i] == userInfo.UserID)
                            {
                                isdefault = userInfo.IsDefault;
                                break;
                            }
                        }
                    }
                    // Both the created and the updated fields are set to the current user and
                    // time, since every link is rewritten.
                    UserOwnerInfo userOwnerInfo = new UserOwnerInfo();
                    userOwnerInfo.UserID = strUsers[i];
                    userOwnerInfo.OwnerID = entityID;
                    userOwnerInfo.IsDefault = isdefault;
                    userOwnerInfo.CreatedBy = pubParasInfo.UserID;
                    userOwnerInfo.CreatedDate = System.DateTime.Now;
                    userOwnerInfo.UpdatedBy = pubParasInfo.UserID;
                    userOwnerInfo.UpdatedDate = System.DateTime.Now;

                    userOwnerInfoList.Add(userOwnerInfo);
                }
                // All links for the owner are deleted and the new list inserted in one
                // transaction. A failure rolls back and leaves the old links in place.
                DataBase data = new DataBase();
                DbConnection conn = data.connection;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    //删除原来信息
                    userownerDA.DeleteUserOwnerByOwnerID(data, trans, entityID, ConstUtils.CONST_GLOBAL_TABLE);
                    //插入信息
                    count = userownerDA.InsertUserOwnerByOwnerID(data, trans, userOwnerInfoList, ConstUtils.CONST_GLOBAL_TABLE);

                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    // 写入错误文件
                    CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
                }
                finally
                {
                    conn.Close();
                }
            }
            // Same flow as the owner branch, checked against the customer table with the F2120_003
            // alert.
            if (Type == "CUSTOMER")
            {
                if (!customerDA.CheckCustomerIDUnique(entityID, this.dataBaseID[0]))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F2120_003", pubParasInfo.UserLanguage, new List<string> { entityID });
                }
                List<UserCustomerInfo> userCustomerInfoList = new List<UserCustomerInfo>();
                // Existing customer links are read from the global table so their IsDefault values
                // can be carried over.
                List<UserCustomerInfo> userCustomerInfoList1 = usercustomerDA.GetUserCustomerInfoByCustomerIDandUserID(entityID, ConstUtils.CONST_GLOBAL_TABLE);//1.获得原来数据信息集合
                for (int i = 0; strUsers.Length > i; i++)
                {
                    // Users not found among the existing links default to "N".
                    isdefault = "N";
                    if (userCustomerInfoList1 != null)
                    {
                        isdefault = "N";
                        foreach (UserCustomerInfo userInfo in userCustomerInfoList1)
                        {
                            if (strUsers[i] == userInfo.UserID)
                            {
                                isdefault = userInfo.IsDefault;
                                break;
                            }
                        }
                    }
                    UserCustomerInfo userCustomerInfo = new UserCustomerInfo();
                    userCustomerInfo.UserID = strUsers[i];
                    userCustomerInfo.CustomerID = entityID;
                    userCustomerInfo.IsDefault = isdefault;
                    userCustomerInfo.CreatedBy = pubParasInfo.UserID;
                    userCustomerInfo.CreatedDate = System.DateTime.Now;
                    userCustomerInfo.UpdatedBy = pubParasInfo.UserID;
                    userCustomerInfo.UpdatedDate = System.DateTime.Now;

                    userCustomerInfoList.Add(userCustomerInfo);
                }
                // The customer links are deleted and reinserted in one transaction; the returned
                // count is the number the insert reports.
                DataBase data = new DataBase();
                DbConnection conn = data.connection;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    //删除原来信息
                    usercustomerDA.DeleteUserCustomerByCustomerID(data, trans, entityID, ConstUtils.CONST_GLOBAL_TABLE);
                    //插入信息
                    count = usercustomerDA.InsertUserCustomerByCustomerID(data, trans, userCustomerInfoList, ConstUtils.CONST_GLOBAL_TABLE);

                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    // 写入错误文件
                    CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
                }
                finally
                {
                    conn.Close();
                }
            }
            // The vendor branch repeats the pattern, using the vendor check and the F2130_003
            // alert.
            if (Type == "VENDOR")
            {
                if (!vendorDA.CheckVendorIDUnique(entityID, this.dataBaseID[0]))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F2130_003", pubParasInfo.UserLanguage, new List<string> { entityID });
                }
                List<UserVendorInfo> userVendorInfoList = new List<UserVendorInfo>();
                // Existing vendor links are read from the global table.
                List<UserVendorInfo> userVendorInfoList1 = uservendorDA.GetUserVendorInfoByVendorIDandUserID(entityID, ConstUtils.CONST_GLOBAL_TABLE);//1.获得原来数据信息集合
                for (int i = 0; strUsers.Length > i; i++)
                {
                    // A vendor link keeps its earlier IsDefault value or starts at "N".
                    isdefault = "N";
                    if (userVendorInfoList1 != null)
                    {
                        isdefault = "N";
                        foreach (UserVendorInfo userInfo in userVendorInfoList1)
                        {
                            if (strUsers[i] == userInfo.UserID)
                            {
                                isdefault = userInfo.IsDefault;
                                break;
                            }
                        }
                    }
                    UserVendorInfo userVendorInfo = new UserVendorInfo();
                    userVendorInfo.UserID = strUsers[i];
                    userVendorInfo.VendorID = entityID;
                    userVendorInfo.IsDefault = isdefault;
                    userVendorInfo.CreatedBy = pubParasInfo.UserID;
                    userVendorInfo.CreatedDate = System.DateTime.Now;
                    userVendorInfo.UpdatedBy = pubParasInfo.UserID;
                    userVendorInfo.UpdatedDate = System.DateTime.Now;

                    userVendorInfoList.Add(userVendorInfo);
                }
                // The vendor links are replaced as a whole inside one transaction.
                DataBase data = new DataBase();
                DbConnection conn = data.connection;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    //删除原来信息
                    uservendorDA.DeleteUserVendorByVendorID(data, trans, entityID, ConstUtils.CONST_GLOBAL_TABLE);
                    //插入信息
                    count = uservendorDA.InsertUserVendorByVendorID(data, trans, userVendorInfoList, ConstUtils.CONST_GLOBAL_TABLE);

                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    // 写入错误文件
                    CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
                }
                finally
                {
                    conn.Close();
                }
            }
            // The carrier branch repeats the pattern, using the carrier check and the F2140_003
            // alert.
            if (Type == "CARRIER")
            {
                if (!carrierDA.CheckCarrierIDUnique(entityID, this.dataBaseID[0]))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F2140_003", pubParasInfo.UserLanguage, new List<string> { entityID });
                }
                List<UserCarrierInfo> userCarrierInfoList = new List<UserCarrierInfo>();
                // Existing carrier links are read from the global table.
                List<UserCarrierInfo> userCarrierInfoList1 = usercarrierDA.GetUserCarrierInfoByCarrierIDandUserID(entityID, ConstUtils.CONST_GLOBAL_TABLE);//1.获得原来数据信息集合
                for (int i = 0; strUsers.Length > i; i++)
                {
                    // A carrier link keeps its earlier IsDefault value or starts at "N".
                    isdefault = "N";
                    if (userCarrierInfoList1 != null)
                    {
                        isdefault = "N";
                        foreach (UserCarrierInfo userInfo in userCarrierInfoList1)
                        {
                            if (strUsers[i] == userInfo.UserID)
                            {
                                isdefault = userInfo.IsDefault;
                                break;
                            }
                        }
                    }
                    UserCarrierInfo userCarrierInfo = new UserCarrierInfo();
                    userCarrierInfo.UserID = strUsers[i];
                    userCarrierInfo.CarrierID = entityID;
                    userCarrierInfo.IsDefault = isdefault;
                    userCarrierInfo.CreatedBy = pubParasInfo.UserID;
                    userCarrierInfo.CreatedDate = System.DateTime.Now;
                    userCarrierInfo.UpdatedBy = pubParasInfo.UserID;
                    userCarrierInfo.UpdatedDate = System.DateTime.Now;

                    userCarrierInfoList.Add(userCarrierInfo);
                }
                // The carrier links are replaced as a whole inside one transaction.
                DataBase data = new DataBase();
                DbConnection conn = data.connection;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    //删除原来信息
                    usercarrierDA.DeleteUserCarrierByCarrierID(data, trans, entityID, ConstUtils.CONST_GLOBAL_TABLE);
                    //插入信息
                    count = usercarrierDA.InsertUserCarrierByCarrierID(data, trans, userCarrierInfoList, ConstUtils.CONST_GLOBAL_TABLE);

                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    // 写入错误文件
                    CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
                }
                finally
                {
                    conn.Close();
                }
            }
            // The billing entity branch is matched by "BILLING_ENTITY", with the underscore, and
            // uses the F2150_003 alert.
            if (Type == "BILLING_ENTITY")
            {
                if (!billingentityDA.CheckBillingEntityIDUnique(entityID, this.dataBaseID[0]))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F2150_003", pubParasInfo.UserLanguage, new List<string> { entityID });
                }
                List<UserBillingentityInfo> userBillingentityInfoList = new List<UserBillingentityInfo>();
                // Existing billing entity links are read from the global table.
                List<UserBillingentityInfo> userBillingentityInfoList1 = userbillingentityDA.GetUserBillingentityInfoByBillingentityIDandUserID(entityID, ConstUtils.CONST_GLOBAL_TABLE);//1.获得原来数据信息集合
                for (int i = 0; strUsers.Length > i; i++)
                {
                    // A billing entity link keeps its earlier IsDefault value or starts at "N".
                    isdefault = "N";
                    if (userBillingentityInfoList1 != null)
                    {
                        isdefault = "N";
                        foreach (UserBillingentityInfo userInfo in userBillingentityInfoList1)
                        {
                            if (strUsers[i] == userInfo.UserID)
                            {
                                isdefault = userInfo.IsDefault;
                                break;
                            }
                        }
                    }
                    UserBillingentityInfo userBillingentityInfo = new UserBillingentityInfo();
                    userBillingentityInfo.UserID = strUsers[i];
                    userBillingentityInfo.BillingentityID = entityID;
                    userBillingentityInfo.IsDefault = isdefault;
                    userBillingentityInfo.CreatedBy = pubParasInfo.UserID;
                    userBillingentityInfo.CreatedDate = System.DateTime.Now;
                    userBillingentityInfo.UpdatedBy = pubParasInfo.UserID;
                    userBillingentityInfo.UpdatedDate = System.DateTime.Now;

                    userBillingentityInfoList.Add(userBillingentityInfo);
                }
                // The billing entity links are replaced as a whole inside one transaction.
                DataBase data = new DataBase();
                DbConnection conn = data.connection;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    //删除原来信息
                    userbillingentityDA.DeleteUserBillingentityByBillingentityID(data, trans, entityID, ConstUtils.CONST_GLOBAL_TABLE);
                    //插入信息
                    count = userbillingentityDA.InsertUserBillingentityByBillingentityID(data, trans, userBillingentityInfoList, ConstUtils.CONST_GLOBAL_TABLE);

                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    // 写入错误文件
                    CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
                }
                finally
                {
                    conn.Close();
                }
            }
            return count;
        }
        #endregion

        #region 根据合同ID审核合同
        /// <summary>
        /// 根据合同ID审核合同
        /// </summary>
        /// <param name="contractID">合同ID</param>
        /// <param name="audit">Y:审核 N:审核取消</param>
        /// <returns>返回审核成功信息字符串</returns>
        public string AuditContractByContractID(List<string> contractID, string audit)
        {
            // Every contract is audited in one shared transaction. Per the parameter notes, audit
            // is "Y" to audit and "N" to cancel the audit.
            string DataBasestr = this.dataBaseID[0];

            DataBase data = new DataBase();
            DbConnection conn = data.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string retStr = string.Empty;
            try
            {
                // The IDs are handled in list order, each with the same audit flag and the stored
                // PubParasInfo.
                for (int i = 0; contractID.Count > i; i++)
                {
                    if (contractDA.AuditContractByContractID(data, trans, contractID[i], audit, DataBasestr, pubParasInfo) > 0)
                    {
                        // IDs whose audit call changed rows are appended with no separator; for
                        // example, "C1" and "C2" give "C1C2".
                        retStr += contractID[i];
                    }
                }

                // The commit happens only after every contract in the list has been processed.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                // 写入错误文件
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            return retStr;
        }
        #endregion

        #region 根据拣货明细ID获取出库单ID+出库单行号ID
        /// <summary>
        /// 根据拣货明细ID获取出库单ID+出库单行号ID
        /// </summary>
        /// <returns></returns>
        public List<string> GetOrderIDLineIDByPickDetailID(List<string> PickDetailID)
        {
            // The pick detail IDs are passed as a list, and the combined order and line IDs come
            // back as strings.
            return commonMethod.GetOrderIDLineIDByPickDetailID(PickDetailID, dataBaseID[0]);
        }

        #endregion

        #region 更新和插入，把打印的ID回写入打印控制表
        /// <summary>
        /// 更新和插入，把打印的ID回写入打印控制表
        /// </summary>
        /// <param name="printControlInfos"></param>
        /// <returns></returns>
        public string SavePrintControl(List<PrintControlInfo> printControlInfos)
        {
            // Marks each document line as printed within one transaction: existing records not yet
            // printed are updated, and missing records are inserted.
            string DataBasestr = this.dataBaseID[0];

            DataBase data = new DataBase();
            DbConnection conn = data.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string retStr = string.Empty;
            try
            {
                foreach (PrintControlInfo printControlInfo in printControlInfos)
                {
                    // A true result from the check leads to reading the existing record by print
                    // type and document line ID.
                    if (printControlDA.CheckPrintControlIDUnique(data, trans, printControlInfo.PrintType, printControlInfo.DocLineID, DataBasestr))
                    {
                        PrintControlInfo printControlInfo1 = printControlDA.GetPrintControlByID(data, trans, printControlInfo.PrintType, printControlInfo.DocLineID, DataBasestr);
                        // A record already marked "Y" is left untouched, so PrintCount rises only
                        // on a move from not printed to printed. For example, "N" with count 2
                        // becomes "Y" with count 3.
                        if (printControlInfo1.IsPrinted != "Y")
                        {
                            printControlInfo1.IsPrinted = "Y";
                            printControlInfo1.PrintCount = printControlInfo1.PrintCount + 1;
                            printControlInfo1.UpdatedBy = pubParasInfo.UserID;
                            printControlInfo1.UpdatedDate = System.DateTime.Now;
                            printControlDA.UpdatePrintControl(data, trans, printControlInfo1, DataBasestr);
                        }
                    }
                    else
                    {
                        // A new record starts as printed with PrintCount 1, stamped with the
                        // current user and time.
                        printControlInfo.IsPrinted = "Y";
                        printControlInfo.PrintCount = 1;
                        printControlInfo.CreatedBy = pubParasInfo.UserID;
                        printControlInfo.CreatedDate = System.DateTime.Now;
                        printControlInfo.UpdatedBy = pubParasInfo.UserID;
                        printControlInfo.UpdatedDate = System.DateTime.Now;
                        printControlDA.InsertPrintControl(data, trans, printControlInfo, DataBasestr);
                    }
                }
                // All updates and inserts are committed together; any exception rolls them all
                // back.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                // 写入错误文件
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            return retStr;
        }

        #endregion

        #region 把取消打印的ID回写入打印控制表
        /// <summary>
        /// 把取消打印的ID回写入打印控制表
        /// </summary>
        /// <param name="printControlInfos"></param>
        /// <returns></returns>
        public string ReleasePrintControl(List<PrintControlInfo> printControlInfos)
        {
            // Reverses SavePrintControl: existing records marked anything other than "N" are set
            // to "N". PrintCount is left as it is, and lines with no record are skipped without an
            // insert.
            string DataBasestr = this.dataBaseID[0];

            DataBase data = new DataBase();
            DbConnection conn = data.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string retStr = string.Empty;
            try
            {
                foreach (PrintControlInfo printControlInfo in printControlInfos)
                {
                    if (printControlDA.CheckPrintControlIDUnique(data, trans, printControlInfo.PrintType, printControlInfo.DocLineID, DataBasestr))
                    {
                        PrintControlInfo printControlInfo1 = printControlDA.GetPrintControlByID(data, trans, printControlInfo.PrintType, printControlInfo.DocLineID, DataBasestr);
                        if (printControlInfo1.IsPrinted != "N")
                        {
                            printControlInfo1.IsPrinted = "N";
                            printControlInfo1.UpdatedBy = pubParasInfo.UserID;
                            printControlInfo1.UpdatedDate = System.DateTime.Now;
                            printControlDA.UpdatePrintControl(data, trans, printControlInfo1, DataBasestr);
                            // Only lines that actually changed are collected, each followed by a
                            // comma.
                            retStr = retStr + printControlInfo.DocLineID + ",";
                        }
                    }

                }
                if (!string.IsNullOrEmpty(retStr))
                    retStr = retStr.Substring(0, retStr.Length - 1);
                else
                    retStr = string.Empty;
                // The commit comes after the result string is built, so all flag changes are saved
                // together.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                // 写入错误文件
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            return retStr;
        }

        #endregion

        #region 通用更新：更新外部订单ID 补充进口清单
        /// <summary>
        /// 通用更新：更新外部订单ID
        /// </summary>
        /// <param name="Type">入库单，出库单（RECEIPT/SHIPPING）</param>
        /// <param name="keyID">ID入库单或者出库单ID</param>
        /// <param name="ExternOrderID">外部订单ID</param>
        /// <returns></returns>
        public int UpdateExternOrderID(string Type, string keyID, string ExternOrderID)
        {
            // Type chooses receipt or shipping, per the parameter notes, and the update runs
            // against the current database.
            return commonMethod.UpdateExternOrderID(Type, keyID, ExternOrderID, dataBaseID[0]);
        }

        /// <summary>
        /// 通用更新：更新外部订单ID、核放单号、备案号
        /// </summary>
        /// <param name="Type">入库单，出库单（RECEIPT/SHIPPING）</param>
        /// <param name="keyID">ID入库单或者出库单ID</param>
        /// <param name="ExternOrderID">外部订单ID</param>
        /// <returns></returns>
        public int UpdateDeclarations(string Type, string keyID, string ExternOrderID, string CoreReleaseID, string WorkOrder)
        {
            //当修改ID的时候先判断是否有报关数据。如果已报关则不能修改ID
            //如果是入库单
            if (Type == "RECEIPT")
            {
                //获得入库单的实体。拿外部单号和表单传过来的外部单号作比较
                ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(keyID, this.dataBaseID[0], this.pubParasInfo);
                // The declaration check runs only when the external ID actually changes. It looks
                // up the old external ID, which is the one that may already be declared.
                if (receiptInfo.ExternalReceiptID != ExternOrderID)
                {
                    //根据原来的外部单号作KeyID，查询进口表是否有此关单的报关数据。如果有数据则抛出异常。不能修改
                    if (importDeclarationsDA.CheckImportDeclarationsIDUnique(receiptInfo.ExternalReceiptID, dataBaseID[0]))
                    {
                        // A true check result means the old external ID has import declaration
                        // data, so the method throws to the caller before any update.
                        throw (new Exception("此外部订单号:" + receiptInfo.ExternalReceiptID + "已报关,不能修改!"));
                    }
                }
            }
            //如果是出库单
            if (Type == "SHIPPING")
            {
                //获得出库单的实体。拿外部单号和表单传过来的外部单号作比较
                OrdersInfo ordersInfo=ordersDA.GetOrdersByID(keyID, this.dataBaseID[0], this.pubParasInfo);
                // Same rule for shipping orders, compared against ExternOrderID and checked in the
                // export declarations.
                if (ordersInfo.ExternOrderID != ExternOrderID)
                {
                    //根据原来的外部单号作KeyID，查询出口表是否有此关单的报关数据。如果有数据则抛出异常。不能修改
                    if (exportDeclarationsDA.CheckExportDeclarationsIDUnique(ordersInfo.ExternOrderID, dataBaseID[0]))
                    {
                        // The exception is not caught here, so the caller receives it and no
                        // update is made.
                        throw (new Exception("此外部订单号:" + ordersInfo.ExternOrderID + "已报关,不能修改!"));
                    }
                }
            }
            // Types other than RECEIPT and SHIPPING skip both checks and go straight to the
            // update.
            return commonMethod.UpdateDeclarations(Type, keyID, ExternOrderID, CoreReleaseID, WorkOrder, dataBaseID[0]);
        }
        #endregion

        #region 更新入、出库单的Single字段

        /// <summary>
        /// Updates one named field on an inbound or outbound order. The current user from
        /// pubParasInfo is passed as the updater, so the PubParasInfo constructor is needed, and
        /// the data-access result is returned as is.
        /// </summary>
        public int UpdateASNAndSOSingleField(string orderType, string orderID, string updatedField, string value)
        {
            int result = -1;

            result = commonMethod.UpdateASNAndSOSingleField(orderType, orderID, updatedField, value, pubParasInfo.UserID, dataBaseID[0]);

            return result;
        }
        #endregion
    }
}
