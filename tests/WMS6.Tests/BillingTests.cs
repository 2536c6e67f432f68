using System;
using System.Collections.Generic;
using System.Data;
using WMS6.BLL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using Xunit;

namespace WMS6.Tests
{
    /// <summary>
    /// The billing jobs of warehouse WH1: rates, tariffs, ledgers and subjects, accessorials, credences, invoices.
    /// </summary>
    public class BillingTests
    {
        private static string Rate(string lineDescr)
        {
            string id = TestData.NewID("RT");
            RateInfo rate = new RateInfo { RateID = id, RateName = "Storage", IsActive = "Y", CreatedBy = "tester",
                RateDetailInfos = new List<RateDetailInfo> { new RateDetailInfo { LineID = 10, Descr = lineDescr, RateType = "Inventory", ChargeMode = "Fixed", FixedRate = 2.5m, IsActive = "Y" } } };
            Assert.Equal(id, new RateBLL(TestData.Pub()).Insert(rate));
            return id;
        }

        private static string Ledger(string subjectID)
        {
            string id = TestData.NewID("GL");
            GeneralLedgerInfo gl = new GeneralLedgerInfo { GeneralLedgerID = id, CreatedBy = "tester",
                GeneralLedgerDetailInfos = new List<GeneralLedgerDetailInfo> { new GeneralLedgerDetailInfo { LineID = 10, SubjectID = subjectID, Percent = 100, IsActive = "Y" } } };
            Assert.Equal(id, new GeneralLedgerBLL(TestData.Pub()).Insert(gl));
            return id;
        }

