/*
 * Produces XML text for printing outbound documents: a shipping order, a handover note and an
 * express delivery slip. Each print method asks IPrintReport4AXDA for a DataSet for one order ID,
 * then turns its first table into XML with DataSet2XML. The PrintReportsInfo constructor resolves
 * the warehouse to database IDs and stores the first ID in that object's WhLoignID. It then keeps
 * the object for every data-access call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.Common;
using System.Xml;

namespace WMS6.BLL
{
    /// <summary>
    /// AX出库单打印
    /// </summary>
    public class PrintReport4AXBLL
    {
        private static readonly WMS6.IDAL.IPrintReport4AXDA printReport4AXDA = WMS6.DALFactory.DataAccess.CreatePrintReport4AXDA();
        private static readonly WMS6.IDAL.IPhysicalRequestDA RequestDA = WMS6.DALFactory.DataAccess.CreatePhysicalRequestDA();
        private static readonly WMS6.IDAL.IPhysicalTagDA TagDA = WMS6.DALFactory.DataAccess.CreatePhysicalTagDA();
        private static readonly WMS6.IDAL.ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();
        private static readonly WMS6.IDAL.IPackDA packDA = WMS6.DALFactory.DataAccess.CreatePackDA();
        private static readonly WMS6.IDAL.ICycleCountCriteriaDA cycleCountCriteriaDA = WMS6.DALFactory.DataAccess.CreateCycleCountCriteriaDA();
        private static readonly WMS6.IDAL.IOrdersDA ordersDA = WMS6.DALFactory.DataAccess.CreateOrdersDA();
        private static readonly WMS6.IDAL.IOrderDetailDA orderDetailDA = WMS6.DALFactory.DataAccess.CreateOrderDetailDA();
        private List<string> dataBaseID;
        InboundHelper inboundHelper = new InboundHelper();
        /// <summary>
        /// Null unless the PrintReportsInfo constructor resolved the warehouse; the print methods
        /// pass it on unchanged.
        /// </summary>
        private WMS6.DataEntity.PrintReportsInfo printReportsInfo = null;

        #region
        /// <summary>
        /// 构造函数
        /// </summary>
        public PrintReport4AXBLL()
        {
        }

        public PrintReport4AXBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tempPrintReportsInfo"></param>
        public PrintReport4AXBLL(WMS6.DataEntity.PrintReportsInfo tempPrintReportsInfo)
        {
            if (!string.IsNullOrEmpty(tempPrintReportsInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPrintReportsInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPrintReportsInfo.UserLanguage);
                }
                else
                {
                    printReportsInfo = new WMS6.DataEntity.PrintReportsInfo();
                    printReportsInfo = tempPrintReportsInfo;
                    // This writes into the caller's own object, so the caller also sees WhLoignID
                    // set to the first database ID.
                    printReportsInfo.WhLoignID = dataBaseID[0];
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPrintReportsInfo.UserLanguage);
            }
        }

        #endregion 构造函数

        /// <summary>
        /// 将ds转换成XML
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        protected string DataSet2XML(DataSet ds)
        {
            //创建XmlDocument实例 
            XmlDocument doc = new XmlDocument();
            //构建可XML文档头,如果少了这一步,下面的代码将出现 
            //“XML 声明只能处于文档的开头。”错误 
            doc.AppendChild(doc.CreateNode(XmlNodeType.XmlDeclaration, "", ""));
            //先设置根节点 
            XmlElement xeRoot = doc.CreateElement("DataSet");
            // Output shape: a DataSet root holding a Fields element that describes the columns,
            // then a Rows element holding the data.
            doc.AppendChild(xeRoot);
            //定义保存字段结构的结点 
            XmlElement xeFields = doc.CreateElement("Fields");
            xeRoot.AppendChild(xeFields);

            XmlElement xeField;
            // Only Tables[0] is read, and it throws if the DataSet has no tables. Each column
            // becomes Field1, Field2 and so on, with its name trimmed and upper-cased and its .NET
            // type name, such as System.String.
            for (int i = 0; i < ds.Tables[0].Columns.Count; i++)//生成结构 
            {
                xeField = doc.CreateElement(string.Format("Field{0}", i + 1));
                xeField.SetAttribute("FieldName", ds.Tables[0].Columns[i].ColumnName.Trim().ToUpper());
                xeField.SetAttribute("FieldType", ds.Tables[0].Columns[i].DataType.ToString().Trim());
                xeFields.AppendChild(xeField);
            }
            //定义保存数据的结点 
            XmlElement xeDatas = doc.CreateElement("Rows");
            xeRoot.AppendChild(xeDatas);
            XmlElement xeData;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)//生成数据 
            {
                // Each row becomes Row1, Row2 and so on, with one attribute per column named as in
                // Fields. For example, OrderId "A1 " and Qty 5 give Row1 ORDERID="A1" QTY="5".
                // DBNull values become empty strings. Column names must be valid XML names, or
                // SetAttribute throws.
                xeData = doc.CreateElement(string.Format("Row{0}", i + 1));
                for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
                {
                    xeData.SetAttribute(ds.Tables[0].Columns[j].ColumnName.Trim().ToUpper(), ds.Tables[0].Rows[i][j].ToString().Trim());
                }
                xeDatas.AppendChild(xeData);
            }
            // The returned text includes the XML declaration added at the start.
            return doc.OuterXml;
        }

        /// <summary>
        /// 出库单打印 
        /// </summary>
        /// <param name="orderID">系统单号</param>
        /// <returns>XML文本</returns>
        public string GetPrintShippingOrderList(string orderID)
        {
            // The data-access layer receives the order ID and printReportsInfo, which carries the
            // warehouse database ID.
            DataSet ds = printReport4AXDA.GetPrintShippingOrderList(orderID, printReportsInfo);
            return DataSet2XML(ds);
        }

        /// <summary>
        /// 发货记录单打印 
        /// </summary>
        /// <param name="orderID">系统单号</param>
        /// <returns>XML文本</returns>
        public string GetPrintHandoverNote(string orderID)
        {
            // Same pattern as the shipping order, using the handover note query.
            DataSet ds = printReport4AXDA.GetPrintHandoverNote(orderID, printReportsInfo);
            return DataSet2XML(ds);
        }

        /// <summary>
        /// 快递单打印 
        /// </summary>
        /// <param name="orderID">系统单号</param>
        /// <returns>XML文本</returns>
        public string GetPrintExpressDelivery(string orderID)
        {
            // Same pattern again, using the express delivery query.
            DataSet ds = printReport4AXDA.GetPrintExpressDelivery(orderID, printReportsInfo);
            return DataSet2XML(ds);
        }
    }
}
