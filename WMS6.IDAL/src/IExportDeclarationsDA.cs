using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access of export declarations.
    /// </summary>
    public interface IExportDeclarationsDA
    {
        /// <summary>
        /// Checks whether the export declarations with this ID already exists.
        /// </summary>
        bool CheckExportDeclarationsIDUnique(string declarationsID, string whLoginID);

        /// <summary>
        /// Deletes the export declarations.
        /// </summary>
        int DeleteExportDeclarations(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID);

        /// <summary>
        /// Gets all export declarations rows.
        /// </summary>
        DataSet GetAllExportDeclarations(string whLoginID);

        /// <summary>
        /// Gets the export declarations by its ID.
        /// </summary>
        ExportDeclarationsInfo GetExportDeclarationsByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the export declarations by its ID.
        /// </summary>
        ExportDeclarationsInfo GetExportDeclarationsByID(DataBase dataBase, DbTransaction tran, string declarationsID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the export declarations rows that match the where-clause list.
        /// </summary>
        DataSet GetExportDeclarationsByQueryList(List<string> wheres, ExportDeclarationsQueryEntity exportDeclarationsQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the export declarations.
        /// </summary>
        int InsertExportDeclarations(DataBase dataBase, DbTransaction tran, ExportDeclarationsInfo exportDeclarationsInfo, string whLoginID);

        /// <summary>
        /// Updates the export declarations.
        /// </summary>
        int UpdateExportDeclarations(ExportDeclarationsInfo exportDeclarationsInfo, string whLoginID);

        /// <summary>
        /// Updates the export declarations.
        /// </summary>
        int UpdateExportDeclarations(DataBase dataBase, DbTransaction tran, ExportDeclarationsInfo exportDeclarationsInfo, string whLoginID);

        /// <summary>
        /// Updates the export declarations status by ID.
        /// </summary>
        void UpdateExportDeclarationsStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates the export declarations status by ID.
        /// </summary>
        void UpdateExportDeclarationsStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string verificationFormID, string status, string userID, string whLoginID);
    }
}
