/*
 * Holds one row of the INV_BACK_UP inventory snapshot so it can be passed between the data layer
 * and callers and serialized with DataContractSerializer. Each private field backs one
 * [DataMember] property whose getter and setter pass the value through unchanged, so none of the
 * schema's column rules are checked here. Callers fill an object in one of two ways: the full
 * constructor takes one argument per column, and the four-argument constructor sets only owner,
 * SKU, quantity and lot, leaving every other member at its default.
 */
using System;
using System.Runtime.Serialization;
namespace WMS6.DataEntity
{
    #region 1.1 自动备份的快照日期  INV_BACK_UP

    /// <summary>
    /// 自动备份的快照日期
    /// CREATE TABLE dbo.INV_BACK_UP
    ///(
    ///	ROW_ID          int IDENTITY(1,1)   NOT NULL PRIMARY KEY,    
    ///	WH_ID           nvarchar(10)        NOT NULL, 
    ///	EXECUTE_DATE    datetime            NOT NULL,
    ///	LOT             nvarchar(20)        NULL, 
    ///	LOC             nvarchar(20)        NULL, 
    ///	LPN_ID          nvarchar(20)        NULL, 
    ///	OWNER_ID        nvarchar(20)        NULL, 
    ///	SKU_ID          nvarchar(20)        NULL, 
    ///	QTY             decimal(18,2)       NULL, 
    ///	STATUS          char(1)             NULL, 
    ///	CREATED_BY      nvarchar(20)        NULL, 
    ///	CREATED_DATE    datetime            NULL, 
    ///	UPDATED_BY      nvarchar(20)        NULL, 
    ///	UPDATED_DATE    datetime            NULL 
    ///)
    /// </summary>
    [DataContract]
    public class InvBackUpInfo
    {
        /// <summary>
        /// Starts at 0, which is also the default for an int field. An object built by the
        /// parameterless or four-argument constructor keeps RowID 0 until it is set, while
        /// IDENTITY(1,1) gives the first stored row the value 1.
        /// </summary>
        private int rowid = 0;
        [DataMember]
        public int RowID
        {
            get { return rowid; }
            set { this.rowid = value; }
        }

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }

        /// <summary>
        /// EXECUTE_DATE is the only required date column. When this field is not set it holds
        /// DateTime.MinValue (year 1), which is earlier than the year-1753 lower bound of a SQL
        /// Server datetime column.
        /// </summary>
        private DateTime execute_date;
        [DataMember]
        public DateTime ExecuteDate
        {
            get { return execute_date; }
            set { this.execute_date = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        private string loc;
        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { this.loc = value; }
        }

        private string lpn_id;
        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { this.lpn_id = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        /// <summary>
        /// The setter stores the value without rounding, so 1.234 stays 1.234 in the object, while
        /// the decimal(18,2) column keeps two decimal places.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        /// <summary>
        /// STATUS is char(1), but any string can be stored here because its length is not checked.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CREATED_DATE and UPDATED_DATE allow NULL, but a non-nullable DateTime has no value that
        /// is distinct from a real date. An unset date reads DateTime.MinValue.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// Leaves every member at its default: strings null, Qty 0, RowID 0, and all three dates
        /// DateTime.MinValue.
        /// </summary>
        public InvBackUpInfo()
        { 
            
        }
        /// <summary>
        /// Arguments follow the column order of the table and are assigned through the properties,
        /// so any logic put into a setter also runs here.
        /// </summary>
        public InvBackUpInfo(
            int rowid,
            string wh_id,
            DateTime execute_date,
            string lot,
            string loc,
            string lpn_id,
            string owner_id,
            string sku_id,
            decimal qty,
            string status,
            string created_by,
            DateTime created_date,
            string updated_by,
            DateTime updated_date)
        { 
            this.RowID=rowid;
            this.WhID=wh_id;
            this.ExecuteDate=execute_date;
            this.Lot=lot;
            this.Loc=loc;
            this.LpnID=lpn_id;
            this.OwnerID=owner_id;
            this.SkuID=sku_id;
            this.Qty=qty;
            this.Status=status;
            this.CreatedBy=created_by;
            this.CreatedDate=created_date;
            this.UpdatedBy=updated_by;
            this.UpdatedDate=updated_date;
        }

        /// <summary>
        /// Argument order is owner, SKU, quantity, lot, unlike the table, where LOT comes first.
        /// For example, ("O1","S1",5m,"L1") gives OwnerID O1, SkuID S1, Qty 5 and Lot L1, with WhID
        /// null and ExecuteDate DateTime.MinValue.
        /// </summary>
        public InvBackUpInfo(
            
            string owner_id,
            string sku_id,
            decimal qty,
            string lot)
        { 
           
            this.OwnerID=owner_id;
            this.SkuID=sku_id;
            this.Qty=qty;
            this.Lot=lot;
            
        }
    }
    #endregion
}
