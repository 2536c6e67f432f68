/*
 * Describes a warehouse database entry by numeric ID, description and login ID as a data contract
 * whose three members are serialized under their property names.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class WareHouseName4DDL
    {
        /// <summary>
        /// Int32 defaults to 0, so an instance made with the parameterless constructor reports ID 0
        /// rather than no value.
        /// </summary>
        private Int32 _whDbID;
        private string _whDbDesc;
        private string _dbLoginID;

        [DataMember]
        public Int32 WhDbID
        {
            get { return _whDbID; }
            set { _whDbID = value; }
        }

        [DataMember]
        public string WhDbDesc
        {
            get { return _whDbDesc; }
            set { _whDbDesc = value; }
        }

        [DataMember]
        public string DbLoginID
        {
            get { return _dbLoginID; }
            set { _dbLoginID = value; }
        }

        public WareHouseName4DDL()
        {
        }

        public WareHouseName4DDL(int whdbid, string whdbdesc, string dbloginid)
        {
            this.WhDbID = whdbid;
            this.WhDbDesc = whdbdesc;
            this.DbLoginID = dbloginid;
        }
    }
}
