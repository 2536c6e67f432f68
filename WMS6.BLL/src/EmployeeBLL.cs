/**********************************************
 * 类名：EmployeeBLL
 * 功能：人员信息与表[EMPLOYEE]的操作
 *********************************************/
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.Common;


namespace WMS6.BLL
{
    /// <summary>
    /// 人员信息BLL
    /// </summary>
    public class EmployeeBLL : IBaseInfo
    {
        /// <summary>
        /// 通过客户端DAL工厂创建“人员信息”DAL物件
        /// </summary>
        private static readonly IEmployeeDA employeeDA = WMS6.DALFactory.DataAccess.CreateEmployeeDA();

        /// <summary>
        /// Static data-access helper shared by every instance; the constructors use it to map a
        /// logical warehouse code to its physical database IDs.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Physical database IDs resolved from the logical warehouse. Reads and the unique-ID check
        /// pass only the first element, while insert, update and delete pass the whole list to the
        /// data layer.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// 语言参数
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 构造方法
        /// 获取物理库编号
        /// </summary>
        /// <param name="currentWH">登入的逻辑仓库编号</param>
        public EmployeeBLL(string currentWH)
        {
            // Only a non-empty warehouse code is looked up; an empty or null code goes straight to
            // alert C002.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    // Alert C001 means the warehouse code could not be mapped to physical database
                    // IDs.
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
                // This constructor always gets a fresh default PubParasInfo, even when the lookup
                // failed, so user language and user ID come from that default object.
                pubParasInfo = new PubParasInfo();
                return;
            }
            PublicMethod.GetInstance().ShowAlertMessage("C002");
            return;
        }

