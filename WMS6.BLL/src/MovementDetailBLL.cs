/*
 * Manages movement order lines for one warehouse database. It reads lines, inserts or updates a
 * single line after checking its SKU and locations, deletes a set of lines, and imports lines from
 * a table of text cells. A constructor resolves the warehouse code to a list of database IDs, and
 * every other method passes the first entry of that list to the data access layer. The constructor
 * that takes a parameter object also keeps the user context, which insert, update and import read
 * for the user's language and ID. Insert, delete and the import's save step each open their own
 * connection and transaction. The import first turns every row into one or more lines by drawing
 * on stock records in the order set by the SKU's rotation rule, then writes all the lines
 * together.
 */
using System.Data;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;
using System.Collections.Generic;
using System;
using WMS6.Common;
using System.Data.Common;
using WMS6.QueryEntity;
namespace WMS6.BLL
{
    /// <summary>
    /// Handles movement order lines against the warehouse database selected when the object is
    /// constructed.
    /// </summary>
    public class MovementDetailBLL
    {
        /// <summary>
        /// The data access objects are static, so all instances of this class share them.
        /// </summary>
        private static readonly IMovementDetailDA movementDetailDA = DataAccess.CreateMovementDetailDA();
        /// <summary>
        /// Provides the warehouse-to-database lookup used by the constructors and the highest
        /// existing line number used when numbering imported lines.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Used by insert, update and import to check that the from and to locations exist.
        /// </summary>
        private static readonly ILocationDA locDA = DataAccess.CreateLocationDA();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
        private static readonly IInventoryMgtDA inventoryMgtDA = DataAccess.CreateInventoryMgtDA();
        /// <summary>
        /// The rotation rule objects and their detail rows are read only during import, to decide
        /// the order in which stock records are drawn on.
        /// </summary>
        private static readonly IRotationRuleDA rotataionRuleDA = DataAccess.CreateRotationRuleDA();
        private static readonly IRotationRuleDetailDA rotataionRuleDetailDA = DataAccess.CreateRotationRuleDetailDA();
        /// <summary>
        /// Pack data is read only during import, to take the unit of measure for generated lines.
        /// </summary>
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        /// <summary>
        /// Set only by the constructors. It stays null when the parameterless constructor is used
        /// or the warehouse lookup returns nothing, and each data method indexes its first element.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the parameter-object constructor, and only after a database ID was found.
        /// Insert and update read UserLanguage from it, and import reads UserID from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, and no member sets them later, so such an
        /// instance has no database to pass to the data layer.
        /// </summary>
        public MovementDetailBLL()
        {
        }