        [Fact]
        public void RateWithLinesAndFixedTariffWithDetail()
        {
            string rateID = Rate("per pallet");
            RateInfo rate = (RateInfo)new RateBLL(TestData.Pub()).GetInfoByID(rateID);
            Assert.Equal(2.5m, Assert.Single(rate.RateDetailInfos).FixedRate);
            rate.RateName = "Storage B";
            new RateBLL(TestData.Pub()).Update(rate);
            Assert.Single(new RateBLL(TestData.Pub()).GetInfoByQueryEntity(new RateQueryEntity { RateID = "= '" + rateID + "'", RateName = "= 'Storage B'", IsGetAll = true }).Tables[0].Rows);

            TariffBLL tariffs = new TariffBLL(TestData.Pub());
            string tariffID = TestData.NewID("TF");
            Assert.Equal(tariffID, tariffs.Insert(new TariffInfo { TariffID = tariffID, TariffType = "Fixed", TypeCode = rateID, CreatedBy = "tester" }));
            Assert.Equal(rateID, ((TariffInfo)tariffs.GetInfoByID(tariffID)).TypeCode);
            Assert.Single(tariffs.GetInfoByQueryEntity(new TariffQueryEntity { TariffID = "= '" + tariffID + "'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            TariffDetailBLL details = new TariffDetailBLL(TestData.Pub());
            string glID = Ledger(null);
            Assert.Equal("10", details.InsertDetail(new TariffDetailInfo { TariffID = tariffID, LineID = 10, TariffType = "Inventory", RateID = rateID, GeneralLedgerID = glID, CreatedBy = "tester" }));
            TariffDetailInfo detail = (TariffDetailInfo)details.GetDetailInfoByID(tariffID, "Inventory", null);
            detail.Descr = "storage";
            Assert.Equal("Inventory", details.UpdateDetail(detail));
            Assert.Equal("storage", ((TariffDetailInfo)Assert.Single(details.GetDetailInfoListByID(tariffID, null))).Descr);
            Assert.Equal("Inventory", details.DeleteDetail(new List<string> { tariffID }, new List<string> { "Inventory" }, null));
            Assert.Equal(tariffID, tariffs.Delete(new List<string> { tariffID }));
            Assert.Null(tariffs.GetInfoByID(tariffID));
        }

        [Fact]
        public void TariffAndRateRulesRefuseUnknownAndDuplicateIDs()
        {
            string rateID = Rate("x");
            Exception dup = Assert.ThrowsAny<Exception>(() => new RateBLL(TestData.Pub()).Insert(new RateInfo { RateID = rateID, CreatedBy = "tester" }));
            Assert.StartsWith("F9190_002", dup.Message);
            Exception noRate = Assert.ThrowsAny<Exception>(() => new TariffBLL(TestData.Pub()).Insert(new TariffInfo { TariffID = TestData.NewID("TF"), TariffType = "Fixed", TypeCode = "NO_RATE", CreatedBy = "tester" }));
            Assert.StartsWith("F9140_004", noRate.Message);
            Exception noLedger = Assert.ThrowsAny<Exception>(() => new TariffDetailBLL(TestData.Pub()).InsertDetail(new TariffDetailInfo { TariffID = "T", TariffType = "InBound", RateID = rateID, GeneralLedgerID = "NO_GL", CreatedBy = "tester" }));
            Assert.StartsWith("F9140_002", noLedger.Message);
        }

        [Fact]
        public void LedgerLinesKeepTheirSubjectFromBeingDeleted()
        {
            SubjectBLL subjects = new SubjectBLL(TestData.Pub());
            string subjectID = TestData.NewID("SJ");
            Assert.Equal(subjectID, subjects.Insert(new SubjectInfo { SubjectID = subjectID, SubjectName = "Storage income", IsActive = "Y", CreatedBy = "tester" }));
            string glID = Ledger(subjectID);
            GeneralLedgerInfo gl = (GeneralLedgerInfo)new GeneralLedgerBLL(TestData.Pub()).GetInfoByID(glID);
            Assert.Equal(subjectID, Assert.Single(gl.GeneralLedgerDetailInfos).SubjectID);

            Exception used = Assert.ThrowsAny<Exception>(() => subjects.Delete(new List<string> { subjectID }));
            Assert.Contains(glID, used.Message);
            Exception noSubject = Assert.ThrowsAny<Exception>(() => new GeneralLedgerDetailBLL(TestData.Pub()).InsertDetail(new GeneralLedgerDetailInfo { GeneralLedgerID = glID, LineID = 20, SubjectID = "NO_SJ", CreatedBy = "tester" }));
            Assert.StartsWith("F9130_001", noSubject.Message);

            Assert.Equal("10", new GeneralLedgerDetailBLL(TestData.Pub()).DeleteDetail(new List<string> { glID }, new List<string> { "10" }, null));
            Assert.Equal(subjectID, subjects.Delete(new List<string> { subjectID }));
            Assert.Equal(glID, new GeneralLedgerBLL(TestData.Pub()).Delete(new List<string> { glID }));
        }

        [Fact]
        public void BillingServiceApportionRuleAndRentLinesAreKept()
        {
            BillingServiceBLL services = new BillingServiceBLL(TestData.Pub());
            string serviceID = TestData.NewID("BS");
            Assert.Equal(serviceID, services.Insert(new BillingServiceInfo { BillingServiceID = serviceID, CreatedBy = "tester" }));
            Assert.Single(services.GetInfoByQueryEntity(new BillingServiceQueryEntity { BillingServiceID = "= '" + serviceID + "'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(serviceID, services.Delete(new List<string> { serviceID }));

            ApportionRuleBLL rules = new ApportionRuleBLL(TestData.Pub());
            string owner = TestData.NewID("OW");
            Assert.Equal(owner + "C110", rules.Insert(new ApportionRuleInfo { OwnerID = owner, CustomerID = "C1", SeqNo = 10, CreatedBy = "tester" }));
            Assert.Equal("C1", Assert.Single(rules.GetInfoListByID(owner)).CustomerID);
            Assert.Equal(owner + "C110", rules.Delete(new List<string> { owner }, new List<string> { "C1" }, new List<string> { "10" }));
            Assert.Null(rules.GetInfoByID(owner, "C1", "10"));

            RentWhDetailBLL rents = new RentWhDetailBLL(TestData.Pub());
            string contractID = TestData.NewID("CT");
            Assert.Equal("10", rents.InsertDetail(new RentWhDetailInfo { ContractID = contractID, LineID = 10, CreatedBy = "tester" }));
            Assert.Equal(contractID + " , 10", rents.UpdateDetail(rents.GetDetailInfoByID(contractID, "10", null)));
            Assert.Equal("行项 10", rents.DeleteDetail(new List<string> { contractID }, new List<string> { "10" }, null));
        }

        [Fact]
        public void AccessorialIsRefusedDeletionWhileChargesUseIt()
        {
            AccessorialBLL bll = new AccessorialBLL(TestData.Pub());
            string id = TestData.NewID("AC");
            Assert.Equal(id, bll.Insert(new AccessorialInfo { AccessorialID = id, GeneralLedgerID = Ledger(null), CreatedBy = "tester" }));
            Assert.StartsWith("F9180_004", Assert.ThrowsAny<Exception>(() => bll.Insert(new AccessorialInfo { AccessorialID = id, CreatedBy = "tester" })).Message);
            Assert.Single(bll.GetInfoByQueryEntity(new AccessorialQueryEntity { AccessorialID = "= '" + id + "'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            string charge = TestData.NewID("ACH");
            TestData.Exec("INSERT INTO wh1.ACCESSORIAL_CHARGES (ACCESSORIAL_CHARGES_ID, COST_TYPE, ORDER_ID, ACCESSORIAL_TYPE) VALUES ('" + charge + "', '" + id + "', 'R1', 'InBound')");
            Assert.StartsWith("F9180_005", Assert.ThrowsAny<Exception>(() => bll.Delete(new List<string> { id })).Message);
            Assert.Equal(charge, new AccessorialChargesBLL(TestData.Pub()).DeleteAccessorialCharges(new List<string> { charge }));
            Assert.Equal(id, bll.Delete(new List<string> { id }));
        }

        [Fact]
        public void CredencesAreGroupedAndPrintedWhenTheSumsAgree()
        {
            string doc = TestData.NewID("DOC");
            foreach (string line in new[] { "1|4|10.00", "2|6|15.00" })
            {
                string[] v = line.Split('|');
                TestData.Exec("INSERT INTO wh1.BILLING_CREDENCE (BILLING_CREDENCE_ID, CREDENCE_TYPE, DOC_TYPE, DOC_ID, DOC_LINE_ID, BILLING_OBJECT, BILLING_OBJECT_ID, DUE_FROM_TO, COST_TYPE, CHARGE_UNIT, FIXED_RATE, QUANTITY, BILLING_AMOUNT) VALUES ('"
                    + doc + v[0] + "', 'InBound', 'InBound', '" + doc + "', " + v[0] + ", 'Owner', 'OW1', 'From', 'Handling', 'Quantity', 2.5, " + v[1] + ", " + v[2] + ")");
            }
            BillingCredenceBLL bll = new BillingCredenceBLL(TestData.Pub());
            BillingCredenceQueryEntity query = new BillingCredenceQueryEntity { DocID = "= '" + doc + "'", IsStatement = "= ''", IsGetAll = true };
            Assert.Equal(2, bll.GetBillingCredenceByQueryList(query).Tables[0].Rows.Count);
            DataRow group = Assert.Single(bll.GetBillingCredenceGroupByQueryList(query).Tables[0].Rows.Cast());
            Assert.Equal(25.00m, (decimal)group["BILLING_AMOUNT"]);
            Assert.Equal("InBoundInBound", group["CREDENCE_TYPE"]);

            BillingCredenceInfo printed = new BillingCredenceInfo { CredenceType = "InBoundInBound", DocID = doc, DueFromTo = "From", CostType = "Handling", ChargeUnit = "Quantity", FixedRate = 2.5m, BillingAmount = 25m };
            Assert.Equal("2", bll.UpdateBillingCredencePrintDate(new List<BillingCredenceInfo> { printed }));
            Assert.Equal(0, TestData.Sql("SELECT 1 FROM wh1.BILLING_CREDENCE WHERE DOC_ID = '" + doc + "' AND PRINTED_DATE IS NULL").Rows.Count);
            printed.BillingAmount = 24m;
            Assert.ThrowsAny<Exception>(() => bll.UpdateBillingCredencePrintDate(new List<BillingCredenceInfo> { printed }));
        }

        [Fact]
        public void InvoiceLinesAndPaymentsCarryTheStatementAmounts()
        {
            string statementID = TestData.NewID("ST");
            TestData.Exec("INSERT INTO wh1.STATEMENT (STATEMENT_ID, STATUS, TOTAL_AMOUNT, INVOICE_AMOUNT, PAY_AMOUNT) VALUES ('" + statementID + "', 'Reviewed', 100, 0, 0)");
            InvoiceBLL bll = new InvoiceBLL(TestData.Pub());
            string invoiceID = TestData.NewID("IV");
            Assert.Equal(invoiceID, bll.InsertInvoice(new InvoiceInfo { InvoiceID = invoiceID, BillingObject = "Other", BillingObjectID = "X", Status = "New", CreatedBy = "tester" }));
            Assert.StartsWith("F9200_005", Assert.ThrowsAny<Exception>(() => bll.InsertInvoice(new InvoiceInfo { InvoiceID = invoiceID, BillingObject = "Other" })).Message);

            Assert.Equal("10", bll.InsertInvoiceDetail(new InvoiceDetailInfo { InvoiceID = invoiceID, LineID = 10, StatementID = statementID, InvoiceAmount = 100, Status = "New" }));
            StatementInfo statement = new StatementBLL(TestData.Pub()).GetStatementInfoByID(statementID);
            Assert.Equal(100m, statement.InvoiceAmount);
            Assert.Equal("Processing", statement.Status);

            bll.InsertInvoicePaymentDetail(new List<InvoicePaymentDetailInfo> { new InvoicePaymentDetailInfo { InvoiceID = invoiceID, LineID = 10, PayAmount = 40, CreatedBy = "tester" } });
            bll.InsertInvoicePaymentDetail(new List<InvoicePaymentDetailInfo> { new InvoicePaymentDetailInfo { InvoiceID = invoiceID, LineID = 10, PayAmount = 60, CreatedBy = "tester" } });
            InvoiceInfo invoice = bll.GetInvoiceInfoByID(invoiceID);
            Assert.Equal(new[] { 10, 20 }, invoice.InvoicePaymentDetailListInfo.ConvertAll(p => p.SeqNo).ToArray());
            Assert.Equal("Closed", Assert.Single(invoice.InvoiceDetailListInfo).Status);
            Assert.Equal("Closed", invoice.Status);
            statement = new StatementBLL(TestData.Pub()).GetStatementInfoByID(statementID);
            Assert.Equal(100m, statement.PayAmount);
            Assert.Equal("Closed", statement.Status);
        }
    }
}
