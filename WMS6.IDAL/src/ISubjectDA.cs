using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for subject.</summary>
    public interface ISubjectDA
    {
        /// <summary>Checks whether the subject ID already exists.</summary>
        bool CheckSubjectIDUnique(string subjectID, string whLoginID);

        /// <summary>Deletes subject.</summary>
        int DeleteSubject(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all subject records.</summary>
        DataSet GetAllSubject(string whLoginID);

        /// <summary>Gets subject by ID.</summary>
        SubjectInfo GetSubjectByID(DataBase dataBase, DbTransaction tran, string subjectID, string whLoginID);

        /// <summary>Gets subject by ID.</summary>
        SubjectInfo GetSubjectByID(string id, string whLoginID);

        /// <summary>Gets the subject records matching the query conditions.</summary>
        DataSet GetSubjectByQueryList(List<string> queryList, SubjectQueryEntity subjectQueryEntity, string whLoginID);

        /// <summary>Inserts subject.</summary>
        int InsertSubject(DataBase dataBase, DbTransaction tran, SubjectInfo subjectInfo, string whLoginID);

        /// <summary>Updates subject.</summary>
        int UpdateSubject(DataBase dataBase, DbTransaction tran, SubjectInfo subjectInfo, string whLoginID);
    }
}
