using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for apportion rule.</summary>
    public interface IApportionRuleDA
    {
        /// <summary>Deletes apportion rule.</summary>
        int DeleteApportionRule(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> customerIDs, List<string> seqNo, List<string> dataBaseID);

        /// <summary>Gets all apportion rule records.</summary>
        DataSet GetAllApportionRule(string whLoginID);

        /// <summary>Gets apportion rule by ID.</summary>
        ApportionRuleInfo GetApportionRuleByID(string ownerID, string customerID, string seqNO, string whLoginID);

        /// <summary>Gets apportion rule by ID.</summary>
        ApportionRuleInfo GetApportionRuleByID(DataBase dataBase, DbTransaction tran, string ownerID, string customerID, string seqNo, string whLoginID);

        /// <summary>Gets the apportion rule records matching the query conditions.</summary>
        DataSet GetApportionRuleByQueryList(List<string> conList, ApportionRuleQueryEntity apportionRuleQueryEntity, string whLoginID);

        /// <summary>Gets the apportion rule list of a document.</summary>
        List<ApportionRuleInfo> GetApportionRuleListByID(string ownerID, string whLoginID);

        /// <summary>Inserts apportion rule.</summary>
        int InsertApportionRule(DataBase dataBase, DbTransaction tran, ApportionRuleInfo apportionRuleInfo, List<string> dataBaseID);

        /// <summary>Updates apportion rule.</summary>
        int UpdateApportionRule(DataBase dataBase, DbTransaction tran, ApportionRuleInfo apportionRuleInfo, List<string> dataBaseID);
    }
}
