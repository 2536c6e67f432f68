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
    /// Data access for wave template.
    /// </summary>
    public interface IWaveTemplateDA
    {
        /// <summary>
        /// Checks whether the wave template ID already exists (in the given transaction).
        /// </summary>
        bool CheckWaveTemplateIDUnique(DataBase dataBase, DbTransaction tran, string waveTemplateID, string whLoginID);

        /// <summary>
        /// Deletes wave template (in the given transaction).
        /// </summary>
        int DeleteWaveTemplate(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all wave template records.
        /// </summary>
        DataSet GetAllWaveTemplate(string whLoginID);

        /// <summary>
        /// Gets wave template by ID.
        /// </summary>
        WaveTemplateInfo GetWaveTemplateByID(string waveTemplateID, string whLoginID);

        /// <summary>
        /// Gets the wave template records matching the query conditions.
        /// </summary>
        DataSet GetWaveTemplateByQueryList(List<string> list, WaveTemplateQueryEntity waveQuery, string whLoginID);

        /// <summary>
        /// Inserts wave template (in the given transaction).
        /// </summary>
        int InsertWaveTemplate(DataBase dataBase, DbTransaction tran, WaveTemplateInfo obj, string whLoginID);

        /// <summary>
        /// Updates wave template (in the given transaction).
        /// </summary>
        int UpdateWaveTemplate(DataBase dataBase, DbTransaction tran, WaveTemplateInfo obj, string whLoginID);
    }
}
