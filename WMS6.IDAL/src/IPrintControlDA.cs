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
    /// Data access of print control.
    /// </summary>
    public interface IPrintControlDA
    {
        /// <summary>
        /// Checks whether the print control with this ID already exists.
        /// </summary>
        bool CheckPrintControlIDUnique(DataBase dataBase, DbTransaction tran, string printType, string docLineID, string whLoginID);

        /// <summary>
        /// Gets the print control by its ID.
        /// </summary>
        PrintControlInfo GetPrintControlByID(DataBase dataBase, DbTransaction tran, string printType, string docLineID, string whLoginID);

        /// <summary>
        /// Inserts the print control.
        /// </summary>
        void InsertPrintControl(DataBase dataBase, DbTransaction tran, PrintControlInfo printControlInfo, string whLoginID);

        /// <summary>
        /// Updates the print control.
        /// </summary>
        void UpdatePrintControl(DataBase dataBase, DbTransaction tran, PrintControlInfo printControlInfo, string whLoginID);
    }
}
