/*
 * Manages wave templates, which are stored rules for picking warehouse order lines into waves, and
 * turns a template into waves. The public data methods all reach their database through
 * dataBaseID[0], which the warehouse constructors fill. Insert, update, delete and wave creation
 * each open their own connection and transaction, commit on success, roll back and pass errors to
 * CommonErrorHandler otherwise, and close the connection in finally. CreatedWaveByWaveTemplate
 * first calls PreviewWaveByWaveTemplate, which turns the template into a list of SQL condition
 * strings and fetches matching unbatched order lines. It then groups those lines and writes one
 * wave header with its details per group. It marks each line batched and refreshes wave status,
 * all in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using System.Data.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// Each instance holds per-warehouse state in two fields, while the data-access objects below
    /// are static and shared.
    /// </summary>
    public class WaveTemplateBLL
    {
        /// <summary>
        /// Created once by the DataAccess factory when the type is first used and shared by all
        /// instances. Write calls receive the caller's DataBase and transaction, while reads
        /// receive the database ID but no transaction.
        /// </summary>
        private static readonly IWaveTemplateDA waveTemplateDA = DataAccess.CreateWaveTemplateDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly IWaveDA waveDA = DataAccess.CreateWaveDA();
        private static readonly IWaveDetailDA waveDetail = DataAccess.CreateWaveDetailDA();
        private static readonly IFilterConfigDetailDA FilterConfigDA = DataAccess.CreateFilterConfigDetailDA();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        private static readonly IUserMessageDA userMessageDA = DataAccess.CreateUserMessageDA();


        /// <summary>
        /// Database identifiers returned by GetDataBaseID for the current warehouse, of which only
        /// element 0 is read. It stays null after the parameterless constructor or an empty
        /// warehouse code, and every data method indexes it, so those methods need one of the other
        /// constructors to have succeeded.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Caller context such as user ID and language. It is kept only when the PubParasInfo
        /// constructor finds a database. The duplicate alert in InsertWaveTemplate, the preview
        /// query and every user ID written during wave creation read it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves both fields null, so objects built this way cannot reach the database through any
        /// data method.
        /// </summary>
        public WaveTemplateBLL()
        {
        }
        /// <summary>
        ///  构造函数
        /// </summary>
        /// <param name="currentWH"></param>
        public WaveTemplateBLL(string currentWH)
        {
            // An empty warehouse code raises alert C002, and a code with no database mapping
            // raises C001. This constructor never sets pubParasInfo, so the duplicate alert in
            // InsertWaveTemplate and wave creation need the PubParasInfo constructor instead.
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
        /// 构造函数
        /// </summary>
        public WaveTemplateBLL(PubParasInfo tempPubParasInfo)
        {
            // Performs the same lookup as the string constructor, but alerts use the caller's
            // language, and pubParasInfo is stored only after a database is found.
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

        /// <summary>
        /// 获取所有波次模板信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllWaveTemplateInfo()
        {
            // Returns the data layer's DataSet unchanged for the resolved database.
            return waveTemplateDA.GetAllWaveTemplate(dataBaseID[0]);
        }

        /// <summary>
        /// 查询波次模板
        /// </summary>
        /// <param name="waveQuery"></param>
        /// <returns></returns>
        public DataSet GetWaveTemplateByQueryList(WaveTemplateQueryEntity waveQuery)
        {

            // Builds filter entries as a column name followed by the entered text. For example,
            // WaveTemplateID "WT01" gives " WAVE_TEMPLATE_ID WT01". A blank field adds nothing, so
            // an empty query sends an empty list together with the query entity.
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(waveQuery.WaveTemplateID))
            {
                list.Add(" WAVE_TEMPLATE_ID " + waveQuery.WaveTemplateID.ToString());
            }
            if (!string.IsNullOrEmpty(waveQuery.Descr))
            {
                list.Add(" DESCR " + waveQuery.Descr.ToString());
            }
            DataSet ds = waveTemplateDA.GetWaveTemplateByQueryList(list, waveQuery, dataBaseID[0]);

            return ds;
        }

        /// <summary>
        /// 根据波次模板编号获取波次模板
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public WaveTemplateInfo GetWaveTemplateByID(string id)
        {
            // Returns whatever the data layer gives for the ID. PreviewWaveByWaveTemplate treats a
            // null result as a missing template.
            WaveTemplateInfo entity = waveTemplateDA.GetWaveTemplateByID(id, dataBaseID[0]);
            return entity;
        }

        /// <summary>
        /// 插入波次模板
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertWaveTemplate(WaveTemplateInfo obj)
        {
            // This connection carries one transaction that is handed to both the number generator
            // and the insert, so the generated ID and the new row share one commit or rollback.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string sucess = string.Empty;
            try
            {
                // A blank ID is replaced by the next number from the "WaveTemplate" sequence. A
                // supplied ID is kept as given.
                if (string.IsNullOrEmpty(obj.WaveTemplateID))
                {
                    obj.WaveTemplateID = commonMethod.GenNextNumStr(db, tran, "WaveTemplate", dataBaseID[0]);
                }
                //设置时间
                obj.UpdatedBy = obj.CreatedBy;
                // UpdatedBy copies CreatedBy, and both dates are read from the local clock,
                // overwriting any values the caller set on the object.
                obj.CreatedDate = DateTime.Now;
                obj.UpdatedDate = DateTime.Now;

                //检查主键是否重复
                if (waveTemplateDA.CheckWaveTemplateIDUnique(db, tran, obj.WaveTemplateID, dataBaseID[0]))
                {
                    // The duplicate check runs inside the try block. If the alert throws, the
                    // catch rolls back and the method returns an empty string, because sucess is
                    // still empty at that point.
                    PublicMethod.GetInstance().ShowAlertMessage("F7300_001", pubParasInfo.UserLanguage, new List<string> { obj.WaveTemplateID });
                }
                // The template ID is returned only when the insert reports at least one affected
                // row. Otherwise the empty string tells the caller nothing was written, although
                // the transaction still commits.
                if (waveTemplateDA.InsertWaveTemplate(db, tran, obj, dataBaseID[0]) > 0)
                {
                    sucess = obj.WaveTemplateID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                // The rollback undoes everything done on this transaction, and the error is passed
                // to CommonErrorHandler rather than rethrown here.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // Closing in finally releases the connection on both the commit and the rollback
                // paths.
                conn.Close();
            }
            return sucess;
        }

        /// <summary>
        /// 修改波次模板
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateWaveTemplate(WaveTemplateInfo obj)
        {
            // The same open, transaction, commit or rollback, and close pattern as the insert
            // applies here.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string sucess = string.Empty;
            try
            {
                // The result is the template ID when the data layer reports an affected row,
                // otherwise empty. No audit stamps are set here, so they come from the caller's
                // object as passed.
                if (waveTemplateDA.UpdateWaveTemplate(db, tran, obj, dataBaseID[0]) > 0)
                {
                    sucess = obj.WaveTemplateID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return sucess;
        }

        /// <summary>
        /// 批量删除波次模板
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string DeleteWaveTemplate(List<string> IDS)
        {
            string sucess = string.Empty;

            // The whole ID list goes to the data layer in one call under one transaction.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                //调用Delete方法批量删除方法
                if (waveTemplateDA.DeleteWaveTemplate(db, tran, IDS, dataBaseID[0]) > 0)
                {
                    // When the data layer reports any deleted row, every requested ID is listed,
                    // not only the ones that matched. For example, ["W1","W2"] builds "W1,W2,"
                    // before trimming.
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        sucess += IDS[i] + ",";
                    }
                }
                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            // Drops the trailing comma, so "W1,W2," becomes "W1,W2". A zero count leaves sucess
            // empty, and the method returns "".
            if (sucess.Length > 0)
            {
                return sucess.Substring(0, sucess.Length - 1);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 根据波次模板生成波次单
        /// </summary>
        /// <param name="waveTemplateID"></param>
        /// <returns></returns>
        public string CreatedWaveByWaveTemplate(string waveTemplateID)
        {
            // The result accumulates each generated wave ID followed by a semicolon, for example
            // "W001;W002;". It stays empty when the preview returns no lines.
            string sucess = string.Empty;

            // The preview runs before any transaction and outside the try block below. Its
            // exceptions for a missing or inactive template, automatic run mode or too few orders
            // therefore reach the caller directly.
            List<OrderDetailInfo> list = PreviewWaveByWaveTemplate(waveTemplateID);
            if (list != null && list.Count > 0)
            {
                // Reads the template again to get its grouping switches.
                WaveTemplateInfo WaveTemplate = waveTemplateDA.GetWaveTemplateByID(waveTemplateID, dataBaseID[0]);

                Dictionary<string, List<OrderDetailInfo>> dictionary = new Dictionary<string, List<OrderDetailInfo>>();
                // Each enabled switch appends its field to a grouping key in the fixed order
                // owner, customer, carrier, then transport mode. For example, with owner and
                // carrier on, owner "O1" and carrier "CA" give the key "O1CA", and all lines
                // sharing that key become one wave. With no switch on, every line goes under the
                // single key "orderDetail" and forms one wave.
                if (WaveTemplate.WaveGeneratedByOwner == "Y" || WaveTemplate.WaveGeneratedByCarrier == "Y" ||
                    WaveTemplate.WaveGeneratedByCustomer == "Y" || WaveTemplate.WaveGeneratedByTransMode == "Y")
                {
                    foreach (var item in list)
                    {
                        string valueByOrder = string.Empty;
                        if (WaveTemplate.WaveGeneratedByOwner == "Y")
                        {
                            valueByOrder = item.OwnerID;
                        }
                        if (WaveTemplate.WaveGeneratedByCustomer == "Y")
                        {
                            valueByOrder += item.ConsigneeID;
                        }
                        if (WaveTemplate.WaveGeneratedByCarrier == "Y")
                        {
                            valueByOrder += item.CarrierID;
                        }
                        if (WaveTemplate.WaveGeneratedByTransMode == "Y")
                        {
                            valueByOrder += item.TransportationMode;
                        }
                        // A new key starts a list with this line.
                        if (!dictionary.ContainsKey(valueByOrder))
                        {
                            List<OrderDetailInfo> newValue = new List<OrderDetailInfo>();
                            newValue.Add(item);
                            dictionary.Add(valueByOrder, newValue);
                        }
                        else
                        {
                            // For an existing key, the stored list is fetched, the line is
                            // appended, and the list is stored back under the same key.
                            List<OrderDetailInfo> newValue = new List<OrderDetailInfo>();
                            dictionary.TryGetValue(valueByOrder, out newValue);
                            dictionary.Remove(valueByOrder);
                            newValue.Add(item);
                            dictionary.Add(valueByOrder, newValue);
                        }
                    }
                }
                else
                {
                    dictionary.Add("orderDetail", list);
                }
                // One transaction spans every group of this run. A failure in any group rolls back
                // all headers, details, flag updates and messages written so far.
                DataBase db = new DataBase();
                DbConnection conn = db.connection;
                conn.Open();
                DbTransaction tran = conn.BeginTransaction();
                string waveID = string.Empty;
                try
                {
                    foreach (var item in dictionary)
                    {
                        //生成波次单头
                        WaveInfo wave = new WaveInfo();
                        // Each group gets its own wave ID from the "WAVE" sequence, generated with
                        // the same db and transaction.
                        waveID = commonMethod.GenNextNumStr(db, tran, "WAVE", dataBaseID[0]);
                        wave.WaveID = waveID;
                        // Header fields the template does not drive are set to empty strings or
                        // zero. The description names the source template, and the status starts
                        // as "New".
                        wave.WaveType = "";
                        wave.PalletPickDispatchMethod = "";
                        wave.PiecePickDispatchMethod = "";
                        wave.AllowConsolidation = "";
                        wave.AutoBatch = "";
                        wave.BatchFlag = "";
                        wave.CasePickDispatchMethod = "";
                        wave.ExternalWaveID = "";
                        wave.LabelsPerCase = 0;
                        wave.LabelsPerPallet = 0;
                        wave.Descr = "波次模板" + waveTemplateID + "生成！";

                        wave.CreatedBy = pubParasInfo.UserID;
                        wave.Status = "New";
                        wave.UpdatedBy = wave.CreatedBy;
                        wave.CreatedDate = DateTime.Now;
                        wave.UpdatedDate = DateTime.Now;
                        // Details, the status refresh and the message follow only when the header
                        // insert reports a row. The wave ID is still appended to the result after
                        // this block either way.
                        if (waveDA.InsertWave(db, tran, wave, dataBaseID[0]) > 0)
                        {
                            //插入波次明细
                            List<OrderDetailInfo> orderDetailsList = item.Value;

                            foreach (var item2 in orderDetailsList)
                            {
                                // Each order line becomes one wave detail keyed by order ID and
                                // line ID. It copies the line's status as the processing status
                                // and stamps the current user.
                                WaveDetailInfo waveDetailEntity = new WaveDetailInfo();
                                waveDetailEntity.WaveID = waveID;
                                waveDetailEntity.OrderID = item2.OrderID;
                                waveDetailEntity.OrderLineID = item2.LineID;
                                waveDetailEntity.ProcessStatus = item2.Status;


                                waveDetailEntity.CreatedBy = pubParasInfo.UserID;
                                waveDetailEntity.UpdatedBy = waveDetailEntity.CreatedBy;

                                // After a detail row is written, the order line's batch flag is
                                // set to "Y". The preview selects only lines whose BATCH_FLAG is
                                // 'N', so this keeps the line out of later waves.
                                if (waveDetail.InsertWaveDetail(db, tran, waveDetailEntity, dataBaseID[0]) > 0)
                                {
                                    waveID = waveDetailEntity.WaveID;
                                    //修改批量状态
                                    orderDetailDA.UpdateOrderDetailBatchFlag(db, tran, "Y", waveDetailEntity.OrderID, waveDetailEntity.OrderLineID.ToString(), dataBaseID[0]);
                                }
                            }
                           
                            //更新波次状态
                            WaveBLL waveBLL = new WaveBLL(pubParasInfo);
                            // Wave status is recalculated through WaveBLL on the same transaction,
                            // after all details of this wave exist.
                            waveBLL.UpdateWaveStatusByOrderID(db, tran, waveID);


                            // The "WaveTemplateAjax" setting is read once per group through a call
                            // that receives no transaction. Only the value "Y" adds a system
                            // message addressed to the current user.
                            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("WaveTemplateAjax", dataBaseID[0], pubParasInfo);
                            if (sysSettingInfo != null)
                            {
                                if (sysSettingInfo.Value == "Y")
                                {
                                    UserMessageInfo msginfo = new UserMessageInfo();
                                    msginfo.FromName = "";
                                    msginfo.FromUserID = "";
                                    msginfo.IsActive = "Y";
                                    msginfo.IsRead = "N";
                                    // The text uses the result string as it stands before this
                                    // group's ID is appended, so it holds the IDs from earlier
                                    // groups of this run.
                                    msginfo.MessageContent = "生成波次单" + sucess;
                                    msginfo.MessageTitle = "波次模板生成数据";
                                    msginfo.SystemCreated = "Y";
                                    msginfo.ToName = "";
                                    msginfo.ToUserID = pubParasInfo.UserID;

                                    msginfo.CreatedBy = pubParasInfo.UserID;
                                    msginfo.UpdatedBy = msginfo.CreatedBy;
                                    // The message is written with the same db and transaction, so
                                    // a rollback of the run also reaches this call.
                                    userMessageDA.InsertUserMessage(db, tran, msginfo, new List<string> { "sysadm." });
                                }
                            }
                        }
                        // Adds the wave ID and a separating semicolon for every group.
                        sucess += waveID + ";";
                    }


                    // Commits once, after every group has been processed.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rolls back every group together, and the error is passed to
                    // CommonErrorHandler rather than rethrown here.
                    tran.Rollback();
                    CommonErrorHandler.ErrorHandler(ex, LogType.Error);
                }
                finally
                {
                    conn.Close();
                }
            }

            return sucess;
        }

        /// <summary>
        /// 根据波次模板生成筛选列表
        /// </summary>
        /// <param name="waveTemplateID">波次模板</param>
        /// <returns></returns>
        public List<OrderDetailInfo> PreviewWaveByWaveTemplate(string waveTemplateID)
        {
            // This stays null only until the data-layer query. Every path that skips the query
            // throws, so callers receive either the query's list or an exception.
            List<OrderDetailInfo> sucess = null;
            WaveTemplateInfo WaveTemplate = waveTemplateDA.GetWaveTemplateByID(waveTemplateID, dataBaseID[0]);
            // A missing template, or one whose IsActive is anything other than "Y", throws
            // "未找到数据源!".
            if (WaveTemplate != null && WaveTemplate.IsActive == "Y")
            {
                List<string> waveWhereStr = new List<string>();
                // Only RunMode "Manual" is handled. Any other mode throws, so other modes can
                // neither be previewed nor run here.
                if (WaveTemplate.RunMode == "Manual")
                {

                    if (!string.IsNullOrEmpty(WaveTemplate.WaveSelection))
                    {
                        // The template's named "WaveSel" filter statements are expanded into
                        // condition strings ahead of the template's own conditions.
                        List<FilterStatementInfo> filter = FilterConfigDA.GetFilterStatementByID("WaveSel", WaveTemplate.WaveSelection, dataBaseID[0]);
                        if (filter != null && filter.Count > 0)
                        {
                            string LeftParen;
                            string RightParen;
                            foreach (FilterStatementInfo item in filter)
                            {
                                LeftParen = string.Empty;
                                RightParen = string.Empty;
                                // LeftParen and RightParen are counts, so a LeftParen of 2 gives
                                // "((" and 0 gives none. Each statement is joined from the
                                // parentheses, AndOr, the attribute with every "@_@" removed, the
                                // operand and the literal value, in that order.
                                for (int i = 0; item.LeftParen > i; i++)
                                {
                                    LeftParen += "(";
                                }

                                for (int i = 0; item.RightParen > i; i++)
                                {
                                    RightParen += ")";
                                }
                                waveWhereStr.Add(LeftParen + item.AndOr + "  " + item.Attribute.Replace("@_@", "") + "  " + item.Operand + " " + item.LiteralValue + RightParen + " ");
                            }
                        }
                    }

                    // MaxOrders is passed to the data layer as its own text argument, not as a
                    // condition string.
                    string MaxOrders = WaveTemplate.MaxOrders.ToString();
                    // new DateTime(), that is DateTime.MinValue, marks an unset bound throughout
                    // the date logic below.
                    DateTime orderDateAfter = new DateTime();
                    DateTime orderDateBefore = new DateTime();
                    // Days, hours and minutes before are subtracted cumulatively from now. For
                    // example, DaysBefore 1 and HoursBefore 2 give now minus 26 hours. Zero or
                    // negative values are ignored.
                    if (WaveTemplate.DaysBefore > 0)
                    {
                        orderDateBefore = DateTime.Now;
                        orderDateBefore = orderDateBefore.AddDays(WaveTemplate.DaysBefore * -1);
                    }
                    if (WaveTemplate.HoursBefore > 0)
                    {
                        if (orderDateBefore == new DateTime())
                        {
                            orderDateBefore = DateTime.Now;
                        }
                        orderDateBefore = orderDateBefore.AddHours(WaveTemplate.HoursBefore * -1);
                    }
                    if (WaveTemplate.MinutesBefore > 0)
                    {
                        if (orderDateBefore == new DateTime())
                        {
                            orderDateBefore = DateTime.Now;
                        }
                        orderDateBefore = orderDateBefore.AddMinutes(WaveTemplate.MinutesBefore * -1);
                    }
                    // After offsets are added forward from now in the same cumulative way. For
                    // example, HoursAfter 3 alone gives now plus 3 hours.
                    if (WaveTemplate.DaysAfter > 0)
                    {
                        orderDateAfter = DateTime.Now;
                        orderDateAfter = orderDateAfter.AddDays(WaveTemplate.DaysAfter);
                    }
                    if (WaveTemplate.HoursAfter > 0)
                    {
                        if (orderDateAfter == new DateTime())
                        {
                            orderDateAfter = DateTime.Now;
                        }
                        orderDateAfter = orderDateAfter.AddHours(WaveTemplate.HoursAfter);
                    }
                    if (WaveTemplate.MinutesAfter > 0)
                    {
                        if (orderDateAfter == new DateTime())
                        {
                            orderDateAfter = DateTime.Now;
                        }
                        orderDateAfter = orderDateAfter.AddMinutes(WaveTemplate.MinutesAfter);
                    }

                    //绑定时间的日期区间
                    if (orderDateAfter != new DateTime() && orderDateBefore != new DateTime())
                    {
                        // When both bounds are set, a BETWEEN is used. The dates are inserted
                        // through DateTime's default string conversion, so their text follows the
                        // current culture.
                        waveWhereStr.Add(" O.ORDER_DATE  BETWEEN '" + orderDateBefore + "' AND '" + orderDateAfter + "'");
                    }
                    else
                    {
                        // With only one bound, a lone after bound gives ORDER_DATE < bound and a
                        // lone before bound gives ORDER_DATE > bound. With neither set, no date
                        // condition is added.
                        if (orderDateAfter != new DateTime())
                        {
                            waveWhereStr.Add(" O.ORDER_DATE < '" + orderDateAfter + "'");
                        }

                        if (orderDateBefore != new DateTime())
                        {
                            waveWhereStr.Add(" O.ORDER_DATE > '" + orderDateBefore + "'");
                        }
                    }


                    // Comma lists become quoted IN lists after single quotes are doubled. For
                    // example, "A,B" gives 'A','B' and "O'K" gives 'O''K'. When both the include
                    // and exclude lists of a field are filled, both conditions apply, and the
                    // local variable is reused for the exclude list. Every field below follows
                    // this pattern.
                    string OwnerIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.OwnerIncludes))
                    {
                        OwnerIncludes = "'" + WaveTemplate.OwnerIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.OWNER_ID IN ( " + OwnerIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.OwnerExcludes))
                    {
                        OwnerIncludes = "'" + WaveTemplate.OwnerExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.OWNER_ID NOT IN ( " + OwnerIncludes + ")");
                    }

                    string CustomerIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.CustomerIncludes))
                    {
                        CustomerIncludes = "'" + WaveTemplate.CustomerIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.CONSIGNEE_ID  IN ( " + CustomerIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.CustomerExcludes))
                    {
                        CustomerIncludes = "'" + WaveTemplate.CustomerExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.CONSIGNEE_ID NOT IN ( " + CustomerIncludes + ")");
                    }

                    string CarrierIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.CarrierIncludes))
                    {
                        CarrierIncludes = "'" + WaveTemplate.CarrierIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.CARRIER_ID  IN ( " + CarrierIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.CarrierExcludes))
                    {
                        CarrierIncludes = "'" + WaveTemplate.CarrierExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.CARRIER_ID  NOT IN ( " + CarrierIncludes + ")");
                    }

                    string TransModeIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.TransModeIncludes))
                    {
                        TransModeIncludes = "'" + WaveTemplate.TransModeIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.TRANSPORTATION_MODE  IN ( " + TransModeIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.TransModeExcludes))
                    {
                        TransModeIncludes = "'" + WaveTemplate.TransModeExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.TRANSPORTATION_MODE  NOT IN ( " + TransModeIncludes + ")");
                    }


                    string RouteIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.RouteIncludes))
                    {
                        RouteIncludes = "'" + WaveTemplate.RouteIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.Route  IN ( " + RouteIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.RouteExcludes))
                    {
                        RouteIncludes = "'" + WaveTemplate.RouteExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.Route  NOT IN ( " + RouteIncludes + ")");
                    }

                    string VehicleIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.VehicleIncludes))
                    {
                        VehicleIncludes = "'" + WaveTemplate.VehicleIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.Trailer_Number  IN ( " + VehicleIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.VehicleExcludes))
                    {
                        VehicleIncludes = "'" + WaveTemplate.VehicleExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.Trailer_Number  NOT IN ( " + VehicleIncludes + ")");
                    }

                    string DriverIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.DriverIncludes))
                    {
                        DriverIncludes = "'" + WaveTemplate.DriverIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.DRIVER_NAME  IN ( " + DriverIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.DriverExcludes))
                    {
                        DriverIncludes = "'" + WaveTemplate.DriverExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.DRIVER_NAME  NOT IN ( " + DriverIncludes + ")");
                    }


                    string ProvinceIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.ProvinceIncludes))
                    {
                        ProvinceIncludes = "'" + WaveTemplate.ProvinceIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.C_Prov  IN ( " + ProvinceIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.ProvinceExcludes))
                    {
                        ProvinceIncludes = "'" + WaveTemplate.ProvinceExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.C_Prov  NOT IN ( " + ProvinceIncludes + ")");
                    }

                    string CityIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.CityIncludes))
                    {
                        CityIncludes = "'" + WaveTemplate.CityIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.C_CITY  IN ( " + CityIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.CityExcludes))
                    {
                        CityIncludes = "'" + WaveTemplate.CityExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.C_CITY  NOT IN ( " + CityIncludes + ")");
                    }

                    string OrderTypeIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.OrderTypeIncludes))
                    {
                        OrderTypeIncludes = "'" + WaveTemplate.OrderTypeIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.TYPE  IN ( " + OrderTypeIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.OrderTypeExcludes))
                    {
                        OrderTypeIncludes = "'" + WaveTemplate.OrderTypeExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  O.TYPE  NOT IN ( " + OrderTypeIncludes + ")");
                    }

                    // Only orders with status 'NEW' are considered, whatever else the template
                    // says.
                    waveWhereStr.Add("  O.STATUS  ='NEW'");

                    string SkuIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.SkuIncludes))
                    {
                        // SKU lists first drop one trailing comma and write the trimmed value back
                        // onto the fetched template object. For example, "S1,S2," becomes "S1,S2"
                        // and then 'S1','S2'.
                        if (WaveTemplate.SkuIncludes.Substring((WaveTemplate.SkuIncludes.Length - 1)) == ",")
                        {
                            WaveTemplate.SkuIncludes = WaveTemplate.SkuIncludes.Substring(0, WaveTemplate.SkuIncludes.Length - 1);
                        }
                        SkuIncludes = "'" + WaveTemplate.SkuIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  OD.SKU_ID  IN ( " + SkuIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.SkuExcludes))
                    {
                        if (WaveTemplate.SkuExcludes.Substring((WaveTemplate.SkuExcludes.Length - 1)) == ",")
                        {
                            WaveTemplate.SkuExcludes = WaveTemplate.SkuExcludes.Substring(0, WaveTemplate.SkuExcludes.Length - 1);
                        }
                        SkuIncludes = "'" + WaveTemplate.SkuExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  OD.SKU_ID  NOT IN ( " + SkuIncludes + ")");
                    }

                    // Applies the same trim, escape and quote steps as the SKU lists, against
                    // SKU.SKU_CLASS_ID.
                    string SkuClassIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.SkuClassIncludes))
                    {
                        if (WaveTemplate.SkuClassIncludes.Substring((WaveTemplate.SkuClassIncludes.Length - 1)) == ",")
                        {
                            WaveTemplate.SkuClassIncludes = WaveTemplate.SkuClassIncludes.Substring(0, WaveTemplate.SkuClassIncludes.Length - 1);
                        }
                        SkuClassIncludes = "'" + WaveTemplate.SkuClassIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  SKU.SKU_CLASS_ID  IN ( " + SkuClassIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.SkuClassExcludes))
                    {
                        if (WaveTemplate.SkuClassExcludes.Substring((WaveTemplate.SkuClassExcludes.Length - 1)) == ",")
                        {
                            WaveTemplate.SkuClassExcludes = WaveTemplate.SkuClassExcludes.Substring(0, WaveTemplate.SkuClassExcludes.Length - 1);
                        }
                        SkuClassIncludes = "'" + WaveTemplate.SkuClassExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  SKU.SKU_CLASS_ID  NOT IN ( " + SkuClassIncludes + ")");
                    }


                    // Applies the same trim, escape and quote steps again, against SKU.SKU_STYLE.
                    string SkuStyleIncludes = string.Empty;
                    if (!string.IsNullOrEmpty(WaveTemplate.SkuStyleIncludes))
                    {
                        if (WaveTemplate.SkuStyleIncludes.Substring((WaveTemplate.SkuStyleIncludes.Length - 1)) == ",")
                        {
                            WaveTemplate.SkuStyleIncludes = WaveTemplate.SkuStyleIncludes.Substring(0, WaveTemplate.SkuStyleIncludes.Length - 1);
                        }
                        SkuStyleIncludes = "'" + WaveTemplate.SkuStyleIncludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  SKU.SKU_STYLE  IN ( " + SkuStyleIncludes + ")");
                    }
                    if (!string.IsNullOrEmpty(WaveTemplate.SkuStyleExcludes))
                    {
                        if (WaveTemplate.SkuStyleExcludes.Substring((WaveTemplate.SkuStyleExcludes.Length - 1)) == ",")
                        {
                            WaveTemplate.SkuStyleExcludes = WaveTemplate.SkuStyleExcludes.Substring(0, WaveTemplate.SkuStyleExcludes.Length - 1);
                        }
                        SkuStyleIncludes = "'" + WaveTemplate.SkuStyleExcludes.Replace("'", "''").Replace(",", "','") + "'";
                        waveWhereStr.Add("  SKU.SKU_STYLE  NOT IN ( " + SkuStyleIncludes + ")");
                    }

                    // A positive OrderQty requires each line's original quantity to equal it
                    // exactly.
                    if (WaveTemplate.OrderQty > 0)
                    {
                        waveWhereStr.Add("  OD.ORIGINAL_QTY =" + WaveTemplate.OrderQty + "   ");
                    }

                    // When both single-item and multi-item are "Y", both conditions are added, and
                    // TOTALCOUNT cannot be both 1 and above 1, so that combination returns no
                    // lines.
                    if (WaveTemplate.SingleItemWave == "Y")
                    {
                        waveWhereStr.Add("  ORDERCOUNT.TOTALCOUNT = 1   ");
                    }
                    if (WaveTemplate.MultiItemWave == "Y")
                    {
                        waveWhereStr.Add("  ORDERCOUNT.TOTALCOUNT > 1   ");
                    }

                    // Order line limits compare ORDERCOUNT.TOTALCOUNT with the limit written as a
                    // quoted literal. A limit of zero or less counts as unset.
                    if (WaveTemplate.MinOrderLines > 0)
                    {
                        waveWhereStr.Add(" ORDERCOUNT.TOTALCOUNT >= '" + WaveTemplate.MinOrderLines + "'");
                    }
                    if (WaveTemplate.MaxOrderLines > 0)
                    {
                        waveWhereStr.Add(" ORDERCOUNT.TOTALCOUNT <= '" + WaveTemplate.MaxOrderLines + "'");
                    }

                    // SKU count, quantity, weight and volume limits likewise apply only when above
                    // zero, each against its ORDERSKUCOUNT column.
                    if (WaveTemplate.MaxSkus > 0)
                    {
                        waveWhereStr.Add("  ORDERSKUCOUNT.TOTALSKUCOUNT <= '" + WaveTemplate.MaxSkus + "'");
                    }

                    if (WaveTemplate.MinSkus > 0)
                    {
                        waveWhereStr.Add("  ORDERSKUCOUNT.TOTALSKUCOUNT >= '" + WaveTemplate.MinSkus + "'");
                    }

                    if (WaveTemplate.MaxQty > 0)
                    {
                        waveWhereStr.Add("  ORDERSKUCOUNT.TOTALQTY <= '" + WaveTemplate.MaxQty + "'");
                    }

                    if (WaveTemplate.MinQty > 0)
                    {
                        waveWhereStr.Add("  ORDERSKUCOUNT.TOTALQTY >= '" + WaveTemplate.MinQty + "'");
                    }

                    if (WaveTemplate.MaxWeight > 0)
                    {
                        waveWhereStr.Add("  ORDERSKUCOUNT.TOTALWGT <= '" + WaveTemplate.MaxWeight + "'");
                    }
                    if (WaveTemplate.MinWeight > 0)
                    {
                        waveWhereStr.Add("  ORDERSKUCOUNT.TOTALWGT >= '" + WaveTemplate.MinWeight + "'");
                    }
                    if (WaveTemplate.MaxVolume > 0)
                    {
                        waveWhereStr.Add("  ORDERSKUCOUNT.TOTALCUBE <= '" + WaveTemplate.MaxVolume + "'");
                    }
                    if (WaveTemplate.MinVolume > 0)
                    {
                        waveWhereStr.Add("  ORDERSKUCOUNT.TOTALCUBE >= '" + WaveTemplate.MinVolume + "'");
                    }
                    // Only lines whose batch flag is 'N' are returned, which leaves out lines that
                    // CreatedWaveByWaveTemplate has already flagged.
                    waveWhereStr.Add(" OD.BATCH_FLAG = 'N'");

                    // The condition list, MaxOrders, the database ID and pubParasInfo go to the
                    // data layer, which returns the matching order lines.
                    sucess = orderDetailDA.GetOrderDetailInfoByWaveTemplate(waveWhereStr, MaxOrders, dataBaseID[0], pubParasInfo);
                    if (sucess.Count > 0)
                    {
                        // MinOrders counts distinct orders, not lines. For example, lines from
                        // orders A, A and B count 2, so a MinOrders of 3 throws and no wave is
                        // created. An empty result skips this check and is returned as is.
                        if (WaveTemplate.MinOrders > 0)
                        {
                            if (CountOrders(sucess) < WaveTemplate.MinOrders)
                            {
                                throw new Exception("模板" + waveTemplateID + " 根据最小订单限制无法生成波次单");
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception("模板" + waveTemplateID + "为自动运行模式,无法进行手动操作!");
                }
            }
            else
            {
                throw new Exception("未找到数据源!");
            }

            return sucess;
        }

        private static int CountOrders(List<OrderDetailInfo> details)
        {
            // Counts distinct order IDs by a linear search through a list, so the cost grows with
            // lines times distinct orders. For example, A, B, A counts 2.
            List<string> orderIDs = new List<string>();
            foreach (OrderDetailInfo detail in details)
            {
                if (!orderIDs.Contains(detail.OrderID))
                {
                    orderIDs.Add(detail.OrderID);
                }
            }
            return orderIDs.Count;
        }
    }
}
