// Stand-in for the remote ERP service behind WMS6.BLL.IServiceHosting (CEABLL's PO check, goods
// receipt, delivery, delivery posting and sign-for calls), which cannot be had here. It is a plain
// HTTP server on 127.0.0.1 (System.Net.HttpListener) that answers the contract's five operations as
// WCF's WSHttpBinding without security sends them: SOAP 1.2 envelopes with WS-Addressing 1.0 headers,
// the string argument wrapped in the operation's element of namespace http://tempuri.org/. It holds
// the ERP's side in memory (purchase orders and deliveries, recorded by its caller as SAP field maps)
// and builds each answer from the request and those records, in the XML shape that CEABLL parses.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ServiceHosting
{
    /// <summary>
    /// An ERP document: header fields and line fields, each a map of SAP field name to value.
    /// </summary>
    public sealed class ErpDocument
    {
        public Dictionary<string, string> Header { get; } = new Dictionary<string, string>();
        public List<Dictionary<string, string>> Lines { get; } = new List<Dictionary<string, string>>();
    }

    /// <summary>
    /// The ERP service on a loopback port; Url is the address to give CEABLL.
    /// </summary>
    public sealed class ErpServiceHost : IDisposable
    {
        private static readonly XNamespace S = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace A = "http://www.w3.org/2005/08/addressing";
        private static readonly XNamespace T = "http://tempuri.org/";
        private readonly HttpListener listener = new HttpListener();
        private long documentNo = 5000000000 - 1;

        /// <summary>Purchase orders by EBELN; a line holds EBELP, BUKRS, LIFNR, NAME1, MATNR, OMENG, PEINH, WAERS, WERKS, LGORT.</summary>
        public ConcurrentDictionary<string, ErpDocument> PurchaseOrders { get; } = new ConcurrentDictionary<string, ErpDocument>();

        /// <summary>Deliveries by VBELN: header as ZSD09 (BUKRS, LFART, WAERS, BILLT, SHDATE), lines as ZSD10 (POSNR, MATNR, LFIMG ...).</summary>
        public ConcurrentDictionary<string, ErpDocument> Deliveries { get; } = new ConcurrentDictionary<string, ErpDocument>();

        public string Url { get; }

        /// <summary>
        /// Starts listening on the given port, or on a free one when port is 0.
        /// </summary>
        public ErpServiceHost(int port = 0)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/ServiceHosting";
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Reply(context));
            }
        }

        #region SOAP
        private void Reply(HttpListenerContext context)
        {
            string action = "http://www.w3.org/2005/08/addressing/soap/fault", relatesTo = null;
            XElement body;
            try
            {
                XDocument request = XDocument.Load(context.Request.InputStream);
                XElement header = request.Root.Element(S + "Header");
                relatesTo = header?.Element(A + "MessageID")?.Value;
                XElement call = request.Root.Element(S + "Body").Elements().First();
                string operation = call.Name.LocalName;
                string answer = Answer(operation, XDocument.Parse(call.Elements().First().Value).Root);
                action = "http://tempuri.org/IServiceHosting/" + operation + "Response";
                body = new XElement(T + operation + "Response", new XElement(T + operation + "Result", answer));
                context.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                body = new XElement(S + "Fault",
                    new XElement(S + "Code", new XElement(S + "Value", "s:Sender")),
                    new XElement(S + "Reason", new XElement(S + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), ex.Message)));
                context.Response.StatusCode = 500;
            }
            XElement head = new XElement(S + "Header", new XElement(A + "Action", new XAttribute(S + "mustUnderstand", "1"), action));
            if (relatesTo != null)
            {
                head.Add(new XElement(A + "RelatesTo", relatesTo));
            }
            XElement envelope = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XAttribute(XNamespace.Xmlns + "a", A), head, new XElement(S + "Body", body));
            byte[] bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "application/soap+xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        #endregion

        #region ERP answers
        private static string Value(XElement e, string name)
        {
            return (string)e?.Element(name)?.Attribute("value");
        }

        private static IEnumerable<XElement> Fields(IDictionary<string, string> fields)
        {
            return fields.Select(f => new XElement(f.Key, new XAttribute("value", f.Value ?? "")));
        }

        private static XElement Return(bool success)
        {
            return new XElement("RETURN", new XElement("E_RETURN", new XAttribute("value", success ? "S" : "E")));
        }

        /// <summary>
        /// The answer to one call: a GB2312 document (CEABLL reads the text back as GB2312 bytes).
        /// </summary>
        private string Answer(string operation, XElement request)
        {
            XElement root = new XElement(operation + "Return");
            switch (operation)
            {
                case "POCheck":
                    {
                        // Every line asked for is answered; a line the PO lacks carries its key only.
                        string ebeln = Value(request, "EBELN");
                        XElement result = new XElement("POCheckResult");
                        if (ebeln != null && PurchaseOrders.TryGetValue(ebeln, out ErpDocument po))
                        {
                            result.Add(new XElement("EBELN", new XAttribute("value", ebeln)));
                            foreach (XElement asked in request.Elements("LineItemParam"))
                            {
                                string ebelp = Value(asked, "EBELP");
                                Dictionary<string, string> line = po.Lines.FirstOrDefault(l => l.GetValueOrDefault("EBELP") == ebelp) ?? new Dictionary<string, string> { ["EBELP"] = ebelp };
                                result.Add(new XElement("LineItmeResult", new XElement("EBELN", new XAttribute("value", ebeln)), Fields(line)));
                            }
                        }
                        root.Add(result);
                        break;
                    }
                case "MIGO":
                    // A material document for each goods-receipt line, with its movement type.
                    foreach (XElement line in request.Elements("ZMM08"))
                    {
                        root.Add(new XElement("ZMM08", new XElement("MBLNR", new XAttribute("value", System.Threading.Interlocked.Increment(ref documentNo).ToString())),
                            line.Element("EBELN"), line.Element("EBELP"), line.Element("BWART")));
                    }
                    break;
                case "SODelivery":
                    {
                        XElement header = new XElement("T_HEADER"), items = new XElement("T_ITEM");
                        string vbeln = Value(request, "D_VBELN");
                        if (vbeln != null && Deliveries.TryGetValue(vbeln, out ErpDocument delivery))
                        {
                            header.Add(new XElement("ZSD09", new XElement("VBELN", new XAttribute("value", vbeln)), Fields(delivery.Header)));
                            items.Add(delivery.Lines.Select(l => new XElement("ZSD10", new XElement("VBELN", new XAttribute("value", vbeln)), Fields(l))));
                        }
                        root.Add(header, items);
                        break;
                    }
                case "SODeliveryPost":
                    {
                        // Goods issue: each posted item must be a line of the delivery; its quantity is kept as POSTED_QTY.
                        Deliveries.TryGetValue(Value(request, "D_VBELN") ?? "", out ErpDocument delivery);
                        List<XElement> posted = request.Element("T_ITEM")?.Elements("ZSD10").ToList() ?? new List<XElement>();
                        bool known = delivery != null && posted.All(p => delivery.Lines.Any(l => l.GetValueOrDefault("POSNR") == Value(p, "POSNR")));
                        if (known)
                        {
                            posted.ForEach(p => delivery.Lines.First(l => l.GetValueOrDefault("POSNR") == Value(p, "POSNR"))["POSTED_QTY"] = Value(p, "LFIMG"));
                        }
                        root.Add(Return(known));
                        break;
                    }
                case "SODeliverySignIn":
                    {
                        // Proof of delivery: the signer and the shipment code are kept on the delivery.
                        bool known = Deliveries.TryGetValue(Value(request, "VBELN") ?? "", out ErpDocument delivery);
                        if (known)
                        {
                            delivery.Header["SHSIGN"] = Value(request, "SHSIGN");
                            delivery.Header["SHCODE"] = Value(request, "SHCODE");
                        }
                        root.Add(Return(known));
                        break;
                    }
                default:
                    throw new InvalidOperationException("IServiceHosting has no operation " + operation);
            }
            return "<?xml version=\"1.0\" encoding=\"gb2312\"?>" + root.ToString(SaveOptions.DisableFormatting);
        }
        #endregion
    }
}
