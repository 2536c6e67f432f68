/*
 * Reads and saves user preference profiles, each made of a header row plus detail rows, through
 * two data access objects. Reading falls back to the profile stored under "Default" when the user
 * has none. Saving replaces the user's profile in one transaction. It first deletes the existing
 * detail and header rows. Then, unless a reset is requested, it inserts the new header and details
 * and pushes any DIGITS_NO value to every profile.
 */
using System;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using System.ServiceModel;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 描    述： 用户首选项业务对象类
    /// </summary>
    public class UserPreferenceBLL
    {
        #region 构造函数和所需的类定义
        private static readonly IPreferenceProfileDA preferenceProfileDA = DataAccess.CreatePreferenceProfileDA();
        private static readonly IPreferenceProfileDetailDA preferenceProfileDetailDA = DataAccess.CreatePreferenceProfileDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        public UserPreferenceBLL()
        { }
        #endregion
        
        /// <summary>
        /// 根据用户ID获得该用户的首选项配置信息
        /// </summary>
        /// <param name="preferenceID">用户ID</param>
        /// <returns></returns>
        public PreferenceProfileInfo GetPreferenceProfileByUserID(string preferenceID)
        {
            // The argument is matched as a user ID; the detail rows are then loaded by the
            // profile's own ID, not by that argument.
            PreferenceProfileInfo preferenceProfileInfo = preferenceProfileDA.GetPreferenceProfileByUserID(preferenceID);
            if (preferenceProfileInfo != null)
            {
                //取出指定用户的配置信息
                preferenceProfileInfo.PreferenceProfileDetailInfos = preferenceProfileDetailDA.GetPreferenceProfileDetailByID(preferenceProfileInfo.PreferenceProfileID);
            }
            else
            {
                //如果没有取到记录的话，则取出默认设置的配置信息
                preferenceID="Default";
                // This second lookup uses the fixed key Default, so a user with no saved profile
                // gets the shared default settings.
                preferenceProfileInfo = preferenceProfileDA.GetPreferenceProfileByUserID(preferenceID);
                preferenceProfileInfo.PreferenceProfileDetailInfos = preferenceProfileDetailDA.GetPreferenceProfileDetailByID(preferenceProfileInfo.PreferenceProfileID);
            }

            return preferenceProfileInfo;
        }

        /// <summary>
        /// 插入用户首选项信息
        /// </summary>
        /// <param name="preferencePrifile"></param>
        /// <returns></returns>
        public string InsertUserPreference(PreferenceProfileInfo preferencePrifile)
        {
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            //创建事务处理
            DbTransaction transaction = conn.BeginTransaction();
            try
            {
                //首选项相关课程配置的表
                preferenceProfileDetailDA.DeletePreferenceProfileDetail(database, transaction, preferencePrifile.PreferenceProfileID);
                // The details are deleted before the header they belong to; this also runs for a
                // new user, where both deletes simply find nothing.
                preferenceProfileDA.DeletePreferenceProfile(database, transaction, preferencePrifile.PreferenceProfileID);
                // A reset stops after the deletes, so the next read for this user falls back to
                // the Default profile.
                if (!preferencePrifile.IsReset)
                {
                    string digitsNo = null;
                    preferenceProfileDA.InsertPreferenceProfile(database, transaction, preferencePrifile); 
                    foreach (PreferenceProfileDetailInfo preferenceProfileDetailInfo in preferencePrifile.PreferenceProfileDetailInfos)
                    {                
                        // The DIGITS_NO match ignores case through ToUpper; if several details
                        // carry it, the last one's value is used.
                        preferenceProfileDetailDA.InsertPreferenceProfileDetail(database, transaction, preferenceProfileDetailInfo);
                        //取出小数位数
                        if (preferenceProfileDetailInfo.PreferenceID.ToUpper() == "DIGITS_NO")
                        {
                            digitsNo = preferenceProfileDetailInfo.PreferenceValue;
                        }
                    }
                    //为了将配置信息立刻起用任，这里修改现在所有用户的小数设置
                    if (digitsNo != null)
                    {
                        // Applies the decimal digits value to all profiles at once, recorded with
                        // this profile's UpdatedBy.
                        preferenceProfileDetailDA.UpdateAllPreferenceProfileInfoByID(database, transaction, "DIGITS_NO", digitsNo, preferencePrifile.UpdatedBy);
                    }
                }
                //提交事务
                transaction.Commit();
            }
            catch (Exception ex)
            {
                //事务回滚
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                //释放资源
                conn.Close();
            }
            // Returns the UserID from the argument whether or not the transaction committed.
            return preferencePrifile.UserID;
        }
              
    }
}
