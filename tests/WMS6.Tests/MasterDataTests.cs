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
            string inserted = bll.Insert(entity);
            Assert.Equal(id ?? inserted, inserted);
            id = inserted;
            T read = (T)bll.GetInfoByID(id);
            Assert.NotNull(read);
            Assert.Single(bll.GetInfoByQueryEntity(query(id)).Tables[0].Rows);
            Assert.True(bll.GetAllInfo().Tables[0].Rows.Count > 0);
            change(read);
            Assert.Equal(id, bll.Update(read));
            read = (T)bll.GetInfoByID(id);
            T expected = (T)Activator.CreateInstance(typeof(T));
            change(expected);
            Assert.Equal(changed(expected), changed(read));
            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
        }

        private static string Eq(string id)
        {
            return "= '" + id + "'";
        }

        #region 库区、区域、库位
        [Fact]
        public void ZonesAreMaintained()
        {
            string id = TestData.NewID("Z");
            Crud(new ZoneBLL(TestData.Pub()), new ZoneInfo { ZoneID = id, CreatedBy = "tester" }, id,
                q => new ZoneQueryEntity { ZoneID = Eq(q), IsActive = "= 'Y'", IsGetAll = true }, z => z.UpdatedBy = "other", z => z.UpdatedBy);
        }

        [Fact]
        public void LocSitesAreMaintained()
        {
            string id = TestData.NewID("S");
            Crud(new LocSiteBLL(TestData.Pub()), new LocSiteInfo { LocSiteID = id, CreatedBy = "tester" }, id,
                q => new LocSiteQueryEntity { LocSiteID = Eq(q), IsGetAll = true }, s => s.UpdatedBy = "other", s => s.UpdatedBy);
        }

        [Fact]
        public void PortsAreMaintained()
        {
            string id = TestData.NewID("P");
            Crud(new PortBLL(TestData.Pub()), new PortInfo { PortID = id, PortName = "Quay", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new PortQueryEntity { PortID = Eq(q), IsGetAll = true }, p => p.PortName = "Dock", p => p.PortName);
        }

        [Fact]
        public void WorkClassesAreMaintained()
        {
            string id = TestData.NewID("W");
            Crud(new WorkClassBLL(TestData.Pub()), new WorkClassInfo { WorkClassID = id, Descr = "Day", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new WorkClassQueryEntity { WorkClassID = Eq(q), IsGetAll = true }, w => w.Descr = "Night", w => w.Descr);
        }

        [Fact]
        public void EquipmentProfilesAreMaintained()
        {
            string id = TestData.NewID("E");
            Crud(new EquipmentProfileBLL(TestData.Pub()), new EquipmentProfileInfo { EquipmentProfileID = id, Descr = "Forklift", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new EquipmentProfileQueryEntity { EquipmentProfileID = Eq(q), IsGetAll = true }, e => e.Descr = "Reach", e => e.Descr);
        }

        [Fact]
        public void EquipmentTypesAreMaintained()
        {
            string id = TestData.NewID("T");
            Crud(new EquipmentTypeBLL(TestData.Pub()), new EquipmentTypeInfo { EquipmentTypeID = id, CreatedBy = "tester" }, id,
                q => new EquipmentTypeQueryEntity { EquipmentTypeID = Eq(q), IsGetAll = true }, e => e.UpdatedBy = "other", e => e.UpdatedBy);
        }

        [Fact]
        public void LocationTemplatesAreMaintained()
        {
            string id = TestData.NewID("LT");
            Crud(new LocationTemplateBLL(TestData.Pub()), new LocationTemplateInfo { LocTemplateID = id, Field1Desc = "Aisle", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new LocationTemplateQueryEntity { LocTemplateID = Eq(q), IsGetAll = true }, t => t.Field1Desc = "Row", t => t.Field1Desc);
        }

        [Fact]
        public void LotTemplatesAreMaintained()
        {
            string id = TestData.NewID("LOT");
            Crud(new LotTemplateBLL(TestData.Pub()), new LotTemplateInfo { LotTemplateID = id, Description = "Std", IsActive = "Y", CreatedBy = "tester" }, id,
                q => new LotTemplateQueryEntity { LotTemplateID = Eq(q), IsGetAll = true }, t => t.Description = "Dated", t => t.Description);
        }

        [Fact]
        public void PacksAreMaintained()
        {
            string id = TestData.NewID("PK");
            Crud(new PackBLL(TestData.Pub()), new PackInfo { PackID = id, Description = "Each", PackUom1 = "EA", Qty = 1, IsActive = "Y", CreatedBy = "tester" }, id,
                q => new PackQueryEntity { PackID = Eq(q), IsGetAll = true }, p => p.Description = "Case", p => p.Description);
        }

        [Fact]
        public void CartonsAreMaintained()
        {
            Crud(new CartonBLL(TestData.Pub()), new CartonInfo(), null,
                q => new CartonQueryEntity { CartonID = Eq(q), IsGetAll = true }, c => c.UpdatedBy = "other", c => c.UpdatedBy);
        }
        #endregion
    }
}
