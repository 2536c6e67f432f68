/*
 * Holds one PORT row, a named port within a warehouse, for the data layer and for
 * DataContractSerializer. Each column maps to a private field behind a [DataMember] property that
 * stores values without checks. An object is created either empty or with all members through the
 * positional constructor.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 有关PORT.docx
    /// CREATE TABLE dbo.PORT
    ///(
    ///	WH_ID       nvarchar(20)    COLLATE Chinese_PRC_CI_AS NOT NULL, 
    ///	PORT_ID     nvarchar(20)    COLLATE Chinese_PRC_CI_AS NOT NULL,     
    ///	PORT_NAME   nvarchar(40)    COLLATE Chinese_PRC_CI_AS NULL,
    ///	REMARK      nvarchar(40)    COLLATE Chinese_PRC_CI_AS NULL,               
    ///	IS_ACTIVE   char(1)         COLLATE Chinese_PRC_CI_AS NULL CHECK (IS_ACTIVE IN('Y','N')) DEFAULT('Y') ,     
    ///	TS          timestamp NOT NULL, 
    ///	CREATED_BY  nvarchar(20)    COLLATE Chinese_PRC_CI_AS NULL, 
    ///	CREATED_DATE datetime       NOT NULL DEFAULT(getdate()), 
    ///	UPDATED_BY  nvarchar(20)    COLLATE Chinese_PRC_CI_AS NULL, 
    ///	UPDATED_DATE datetime       NOT NULL DEFAULT(getdate()),  
    ///	CONSTRAINT PK_PORT PRIMARY KEY NONCLUSTERED (WH_ID,Port_ID)
    ///)	
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class PortInfo
    {
        /// <summary>
        /// Defaults to 0. A port is keyed by the WhID and PortID pair per the nonclustered primary
        /// key shown above, and RowID is not part of that key.
        /// </summary>
        private int rowid =0;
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
        /// PORT_ID is NOT NULL and unique only together with WH_ID, so the same PortID can appear
        /// in different warehouses.
        /// </summary>
        private string port_id;
        [DataMember]
        public string PortID
        {
            get { return port_id; }
            set { this.port_id = value; }
        }

        private string port_name;
        [DataMember]
        public string PortName
        {
            get { return port_name; }
            set { this.port_name = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        /// <summary>
        /// The column takes 'Y' or 'N' and defaults to 'Y'. This property accepts any string.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// Holds the 8-byte rowversion that SQL Server changes on each update of the row. Only the
        /// array reference is kept, not a copy.
        /// </summary>
        private byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { this.ts = value; }
        }
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date ;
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
        /// Leaves strings and Ts null, RowID 0 and both dates DateTime.MinValue.
        /// </summary>
        public PortInfo()
        {

        }
        /// <summary>
        /// Arguments follow the member order and are assigned through the properties. Because
        /// port_id, port_name, remark and is_active are adjacent strings, mixing up their order
        /// compiles without error.
        /// </summary>
        public PortInfo(
            int rowid,
            string wh_id,
            string port_id,
            string port_name,
            string remark,
            string is_active,
            byte[] ts,
            string created_by,
            DateTime created_date,
            string updated_by,
            DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.PortID = port_id;
            this.PortName = port_name;
            this.Remark = remark;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
