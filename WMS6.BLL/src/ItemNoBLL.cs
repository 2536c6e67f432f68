/*
 * Maintains item numbers for one warehouse database: listing, filtered query, lookup by ID,
 * insert, update and batch delete, with each write recorded in the audit trail. The constructors
 * map a warehouse code to database IDs, and every call uses dataBaseID[0]. Each write opens its
 * own connection and transaction. The data change, the audit row and, for delete, the check for
 * SKUs that still use the item number all run on that transaction. It commits at the end or rolls
 * back when any step throws, after which CommonErrorHandler receives the exception and the method
 * returns its result string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
 
namespace WMS6.BLL
{
    public class ItemNoBLL : IBaseInfo
    {
        private static readonly IItemNoDA itemNoDA = DataAccess.CreateItemNoDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Used only by Delete, to find the SKUs that still refer to an item number.
        /// </summary>
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();  //项号引用检查

        /// <summary>
        /// Null after the parameterless constructor or a failed lookup, yet every method reads
        /// element 0.
        /// </summary>
        List<string> dataBaseID;

        /// <summary>
        /// 页面上公共参数对象
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 无参数构造
        /// </summary>
        public ItemNoBLL() { }

        /// <summary>
        /// Raises alert C002 for an empty warehouse and C001 when no database IDs come back.
        /// pubParasInfo stays null on this path, but Insert, Update and Delete read
        /// pubParasInfo.UserID for their audit rows.
        /// </summary>
        public ItemNoBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C001);
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C002);
            }
        }

        public ItemNoBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C001, tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The field is assigned only after a successful lookup, and it then refers to
                    // the caller's object.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C002, tempPubParasInfo.UserLanguage);
            }
        }

        #region 查询方法

        /// <summary>
        /// 获取所有的项号信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            return itemNoDA.GetAllItemNo(dataBaseID[0]);
        }


        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be an ItemNoQueryEntity. For any other type the cast yields null, and the
            // property reads below would then throw.
            ItemNoQueryEntity itemNoInfo = obj as ItemNoQueryEntity;

            //查询条件集合
            List<string> queryConditionList = new List<string>();

            //条件组合

            //1.项号组合
            if (!string.IsNullOrEmpty(itemNoInfo.ItemNoID))
            {
                // The item number and description values are placed straight after the column
                // name. No operator or quoting is added here, so the value string carries whatever
                // comparison the data layer expects.
                queryConditionList.Add(" ITEM_NO_ID " + itemNoInfo.ItemNoID);
            }

            //2.项号描述组合

            if (!string.IsNullOrEmpty(itemNoInfo.Descr))
            {
                queryConditionList.Add(" DESCR " + itemNoInfo.Descr);
            }

            //3.启动状态组合
            if (!string.IsNullOrEmpty(itemNoInfo.IsActive))
            {
                // Only the active flag is quoted here, with its single quotes doubled. For
                // example, an input of O'K becomes IS_ACTIVE ='O''K'.
                queryConditionList.Add(" IS_ACTIVE ='" + itemNoInfo.IsActive.Replace("'", "''") + "'");
            }

            // The query entity itself is passed alongside the condition strings.
            DataSet queryResult = itemNoDA.GetItemNoByQueryList(queryConditionList, itemNoInfo, dataBaseID[0]);

            return queryResult;
        }

        /// <summary>
        /// 根据id取得项号信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public object GetInfoByID(string id)
        {
            ItemNoInfo itemNoInfo = itemNoDA.GetItemNoByID(id, dataBaseID[0]);

            return itemNoInfo;
        }

        #endregion


        #region 更新方法

        /// <summary>
        /// 添加一个项号
        /// </summary>
        /// <param name="obj"></param>
        public string Insert(object obj)
        {

            ItemNoInfo itemNoInfo = obj as ItemNoInfo;

            string tempWH = dataBaseID[0];

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string itemNoID = string.Empty;

            try
            {

                //检查项号是否唯一
                if (itemNoDA.CheckItemNoIDUniqueInsert(db, tran, itemNoInfo.ItemNoID, tempWH))
                {
                    // The uniqueness check runs on the same transaction before any missing item
                    // number is generated. A duplicate throws, and the catch block rolls back, so
                    // nothing is written.
                    throw new Exception("项号:" + itemNoInfo.ItemNoID + "已存在,请重新输入!");
                }

                if (string.IsNullOrEmpty(itemNoInfo.ItemNoID))
                {
                    // An empty item number is drawn from the ITEM_NO number sequence through the
                    // open transaction.
                    itemNoInfo.ItemNoID = commonMethod.GenNextNumStr(db, tran, "ITEM_NO", tempWH);
                }

                itemNoInfo.UpdatedBy = itemNoInfo.CreatedBy;
                itemNoInfo.CreatedDate = System.DateTime.Now;
                itemNoInfo.UpdatedDate = System.DateTime.Now;
                // The row is stamped with the warehouse's database ID, the same value passed to
                // every data call.
                itemNoInfo.WhID = tempWH;

                // The returned ID is set only when a row was inserted, and its audit entry shares
                // the transaction.
                if (itemNoDA.InsertItemNo(db, tran, itemNoInfo, tempWH) > 0)
                {
                    itemNoID = itemNoInfo.ItemNoID;

                    //审计数据
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<ItemNoInfo>(db, tran, null, itemNoInfo, AuditAction.Insert, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.ITEM_NO, dataBaseID[0]);

                }


                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }

            return itemNoID;

        }

        /// <summary>
        /// 修改项号
        /// </summary>
        /// <param name="obj"></param>
        public string Update(object obj)
        {

            ItemNoInfo itemNoInfo = obj as ItemNoInfo;

            string tempWH = dataBaseID[0];

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string itemNoID = string.Empty;

            try
            {

                //取得修改前的项号信息
                ItemNoInfo itemNoInfo_Old = itemNoDA.GetItemNoByID(db, tran, itemNoInfo.ItemNoID, dataBaseID[0]);


                // UpdatedBy and UpdatedDate are not set here, so they are stored as the caller
                // supplied them. The prior row, read above on the same transaction, becomes the
                // audit's old value, and the ID is returned only when a row changed.
                if (itemNoDA.UpdateItemNo(db, tran, itemNoInfo, tempWH) > 0)
                {
                    itemNoID = itemNoInfo.ItemNoID;

                    //审计数据
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<ItemNoInfo>(db, tran, itemNoInfo_Old, itemNoInfo, AuditAction.Update, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.ITEM_NO, dataBaseID[0]);

                }


                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }

            return itemNoID;
        }

        /// <summary>
        /// 批量删除项号
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            string successIDS = string.Empty;

            try
            {
                // Old rows are read first, in IDS order, so itemNoInfo_Old_List[i] matches IDS[i]
                // when the audit runs after the delete.
                List<ItemNoInfo> itemNoInfo_Old_List = new List<ItemNoInfo>();
                ItemNoInfo itemNoInfo_Old = null;

                foreach (string item in IDS)
                {
                    itemNoInfo_Old = itemNoDA.GetItemNoByID(db, tran, item, dataBaseID[0]);
                    itemNoInfo_Old_List.Add(itemNoInfo_Old);
                }

                //审计数据
                AuditDataBLL auditData = new AuditDataBLL();

                string skuIDs = "";
                // Every item number is checked for referencing SKUs before anything is deleted. A
                // single reference throws, which rolls back the batch and deletes none of it. For
                // example, if item number A is used by SKUs S1 and S2, the message lists "S1,S2".
                foreach (string item in IDS)
                {
                    string itemNoID = item;
                    DataSet ds = skuDA.CheckSkuIDByItemNoID(db, tran, itemNoID, dataBaseID[0]);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        skuIDs += ds.Tables[0].Rows[i][0] + ",";
                    }

                    if (!string.IsNullOrEmpty(skuIDs))
                    {
                        skuIDs = skuIDs.Substring(0, skuIDs.Length - 1);

                        throw new Exception("项号:" + itemNoID + "在货品" + skuIDs + "中有引用,无法删除!请先删除货品再删除此项号!");

                    }

                    // skuIDs is always empty when the loop moves on to the next item number, since
                    // any SKU found has already thrown.
                    ds.Clear();

                }

                // Only a positive row count triggers auditing and the comma list of IDs. The
                // list's trailing comma is then removed, so "A,B," becomes "A,B".
                if (itemNoDA.DeleteItemNo(db, tran, IDS, dataBaseID[0]) > 0)
                {

                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditData.InsertAuditData<ItemNoInfo>(db, tran, itemNoInfo_Old_List[i], null, AuditAction.Delete, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.ITEM_NO, dataBaseID[0]);

                        successIDS = successIDS + IDS[i] + ",";
                    }

                    successIDS = successIDS.Substring(0, successIDS.Length - 1);

                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }

            return successIDS;

        }


        #endregion


    }
}
