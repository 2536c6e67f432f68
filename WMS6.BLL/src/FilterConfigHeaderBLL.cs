/*
 * Reads filter-configuration header records from one warehouse database through the header
 * data-access object. A constructor given a warehouse code, or a parameter object carrying one,
 * resolves that code into a database ID list. Each of the three lookup methods passes element 0 of
 * that list to the data layer, so the parameterless constructor leaves the object unable to run a
 * lookup.
 */
using WMS6.DALFactory;
using System.Data;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Collections.Generic;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 筛选配置主表
    /// </summary>
    public class FilterConfigHeaderBLL : IBaseInfo
    {
        /// <summary>
        /// Shared by all instances and created once by the factory when the type is initialised.
        /// </summary>
        private static readonly IFilterConfigHeaderDA FilterConfigDA = DataAccess.CreateFilterConfigHeaderDA();
        private static readonly IFilterConfigDetailDA FilterConfigDetailDA = DataAccess.CreateFilterConfigDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Only element 0 is read. The list stays null when the warehouse code is empty or the
        /// lookup returns null.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the parameter-object constructor, and only after a successful lookup;
        /// otherwise null.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public FilterConfigHeaderBLL()
        {
        }

        /// <summary>
        /// 带有仓库号的构造函数
        /// </summary>
        /// <param name="currentWH"></param>
        public FilterConfigHeaderBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null result means no database is known for the warehouse, which is reported
                // with alert C001; an empty code gets C002 instead.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 带有仓库号和语言结构函数
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public FilterConfigHeaderBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must not be null, because its CurrentWH is read before any check.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The field ends up referencing the caller's object, so later changes the
                    // caller makes to it are seen here.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        #region 实现接口（查询、新增、修改、删除）

        public DataSet GetAllInfo()
        {
            DataSet ds = FilterConfigDA.GetAllFilterConfigHeader(dataBaseID[0]);
            return ds;
        }

        public DataSet GetInfoByQueryEntity(object obj)
        {
            // If obj is of another type, the as-cast yields null and the next property read fails.
            FilterConfigHeaderQueryEntity FilterConfigQueryInfo = obj as FilterConfigHeaderQueryEntity;
            List<string> sqlQuery = new List<string>();
            if (!string.IsNullOrEmpty(FilterConfigQueryInfo.TableName))
            {
                // No operator is inserted, so the value has to carry its own comparison: a
                // TableName of "= 'X'" gives " TABLE_NAME = 'X'".
                sqlQuery.Add(" TABLE_NAME " + FilterConfigQueryInfo.TableName);
            }
            if (!string.IsNullOrEmpty(FilterConfigQueryInfo.Descr))
            {
                sqlQuery.Add(" DESCR " + FilterConfigQueryInfo.Descr);
            }
            if (!string.IsNullOrEmpty(FilterConfigQueryInfo.IsActive))
            {
                sqlQuery.Add(" IS_ACTIVE " + FilterConfigQueryInfo.IsActive);
            }
            if (!string.IsNullOrEmpty(FilterConfigQueryInfo.SystemCreated))
            {
                sqlQuery.Add(" SYSTEM_CREATED " + FilterConfigQueryInfo.SystemCreated);
            }
            // The list is empty when no filter field is set, and the query entity is passed along
            // with it.
            DataSet ds = FilterConfigDA.GetFilterConfigHeaderByQueryList(sqlQuery, FilterConfigQueryInfo, dataBaseID[0]);
            return ds;
        }

        public object GetInfoByID(string id)
        {
            FilterConfigHeaderInfo FilterConfigInfo = FilterConfigDA.GetFilterConfigHeaderByID(id, dataBaseID[0]);
            return FilterConfigInfo;
        }

        public string Insert(object obj)
        {
            string FilterConfigID = string.Empty;
            return FilterConfigID;
        }

        public string Update(object obj)
        {
            return "";
        }

        public string Delete(List<string> IDS)
        { 
            return "";
        }
        #endregion
    }
}
