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
    /// Data access of import declarations.
    /// </summary>
    public interface IImportDeclarationsDA
    {
        /// <summary>
        /// Checks whether the import declarations with this ID already exists.
        /// </summary>
        bool CheckImportDeclarationsIDUnique(string declarationsID, string whLoginID);

        /// <summary>
        /// Deletes the import declarations.
        /// </summary>
        int DeleteImportDeclarations(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID);

        /// <summary>
        /// Gets all import declarations rows.
        /// </summary>
        DataSet GetAllImportDeclarations(string whLoginID);

        /// <summary>
        /// Gets the import declarations by its ID.
        /// </summary>
        ImportDeclarationsInfo GetImportDeclarationsByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the import declarations by its ID.
        /// </summary>
        ImportDeclarationsInfo GetImportDeclarationsByID(DataBase dataBase, DbTransaction tran, string declarationsID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the import declarations rows that match the where-clause list.
        /// </summary>
        DataSet GetImportDeclarationsByQueryList(List<string> sqlList, ImportDeclarationsQueryEntity importDeclarationsQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the import declarations.
        /// </summary>
        int InsertImportDeclarations(DataBase dataBase, DbTransaction tran, ImportDeclarationsInfo importDeclarationsInfo, string whLoginID);

        /// <summary>
        /// Updates the import declarations.
        /// </summary>
        int UpdateImportDeclarations(ImportDeclarationsInfo importDeclarationsInfo, string whLoginID);

        /// <summary>
        /// Updates the import declarations.
        /// </summary>
        int UpdateImportDeclarations(DataBase dataBase, DbTransaction tran, ImportDeclarationsInfo importDeclarationsInfo, string whLoginID);

        /// <summary>
        /// Updates the import declarations status by ID.
        /// </summary>
        void UpdateImportDeclarationsStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates the import declarations status by ID.
        /// </summary>
        void UpdateImportDeclarationsStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string verificationFormID, string status, string userID, string whLoginID);
    }
}
