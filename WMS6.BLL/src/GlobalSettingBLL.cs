/*
 * Manages global settings by passing reads and updates to a shared static IGlobalSettingDA. Any
 * data-access exception is logged through CommonErrorHandler rather than passed on. Each instance
 * also resolves a list of database IDs from a warehouse code, or uses a default list when
 * constructed without one.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 全局设置管理BLL
    /// </summary>
    public class GlobalSettingBLL
    {
        // 创建ICommonMethodDA对象
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database ID list for the warehouse; it stays null when the warehouse constructor
        /// receives an empty code.
        /// </summary>
        private List<string> dataBaseID;
        // 创建IGlobalSettingDA对象
        private static readonly IGlobalSettingDA globalSettingDA = DataAccess.CreateGlobalSettingDA();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GlobalSettingBLL()
        {
            // Without a warehouse, the list holds only the prefix "SYSADM.".
            dataBaseID = new List<string> { "SYSADM." };
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public GlobalSettingBLL(string currentWH)
        {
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
        /// 获取所有的全局设置的数据
        /// </summary>
        /// <returns>全局设置列表</returns>
        public List<GlobalSettingInfo> GetALLGlobalSetting()
        {
            // Stays null if the data-access call throws, so callers must handle a null list.
            List<GlobalSettingInfo> list = null;
            try
            {
                // 从GlobalSettingDA获取数据
                list = globalSettingDA.GetALLGlobalSetting();
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return list;
        }

        /// <summary>
        /// 更行一条全局设置记录
        /// </summary>
        /// <param name="globalSettingInfo">全局设置信息</param>
        /// <returns>message</returns>
        public string UpdateGlobalSetting(GlobalSettingInfo globalSettingInfo)
        {
            // Stays empty both when no row was updated and when an exception was logged, so the
            // message alone cannot tell these cases apart.
            string message = string.Empty;
            try
            {
                // 从GlobalSettingDA修改数据
                if (globalSettingDA.UpdateGlobalSetting(globalSettingInfo) > 0)
                {
                    // For setting ID "X" the message reads "X更新成功！".
                    message = globalSettingInfo.GlobalSettingID + "更新成功！";
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return message;
        }
    }
}
