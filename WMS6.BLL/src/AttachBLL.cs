/*
 * Creates attachment records in the warehouse database that a constructor resolves from the
 * current warehouse code. Each warehouse constructor stores the looked-up list of database IDs.
 * Insert writes to the first entry of that list inside its own connection and transaction, so one
 * of those constructors must run before Insert.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public partial class AttachBLL:IBaseInfo
    {        
        /// <summary>
        /// The data-access objects are created once per type through the DataAccess factory and
        /// shared by every instance.
        /// </summary>
        private static readonly IAttachDA attachDA = DataAccess.CreateAttachDA();        
        private static readonly IAttachDetailDA attachDetailDA = DataAccess.CreateAttachDetailDA();       
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Holds the database IDs for the current warehouse, and Insert uses only the first entry.
        /// It stays null when no warehouse was given or when the lookup returned null.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        public AttachBLL()
        {
        }

        public AttachBLL(string currentWH)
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
        /// The caller's parameters are kept only when the warehouse lookup returns a list, and both
        /// alerts are shown in the caller's UserLanguage.
        /// </summary>
        public AttachBLL(PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// Copies CreatedBy into UpdatedBy and stamps both dates with the current time before
        /// inserting. It returns the AttachID when the insert reports more than zero rows.
        /// Otherwise, or after an exception is rolled back and passed to the error handler, it
        /// returns the empty string.
        /// </summary>
        public string Insert(object obj)
        {
            AttachInfo attachInfo = obj as AttachInfo;

            string currentWHAttachment = dataBaseID[0];//放到附件当前仓库下
            DataBase dataBase = new DataBase(); 
            DbConnection currentWHAttachmentConnection = dataBase.connection;
            currentWHAttachmentConnection.Open();
            DbTransaction currentWHAttachmentTransaction = currentWHAttachmentConnection.BeginTransaction();
            string maxAttachID = string.Empty;
            try
            {
                attachInfo.UpdatedBy = attachInfo.CreatedBy;

                attachInfo.CreatedDate = DateTime.Now;
                attachInfo.UpdatedDate = DateTime.Now;

                if (attachDA.InsertAttach(dataBase, currentWHAttachmentTransaction, attachInfo, currentWHAttachment) > 0)
                { 
                    maxAttachID = attachInfo.AttachID;
                }
                currentWHAttachmentTransaction.Commit();
            }
            catch (Exception ex)
            {
                currentWHAttachmentTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.System);
            }
            finally
            {
                currentWHAttachmentConnection.Close();
            }
            return maxAttachID;
        }
    }
}
