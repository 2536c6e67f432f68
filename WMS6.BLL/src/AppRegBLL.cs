using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Configuration;

using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// AppReg class
    /// </summary>
    public class AppRegBLL
    {
        /// <summary>
        /// dataAccess
        /// </summary>
        private static readonly IAppSettingDA appSettingDA = DataAccess.CreateAppSettingDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Database IDs for the current warehouse. Element 0 keys the setting lookups, and the
        /// whole list goes to the insert and update calls. It stays null unless a warehouse
        /// constructor found IDs, so methods that index it need one.
        /// </summary>
        private List<string> dataBaseID;

        ///// <summary>
        ///// 注册码验证类
        ///// </summary>
        private EnDeCrypt endeCrypt = new EnDeCrypt();

        private PubParasInfo pubParasInfo = null;

        private string currentWhName = string.Empty;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public AppRegBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH"></param>
        public AppRegBLL(string currentWH)
        {
            // An empty warehouse name reports alert C002 and leaves dataBaseID null. A name with
            // no database IDs reports C001.
            if (!string.IsNullOrEmpty(currentWH))
            {
                currentWhName = currentWH;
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
        /// <param name="tempPubParasInfo"></param>
        public AppRegBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must not be null, because CurrentWH is read before any check.
            // pubParasInfo is kept only when database IDs were found, and alerts use the caller's
            // UserLanguage.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                currentWhName = tempPubParasInfo.CurrentWH;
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

        #endregion

        /// <summary>
        /// 这个获取的是服务器端的网卡mac，请谨慎使用
        /// </summary>
        /// <returns></returns>
        public string GetMachineCode()
        {
            // The MAC is looked up for the host named by the SERVER_IP app setting, and
            // UpdateRegID and CheckMac compare registration codes against it.
            string serverIP = ConfigurationManager.AppSettings["SERVER_IP"];
            return EnDeCrypt.GetMacAddress(serverIP);
        }

        /// <summary>
        /// Does the same lookup for a host the caller names, without reading SERVER_IP.
        /// </summary>
        public string GetMachineCode(string serverIP)
        {
            return EnDeCrypt.GetMacAddress(serverIP);
        }

        /// <summary>
        /// 更新激活码
        /// </summary>
        /// <param name="regValue"></param>
        /// <returns></returns>
        public string UpdateRegID(string regValue)
        {
            // The connection and transaction open before validation. A rejected code therefore
            // commits an empty transaction, and finally still closes the connection.
            DataBase comdb = new DataBase();
            DbConnection conn = comdb.connection;

            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // The RegID record is written with IsModifiable N and DBA as author. The same object
            // is reused below for the limit settings.
            AppSettingInfo appSettingInfo = new AppSettingInfo();
            //更新激活码
            appSettingInfo.AppSettingID = "RegID";
            appSettingInfo.Descr = "App RegID";
            appSettingInfo.Value = regValue;
            appSettingInfo.IsModifiable = "N";
            appSettingInfo.CreatedBy = "DBA";
            appSettingInfo.CreatedDate = DateTime.Now;
            appSettingInfo.UpdatedBy = "DBA";
            appSettingInfo.UpdatedDate = DateTime.Now;

            string result = string.Empty;

            try
            {
                // Checks run in order and stop at the first failure: empty, length other than 48,
                // expired, MAC mismatch, non-positive user limit, non-positive warehouse limit. A
                // code that cannot be decrypted or parsed throws instead and ends in the catch
                // block.
                if (string.IsNullOrEmpty(regValue))
                {
                    result = "激活码无效";
                }
                else if (regValue.Length != 48)
                {
                    result = "激活码无效";
                }
                else if (ReadExpiryDate(regValue) <= DateTime.Today)
                {
                    result = "激活码有效期已过!";
                }
                else if (string.Compare(ReadMacCodeReg(regValue), GetMachineCode(), true) != 0)
                {
                    result = "激活码无效!";
                }
                else if (ReadUserLimit(regValue) <= 0)
                {
                    result = "激活码无效";
                }
                else if (ReadWareHouseLimit(regValue) <= 0)
                {
                    result = "激活码无效";
                }
                else
                {
                    // When the check returns false the RegID row is inserted; otherwise the
                    // existing row is updated.
                    if (!appSettingDA.CheckAppSettingIDUnique(comdb, tran, appSettingInfo.AppSettingID, dataBaseID[0]))
                    {
                        appSettingDA.InsertAppSetting(comdb, tran, appSettingInfo, dataBaseID);
                    }
                    else
                    {
                        appSettingDA.UpdateAppSetting(comdb, tran, appSettingInfo, dataBaseID);
                    }

                    // The limit settings are only updated here, never inserted. If the check
                    // returns false for a key, that key is left as it was.
                    if (appSettingDA.CheckAppSettingIDUnique(comdb, tran, "AuthorisedUserNum", dataBaseID[0]))
                    {
                        appSettingInfo.AppSettingID = "AuthorisedUserNum";
                        appSettingInfo.Descr = "Authorised User Numbers";
                        appSettingInfo.Value = ReadUserLimit(regValue).ToString();
                        appSettingInfo.IsModifiable = "N";
                        appSettingInfo.CreatedBy = "DBA";
                        appSettingInfo.CreatedDate = DateTime.Now;
                        appSettingInfo.UpdatedBy = "DBA";
                        appSettingInfo.UpdatedDate = DateTime.Now;
                        appSettingDA.UpdateAppSetting(comdb, tran, appSettingInfo, dataBaseID);

                    }

                    if (appSettingDA.CheckAppSettingIDUnique(comdb, tran, "AuthorisedWHNum", dataBaseID[0]))
                    {
                        appSettingInfo.AppSettingID = "AuthorisedWHNum";
                        appSettingInfo.Descr = "Authorised Warehouse Numbers";
                        appSettingInfo.Value = ReadWareHouseLimit(regValue).ToString();
                        appSettingInfo.IsModifiable = "N";
                        appSettingInfo.CreatedBy = "DBA";
                        appSettingInfo.CreatedDate = DateTime.Now;
                        appSettingInfo.UpdatedBy = "DBA";
                        appSettingInfo.UpdatedDate = DateTime.Now;
                        appSettingDA.UpdateAppSetting(comdb, tran, appSettingInfo, dataBaseID);
                    }

                    result = string.Format("注册码已更新,有效期{0},用户数{1},仓库数{2}", 
                        ReadExpiryDate(regValue).ToShortDateString(),
                        ReadUserLimit(regValue).ToString(),
                        ReadWareHouseLimit(regValue).ToString());
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                // Any exception, including a parse failure in the Read* methods, rolls back and is
                // logged as a database error. Its message is returned instead of thrown.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Database);
                result = ex.Message;
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// 读取注册码
        /// </summary>
        /// <returns></returns>
        public string ReadRegID()
        {
            AppSettingInfo appSettingInfo = new AppSettingInfo();
            // Needs dataBaseID from a warehouse constructor. A missing RegID setting yields an
            // empty string.
            appSettingInfo = appSettingDA.GetAppSettingByID("RegID", dataBaseID[0]);
            string regid = string.Empty;
            if (appSettingInfo != null)
            {
                regid = appSettingInfo.Value;
            }
            return regid;
        }

        /// <summary>
        /// 获取用户登陆数，仓库数
        /// </summary>
        /// <returns></returns>
        public AppRegInfo GetAppRegInfo()
        {
            AppRegInfo appRegInfo = new AppRegInfo();

            // Expects column 0 of the first row to hold the user count and column 1 the warehouse
            // count. With no tables both counts keep their defaults, and a first table with no
            // rows would throw at Rows[0].
            DataSet datasetCount = commonMethod.GetCurrentUserAndWHCount();


            if (datasetCount != null && datasetCount.Tables.Count > 0)
            {
                appRegInfo.UserCount = int.Parse(datasetCount.Tables[0].Rows[0][0].ToString());
                appRegInfo.WarehouseCount = int.Parse(datasetCount.Tables[0].Rows[0][1].ToString());
            }
            return appRegInfo;


        }

        /// <summary>
        /// 检验数据库的MAC是单否匹配
        /// </summary>
        /// <returns></returns>
        public bool CheckMac(string regIDValue)
        {
            // Takes the same six character pairs as ReadMacCodeReg and compares them with the
            // server MAC, ignoring case.
            string macDB = GetMachineCode();
            string macReg = string.Empty;
            if (string.IsNullOrEmpty(regIDValue))
                regIDValue = ReadRegID();

            if (!string.IsNullOrEmpty(regIDValue))
            {
                regIDValue = endeCrypt.DeCrypt(regIDValue);
                macReg = regIDValue.Substring(0, 2) + regIDValue.Substring(4, 2) + regIDValue.Substring(8, 2) + regIDValue.Substring(12, 2) + regIDValue.Substring(16, 2) + regIDValue.Substring(20, 2);
            }
            return String.Compare(macDB, macReg, true) == 0;
        }


        /// <summary>
        /// 读取激活码的stationId
        /// </summary>
        /// <returns></returns>
        public string ReadMacCodeReg(string regIDValue)
        {
            string macReg = string.Empty;
            if (string.IsNullOrEmpty(regIDValue))
                regIDValue = ReadRegID();

            if (!string.IsNullOrEmpty(regIDValue))
            {
                regIDValue = endeCrypt.DeCrypt(regIDValue);
                // Joins the pairs at offsets 0, 4, 8, 12, 16 and 20 into a 12-character MAC. The
                // characters between them hold the date and limit fields read by the other
                // methods. The decrypted text needs at least 22 characters, or Substring throws.
                macReg = regIDValue.Substring(0, 2) + regIDValue.Substring(4, 2) + regIDValue.Substring(8, 2) +
                         regIDValue.Substring(12, 2) + regIDValue.Substring(16, 2) + regIDValue.Substring(20, 2);
            }
            return macReg;
        }


        /// <summary>
        /// 检验当前系统时间是否早于过期时间
        /// </summary>
        /// <returns></returns>
        public bool CheckExpiryDate(string regIDValue)
        {
            bool expiryDate = false;

            DateTime ReadExpiryDate = DateTime.Now;

            if (string.IsNullOrEmpty(regIDValue))
                regIDValue = ReadRegID();

            if (!string.IsNullOrEmpty(regIDValue))
            {
                regIDValue = endeCrypt.DeCrypt(regIDValue);
                // Builds 20YY-M-D from the hex pairs at offsets 2, 10 and 18. For example, 19, 0C
                // and 1F give 25, 12 and 31, so 2025-12-31. That date has no time part, so
                // compared with DateTime.Now the result is already false during the expiry day
                // itself.
                ReadExpiryDate = DateTime.Parse("20" + Convert.ToInt32(regIDValue.Substring(2, 2), 16).ToString() +
                                           "-" +
                                           Convert.ToInt32(regIDValue.Substring(10, 2), 16).ToString() + "-" +
                                           Convert.ToInt32(regIDValue.Substring(18, 2), 16).ToString());
            }
            expiryDate = (ReadExpiryDate >= DateTime.Now);
            return expiryDate;

        }

        /// <summary>
        /// 读取过期时间
        /// </summary>
        /// <returns></returns>
        public DateTime ReadExpiryDate(string regIDValue)
        {
            DateTime ReadExpiryDate = DateTime.Today;

            if (string.IsNullOrEmpty(regIDValue))
                regIDValue = ReadRegID();

            if (!string.IsNullOrEmpty(regIDValue))
            {
                regIDValue = endeCrypt.DeCrypt(regIDValue);
                // Uses the same layout as CheckExpiryDate. A value that makes no valid date, such
                // as month 0D (13), makes DateTime.Parse throw.
                ReadExpiryDate = DateTime.Parse("20" + Convert.ToInt32(regIDValue.Substring(2, 2), 16).ToString() +
                                           "-" +
                                           Convert.ToInt32(regIDValue.Substring(10, 2), 16).ToString() + "-" +
                                           Convert.ToInt32(regIDValue.Substring(18, 2), 16).ToString());
            }
            return ReadExpiryDate;
        }

        /// <summary>
        /// 读取用户数
        /// </summary>
        /// <returns></returns>
        public int ReadUserLimit(string regIDValue)
        {
            int ReadUserLimit = 0;

            if (string.IsNullOrEmpty(regIDValue))
                regIDValue = ReadRegID();

            if (!string.IsNullOrEmpty(regIDValue))
            {
                regIDValue = endeCrypt.DeCrypt(regIDValue);
                // Reads three hex digits: the pair at offset 6 followed by the single character at
                // 14. For example, 01 and F give 01F = 31 users, and the range is 0 to 4095.
                ReadUserLimit = Convert.ToInt32(regIDValue.Substring(6, 2) + regIDValue.Substring(14, 1), 16);
            }

            return ReadUserLimit;
        }

        /// <summary>
        /// 读取仓库数
        /// </summary>
        /// <returns></returns>
        public int ReadWareHouseLimit(string regIDValue)
        {
            int ReadWareHouseLimit = 0;

            if (string.IsNullOrEmpty(regIDValue))
                regIDValue = ReadRegID();


            if (!string.IsNullOrEmpty(regIDValue))
            {
                regIDValue = endeCrypt.DeCrypt(regIDValue);
                // Reads three hex digits: the character at offset 15 followed by the pair at 22.
                // For example, 0 and 0A give 00A = 10 warehouses.
                ReadWareHouseLimit =
                    Convert.ToInt32(regIDValue.Substring(15, 1) + regIDValue.Substring(22, 2), 16);
            }

            return ReadWareHouseLimit;
        }
    }
}
