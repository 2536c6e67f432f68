/*
 * Business-layer service for port records. Each instance turns a warehouse code into a list of
 * database IDs when it is constructed, and passes the first ID to the static port data-access
 * object on every read and write. Reads go straight to the data layer. Insert, Update and Delete
 * each open their own connection and start a transaction. Inside it they write the port row and an
 * audit row through AuditDataBLL, then commit, or roll back and log on any exception. The write
 * methods take the user ID and language from pubParasInfo, so they rely on the PubParasInfo
 * constructor. Each write returns the affected ID or IDs, or an empty string when nothing was
 * written or an error was caught.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// PortBLL类，处理Port数据
    /// </summary>
    public class PortBLL : IBaseInfo
    {
        // IPortDA:Port的业务接口对象
        private static readonly IPortDA portDA = DataAccess.CreatePortDA();
        //commonMethod： 通用业务接口对象
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        
        /// <summary>
        /// 数据库连接ID
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Only the PubParasInfo constructor sets this, and only when a database ID list was found.
        /// With the other constructors it stays null, yet Insert, Update and Delete read UserID and
        /// UserLanguage from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public PortBLL()
        { 
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">获取数据库连接</param>
        public PortBLL(string currentWH)
        {

            // An empty warehouse code leaves dataBaseID null. Every data method indexes
            // dataBaseID[0], so they all need this lookup to have returned a list.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // The lookup returns a list, but this class only ever passes element 0 on to the
                // data-access calls.
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    // If the alert does not throw, construction finishes with dataBaseID still
                    // null.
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
        /// <param name="tempPubParasInfo">公共参数对象</param>
        public PortBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo is read before any check, so a null argument throws here.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new instance is replaced at once by the next assignment, so the field
                    // ends up holding the caller's tempPubParasInfo.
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
        /// 获取所有Port信息
        /// </summary>
        /// <returns>集合</returns>
        public DataSet GetAllInfo()
        {
            return portDA.GetAllPort(dataBaseID[0]);
        }

        /// <summary>
        /// 通过检索条件获取Port的信息
        /// </summary>
        /// <param name="obj">条件Port查询实体对象</param>
        /// <returns>查询Port结果集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // If obj is not a PortQueryEntity, the as-cast yields null and the next property
            // access throws.
            PortQueryEntity portQueryEntity = obj as PortQueryEntity;
            List<string> where = new List<string>();
            // Each non-empty filter adds the column name followed by the entered text unchanged.
            // GetPortByQueryList decides how that text becomes a condition.
            if (!string.IsNullOrEmpty(portQueryEntity.PortID))
            {
                where.Add(" PORT_ID " + portQueryEntity.PortID);
            }
            if (!string.IsNullOrEmpty(portQueryEntity.PortName))
            {
                where.Add(" PORT_NAME " + portQueryEntity.PortName);
            }
            if (!string.IsNullOrEmpty(portQueryEntity.Remark))
            {
                where.Add(" REMARK " + portQueryEntity.Remark);
            }
            // IsActive is the only filter wrapped as a quoted literal, with embedded single quotes
            // doubled; for example "Y" becomes " IS_ACTIVE ='Y'".
            if (!string.IsNullOrEmpty(portQueryEntity.IsActive))
            {
                where.Add(" IS_ACTIVE ='" + portQueryEntity.IsActive.Replace("'", "''") + "'");
            }
            // When no filter is set, an empty clause list is passed. The whole query entity goes
            // along with it.
            DataSet ds = portDA.GetPortByQueryList(where, portQueryEntity, dataBaseID[0]);
            return ds;

        }

        /// <summary>
        /// 查询Port对象信息
        /// </summary>
        /// <param name="id">PortID</param>
        /// <returns>PortInfo</returns>
        public object GetInfoByID(string id)
        {
            PortInfo portInfo = portDA.GetPortByID(id, dataBaseID[0]);
            return portInfo;
        }

        /// <summary>
        /// 插入Port信息
        /// </summary>
        /// <param name="obj">Port实体</param>
        /// <returns>插入是否成功</returns>
        public string Insert(object obj)
        {
            PortInfo portInfo = obj as PortInfo;
            string dataBaseId = dataBaseID[0];
            // 建立连接
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection dbConnection = dataBase.connection;
            // The connection is opened and the transaction begun before the try block, so a
            // failure in either reaches the caller without rollback or logging here.
            dbConnection.Open();

            //开始事务
            DbTransaction tran = dbConnection.BeginTransaction();
            // This stays empty unless the insert reports a positive row count. An empty result
            // therefore means no row was written or an exception was caught.
            string portID = string.Empty;
            try
            {
                //检查ID是否存在
                if (portDA.CheckPortIDUniqueInsert(dataBase, tran, portInfo.PortID, dataBaseId))
                {
                    // The duplicate alert is raised inside the try, so if it throws, the catch
                    // rolls back and nothing is inserted. The check runs before a blank ID is
                    // replaced, so it sees the ID as given.
                    PublicMethod.GetInstance().ShowAlertMessage("F9110_003", pubParasInfo.UserLanguage, new List<string>() { portInfo.PortID });
                }
                if (string.IsNullOrEmpty(portInfo.PortID))
                {
                    // A blank ID is replaced by the next number from the "PORT" sequence. The
                    // number is generated on the same connection and transaction as the insert.
                    portInfo.PortID = commonMethod.GenNextNumStr(dataBase, tran, "PORT", dataBaseId);
                }

                // UpdatedBy is copied from CreatedBy, and both timestamps are set from the local
                // clock of this process.
                portInfo.UpdatedBy = portInfo.CreatedBy;
                portInfo.CreatedDate = System.DateTime.Now;
                portInfo.UpdatedDate = System.DateTime.Now;
                // WhID is overwritten with the resolved database ID, replacing any value the
                // caller set.
                portInfo.WhID = dataBaseId;
                if (portDA.InsertPort(dataBase, tran, portInfo, dataBaseId) > 0)
                {
                    portID = portInfo.PortID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit row has no old value and the inserted entity as its new value. It
                    // shares the transaction, so it commits or rolls back together with the port
                    // row.
                    auditDataBLL.InsertAuditData(dataBase, tran, null, portInfo, AuditAction.Insert, pubParasInfo.UserID, "PORT", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // The exception is rolled back and passed to the common handler, not rethrown
                // here. Whether the caller sees it depends on that handler.
                tran.Rollback();
                //日志出力
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                // Closing in finally releases the connection on success and on failure.
                dbConnection.Close();
            }
            return portID;
        }

        /// <summary>
        /// 更新Port信息
        /// </summary>
        /// <param name="obj">PortInfo</param>
        /// <returns>更新是否成功</returns>
        public string Update(object obj)
        {
            PortInfo portInfo = obj as PortInfo;
            string dataBaseId = dataBaseID[0];
            // 建立连接
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();

            //开始事务
            DbTransaction tran = dbConnection.BeginTransaction();
            string portID = string.Empty;
            try
            {
                // The row is read before the update, inside the same transaction, so the audit
                // entry can record both the old and the new values.
                PortInfo portInfoTemp = portDA.GetPortByID(dataBase, tran, portInfo.PortID, dataBaseID[0]);
                //更新Port
                if (portDA.UpdatePort(dataBase, tran, portInfo, dataBaseId) > 0)
                {
                    // The ID is returned only when UpdatePort reports at least one affected row.
                    // With zero rows, the method still commits but writes no audit.
                    portID = portInfo.PortID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(dataBase, tran, portInfoTemp, portInfo, AuditAction.Update, pubParasInfo.UserID, "PORT", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                //日志出力
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                dbConnection.Close();
            }
            return portID;
        }

        /// <summary>
        /// 删除Port信息
        /// </summary>
        /// <param name="IDS">PortID集合</param>
        /// <returns>删除是否成功</returns>
        public string Delete(List<string> IDS)
        {
            // 建立连接
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();

            //开始事务
            DbTransaction tran = dbConnection.BeginTransaction();
            string portIDs = string.Empty;
            try
            {
                List<PortInfo> portList = new List<PortInfo>();
                PortInfo portInfoTemp = null;
                foreach (string portID in IDS)
                {
                    // Ports are read before deletion, in IDS order, so portList[i] pairs with
                    // IDS[i] in the audit loop below.
                    portInfoTemp = portDA.GetPortByID(dataBase, tran, portID, dataBaseID[0]);
                    portList.Add(portInfoTemp);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // A single bulk delete removes all IDs. Audit rows and the return string are
                // produced only if it reports at least one affected row, and then one audit entry
                // is written per requested ID.
                if (portDA.DeletePort(dataBase, tran, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData(dataBase, tran, portList[i], null, AuditAction.Delete, pubParasInfo.UserID, "PORT", dataBaseID[0]);
                        portIDs = portIDs + IDS[i] + ",";
                    }
                    // The trailing comma is cut off, so ["P1","P2"] returns "P1,P2".
                    portIDs = portIDs.Substring(0, portIDs.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                //日志出力
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                dbConnection.Close();
            }
            //返回PortID
            return portIDs;
        }
    }
}
