/*
 * Business-layer access to warehouse database configuration records, passing each request to the
 * IDbConfigDA data-access object. Insert, Update and Delete catch any exception, log it as a
 * database error and return an empty string. Callers therefore see failure only as an empty
 * result. CreateWH fills a batch template with the record's login values and runs it through
 * cmd.exe.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Configuration;
using System.Diagnostics;

using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// define interface methods
    /// </summary>
    public class DbConfigBLL : IBaseInfo
    {
        private static readonly IDbConfigDA DbConfigDA = DataAccess.CreateDbConfigDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// 获取仓库列表
        /// </summary>
        /// <returns>返回仓库列表</returns>
        public DataSet GetAllInfo()
        {
            return DbConfigDA.GetAllDbConfig();
        }

        /// <summary>
        /// 根据查询条件获取仓库信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a DbConfigQueryEntity, since any other type leaves query null and the
            // first field access throws. Each non-empty field adds its column name followed
            // directly by the field text, so the value is appended as given. Empty fields add no
            // condition.
            DbConfigQueryEntity query = obj as DbConfigQueryEntity;

            List<string> whereList = new List<string>();

            if (!string.IsNullOrEmpty(query.WhDbName))
            {
                whereList.Add(" WH_DB_NAME " + query.WhDbName);
            }
            if (!string.IsNullOrEmpty(query.WhDbDesc))
            {
                whereList.Add(" WH_DB_DESC " + query.WhDbDesc);
            }
            if (!string.IsNullOrEmpty(query.IsActive))
            {
                whereList.Add(" IS_ACTIVE " + query.IsActive);
            }

            DataSet ds = DbConfigDA.GetDbConfigByQueryList(whereList, query);

            return ds;
        }
        
        /// <summary>
        /// 根据ID获取仓库信息
        /// </summary>
        /// <param name="id">仓库名称</param>
        /// <returns>返回仓库信息对象</returns>
        public object GetInfoByID(string id)
        {
            return DbConfigDA.GetDbConfigByID(id);

        }

        /// <summary>
        /// 通过登入帐号获取仓库信息
        /// </summary>
        /// <param name="id">DbLoginID</param>
        /// <returns></returns>
        public object GetDbConfigByDbLoginID(string id)
        {
            return DbConfigDA.GetDbConfigByDbLoginID(id);
        }


        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="obj">仓库对象</param>
        /// <returns>返回登陆用户名</returns>
        public string Insert(object obj)
        {
            string DbConfigName = string.Empty;
            try
            {
                // A non-DbConfigInfo argument leaves DbConfig null. The resulting exception is
                // caught and logged, and an empty name is returned.
                DbConfigInfo DbConfig = obj as DbConfigInfo;

                DbConfig.IsGlobal = "N";//非global数据库
                DbConfig.UpdatedBy = DbConfig.CreatedBy;
                DbConfig.CreatedDate = DateTime.Now;
                DbConfig.UpdatedDate = DateTime.Now;

                // The name is returned only when the data layer reports at least one affected row.
                if (DbConfigDA.InsertDbConfig(DbConfig) > 0)
                {
                    DbConfigName = DbConfig.WhDbName;
                }
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.Database);
            }

            return DbConfigName;
        }

        /// <summary>
        /// Needs main.bat in the folder named by CREATEWH_FILE_PATH. That setting must end with a
        /// separator, because file names are appended directly. Exceptions here are not caught.
        /// </summary>
        private void CreateWH(DbConfigInfo DbConfig)
        {
            string mainPath = ConfigurationManager.AppSettings["CREATEWH_FILE_PATH"];
            // delete temp file at first
            if (System.IO.File.Exists(mainPath + "exec.bat"))
            {
                System.IO.File.Delete(mainPath + "exec.bat");
            }

            StringBuilder sqlDdl = new StringBuilder();

            string text;
            // generate new batch file from the template
            using (System.IO.StreamReader sr = System.IO.File.OpenText(mainPath + "main.bat"))
            {
                text = string.Empty;
                while ((text = sr.ReadLine()) != null)
                {
                    // @DB_LOGIN@ is not a substring of @DB_LOGIN_PWD@, so the order of the two
                    // replacements does not matter.
                    sqlDdl.AppendLine(text.Replace("@DB_LOGIN@", DbConfig.DbLoginID)
                        .Replace("@DB_LOGIN_PWD@", DbConfig.DbLoginPasswd));
                }

                System.IO.File.WriteAllText(mainPath + "exec.bat", sqlDdl.ToString(), Encoding.ASCII);
            }

            ProcessStartInfo PSinfo = new ProcessStartInfo("cmd.exe");
            PSinfo.UseShellExecute = false;
             PSinfo.CreateNoWindow = true;
            /*将输出流定向到Process（）中，我们调用*/
            PSinfo.RedirectStandardOutput = true;
              
            PSinfo.RedirectStandardError = true;
            // These literal paths, not mainPath, choose the batch that runs, so they must name the
            // folder where exec.bat was written.
            PSinfo.Arguments = @"/c D:\Work\PowerWMS6\Source\PowerWMS6-ServicePort\WMS6.ServiceHost\App_Data\CreateWH\exec.bat";
            PSinfo.WorkingDirectory = @"D:\Work\PowerWMS6\Source\PowerWMS6-ServicePort\WMS6.ServiceHost\App_Data\CreateWH\";

            // 创建一个开始进程
            Process p = Process.Start(PSinfo);
            // Close releases the handle right after start without waiting, and the redirected
            // output is never read here.
            p.Close();
 
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="obj">仓库对象</param>
        /// <returns>返回负载数据库名</returns>
        public string Update(object obj)
        {
            try
            {
                // Only WhDbID 10 is forced to IsGlobal Y; other records keep the IsGlobal the
                // caller supplied.
                DbConfigInfo DbConfig = obj as DbConfigInfo;

                // wmsdb global DB
                if (DbConfig.WhDbID == 10)
                {
                    DbConfig.IsGlobal = "Y";//Global database
                }

                DbConfig.UpdatedDate = DateTime.Now;
                if (DbConfigDA.UpdateDbConfig(DbConfig) > 0)
                {
                    return DbConfig.WhDbName;
                }
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.Database);
            }

            return "";
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="IDS">仓库ID集合</param>
        /// <returns>返回删除的数据库名称</returns>
        public string Delete(List<string> IDS)
        {
            string result=string.Empty;//返回值
            try
            {
                // Joins the IDs with commas and drops the trailing one, so ["A","B"] gives "A,B".
                // If nothing was deleted, the result is an empty string. An empty IDS passes
                // length -1 to Substring, which throws into the catch, so it also returns an empty
                // string.
                if (DbConfigDA.DeleteDbConfig(IDS) > 0)
                {
                    //给删除数据库名赋值
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        result = result + IDS[i] + ",";
                    }
                    //去除最后一个逗号
                    return result.Substring(0, result.Length - 1);
                }
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.Database);
            }

            return result;
        }
    }
}
