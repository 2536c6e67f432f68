/*
 * Calculates warehouse charges for one execute date across the data warehouses that the
 * constructor resolves from a warehouse code. BillingBackUp deletes and retakes the inventory
 * backup for that date in each data warehouse, inside one shared transaction. BillingClosingStock
 * then prices the backup rows that invBackUpDA returns for the date. BillingOperating prices that
 * date's inventory transactions, mapping their transaction codes to charge types. For each row,
 * both billing methods look up the SKU, its tariff and the rate, which comes either directly from
 * the tariff or from an active calendar-group period. They then turn the rate's matching active
 * lines into billing units and apply a fixed or tiered rate, the caps and the rounding, and
 * InserChargesDetail stores the results per data warehouse. CostAccountBySku runs the same pricing
 * for a single SKU and returns the amount instead of storing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// BillingBackUp, BillingClosingStock and BillingOperating loop over dataBaseID, so they depend
    /// on how the instance was constructed. InserChargesDetail and CostAccountBySku take their data
    /// warehouse as a parameter and work the same on any instance.
    /// </summary>
    public class ChargesDetailBLL
    {
        /// <summary>
        /// 数据仓库编号
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// These data-access objects are static readonly. They are created once when the class is
        /// first used and shared by every instance and thread. Every call below passes the data
        /// warehouse explicitly instead of binding it to these objects.
        /// </summary>
        private static readonly IChargesDetailDA chargesDetailDA = DataAccess.CreateChargesDetailDA();
        private static readonly IBillingEntityDA billingEntityDA = DataAccess.CreateBillingEntityDA();
        private static readonly IInvBackUpDA invBackUpDA = DataAccess.CreateInvBackUpDA();
        private static readonly ISkuDA SkuDA = DataAccess.CreateSkuDA();
        private static readonly IRateDetailDA RateDetailDA = DataAccess.CreateRateDetailDA();
        private static readonly ITariffDA TariffDA = DataAccess.CreateTariffDA();
        private static readonly ICalendarGroupDetailDA calendarGroupDetailDA = DataAccess.CreateCalendarGroupDetailDA();
        private static readonly ILotAttributeDA LotAtributeDA = DataAccess.CreateLotAttributeDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IInvTransDA InvTransDA = DataAccess.CreateInvTransDA();
        private static readonly IPackDA iPackDA = DataAccess.CreatePackDA();
        private PubParasInfo pubParasInfo = null;

        #region 构造函数

        /// <summary>
        /// Leaves dataBaseID null. BillingBackUp then returns its failure text, and both billing
        /// methods throw as soon as they are called.
        /// </summary>
        public ChargesDetailBLL()
        { }

        public ChargesDetailBLL(string currentWH)
        {
            // On a missing warehouse or a failed lookup, dataBaseID stays null. The billing
            // methods then report that the warehouse setup failed.
            if (!string.IsNullOrEmpty(currentWH)) //判断仓储编号是否为空
            {
                // One warehouse code can yield several data warehouses. Each entry becomes the
                // whLoginId of the data-access calls and the token written into the billing
                // results and error prefixes.
                dataBaseID = commonMethod.GetDataBaseID(currentWH); //查找仓储类型对应的数据仓库
                if (dataBaseID == null)
                {
                    Common.PublicMethod.GetInstance().ShowAlertMessage("C001"); //提示信息C001: initial warehouse failed!
                }
            }
            else
            {
                Common.PublicMethod.GetInstance().ShowAlertMessage("C002"); //提示信息00002：CurrentWH not valid!
            }
        }

        /// <summary>
        /// Behaves like the string constructor, but takes both the warehouse code and the alert
        /// language from tempPubParasInfo. A null argument throws NullReferenceException on its
        /// first access.
        /// </summary>
        public ChargesDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH)) //判断仓储编号是否为空
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH); //查找仓储类型对应的数据仓库
                if (dataBaseID == null)
                {
                    Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage); //提示信息C001: initial warehouse failed!
                }
                else
                {
                    // pubParasInfo is set only when the warehouse lookup succeeds. Otherwise it
                    // stays null.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage); //提示信息00002：CurrentWH not valid!
            }
        }

        #endregion

        #region 费用计费

        /// <summary>
        /// 执行库存备份
        /// </summary>
        /// <param name="ExecuteDate">执行日期</param>
        /// <returns></returns>
        public string BillingBackUp(string ExecuteDate)
        {           
            // One transaction covers every warehouse, so a failure in any of them rolls back the
            // backups of all of them.
            var db = new DataBase();
            // The connection is opened and the transaction started before the try. A failure at
            // this point therefore reaches the caller as an exception instead of being returned as
            // text.
            var conn = db.connection;
            conn.Open();
            var tran = conn.BeginTransaction();
            string strResult = string.Empty;
            try
            {
                #region 取得备份库存
                if (dataBaseID != null && dataBaseID.Count > 0)
                {
                    // For each data warehouse, in list order: look up any existing backup for the
                    // date, delete it when found, then write the new backup. All three steps share
                    // db and tran.
                    for (var i = 0; dataBaseID.Count > i; i++)
                    {
                        //删除相应仓库，当前执行日期的库存备份记录
                        var invBackupInfo = invBackUpDA.GetInvBackUpByID(db, tran, ExecuteDate, dataBaseID[i]);
                        // The old backup for this date is deleted before the new one is taken, so
                        // running again for the same date replaces the rows instead of doubling
                        // them.
                        if (invBackupInfo!=null)
                        {
                            invBackUpDA.DeleteInvBackUp(db, tran, ExecuteDate, dataBaseID[i]);
                        }  
                     
                        //获取完整库存信息
                        invBackUpDA.InvBackUpDateByInvLocLotLpn(db, tran, ExecuteDate,dataBaseID[i]);
                    }
                    // There is a single commit after the loop, so the replaced backups of every
                    // data warehouse become visible together.
                    tran.Commit();
                }
                else
                {
                    // Success returns an empty string. Callers tell success from failure by
                    // whether the text is empty.
                    strResult = "初始化仓库失败！";
                }
                #endregion
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // The fixed prefix is never empty, so a caught failure always produces non-empty
                // text even when ex.Message is empty.
                strResult = "库存备份异常！" + ex.Message;
            }
            finally
            {
                conn.Close();
            }
            // Exceptions are turned into the returned text, not rethrown.
            return strResult;
        }
        
        /// <summary>
        /// 仓储费
        /// </summary>
        /// <param name="ExecuteDate">执行日期</param>
        /// <param name="strWhID">对应仓储编号的数据仓库</param>
        /// <returns></returns>
        public string BillingClosingStock(string ExecuteDate, List<string> strWhID)
        {
            string Result = string.Empty;
            if (dataBaseID != null && dataBaseID.Count > 0)
            {
                string whLoginId = string.Empty;
                // strWhID is read on every pass. Callers must pass an empty list, not null, to
                // bill every data warehouse.
                for (int i = 0; dataBaseID.Count > i; i++)
                {
                    // An empty strWhID means every warehouse of this instance is billed; otherwise
                    // only the listed warehouses are.
                    if (strWhID.Count > 0 && !strWhID.Contains(dataBaseID[i]))
                        continue;

                    // whLoginId is only an alias for dataBaseID[i] on this pass. The code below
                    // uses both names for the same value.
                    whLoginId = dataBaseID[i];

                    // The list is rebuilt for each data warehouse, so no charge carries over into
                    // another warehouse's insert.
                    var chargesDetailInfoList = new List<ChargesDetailInfo>();
                    // The try sits inside the loop, so a failure in one warehouse is logged and
                    // the next warehouse is still billed. Items priced before the failure stay in
                    // the list and are still inserted below, while the rest of that warehouse's
                    // backup rows are skipped.
                    try
                    {

                        // These rows are the backup stored for this date and data warehouse, so
                        // BillingBackUp has to run for the same date first. If the list comes back
                        // empty, nothing is charged and nothing is logged.
                        List<InvBackUpInfo> InvBackUpList = invBackUpDA.GetInvBackUpByExecuteDate(ExecuteDate, whLoginId);
                        foreach (var item in InvBackUpList)
                        {
                            //获取库存备份对应的货品
                            var skuInfo = SkuDA.GetSkuByID(item.OwnerID, item.SkuID, whLoginId);
                            //判断货品是否存在
                            if (skuInfo != null)
                            {
                                string RateType = string.Empty;
                                //获取货品对应的价目表
                                TariffInfo tariffInfo = TariffDA.GetTariffByID(skuInfo.TariffID, whLoginId);
                                // Each backup row repeats the SKU, tariff, calendar and rate
                                // lookups. Nothing is cached between rows that share a SKU.
                                if (tariffInfo != null)
                                {
                                    //1、如果为日历组查找日历组对应的计费方式  编号 
                                    if (tariffInfo.TariffType == TariffType.CalendarGroup)
                                    {
                                        // For a calendar-group tariff, TypeCode names the group.
                                        // Each period in the group carries its own RateID.
                                        var CalendarInfoList = calendarGroupDetailDA.GetCalendarGroupDetailByID(tariffInfo.TypeCode,
                                                                                                                 whLoginId);
                                        if (CalendarInfoList != null && CalendarInfoList.Count > 0)
                                        {
                                            // Convert.ToDateTime parses ExecuteDate with the
                                            // current culture. Text it cannot parse throws here,
                                            // and the catch below logs it as a failure of this
                                            // data warehouse.
                                            DateTime Time = Convert.ToDateTime(ExecuteDate);
                                            // The first period in list order wins if it is active
                                            // (exactly "Y") and its StartTime and EndTime both
                                            // include the date, bounds included. Later periods
                                            // that also match are ignored.
                                            foreach (var info in CalendarInfoList)
                                            {
                                                //验证当月月份是否在日历组内
                                                if (info.StartTime <= Time && info.EndTime >= Time && info.IsActive == "Y")
                                                {
                                                    RateType = info.RateID;
                                                    break;
                                                }
                                            }
                                            if (string.IsNullOrEmpty(RateType))
                                            {
                                                // WhConvert lists this warehouse and every one after
                                                // it, so the message shows which warehouses this run
                                                // had not finished when the error was raised.
                                                throw new Exception(WhConvert(dataBaseID, i) + "@未找到日历组 编号" + tariffInfo.TypeCode + "内与当前月份相匹配的计费方式! ");
                                            }
                                        }
                                        else
                                        {
                                            // A calendar group with no periods at all is also an
                                            // error. It ends pricing for this data warehouse, the
                                            // same as the no-match case above.
                                            throw new Exception(WhConvert(dataBaseID, i) + "@未找到货品 "
                                                                + skuInfo.SkuID + "相关的日历组 编号 "
                                                                + tariffInfo.TypeCode + " 请核对日历组!");
                                        }

                                    }
                                    //2、如果直接与标准收费 查找租金 
                                    else if (tariffInfo.TariffType == TariffType.Fixed)
                                    {
                                        // For a fixed tariff TypeCode is itself the rate ID. A
                                        // tariff type that is neither calendar group nor fixed
                                        // leaves RateType empty, and the rate lookup below then
                                        // decides the outcome.
                                        RateType = tariffInfo.TypeCode;
                                    }

                                }
                                else
                                {
                                    // A SKU whose TariffID finds no tariff stops here, before any
                                    // rate line is read.
                                    throw new Exception(WhConvert(dataBaseID, i) + "@货品 " + skuInfo.SkuID + " 未设置价目表!");
                                }

                                //获取计费方式相关数据
                                List<RateDetailInfo> Detaillist = RateDetailDA.GetRateDetailByID(RateType, whLoginId);
                                // Only a null or empty list of rate lines throws. If lines exist
                                // but none is an active Inventory line, the backup row simply adds
                                // no charge.
                                if (Detaillist != null && Detaillist.Count > 0)
                                {
                                    // Every active Inventory rate line of the rate gives its own
                                    // charge record, so one backup row can produce several
                                    // charges.
                                    foreach (var info in Detaillist)
                                    {
                                        //如果与实际相符
                                        if (info.RateType == RateChargeType.Inventory && info.IsActive == "Y")
                                        {
                                            // Despite its name, UnitPrice holds the whole amount
                                            // for this one rate line, not a price per unit. It
                                            // ends up as ChargeAmount.
                                            decimal UnitPrice = 0;
                                            #region 计算费用
                                            //计算费用单位
                                            //标准费率
                                            if (info.ChargeMode == RateBillingMode.Fixed)
                                            {
                                                // Fixed mode multiplies the billing units by
                                                // FixedRate. For example, the Quantity unit with Qty
                                                // 120, ChargePerUnit 10 and FixedRate 3 gives 12 * 3
                                                // = 36.
                                                UnitPrice = CountChargeUnit(info.ChargeUnit, item.Qty, skuInfo, info.ChargePerUnit, whLoginId) * info.FixedRate;
                                            }
                                            //计费分级
                                            else if (info.ChargeMode == RateBillingMode.ChargeUnitLevel)
                                            {
                                                // If the rate line has another matching mode, or a
                                                // mode other than the three charge modes, UnitPrice
                                                // stays 0, and a positive MinCharge can still raise
                                                // it.
                                                if (info.DistMatchedMode == RateDistMatchedMode.MIN_CONDITION_MAX)
                                                {
                                                    // MIN_CONDITION_MAX selects ChargeUnitLevelByMax,
                                                    // whose tiers exclude the lower bound and include
                                                    // the upper one. MINCONDITIONMAX selects
                                                    // ChargeUnitLevelByMin, which includes the lower
                                                    // bound and excludes the upper one.
                                                    UnitPrice = ChargeUnitLevelByMax(info, skuInfo, item.Qty, whLoginId);
                                                }
                                                if (info.DistMatchedMode == RateDistMatchedMode.MINCONDITIONMAX)
                                                {
                                                    UnitPrice = ChargeUnitLevelByMin(info, skuInfo, item.Qty, whLoginId);
                                                }
                                            }
                                            //存储时间分级
                                            else if (info.ChargeMode == RateBillingMode.StcTimeLevel)
                                            {
                                                if (info.DistMatchedMode == RateDistMatchedMode.MIN_CONDITION_MAX)
                                                {
                                                    // Storage-time tiers use item.Lot to find the
                                                    // receipt date and ExecuteDate as the end of the
                                                    // storage period. The pairing of MIN_CONDITION_MAX
                                                    // with the Max variant is the same as for
                                                    // charge-unit tiers.
                                                    UnitPrice = StcTimeLevelMax(info, skuInfo, item.Lot, item.Qty, ExecuteDate, whLoginId);
                                                }
                                                if (info.DistMatchedMode == RateDistMatchedMode.MINCONDITIONMAX)
                                                {
                                                    UnitPrice = StcTimeLevelMin(info, skuInfo, item.Lot, item.Qty, ExecuteDate, whLoginId);
                                                }
                                            }
                                            //最大值
                                            if (info.MaxCharge > 0)
                                            {
                                                // The cap is applied before the floor, so when
                                                // MinCharge exceeds MaxCharge the floor wins. With
                                                // MaxCharge 100 and MinCharge 150, a computed 120 is
                                                // first cut to 100 and then raised to 150. A value
                                                // of 0 or less turns either limit off.
                                                if (info.MaxCharge < UnitPrice)
                                                {
                                                    UnitPrice = info.MaxCharge;
                                                }
                                            }
                                            //最小值
                                            if (info.MinCharge > 0)
                                            {
                                                if (info.MinCharge > UnitPrice)
                                                {
                                                    UnitPrice = info.MinCharge;
                                                }
                                            }
                                            //取整（四舍五入）
                                            if (info.CarryMode == RateCarryMode.CM_Round)
                                            {
                                                // Storage amounts keep two decimals, with halves
                                                // rounded away from zero: 12.345 becomes 12.35 and
                                                // 12.344 becomes 12.34.
                                                UnitPrice = Math.Round(UnitPrice, 2, MidpointRounding.AwayFromZero);
                                            }
                                            //取整(进位)
                                            if (info.CarryMode == RateCarryMode.CM_Ceiling)
                                            {
                                                // Rounding comes after the caps, so it can carry the
                                                // amount past them. MaxCharge 99.5 with CM_Ceiling
                                                // ends at 100.
                                                UnitPrice = Math.Ceiling(UnitPrice);
                                            }
                                            //取整(舍位)
                                            if (info.CarryMode == RateCarryMode.CM_Floor)
                                            {
                                                // Floor can likewise drop the amount below the floor
                                                // limit: MinCharge 10.5 floors to 10.
                                                UnitPrice = Math.Floor(UnitPrice);
                                            }

                                            #endregion
                                            // Each matching rate line produces its own record, so
                                            // the charges of one backup row are told apart by
                                            // SourceType and RateUnit.
                                            ChargesDetailInfo listinfo = new ChargesDetailInfo();
                                            listinfo.OwnerID = item.OwnerID;
                                            listinfo.SkuID = item.SkuID;
                                            listinfo.Qty = item.Qty;
                                            listinfo.Type = RateChargeType.Inventory;
                                            listinfo.SourceType = info.Descr;
                                            listinfo.RateUnit = info.ChargeUnit;
                                            // Every generated record starts unchecked with "N" and
                                            // is stamped with the fixed user name "DBA" for both
                                            // creator and updater.
                                            listinfo.IsChecked = "N";
                                            listinfo.ChargeAmount = UnitPrice;
                                            // ExecuteDate is parsed again for every record. All
                                            // records of one run carry the same date.
                                            listinfo.ExecuteDate = Convert.ToDateTime(ExecuteDate);
                                            listinfo.CreatedBy = "DBA";
                                            listinfo.UpdatedBy = "DBA";
                                            chargesDetailInfoList.Add(listinfo);
                                        }
                                    }
                                }
                                else
                                {
                                    throw new Exception(WhConvert(dataBaseID, i) + "@价目表"+ skuInfo.TariffID + " 未找到对应的费率 ");
                                }
                            }
                            else
                            {
                                // Storage billing treats a backup row whose SKU is missing as an
                                // error that stops the remaining rows of the data warehouse.
                                // Movement billing skips such rows instead.
                                throw new Exception(WhConvert(dataBaseID, i) + "@未找到货主" + item.OwnerID + " 相关货品" + item.SkuID + ",业务组织失败!");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.CommonErrorHandler.ErrorHandler(ex, Common.LogType.PGLog);
                    }

                    // Nothing is written for a warehouse with no priced rows. A warehouse is added
                    // to Result, as "WH1;WH2;", only when its insert reports rows.
                    if (chargesDetailInfoList.Count > 0)
                    {
                        // InserChargesDetail opens its own connection and transaction for this
                        // data warehouse only. Warehouses inserted on earlier passes stay
                        // committed if a later one fails.
                        if (InserChargesDetail(chargesDetailInfoList, dataBaseID[i]) > 0)
                        {
                            Result += dataBaseID[i] + ";";
                        }
                    }
                }
            }
            else
            {
                // This is thrown only when the constructor could not resolve the warehouses.
                // Per-warehouse errors are logged inside the loop and never reach the caller.
                throw new Exception("初始化仓库失败！");
            }
            // An empty string means no data warehouse had rows inserted. The cause may be that
            // there was nothing to bill or that errors were logged.
            return Result;
        }

        /// <summary>
        ///  处理操作费用
        /// </summary>
        /// <param name="ExecuteDate">执行日期</param>
        /// <param name="strWhID">对应仓储编号的数据仓库</param>
        /// <returns></returns>
        public string BillingOperating(string ExecuteDate, List<string> strWhID)
        {
            // Movement billing prices each inventory transaction of the date with the same tariff,
            // calendar, cap and rounding steps as storage billing. The difference is that rate
            // lines are picked by the transaction's mapped type instead of Inventory.
            string Result = string.Empty;
            if (dataBaseID != null && dataBaseID.Count > 0)
            {
                for (int i = 0; dataBaseID.Count > i; i++)
                {
                    // Same filter as storage billing: an empty strWhID bills every data warehouse,
                    // otherwise only the listed ones are billed. A null strWhID throws here.
                    if (strWhID.Count > 0 && !strWhID.Contains(dataBaseID[i]))
                        continue;

                    var chargesDetailInfoList = new List<ChargesDetailInfo>();
                    try
                    {
                        //获取指定日期的库存
                        List<InvTransInfo> InvTransInfoList = InvTransDA.GetInvTransByExecuteDate(ExecuteDate, dataBaseID[i]);
                        // A warehouse with no transactions for the date adds nothing and raises no
                        // error.
                        if (InvTransInfoList != null && InvTransInfoList.Count > 0)
                        {
                            // A transaction whose SKU is not found has no else branch, so it is
                            // skipped without any error or log entry.
                            foreach (var item in InvTransInfoList)
                            {
                                //转换事物类型
                                string TransType = ConvertTransType(item.TransType);
                                //获取库存对应的货品
                                var skuInfo = SkuDA.GetSkuByID(item.OwnerID, item.SkuID, dataBaseID[i]);
                                //判断货品是否存在
                                if (skuInfo != null)
                                {
                                    string RateType = string.Empty;
                                    //获取货品对应的价目表
                                    TariffInfo tariffInfo = TariffDA.GetTariffByID(skuInfo.TariffID, dataBaseID[i]);
                                    // The tariff and rate lookups run for every transaction, even
                                    // one whose code maps to an empty TransType. Such a
                                    // transaction still stops the data warehouse when its SKU has
                                    // no tariff or its rate has no lines.
                                    if (tariffInfo != null)
                                    {
                                        //如果为日历组查找日历组对应的计费方式  编号 
                                        if (tariffInfo.TariffType == TariffType.CalendarGroup)
                                        {
                                            var CalendarInfoList = calendarGroupDetailDA.GetCalendarGroupDetailByID(tariffInfo.TypeCode,
                                                                                                                     dataBaseID[i]);
                                            if (CalendarInfoList != null && CalendarInfoList.Count > 0)
                                            {
                                                // ExecuteDate is parsed once for each transaction
                                                // with a calendar-group tariff, and again for each
                                                // record built below. Unparsable text fails at
                                                // whichever of these comes first.
                                                DateTime Time = Convert.ToDateTime(ExecuteDate);
                                                foreach (var info in CalendarInfoList)
                                                {
                                                    //验证当月月份是否在日历组内
                                                    if (info.StartTime <= Time && info.EndTime >= Time && info.IsActive == "Y")
                                                    {
                                                        RateType = info.RateID;
                                                        break;
                                                    }
                                                }
                                                // As in storage billing, failing to find a matching
                                                // period is logged by the catch below. The remaining
                                                // transactions of this data warehouse are then
                                                // skipped.
                                                if (string.IsNullOrEmpty(RateType))
                                                {
                                                    throw new Exception(WhConvert(dataBaseID, i) + "@未找到日历组 编号" + tariffInfo.TypeCode + " 内与当前月份相匹配的计费方式!");
                                                }
                                            }
                                            else
                                            {
                                                throw new Exception(WhConvert(dataBaseID, i) + "@未找到货品 "
                                                                    + skuInfo.SkuID + "相关的日历组 编号 "
                                                                    + tariffInfo.TypeCode + " 请核对日历组!");
                                            }

                                        }
                                        //如果没有与标准收费
                                        else if (tariffInfo.TariffType == TariffType.Fixed)
                                        {
                                            RateType = tariffInfo.TypeCode;
                                        }

                                    }
                                    else
                                    {
                                        throw new Exception(WhConvert(dataBaseID, i) + "@货品 " + skuInfo.SkuID + " 未设置价目表!");
                                    }
                                    //获取计费方式相关数据
                                    List<RateDetailInfo> Detaillist = RateDetailDA.GetRateDetailByID(RateType, dataBaseID[i]);
                                    // Only a missing or empty list of rate lines throws. Lines
                                    // that exist but don't match TransType add no charge.
                                    if (Detaillist != null && Detaillist.Count > 0)
                                    {
                                        foreach (var info in Detaillist)
                                        {
                                            //如果与实际相符
                                            if (info.RateType == TransType && info.IsActive == "Y")
                                            {
                                                decimal UnitPrice = 0;
                                                #region 计算费用
                                                //计算费用单位

                                                //标准费率
                                                if (info.ChargeMode == RateBillingMode.Fixed)
                                                {
                                                    // A negative transaction quantity is billed by its
                                                    // size, because CountChargeUnit takes the absolute
                                                    // value. listinfo.Qty below still stores the signed
                                                    // item.Qty.
                                                    UnitPrice = CountChargeUnit(info.ChargeUnit, item.Qty, skuInfo, info.ChargePerUnit, dataBaseID[i]) * info.FixedRate;
                                                }
                                                //计费分级
                                                else if (info.ChargeMode == RateBillingMode.ChargeUnitLevel)
                                                {
                                                    if (info.DistMatchedMode == RateDistMatchedMode.MIN_CONDITION_MAX)
                                                    {
                                                        UnitPrice = ChargeUnitLevelByMax(info, skuInfo, item.Qty, dataBaseID[i]);
                                                    }
                                                    if (info.DistMatchedMode == RateDistMatchedMode.MINCONDITIONMAX)
                                                    {
                                                        UnitPrice = ChargeUnitLevelByMin(info, skuInfo, item.Qty, dataBaseID[i]);
                                                    }
                                                }
                                                //存储时间分级
                                                else if (info.ChargeMode == RateBillingMode.StcTimeLevel)
                                                {
                                                    if (info.DistMatchedMode == RateDistMatchedMode.MIN_CONDITION_MAX)
                                                    {
                                                        UnitPrice = StcTimeLevelMax(info, skuInfo, item.Lot, item.Qty, ExecuteDate, dataBaseID[i]);
                                                    }
                                                    if (info.DistMatchedMode == RateDistMatchedMode.MINCONDITIONMAX)
                                                    {
                                                        UnitPrice = StcTimeLevelMin(info, skuInfo, item.Lot, item.Qty, ExecuteDate, dataBaseID[i]);
                                                    }
                                                }

                                                //最大值
                                                if (info.MaxCharge > 0)
                                                {
                                                    // The same order as storage billing applies here:
                                                    // cap with MaxCharge, floor with MinCharge, then
                                                    // round.
                                                    if (info.MaxCharge < UnitPrice)
                                                    {
                                                        UnitPrice = info.MaxCharge;
                                                    }
                                                }
                                                //最小值
                                                if (info.MinCharge > 0)
                                                {
                                                    if (info.MinCharge > UnitPrice)
                                                    {
                                                        UnitPrice = info.MinCharge;
                                                    }
                                                }
                                                //取整（四舍五入）
                                                if (info.CarryMode == RateCarryMode.CM_Round)
                                                {
                                                    // Movement charges round to whole units with the
                                                    // default Math.Round, which sends halves to the even
                                                    // value: 2.5 becomes 2 and 3.5 becomes 4. Storage
                                                    // charges instead keep two decimals.
                                                    UnitPrice = Math.Round(UnitPrice);
                                                }
                                                //取整(进位)
                                                if (info.CarryMode == RateCarryMode.CM_Ceiling)
                                                {
                                                    // Ceiling and Floor give whole amounts in both
                                                    // billing methods. Only CM_Round behaves differently
                                                    // between them.
                                                    UnitPrice = Math.Ceiling(UnitPrice);
                                                }
                                                //取整(舍位)
                                                if (info.CarryMode == RateCarryMode.CM_Floor)
                                                {
                                                    UnitPrice = Math.Floor(UnitPrice);
                                                }
                                                #endregion
                                                ChargesDetailInfo listinfo = new ChargesDetailInfo();
                                                listinfo.OwnerID = item.OwnerID;
                                                listinfo.SkuID = item.SkuID;
                                                listinfo.Qty = item.Qty;
                                                // Type is the mapped charge type that matched the
                                                // rate line's RateType. Storage records use
                                                // Inventory in this field instead.
                                                listinfo.Type = TransType;
                                                // Movement charges carry the source document and
                                                // line, so each charge can be traced to its order
                                                // line. Storage charges leave these unset.
                                                listinfo.OrderID = item.DocID;
                                                listinfo.OrderLineID = item.DocLineID;
                                                listinfo.SourceType = info.Descr;
                                                listinfo.RateUnit = info.ChargeUnit;
                                                listinfo.IsChecked = "N";
                                                listinfo.ChargeAmount = UnitPrice;
                                                listinfo.ExecuteDate = Convert.ToDateTime(ExecuteDate);
                                                listinfo.CreatedBy = "DBA";
                                                listinfo.UpdatedBy = "DBA";
                                                chargesDetailInfoList.Add(listinfo);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception(WhConvert(dataBaseID, i) + "@价目表" + skuInfo.TariffID + " 未找到对应的费率 ");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.CommonErrorHandler.ErrorHandler(ex, Common.LogType.PGLog);
                    }
                    if (chargesDetailInfoList.Count > 0)
                    {
                        if (InserChargesDetail(chargesDetailInfoList, dataBaseID[i]) > 0)
                        {
                            // Result lists data warehouses in dataBaseID order, each followed by a
                            // semicolon.
                            Result += dataBaseID[i] + ";";
                        }
                    }
                }
            }
            else
            {
                throw new Exception("仓储初始化失败！");
            }
            return Result;
        }

        #endregion

        #region 业务计算方法
        /// <summary>
        /// Maps transaction codes to rate charge types. Any other code, null included, gives an
        /// empty result, which matches no rate line.
        /// </summary>
        private string ConvertTransType(string TransType)
        {
            string resultStr = string.Empty;

            // The match is exact and case-sensitive. "in", " IN" or a null code all fall through
            // to the empty result.
            switch (TransType)
            {
                //收货
                case "IN":
                    resultStr = RateChargeType.InBound;
                    break;
                //出货
                case "OT":
                    resultStr = RateChargeType.OutBound;
                    break;
            }
            return resultStr;


        }
        //记录仓储
        private string WhConvert(List<string> dataBaseID, int i)
        {
            // Joins dataBaseID from position i to the end, each entry followed by a semicolon.
            // With A, B, C and i = 1 it gives "B;C;". The billing methods put this text in front
            // of the "@" in their error messages.
            string Result = string.Empty;
            for (int WH = i; dataBaseID.Count > WH; WH++)
            {
                Result += dataBaseID[WH] + ";";
            }
            return Result;
        }

        /// <summary>
        /// 计算计费单位
        /// </summary>
        /// <param name="ChargeUnit">计费单位代码</param>
        /// <param name="Qty">数量</param>
        /// <param name="skuinfo">货品信息</param>
        /// <param name="ChargePerUnit">每计费单位</param>
        /// <param name="WhLoginID">数据仓库</param>
        /// <returns></returns>
        private decimal CountChargeUnit(string ChargeUnit, decimal Qty, SkuInfo skuinfo, decimal ChargePerUnit, string WhLoginID)
        {
            // Returns a count of billing units, not money; callers multiply it by FixedRate or a
            // tier rate. Every branch except FixedRate divides by ChargePerUnit, so a
            // ChargePerUnit of 0 throws DivideByZeroException.
            decimal UnitPrice = 0;
            // Taking the absolute value makes a quantity of -40 bill exactly like 40.
            Qty = Math.Abs(Qty);
            //重量吨
            if (ChargeUnit == RateChargeUnit.Weight)
            {
                // Example: GrossWgt 2.5, Qty 40, ChargePerUnit 10 gives 2.5 * 40 / 10 = 10 units.
                UnitPrice = Convert.ToDecimal(skuinfo.GrossWgt) * Qty / ChargePerUnit;
            }
            //面积方尺
            else if (ChargeUnit == RateChargeUnit.Area)
            {
                // Area is Length * Width per piece times quantity: 0.5 * 0.4 * 100 / 1 = 20.
                UnitPrice = Convert.ToDecimal(skuinfo.Length * skuinfo.Width) * Qty / ChargePerUnit;
            }
            //体积立方
            else if (ChargeUnit == RateChargeUnit.Measurement)
            {
                // Cube per piece times quantity: Cube 0.02, Qty 500 and ChargePerUnit 1 give 10
                // units.
                UnitPrice = Convert.ToDecimal(skuinfo.Cube) * Qty / ChargePerUnit;
            }
            else if (ChargeUnit == RateChargeUnit.AMT)
            {
                // Cost price times quantity, scaled by ChargePerUnit: CostPrice 12.5, Qty 8 and
                // ChargePerUnit 100 give 1 unit.
                UnitPrice = Convert.ToDecimal(skuinfo.CostPrice) * Qty / ChargePerUnit;
            }
            //单位
            else if (ChargeUnit == RateChargeUnit.Quantity)
            {
                // Quantity alone: Qty 120 with ChargePerUnit 10 gives 12, and Qty 125 gives 12.5,
                // because nothing is rounded in this method.
                UnitPrice = Qty / ChargePerUnit;
            }
            //运输吨
            else if (ChargeUnit == RateChargeUnit.BillingTon)
            {
                // The larger of the raw weight and cube numbers is billed, compared with no unit
                // conversion. When they are equal, cube is used.
                if (skuinfo.GrossWgt > skuinfo.Cube)
                {
                    // GrossWgt 3 against Cube 2 bills by weight: 3 * Qty / ChargePerUnit.
                    UnitPrice = Convert.ToDecimal(skuinfo.GrossWgt) * Qty / ChargePerUnit;
                }
                else
                {
                    UnitPrice = Convert.ToDecimal(skuinfo.Cube) * Qty / ChargePerUnit;
                }
            }
            //托盘
            else if (ChargeUnit == RateChargeUnit.Pallet)
            {
                // The pallet size comes from the SKU's pack record in the same data warehouse.
                // Only the pallet count is rounded up, so dividing 3 pallets by ChargePerUnit 2
                // afterwards gives 1.5.
                var packinfo = iPackDA.GetPackByID(skuinfo.PackID, WhLoginID);
                if (packinfo != null)
                {
                    // Whole pallets are rounded up before the divisor is applied: Qty 130, 50 per
                    // pallet gives ceil(2.6) = 3 pallets, and with ChargePerUnit 1 that is 3. A
                    // pack Pallet of 0 makes the division throw.
                    UnitPrice = Math.Ceiling(Qty / Convert.ToDecimal(packinfo.Pallet)) / ChargePerUnit;
                }
                else
                {
                    // A SKU whose pack record cannot be found throws instead of being billed for
                    // zero pallets.
                    throw new Exception("货品" + skuinfo.SkuID + " 未找到匹配的包装代码!");
                }
            }
            else if (ChargeUnit == RateChargeUnit.FixedRate)
            {
                // A fixed rate bills one unit no matter the quantity, so the charge equals
                // FixedRate.
                UnitPrice = 1;
            }
            else
            {
                // An unknown unit code throws. In the billing loops this stops the rest of that
                // warehouse.
                throw new Exception("货品" + skuinfo.SkuID + " 未找到匹配的费率类型!");
            }

            return UnitPrice;
        }

        /// <summary>
        /// 插入计费记录到费用明细中
        /// </summary>
        /// <param name="chargesDetailInfoList">计费明细</param>
        /// <param name="WhLoginID">数据仓库</param>
        /// <returns></returns>
        public int InserChargesDetail(List<ChargesDetailInfo> chargesDetailInfoList, string WhLoginID)
        {
            // RtnMeg adds up the counts that InsertChargesDetail reports for each record. The
            // billing methods treat a total above 0 as a successful insert for the data warehouse.
            int RtnMeg=0;

            // Each call opens a new DataBase connection, separate from the connections used by the
            // lookups during pricing.
            var db = new DataBase();
            var conn = db.connection;
            conn.Open();
            // All records of one call share this transaction, so a failure part-way through rolls
            // back the records of that call that were already inserted.
            var tran = conn.BeginTransaction();
            try
            {
                // An empty list commits an empty transaction and returns 0.
                foreach (var info in chargesDetailInfoList)
                {
                    RtnMeg += chargesDetailDA.InsertChargesDetail(db, tran, info, WhLoginID);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // The exception is logged through the shared handler and not rethrown. Callers
                // only see the returned count.
                tran.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, Common.LogType.PGLog);
            }
            finally
            {
                // The connection is closed after either the commit or the rollback.
                conn.Close();
            }
            return RtnMeg;
        }

        /// <summary>
        ///  计费单位分级 取值小者
        /// </summary>
        /// <param name="rateInfo">价目表规则</param>
        /// <param name="skuinfo">货品信息</param>
        /// <param name="Qty">数量</param>
        /// <param name="WhLoginID">数据仓库</param>
        /// <returns></returns>
        private decimal ChargeUnitLevelByMin(RateDetailInfo rateInfo, SkuInfo skuinfo, decimal Qty, string WhLoginID)
        {
            // Picks one tier by the billing-unit count and multiplies the whole count by that
            // tier's rate. Tiers are checked from 1 to 10 and the first match wins. A From bound
            // is included and a To bound is excluded.
            decimal UnitPrice = 0;
            Qty = Math.Abs(Qty);
            // If the line's mode is not ChargeUnitLevel, the method returns 0 without computing
            // any units.
            if (rateInfo.ChargeMode == RateBillingMode.ChargeUnitLevel)
            {

                // UnitPrice first holds billing units and is then multiplied by the tier rate into
                // an amount.
                UnitPrice = CountChargeUnit(rateInfo.ChargeUnit, Qty, skuinfo, rateInfo.ChargePerUnit, WhLoginID);

                //1级
                if (rateInfo.CucFrom01 <= UnitPrice && UnitPrice < rateInfo.CucTo01)
                {
                    // Tier 1 has no zero checks. A CucTo01 of 0 makes it unreachable for counts of
                    // 0 or more, and a CucFrom01 of 0 lets it start at 0.
                    UnitPrice = UnitPrice * rateInfo.CucRate01;
                }
                //2级
                else if (rateInfo.CucFrom02 != 0 && rateInfo.CucFrom02 <= UnitPrice && (UnitPrice < rateInfo.CucTo02 || rateInfo.CucTo02 == 0))
                {
                    // From tier 2 on, a From of 0 turns the tier off and a To of 0 leaves it
                    // without an upper bound. With tiers 0-100 at rate 1.0 and 100-0 at rate 0.8,
                    // 150 units price at 150 * 0.8 = 120, and exactly 100 units fall into tier 2
                    // here.
                    UnitPrice = UnitPrice * rateInfo.CucRate02;
                }
                //3
                else if (rateInfo.CucFrom03 != 0 && rateInfo.CucFrom03 <= UnitPrice && (UnitPrice < rateInfo.CucTo03 || rateInfo.CucTo03 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate03;
                }
                //4
                else if (rateInfo.CucFrom04 != 0 && rateInfo.CucFrom04 <= UnitPrice && (UnitPrice < rateInfo.CucTo04 || rateInfo.CucTo04 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate04;
                }
                //5
                else if (rateInfo.CucFrom05 != 0 && rateInfo.CucFrom05 <= UnitPrice && (UnitPrice < rateInfo.CucTo05 || rateInfo.CucTo05 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate05;
                }
                //6
                else if (rateInfo.CucFrom06 != 0 && rateInfo.CucFrom06 <= UnitPrice && (UnitPrice < rateInfo.CucTo06 || rateInfo.CucTo06 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate06;
                }
                //7
                else if (rateInfo.CucFrom07 != 0 && rateInfo.CucFrom07 <= UnitPrice && (UnitPrice < rateInfo.CucTo07 || rateInfo.CucTo07 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate07;
                }
                //8
                else if (rateInfo.CucFrom08 != 0 && rateInfo.CucFrom08 <= UnitPrice && (UnitPrice < rateInfo.CucTo08 || rateInfo.CucTo08 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate08;
                }
                //9
                else if (rateInfo.CucFrom09 != 0 && rateInfo.CucFrom09 <= UnitPrice && (UnitPrice < rateInfo.CucTo09 || rateInfo.CucTo09 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate09;
                }
                //10
                else if (rateInfo.CucFrom10 != 0 && rateInfo.CucFrom10 <= UnitPrice && (UnitPrice < rateInfo.CucTo10 || rateInfo.CucTo10 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate10;
                }
                else
                {
                    // A count that fits no tier throws. In the billing loops this stops the
                    // remaining rows of that data warehouse; out of CostAccountBySku it reaches
                    // the caller.
                    throw new Exception("货品" + skuinfo.SkuID + "在计费单位分级中未找到满足条件的区间！");
                }

            }
            return UnitPrice;
        }

        /// <summary>
        ///  计费单位分级 取值大者
        /// </summary>
        /// <param name="rateInfo">价目表规则</param>
        /// <param name="skuinfo">货品信息</param>
        /// <param name="Qty">数量</param>
        /// <param name="WhLoginID">数据仓库</param>
        /// <returns></returns>
        private decimal ChargeUnitLevelByMax(RateDetailInfo rateInfo, SkuInfo skuinfo, decimal Qty, string WhLoginID)
        {
            // Uses the same tiers as ChargeUnitLevelByMin, but here each From bound is excluded
            // and each To bound included. With tiers 0-100 and 100-0, exactly 100 units stay in
            // tier 1 at its rate.
            decimal UnitPrice = 0;
            Qty = Math.Abs(Qty);
            if (rateInfo.ChargeMode == RateBillingMode.ChargeUnitLevel)
            {
                UnitPrice = CountChargeUnit(rateInfo.ChargeUnit, Qty, skuinfo, rateInfo.ChargePerUnit, WhLoginID);

                //1级
                if (rateInfo.CucFrom01 < UnitPrice && UnitPrice <= rateInfo.CucTo01)
                {
                    // With a CucFrom01 of 0, a count of exactly 0 fails tier 1. It also fails
                    // every later tier whose From is positive, so it throws.
                    UnitPrice = UnitPrice * rateInfo.CucRate01;
                }
                //2级
                else if (rateInfo.CucFrom02 != 0 && rateInfo.CucFrom02 < UnitPrice && (UnitPrice <= rateInfo.CucTo02 || rateInfo.CucTo02 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate02;
                }
                //3
                else if (rateInfo.CucFrom03 != 0 && rateInfo.CucFrom03 < UnitPrice && (UnitPrice <= rateInfo.CucTo03 || rateInfo.CucTo03 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate03;
                }
                //4
                else if (rateInfo.CucFrom04 != 0 && rateInfo.CucFrom04 < UnitPrice && (UnitPrice <= rateInfo.CucTo04 || rateInfo.CucTo04 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate04;
                }
                //5
                else if (rateInfo.CucFrom05 != 0 && rateInfo.CucFrom05 < UnitPrice && (UnitPrice <= rateInfo.CucTo05 || rateInfo.CucTo05 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate05;
                }
                //6
                else if (rateInfo.CucFrom06 != 0 && rateInfo.CucFrom06 < UnitPrice && (UnitPrice <= rateInfo.CucTo06 || rateInfo.CucTo06 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate06;
                }
                //7
                else if (rateInfo.CucFrom07 != 0 && rateInfo.CucFrom07 < UnitPrice && (UnitPrice <= rateInfo.CucTo07 || rateInfo.CucTo07 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate07;
                }
                //8
                else if (rateInfo.CucFrom08 != 0 && rateInfo.CucFrom08 < UnitPrice && (UnitPrice <= rateInfo.CucTo08 || rateInfo.CucTo08 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate08;
                }
                //9
                else if (rateInfo.CucFrom09 != 0 && rateInfo.CucFrom09 < UnitPrice && (UnitPrice <= rateInfo.CucTo09 || rateInfo.CucTo09 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate09;
                }
                //10
                else if (rateInfo.CucFrom10 != 0 && rateInfo.CucFrom10 < UnitPrice && (UnitPrice <= rateInfo.CucTo10 || rateInfo.CucTo10 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.CucRate10;
                }
                else
                {
                    throw new Exception("货品" + skuinfo.SkuID + "在计费单位分级中未找到满足条件的区间！");
                }

            }
            return UnitPrice;
        }

        /// <summary>
        /// 存储时间分级 取小值
        /// </summary>
        /// <param name="rateInfo">价目表规则</param>
        /// <param name="skuinfo">货品信息</param>
        /// <param name="Lot">批次</param>
        /// <param name="Qty">数量</param>
        /// <param name="ExecuteDate">执行日期</param>
        /// <param name="WhLoginID">数据仓库</param>
        /// <returns></returns>
        private decimal StcTimeLevelMin(RateDetailInfo rateInfo, SkuInfo skuinfo, string Lot, decimal Qty, string ExecuteDate, string WhLoginID)
        {
            // The tier is chosen by storage days, but the rate multiplies the billing units. For
            // example, 20 units stored 45 days with a 30-60 tier at rate 0.5 give 20 * 0.5 = 10.
            // From bounds are included, To bounds are excluded, and the zero rules are the same as
            // for the charge-unit tiers.
            decimal UnitPrice = 0;
            decimal stctime = 0;
            Qty = Math.Abs(Qty);
            // The lot record supplies the receipt date that starts the storage period.
            var lotInfo = LotAtributeDA.GetLotAttributeByID(Lot, WhLoginID);
            // With no lot record the method returns 0 and computes no units. A positive MinCharge
            // in the caller is then the only way to a charge.
            if (lotInfo != null)
            {
                //转为计费单位
                UnitPrice = CountChargeUnit(rateInfo.ChargeUnit, Qty, skuinfo, rateInfo.ChargePerUnit, WhLoginID);
                //计算与当前执行日期差距的天数
                stctime = (Convert.ToDateTime(ExecuteDate) - lotInfo.ReceiptDate).Days;

                //1级
                if (rateInfo.StcFrom01 <= stctime && stctime < rateInfo.StcTo01)
                {
                    // stctime is TimeSpan.Days of the difference, which drops the partial day, so
                    // 45 days and 6 hours count as 45. A receipt more than a day after the execute
                    // date gives a negative count.
                    UnitPrice = UnitPrice * rateInfo.StcRate01;
                }
                //2级
                else if (rateInfo.StcFrom02 != 0 && rateInfo.StcFrom02 <= stctime && (stctime < rateInfo.StcTo02 || rateInfo.StcTo02 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate02;
                }
                //3
                else if (rateInfo.StcFrom03 != 0 && rateInfo.StcFrom03 <= stctime && (stctime < rateInfo.StcTo03 || rateInfo.StcTo03 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate03;
                }
                //4
                else if (rateInfo.StcFrom04 != 0 && rateInfo.StcFrom04 <= stctime && (stctime < rateInfo.StcTo04 || rateInfo.StcTo04 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate04;
                }
                //5
                else if (rateInfo.StcFrom05 != 0 && rateInfo.StcFrom05 <= stctime && (stctime < rateInfo.StcTo05 || rateInfo.StcTo05 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate05;
                }
                //6
                else if (rateInfo.StcFrom06 != 0 && rateInfo.StcFrom06 <= stctime && (stctime < rateInfo.StcTo06 || rateInfo.StcTo06 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate06;
                }
                //7
                else if (rateInfo.StcFrom07 != 0 && rateInfo.StcFrom07 <= stctime && (stctime < rateInfo.StcTo07 || rateInfo.StcTo07 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate07;
                }
                //8
                else if (rateInfo.StcFrom08 != 0 && rateInfo.StcFrom08 <= stctime && (stctime < rateInfo.StcTo08 || rateInfo.StcTo08 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate08;
                }
                //9
                else if (rateInfo.StcFrom09 != 0 && rateInfo.StcFrom09 <= stctime && (stctime < rateInfo.StcTo09 || rateInfo.StcTo09 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate09;
                }
                //10
                else if (rateInfo.StcFrom10 != 0 && rateInfo.StcFrom10 <= stctime && (stctime < rateInfo.StcTo10 || rateInfo.StcTo10 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate10;
                }
                else
                {
                    throw new Exception("存储时间分级中未找到满足条件的区间");
                }
            }
            return UnitPrice;
        }

        /// <summary>
        /// 存储时间分级 取大值
        /// </summary>
        /// <param name="rateInfo">价目表规则</param>
        /// <param name="skuinfo">货品信息</param>
        /// <param name="Lot">批次</param>
        /// <param name="Qty">数量</param>
        /// <param name="ExecuteDate">执行日期</param>        
        /// <param name="WhLoginID">数据仓库</param>
        /// <returns></returns>
        private decimal StcTimeLevelMax(RateDetailInfo rateInfo, SkuInfo skuinfo, string Lot, decimal Qty, string ExecuteDate, string WhLoginID)
        {
            // Same as StcTimeLevelMin, but From bounds are excluded and To bounds included. With
            // tiers 0-30 and 30-0, a lot stored exactly 30 days stays in tier 1. A lot stored 0
            // days fails tier 1 when StcFrom01 is 0 and then throws unless a later tier has a
            // negative From.
            decimal UnitPrice = 0;
            decimal stctime = 0;
            Qty = Math.Abs(Qty);
            var lotInfo = LotAtributeDA.GetLotAttributeByID(Lot, WhLoginID);
            if (lotInfo != null)
            {
                //转为计费单位
                UnitPrice = CountChargeUnit(rateInfo.ChargeUnit, Qty, skuinfo, rateInfo.ChargePerUnit, WhLoginID);
                //计算与当前执行日期差距的天数
                stctime = (Convert.ToDateTime(ExecuteDate) - lotInfo.ReceiptDate).Days;
                //1级
                if (rateInfo.StcFrom01 < stctime && stctime <= rateInfo.StcTo01)
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate01;
                }
                //2级
                else if (rateInfo.StcFrom02 != 0 && rateInfo.StcFrom02 < stctime && (stctime <= rateInfo.StcTo02 || rateInfo.StcTo02 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate02;
                }
                //3
                else if (rateInfo.StcFrom03 != 0 && rateInfo.StcFrom03 < stctime && (stctime <= rateInfo.StcTo03 || rateInfo.StcTo03 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate03;
                }
                //4
                else if (rateInfo.StcFrom04 != 0 && rateInfo.StcFrom04 < stctime && (stctime <= rateInfo.StcTo04 || rateInfo.StcTo04 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate04;
                }
                //5
                else if (rateInfo.StcFrom05 != 0 && rateInfo.StcFrom05 < stctime && (stctime <= rateInfo.StcTo05 || rateInfo.StcTo05 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate05;
                }
                //6
                else if (rateInfo.StcFrom06 != 0 && rateInfo.StcFrom06 < stctime && (stctime <= rateInfo.StcTo06 || rateInfo.StcTo06 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate06;
                }
                //7
                else if (rateInfo.StcFrom07 != 0 && rateInfo.StcFrom07 < stctime && (stctime <= rateInfo.StcTo07 || rateInfo.StcTo07 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate07;
                }
                //8
                else if (rateInfo.StcFrom08 != 0 && rateInfo.StcFrom08 < stctime && (stctime <= rateInfo.StcTo08 || rateInfo.StcTo08 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate08;
                }
                //9
                else if (rateInfo.StcFrom09 != 0 && rateInfo.StcFrom09 < stctime && (stctime <= rateInfo.StcTo09 || rateInfo.StcTo09 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate09;
                }
                //10
                else if (rateInfo.StcFrom10 != 0 && rateInfo.StcFrom10 < stctime && (stctime <= rateInfo.StcTo10 || rateInfo.StcTo10 == 0))
                {
                    UnitPrice = UnitPrice * rateInfo.StcRate10;
                }
                else
                {
                    throw new Exception("存储时间分级中未找到满足条件的区间");
                }
            }
            return UnitPrice;
        }

        /// <summary>
        /// 按照货品属性计算费用
        /// </summary>
        /// <param name="OwnerID">货主</param>
        /// <param name="SkuID">货品</param>
        /// <param name="Qty">数量</param>
        /// <param name="Lot">批次</param>
        /// <param name="rateID">费率编码</param>
        /// <param name="TransType">事务类型</param>
        /// <param name="WhLoginID">数据仓库</param>
        /// <returns></returns>
        public decimal CostAccountBySku(string OwnerID, string SkuID, decimal Qty, string Lot, string rateID, string TransType, string WhLoginID)
        {
            // Now is used for calendar period matching and, as yyyy-MM-dd, as the storage-day
            // reference date, so the result changes with the day it runs.
            DateTime Time = DateTime.Now;
            // UnitPrice accumulates the amounts of all matching lines. If no line matches, it
            // stays 0 and that is returned.
            decimal UnitPrice = 0;

            //获取库存对应的货品
            var skuInfo = SkuDA.GetSkuByID(OwnerID, SkuID, WhLoginID);
            //判断货品是否存在
            if (skuInfo != null)
            {
                string RateType = string.Empty;
                // A non-empty rateID is used directly, skipping the tariff and calendar lookups.
                // An empty one resolves the rate from the SKU's tariff, as the billing methods do.
                if (string.IsNullOrEmpty(rateID))
                {
                    //获取货品对应的价目表
                    TariffInfo tariffInfo = TariffDA.GetTariffByID(skuInfo.TariffID, WhLoginID);
                    if (tariffInfo != null)
                    {
                        //1、如果为日历组查找日历组对应的计费方式  编号 
                        if (tariffInfo.TariffType == TariffType.CalendarGroup)
                        {
                            var CalendarInfoList = calendarGroupDetailDA.GetCalendarGroupDetailByID(tariffInfo.TypeCode,
                                                                                                     WhLoginID);
                            if (CalendarInfoList != null && CalendarInfoList.Count > 0)
                            {

                                foreach (var info in CalendarInfoList)
                                {
                                    //验证当月月份是否在日历组内
                                    if (info.StartTime <= Time && info.EndTime >= Time && info.IsActive == "Y")
                                    {
                                        RateType = info.RateID;
                                        break;
                                    }
                                }
                                if (string.IsNullOrEmpty(RateType))
                                {
                                    throw new Exception(WhLoginID + "未找到日历组 编号" + tariffInfo.TypeCode + "内与当前月份相匹配的计费方式! ");
                                }
                            }
                            else
                            {
                                throw new Exception(WhLoginID + " 未找到货品 "
                                                    + skuInfo.SkuID + "相关的日历组 编号 "
                                                    + tariffInfo.TypeCode + " 请核对日历组!");
                            }

                        }
                        //2、如果没有与标准收费
                        else if (tariffInfo.TariffType == TariffType.Fixed)
                        {
                            RateType = tariffInfo.TypeCode;
                        }

                    }
                    else
                    {
                        throw new Exception(WhLoginID + "货品 " + skuInfo.SkuID + " 未设置价目表!");
                    } 
                }
                else
                {
                    RateType = rateID;
                }
                //获取计费方式相关数据
                List<RateDetailInfo> Detaillist = RateDetailDA.GetRateDetailByID(RateType, WhLoginID);
                if (Detaillist != null && Detaillist.Count > 0)
                {
                    // TransType is compared with the line's RateType as given, with no
                    // ConvertTransType mapping. Callers therefore pass a rate charge type value,
                    // such as RateChargeType.Inventory or InBound, rather than a transaction code.
                    foreach (var info in Detaillist)
                    {
                        //如果与实际相符
                        if (info.RateType == TransType && info.IsActive == "Y")
                        {
                            // The charges of all matching active lines are added up, as billing
                            // gives each of them its own charge.
                            decimal SumPrice = UnitPrice;
                            UnitPrice = 0;
                            #region 计算费用
                            //计算费用单位

                            //标准费率
                            if (info.ChargeMode == RateBillingMode.Fixed)
                            {
                                // Qty is passed signed. CountChargeUnit and the tier methods take
                                // its absolute value themselves.
                                UnitPrice = CountChargeUnit(info.ChargeUnit, Qty, skuInfo, info.ChargePerUnit, WhLoginID) * info.FixedRate;
                            }
                            //计费分级
                            else if (info.ChargeMode == RateBillingMode.ChargeUnitLevel)
                            {
                                if (info.DistMatchedMode == RateDistMatchedMode.MIN_CONDITION_MAX)
                                {
                                    UnitPrice = ChargeUnitLevelByMax(info, skuInfo, Qty, WhLoginID);
                                }
                                if (info.DistMatchedMode == RateDistMatchedMode.MINCONDITIONMAX)
                                {
                                    UnitPrice = ChargeUnitLevelByMin(info, skuInfo, Qty, WhLoginID);
                                }
                            }
                            //存储时间分级
                            else if (info.ChargeMode == RateBillingMode.StcTimeLevel)
                            {
                                if (info.DistMatchedMode == RateDistMatchedMode.MIN_CONDITION_MAX)
                                {
                                    // The date is passed as yyyy-MM-dd text, so the time of day is
                                    // dropped before the storage days are counted.
                                    UnitPrice = StcTimeLevelMax(info, skuInfo, Lot, Qty, Time.ToString("yyyy-MM-dd"), WhLoginID);
                                }
                                if (info.DistMatchedMode == RateDistMatchedMode.MINCONDITIONMAX)
                                {
                                    UnitPrice = StcTimeLevelMin(info, skuInfo, Lot, Qty, Time.ToString("yyyy-MM-dd"), WhLoginID);
                                }
                            }

                            //最大值
                            if (info.MaxCharge > 0)
                            {
                                // Each line is capped, floored and rounded on its own before it
                                // joins the total.
                                if (info.MaxCharge < UnitPrice)
                                {
                                    UnitPrice = info.MaxCharge;
                                }
                            }
                            //最小值
                            if (info.MinCharge > 0)
                            {
                                if (info.MinCharge > UnitPrice)
                                {
                                    UnitPrice = info.MinCharge;
                                }
                            }
                            //取整（四舍五入）
                            if (info.CarryMode == RateCarryMode.CM_Round)
                            {
                                // Default Math.Round sends halves to even, the same as movement
                                // billing: 0.5 becomes 0.
                                UnitPrice = Math.Round(UnitPrice);
                            }
                            //取整(进位)
                            if (info.CarryMode == RateCarryMode.CM_Ceiling)
                            {
                                UnitPrice = Math.Ceiling(UnitPrice);
                            }
                            //取整(舍位)
                            if (info.CarryMode == RateCarryMode.CM_Floor)
                            {
                                UnitPrice = Math.Floor(UnitPrice);
                            }
                            #endregion
                            // Because rounding is applied per line, two matching lines of 10.4 and
                            // 5.4 with CM_Round give 10 + 5 = 15, while rounding their sum of 15.8
                            // would give 16.
                            UnitPrice += SumPrice;
                        }
                    }
                }
                else
                {
                    throw new Exception(WhLoginID + "价目表" + skuInfo.TariffID + " 未找到对应的费率 ");
                }
            }
            else
            {
                // Unlike the billing methods, every error here propagates to the caller instead of
                // being logged. The messages thrown in this method begin with WhLoginID, with no
                // warehouse list and no "@".
                throw new Exception(WhLoginID + "未找到货主" + OwnerID + " 相关货品" + SkuID + ",业务组织失败!");
            }
            return UnitPrice;
        }
        #endregion
    }
}