        /// <summary>
        /// Same lookup as the other constructor, but alerts are shown in the caller's language and
        /// the caller's parameters are kept.
        /// </summary>
        public EmployeeBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    //获取物理仓库编号失败
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // Parameters are kept only when the lookup succeeded; after a failed lookup
                    // pubParasInfo stays null.
                    pubParasInfo = new PubParasInfo();
                    // The field ends up pointing at the caller's own object, not a copy, so later
                    // changes the caller makes to it are seen by this instance.
                    pubParasInfo = tempPubParasInfo;
                }
                return;
            }
            //物理仓库编号为空
            PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            return;
        }

        /// <summary>
        /// 获取所有人员信息列表
        /// </summary>
        /// <returns>人员信息数据集</returns>
        public DataSet GetAllInfo()
        {
            return employeeDA.GetAllEmployee(dataBaseID[0],pubParasInfo);
        }
        /// <summary>
        /// 通过查询实体查询人员信息列表
        /// </summary>
        /// <param name="obj">人员查询实体类</param>
        /// <returns>符合查询条件的人员信息数据集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The as-cast yields null when obj is not an EmployeeQueryEntity.
            EmployeeQueryEntity employeeQueryEntity = obj as EmployeeQueryEntity;
            // Each entry is one SQL condition fragment; a blank property adds nothing, so an empty
            // entity yields an empty list.
            List<string> queryColumn = new List<string>();
            if (!string.IsNullOrEmpty(employeeQueryEntity.IsActive))
            {
                // The value is appended directly after the column name, so it must carry the
                // comparison itself: IsActive "= 'Y'" gives " E.IS_ACTIVE = 'Y'".
                queryColumn.Add(" E.IS_ACTIVE " + employeeQueryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.EmployeeID))
            {
                queryColumn.Add(" E.EMPLOYEE_ID " + employeeQueryEntity.EmployeeID);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.EmployeeName))
            {
                queryColumn.Add(" E.EMPLOYEE_NAME " + employeeQueryEntity.EmployeeName);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.Sex))
            {
                queryColumn.Add(" E.SEX " + employeeQueryEntity.Sex);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.Position))
            {
                queryColumn.Add(" E.POSITION " + employeeQueryEntity.Position);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.DepartmentID))
            {
                queryColumn.Add(" E.DEPARTMENT_ID " + employeeQueryEntity.DepartmentID);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.MobilePhone))
            {
                queryColumn.Add(" E.MOBILE_PHONE " + employeeQueryEntity.MobilePhone);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.EntrantDate))
            {
                // Date filters work differently: the column is substituted into the value at the
                // @EntrantDate@ marker, so the column can sit anywhere in the expression.
                // "@EntrantDate@ IS NOT NULL" becomes " E.ENTRANT_DATE  IS NOT NULL".
                queryColumn.Add(employeeQueryEntity.EntrantDate.Replace("@EntrantDate@", " E.ENTRANT_DATE "));
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.Remark))
            {
                queryColumn.Add(" E.REMARK " + employeeQueryEntity.Remark);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.CreatedBy))
            {
                queryColumn.Add(" E.CREATED_BY " + employeeQueryEntity.CreatedBy);
            }
            if (!string.IsNullOrEmpty(employeeQueryEntity.CreatedDate))
            {
                queryColumn.Add(employeeQueryEntity.CreatedDate.Replace("@CreatedDate@", " E.CREATED_DATE "));
            }
            // The whole entity travels with the fragments, so the data layer can read any further
            // settings it holds.
            DataSet ds = employeeDA.GetEmployeeByQueryList(queryColumn, employeeQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }
        /// <summary>
        /// 通过主键查询人员信息列表
        /// </summary>
        /// <param name="employeeID">EmployeeID</param>
        /// <returns>符合查询条件的人员信息列表</returns>
        public object GetInfoByID(string employeeID)
        {
            return employeeDA.GetEmployeeByID(employeeID, dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        /// 新建人员信息
        /// </summary>
        /// <param name="obj">新建信息</param>
        /// <returns>执行结果(EmployeeID)</returns>
        public string Insert(object obj)
        {
            // An empty string is the failure result: nothing inserted, or an exception was
            // handled.
            string returnValue = string.Empty;
            try
            {
                EmployeeInfo employeeInfo = obj as EmployeeInfo;
                // When this check returns true, alert F2650_001 is raised with the employee ID as
                // its argument.
                if (employeeDA.CheckEmployeeIDUnique(employeeInfo.EmployeeID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2650_001", pubParasInfo.UserLanguage, new List<string>() { employeeInfo.EmployeeID });
                }
                // Both timestamps come from the server clock. UpdatedBy copies CreatedBy, so a new
                // record shows its creator as last updater.
                employeeInfo.CreatedDate = DateTime.Now;
                employeeInfo.UpdatedDate = DateTime.Now;
                employeeInfo.UpdatedBy = employeeInfo.CreatedBy;
                // The audit row is written and the ID returned only when the insert reports at
                // least one affected row.
                if (employeeDA.InsertEmployee(employeeInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // An insert is audited with a null "before" image and the new record as the
                    // "after" image.
                    auditDataBLL.InsertAuditData<EmployeeInfo>(null, employeeInfo, AuditAction.Insert, pubParasInfo.UserID, "EMPLOYEE", dataBaseID[0]);
                    returnValue = employeeInfo.EmployeeID;
                }
            }
            catch (Exception ex)
            {
                // The exception goes to the common handler and this method returns whatever
                // returnValue holds at that point.
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnValue;
        }

        /// <summary>
        /// 修改人员信息
        /// </summary>
        /// <param name="obj">修改人员信息</param>
        /// <returns>执行结果(EmployeeID)</returns>
        public string Update(object obj)
        {
            string returnValue = string.Empty;
            try
            {
                EmployeeInfo employeeInfo = obj as EmployeeInfo;
                employeeInfo.UpdatedDate = DateTime.Now;
                // The stored record is read before the update so the audit can hold both the
                // before and after images.
                EmployeeInfo oldEmployeeInfo = employeeDA.GetEmployeeByID(employeeInfo.EmployeeID, dataBaseID[0], pubParasInfo);
                if (employeeDA.UpdateEmployee(employeeInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<EmployeeInfo>(oldEmployeeInfo, employeeInfo, AuditAction.Update, pubParasInfo.UserID, "EMPLOYEE", dataBaseID[0]);
                    returnValue = employeeInfo.EmployeeID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnValue;
        }
        /// <summary>
        /// 删除人员信息
        /// </summary>
        /// <param name="employeeIDS">人员信息IDS</param>
        /// <returns>执行结果</returns>
        public string Delete(List<string> employeeIDS)
        {
            string returnValue = string.Empty;
            // Delete runs on its own connection and transaction, and every read, delete and audit
            // insert below is passed that pair, so they commit or roll back together.
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                List<EmployeeInfo> oldEmployeeInfos = new List<EmployeeInfo>();
                EmployeeInfo oldEmployeeInfo = null;
                // Old records are collected in the same order as employeeIDS, so
                // oldEmployeeInfos[i] matches employeeIDS[i] in the audit loop.
                for (int i = 0; i < employeeIDS.Count; i++)
                {
                    oldEmployeeInfo = employeeDA.GetEmployeeByID(dataBase, dbTransaction, employeeIDS[i], dataBaseID[0], pubParasInfo);
                    oldEmployeeInfos.Add(oldEmployeeInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Audit rows and the ID list are produced only when the delete affects rows.
                // Otherwise the transaction still commits and the result is empty.
                if (employeeDA.DeleteEmployee(dataBase, dbTransaction, employeeIDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < employeeIDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<EmployeeInfo>(dataBase, dbTransaction, oldEmployeeInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "EMPLOYEE", dataBaseID[0]);
                        returnValue = returnValue + employeeIDS[i] + ",";
                    }
                    // Drops the trailing comma: IDs "E1","E2" build "E1,E2," and return "E1,E2".
                    returnValue = returnValue.Substring(0, returnValue.Length - 1);
                }
                // Commit comes after the audit inserts, so deletions and their audit rows become
                // visible together.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes any deletes and audit rows already written in this transaction
                // before the error is handled.
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // The connection is closed on both the commit path and the rollback path.
                dbConnection.Close();
            }
            return returnValue;
        }
    }
}