        /// <summary>
        /// 根据WH获取数据库ID
        /// </summary>
        public MovementDetailBLL(string currentWH)
        {
            // With an empty warehouse code or no database match, dataBaseID stays null and a
            // message is shown. Every later method reads dataBaseID[0].
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Only the first element of the returned list is used anywhere in this class.
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (this.dataBaseID == null)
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
        /// 根据WH获取数据库ID
        /// </summary>
        public MovementDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // Same as the other constructor, but messages follow the user's language. The
            // parameters are kept only when a database ID was found.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new instance is replaced at once, so the field refers to the caller's
                    // object itself.
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        
        /// <summary>
        /// 获取MovementDetail基本信息
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllMovementDetailInfo()
        {

            // Passes only the database ID, so the call applies no filter by order or line.
            return movementDetailDA.GetAllMovementDetail(this.dataBaseID[0]);
        }

        /// <summary>
        /// 获取MovementDetail基本信息
        /// </summary>
        /// <returns>MovementDetailInfo</returns>
        public MovementDetailInfo GetAllMovementDetailByID(string MovementID, string ListID)
        {
            // Looks up one line by order ID and line ID. The stored user parameters are forwarded
            // as they are, including when they are null.
            return movementDetailDA.GetMovementDetailByID(MovementID, ListID, this.dataBaseID[0],this.pubParasInfo);
        }
        /// <summary>
        /// 新增MovementDetail
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>string</returns>
        public string InsertMovementDetail(MovementDetailInfo obj)
        {
            // Stays empty when obj is null, because nothing inside the null check then runs.
            string movementLineID = string.Empty;
            try
            {

                // A null line opens no connection and returns an empty string.
                if (obj != null)
                {
                    // Each call builds its own DataBase object and uses that object's connection,
                    // which is opened here and closed in the finally block below.
                    DataBase doc = new DataBase();
                    DbConnection con = doc.connection;

                    con.Open();
                    // The checks and the insert share one transaction, so the existence checks see
                    // the same state the insert writes into.
                    DbTransaction transact = con.BeginTransaction();
                    try
                    {

                        // A SKU or from location that does not exist throws, and the transaction
                        // is rolled back before any insert.
                        if (!skuDA.CheckSkuIDUnique(doc, transact,obj.OwnerID, obj.SkuID, this.dataBaseID[0]))
                        {
                            throw new Exception("货品" + obj.SkuID + "不存在!");
                        }
                        if (!locDA.CheckLocationIDUnique(doc, transact, obj.FromLoc, this.dataBaseID[0]))
                        {
                            throw new Exception("来源货位" + obj.FromLoc + "不存在!");
                        }
                        if (!locDA.CheckLocationIDUnique(doc, transact, obj.ToLoc, this.dataBaseID[0]))
                        {
                            // A missing target location does not throw here. ToLoc is passed as
                            // the argument of alert F2330_003, and the method then carries on with
                            // the checks and the insert.
                            PublicMethod.GetInstance().ShowAlertMessage("F2330_003", this.pubParasInfo.UserLanguage, new List<string>() { obj.ToLoc });
                        }


                        if (movementDetailDA.CheckMovementDetailIDUnique(doc, transact, obj.MovementID, obj.LineID.ToString(), this.dataBaseID[0]))
                        {
                        }

                        // On creation the updater is the creator, and both timestamps are the
                        // current time.
                        obj.UpdatedBy = obj.CreatedBy;
                        obj.CreatedDate = DateTime.Now;
                        obj.UpdatedDate = DateTime.Now;
                        // The data layer returns a count of affected rows, and a result greater
                        // than zero is treated as a successful insert.
                        if (movementDetailDA.InsertMovementDetail(doc, transact, obj, this.dataBaseID[0]) > 0)
                        {
                            // The new LineID is returned only when a row was inserted. On any
                            // failure the result stays empty.
                            movementLineID = obj.LineID.ToString();

                        }
                        // The commit is reached only when no check or insert threw.
                        transact.Commit();
                    }
                    catch (Exception e)
                    {
                        // Rolls back whatever the transaction wrote before the failure, then hands
                        // the exception to the common handler under the database log type.
                        transact.Rollback();
                        CommonErrorHandler.ErrorHandler(e, LogType.Database);
                    }
                    finally
                    {
                        // Runs after either the commit or the rollback, so the connection opened
                        // above is closed on both paths.
                        con.Close();
                    }

                }
               
            }
            catch (Exception e)
            {
                // Catches failures that happen before or outside the inner try, such as opening
                // the connection or starting the transaction.
                CommonErrorHandler.ErrorHandler(e, LogType.Database);
            }

            // Returns the LineID as text, for example "30", or an empty string.
            return movementLineID;
        }

        
        /// <summary>
        /// 更新MovementDetail信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>string</returns>
        public string UpdateMovementDetail(MovementDetailInfo obj)
        {
            // Stays empty unless the data layer reports at least one updated row.
            string updateRet = string.Empty;
            try
            {
                // These checks run without a transaction, before the update.
                if (!skuDA.CheckSkuIDUnique(obj.OwnerID,obj.SkuID, this.dataBaseID[0]))
                {
                    throw new Exception("货品" + obj.SkuID + "不存在!");
                }
                if (!locDA.CheckLocationIDUnique(obj.FromLoc, this.dataBaseID[0]))
                {
                    throw new Exception("来源货位" + obj.FromLoc + "不存在!");
                }
                if (!locDA.CheckLocationIDUnique(obj.ToLoc, this.dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2330_003", this.pubParasInfo.UserLanguage, new List<string>() { obj.ToLoc});
                }


                // The update runs without a transaction. CreatedBy and the dates are not set here,
                // so the values already on obj are passed on unchanged.
                if (movementDetailDA.UpdateMovementDetail(obj, this.dataBaseID[0]) > 0)
                {
                    // A successful update returns "MovementID , LineID". Otherwise the result is
                    // empty.
                    updateRet = obj.MovementID + " , " + obj.LineID;

                }

            }
            catch (Exception e)
            {
                // A failed SKU or from-location check lands here as well, and the result stays
                // empty.
                CommonErrorHandler.ErrorHandler(e, LogType.Database);
            }

            return updateRet;
        }

        /// <summary>
        /// 删除MovementDetail信息
        /// </summary>
        /// <param name="MovementID"></param>
        /// <param name="IDS"></param>
        /// <returns>string</returns>
        public string DeleteMovement(string MovementID,List<string> IDS)
        {
            // Collects the deleted IDs as a comma-separated list, with a trailing comma that is
            // removed before returning.
            string delectRet = string.Empty;

            DataBase doc = new DataBase();
            DbConnection con = doc.connection;

            // Opening the connection and starting the transaction happen before the try block, so
            // a failure at either step is not handled by the catch below.
            con.Open();
            // All listed lines are deleted in one transaction.
            DbTransaction transact = con.BeginTransaction();
            try
            {

                // The IDs are reported only when at least one row was deleted.
                if (movementDetailDA.DeleteMovementDetail(doc, transact,MovementID, IDS, this.dataBaseID[0]) > 0)
                {
                    // Every ID in IDS is appended once the delete reports at least one row,
                    // whatever the actual count of rows removed.
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        delectRet += IDS[i] + ",";
                    }

                }
                // The commit is reached only if the delete call did not throw.
                transact.Commit();
            }
            catch (Exception e)
            {
                transact.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Database);
            }
            finally
            {
                con.Close();
            }

            // When no row was deleted or the delete failed, nothing was appended, so the method
            // returns an empty string.
            if (delectRet.Length > 0)
            {
                // Removes the trailing comma, so "10,20," becomes "10,20".
                return delectRet.Substring(0, delectRet.Length - 1);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Takes a jagged array whose row 0 holds column names and whose later rows hold values.
        /// All rows are validated and expanded into lines first, and the lines are inserted only
        /// after that. Every path shown returns an empty string.
        /// </summary>
        public string MovementDetailImportByData(string [][]ImportByData)
        {
            // Overwritten by every row that has a non-empty ORDERID, so after the loop it holds
            // the last such value.
            string movementId = string.Empty;

            // These caches last only for this call. They hold SKUs keyed by owner and SKU,
            // rotation rules keyed by rule ID, and packs keyed by PackID.
            Dictionary<string, SkuInfo> SkusInfo = new Dictionary<string, SkuInfo>();
            Dictionary<string, RotationRuleInfo> RotationRulesInfo = new Dictionary<string, RotationRuleInfo>();
            Dictionary<string, PackInfo> PackUOMInfo = new Dictionary<string, PackInfo>();

            // Holds every generated line in row order, and this is the order in which line numbers
            // are assigned later.
            List<MovementDetailInfo> movementAry = new List<MovementDetailInfo>();

            // Tracks stock records already drawn on during this import, so that two rows cannot
            // both use the same free quantity.
            Dictionary<string, InventoryInfo> movementInventoryInfo = new Dictionary<string, InventoryInfo>();

           

            try
            {
                // A null dataBaseID throws here, and the outer catch ends the import before any
                // row is read.
                string DatabaseID = dataBaseID[0];

                // Used only to turn a rotation rule into an ordering for the inventory query.
                OutboundMgtBLL outBLL = new OutboundMgtBLL(this.pubParasInfo);

                // Row 0 is the header. Each data cell is matched to its column through the header
                // name, trimmed and compared in upper case.
                for (int row = 1; row < ImportByData.Length; row++)//r
                {


                    // Holds one row's parsed values. This object is not saved itself; the lines
                    // built from it are.
                    MovementDetailInfo movementDetailInfo = new MovementDetailInfo();

                    // Imported lines are attributed to the current user.
                    movementDetailInfo.CreatedBy = this.pubParasInfo.UserID;
                    movementDetailInfo.UpdatedBy = this.pubParasInfo.UserID;

                    // The loop runs to the length of the data row. A shorter row leaves the later
                    // fields unset, and a row longer than the header makes ImportByData[0][col] go
                    // out of range, which throws and ends the import.
                    for (int col = 0; col < ImportByData[row].Length; col++)//c
                    {
                        // Columns with unrecognised names fall to the default case and are
                        // ignored.
                        switch (ImportByData[0][col].ToUpper().Trim())
                        {
                            // For most columns an empty cell leaves the property at its default.
                            // LOC, LOT, LPN and TOLOC instead set an empty string.
                            case "OWNERID":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.OwnerID = ImportByData[row][col];
                                }
                                break;
                            // Besides setting the row's order, a non-empty ORDERID also updates
                            // the order under which all lines will be saved.
                            case "ORDERID":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.MovementID = ImportByData[row][col];
                                    movementId = movementDetailInfo.MovementID;
                                }
                                break;

                            case "SKU":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.SkuID = ImportByData[row][col];
                                }
                                break;


                            // An empty LOC gives FromLoc an empty string, and that string is then
                            // checked as a location and used to filter stock.
                            case "LOC":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.FromLoc = ImportByData[row][col];
                                }
                                else
                                {
                                    movementDetailInfo.FromLoc = "";
                                }
                                break;
                            case "LOT":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.Lot = ImportByData[row][col];
                                }
                                else
                                {
                                    movementDetailInfo.Lot = "";
                                }
                                break;
                            case "LPN":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.FromLpnID = ImportByData[row][col];
                                }
                                else
                                {
                                    movementDetailInfo.FromLpnID = "";
                                }
                                break;
                            case "QTY":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    // decimal.Parse and DateTime.Parse throw on text they cannot
                                    // read. The outer handler catches this, and the import stops
                                    // before anything is saved.
                                    movementDetailInfo.FromQty = decimal.Parse(ImportByData[row][col]);
                                }
                                break;
                            case "TOLOC":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.ToLoc = ImportByData[row][col];
                                }
                                else
                                {
                                    movementDetailInfo.ToLoc = "";
                                }
                                break;
                            case "VENDORID":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.VendorID = ImportByData[row][col];
                                }
                                break;
                            // The ten lot attribute columns are copied as text and later become
                            // part of the stock filter.
                            case "LOTTABLE01":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr01 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE02":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr02 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE03":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr03 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE04":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr04 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE05":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr05 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE06":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr06 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE07":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr07 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE08":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr08 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE09":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr09 = ImportByData[row][col];
                                }
                                break;
                            case "LOTTABLE10":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.LotAttr10 = ImportByData[row][col];
                                }
                                break;
                            // The three date columns use DateTime.Parse, so the accepted text
                            // depends on the current culture.
                            case "RECEIPTDATE":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.ReceiptDate = DateTime.Parse(ImportByData[row][col]);
                                }
                                break;
                            case "PRODUCEDATE":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.ProduceDate = DateTime.Parse(ImportByData[row][col]);
                                }
                                break;
                            case "EXPIRYDATE":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.ExpiryDate = DateTime.Parse(ImportByData[row][col]);
                                }
                                break;
                            case "EXTERNALLOT":
                                if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                {
                                    movementDetailInfo.ExternalLot = ImportByData[row][col];
                                }
                                break;
                            default:
                                break;
                        }
                       

                    }


                    // Any row that fails validation throws, and nothing is saved, because saving
                    // starts only after every row has been processed.
                    if (!skuDA.CheckSkuIDUnique(movementDetailInfo.OwnerID,movementDetailInfo.SkuID, this.dataBaseID[0]))
                    {
                        // SKU, from location and to location are checked against the database one
                        // row at a time, in that order.
                        throw new Exception("货品" + movementDetailInfo.SkuID + "不存在!");
                    }

                    // An empty FromLoc is passed to the check as an empty string, so it must exist
                    // as a location for the row to pass.
                    if (!locDA.CheckLocationIDUnique(movementDetailInfo.FromLoc, this.dataBaseID[0]))
                    {
                        throw new Exception("来源货位" + movementDetailInfo.FromLoc + "不存在!");
                    }
                    // Unlike insert and update, a missing target location throws during import and
                    // stops the whole import.
                    if (!locDA.CheckLocationIDUnique(movementDetailInfo.ToLoc, this.dataBaseID[0]))
                     {
                         throw new Exception("目标货位" + movementDetailInfo.ToLoc + "不存在!");
                     }
                      
                     

                    #region CHECK SKU ,Rot  

                    //sku

                    SkuInfo skuInfo = null;
                    // SKUs are cached by owner and SkuID together, matching the lookup, which
                    // also passes the row's owner.
                    string skuKey = movementDetailInfo.OwnerID + "|" + movementDetailInfo.SkuID;
                    // A null lookup result is cached as well. A row whose SKU lookup returns null
                    // skips the block below and adds no lines.
                    if (!SkusInfo.ContainsKey(skuKey))
                    {
                        skuInfo = skuDA.GetSkuByID(movementDetailInfo.OwnerID, movementDetailInfo.SkuID, DatabaseID);
                        SkusInfo.Add(skuKey, skuInfo);
                    }
                    else
                    {
                        SkusInfo.TryGetValue(skuKey, out skuInfo);
                    }

                    // Every line-building step below needs skuInfo for the rotation rule, PackID
                    // and unit of measure.
                    if (skuInfo != null)
                    {
                        // Only SKUs flagged "Y" as active may be imported.
                        if (skuInfo.IsActive != "Y")
                        {
                            throw new Exception(movementDetailInfo.SkuID + "( 货主" + movementDetailInfo.OwnerID + "  Sku(货品 " + movementDetailInfo.SkuID + ")未启用,导入失败");
                        }
                        //  可以使用的SKU，接下来需要为离开生成任务做准备，要找出SKU的周转规则

                        RotationRuleInfo rotationrule = null;
                        // The rotation rule and its details are loaded once per rule ID and reused
                        // for later rows. A SKU whose rule cannot be found aborts the import.
                        if (!RotationRulesInfo.ContainsKey(skuInfo.RotationRuleID))
                        {
                            // Read only when the rule ID is not yet cached. Its detail rows are
                            // attached before the rule is cached, so later rows get the complete
                            // rule.
                            rotationrule = rotataionRuleDA.GetRotationRuleByID(skuInfo.RotationRuleID, DatabaseID);
                            if (rotationrule != null)
                            {
                                rotationrule.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(rotationrule.RotationRuleID, DatabaseID);
                                RotationRulesInfo.Add(rotationrule.RotationRuleID, rotationrule);

                            }
                            else
                            {
                                throw new Exception("货品" + movementDetailInfo.SkuID + "没有指定周转规则,导入失败");
                            }
                        }
                        else
                        {
                            RotationRulesInfo.TryGetValue(skuInfo.RotationRuleID, out rotationrule);
                        }

                        // The ordering built from the SKU's rotation rule decides which stock
                        // records are drawn on first.
                        string orderBy = outBLL.OrganizeRotationRule(rotationrule);


                        // lot

                        LotAttributeInfo lotAttribute = new LotAttributeInfo();
                        // The filter combines owner, SKU, the ten lot attributes, the three dates,
                        // external lot and vendor from the imported row.
                        lotAttribute.OwnerID = movementDetailInfo.OwnerID;
                        lotAttribute.SkuID = movementDetailInfo.SkuID;
                        lotAttribute.LotAttr01 = movementDetailInfo.LotAttr01;
                        lotAttribute.LotAttr02 = movementDetailInfo.LotAttr02;
                        lotAttribute.LotAttr03 = movementDetailInfo.LotAttr03;
                        lotAttribute.LotAttr04 = movementDetailInfo.LotAttr04;
                        lotAttribute.LotAttr05 = movementDetailInfo.LotAttr05;
                        lotAttribute.LotAttr06 = movementDetailInfo.LotAttr06;
                        lotAttribute.LotAttr07 = movementDetailInfo.LotAttr07;
                        lotAttribute.LotAttr08 = movementDetailInfo.LotAttr08;
                        lotAttribute.LotAttr09 = movementDetailInfo.LotAttr09;
                        lotAttribute.LotAttr10 = movementDetailInfo.LotAttr10;
                        lotAttribute.ProduceDate = movementDetailInfo.ProduceDate;
                        lotAttribute.ExpiryDate = movementDetailInfo.ExpiryDate;
                        lotAttribute.ReceiptDate = movementDetailInfo.ReceiptDate;
                        lotAttribute.ExternalLot = movementDetailInfo.ExternalLot;
                        lotAttribute.VendorID = movementDetailInfo.VendorID;


                        //<<<<<Query for inventory from Sku level and lot,loc,lpn level>>>>>

                        List<InventoryInfo> inventoryInfo = inventoryMgtDA.GetInventoryInfoByLotAttribute(lotAttribute, movementDetailInfo.FromLoc, movementDetailInfo.FromLpnID, orderBy, DatabaseID);
                        // A null or empty result skips the allocation and goes to the else branch,
                        // which writes one line without a target LPN.
                        if (inventoryInfo != null && inventoryInfo.Count > 0)
                        {
                            // A request of zero leaves moveQty at 0, so the first record with free
                            // stock hits the break, moveQty still equals FromQty, and the fallback
                            // line is written.
                            decimal moveQty = movementDetailInfo.FromQty;
                            // When free stock covers only part of the request, only the covered
                            // lines are added, and the uncovered remainder gets no line of its
                            // own.
                            for (int i = 0; i < inventoryInfo.Count; i++)
                            {
                                // Free quantity is Qty less allocated, expected, pending move-in
                                // and picked quantities. For example, Qty 100 with 20 allocated
                                // and 10 picked, and the others 0, leaves 70.
                                InventoryInfo inventoryInfoItem = null;
                                // The key is Lot, Loc and LpnID joined with no separator. When an
                                // earlier row of this same import already drew on this stock
                                // record, the cached copy is used, so its reduced Qty counts here
                                // instead of the fresh database value.
                                if (movementInventoryInfo.ContainsKey(inventoryInfo[i].Lot + inventoryInfo[i].Loc + inventoryInfo[i].LpnID))
                                {
                                    inventoryInfoItem = movementInventoryInfo[inventoryInfo[i].Lot + inventoryInfo[i].Loc + inventoryInfo[i].LpnID];
                                }
                                else
                                {
                                     // The record from the current query is used as it is when no
                                     // earlier row has drawn on it.
                                     inventoryInfoItem = inventoryInfo[i];
                                }
                                //can use Inventory

                                decimal availableQty = inventoryInfoItem.Qty - inventoryInfoItem.AllocatedQty - inventoryInfoItem.ExpectedQty - inventoryInfoItem.PendingMoveIn - inventoryInfoItem.PickedQty;
                                // Records with no on-hand stock or no free quantity are skipped
                                // without using any of the request.
                                if (inventoryInfoItem.Qty > 0 && availableQty > 0)
                                {

                                    // Once the request is fully covered, the remaining records in
                                    // rotation order are left untouched.
                                    if (moveQty > 0)
                                    {
                                        // Each record drawn on gives its own line, with the same
                                        // order, owner, SKU and source as the imported row.
                                        MovementDetailInfo moveDetail = new MovementDetailInfo();


                                        moveDetail.MovementID = movementDetailInfo.MovementID;
                                        moveDetail.OwnerID = movementDetailInfo.OwnerID;
                                        moveDetail.SkuID = movementDetailInfo.SkuID;
                                        moveDetail.FromLoc = movementDetailInfo.FromLoc;
                                        moveDetail.FromLpnID = movementDetailInfo.FromLpnID;

                                        moveDetail.ToLoc = movementDetailInfo.ToLoc;
                                        // The target LPN and lot come from the inventory record
                                        // drawn on, not from the imported row.
                                        moveDetail.ToLpnID = inventoryInfoItem.LpnID;
                                        moveDetail.Lot = inventoryInfoItem.Lot;

                                        // Every split line keeps the full imported quantity in
                                        // FromQty, while Qty holds only that line's share.
                                        moveDetail.FromQty = movementDetailInfo.FromQty;
                                        // The requested quantity is spread over records in
                                        // rotation order. For example, a request of 120 against
                                        // available 50 and then 100 yields two lines, one of 50
                                        // and one of 70.
                                        if (moveQty <= availableQty)
                                        {
                                            moveDetail.Qty = moveQty;
                                            moveQty = 0;
                                        }
                                        else
                                        {
                                            moveDetail.Qty = availableQty;
                                            moveQty = moveQty - availableQty;
                                        }
                                        

                                        // The pack comes from the SKU, not from any column of the
                                        // imported row.
                                        moveDetail.PackID = skuInfo.PackID;

                                        PackInfo packInfo = null;
                                        // Pack data is cached per PackID, and the line's unit of
                                        // measure is taken from PackUom1.
                                        if (!PackUOMInfo.ContainsKey(skuInfo.PackID))
                                        {
                                            // If this lookup returns null, the null is cached, and
                                            // reading PackUom1 below throws and ends the import.
                                            packInfo = packDA.GetPackByID(skuInfo.PackID, DatabaseID);
                                            PackUOMInfo.Add(skuInfo.PackID, packInfo);
                                        }
                                        else
                                        {
                                            PackUOMInfo.TryGetValue(skuInfo.PackID, out  packInfo);
                                        }

                                        // The unit of measure is always PackUom1, whatever unit
                                        // the imported quantity was meant in.
                                        moveDetail.UomID = packInfo.PackUom1;

                                        // Reason code and remark are always empty for imported
                                        // lines.
                                        moveDetail.ReasonCode = "";
                                        moveDetail.Remark = "";

                                        // Generated lines start in status "New" and carry the
                                        // current user as both creator and updater.
                                        moveDetail.Status = "New";
                                        moveDetail.CreatedBy = this.pubParasInfo.UserID;
                                        moveDetail.CreatedDate = DateTime.Now;

                                        moveDetail.UpdatedBy = this.pubParasInfo.UserID;
                                        moveDetail.UpdatedDate = DateTime.Now;
                                        movementAry.Add(moveDetail);
                                        //记录已使用详情
                                        inventoryInfoItem.Qty -= moveDetail.Qty;

                                        // Only Qty is reduced after a draw, so the next row's
                                        // availableQty for this record drops by exactly the amount
                                        // just assigned. The copy is stored under the same joined
                                        // key that the lookup above reads.
                                        if (!movementInventoryInfo.ContainsKey(inventoryInfoItem.Lot + inventoryInfoItem.Loc + inventoryInfoItem.LpnID))
                                        {
                                            movementInventoryInfo.Add(inventoryInfoItem.Lot + inventoryInfoItem.Loc + inventoryInfoItem.LpnID, inventoryInfoItem);
                                        }
                                        else
                                        {
                                            movementInventoryInfo[inventoryInfoItem.Lot + inventoryInfoItem.Loc + inventoryInfoItem.LpnID] = inventoryInfoItem;
                                        }

                                    

                                    }
                                    else
                                    {
                                        // The remaining records are not visited once the request
                                        // is covered.
                                        break;
                                    }
                                }
                            }

                            // moveQty is unchanged only when no record had free stock. One line is
                            // then written with the imported lot, an empty target LPN and no Qty
                            // set here.
                            if (moveQty == movementDetailInfo.FromQty)
                            {
                                //<<<根据lot 无法找到LPN =Null>>>

                                MovementDetailInfo moveDetail = new MovementDetailInfo();


                                // This fallback copies the order, owner, SKU and source locations
                                // from the imported row, just as the split lines do.
                                moveDetail.MovementID = movementDetailInfo.MovementID;
                                moveDetail.OwnerID = movementDetailInfo.OwnerID;
                                moveDetail.SkuID = movementDetailInfo.SkuID;
                                moveDetail.FromLoc = movementDetailInfo.FromLoc;
                                moveDetail.FromLpnID = movementDetailInfo.FromLpnID;

                                moveDetail.ToLoc = movementDetailInfo.ToLoc;
                                // No stock record was used, so there is no LPN to copy and the
                                // target LPN is empty.
                                moveDetail.ToLpnID = "";
                                moveDetail.Lot = movementDetailInfo.Lot;

                                // Only FromQty is set. Qty keeps whatever value a new
                                // MovementDetailInfo starts with.
                                moveDetail.FromQty = movementDetailInfo.FromQty;
                              



                                moveDetail.PackID = skuInfo.PackID;

                                PackInfo packInfo = null;
                                if (!PackUOMInfo.ContainsKey(skuInfo.PackID))
                                {
                                    packInfo = packDA.GetPackByID(skuInfo.PackID, DatabaseID);
                                    PackUOMInfo.Add(skuInfo.PackID, packInfo);
                                }
                                else
                                {
                                    PackUOMInfo.TryGetValue(skuInfo.PackID, out  packInfo);
                                }

                                moveDetail.UomID = packInfo.PackUom1;

                                moveDetail.ReasonCode = "";
                                moveDetail.Remark = "";

                                moveDetail.Status = "New";
                                moveDetail.CreatedBy = this.pubParasInfo.UserID;
                                moveDetail.CreatedDate = DateTime.Now;

                                moveDetail.UpdatedBy = this.pubParasInfo.UserID;
                                moveDetail.UpdatedDate = DateTime.Now;
                                movementAry.Add(moveDetail);
                            
                            }
                        }
                        else
                        {
                            //<<<根据lot 无法找到LPN =Null>>>

                            MovementDetailInfo moveDetail = new MovementDetailInfo();


                            // Reached when the stock query found no record at all, and it builds
                            // the same fallback line as the branch above.
                            moveDetail.MovementID = movementDetailInfo.MovementID;
                            moveDetail.OwnerID = movementDetailInfo.OwnerID;
                            moveDetail.SkuID = movementDetailInfo.SkuID;
                            moveDetail.FromLoc = movementDetailInfo.FromLoc;
                            moveDetail.FromLpnID = movementDetailInfo.FromLpnID;

                            moveDetail.ToLoc = movementDetailInfo.ToLoc;
                            moveDetail.ToLpnID = "";
                            moveDetail.Lot = movementDetailInfo.Lot;

                            moveDetail.FromQty = movementDetailInfo.FromQty;




                            moveDetail.PackID = skuInfo.PackID;

                            PackInfo packInfo = null;
                            if (!PackUOMInfo.ContainsKey(skuInfo.PackID))
                            {
                                packInfo = packDA.GetPackByID(skuInfo.PackID, DatabaseID);
                                PackUOMInfo.Add(skuInfo.PackID, packInfo);
                            }
                            else
                            {
                                PackUOMInfo.TryGetValue(skuInfo.PackID, out  packInfo);
                            }

                            // Like the other branches, this reads PackUom1 from the cached pack,
                            // so a null pack throws here as well.
                            moveDetail.UomID = packInfo.PackUom1;

                            moveDetail.ReasonCode = "";
                            moveDetail.Remark = "";

                            moveDetail.Status = "New";
                            moveDetail.CreatedBy = this.pubParasInfo.UserID;
                            moveDetail.CreatedDate = DateTime.Now;

                            moveDetail.UpdatedBy = this.pubParasInfo.UserID;
                            moveDetail.UpdatedDate = DateTime.Now;
                            movementAry.Add(moveDetail);
                        }

                      


                    }


                    #endregion

                }

                // A file whose every row produced no line, for example because each SKU lookup
                // returned null, opens no connection and saves nothing.
                if (movementAry != null && movementAry.Count > 0)
                {
                    // movementId holds the ORDERID of the last row that had one, so every
                    // generated line is numbered and saved under that order.
                    int lineid = 0;

                    // Line numbers continue after the highest existing line of the order, in steps
                    // of 10. If the highest is 30, the new lines become 40, 50, 60 and so on.
                    lineid = commonMethod.GetMaxLineID("MOVEMENT_DETAIL", movementId, DatabaseID);

                    #region  SAVE
                    // The SAVE step uses a new connection of its own, opened only after all rows
                    // have been validated and expanded.
                    DataBase dataBase = new DataBase();
                    DbConnection connection = dataBase.connection;

                    connection.Open();
                    DbTransaction transaction = connection.BeginTransaction();

                    // All generated lines are inserted in one transaction, so any failed insert
                    // rolls back the whole import.
                    try
                    {

                        for (int i = 0; i < movementAry.Count; i++)
                        {
                            // The line ID is raised before it is assigned, so the first new line
                            // is ten above the highest existing one.
                            lineid += 10;
                            movementAry[i].LineID = lineid;
                            // The insert's row count is not checked, so an insert that affects no
                            // rows does not stop the loop.
                            movementDetailDA.InsertMovementDetail(dataBase, transaction, movementAry[i], DatabaseID);

                        }

                        // The commit is reached only when every insert in the loop has run without
                        // throwing.
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // Undoes every line inserted so far in this import, so none of them
                        // remain.
                        transaction.Rollback();
                        CommonErrorHandler.ErrorHandler(e, LogType.Database);

                    }
                    finally
                    {
                        connection.Close();
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                // Catches parse failures, failed checks, missing rules and errors in the lookups,
                // all of which happen before the save step.
                CommonErrorHandler.ErrorHandler(ex, LogType.Database);
            }

            // The result is empty whether the lines were saved or not, so it does not report the
            // outcome.
            return "";
        }


    }
}
