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
    /// Data access of common method.
    /// </summary>
    public interface ICommonMethodDA
    {
        /// <summary>
        /// Checks whether the user is authorized for the owner.
        /// </summary>
        bool CheckAuthorizationOwnerByUserID(string userID, string ownerID);

        /// <summary>
        /// Checks whether the user is authorized for the owner.
        /// </summary>
        bool CheckAuthorizationOwnerByUserID(DataBase dataBase, DbTransaction tran, string userID, string ownerID);

        /// <summary>
        /// Checks whether the user is authorized for the owner.
        /// </summary>
        bool CheckAuthorizationOwnerByUserID(DbConnection connection, DbTransaction tran, string userID, string ownerID);

        /// <summary>
        /// Generates the next number of the given number type.
        /// </summary>
        string GenNextNumStr(string numType, string whLoginID);

        /// <summary>
        /// Generates the next number of the given number type.
        /// </summary>
        string GenNextNumStr(DataBase dataBase, DbTransaction tran, string numType, string whLoginID);

        /// <summary>
        /// Generates the next number of the given number type.
        /// </summary>
        string GenNextNumStr(DbConnection connection, DbTransaction tran, string numType, string whLoginID);

        /// <summary>
        /// Gets all visual location info rows.
        /// </summary>
        List<VisualLocationInfo> GetAllVisualLocationInfo(List<string> sqlWhere, string whLoginID);

        /// <summary>
        /// Gets attribute info by sku ID.
        /// </summary>
        LotTemplateInfo GetAttributeInfoBySkuID(string skuID, string ownerID, string whLoginID);

        /// <summary>
        /// Gets available qty.
        /// </summary>
        decimal GetAvailableQty(string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Gets base info for ddl source.
        /// </summary>
        List<SysCode4DDL> GetBaseInfoForDDLSource(string sourceFrom, string whLoginID);

        /// <summary>
        /// Gets carton group4 select.
        /// </summary>
        List<CartonGroup4DDL> GetCartonGroup4Select(string whLoginID);

        /// <summary>
        /// Gets the current user count and warehouse count.
        /// </summary>
        DataSet GetCurrentUserAndWHCount();

        /// <summary>
        /// Gets cycle count rule4 select.
        /// </summary>
        List<CycleCountRule4DDL> GetCycleCountRule4Select(string whLoginID);

        /// <summary>
        /// Gets the database prefix list of the given warehouse.
        /// </summary>
        List<string> GetDataBaseID(string whName);

        /// <summary>
        /// Gets the database prefix list of the given warehouse.
        /// </summary>
        List<string> GetDataBaseID(DataBase dataBase, DbTransaction tran, string whName);

        /// <summary>
        /// Gets the database prefix of the given warehouse database name.
        /// </summary>
        string GetDataBaseIDByWhDBName(string whDBName);

        /// <summary>
        /// Gets field name by table name.
        /// </summary>
        List<FieldNameInfo> GetFieldNameByTableName(string tableName, string whLoginID);

        /// <summary>
        /// Gets inv sku qty by owner ID.
        /// </summary>
        DataSet GetInvSkuQtyByOwnerID(string ownerID, string whLoginID);

        /// <summary>
        /// Gets lot attribut code by group ID.
        /// </summary>
        List<LotAttributeCodeInfo> GetLotAttributCodeByGroupID(string groupID, string whLoginID);

        /// <summary>
        /// Gets lot attribute code4 lot template.
        /// </summary>
        List<string> GetLotAttributeCode4LotTemplate(string whLoginID);

        /// <summary>
        /// Gets lot template4 select.
        /// </summary>
        List<LotTemplate4DDL> GetLotTemplate4Select(string whLoginID);

        /// <summary>
        /// Gets the next line ID of the given document in the given detail table.
        /// </summary>
        int GetMaxLineID(string tableName, string id, string whLoginID);

        /// <summary>
        /// Gets order ID line ID by pick detail ID.
        /// </summary>
        List<string> GetOrderIDLineIDByPickDetailID(List<string> pickDetailIDs, string whLoginID);

        /// <summary>
        /// Gets the preference value by its ID.
        /// </summary>
        List<PreferenceValueInfo> GetPreferenceValueByID(string preferenceID);

        /// <summary>
        /// Gets receipt validation4 select.
        /// </summary>
        List<ReceiptValidation4DDL> GetReceiptValidation4Select(string whLoginID);

        /// <summary>
        /// Gets related orders.
        /// </summary>
        DataSet GetRelatedOrders(string type, string skuID, string ownerID, string lot, string loc, string lpn, string whLoginID);

        /// <summary>
        /// Gets rules4 select.
        /// </summary>
        List<Rule4DDL> GetRules4Select(string ruleID, string whLoginID);

        /// <summary>
        /// Gets show gridview info.
        /// </summary>
        DataSet GetShowGridviewInfo(string functionID, string gridviewID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets sku info by user owner.
        /// </summary>
        SkuInfo GetSkuInfoByUserOwner(string skuID, string userID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets sku info by user owner.
        /// </summary>
        SkuInfo GetSkuInfoByUserOwner(DbConnection connection, DbTransaction tran, string skuID, string userID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets sys code4 ddl.
        /// </summary>
        List<SysCode4DDL> GetSysCode4DDL(string userLanguage, string whLoginID);

        /// <summary>
        /// Gets sys code for drop down list.
        /// </summary>
        List<SysCode4DDL> GetSysCodeForDropDownList(string sysCodeType, string language, string whLoginID);

        /// <summary>
        /// Gets uom list by pack ID.
        /// </summary>
        List<UomList> GetUomListByPackID(string packID, string whLoginID);

        /// <summary>
        /// Gets user permission owner.
        /// </summary>
        List<Owner4DDL> GetUserPermissionOwner(string userID);

        /// <summary>
        /// Gets user permission ware house.
        /// </summary>
        List<WareHouseName4DDL> GetUserPermissionWareHouse(string userID);

        /// <summary>
        /// Gets the warehouses for a drop-down list.
        /// </summary>
        List<WareHouseName4DDL> GetWareHouse4Select();

        /// <summary>
        /// Searches data by key.
        /// </summary>
        DataSet SearchDataByKey(string key, string key2, string type, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Checks the given SQL text and returns the analysis message.
        /// </summary>
        string SqlAnalyse(string sql, string whLoginID);

        /// <summary>
        /// Runs the given SQL query with the paging of the query entity.
        /// </summary>
        DataSet SqlQuery(string sql, BaseQuery baseQuery);

        /// <summary>
        /// Updates the asn and so single field.
        /// </summary>
        int UpdateASNAndSOSingleField(string orderType, string orderID, string updatedField, string value, string userID, string whLoginID);

        /// <summary>
        /// Updates the declarations.
        /// </summary>
        int UpdateDeclarations(string type, string keyID, string externOrderID, string coreReleaseID, string workOrder, string whLoginID);

        /// <summary>
        /// Updates the extern order ID.
        /// </summary>
        int UpdateExternOrderID(string type, string keyID, string externOrderID, string whLoginID);

        /// <summary>
        /// Updates the user-defined fields of the given document.
        /// </summary>
        int UpdateUDF(string id, UDFInfo udfInfo, string type, string whLoginID, PubParasInfo pubParasInfo);
    }
}
