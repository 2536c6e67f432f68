/*
 * Records field-level audit rows for table changes and queries them back. The public
 * InsertAuditData overload opens its own transaction and delegates to the per-warehouse overload;
 * the list overload calls that same overload once per warehouse inside the caller's transaction.
 * Rows are written only when auditing is switched on and audit definitions exist for the table and
 * action. Values are read from the entity objects by reflection, matching property names to
 * configured mapping names. GetInfoByQueryEntity turns a query entity into condition strings and
 * passes them, with the first resolved database ID, to the data layer.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Reflection;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public partial class AuditDataBLL : IBaseInfo
    {
        private static readonly IAuditDataDA auditDataDA = DataAccess.CreateAuditDataDA();
        private static readonly IAuditDefinitionDA auditDefinitionDA = DataAccess.CreateAuditDefinitionDA(); 
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Set by the warehouse constructors, and GetInfoByQueryEntity reads only its first entry.
        /// It is null after the parameterless constructor.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        public AuditDataBLL()
        {
        }

        /// <summary>
        /// Looks up the database IDs for the warehouse code. An empty code shows alert C002 and a
        /// lookup that returns null shows C001; in both cases dataBaseID stays null.
        /// </summary>
        public AuditDataBLL(string currentWH)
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
        /// Does the same lookup as the string constructor, with alerts shown in the caller's
        /// UserLanguage. The parameters are kept only when the lookup returns a list.
        /// </summary>
        public AuditDataBLL(PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo=tempPubParasInfo; 
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 插入审计数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oldValue">操作之前的值</param>
        /// <param name="newValue">操作之后的值</param>
        /// <param name="auditAction">动作</param>
        /// <param name="createdBy">操作人</param>
        /// <param name="tableName">表名</param>
        /// <param name="whLoginID">仓库ID</param>
        public void InsertAuditData<T>(T oldValue, T newValue,string auditAction, string createdBy,string tableName,string whLoginID)
        {
            // This overload owns the connection and transaction, so everything written for this
            // call commits together. Any exception rolls all of it back before being passed to
            // CommonErrorHandler, and the connection is closed on every path.
            DataBase dataBase = new DataBase();
            DbConnection dataBaseConnection = dataBase.connection;
            dataBaseConnection.Open();
            DbTransaction dataBaseTransaction = dataBaseConnection.BeginTransaction();
            try
            {
                InsertAuditData<T>(dataBase, dataBaseTransaction, oldValue, newValue, auditAction, createdBy, tableName, whLoginID);
                dataBaseTransaction.Commit();
            }
            catch (Exception ex)
            {
                dataBaseTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.System);
            }
            finally
            {
                dataBaseConnection.Close();
            }
        }
        
        /// <summary>
        /// Writes the same change once for each warehouse ID in the caller's transaction, and the
        /// caller commits or rolls back. An empty list writes nothing.
        /// </summary>
        public void InsertAuditData<T>(DataBase dataBase, DbTransaction tran, T oldValue, T newValue,
            string auditAction, string createdBy, string tableName, List<string> whLoginIDs)
        {
            foreach (string whLoginID in whLoginIDs)
            {
                InsertAuditData<T>(dataBase, tran, oldValue, newValue, auditAction, createdBy, tableName, whLoginID);
            }
        }

        /// <summary>
        /// Core audit writer that works inside the caller's transaction and never commits. Nothing
        /// happens unless CONST_IS_AUDIT_ACTIVE is Y in either case and the definition lookup
        /// returns at least one column for this table, action and warehouse.
        /// </summary>
        public void InsertAuditData<T>(DataBase dataBase, DbTransaction tran, T oldValue, T newValue,
            string auditAction, string createdBy, string tableName, string whLoginID)
        { 
            if (ConstUtils.CONST_IS_AUDIT_ACTIVE.ToUpper() == "Y")
            {
                //获取所有审计的列
                DataSet auditFieldDS = auditDefinitionDA.GetAuditDefinitionByTableNameAndAction(dataBase, tran, tableName, auditAction, whLoginID);
                if (auditFieldDS != null && auditFieldDS.Tables[0].Rows.Count > 0)
                {
                    //获取值的属性值
                     
                    List<PropertyInfo> oldValueInfo=null;
                    List<PropertyInfo> newValueInfo = new List<PropertyInfo>();
                    // Reflection runs only on the side that exists, so a null oldValue on Insert
                    // or a null newValue on Delete is never dereferenced. Insert leaves
                    // oldValueInfo null and Delete leaves newValueInfo empty, and the loops below
                    // then treat the missing side's values as empty strings.
                    if (auditAction.ToUpper() != AuditAction.Insert.ToUpper())//insert的时候没有oldValue
                    {
                        oldValueInfo = new List<PropertyInfo>();
                        foreach (PropertyInfo info in oldValue.GetType().GetProperties())
                        { 
                            oldValueInfo.Add(info);
                        }
                    }
                    if (auditAction.ToUpper() != AuditAction.Delete.ToUpper())//delete的时候没有newValue
                    {
                        foreach (PropertyInfo info in newValue.GetType().GetProperties())
                        {
                            newValueInfo.Add(info);
                        }   
                    }
                    //获取表的主键
                    DataSet primaryKeyDs = auditDefinitionDA.GetPrimaryKeyByTableName(dataBase, tran, tableName,whLoginID);
                    //主键
                    string primaryKey = string.Empty;
                    // Builds a slash-separated key from the properties whose names match each key
                    // column's MAPPING_NAME, ignoring case. A key column with no matching property
                    // or with a null value adds nothing.
                    if (primaryKeyDs != null && primaryKeyDs.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < primaryKeyDs.Tables[0].Rows.Count; i++)
                        {
                            // For actions other than Update, the old value and then the new value
                            // of each key column are appended. On an Insert with key values W1 and
                            // L1 only the new side exists, giving W1/L1/ before trimming.
                            if (auditAction.ToUpper() != AuditAction.Update.ToUpper())
                            {
                                if (oldValueInfo!=null && oldValueInfo.Count>0)
                                {
                                    PropertyInfo oldTempInfo = oldValueInfo.Find(x => x.Name.ToUpper() == primaryKeyDs.Tables[0].Rows[i]["MAPPING_NAME"].ToString().ToUpper());
                                    if (oldTempInfo != null)
                                    {
                                        if (oldTempInfo.GetValue(oldValue, null) != null && oldTempInfo != null)
                                        {
                                            primaryKey = primaryKey + oldTempInfo.GetValue(oldValue, null).ToString() + "/";
                                        }
                                    }
                                }

                                if (newValueInfo != null && newValueInfo.Count > 0)
                                {
                                    PropertyInfo newTempInfo = newValueInfo.Find(y => y.Name.ToUpper() == primaryKeyDs.Tables[0].Rows[i]["MAPPING_NAME"].ToString().ToUpper());
                                    if (newTempInfo != null)
                                    {
                                        if (newTempInfo.GetValue(newValue, null) != null && newValueInfo != null)
                                        {
                                            primaryKey = primaryKey + newTempInfo.GetValue(newValue, null).ToString() + "/";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For Update only the old object's key values are used. This
                                // dereferences oldValueInfo, which is filled for every action
                                // except Insert.
                                PropertyInfo oldTempInfo = oldValueInfo.Find(x => x.Name.ToUpper() == primaryKeyDs.Tables[0].Rows[i]["MAPPING_NAME"].ToString().ToUpper());
                                if (oldTempInfo != null)
                                {
                                    if (oldTempInfo.GetValue(oldValue, null) != null && oldTempInfo != null)
                                    {
                                        primaryKey = primaryKey + oldTempInfo.GetValue(oldValue, null).ToString() + "/";
                                    }
                                }
                            }
                            
                        }
                        // Drops the trailing slash, so W1/L1/ becomes W1/L1, and an empty key
                        // stays empty.
                        primaryKey = primaryKey.Length > 0 ? primaryKey.Substring(0, primaryKey.Length - 1) : "";
                    }

                    /******************
                    * 审计的列
                    */
                    for (int i = 0; i < auditFieldDS.Tables[0].Rows.Count; i++)
                    {
                        // A missing property, a null value or an absent side leaves the empty
                        // string. So an Insert records every configured column whose new value has
                        // a non-empty string form.
                        string oldV = string.Empty;
                        string newV = string.Empty;

                        if (oldValueInfo != null && oldValueInfo.Count > 0)
                        {
                            PropertyInfo oldTempInfo = oldValueInfo.Find(x => x.Name.ToUpper() == auditFieldDS.Tables[0].Rows[i]["MAPPING_NAME"].ToString().ToUpper());
                            if (oldTempInfo != null)
                            {
                                // A WHID property on the passed entity is overwritten with
                                // whLoginID minus its last character before it is read. Both the
                                // recorded value and the caller's object change; for example, a
                                // five-character ID keeps its first four characters.
                                if (oldTempInfo.Name.ToUpper() == "WHID")
                                {
                                    oldTempInfo.SetValue(oldValue, whLoginID.Substring(0,whLoginID.Length-1), null);
                                }
                                if (oldTempInfo.GetValue(oldValue, null) != null && oldTempInfo != null)
                                {
                                    oldV = oldTempInfo.GetValue(oldValue, null).ToString() ;
                                }
                            }
                        }
                        if (newValueInfo != null && newValueInfo.Count > 0)
                        {
                            PropertyInfo newTempInfo = newValueInfo.Find(y => y.Name.ToUpper() == auditFieldDS.Tables[0].Rows[i]["MAPPING_NAME"].ToString().ToUpper());
                            if (newTempInfo != null)
                            {
                                // Applies the same WHID rewrite to the new entity, so WHID gets
                                // the same string on both sides and is not logged as a change.
                                if (newTempInfo.Name.ToUpper() == "WHID")
                                {
                                    newTempInfo.SetValue(newValue, whLoginID.Substring(0, whLoginID.Length-1), null);
                                }
                                if (newTempInfo.GetValue(newValue, null) != null && newValueInfo != null)
                                {
                                    newV = newTempInfo.GetValue(newValue, null).ToString();
                                }
                            }
                        }
                        // A row is written only when the string forms differ, so unchanged columns
                        // produce no audit entry. COL_NAME, not MAPPING_NAME, is stored as the
                        // column name.
                        if (oldV != newV)
                        {
                            //写入数据库
                            AuditDataInfo auditDataInfo = new AuditDataInfo();
                            auditDataInfo.Action = auditAction;
                            auditDataInfo.ColName = auditFieldDS.Tables[0].Rows[i]["COL_NAME"].ToString();
                            auditDataInfo.CreatedBy = createdBy;
                            auditDataInfo.CreatedDate = DateTime.Now;
                            auditDataInfo.NewValue = newV;
                            auditDataInfo.OldValue = oldV;
                            auditDataInfo.PrimaryKey = primaryKey;
                            auditDataInfo.TableName = tableName;

                            auditDataDA.InsertAuditData(dataBase, tran, auditDataInfo, whLoginID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds SQL condition fragments from the query entity and hands them, with the entity and
        /// the first database ID, to GetAuditDataByQueryList. Each text filter is appended directly
        /// after its column name, so the entity's value must already contain the comparison
        /// operator and the operand.
        /// </summary>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            AuditDataQueryEntity redata = obj as AuditDataQueryEntity;
            List<string> queryStrList = new List<string>();
            string forActionQuy = string.Empty;
            string nofornActionQuy = string.Empty;
            #region
            if (!string.IsNullOrEmpty(redata.CreatedBy))
            {
                queryStrList.Add("  ADA.CREATED_BY " + redata.CreatedBy);
            }

            if (!string.IsNullOrEmpty(redata.TableName))
            {
                queryStrList.Add("  ADA.TABLE_NAME " + redata.TableName);
            }

            if (!string.IsNullOrEmpty(redata.ColName))
            {
                queryStrList.Add("  ADA.COL_NAME " + redata.ColName);
            }

            if (!string.IsNullOrEmpty(redata.PrimaryKey))
            {
                queryStrList.Add(" ADA.PRIMARY_KEY " + redata.PrimaryKey);
            }

            // StartTime and EndTime are complete conditions. In them the placeholders @StartTime@
            // and @EndTime@ are replaced by the CREATED_DATE column.
            if (!string.IsNullOrEmpty(redata.StartTime))
            {
                queryStrList.Add(redata.StartTime.Replace("@StartTime@", " ADA.CREATED_DATE "));
            }
            if (!string.IsNullOrEmpty(redata.EndTime))
            {
                queryStrList.Add(redata.EndTime.Replace("@EndTime@", " ADA.CREATED_DATE "));
            }

            // Each action flag set to exactly Y adds an equality test to one OR group, and every
            // other flag adds an inequality test to a second OR group. With only ForInsert set,
            // the list gains ( ADA.ACTION = 'Insert' ) and ( ADA.ACTION <> 'Update' OR ADA.ACTION
            // <> 'Delete' ).
            if (!string.IsNullOrEmpty(redata.ForInsert) && redata.ForInsert=="Y")
            {
                forActionQuy = " ADA.ACTION = 'Insert' ";
            }
            else 
            {
                nofornActionQuy = " ADA.ACTION <> 'Insert' ";
            }
            if (!string.IsNullOrEmpty(redata.ForUpdate)&&redata.ForUpdate=="Y")
            {
                forActionQuy += string.IsNullOrEmpty(forActionQuy)==true?" ADA.ACTION = 'Update' ":" OR ADA.ACTION = 'Update' ";
            }
            else 
            {
                nofornActionQuy += string.IsNullOrEmpty(nofornActionQuy) == true ? " ADA.ACTION <> 'Update' " : " OR ADA.ACTION <> 'Update' ";
            }

            if (!string.IsNullOrEmpty(redata.ForDelete)&&redata.ForDelete=="Y")
            {
                forActionQuy += string.IsNullOrEmpty(forActionQuy) == true ? " ADA.ACTION = 'Delete' " : " OR ADA.ACTION = 'Delete' ";
            }
            else
            {
                nofornActionQuy += string.IsNullOrEmpty(nofornActionQuy) == true ? " ADA.ACTION <> 'Delete' " : " OR ADA.ACTION <> 'Delete' ";
            }

            // Each non-empty group is wrapped in parentheses, so its OR terms form a single
            // condition entry in the list.
            if (!string.IsNullOrEmpty(forActionQuy))
            {
                forActionQuy ="("+ forActionQuy+")";
                queryStrList.Add(forActionQuy);
            }
            if (!string.IsNullOrEmpty(nofornActionQuy))
            {
                nofornActionQuy = "(" + nofornActionQuy + ")";
                queryStrList.Add(nofornActionQuy);
            }
            
            #endregion
            return auditDataDA.GetAuditDataByQueryList(queryStrList, redata,dataBaseID[0]);
        }
    }
}
