/*
 * Looks up lot attribute records in the current warehouse's database. A constructor first resolves
 * the warehouse to database IDs, and both query methods then read from dataBaseID[0]. A query
 * entity is turned into a list of filter strings that the data layer receives together with the
 * entity itself.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.Common;
namespace WMS6.BLL
{
    public class LotAttributeBLL
    {
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Set only by the warehouse constructors. Both query methods index it, so the
        /// parameterless constructor, or a lookup returning null, leaves an instance that cannot
        /// query.
        /// </summary>
        private List<string> dataBaseID;

        private PubParasInfo pubParasInfo = null;
        public LotAttributeBLL()
        {

        }
        /// <summary>
        /// An empty warehouse name raises alert C002; a null lookup result raises C001.
        /// </summary>
        public LotAttributeBLL(string currentWH)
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
        /// Same checks, with alerts in the user's language. pubParasInfo keeps a reference to the
        /// caller's object only when the lookup succeeded, and tempPubParasInfo must not be null.
        /// </summary>
        public LotAttributeBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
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
        #region Select


        /// <summary>
        /// Adds one filter per non-empty criterion: the column, prefixed with the L alias, followed
        /// directly by the entity's text, which must carry the comparison. With no criteria set,
        /// the list passed on is empty.
        /// </summary>
        public DataSet GetLotAttributeInfoByQueryEntity(LotAttributeQueryEntity lotAttributeQuery)
        {
            List<string> filter = new List<string>();
            if (!string.IsNullOrEmpty(lotAttributeQuery.OwnerID))
            {
                filter.Add(" L.OWNER_ID " + lotAttributeQuery.OwnerID);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.SkuID))
            {
                filter.Add(" L.SKU_ID " + lotAttributeQuery.SkuID);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.Lot))
            {
                filter.Add(" L.LOT " + lotAttributeQuery.Lot);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.ExternalLot))
            {
                filter.Add(" L.EXTERNAL_LOT " + lotAttributeQuery.ExternalLot);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.VendorID))
            {
                filter.Add(" L.VENDOR_ID " + lotAttributeQuery.VendorID);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.ProduceDate))
            {
                // Date criteria arrive as whole expressions holding a placeholder, which is
                // swapped for the column. For example, "@ProductDate@ >= X" becomes "
                // L.PRODUCE_DATE  >= X"; text without that exact token is added unchanged.
                filter.Add(lotAttributeQuery.ProduceDate.Replace("@ProductDate@", " L.PRODUCE_DATE "));
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.ExpiryDate))
            {
                filter.Add(lotAttributeQuery.ExpiryDate.Replace("@ExpiryDate@", " L.EXPIRY_DATE "));
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.ReceiptDate))
            {
                filter.Add(lotAttributeQuery.ReceiptDate.Replace("@ReceiptDate@", " L.RECEIPT_DATE "));
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr01))
            {
                filter.Add(" L.LOT_ATTR01 " + lotAttributeQuery.LotAttr01);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr02))
            {
                filter.Add(" L.LOT_ATTR02 " + lotAttributeQuery.LotAttr02);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr03))
            {
                filter.Add(" L.LOT_ATTR03 " + lotAttributeQuery.LotAttr03);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr04))
            {
                filter.Add(" L.LOT_ATTR04 " + lotAttributeQuery.LotAttr04);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr05))
            {
                filter.Add(" L.LOT_ATTR05 " + lotAttributeQuery.LotAttr05);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr06))
            {
                filter.Add(" L.LOT_ATTR06 " + lotAttributeQuery.LotAttr06);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr07))
            {
                filter.Add(" L.LOT_ATTR07 " + lotAttributeQuery.LotAttr07);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr08))
            {
                filter.Add(" L.LOT_ATTR08 " + lotAttributeQuery.LotAttr08);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr09))
            {
                filter.Add("L.LOT_ATTR09 " + lotAttributeQuery.LotAttr09);
            }
            if (!string.IsNullOrEmpty(lotAttributeQuery.LotAttr10))
            {
                filter.Add(" L.LOT_ATTR10 " + lotAttributeQuery.LotAttr10);
            }

            DataSet result = lotAttributeDA.GetLotAttributeByQueryList(filter, lotAttributeQuery, dataBaseID[0]);
            return result;
        }


        public LotAttributeInfo GetLotAttributeInfoByID(string lotAttributeID)
        {
            // Passes the ID straight to the data layer for the first warehouse database and
            // returns whatever that lookup gives.
            return lotAttributeDA.GetLotAttributeByID(lotAttributeID, dataBaseID[0]);
        }

        #endregion
    }
}
