using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for vendor.</summary>
    public interface IVendorDA
    {
        /// <summary>Returns true when the current user may use the given vendor.</summary>
        bool CheckAuthorizationVendorIDUserID(string vendorID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns true when the current user may use the given vendor.</summary>
        bool CheckAuthorizationVendorIDUserID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns true when the vendor ID already exists.</summary>
        bool CheckVendorIDUnique(string vendorID, string whLoginID);

        /// <summary>Returns true when the vendor ID already exists.</summary>
        bool CheckVendorIDUnique(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID);

        /// <summary>Deletes the vendor rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteVendor(DataBase dataBase, DbTransaction tran, List<string> vendorIDs, List<string> dataBaseID);

        /// <summary>Returns all vendor rows.</summary>
        DataSet GetAllVendor(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the vendor with the given ID.</summary>
        VendorInfo GetVendorByID(string vendorID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the vendor with the given ID.</summary>
        VendorInfo GetVendorByID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID);

        /// <summary>Returns the vendor with the given ID.</summary>
        VendorInfo GetVendorByID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the vendor rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetVendorByQueryList(List<string> sqlWhere, VendorQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the vendor with the given ID for the web service.</summary>
        VendorInfo GetVendorWebServiceByID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the vendor in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertVendor(DataBase dataBase, DbTransaction tran, VendorInfo vendorInfo, List<string> dataBaseID);

        /// <summary>Updates the vendor in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateVendor(DataBase dataBase, DbTransaction tran, VendorInfo vendorInfo, List<string> dataBaseID);
    }
}
