/*
 * Runs the master-data business layer of warehouse WH1 against a live database, one fact per job.
 * Each fact inserts its own rows through the BLL classes, then checks them through the BLL readers
 * or through raw SQL via TestData. The checks cover return values, error-message prefixes and
 * import answers. The generic Crud helper runs the insert, read, query, update and delete round
 * trip that many plain tables share. SkuSetup, NewSku and Received build the owner, location,
 * pack, lot template, SKU and received stock that the SKU, BOM and stock-lookup facts need. Most
 * rows are keyed with fresh TestData.NewID values, and the row counts asserted by those keys
 * depend on that.
 */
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
    /// The master data jobs of warehouse WH1: each base table through its BLL as a caller uses it,
    /// then the rules the jobs rest on.
    /// </summary>
    public class MasterDataTests
    {
        /// <summary>
        /// Insert, read back, find by the query entity, update, delete: the life of one base row.
        /// A null id is the one the job numbers itself.
        /// </summary>
        private static void Crud<T>(IBaseInfo bll, T entity, string id, Func<string, object> query, Action<T> change, Func<T, object> changed) where T : class
        {
            // Insert reports the key it stored, and later steps rely on that return value.
            string inserted = bll.Insert(entity);
            // With a null id the comparison is the returned key against itself, so only a key the
            // caller supplies is really checked.
            Assert.Equal(id ?? inserted, inserted);
            // From here on the key the BLL reported is used. This is what lets the carton fact
            // pass null and work with a key the BLL generates.
            id = inserted;
            // GetInfoByID returns object. The cast means a reader that returns the wrong entity
            // type fails here with an InvalidCastException rather than at an assertion.
            T read = (T)bll.GetInfoByID(id);
            Assert.NotNull(read);
            // query(id) builds a query entity whose fragments include this key, so exactly one row
            // must match. Assert.Single fails on zero rows and also on several, which catches a
            // filter the BLL drops.
            Assert.Single(bll.GetInfoByQueryEntity(query(id)).Tables[0].Rows);
            // GetAllInfo only has to return something. The row inserted above should at least be
            // in the listing.
            Assert.True(bll.GetAllInfo().Tables[0].Rows.Count > 0);
            // The change is made on the read-back entity, so the update carries every other stored
            // field back as it was read.
            change(read);
            // Update answers with the key of the row it wrote.
            Assert.Equal(id, bll.Update(read));
            read = (T)bll.GetInfoByID(id);
            // The expected value comes from applying the same change to a fresh instance, so T
            // needs a public parameterless constructor. Only the field that changed projects is
            // compared; the other fields of expected keep their defaults. Example: for zones,
            // change sets MaxWeight = 500, and changed reads 500 from both objects.
            T expected = (T)Activator.CreateInstance(typeof(T));
            change(expected);
            Assert.Equal(changed(expected), changed(read));
            // Delete takes a list of keys and answers with what it removed, here just id.
            Assert.Equal(id, bll.Delete(new List<string> { id }));
            // A deleted row reads back as null, not as an empty entity.
            Assert.Null(bll.GetInfoByID(id));
        }

        private static string Eq(string id)
        {
            // The query entities take a condition fragment made of an operator and a quoted
            // literal, not a bare value. Eq("Z1") gives = 'Z1', with the value placed between the
            // quotes as it is.
            return "= '" + id + "'";
        }

        #region 库区、区域、库位
        [Fact]
        public void ZonesAreMaintained()
        {
            string id = TestData.NewID("Z");
            // The zone is inserted without IsActive, yet the query also demands IsActive = 'Y' and
            // MaxCube = 2. A single match therefore shows that the insert stores the active flag
            // as Y and keeps MaxCube.
            Crud(new ZoneBLL(TestData.Pub()), new ZoneInfo { ZoneID = id, MaxCube = 2, CreatedBy = "tester" }, id,
                q => new ZoneQueryEntity { ZoneID = Eq(q), IsActive = "= 'Y'", MaxCube = "= 2", IsGetAll = true }, z => z.MaxWeight = 500, z => z.MaxWeight);
        }

        [Fact]
        public void LocSitesAreMaintained()
        {
            string id = TestData.NewID("S");
            // Filtering on Descr = 'North' as well as the key shows the description was stored by
            // the insert, before the update replaces it.
            Crud(new LocSiteBLL(TestData.Pub()), new LocSiteInfo { LocSiteID = id, Descr = "North", CreatedBy = "tester" }, id,
                q => new LocSiteQueryEntity { LocSiteID = Eq(q), Descr = "= 'North'", IsGetAll = true }, s => s.Descr = "South", s => s.Descr);
        }

        [Fact]
        public void PortsAreMaintained()
        {
            string id = TestData.NewID("P");
            // A port has a name as well as a key, and the round trip renames it.
            Crud(new PortBLL(TestData.Pub()), new PortInfo { PortID = id, PortName = "Quay", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new PortQueryEntity { PortID = Eq(q), IsGetAll = true }, p => p.PortName = "Dock", p => p.PortName);
        }

        [Fact]
        public void WorkClassesAreMaintained()
        {
            string id = TestData.NewID("W");
            // Only the description changes, so the compare step reads Descr alone.
            Crud(new WorkClassBLL(TestData.Pub()), new WorkClassInfo { WorkClassID = id, Descr = "Day", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new WorkClassQueryEntity { WorkClassID = Eq(q), IsGetAll = true }, w => w.Descr = "Night", w => w.Descr);
        }

        [Fact]
        public void EquipmentProfilesAreMaintained()
        {
            string id = TestData.NewID("E");
            // The query filters on the key alone. The single match only shows that the key filter
            // applies.
            Crud(new EquipmentProfileBLL(TestData.Pub()), new EquipmentProfileInfo { EquipmentProfileID = id, Descr = "Forklift", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new EquipmentProfileQueryEntity { EquipmentProfileID = Eq(q), IsGetAll = true }, e => e.Descr = "Reach", e => e.Descr);
        }

        [Fact]
        public void EquipmentTypesAreMaintained()
        {
            string id = TestData.NewID("T");
            // Width is a decimal. Both sides of the compare carry 2.5m, so the stored scale must
            // read back equal.
            Crud(new EquipmentTypeBLL(TestData.Pub()), new EquipmentTypeInfo { EquipmentTypeID = id, Descr = "Truck", CreatedBy = "tester" }, id,
                q => new EquipmentTypeQueryEntity { EquipmentTypeID = Eq(q), Descr = "= 'Truck'", IsGetAll = true }, e => e.Width = 2.5m, e => e.Width);
        }

        [Fact]
        public void LocationTemplatesAreMaintained()
        {
            string id = TestData.NewID("LT");
            // The template's first field description is the field that is changed and checked.
            Crud(new LocationTemplateBLL(TestData.Pub()), new LocationTemplateInfo { LocTemplateID = id, Field1Desc = "Aisle", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new LocationTemplateQueryEntity { LocTemplateID = Eq(q), IsGetAll = true }, t => t.Field1Desc = "Row", t => t.Field1Desc);
        }

        [Fact]
        public void LotTemplatesAreMaintained()
        {
            string id = TestData.NewID("LOT");
            // The lot template key is the one the SKU setup later passes as LotTemplateID.
            Crud(new LotTemplateBLL(TestData.Pub()), new LotTemplateInfo { LotTemplateID = id, Description = "Std", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new LotTemplateQueryEntity { LotTemplateID = Eq(q), IsGetAll = true }, t => t.Description = "Dated", t => t.Description);
        }

        [Fact]
        public void PacksAreMaintained()
        {
            string id = TestData.NewID("PK");
            // The pack has one unit level, EA, with quantity 1, the same shape SkuSetup uses.
            Crud(new PackBLL(TestData.Pub()), new PackInfo { PackID = id, Description = "Each", PackUom1 = "EA", Qty = 1, IsActive = "Y", CreatedBy = "tester" }, id,
                q => new PackQueryEntity { PackID = Eq(q), IsGetAll = true }, p => p.Description = "Case", p => p.Description);
        }

        [Fact]
        public void CartonsAreMaintained()
        {
            // Cartons are inserted without a key, so Crud takes the ID the BLL generates. The
            // query then filters on that generated CartonID together with the fixed group CG.
            Crud(new CartonBLL(TestData.Pub()), new CartonInfo { CartonGroup = "CG", CartonType = "BOX" }, null,
                q => new CartonQueryEntity { CartonID = Eq(q), CartonGroup = "= 'CG'", IsGetAll = true }, c => c.Description = "Big", c => c.Description);
        }
        [Fact]
        public void LocationsAreMaintainedInAnExistingZone()
        {
            string zone = TestData.NewID("Z");
            // The zone must exist before a location can be stored in it; a later fact shows that
            // an unknown zone is refused.
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            string id = TestData.NewID("L");
            // LocLevel is an int property, so both sides of the compare carry 3.
            Crud(new LocationBLL(TestData.Pub()), new LocationInfo { Loc = id, ZoneID = zone, IsActive = "Y", CreatedBy = "tester" }, id,
                q => new LocationQueryEntity { Loc = Eq(q), ZoneID = Eq(zone), IsGetAll = true }, l => l.LocLevel = 3, l => l.LocLevel);

            // Random.Next excludes its upper bound, so n lies between 100000 and 899998 and n1 = n
            // + 1 also has six digits, matching Field1Length. Example: n = "123456" gives n1 =
            // "123457".
            string n = new Random().Next(100000, 899999).ToString(), n1 = (int.Parse(n) + 1).ToString();
            // Field 1 runs from n to n1 and field 2 from 1 to 2 with length 2, joined by "-". That
            // gives four locations, with field 2 padded to two digits as "01" and "02".
            CreatedLocationinfo range = new CreatedLocationinfo { LocationLength = 2, SeperatorChar = "-", Field1BeginStr = n, Field1EndStr = n1, Field1Type = "NUM", Field1Length = 6,
                Field2BeginStr = "1", Field2EndStr = "2", Field2Type = "NUM", Field2Length = 2 };
            CommonMethodBLL common = new CommonMethodBLL(TestData.Pub());
            // An empty string means the whole range was created. The new locations take their
            // zone, active flag, status and creator from the LocationInfo passed as a template.
            Assert.Equal("", common.CreatedLocation(range, new LocationInfo { ZoneID = zone, IsActive = "Y", Status = "OK", CreatedBy = "tester" }));
            // With n = 123456 the sorted result is 123456-01, 123456-02, 123457-01, 123457-02.
            // Ascending text order matches that because every part has a fixed width.
            Assert.Equal(new[] { n + "-01", n + "-02", n1 + "-01", n1 + "-02" }, TestData.Sql("SELECT LOC FROM wh1.LOCATION WHERE ZONE_ID = '" + zone + "' ORDER BY LOC").Rows.Cast().ConvertAll(r => (string)r[0]).ToArray());
            // Running the same range again throws instead of answering. The message starts with
            // F2330_001 and names n-01, the first location of the range, which the call above
            // already created.
            Assert.StartsWith("F2330_001: " + n + "-01", Assert.ThrowsAny<Exception>(() => common.CreatedLocation(range, new LocationInfo { ZoneID = zone, CreatedBy = "tester" })).Message);
        }

        [Fact]
        public void LocationsOwnersAndAlternatesAreImportedAndUpdatedOnlyWhenAsked()
        {
            // SkuSetup returns owner, location, pack and lot template in that order. This fact
            // uses its location, owner and pack.
            string[] setup = SkuSetup();
            string loc = TestData.NewID("L"), owner = TestData.NewID("O"), sku = TestData.NewID("SKU"), alt = TestData.NewID("ALT");
            LocationBLL locations = new LocationBLL(TestData.Pub());
            // The zone is read straight from the LOCATION row of the setup location, so the
            // imported location points at a zone that exists.
            string zone = (string)TestData.Sql("SELECT ZONE_ID FROM wh1.LOCATION WHERE LOC = '" + setup[1] + "'").Rows[0][0];
            // The first row of every sheet holds the column headers. The third column, pallet
            // count, ends up in StackLimit, as the read-back shows.
            string[] locHeader = { "货位代码", "储区", "托盘数量" };
            // With "N" a new location is inserted, and the empty answer means no row was reported.
            Assert.Equal("", locations.LocImportByData(new[] { locHeader, new[] { loc, zone, "2" } }, "N"));
            Assert.Equal(2, ((LocationInfo)locations.GetInfoByID(loc)).StackLimit);
            // Each reported row adds its key, a code and "<br/>". Importing an existing location
            // with "N" reports C005.
            Assert.Equal(loc + "C005<br/>", locations.LocImportByData(new[] { locHeader, new[] { loc, zone, "4" } }, "N"));
            // The same row with "Y" is reported with C004, and the read-back shows StackLimit
            // moved from 2 to 4.
            Assert.Equal(loc + "C004<br/>", locations.LocImportByData(new[] { locHeader, new[] { loc, zone, "4" } }, "Y"));
            Assert.Equal(4, ((LocationInfo)locations.GetInfoByID(loc)).StackLimit);
            // A row whose zone does not exist is reported under its own location code with C003.
            Assert.Equal("X" + loc + "C003<br/>", locations.LocImportByData(new[] { locHeader, new[] { "X" + loc, "NO_ZONE", "1" } }, "N"));
            CommonMethodBLL common = new CommonMethodBLL(TestData.Pub());
            // ImportByData picks the importer by the target name. "Location" gives exactly what
            // LocImportByData gives, here C005 for the location that already exists.
            Assert.Equal(loc + "C005<br/>", common.ImportByData(new[] { locHeader, new[] { loc, zone, "4" } }, "Location", "N", TestData.Pub()));
            // An unknown target name returns a fixed message that no suitable import target was
            // found, even for a sheet with only a header row.
            Assert.Equal("未找到合适的数据导入地址!", common.ImportByData(new[] { locHeader }, "NOTHING", "N", TestData.Pub()));

            TradePartnerBLL owners = new TradePartnerBLL(TestData.Pub());
            // The headers are owner code and owner name; the name lands in Company.
            string[][] ownerRows = { new[] { "货主代码", "货主名称" }, new[] { owner, "ACME" } };
            // The first import inserts the owner and reports nothing.
            Assert.Equal("", owners.OwnerImportByData(ownerRows, "Y"));
            // Importing the same owner again with "Y" gives C008 while the test user has no
            // USER_OWNER row for it. So an update of an existing owner needs the user's right to
            // that owner.
            Assert.Equal(owner + "C008<br/>", owners.OwnerImportByData(ownerRows, "Y"));
            // The right is granted directly in sysadm.USER_OWNER.
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            // With the right in place, "N" reports C005 for the existing owner, as the location
            // import does.
            Assert.Equal(owner + "C005<br/>", owners.OwnerImportByData(ownerRows, "N"));
            // The sheet is changed in place: second row, name column.
            ownerRows[1][1] = "ACME Ltd";
            // With "Y" the import now reports C004, and the read-back shows the new company name.
            Assert.Equal(owner + "C004<br/>", owners.OwnerImportByData(ownerRows, "Y"));
            Assert.Equal("ACME Ltd", ((TradePartnerInfo)owners.GetInfoByID(owner)).Company);

            // The SKU has to exist under the owner before an alternate can be imported for it.
            new SkuBLL(TestData.Pub()).InsertDetail(NewSku(setup, sku));
            AlternateSkuBLL alternates = new AlternateSkuBLL(TestData.Pub());
            // The headers are owner code, SKU code, alias and pack; the alias becomes AltSkuID.
            string[] altHeader = { "货主代码", "货品代码", "别名", "包装" };
            Assert.Equal("", alternates.AlternateSkuImportByData(new[] { altHeader, new[] { setup[0], sku, alt, setup[2] } }, "N"));
            // GetDetailInfoListByID returns a list of objects, so the single element is cast to
            // read its AltSkuID.
            Assert.Equal(alt, ((AlternateSkuInfo)Assert.Single(alternates.GetDetailInfoListByID(setup[0], sku))).AltSkuID);
            // This importer answers in another form: the SKU, a parenthesised message and
            // ";<br/>". With "N", an existing alternate is refused as already present.
            Assert.Equal(sku + "(数据已经存在,导入失败);<br/>", alternates.AlternateSkuImportByData(new[] { altHeader, new[] { setup[0], sku, alt, setup[2] } }, "N"));
            // With "Y" the same row is reported as updated.
            Assert.Equal(sku + "(数据已经更新);<br/>", alternates.AlternateSkuImportByData(new[] { altHeader, new[] { setup[0], sku, alt, setup[2] } }, "Y"));
            // A new alias with an unknown pack is refused with a message naming the pack. The
            // entry is still keyed by the SKU, not by the alias.
            Assert.Equal(sku + "(数据包装 NO_PACK 不存在);<br/>", alternates.AlternateSkuImportByData(new[] { altHeader, new[] { setup[0], sku, "X" + alt, "NO_PACK" } }, "N"));
            // An unknown owner gets its own message naming that owner, again under the SKU key.
            Assert.Equal(sku + "(数据的货主 NO_OWNER 不存在);<br/>", alternates.AlternateSkuImportByData(new[] { altHeader, new[] { "NO_OWNER", sku, alt, setup[2] } }, "N"));
        }

        [Fact]
        public void LocationOfUnknownZoneAndZoneOfUnknownInboundLocationAreRefused()
        {
            string id = TestData.NewID("L");
            // The location insert throws rather than returning a key.
            Exception ex = Assert.ThrowsAny<Exception>(() => new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = id, ZoneID = "NO_ZONE", CreatedBy = "tester" }));
            // The message starts with F2330_002 followed by the zone that was not found.
            Assert.StartsWith("F2330_002: NO_ZONE", ex.Message);
            // A zone whose inbound location InLoc does not exist is refused as well.
            ex = Assert.ThrowsAny<Exception>(() => new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = TestData.NewID("Z"), InLoc = "NO_LOC", CreatedBy = "tester" }));
            // That message starts with F2310_002 followed by the location that was not found.
            Assert.StartsWith("F2310_002: NO_LOC", ex.Message);
        }

        [Fact]
        public void AreasAreMaintainedWithTheirZones()
        {
            string zone = TestData.NewID("Z");
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            string id = TestData.NewID("A");
            // The area is inserted together with one detail row that ties it to the new zone.
            AreaInfo area = new AreaInfo { AreaID = id, CreatedBy = "tester", AreaDetailInfos = new List<AreaDetailInfo> { new AreaDetailInfo { AreaID = id, ZoneID = zone } } };
            // The change only sets UpdatedBy to the value CreatedBy already had. So this round
            // trip checks the keys, not a content change.
            Crud(new AreaBLL(TestData.Pub()), area, id, q => new AreaQueryEntity { AreaID = Eq(q), IsGetAll = true }, a => a.UpdatedBy = "tester", a => a.UpdatedBy);
            // After Crud has deleted the area, no AREA_DETAIL row is left under its ID.
            Assert.Equal(0, TestData.Sql("SELECT * FROM wh1.AREA_DETAIL WHERE AREA_ID = '" + id + "'").Rows.Count);
        }

        [Fact]
        public void AreaDetailsAreMaintainedForExistingZonesOnly()
        {
            string zone = TestData.NewID("Z"), id = TestData.NewID("A");
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            // The area is created without details, so the detail BLL adds the only one.
            new AreaBLL(TestData.Pub()).Insert(new AreaInfo { AreaID = id, CreatedBy = "tester" });
            AreaDetailBLL bll = new AreaDetailBLL(TestData.Pub());
            // This detail works because the zone was inserted first; an unknown zone is refused
            // below.
            bll.InsertDetail(new AreaDetailInfo { AreaID = id, ZoneID = zone, CreatedBy = "tester" });
            // A null second key lists every detail of the area, here just one.
            Assert.Single(bll.GetDetailInfoListByID(id, null));
            // Area plus zone addresses one detail row.
            Assert.NotNull(bll.GetDetailInfoByID(id, zone, null));
            // The detail query takes the area's query entity and filters on AreaID.
            Assert.Single(bll.GetDetaiInfolByQueryEntity(new AreaQueryEntity { AreaID = Eq(id), IsGetAll = true }).Tables[0].Rows);
            // Only the throw is checked here, not its message.
            Assert.ThrowsAny<Exception>(() => bll.InsertDetail(new AreaDetailInfo { AreaID = id, ZoneID = "NO_ZONE", CreatedBy = "tester" }));
            // DeleteDetail takes three parallel key lists, and entry i of each list forms one key.
            // Area details use two parts, so the third entry is empty.
            bll.DeleteDetail(new List<string> { id }, new List<string> { zone }, new List<string> { "" });
            // Reading the deleted detail returns null.
            Assert.Null(bll.GetDetailInfoByID(id, zone, null));
        }

        [Fact]
        public void LocAddressesBelongToAnExistingSite()
        {
            string site = TestData.NewID("S");
            // A loc address needs its site to exist, so the site is inserted first.
            new LocSiteBLL(TestData.Pub()).Insert(new LocSiteInfo { LocSiteID = site, CreatedBy = "tester" });
            string id = TestData.NewID("AD");
            // IsWeekendWork is a string flag, "0" here. The round trip changes only the city.
            Crud(new LocAddrBLL(TestData.Pub()), new LocAddrInfo { LocAddrID = id, LocSiteID = site, City = "Shanghai", IsWeekendWork = "0", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new LocAddrQueryEntity { LocAddrID = Eq(q), LocSiteID = Eq(site), IsGetAll = true }, a => a.City = "Ningbo", a => a.City);
            // An address under an unknown site throws; the message is not checked.
            Assert.ThrowsAny<Exception>(() => new LocAddrBLL(TestData.Pub()).Insert(new LocAddrInfo { LocAddrID = TestData.NewID("AD"), LocSiteID = "NO_SITE", CreatedBy = "tester" }));
        }

        [Fact]
        public void LanesAndWorkCentersAreMaintained()
        {
            LaneBLL lanes = new LaneBLL(TestData.Pub());
            string lane = TestData.NewID("LN");
            // Lanes and work centers answer Insert with their own key, which is checked here
            // instead of going through Crud.
            Assert.Equal(lane, lanes.Insert(new LaneInfo { LaneID = lane, CreatedBy = "tester" }));
            Assert.Single(lanes.GetInfoByQueryEntity(new LaneQueryEntity { LaneID = Eq(lane), IsGetAll = true }).Tables[0].Rows);
            LaneInfo read = (LaneInfo)lanes.GetInfoByID(lane);
            // The lane carries only its key and audit fields here, so the update changes UpdatedBy
            // to another user and checks only the key it returns.
            read.UpdatedBy = "other";
            Assert.Equal(lane, lanes.Update(read));
            // No read-back follows the lane delete; only the returned key is checked.
            Assert.Equal(lane, lanes.Delete(new List<string> { lane }));

            WorkCenterBLL centers = new WorkCenterBLL(TestData.Pub());
            string wc = TestData.NewID("WC");
            Assert.Equal(wc, centers.Insert(new WorkCenterInfo { WorkCenterID = wc, CreatedBy = "tester" }));
            Assert.Single(centers.GetInfoByQueryEntity(new WorkCenterQueryEntity { WorkCenterID = Eq(wc), IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(wc, centers.Delete(new List<string> { wc }));
            // The work center reads back as null once it is deleted.
            Assert.Null(centers.GetInfoByID(wc));
        }
        #endregion

        #region 货主、客户、供应商、承运商、费用实体
        [Fact]
        public void OwnersAreMaintainedAsTradePartnersOfType1()
        {
            string id = TestData.NewID("O");
            // Owners are trade partners with Type "1". The query filters on Type as well as the
            // key, so the match also shows the type was stored.
            Crud(new TradePartnerBLL(TestData.Pub()), new TradePartnerInfo { OwnerID = id, Type = "1", Company = "ACME", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new TradePartnerQueryEntity { OwnerID = Eq(q), Type = "1", IsGetAll = true }, o => o.Company = "ACME Ltd", o => o.Company);
            string dup = TestData.NewID("O");
            // A second owner is inserted and left in place so its key can be reused below.
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = dup, Type = "1", CreatedBy = "tester" });
            // Inserting the same owner key again throws. The message starts with F2110_001
            // followed by the key.
            Assert.StartsWith("F2110_001: " + dup, Assert.ThrowsAny<Exception>(() => new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = dup, Type = "1" })).Message);
        }

        [Fact]
        public void CustomersAreMaintained()
        {
            string id = TestData.NewID("CU");
            // Customers have their own BLL and table, not trade-partner rows.
            Crud(new CustomerBLL(TestData.Pub()), new CustomerInfo { CustomerID = id, Company = "Shop", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new CustomerQueryEntity { CustomerID = Eq(q), IsGetAll = true }, c => c.Company = "Mall", c => c.Company);
        }

        [Fact]
        public void VendorsAreMaintained()
        {
            string id = TestData.NewID("V");
            // Vendors run through the same round trip, changing only Company.
            Crud(new VendorBLL(TestData.Pub()), new VendorInfo { VendorID = id, Company = "Mill", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new VendorQueryEntity { VendorID = Eq(q), IsGetAll = true }, v => v.Company = "Farm", v => v.Company);
        }

        [Fact]
        public void CarriersAreMaintained()
        {
            string id = TestData.NewID("CA");
            // Carriers do the same with their own BLL.
            Crud(new CarrierBLL(TestData.Pub()), new CarrierInfo { CarrierID = id, Company = "Post", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new CarrierQueryEntity { CarrierID = Eq(q), IsGetAll = true }, c => c.Company = "Rail", c => c.Company);
        }

        [Fact]
        public void BillingEntitiesAreMaintained()
        {
            string id = TestData.NewID("B");
            // Billing entities keep their key in BillingEntityID, and the round trip changes
            // Company.
            Crud(new BillingEntityBLL(TestData.Pub()), new BillingEntityInfo { BillingEntityID = id, Company = "HQ", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new BillingEntityQueryEntity { BillingEntityID = Eq(q), IsGetAll = true }, b => b.Company = "Branch", b => b.Company);
        }

        /// <summary>
        /// An existing partner is updated by its import only once the tester has the right to it (C008 before, updated after).
        /// </summary>
        private static void ImportNeedsTheRight(string type, string table, string idHeader, string nameHeader, Func<string, string> insert, Func<string[][], string> import, string updated)
        {
            // insert returns the key the BLL stored, which every later step of the run uses. All
            // partner types share the prefix P.
            string id = insert(TestData.NewID("P"));
            // A header row and one data row that renames the partner.
            string[][] rows = { new[] { idHeader, nameHeader }, new[] { id, "Renamed" } };
            // Without a right to this partner the import with "Y" reports C008, and the name is
            // not checked yet.
            Assert.Equal(id + "C008<br/>", import(rows));
            // UpdateAuthorizationUserByType grants the user the partner of that type and key. It
            // answers 1 here.
            Assert.Equal(1, new CommonMethodBLL(TestData.Pub()).UpdateAuthorizationUserByType("tester", type, id));
            // With the right, the import reports the type's update marker. Example: a customer run
            // expects the key followed by "C004<br/>".
            Assert.Equal(id + updated + "<br/>", import(rows));
            // The key column is the table name plus "_ID". For "BILLING_ENTITY" the query reads
            // COMPANY from wh1.BILLING_ENTITY where BILLING_ENTITY_ID matches.
            Assert.Equal("Renamed", TestData.Sql("SELECT COMPANY FROM wh1." + table + " WHERE " + table + "_ID = '" + id + "'").Rows[0][0]);
        }

        [Fact]
        public void PartnerImportsUpdateOnlyPartnersTheUserMayUse()
        {
            // One parameter object is shared by all four runs and all the BLLs they create.
            PubParasInfo pub = TestData.Pub();
            // Customer imports report C004 once the right is in place.
            ImportNeedsTheRight("CUSTOMER", "CUSTOMER", "客户代码", "客户名称", id => new CustomerBLL(pub).Insert(new CustomerInfo { CustomerID = id, CreatedBy = "tester" }), r => new CustomerBLL(pub).CustomerImportByData(r, "Y"), "C004");
            // The vendor import reports updates as a message in full-width parentheses followed by
            // ";", not as a code.
            ImportNeedsTheRight("VENDOR", "VENDOR", "供应商代码", "供应商名称", id => new VendorBLL(pub).Insert(new VendorInfo { VendorID = id, CreatedBy = "tester" }), r => new VendorBLL(pub).VendorImportByData(r, "Y"), "（数据已经更新）;");
            // Carrier imports report C004, as customers do.
            ImportNeedsTheRight("CARRIER", "CARRIER", "承运商代码", "承运商名称", id => new CarrierBLL(pub).Insert(new CarrierInfo { CarrierID = id, CreatedBy = "tester" }), r => new CarrierBLL(pub).CarrierImportByData(r, "Y"), "C004");
            // Billing-entity imports are granted under type BILLING_ENTITY and also report C004.
            ImportNeedsTheRight("BILLING_ENTITY", "BILLING_ENTITY", "计费实体代码", "计费实体名称", id => new BillingEntityBLL(pub).Insert(new BillingEntityInfo { BillingEntityID = id, CreatedBy = "tester" }), r => new BillingEntityBLL(pub).BillingImportByData(r, "Y"), "C004");
        }

        [Fact]
        public void WebServiceInsertsAndUpdatesCustomersVendorsAndSkusOfTheThreeOwners()
        {
            string cu = TestData.NewID("CU"), v = TestData.NewID("V"), sku = TestData.NewID("SKU"), alt = TestData.NewID("ALT");
            CustomerBLL customers = new CustomerBLL(TestData.Pub());
            // The web-service insert answers "OK" for the whole list instead of returning keys.
            Assert.Equal("OK", customers.InsertCustomerByWebService(new List<CustomerInfo> { new CustomerInfo { CustomerID = cu, Company = "Shop", CreatedBy = "ws" } }));
            // A duplicate key does not throw here; the answer is text starting with F2120_001.
            Assert.StartsWith("F2120_001", customers.InsertCustomerByWebService(new List<CustomerInfo> { new CustomerInfo { CustomerID = cu, CreatedBy = "ws" } }));
            // The update entity carries only the key and Company, and the stored company changes.
            Assert.Equal("OK", customers.UpdateCustomerByWebService(new List<CustomerInfo> { new CustomerInfo { CustomerID = cu, Company = "Mall" } }));
            Assert.Equal("Mall", ((CustomerInfo)customers.GetInfoByID(cu)).Company);
            // Updating an unknown customer answers with a no-matching-data message instead of
            // "OK".
            Assert.Equal("未找到匹配数据源", customers.UpdateCustomerByWebService(new List<CustomerInfo> { new CustomerInfo { CustomerID = "NO_CU" } }));

            VendorBLL vendors = new VendorBLL(TestData.Pub());
            Assert.Equal("OK", vendors.InsertVendorByWebService(new List<VendorInfo> { new VendorInfo { VendorID = v, Company = "Mill", CreatedBy = "ws" } }));
            // Only Udf1 is given in the update, and it is read back.
            Assert.Equal("OK", vendors.UpdateVendorByWebService(new List<VendorInfo> { new VendorInfo { VendorID = v, Udf1 = "u1" } }));
            Assert.Equal("u1", ((VendorInfo)vendors.GetInfoByID(v)).Udf1);

            string[] setup = SkuSetup();
            SkuBLL skus = new SkuBLL(TestData.Pub());
            SkuInfo info = NewSku(setup, sku);
            // Udf10 carries the alternate SKU code for the web-service insert.
            info.Udf10 = alt;
            // One SkuInfo goes in, and "OK" comes back for the list.
            Assert.Equal("OK", skus.InsertSkuByWebService(new List<SkuInfo> { info }));
            // The SKU ends up under each of the owner IDs 1000, 3000 and 9000, one row each,
            // whatever other owners it may also get.
            Assert.Equal(3, TestData.Sql("SELECT OWNER_ID FROM wh1.SKU WHERE SKU_ID = '" + sku + "' AND OWNER_ID IN ('1000', '3000', '9000')").Rows.Count);
            // The alternate taken from Udf10 is written three times, once per SKU row counted
            // above.
            Assert.Equal(3, TestData.Sql("SELECT 1 FROM wh1.ALTERNATE_SKU WHERE SKU_ID = '" + sku + "' AND ALT_SKU_ID = '" + alt + "'").Rows.Count);
            // The web-service update addresses one owner's row, by OwnerID and SkuID.
            Assert.Equal("OK", skus.UpdateSkuWebService(new List<SkuInfo> { new SkuInfo { OwnerID = "3000", SkuID = sku, Descr = "Nut" } }));
            // Reading that owner's SKU shows the new description.
            Assert.Equal("Nut", ((SkuInfo)skus.GetDetailInfoByID("3000", sku, null)).Descr);
        }

        /// <summary>
        /// A duplicate vendor is refused with the database's error, which the EDI log keeps whole.
        /// </summary>
        [Fact]
        public void RefusedWebServiceInsertAnswersWithItsError()
        {
            string v = TestData.NewID("V");
            VendorBLL vendors = new VendorBLL(TestData.Pub());
            // The first insert of the vendor succeeds.
            Assert.Equal("OK", vendors.InsertVendorByWebService(new List<VendorInfo> { new VendorInfo { VendorID = v, CreatedBy = "ws" } }));
            // The second insert with the same key is refused, and the answer is returned, not
            // thrown.
            string answer = vendors.InsertVendorByWebService(new List<VendorInfo> { new VendorInfo { VendorID = v, CreatedBy = "ws" } });
            // The answer starts with the database error code "23505" rather than a business
            // F-code.
            Assert.StartsWith("23505", answer);
            // The EDI log holds exactly one row whose description contains the vendor key and
            // whose IS_SUCCESS column holds the exception marker.
            Assert.Equal(1, TestData.Sql("SELECT 1 FROM sysadm.EDI_LOG WHERE LOG_DESCR LIKE '%" + v + "%' AND IS_SUCCESS = '异常'").Rows.Count);
        }

        [Fact]
        public void UserPermissionsListThePartnersOfTheGlobalSettingsWithAndWithoutTheRight()
        {
            PubParasInfo global = TestData.Pub();
            // A copy of the WH1 parameters is switched to GLOBAL, so partners and grants are
            // written at the central level.
            global.CurrentWH = "GLOBAL";
            // Two customers are created so that one can be granted and the other left ungranted.
            string user = TestData.NewID("US"), owner = TestData.NewID("O"), customer = TestData.NewID("CU"), other = TestData.NewID("CU"), vendor = TestData.NewID("V"), carrier = TestData.NewID("CA"), billing = TestData.NewID("B");
            new TradePartnerBLL(global).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", Company = "ACME", CreatedBy = "tester" });
            new CustomerBLL(global).Insert(new CustomerInfo { CustomerID = customer, CreatedBy = "tester" });
            new CustomerBLL(global).Insert(new CustomerInfo { CustomerID = other, CreatedBy = "tester" });
            new VendorBLL(global).Insert(new VendorInfo { VendorID = vendor, CreatedBy = "tester" });
            new CarrierBLL(global).Insert(new CarrierInfo { CarrierID = carrier, CreatedBy = "tester" });
            new BillingEntityBLL(global).Insert(new BillingEntityInfo { BillingEntityID = billing, CreatedBy = "tester" });
            CommonMethodBLL common = new CommonMethodBLL(global);
            // Each pair is a partner type and a key. Every grant must answer 1.
            foreach (string[] grant in new[] { new[] { "OWNER", owner }, new[] { "CUSTOMER", customer }, new[] { "VENDOR", vendor }, new[] { "CARRIER", carrier }, new[] { "BILLING_ENTITY", billing } })
            {
                Assert.Equal(1, common.UpdateAuthorizationUserByType(user, grant[0], grant[1]));
            }
            // The reverse lookup by type and partner finds the user in its first row.
            Assert.Equal(user, common.GetAuthorizationUserByType("CUSTOMER", customer).Tables[0].Rows[0]["USER_ID"]);

            // The permissions are read with the WH1 parameters. Each partner type is split into
            // authorized and unauthorized lists.
            UserPermissionsInfo p = (UserPermissionsInfo)new UserPermissionsBLL(TestData.Pub()).GetInfoByID(user);
            // Each authorized list holds exactly the one partner that was granted.
            Assert.Equal(owner, Assert.Single(p.AuthorizedOwner).OwnerID);
            Assert.Equal(customer, Assert.Single(p.AuthorizedCustomer).CustomerID);
            Assert.Equal(vendor, Assert.Single(p.AuthorizedVendor).VendorID);
            Assert.Equal(carrier, Assert.Single(p.AuthorizedCarrier).CarrierID);
            // The billing entity's key property is spelled BillingentityID.
            Assert.Equal(billing, Assert.Single(p.AuthorizedBillingEntity).BillingentityID);
            // The ungranted customer appears among the unauthorized ones.
            Assert.Contains(p.UnauthorizedCustomer, c => c.CustomerID == other);
            // The granted customer is not listed as unauthorized.
            Assert.DoesNotContain(p.UnauthorizedCustomer, c => c.CustomerID == customer);
            // The granted owner is not listed as unauthorized either.
            Assert.DoesNotContain(p.UnauthorizedOwner, o => o.OwnerID == owner);
            // No warehouse is authorized until a USER_WH row exists.
            Assert.Empty(p.AuthorizedWH);

            // The USER_WH row links the user to warehouse DB ID 11 as its default.
            TestData.Exec("INSERT INTO sysadm.USER_WH (USER_ID, WH_DB_ID, IS_DEFAULT) VALUES ('" + user + "', '11', 'Y')");
            CommonMethodBLL wh1 = new CommonMethodBLL(TestData.Pub());
            // The user's warehouse list now holds one entry, whose DbLoginID is the wh1 schema
            // used throughout this file.
            Assert.Equal("wh1", Assert.Single(wh1.GetUserPermissionWareHouse(user)).DbLoginID);
            // The owner drop-down for the user holds the one granted owner.
            Owner4DDL own = Assert.Single(wh1.GetUserPermissionOwner(user));
            // That entry carries the owner key and its company name.
            Assert.Equal(owner + "/ACME", own.OwnerID + "/" + own.OwnerName);
        }
        #endregion
        #region 货品
        /// <summary>
        /// An owner that the tester may use, with a putaway location, a pack and a lot template for its SKUs.
        /// </summary>
        private static string[] SkuSetup()
        {
            // Five fresh keys for owner, zone, location, pack and lot template.
            string owner = TestData.NewID("O"), zone = TestData.NewID("Z"), loc = TestData.NewID("L"), pack = TestData.NewID("PK"), lot = TestData.NewID("LOT");
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            // Granting the test user this owner lets SKU inserts pass the owner check, which
            // otherwise throws F2210_004.
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            // The location accepts several SKUs and several lots, so stock of different received
            // SKUs can share it.
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = loc, ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            // Callers index this array: 0 owner, 1 location, 2 pack, 3 lot template. The zone is
            // not returned.
            return new[] { owner, loc, pack, lot };
        }

        private static SkuInfo NewSku(string[] setup, string skuID)
        {
            // The SKU puts away to the setup location, uses the setup pack and lot template, and
            // CalculatePutawayLocation is "NONE".
            return new SkuInfo { OwnerID = setup[0], SkuID = skuID, Descr = "Bolt", PutawayLoc = setup[1], PackID = setup[2], LotTemplateID = setup[3], CalculatePutawayLocation = "NONE", IsActive = "Y", CreatedBy = "tester" };
        }

        /// <summary>
        /// A new SKU of the setup's owner with qty received into the setup's location on a new receipt, lot attribute 1 being A1.
        /// </summary>
        private static string[] Received(string[] setup, decimal qty)
        {
            string sku = TestData.NewID("SKU"), lpn = TestData.NewID("LPN");
            // Each call creates its own SKU, so its stock is the only stock of that SKU.
            new SkuBLL(TestData.Pub()).InsertDetail(NewSku(setup, sku));
            // InsertReceipt returns the receipt ID it generated.
            string receiptID = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = setup[0], Status = "New", IsActive = "Y", CreatedBy = "tester" });
            ReceiptDetailBLL lines = new ReceiptDetailBLL(TestData.Pub());
            // Every lot attribute but the first is an empty string, and the first is A1, so lot
            // searches by LotAttr01 find this stock.
            ReceiptLotInfo lot = new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "A1", LotAttr02 = "", LotAttr03 = "", LotAttr04 = "", LotAttr05 = "", LotAttr06 = "", LotAttr07 = "", LotAttr08 = "", LotAttr09 = "", LotAttr10 = "", ReceiptDate = DateTime.Today };
            lines.InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = receiptID, ReceiptLineID = 1, OwnerID = setup[0], SkuID = sku, PackID = setup[2], UomID = "EA", ExpectedQty = qty, Status = "New", IsPalletized = "N", ReceiptLot = lot, CreatedBy = "tester" });
            // The line is read back with its line ID given as the string "1".
            ReceiptDetailInfo line = lines.GetReceiptDetailInfoByID(receiptID, "1");
            // Received quantity, target location, LPN, date and user are set on the read-back line
            // before receiving.
            line.ReceivedQty = qty;
            line.ToLoc = setup[1];
            line.ToLpnID = lpn;
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            // ExecuteReceiving books the quantity into the setup location under the new LPN. Later
            // facts find it in wh1.INV_LOT_LOC_LPN.
            lines.ExecuteReceiving(line);
            // Callers index this array: 0 SKU, 1 receipt ID, 2 LPN.
            return new[] { sku, receiptID, lpn };
        }

        [Fact]
        public void ReceivedLotsAreFoundByAttributesAndShowInTheSkusStock()
        {
            // Ten units are received, so the SKU's stock sum is 10.
            string[] setup = SkuSetup(), stock = Received(setup, 10);
            LotAttributeBLL lots = new LotAttributeBLL(TestData.Pub());
            // The ReceiptDate fragment names its field as @ReceiptDate@ inside the condition text,
            // and it is passed as written. Owner, SKU and attribute A1 narrow the search to the
            // received lot.
            DataTable found = lots.GetLotAttributeInfoByQueryEntity(new LotAttributeQueryEntity { OwnerID = Eq(setup[0]), SkuID = Eq(stock[0]), LotAttr01 = "= 'A1'",
                ReceiptDate = "@ReceiptDate@ >= '2000-01-01'", IsGetAll = true }).Tables[0];
            Assert.Single(found.Rows);
            // The LOT column holds the lot key, which the lot reader takes.
            string lot = (string)found.Rows[0]["LOT"];
            Assert.Equal("A1", lots.GetLotAttributeInfoByID(lot).LotAttr01);
            // No lot of this SKU has attribute B2, so the result is empty.
            Assert.Empty(lots.GetLotAttributeInfoByQueryEntity(new LotAttributeQueryEntity { SkuID = Eq(stock[0]), LotAttr01 = "= 'B2'", IsGetAll = true }).Tables[0].Rows);

            SkuInfo sku = (SkuInfo)new SkuBLL(TestData.Pub()).GetDetailInfoByID(setup[0], stock[0], null);
            // The SKU's detail includes its stock per location, a single entry here.
            InvSkuLocInfo skuLoc = Assert.Single(sku.InvSkuLocInfos);
            Assert.Equal(setup[1], skuLoc.Loc);
            // That entry shows the whole 10 received units at the setup location.
            Assert.Equal(10m, skuLoc.Qty);
        }

        [Fact]
        public void SkusAreImportedNewAtTheCentreWarehouseAndAsUpdatesElsewhere()
        {
            PubParasInfo centre = TestData.Pub();
            // GLOBAL makes the SKU import write the central SKU table.
            centre.CurrentWH = "GLOBAL";
            string owner = TestData.NewID("O"), sku = TestData.NewID("SKU"), pack = TestData.NewID("PK"), lot = TestData.NewID("LOT");
            new TradePartnerBLL(centre).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            new PackBLL(centre).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            new LotTemplateBLL(centre).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            // The last column, minimum stock, is empty in the first row.
            string[] header = { "货主代码", "货品代码", "描述", "包装", "批次模板", "最小库存" }, row = { owner, sku, "Nut", pack, lot, "" };
            // With "N" the new SKU is inserted centrally and reported with nothing.
            Assert.Equal("", new SkuBLL(centre).SkuImportByData(new[] { header, row }, "N"));
            // The row is checked in sysadm.SKU, the central table, not wh1.SKU.
            Assert.Equal("Nut", TestData.Sql("SELECT DESCR FROM sysadm.SKU WHERE OWNER_ID = '" + owner + "' AND SKU_ID = '" + sku + "'").Rows[0][0]);
            // Importing it again with "N" is refused as already present, under the SKU key.
            Assert.Equal(sku + "(数据已经存在,导入失败);<br/>", new SkuBLL(centre).SkuImportByData(new[] { header, row }, "N"));
            // The pack cell of the same row is changed in place.
            row[3] = "NO_PACK";
            // Even with "Y" an unknown pack refuses the row, with a message naming the pack.
            Assert.Equal(sku + "(包装 NO_PACK 不存在);<br/>", new SkuBLL(centre).SkuImportByData(new[] { header, row }, "Y"));
            string orphan = TestData.NewID("SKU");
            // A row with an unknown owner is reported under its SKU.
            Assert.Equal(orphan + "(货主 NO_OWNER 不存在);<br/>", new SkuBLL(centre).SkuImportByData(new[] { header, new[] { "NO_OWNER", orphan, "Nut", pack, lot, "" } }, "N"));
            // That row leaves nothing in the central table.
            Assert.Empty(TestData.Sql("SELECT 1 FROM sysadm.SKU WHERE SKU_ID = '" + orphan + "'").Rows);

            string result;

            string[] setup = SkuSetup();
            string local = TestData.NewID("SKU");
            new SkuBLL(TestData.Pub()).InsertDetail(NewSku(setup, local));
            // At WH1 the sheet has the existing local SKU with only minimum stock 7, plus a SKU
            // unknown there, both with "Y".
            result = new SkuBLL(TestData.Pub()).SkuImportByData(new[] { header, new[] { setup[0], local, "", "", "", "7" }, new[] { setup[0], TestData.NewID("SKU"), "", "", "", "7" } }, "Y");
            // Only the existing SKU is reported, as updated; the unknown SKU adds nothing to the
            // answer.
            Assert.Equal(local + "(数据已经更新);<br/>", result);
            // The minimum stock 7 is stored.
            Assert.Equal(7m, ((SkuInfo)new SkuBLL(TestData.Pub()).GetDetailInfoByID(setup[0], local, null)).MinQty);
            // PutawayLoc has no column in the sheet, and it keeps the value the SKU was inserted
            // with.
            Assert.Equal(setup[1], ((SkuInfo)new SkuBLL(TestData.Pub()).GetDetailInfoByID(setup[0], local, null)).PutawayLoc);
        }

        [Fact]
        public void SkusAreInsertedWithAlternatesDeactivatedAndDeleted()
        {
            string[] setup = SkuSetup();
            string owner = setup[0], sku = TestData.NewID("SKU"), alt = TestData.NewID("ALT");
            SkuBLL bll = new SkuBLL(TestData.Pub());
            SkuInfo info = NewSku(setup, sku);
            // BUdf1 holds the value that both barcode lookups below find the SKU by.
            info.BUdf1 = "BC" + sku;
            // The alternate is passed inside the SKU, so InsertDetail stores both.
            info.AlternateSkuInfos = new List<AlternateSkuInfo> { new AlternateSkuInfo { OwnerID = owner, SkuID = sku, AltSkuID = alt, PackID = setup[2] } };
            // InsertDetail answers with the SKU key.
            Assert.Equal(sku, bll.InsertDetail(info));
            // The detail query returns a DataSet, and its first table holds the SKU row.
            DataSet found = bll.GetDetaiInfolByQueryEntity(new SkuQueryEntity { OwnerID = Eq(owner), SkuID = Eq(sku), IsActive = "= 'Y'", IsGetAll = true });
            Assert.Equal("Bolt", found.Tables[0].Rows[0]["DESCR"]);
            // Lookup by barcode alone returns the SKU.
            Assert.Equal(sku, new CommonMethodBLL(TestData.Pub()).GetSkuByBarcode("BC" + sku).SkuID);
            // Lookup by owner and barcode returns one match.
            Assert.Equal(sku, Assert.Single(new CommonMethodBLL(TestData.Pub()).GetSkuInfosByOwnerIDAndBarCode(owner, "BC" + sku)).SkuID);
            // The alternate passed with the SKU was stored.
            Assert.Equal(alt, ((AlternateSkuInfo)new AlternateSkuBLL(TestData.Pub()).GetDetailInfoListByID(owner, sku)[0]).AltSkuID);

            // UpdateIsActive takes parallel owner and SKU lists plus the new flag.
            bll.UpdateIsActive(new List<string> { owner }, new List<string> { sku }, "N");
            // The flag is read in wh1.SKU and is now "N".
            Assert.Equal("N", TestData.Sql("SELECT IS_ACTIVE FROM wh1.SKU WHERE OWNER_ID = '" + owner + "' AND SKU_ID = '" + sku + "'").Rows[0][0]);

            // DeleteDetail answers with owner and SKU joined by a comma.
            Assert.Equal(owner + "," + sku, bll.DeleteDetail(new List<string> { owner }, new List<string> { sku }, new List<string> { "" }));
            // UNION ALL counts SKU rows and alternate rows together, so zero means both are gone.
            Assert.Equal(0, TestData.Sql("SELECT SKU_ID FROM wh1.SKU WHERE SKU_ID = '" + sku + "' UNION ALL SELECT SKU_ID FROM wh1.ALTERNATE_SKU WHERE SKU_ID = '" + sku + "'").Rows.Count);
        }

        [Fact]
        public void AlternateSkusAreDeletedByTheirAltAndVendorKey()
        {
            string[] setup = SkuSetup();
            string sku = TestData.NewID("SKU"), alt = TestData.NewID("ALT");
            new SkuBLL(TestData.Pub()).InsertDetail(NewSku(setup, sku));
            AlternateSkuBLL bll = new AlternateSkuBLL(TestData.Pub());
            // This alternate also carries a vendor, V1, which becomes part of its delete key.
            bll.InsertDetail(new AlternateSkuInfo { OwnerID = setup[0], SkuID = sku, AltSkuID = alt, VendorID = "V1", PackID = setup[2], CreatedBy = "tester" });
            // The third key part is the alias, a carriage return, then the vendor. The answer
            // echoes owner, SKU and that part joined by commas.
            Assert.Equal(setup[0] + "," + sku + "," + alt + "\rV1", bll.DeleteDetail(new List<string> { setup[0] }, new List<string> { sku }, new List<string> { alt + "\rV1" }));
            // Once the SKU's last alternate is gone, the list reads back as null, not empty.
            Assert.Null(bll.GetDetailInfoListByID(setup[0], sku));
        }

        [Fact]
        public void SkuNeedsTheOwnersRightAKnownPackAndIsUniquePerOwner()
        {
            string[] setup = SkuSetup();
            SkuBLL bll = new SkuBLL(TestData.Pub());
            string sku = TestData.NewID("SKU");
            // The first insert succeeds.
            bll.InsertDetail(NewSku(setup, sku));
            // A second SKU with the same owner and key throws F2210_005 followed by the SKU.
            Assert.StartsWith("F2210_005: " + sku, Assert.ThrowsAny<Exception>(() => bll.InsertDetail(NewSku(setup, sku))).Message);
            SkuInfo noPack = NewSku(setup, TestData.NewID("SKU"));
            noPack.PackID = "NO_PACK";
            // An unknown pack throws F2210_007 followed by the pack.
            Assert.StartsWith("F2210_007: NO_PACK", Assert.ThrowsAny<Exception>(() => bll.InsertDetail(noPack)).Message);
            // The owner right is taken away last, so the two checks above run with it in place.
            TestData.Exec("DELETE FROM sysadm.USER_OWNER WHERE OWNER_ID = '" + setup[0] + "'");
            // Without the right, the insert throws F2210_004 followed by the owner.
            Assert.StartsWith("F2210_004: " + setup[0], Assert.ThrowsAny<Exception>(() => bll.InsertDetail(NewSku(setup, TestData.NewID("SKU")))).Message);
        }

        [Fact]
        public void SkuClassesSubstitutesAndBomsAreKeptPerOwner()
        {
            string[] setup = SkuSetup();
            string owner = setup[0], sku = TestData.NewID("SKU"), part = TestData.NewID("SKU"), cls = TestData.NewID("CL");
            SkuBLL skus = new SkuBLL(TestData.Pub());
            // The second SKU serves as the substitute and BOM component.
            skus.InsertDetail(NewSku(setup, sku));
            skus.InsertDetail(NewSku(setup, part));

            SkuClassBLL classes = new SkuClassBLL(TestData.Pub());
            classes.InsertDetail(new SkuClassInfo { OwnerID = owner, SkuClassID = cls, Descr = "Metal", IsActive = "Y", CreatedBy = "tester" });
            // The class reader takes the class key first and the owner second.
            Assert.Equal("Metal", ((SkuClassInfo)classes.GetDetailInfoByID(cls, owner, null)).Descr);
            // The class query by owner finds one class, since the owner is new.
            Assert.Single(classes.GetDetaiInfolByQueryEntity(new SkuClassQueryEntity { OwnerID = Eq(owner), IsGetAll = true }).Tables[0].Rows);

            SubstituteBLL subs = new SubstituteBLL(TestData.Pub());
            // The substitute maps Qty 1 of the SKU to SubQty 2 of the part.
            subs.InsertDetail(new SubstituteSkuInfo { OwnerID = owner, SkuID = sku, SubstituteSkuID = part, Qty = 1, SubQty = 2, CreatedBy = "tester" });
            // The substitute is read by owner, SKU and substitute key.
            Assert.Equal(2m, ((SubstituteSkuInfo)subs.GetDetailInfoByID(owner, sku, part)).SubQty);

            BomBLL boms = new BomBLL(TestData.Pub());
            // The BOM is inserted with one component line, qty 4.
            boms.InsertDetail(new BomInfo { OwnerID = owner, SkuID = sku, IsActive = "Y", CreatedBy = "tester",
                BomDetailInfo = new List<BomDetailInfo> { new BomDetailInfo { OwnerID = owner, SkuID = sku, ComponentSkuID = part, Qty = 4 } } });
            BomInfo bom = (BomInfo)boms.GetDetailInfoByID(owner, sku, null);
            // Reading the BOM returns that line.
            Assert.Equal(4m, bom.BomDetailInfo[0].Qty);
            // A BOM for an SKU that does not exist throws F2270_003.
            Assert.StartsWith("F2270_003", Assert.ThrowsAny<Exception>(() => boms.InsertDetail(new BomInfo { OwnerID = owner, SkuID = "NO_SKU", CreatedBy = "tester" })).Message);
            // BOMs are deleted by owner and SKU; the third key part is empty.
            boms.DeleteDetail(new List<string> { owner }, new List<string> { sku }, new List<string> { "" });
            // The deleted BOM reads back as null.
            Assert.Null(boms.GetDetailInfoByID(owner, sku, null));
        }

        [Fact]
        public void DeletingABomDeletesItsLines()
        {
            string[] setup = SkuSetup();
            string owner = setup[0], sku = TestData.NewID("SKU"), part = TestData.NewID("SKU");
            new SkuBLL(TestData.Pub()).InsertDetail(NewSku(setup, sku));
            new SkuBLL(TestData.Pub()).InsertDetail(NewSku(setup, part));
            new BomBLL(TestData.Pub()).InsertDetail(new BomInfo { OwnerID = owner, SkuID = sku, IsActive = "Y", CreatedBy = "tester",
                BomDetailInfo = new List<BomDetailInfo> { new BomDetailInfo { OwnerID = owner, SkuID = sku, ComponentSkuID = part, Qty = 4 } } });
            // Only the BOM header is deleted here.
            new BomBLL(TestData.Pub()).DeleteDetail(new List<string> { owner }, new List<string> { sku }, new List<string> { "" });
            // Its lines are gone too: the line list reads back as null.
            Assert.Null(new BomDetailBLL(TestData.Pub()).GetDetailInfoListByID(owner, sku));
        }

        [Fact]
        public void BomComponentLinesAreAddedFoundUpdatedAndDeleted()
        {
            string[] setup = SkuSetup();
            string owner = setup[0], sku = TestData.NewID("SKU"), part = TestData.NewID("SKU"), part2 = TestData.NewID("SKU");
            // Three SKUs: the BOM parent and two components.
            foreach (string id in new[] { sku, part, part2 })
            {
                new SkuBLL(TestData.Pub()).InsertDetail(NewSku(setup, id));
            }
            // The BOM starts with part as its single component.
            new BomBLL(TestData.Pub()).InsertDetail(new BomInfo { OwnerID = owner, SkuID = sku, IsActive = "Y", CreatedBy = "tester",
                BomDetailInfo = new List<BomDetailInfo> { new BomDetailInfo { OwnerID = owner, SkuID = sku, ComponentSkuID = part, Qty = 4 } } });
            BomDetailBLL bll = new BomDetailBLL(TestData.Pub());
            // Builds a line of the same BOM for component c with qty 2.
            Func<string, BomDetailInfo> line = c => new BomDetailInfo { OwnerID = owner, SkuID = sku, ComponentSkuID = c, Qty = 2 };
            // Adding a line answers with its component key.
            Assert.Equal(part2, bll.InsertDetail(line(part2)));
            // Adding the same component again throws F2270_006.
            Assert.StartsWith("F2270_006", Assert.ThrowsAny<Exception>(() => bll.InsertDetail(line(part2))).Message);
            // A component SKU that does not exist throws F2270_005.
            Assert.StartsWith("F2270_005", Assert.ThrowsAny<Exception>(() => bll.InsertDetail(line("NO_SKU"))).Message);

            // The BOM now has two lines: part from the insert and part2.
            Assert.Equal(2, bll.GetDetailInfoListByID(owner, sku).Count);
            // The query on owner, SKU and component finds one line.
            Assert.Single(bll.GetDetaiInfolByQueryEntity(new BomDetailQueryEntity { OwnerID = Eq(owner), SkuID = Eq(sku), ComponentSkuID = Eq(part2), IsGetAll = true }).Tables[0].Rows);
            BomDetailInfo changed = line(part2);
            changed.Qty = 6;
            // UpdateDetail answers with owner, SKU and component joined by " , ".
            Assert.Equal(owner + " , " + sku + " , " + part2, bll.UpdateDetail(changed));
            // GetDetailInfoByID returns the BOM's line list here, so the part2 line is found in
            // it; its qty went from 2 to 6.
            Assert.Equal(6m, ((List<BomDetailInfo>)bll.GetDetailInfoByID(owner, sku, null)).Find(d => d.ComponentSkuID == part2).Qty);
            // Delete answers with the same " , " joined key.
            Assert.Equal(owner + " , " + sku + " , " + part2, bll.DeleteDetail(new List<string> { owner }, new List<string> { sku }, new List<string> { part2 }));
            // Only the original part line remains.
            Assert.Equal(part, ((BomDetailInfo)Assert.Single(bll.GetDetailInfoListByID(owner, sku))).ComponentSkuID);
        }
        #endregion
        #region 公共方法
        [Fact]
        public void DropDownListsShowActiveCodesPackUnitsTemplatesRulesAndWarehouses()
        {
            string type = TestData.NewID("SC"), each = TestData.NewID("U"), cs = TestData.NewID("U"), pack = TestData.NewID("PK"), lot = TestData.NewID("LOT"), rule = TestData.NewID("CC");
            // The code type has one active and one inactive code.
            new SysCodeBLL(TestData.Pub()).Insert(new SysCodeInfo { SysCodeType = type, Description = "Colours", CreatedBy = "tester", SysCodeDetailInfo = new List<SysCodeDetailInfo> {
                new SysCodeDetailInfo { SysCodeType = type, SysCode = "RED", Description = "Red", SeqNo = 1, IsActive = "Y", CreatedBy = "tester" },
                new SysCodeDetailInfo { SysCodeType = type, SysCode = "OLD", Description = "Old", SeqNo = 2, IsActive = "N", CreatedBy = "tester" } } });
            new UomBLL(TestData.Pub()).Insert(new UomInfo { UomID = each, UomDescr = "Each", CreatedBy = "tester" });
            new UomBLL(TestData.Pub()).Insert(new UomInfo { UomID = cs, UomDescr = "Case", CreatedBy = "tester" });
            // The pack has level 1 in the first unit with qty 1 and level 3 in the second unit
            // with CaseCnt 12.
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = each, Qty = 1, PackUom3 = cs, CaseCnt = 12, CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, Description = "Dated", CreatedBy = "tester" });
            new CycleCountRuleBLL(TestData.Pub()).Insert(new CycleCountRuleInfo { CcAdjRuleID = rule, Descr = "gain", IsActive = "Y", CreatedBy = "tester" });

            CommonMethodBLL bll = new CommonMethodBLL(TestData.Pub());
            // The list holds only active codes, so just RED appears, read for culture "en-US".
            SysCode4DDL code = Assert.Single(bll.GetSysCodeForDropDownList(type, "en-US"));
            Assert.Equal("RED/Red", code.SysCodeValue + "/" + code.SysCodeText);
            List<UomList> uoms = bll.GetUomListByPackID(pack);
            // Units come in pack-level order with their quantities: the first unit with 1, then
            // the second unit with 12.
            Assert.Equal(new[] { each + "/Each/1", cs + "/Case/12" }, uoms.ConvertAll(u => u.UomID + "/" + u.UomDescr + "/" + u.UomQty));
            Assert.Contains(bll.GetLotTemplate4Select(), t => t.LotTemplateID == lot && t.Description == "Dated");
            Assert.Contains(bll.GetCycleCountRule4Select(), r => r.CC_ADJ_RULE_ID == rule && r.DESCR == "gain");
            // The warehouse list includes wh1 with its description.
            Assert.Contains(bll.GetWareHouseName4Select(), w => w.DbLoginID == "wh1" && w.WhDbDesc == "Warehouse 1");
            // "PACK" lists pack keys as drop-down values.
            Assert.Contains(bll.GetBaseInfoForDDLSource("PACK"), c => c.SysCodeValue == pack);
            // The code-type list pairs each type with its description.
            Assert.Contains(bll.GetSysCode4DDL(), c => c.SysCodeValue == type && c.SysCodeText == "Colours");
            // The same fresh key is reused as a receipt validation key, and below as a carton
            // group, since they are separate tables.
            new ReceiptValidationBLL(TestData.Pub()).Insert(new ReceiptValidationInfo { ReceiptValidationID = rule, IsActive = "Y", CreatedBy = "tester" });
            Assert.Contains(bll.GetReceiptValidation4Select(), r => r.ReceiptValidationID == rule);
            // GetRules4Select takes the rule table's name and lists its keys.
            Assert.Contains(bll.GetRules4Select("RECEIPT_VALIDATION"), r => r.RuleID == rule);
            // The carton is inserted with the reused key as its group and no carton key.
            new CartonBLL(TestData.Pub()).Insert(new CartonInfo { CartonGroup = rule, CreatedBy = "tester" });
            Assert.Contains(bll.GetCartonGroup4Select(), g => g.CartonGroup == rule);
            // The DIGITS_NO preference has a value "2" in its list.
            Assert.Contains(bll.GetPreferenceValueByID("DIGITS_NO"), v => v.PreferenceValue == "2");
            // The field list of UOM includes UOM_DESCR.
            Assert.Contains(bll.GetFieldNameByTableName("UOM"), f => f.FieldName == "UOM_DESCR");
            // SqlQuery runs the given SQL text and returns a DataSet; the query entity here only
            // sets IsGetAll.
            Assert.Equal(cs, bll.SqlQuery("SELECT UOM_ID FROM wh1.UOM WHERE UOM_DESCR = 'Case' AND UOM_ID = '" + cs + "'", new UomQueryEntity { IsGetAll = true }).Tables[0].Rows[0][0]);
            // SqlAnalyse returns text, and for this query it contains "Scan".
            Assert.Contains("Scan", bll.SqlAnalyse("SELECT * FROM wh1.UOM"));
        }

        [Fact]
        public void ContractsAreAuditedPrintsReleasedPicksTracedAndGridviewsAndSettingsRead()
        {
            CommonMethodBLL bll = new CommonMethodBLL(TestData.Pub());
            string owner = TestData.NewID("O");
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            // The contract insert returns the key it generated.
            string contract = new ContractBLL(TestData.Pub()).Insert(new ContractInfo { OwnerID = owner, CreatedBy = "tester" });
            // Auditing a list with an unknown key answers with only the contract that exists.
            Assert.Equal(contract, bll.AuditContractByContractID(new List<string> { contract, "NO_CONTRACT" }, "Y"));
            // The contract now matches IsAudit = 'Y'.
            Assert.Single(new ContractBLL(TestData.Pub()).GetInfoByQueryEntity(new ContractQueryEntity { ContractID = Eq(contract), IsAudit = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            string doc = TestData.NewID("D");
            // One print entry keyed by type PICK and the same fresh value as document and line.
            List<PrintControlInfo> prints = new List<PrintControlInfo> { new PrintControlInfo { PrintType = "PICK", DocID = doc, DocLineID = doc } };
            bll.SavePrintControl(prints);
            // Releasing answers with the document key.
            Assert.Equal(doc, bll.ReleasePrintControl(prints));
            // After release the entry's IS_PRINTED is "N".
            Assert.Equal("N", TestData.Sql("SELECT IS_PRINTED FROM wh1.PRINT_CONTROL WHERE DOC_LINE_ID = '" + doc + "'").Rows[0][0]);
            // A second release answers with nothing.
            Assert.Equal("", bll.ReleasePrintControl(prints));

            TestData.Exec("INSERT INTO wh1.PICK_DETAIL (PICK_DETAIL_ID, ORDER_ID, ORDER_LINE_ID) VALUES ('" + doc + "', 'SO" + doc + "', 3)");
            // Each pick detail maps to order/line, and the unknown pick adds no entry.
            Assert.Equal(new List<string> { "SO" + doc + "/3" }, bll.GetOrderIDLineIDByPickDetailID(new List<string> { doc, "NO_PICK" }));

            // The default column row, with the table's own column name GIRDVIEW_ID.
            TestData.Exec("INSERT INTO wh1.INIT_GRIDVIEW (FUNCTION_ID, GIRDVIEW_ID, COLUMN_NAME) VALUES ('" + doc + "', 'GV1', 'SKU_ID')");
            // Without user settings the default row is shown.
            Assert.Equal("SKU_ID", Assert.Single(bll.GetShowGridviewInfo(doc, "GV1").Tables[0].Rows.Cast())["COLUMN_NAME"]);
            // A user setting is saved for the same function and grid.
            bll.InsertCustGridviewInfos(new List<CustGridviewInfo> { new CustGridviewInfo { FunctionID = doc, GirdviewID = "GV1" } });
            // Now a single row for the test user is shown, not the default one.
            Assert.Equal("tester", Assert.Single(bll.GetShowGridviewInfo(doc, "GV1").Tables[0].Rows.Cast())["USER_ID"]);

            TestData.Exec("INSERT INTO sysadm.APP_SETTING (APP_SETTING_ID, VALUE) VALUES ('" + doc + "', 'on')");
            // The settings list includes the row written directly.
            Assert.Contains(bll.GetAllAppSettingInfo(), a => a.AppSettingID == doc && a.Value == "on");
        }

        [Fact]
        public void StockLookupsFindTheAvailableQuantityTemplateSkuAndReceipt()
        {
            string[] setup = SkuSetup(), stock = Received(setup, 10);
            string owner = setup[0], sku = stock[0];
            CommonMethodBLL bll = new CommonMethodBLL(TestData.Pub());
            // Three of the ten received units are allocated directly in the stock table.
            TestData.Exec("UPDATE wh1.INV_LOT_LOC_LPN SET ALLOCATED_QTY = 3 WHERE SKU_ID = '" + sku + "'");
            // Available quantity is stock minus allocation: 10 - 3 = 7.
            Assert.Equal(7m, bll.GetAvailableQty(owner, sku));
            // The owner is new, so its first stock row is this SKU.
            DataRow aged = bll.GetInvSkuQtyByOwnerID(owner).Tables[0].Rows[0];
            Assert.Equal(sku, aged["SKU_ID"]);
            // The stock total stays 10; the allocation does not reduce it.
            Assert.Equal(10m, Convert.ToDecimal(aged["QTY"]));
            // The visual location query by location, SKU and owner returns the setup location.
            Assert.Equal(setup[1], Assert.Single(bll.GetAllVisualLocationInfo(new VisualLocationQueryEntity { Loc = setup[1], SkuID = sku, OwnerID = owner })).Loc);
            // At GLOBAL the owners authorized for the test user include the setup owner, granted
            // in SkuSetup.
            PubParasInfo global = TestData.Pub();
            global.CurrentWH = "GLOBAL";
            Assert.Contains(new CommonMethodBLL(global).GetAuthorizedOwnerByUserID("tester"), o => o.OwnerID == owner);
            // The attribute reader takes SKU then owner and gives the SKU's lot template.
            Assert.Equal(setup[3], bll.GetAttributeInfoBySkuID(sku, owner).LotTemplateID);
            // The SKU is found through the owners the user holds a right to.
            Assert.Equal(owner, bll.GetSkuInfoByUserOwner(sku, "tester").OwnerID);
            // For a user without rights the result is null.
            Assert.Null(bll.GetSkuInfoByUserOwner(sku, "nobody"));
            // The search key is only the first eight characters of the SKU, and the SKU is still
            // among the rows.
            DataTable found = bll.SearchDataByKey(sku.Substring(0, 8), owner, "SKU").Tables[0];
            Assert.Contains(found.Rows.Cast(), r => (string)r["SKU_ID"] == sku);

            // The lot key of the received stock.
            string lot = (string)TestData.Sql("SELECT LOT FROM wh1.INV_LOT_LOC_LPN WHERE SKU_ID = '" + sku + "'").Rows[0][0];
            // With full stock coordinates, RECEIPT returns one related document: the receipt that
            // brought the stock in.
            DataTable orders = bll.GetRelatedOrders("RECEIPT", sku, owner, lot, setup[1], stock[2]).Tables[0];
            Assert.Single(orders.Rows);
            Assert.Equal(stock[1], orders.Rows[0]["ORDER_ID"]);
            // The same coordinates have no shipping document.
            Assert.Empty(bll.GetRelatedOrders("SHIPPING", sku, owner, lot, setup[1], stock[2]).Tables[0].Rows);

            // The paged query returns the rows in its second table.
            DataSet lines = new ReceiptDetailBLL(TestData.Pub()).GetReceiptDetailInfoByPagerQueryEntity(new ReceiptDetailQueryEntity { ReceiptID = stock[1], IsGetAll = true });
            // LineID is read there as the string "1".
            Assert.Equal("1", lines.Tables[1].Rows[0]["LineID"]);
        }

        [Fact]
        public void ReceiptAndOrderFieldsAreUpdatedByDocumentType()
        {
            // Only the owner of the setup is needed, for the receipt.
            string owner = SkuSetup()[0];
            string receipt = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = owner, Status = "New", IsActive = "Y", CreatedBy = "tester" });
            CommonMethodBLL bll = new CommonMethodBLL(TestData.Pub());
            // For RECEIPT each update answers with 1 here.
            Assert.Equal(1, bll.UpdateExternOrderID("RECEIPT", receipt, "EXT1"));
            // The values go to the external receipt ID, core release ID and work order, as the
            // read-back shows.
            Assert.Equal(1, bll.UpdateDeclarations("RECEIPT", receipt, "EXT1", "CR1", "WO1"));
            // UpdateUDF under "ASN" answers with the receipt key and stores Udf1 and Remark.
            Assert.Equal(receipt, bll.UpdateUDF(receipt, new UDFInfo { Udf1 = "U1", Remark = "checked" }, "ASN"));
            // The single-field update under "ASN" sets UDF2.
            Assert.Equal(1, bll.UpdateASNAndSOSingleField("ASN", receipt, "UDF2", "U2"));
            ReceiptInfo read = new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(receipt);
            // All five updates land on the same receipt.
            Assert.Equal("EXT1/CR1/WO1/U1/U2/checked", string.Join("/", read.ExternalReceiptID, read.CoreReleaseID, read.WorkOrder, read.Udf1, read.Udf2, read.Remark));

            string order = TestData.NewID("SO");
            // The order is written directly with external ID E0.
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS, EXTERN_ORDER_ID) VALUES ('" + order + "', '" + owner + "', 'Standard', 'New', 'E0')");
            // For SHIPPING the work order is passed as null, and the core release ID is set.
            Assert.Equal(1, bll.UpdateDeclarations("SHIPPING", order, "E0", "CR2", null));
            // The external order ID then changes from E0 to E9.
            Assert.Equal(1, bll.UpdateExternOrderID("SHIPPING", order, "E9"));
            Assert.Equal(1, bll.UpdateASNAndSOSingleField("SHIPPING", order, "UDF3", "U3"));
            DataRow row = TestData.Sql("SELECT EXTERN_ORDER_ID, CORE_RELEASE_ID, UDF3 FROM wh1.ORDERS WHERE ORDER_ID = '" + order + "'").Rows[0];
            // The external ID shows E9, the later of the two updates.
            Assert.Equal("E9/CR2/U3", string.Join("/", row[0], row[1], row[2]));
        }
        #endregion
        #region 批属性代码、日历组、配送范围、人力资源
        [Fact]
        public void LotAttributeCodesAreKeptPerGroupAndUnique()
        {
            string group = TestData.NewID("G");
            LotAttributeCodeBLL bll = new LotAttributeCodeBLL(TestData.Pub());
            bll.InsertDetail(new LotAttributeCodeInfo { GroupID = group, CodeID = "A", Descr = "Grade A", IsActive = "Y", CreatedBy = "tester" });
            bll.InsertDetail(new LotAttributeCodeInfo { GroupID = group, CodeID = "B", Descr = "Grade B", IsActive = "Y", CreatedBy = "tester" });
            // A null second key lists both codes of the group.
            Assert.Equal(2, bll.GetDetailInfoListByID(group, null).Count);
            CommonMethodBLL common = new CommonMethodBLL(TestData.Pub());
            // The codes come back in order A, B.
            Assert.Equal(new[] { "A", "B" }, common.GetLotAttributCodeByGroupID(group).ConvertAll(c => c.CodeID).ToArray());
            // The group appears among the groups offered to lot templates.
            Assert.Contains(group, common.GetLotAttributeCode4LotTemplate());
            Assert.Equal("Grade B", ((LotAttributeCodeInfo)bll.GetDetailInfoByID(group, "B", null)).Descr);
            // A duplicate group and code throws F2610_001 followed by group, A.
            Assert.StartsWith("F2610_001: " + group + ", A", Assert.ThrowsAny<Exception>(() => bll.InsertDetail(new LotAttributeCodeInfo { GroupID = group, CodeID = "A" })).Message);
            // Deleting by group and code; the third part is empty.
            bll.DeleteDetail(new List<string> { group }, new List<string> { "A" }, new List<string> { "" });
            // Only code B remains.
            Assert.Single(bll.GetDetaiInfolByQueryEntity(new LotAttributeCodeQueryEntity { GroupID = Eq(group), IsGetAll = true }).Tables[0].Rows);
        }

        [Fact]
        public void CalendarGroupsAreInsertedWithTheirLines()
        {
            string id = TestData.NewID("CG");
            CalendarGroupBLL bll = new CalendarGroupBLL(TestData.Pub());
            CalendarGroupInfo group = new CalendarGroupInfo { CalendarGroupID = id, CreatedBy = "tester", CalendarGroupDetailInfos = new List<CalendarGroupDetailInfo> {
                new CalendarGroupDetailInfo { LineID = 10, RateID = "R1", StartTime = new DateTime(2024, 1, 1), EndTime = new DateTime(2024, 12, 31) } } };
            // Insert answers with the group key.
            Assert.Equal(id, bll.Insert(group));
            CalendarGroupInfo read = (CalendarGroupInfo)bll.GetInfoByID(id);
            // Reading the group includes its lines.
            Assert.Equal("R1", read.CalendarGroupDetailInfos[0].RateID);
            Assert.Single(bll.GetInfoByQueryEntity(new CalendarGroupQueryEntity { CalendarGroupID = Eq(id), IsGetAll = true }).Tables[0].Rows);

            CalendarGroupDetailBLL lines = new CalendarGroupDetailBLL(TestData.Pub());
            // Lines are read by group and line ID given as the string "10".
            Assert.Equal(new DateTime(2024, 12, 31), ((CalendarGroupDetailInfo)lines.GetDetailInfoByID(id, "10", null)).EndTime);
            // The only line is deleted.
            lines.DeleteDetail(new List<string> { id }, new List<string> { "10" }, new List<string> { "" });
            // The group's line list now reads back as null.
            Assert.Null(lines.GetDetailInfoListByID(id, null));
        }

        [Fact]
        public void CalendarGroupsInUseByATariffStayAndLinesNeedAKnownRate()
        {
            string used = TestData.NewID("CG"), free = TestData.NewID("CG"), tariff = TestData.NewID("TF"), rate = TestData.NewID("RT");
            CalendarGroupBLL groups = new CalendarGroupBLL(TestData.Pub());
            groups.Insert(new CalendarGroupInfo { CalendarGroupID = used, CreatedBy = "tester" });
            groups.Insert(new CalendarGroupInfo { CalendarGroupID = free, CreatedBy = "tester" });
            // A tariff of type CalendarGroup points at the used group through TypeCode.
            new TariffBLL(TestData.Pub()).Insert(new TariffInfo { TariffID = tariff, TariffType = "CalendarGroup", TypeCode = used, CreatedBy = "tester" });
            // Deleting a group that a tariff uses throws F9140_005 followed by the tariff key.
            Assert.StartsWith("F9140_005: " + tariff, Assert.ThrowsAny<Exception>(() => groups.Delete(new List<string> { used })).Message);

            CalendarGroupDetailBLL lines = new CalendarGroupDetailBLL(TestData.Pub());
            // A line with an unknown rate throws F9190_001 followed by the rate.
            Assert.StartsWith("F9190_001: NO_RATE", Assert.ThrowsAny<Exception>(() => lines.InsertDetail(new CalendarGroupDetailInfo { CalendarGroupID = free, LineID = 10, RateID = "NO_RATE", CreatedBy = "tester" })).Message);
            new RateBLL(TestData.Pub()).Insert(new RateInfo { RateID = rate, RateName = "Holiday", IsActive = "Y", CreatedBy = "tester" });
            // With the rate in place the line is stored, and the answer is its line ID as the
            // string "20".
            Assert.Equal("20", lines.InsertDetail(new CalendarGroupDetailInfo { CalendarGroupID = free, LineID = 20, RateID = rate, StartTime = new DateTime(2024, 5, 1), EndTime = new DateTime(2024, 5, 3), CreatedBy = "tester" }));
            Assert.Equal(rate, ((CalendarGroupDetailInfo)Assert.Single(lines.GetDetailInfoListByID(free, null))).RateID);

            // The unused group is deleted and its key returned.
            Assert.Equal(free, groups.Delete(new List<string> { free }));
            Assert.Null(groups.GetInfoByID(free));
            // Its lines went with it.
            Assert.Equal(0, TestData.Sql("SELECT 1 FROM wh1.CALENDAR_GROUP_DETAIL WHERE CALENDAR_GROUP_ID = '" + free + "'").Rows.Count);
            // The used group still exists after the refused delete.
            Assert.NotNull(groups.GetInfoByID(used));
        }

        [Fact]
        public void DistributionRangesAreImportedFoundByCarrierAndDeleted()
        {
            // A vendor key serves as the carrier of the range.
            string carrier = TestData.NewID("V");
            new VendorBLL(TestData.Pub()).Insert(new VendorInfo { VendorID = carrier, CreatedBy = "tester" });
            DistributionRangeBLL bll = new DistributionRangeBLL(TestData.Pub());
            // Headers: province, city, district, carrier and first-weight price.
            bll.DistributionRangeImportByData(new[] { new[] { "省份", "城市", "区县", "承运商", "首重价格" }, new[] { "浙江", "杭州", "西湖", carrier, "8" } });
            DataTable found = bll.GetInfoByQueryEntity(new DistributionRangeQueryEntity { CarrierID = Eq(carrier), IsGetAll = true }).Tables[0];
            // Ranges are keyed by the generated ROW_ID, read from the query by carrier.
            string rowID = found.Rows[0]["ROW_ID"].ToString();
            DistributionRangeInfo info = (DistributionRangeInfo)bll.GetInfoByID(rowID);
            // The price cell "8" becomes a decimal 8.
            Assert.Equal(8m, info.InitialWeightPrice);
            info.InitialWeightPrice = 9;
            // Changing the price through Update is read back as 9.
            bll.Update(info);
            Assert.Equal(9m, ((DistributionRangeInfo)bll.GetInfoByID(rowID)).InitialWeightPrice);
            bll.Delete(new List<string> { rowID });
            // The deleted range reads back as null.
            Assert.Null(bll.GetInfoByID(rowID));
        }

        [Fact]
        public void ManPowerIsRecordedPerOrderAndUpdatedInPlace()
        {
            string order = TestData.NewID("ORD");
            ManPowerResourceBLL bll = new ManPowerResourceBLL(TestData.Pub());
            // Insert answers with the order key.
            Assert.Equal(order, bll.Insert(new ManPowerResourceInfo { OrderID = order, OrderType = "Receipt", StoreMan = "Li", CreatedBy = "tester" }));
            // An update with the same order and type replaces the store man.
            Assert.Equal(order, bll.Update(new ManPowerResourceInfo { OrderID = order, OrderType = "Receipt", StoreMan = "Wang", CreatedBy = "tester" }));
            // Records are read by type and order joined with ";".
            Assert.Equal("Wang", ((ManPowerResourceInfo)bll.GetInfoByID("Receipt;" + order)).StoreMan);
            bll.Delete(new List<string> { "Receipt;" + order });
            // After deletion by the same joined key the record reads as null.
            Assert.Null(bll.GetInfoByID("Receipt;" + order));
        }
        #endregion
    }
}
