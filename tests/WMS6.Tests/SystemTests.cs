/*
 * Integration tests for the system-administration business classes, run against a live database
 * through the TestData helpers. They cover warehouse configs, users with their permissions and
 * roles, preferences, settings and code tables, registration, logs and audit rows, messages,
 * e-mail, domains, departments, employees, filters, attachments, grid views and print control.
 * Each test makes its own keys with TestData.NewID and drives the BLL under test. It then checks
 * the result through the same BLL or with raw SQL via Count and TestData.Sql. Most BLLs get
 * TestData.Pub(), and their rows are read back from the wh1 schema; role and partner work for the
 * global schema goes through Global() instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using WMS6.BLL;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using Xunit;

namespace WMS6.Tests
{
    /// <summary>
    /// The system jobs: warehouses, users and rights, settings, codes, logs, messages, filters,
    /// attachments and the registration check.
    /// </summary>
    public class SystemTests
    {
        /// <summary>
        /// Counts the rows of a FROM clause that may carry its own WHERE, and returns the scalar
        /// from the first cell of the result. For example, Count("sysadm.USER_MST WHERE USER_ID =
        /// 'X'") runs SELECT COUNT(*) FROM sysadm.USER_MST WHERE USER_ID = 'X'. Because the
        /// database is shared between tests, callers mostly filter on their own fresh keys rather
        /// than trusting totals.
        /// </summary>
        private static int Count(string sql)
        {
            return Convert.ToInt32(TestData.Sql("SELECT COUNT(*) FROM " + sql).Rows[0][0]);
        }

        #region Warehouses, users and rights

        /// <summary>
        /// Roles live in the global schema: their screens run in warehouse GLOBAL.
        /// </summary>
        private static PubParasInfo Global()
        {
            // Starts from the usual test parameters and changes only the current warehouse, so the
            // user and all other fields stay as TestData.Pub() gives them.
            PubParasInfo pub = TestData.Pub();
            pub.CurrentWH = ConstUtils.CONST_GLOBAL_SETTING;
            return pub;
        }

        /// <summary>
        /// Round-trips a DB_CONFIG row keyed by its name. The new row's numeric id must come after
        /// 11, which the permissions test ties to WH1. The row can also be found again by its
        /// lowercased login id. Update returns the name, and after Delete the lookup by id returns
        /// null instead of a row.
        /// </summary>
        [Fact]
        public void WarehousesAreListedAddedUpdatedAndDeleted()
        {
            DbConfigBLL bll = new DbConfigBLL();
            string name = TestData.NewID("W");
            Assert.Equal(name, bll.Insert(new DbConfigInfo { WhDbName = name, WhDbDesc = "Test", DbLoginID = name.ToLower(), CreatedBy = "tester" }));
            DbConfigInfo read = (DbConfigInfo)bll.GetInfoByID(name);
            Assert.True(read.WhDbID > 11);
            Assert.Equal(name, ((DbConfigInfo)bll.GetDbConfigByDbLoginID(name.ToLower())).WhDbName);
            Assert.Equal("WH1", ((DbConfigInfo)bll.GetInfoByID("WH1")).WhDbName);

            read.WhDbDesc = "Changed";
            Assert.Equal(name, bll.Update(read));
            // Query entity fields are raw condition fragments, each holding its own operator and
            // quoted literal, such as "= 'W…'" and "= 'Y'". That is why the name is wrapped in
            // quotes here instead of passed bare.
            DataSet found = bll.GetInfoByQueryEntity(new DbConfigQueryEntity { WhDbName = "= '" + name + "'", IsActive = "= 'Y'", IsGetAll = true });
            Assert.Equal("Changed", found.Tables[0].Rows[0]["WH_DB_DESC"]);
            // At least three warehouse rows are expected, counting the GLOBAL and WH1 rows that
            // the role test reads back plus the one just added.
            Assert.True(bll.GetAllInfo().Tables[0].Rows.Count >= 3);

            Assert.Equal(name, bll.Delete(new List<string> { name }));
            Assert.Null(bll.GetInfoByID(name));
        }

        /// <summary>
        /// Builds a user with a plain password and MaxUsers at int.MaxValue, so the count of
        /// existing users can never reach the limit and the insert is not refused for size; the
        /// limit test lowers MaxUsers on purpose.
        /// </summary>
        private static UserMstInfo NewUser(string id)
        {
            return new UserMstInfo { UserID = id, Passwd = "secret", CreatedBy = "tester", MaxUsers = int.MaxValue };
        }

        /// <summary>
        /// Checks that the stored password differs from the text given while GetInfoByID hands back
        /// the plain text. Update with a new password is read back the same way, so the BLL
        /// converts on both write and read.
        /// </summary>
        [Fact]
        public void UsersAreAddedWithEncryptedPasswordsReadUpdatedAndDeleted()
        {
            UserMstBLL bll = new UserMstBLL(TestData.Pub());
            string id = TestData.NewID("US");
            Assert.Equal(id, bll.Insert(NewUser(id)));
            // Reads PASSWD straight from the table, bypassing the BLL, so the comparison sees the
            // stored form rather than the one GetInfoByID returns.
            Assert.NotEqual("secret", TestData.Sql("SELECT PASSWD FROM sysadm.USER_MST WHERE USER_ID = '" + id + "'").Rows[0][0]);

            UserMstInfo read = (UserMstInfo)bll.GetInfoByID(id);
            Assert.Equal("secret", read.Passwd);
            read.Passwd = "other";
            read.UserName = "Han Meimei";
            read.Email = id + "@example.org";
            Assert.Equal(id, bll.Update(read));
            Assert.Equal("other", ((UserMstInfo)bll.GetInfoByID(id)).Passwd);
            // Exactly one row must match the id, the new name and a LIKE pattern on the e-mail
            // prefix, which shows that Update wrote both name and e-mail and not only the
            // password.
            Assert.Single(bll.GetInfoByQueryEntity(new UserMstQueryEntity { UserID = "= '" + id + "'", UserName = "= 'Han Meimei'", Email = "LIKE '" + id + "@%'", IsGetAll = true }).Tables[0].Rows);

            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void UserLimitAndDuplicateUserAreRefused()
        {
            UserMstBLL bll = new UserMstBLL(TestData.Pub());
            string id = TestData.NewID("US");
            UserMstInfo limited = NewUser(id);
            // A limit equal to the current row count makes this user one too many: with, say, 40
            // users and MaxUsers 40 the insert must throw, and the next line checks that no row
            // for the id was left behind.
            limited.MaxUsers = Count("sysadm.USER_MST");
            Assert.ThrowsAny<Exception>(() => bll.Insert(limited));
            Assert.Equal(0, Count("sysadm.USER_MST WHERE USER_ID = '" + id + "'"));

            bll.Insert(NewUser(id));
            // The second insert of the same id fails with a message that starts with the code
            // F1200_001 and includes the id, so callers can show which user clashed.
            Exception ex = Assert.ThrowsAny<Exception>(() => bll.Insert(NewUser(id)));
            Assert.StartsWith("F1200_001", ex.Message);
            Assert.Contains(id, ex.Message);
        }

        /// <summary>
        /// Saves every kind of grant for one user in a single Update, then checks how GetInfoByID
        /// splits each kind into authorized and unauthorized lists. The user record is read
        /// afterwards to see that the IsDefault entries became the user's current warehouse, owner
        /// and customer. Delete must also clear the USER_WH rows.
        /// </summary>
        [Fact]
        public void PermissionsAreSavedReadBackAndCleared()
        {
            string user = TestData.NewID("US");
            string role = TestData.NewID("R");
            new UserMstBLL(TestData.Pub()).Insert(NewUser(user));
            // The role goes through Global() because roles live in the global schema; a role made
            // under WH1 would not be the one the user is linked to.
            new RoleBLL(Global()).Insert(new RoleInfo { RoleID = role, RoleName = "Clerk", CreatedBy = "tester" });

            UserPermissionsBLL bll = new UserPermissionsBLL(TestData.Pub());
            UserPermissionsInfo p = new UserPermissionsInfo
            {
                UserID = user,
                UserRoleInfo = new List<UserRoleInfo> { new UserRoleInfo { RoleID = role } },
                AuthorizedWH = new List<DbConfigInfo> { new DbConfigInfo { WhDbID = 11, IsDefault = "Y" } },
                UnauthorizedWH = new List<DbConfigInfo>(),
                AuthorizedOwner = new List<OwnerInfo> { new OwnerInfo { OwnerID = "O1", IsDefault = "Y" } },
                UnauthorizedOwner = new List<OwnerInfo>(),
                AuthorizedCustomer = new List<UserCustomerInfo> { new UserCustomerInfo { CustomerID = "C1", IsDefault = "Y" } },
                UnauthorizedCustomer = new List<UserCustomerInfo>(),
                AuthorizedBillingEntity = new List<UserBillingentityInfo> { new UserBillingentityInfo { BillingentityID = "B1" } },
                UnauthorizedBillingEntity = new List<UserBillingentityInfo>(),
                AuthorizedCarrier = new List<UserCarrierInfo> { new UserCarrierInfo { CarrierID = "CA1" } },
                UnauthorizedCarrier = new List<UserCarrierInfo>(),
                AuthorizedVendor = new List<UserVendorInfo> { new UserVendorInfo { VendorID = "V1" } },
                UnauthorizedVendor = new List<UserVendorInfo>()
            };
            Assert.Equal(user, bll.Update(p));
            // The five partners are created only after the save, so they were never granted and
            // can only appear on the unauthorized side of the lists read below.
            string[] others = GlobalPartners();

            UserPermissionsInfo got = (UserPermissionsInfo)bll.GetInfoByID(user);
            // Exactly one warehouse, id 11, is authorized, and the same id must not also show up
            // among the unauthorized warehouses.
            Assert.Equal(11, Assert.Single(got.AuthorizedWH).WhDbID);
            Assert.DoesNotContain(got.UnauthorizedWH, w => w.WhDbID == 11);
            Assert.Equal(role, Assert.Single(got.UserRoleInfo).RoleID);
            // Joins the single id from each of the five authorized lists into one string so one
            // assertion checks them all; each Assert.Single also fails if a list holds more than
            // one entry.
            Assert.Equal("O1|C1|B1|CA1|V1", Assert.Single(got.AuthorizedOwner).OwnerID + "|" + Assert.Single(got.AuthorizedCustomer).CustomerID + "|"
                + Assert.Single(got.AuthorizedBillingEntity).BillingentityID + "|" + Assert.Single(got.AuthorizedCarrier).CarrierID + "|" + Assert.Single(got.AuthorizedVendor).VendorID);
            // others is ordered owner, customer, vendor, carrier, billing entity, as
            // GlobalPartners returns it, so the index picks the matching list.
            Assert.Contains(got.UnauthorizedOwner, o => o.OwnerID == others[0]);
            Assert.Contains(got.UnauthorizedCustomer, c => c.CustomerID == others[1]);
            Assert.Contains(got.UnauthorizedVendor, v => v.VendorID == others[2]);
            Assert.Contains(got.UnauthorizedCarrier, c => c.CarrierID == others[3]);
            Assert.Contains(got.UnauthorizedBillingEntity, b => b.BillingentityID == others[4]);

            UserMstInfo read = (UserMstInfo)new UserMstBLL(TestData.Pub()).GetInfoByID(user);
            // Warehouse 11 was saved with IsDefault Y and comes back as the user's current
            // warehouse by name, WH1; O1 and C1 likewise become the default owner and customer.
            Assert.Equal("WH1", read.CurrentWH);
            Assert.Equal("O1", read.OwnerID);
            Assert.Equal("C1", read.CustomerID);
            Assert.Equal(role, Assert.Single(read.UserRoleInfos).RoleID);

            // The string returned by Delete is pinned here, and the count that follows confirms
            // the user's warehouse links are gone.
            Assert.Equal("7", bll.Delete(new List<string> { user }));
            Assert.Equal(0, Count("sysadm.USER_WH WHERE USER_ID = '" + user + "'"));
        }

        /// <summary>
        /// An owner, a customer, a vendor, a carrier and a billing entity of the warehouse (the global settings by default), each through its BLL.
        /// </summary>
        private static string[] GlobalPartners(PubParasInfo pub = null)
        {
            // Without an argument the partners are created in the global schema; the partner-users
            // test passes TestData.Pub() to put them in WH1 instead.
            pub = pub ?? Global();
            string owner = TestData.NewID("O"), customer = TestData.NewID("CU"), vendor = TestData.NewID("V"), carrier = TestData.NewID("CA"), billing = TestData.NewID("B");
            // Owners are inserted as TradePartner rows with Type "1", while the other four kinds
            // each have their own BLL.
            new TradePartnerBLL(pub).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            new CustomerBLL(pub).Insert(new CustomerInfo { CustomerID = customer, CreatedBy = "tester" });
            new VendorBLL(pub).Insert(new VendorInfo { VendorID = vendor, CreatedBy = "tester" });
            new CarrierBLL(pub).Insert(new CarrierInfo { CarrierID = carrier, CreatedBy = "tester" });
            new BillingEntityBLL(pub).Insert(new BillingEntityInfo { BillingEntityID = billing, CreatedBy = "tester" });
            return new[] { owner, customer, vendor, carrier, billing };
        }

        /// <summary>
        /// The users of an owner, customer, vendor, carrier or billing entity of WH1, replaced as a list; a user kept keeps his default.
        /// </summary>
        [Fact]
        public void UsersOfEachPartnerAreReplacedAsAListAndKeepTheirDefault()
        {
            CommonMethodBLL bll = new CommonMethodBLL(TestData.Pub());
            // types lines up with ids by index, so OWNER goes with the owner id, CUSTOMER with the
            // customer id and so on down to BILLING_ENTITY.
            string[] ids = GlobalPartners(TestData.Pub()), types = { "OWNER", "CUSTOMER", "VENDOR", "CARRIER", "BILLING_ENTITY" };
            // The two user ids are fresh and are not inserted into USER_MST; only the partner-user
            // links are written and read here.
            string a = TestData.NewID("US"), b = TestData.NewID("US");
            for (int i = 0; i < ids.Length; i++)
            {
                // The users arrive as one semicolon-separated string and the return is the number
                // saved, 2 for "a;b". Reading back must give both ids in ascending order, since
                // the comparison is by sequence.
                Assert.Equal(2, bll.UpdateAuthorizationUserByType(a + ";" + b, types[i], ids[i]));
                Assert.Equal(new[] { a, b }.OrderBy(x => x), bll.GetAuthorizationUserByType(types[i], ids[i]).Tables[0].Rows.Cast().ConvertAll(r => (string)r["USER_ID"]));
            }

            // Sets b's owner link to default directly in the table, so the next replacement can
            // show that a user kept in the list keeps the flag.
            TestData.Exec("UPDATE sysadm.USER_OWNER SET IS_DEFAULT = 'Y' WHERE USER_ID = '" + b + "'");
            // Replacing the owner's list with b alone returns 1, drops a, and the single remaining
            // row still reads IS_DEFAULT Y.
            Assert.Equal(1, bll.UpdateAuthorizationUserByType(b, "OWNER", ids[0]));
            DataRow kept = Assert.Single(bll.GetAuthorizationUserByType("OWNER", ids[0]).Tables[0].Rows.Cast());
            Assert.Equal(b + "|Y", kept["USER_ID"] + "|" + kept["IS_DEFAULT"]);
            // An owner id that does not exist is refused with F2210_003 followed by the id.
            Assert.StartsWith("F2210_003: NO_OWNER", Assert.ThrowsAny<Exception>(() => bll.UpdateAuthorizationUserByType(a, "OWNER", "NO_OWNER")).Message);
        }

        /// <summary>
        /// Round-trips a role in the global schema. A second role with the same id is refused with
        /// an F1100_001 message, even when it carries no name. Update, the query on id and active
        /// flag, and Delete then follow the same pattern as the warehouse test.
        /// </summary>
        [Fact]
        public void RolesAreAddedQueriedUpdatedDeletedAndDuplicatesRefused()
        {
            RoleBLL bll = new RoleBLL(Global());
            string id = TestData.NewID("R");
            Assert.Equal(id, bll.Insert(new RoleInfo { RoleID = id, RoleName = "Clerk", CreatedBy = "tester" }));
            Assert.StartsWith("F1100_001", Assert.ThrowsAny<Exception>(() => bll.Insert(new RoleInfo { RoleID = id, CreatedBy = "tester" })).Message);

            RoleInfo read = (RoleInfo)bll.GetInfoByID(id);
            read.RoleName = "Lead";
            Assert.Equal(id, bll.Update(read));
            DataSet found = bll.GetInfoByQueryEntity(new RoleQueryEntity { RoleID = "= '" + id + "'", IsActive = "= 'Y'", IsGetAll = true });
            Assert.Equal("Lead", found.Tables[0].Rows[0]["ROLE_NAME"]);

            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void RoleFunctionsAndOperationsAreGrantedCopiedAndRemoved()
        {
            // Seeds a function row and an active operation on it by SQL, grants both to a new
            // role, then creates a second role by copying the first. Both are read back through
            // the function, operation, warehouse, button and menu queries, and the two roles are
            // deleted together.
            string fn = TestData.NewID("F"), op = TestData.NewID("OP"), role = TestData.NewID("R"), copy = TestData.NewID("R"), user = TestData.NewID("US");
            TestData.Exec("INSERT INTO sysadm.FUNCTION_LIST (FUNCTION_ID, MENU_ID, FUNCTION_NAME) VALUES ('" + fn + "', '41', 'Users')");
            TestData.Exec("INSERT INTO sysadm.OPERATION (OPERATION_ID, FUNCTION_ID, BUTTON_NAME, IS_ACTIVE) VALUES ('" + op + "', '" + fn + "', 'btnSave', 'Y')");
            RoleFunctionBLL bll = new RoleFunctionBLL();
            List<string> none = new List<string>();
            // The role does not exist yet and is created by this call. fn is granted through the
            // first list and op through the third, the other two lists stay empty, and the seventh
            // argument, null here, names a role to copy from.
            Assert.Equal(role, bll.UpdateRoleFunctionAndOperationByRoleGID("0", new RoleInfo { RoleID = role, RoleName = "R", CreatedBy = "tester" },
                new List<string> { fn }, none, new List<string> { op }, none, null, TestData.Pub()));
            Assert.Equal(fn, Assert.Single(bll.GetRoleAndRoleFunctionDataByRoleId(role, TestData.Pub()).Tables[0].Rows.Cast())["FUNCTION_ID"]);
            Assert.Contains(bll.GetAllFunctionList().Tables[0].Rows.Cast(), r => fn.Equals(r["FUNCTION_ID"]));
            Assert.Contains(bll.GetRoleFunctionData(role, "FUNCTION", TestData.Pub()).Tables[0].Rows.Cast(), r => fn.Equals(r["FUNCTION_ID"]) && "Y".Equals(r["IS_CHECKED"]));
            Assert.Contains(bll.GetRoleFunctionData(role, "OPERATION", TestData.Pub()).Tables[0].Rows.Cast(), r => op.Equals(r["OPERATION_ID"]) && "Y".Equals(r["IS_CHECKED"]));
            // Passing role as the copy source with all four lists empty still gives the new role
            // the source's operation, which the count on ROLE_OPERATION confirms.
            bll.UpdateRoleFunctionAndOperationByRoleGID("0", new RoleInfo { RoleID = copy, RoleName = "C", CreatedBy = "tester" }, none, none, none, none, role, TestData.Pub());
            Assert.Equal(1, Count("sysadm.ROLE_OPERATION WHERE ROLE_ID = '" + copy + "'"));

            // Links a user to the copied role and makes warehouse 11 his default directly in the
            // tables, to drive the user-side queries below.
            TestData.Exec("INSERT INTO sysadm.USER_ROLE (USER_ID, ROLE_ID) VALUES ('" + user + "', '" + copy + "');INSERT INTO sysadm.USER_WH (USER_ID, WH_DB_ID, IS_DEFAULT) VALUES ('" + user + "', '11', 'Y')");
            // Every warehouse is listed with two flags: GLOBAL comes back unchecked and not
            // default, WH1 checked and default, and in that order.
            Assert.Equal(new[] { "GLOBAL|N|N", "WH1|Y|Y" }, bll.GetWHDataByUserID(user, TestData.Pub()).Tables[0].Rows.Cast().Select(r => string.Join("|", r["WH_DB_NAME"], r["IS_CHECKED"], r["USER_DEFAULT"])).ToArray());
            // The user reaches btnSave only through the copied role, so this also shows the copy
            // carried the operation over.
            Assert.Equal(new List<string> { "btnSave" }, bll.GetOperationByUserIDAndFunctionID(user, fn, TestData.Pub()));
            Assert.Contains(bll.GetRoleMenuData(copy, "WH1", "Y", TestData.Pub()).Tables[0].Rows.Cast(), r => (string)r["FUNCTION_ID"] == fn && (string)r["IS_CHECKED"] == "Y");

            // The delete result begins with the two role ids joined by a comma, and afterwards
            // neither role has any function rows left.
            Assert.StartsWith(role + "," + copy, bll.DeleteRoleAndRoleFunction(new List<string> { role, copy }, TestData.Pub()));
            Assert.Equal(0, Count("sysadm.ROLE_FUNCTION WHERE ROLE_ID IN ('" + role + "', '" + copy + "')"));
        }

        [Fact]
        public void PreferencesFallBackToDefaultAndAreSaved()
        {
            UserPreferenceBLL bll = new UserPreferenceBLL();
            string user = TestData.NewID("US");
            // A user with no saved profile is served the profile named Default instead of null.
            Assert.Equal("Default", bll.GetPreferenceProfileByUserID(user).PreferenceProfileID);

            bll.InsertUserPreference(new PreferenceProfileInfo
            {
                PreferenceProfileID = user, UserID = user, UpdatedBy = "tester",
                PreferenceProfileDetailInfos = new List<PreferenceProfileDetailInfo> { new PreferenceProfileDetailInfo { PreferenceID = "DIGITS_NO", PreferenceValue = "2" } }
            });
            PreferenceProfileInfo read = bll.GetPreferenceProfileByUserID(user);
            Assert.Equal(user, read.PreferenceProfileID);
            Assert.Equal("2", Assert.Single(read.PreferenceProfileDetailInfos).PreferenceValue);
            // Saving another user's profile with no details must leave the first user's single
            // detail untouched.
            string other = TestData.NewID("US");
            bll.InsertUserPreference(new PreferenceProfileInfo { PreferenceProfileID = other, UserID = other, UpdatedBy = "tester", PreferenceProfileDetailInfos = new List<PreferenceProfileDetailInfo>() });
            Assert.Equal("2", Assert.Single(bll.GetPreferenceProfileByUserID(user).PreferenceProfileDetailInfos).PreferenceValue);

            // A save with IsReset set, carrying only the profile id, makes the user's reads fall
            // back to Default again.
            bll.InsertUserPreference(new PreferenceProfileInfo { PreferenceProfileID = user, IsReset = true });
            Assert.Equal("Default", bll.GetPreferenceProfileByUserID(user).PreferenceProfileID);
        }

        /// <summary>
        /// A profile that another session saved meanwhile (a later ROW_ID) does not take the details of the one being saved.
        /// </summary>
        [Fact]
        public void PreferenceDetailsGoToTheProfileBeingSaved()
        {
            string user = TestData.NewID("US"), other = TestData.NewID("US");
            // Plants another user's profile with ROW_ID 2147483647, the largest int, so any
            // profile the save creates has a lower ROW_ID. The details must still end up on the
            // user's own profile.
            TestData.Exec("INSERT INTO sysadm.PREFERENCE_PROFILE (ROW_ID, PREFERENCE_PROFILE_ID, USER_ID) VALUES (2147483647, '" + other + "', '" + other + "')");
            new UserPreferenceBLL().InsertUserPreference(new PreferenceProfileInfo { PreferenceProfileID = user, UserID = user, UpdatedBy = "tester",
                PreferenceProfileDetailInfos = new List<PreferenceProfileDetailInfo> { new PreferenceProfileDetailInfo { PreferenceID = "DIGITS_NO", PreferenceValue = "2" } } });
            // The planted profile and any details filed under it are removed before the check, so
            // the read below can only see what was attached to the user's own profile.
            TestData.Exec("DELETE FROM sysadm.PREFERENCE_PROFILE_DETAIL WHERE PREFERENCE_PROFILE_ID = '" + other + "'; DELETE FROM sysadm.PREFERENCE_PROFILE WHERE PREFERENCE_PROFILE_ID = '" + other + "'");
            Assert.Equal("2", Assert.Single(new UserPreferenceBLL().GetPreferenceProfileByUserID(user).PreferenceProfileDetailInfos).PreferenceValue);
        }

        #endregion

        #region Settings and codes

        [Fact]
        public void SystemSettingsAreAddedQueriedUpdatedAndDeleted()
        {
            // Plain round-trip of a system setting, with the query matching on both id and the
            // updated value so the Update is proven to have been stored.
            SysSettingBLL bll = new SysSettingBLL(TestData.Pub());
            string id = TestData.NewID("S");
            Assert.Equal(id, bll.Insert(new SysSettingInfo { SysSettingID = id, Value = "N", CreatedBy = "tester" }));
            SysSettingInfo read = (SysSettingInfo)bll.GetInfoByID(id);
            read.Value = "Y";
            Assert.Equal(id, bll.Update(read));
            Assert.Single(bll.GetInfoByQueryEntity(new SysSettingQueryEntity { SysSettingID = "= '" + id + "'", Value = "= 'Y'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void GlobalSettingsAreListedAndUpdated()
        {
            string id = TestData.NewID("G");
            // The setting row is inserted by SQL, as this test exercises only the update and the
            // full list.
            TestData.Exec("INSERT INTO sysadm.GLOBAL_SETTING (GLOBAL_SETTING_ID, VALUE) VALUES ('" + id + "', '1')");
            GlobalSettingBLL bll = new GlobalSettingBLL();
            // The update's return begins with the id, and GetALLGlobalSetting then holds the new
            // value for it.
            Assert.StartsWith(id, bll.UpdateGlobalSetting(new GlobalSettingInfo { GlobalSettingID = id, Value = "2", UpdatedBy = "tester" }));
            Assert.Equal("2", bll.GetALLGlobalSetting().Find(g => g.GlobalSettingID == id).Value);
        }

        [Fact]
        public void CodeTypesAreSavedWithTheirCodesQueriedAndDeleted()
        {
            // A code type is saved together with its detail lines in one Insert, and GetInfoByID
            // returns them with it. Detail rows also have their own BLL keyed by type and code.
            // Deleting the type must clear the remaining details too.
            SysCodeBLL bll = new SysCodeBLL(TestData.Pub());
            string type = TestData.NewID("T");
            SysCodeInfo info = new SysCodeInfo { SysCodeType = type, Description = "Colours", CreatedBy = "tester" };
            info.SysCodeDetailInfo = new List<SysCodeDetailInfo> { new SysCodeDetailInfo { SysCodeType = type, SysCode = "RED", Description = "Red", SeqNo = 1, CreatedBy = "tester" } };
            Assert.Equal(type, bll.Insert(info));
            // A repeated type is refused with F1800_001, even when the second object has no
            // description or details.
            Assert.StartsWith("F1800_001", Assert.ThrowsAny<Exception>(() => bll.Insert(new SysCodeInfo { SysCodeType = type })).Message);

            SysCodeInfo read = (SysCodeInfo)bll.GetInfoByID(type);
            Assert.Equal("RED", Assert.Single(read.SysCodeDetailInfo).SysCode);
            Assert.Single(bll.GetInfoByQueryEntity(new SysCodeQueryEntity { SysCodeType = "= '" + type + "'", Description = "LIKE 'Col%'", IsGetAll = true }).Tables[0].Rows);

            SysCodeDetailBLL detail = new SysCodeDetailBLL(TestData.Pub());
            // InsertDetail returns the code, UpdateDetail the type and DeleteDetail the code
            // again; the final argument of the lookup and delete is null throughout.
            Assert.Equal("BLUE", detail.InsertDetail(new SysCodeDetailInfo { SysCodeType = type, SysCode = "BLUE", Description = "Blue", CreatedBy = "tester" }));
            SysCodeDetailInfo blue = (SysCodeDetailInfo)detail.GetDetailInfoByID(type, "BLUE", null);
            blue.Description = "Navy";
            Assert.Equal(type, detail.UpdateDetail(blue));
            Assert.Equal("Navy", ((SysCodeDetailInfo)detail.GetDetailInfoByID(type, "BLUE", null)).Description);
            Assert.Equal("BLUE", detail.DeleteDetail(new List<string> { type }, new List<string> { "BLUE" }, null));

            Assert.Equal(type, bll.Delete(new List<string> { type }));
            // RED was never deleted on its own, so a zero count shows the type delete removed its
            // detail lines as well.
            Assert.Equal(0, Count("wh1.SYS_CODE_DETAIL WHERE SYS_CODE_TYPE = '" + type + "'"));
        }

        [Fact]
        public void RegistrationRefusesBadCodesAndCountsUsersAndWarehouses()
        {
            AppRegBLL bll = new AppRegBLL(TestData.Pub());
            // An empty code and a short one both come back with the fixed refusal message, while a
            // 48-character run of A's throws instead. None of the three stores anything, so
            // ReadRegID is empty and no RegID setting row exists.
            Assert.Equal("激活码无效", bll.UpdateRegID(""));
            Assert.Equal("激活码无效", bll.UpdateRegID("ABC"));
            Assert.ThrowsAny<Exception>(() => bll.UpdateRegID(new string('A', 48)));
            Assert.Equal(string.Empty, bll.ReadRegID());
            Assert.Equal(0, Count("sysadm.APP_SETTING WHERE APP_SETTING_ID = 'RegID'"));

            // UserCount must equal all user rows and WarehouseCount all DB_CONFIG rows not flagged
            // global, both taken from the same database at test time.
            AppRegInfo counts = bll.GetAppRegInfo();
            Assert.Equal(Count("sysadm.USER_MST"), counts.UserCount);
            Assert.Equal(Count("sysadm.DB_CONFIG WHERE IS_GLOBAL = 'N'"), counts.WarehouseCount);
        }

        #endregion

        #region Logs, operations and audit

        [Fact]
        public void LoginAndOperationLogsAreWritten()
        {
            string user = TestData.NewID("US");
            // The login row is found by UPDATED_BY although only CreatedBy is set, so the insert
            // writes the creator into that column.
            new SysLoginLogBLL().InsertSysLoginLogInfo(new SysLoginLogInfo { CreatedBy = user });
            Assert.Equal(1, Count("sysadm.SYS_LOGIN_LOG WHERE UPDATED_BY = '" + user + "'"));

            PubParasInfo pub = TestData.Pub();
            pub.UserID = user;
            // The user for the operation log comes from the PubParasInfo, whose UserID was set to
            // the fresh id just before.
            new OperationLogBLL(pub).Insert("Insert", new AttachInfo { AttachID = "A1" }, "ATTACH", pub);
            Assert.Equal(1, Count("sysadm.OPERATION_LOG WHERE USER_ID = '" + user + "'"));
        }

        [Fact]
        public void OperationLogEntriesNameTheUserAndTheRecord()
        {
            PubParasInfo pub = TestData.Pub();
            pub.UserID = TestData.NewID("US");
            new OperationLogBLL(pub).Insert("Insert", new UomInfo { UomID = "EA" }, "UOM", pub);
            // The description is built as action, underscore and table, then the user id and the
            // record key, e.g. "Insert_UOM: US…, EA" for this call.
            Assert.Equal("Insert_UOM: " + pub.UserID + ", EA", TestData.Sql("SELECT OPERATION_DESCR FROM sysadm.OPERATION_LOG WHERE USER_ID = '" + pub.UserID + "'").Rows[0][0]);
        }

        [Fact]
        public void AuditDefinitionWithFlagsUnsetTakesTheColumnDefaults()
        {
            string table = TestData.NewID("T");
            AuditdefinitionBLL bll = new AuditdefinitionBLL(TestData.Pub());
            // With only table and column given, the definition reads back as not primary and
            // audited for insert, update and delete, joined as N|Y|Y|Y.
            Assert.Equal("COL", bll.InsertDetail(new AuditDefinitionInfo { TableName = table, ColName = "COL" }));
            AuditDefinitionInfo read = (AuditDefinitionInfo)bll.GetDetailInfoByID(table, "COL", null);
            Assert.Equal("N|Y|Y|Y", read.IsPrimary + "|" + read.ForInsert + "|" + read.ForUpdate + "|" + read.ForDelete);
        }

        [Fact]
        public void OperationsAreAddedQueriedUpdatedAndDeleted()
        {
            // Plain round-trip of an operation, with the query matching on the updated description
            // so the Update is proven stored.
            OperationBLL bll = new OperationBLL(TestData.Pub());
            string id = TestData.NewID("OP");
            Assert.Equal(id, bll.Insert(new OperationInfo { OperationID = id, Descr = "Save", CreatedBy = "tester" }));
            OperationInfo read = (OperationInfo)bll.GetInfoByID(id);
            read.Descr = "Store";
            Assert.Equal(id, bll.Update(read));
            Assert.Single(bll.GetInfoByQueryEntity(new OperationQueryEntity { OperationID = "= '" + id + "'", Descr = "= 'Store'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void AuditRowsOfARoleAreFoundByQuery()
        {
            string role = TestData.NewID("R");
            // Ensures ROLE audit definitions exist in the global schema, with ON CONFLICT DO
            // NOTHING leaving rows already there in place. Inserting a role through RoleBLL must
            // then yield an audit row for ROLE_NAME keyed by the role id.
            TestData.Exec("INSERT INTO sysadm.AUDIT_DEFINITION (TABLE_NAME, COL_NAME, IS_PRIMARY) VALUES ('ROLE', 'ROLE_ID', 'Y'), ('ROLE', 'ROLE_NAME', 'N') ON CONFLICT DO NOTHING");
            new RoleBLL(Global()).Insert(new RoleInfo { RoleID = role, RoleName = "Audited", CreatedBy = "tester" });
            DataSet ds = new AuditDataBLL(Global()).GetInfoByQueryEntity(new AuditDataQueryEntity { TableName = "= 'ROLE'", ColName = "= 'ROLE_NAME'", IsGetAll = true });
            Assert.Contains(ds.Tables[0].Rows.Cast(), r => (string)r["PRIMARY_KEY"] == role && (string)r["NEW_VALUE"] == "Audited");
            Assert.NotEmpty(new AuditdefinitionBLL(Global()).GetAllDetailInfo().Tables[0].Rows);
        }

        /// <summary>
        /// Calls each InsertAuditData overload once. The first gets null as its first argument, and
        /// the other three share one hand-made transaction, passing the DataBase with a list of
        /// prefixes, the bare connection, and the DataBase again. The insert writes only a new
        /// value, the delete only an old one and each update both.
        /// </summary>
        [Fact]
        public void AuditRowsAreWrittenPerDefinedColumnByEachEntryPoint()
        {
            string table = TestData.NewID("T");
            // Definitions go into wh1 under a fresh table name, with SUBJECT_ID as the key column
            // and SUBJECT_NAME as the audited column; the query below reads only SUBJECT_NAME
            // rows.
            TestData.Exec("INSERT INTO wh1.AUDIT_DEFINITION (TABLE_NAME, COL_NAME, IS_PRIMARY) VALUES ('" + table + "', 'SUBJECT_ID', 'Y'), ('" + table + "', 'SUBJECT_NAME', 'N')");
            SubjectInfo before = new SubjectInfo { SubjectID = "S1", SubjectName = "Old" }, after = new SubjectInfo { SubjectID = "S1", SubjectName = "New" };
            AuditDataBLL bll = new AuditDataBLL(TestData.Pub());
            bll.InsertAuditData(null, before, AuditAction.Insert, "tester", table, TestData.Prefix);
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            // The connection is opened and a transaction begun by hand, so the three calls below
            // share it and their rows are committed together.
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            bll.InsertAuditData(db, tran, before, after, AuditAction.Update, "tester", table, new List<string> { TestData.Prefix });
            bll.InsertAuditData(conn, tran, after, null, AuditAction.Delete, "tester", table, TestData.Prefix);
            bll.InsertAuditData(db, tran, after, before, AuditAction.Update, "tester", table, TestData.Prefix);
            tran.Commit();
            conn.Close();
            DataTable rows = bll.GetInfoByQueryEntity(new AuditDataQueryEntity { TableName = "= '" + table + "'", ColName = "= 'SUBJECT_NAME'", IsGetAll = true }).Tables[0];
            // Sorting makes the check independent of write order. Update(before, after) gives Old
            // to New, the reverse update New to Old, Delete keeps New as the old value and Insert
            // has Old as the new value.
            Assert.Equal(new[] { "Delete|S1|New|", "Insert|S1||Old", "Update|S1|New|Old", "Update|S1|Old|New" }, rows.Rows.Cast().Select(r => string.Join("|", r["ACTION"], r["PRIMARY_KEY"], r["OLD_VALUE"], r["NEW_VALUE"])).OrderBy(x => x).ToArray());
        }

        #endregion

        #region Messages, e-mail, domains, departments, employees

        [Fact]
        public void MessageCommandsAreAddedQueriedUpdatedAndDeleted()
        {
            MessageBLL bll = new MessageBLL(TestData.Pub());
            string id = TestData.NewID("M");
            Assert.Equal(id, bll.InsertMessageCommand(new MessageCommandInfo { MessageID = id, CreatedBy = "tester" }));
            // The batch insert returns a bool, and its command uses id + "B" so the LIKE id% count
            // at the end covers both.
            Assert.True(bll.InsertMessageCommands(new List<MessageCommandInfo> { new MessageCommandInfo { MessageID = id + "B", CreatedBy = "tester" } }));
            // Unlike most query entities here, MessageID takes a plain value rather than a
            // condition fragment, and the exact match returns only the first command, not the B
            // one.
            DataRow row = Assert.Single(bll.GetMessageCommandInfoByQueryEntity(new MessageCommandQueryEntity { MessageID = id, IsActive = "Y", IsGetAll = true }).Tables[0].Rows.Cast());
            int rowID = Convert.ToInt32(row["ROW_ID"]);
            // UpdateMessageCommand is keyed by ROW_ID and returns it as a string, then the read by
            // MessageID shows the new UpdatedBy.
            Assert.Equal(rowID.ToString(), bll.UpdateMessageCommand(new MessageCommandInfo { RowID = rowID, MessageID = id, UpdatedBy = "other" }));
            Assert.Equal("other", ((MessageCommandInfo)bll.GetMessageCommandInfoByID(id)).UpdatedBy);
            Assert.Contains(bll.GetAllMessageCommandInfo().Tables[0].Rows.Cast(), r => (id + "B").Equals(r["MESSAGE_ID"]));
            Assert.Equal(rowID, Assert.Single(bll.GetMessageCommandInfosByQueryEntity(new MessageCommandQueryEntity { MessageID = id, IsActive = "Y", IsGetAll = true })).RowID);
            // This overload also takes raw condition strings, here the creator, alongside the
            // entity's own fields.
            Assert.Equal(id + "B", Assert.Single(bll.GetMessageCommandInfosByQueryEntity(new List<string> { " CREATED_BY = 'tester'" }, new MessageCommandQueryEntity { MessageID = id + "B", IsGetAll = true })).MessageID);
            bll.DeleteMessageCommand(new List<string> { id, id + "B" });
            Assert.Equal(0, Count("wh1.MESSAGE_COMMAND WHERE MESSAGE_ID LIKE '" + id + "%'"));
        }

        [Fact]
        public void UserMessagesAreSentReadMarkedAndDeletedBySenderAndReceiver()
        {
            UserMessageBLL bll = new UserMessageBLL(TestData.Pub());
            string to = TestData.NewID("US");
            // Insert returns "1" and InsertList "2", matching the number of messages sent.
            Assert.Equal("1", bll.Insert(new UserMessageInfo { FromUserID = "tester", ToUserID = to, MessageTitle = "Hello", CreatedBy = "tester" }));
            Assert.Equal("2", bll.InsertList(new List<UserMessageInfo> { new UserMessageInfo { FromUserID = "other", ToUserID = to + "X", MessageTitle = "A", CreatedBy = "other" },
                new UserMessageInfo { FromUserID = "other", ToUserID = to + "X", MessageTitle = "B", CreatedBy = "other" } }));
            // The two unread messages come back B before A, the reverse of the order they were
            // inserted in.
            Assert.Equal(new object[] { "B", "A" }, bll.GetInMessageByQueryEntity(new UserMessageQueryEntity { FromUserID = "= 'other'", ToUserID = "= '" + to + "X'", IsRead = "= 'N'", IsGetAll = true }).Tables[0].Rows.Cast().ConvertAll(r => r["MESSAGE_TITLE"]).ToArray());
            Assert.Equal(2, bll.GetAllUnreadUserMessage().Tables[0].Rows.Cast().Count(r => (to + "X").Equals(r["TO_USER_ID"])));
            DataTable inbox = bll.GetInfoByQueryEntity(new UserMessageQueryEntity { ToUserID = "= '" + to + "'", IsGetAll = true }).Tables[0];
            string rowID = inbox.Rows[0]["ROW_ID"].ToString();
            // Marking the row read with "Y" returns "1", and the receiver's unread lookup then
            // gives null.
            Assert.NotNull(bll.GetUserUnreadMessageByID(to));
            Assert.Equal("1", bll.UpdateMarkUserMessage(rowID, "Y"));
            Assert.Null(bll.GetUserUnreadMessageByID(to));
            Assert.Equal("Y", ((UserMessageInfo)bll.GetInfoByID(rowID)).IsRead);

            // A receiver-side Delete leaves the row readable, and only DeleteSendMessage on the
            // same row id removes it, so sender and receiver each delete separately.
            Assert.Equal("1", bll.Delete(new List<string> { rowID }));
            Assert.NotNull(bll.GetInfoByID(rowID));
            Assert.Equal("1", bll.DeleteSendMessage(new List<string> { rowID }));
            Assert.Null(bll.GetInfoByID(rowID));
        }

        [Fact]
        public void EmailSettingsDomainsDepartmentsAndEmployeesAreKept()
        {
            string id = TestData.NewID("E");
            EmailSettingBLL mail = new EmailSettingBLL(TestData.Pub());
            Assert.Equal(id, mail.Insert(new EmailSettingInfo { EmailSettingID = id, CreatedBy = "tester" }));
            Assert.Single(mail.GetInfoByQueryEntity(new EmailSettingQueryEntity { EmailSettingID = "= '" + id + "'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, mail.Update(new EmailSettingInfo { EmailSettingID = id, UpdatedBy = "tester" }));
            Assert.Equal(id, mail.Delete(new List<string> { id }));

            DomainBLL domain = new DomainBLL(TestData.Pub());
            // DomainID is an int, so a random value from 100000 upward keeps it apart from other
            // rows; the BLL returns, reads and deletes it by its string form.
            int domainID = new Random().Next(100000, int.MaxValue);
            Assert.Equal(domainID.ToString(), domain.Insert(new DomainInfo { DomainID = domainID, CreatedBy = "tester" }));
            Assert.NotNull(domain.GetInfoByID(domainID.ToString()));
            Assert.Equal(domainID.ToString(), domain.Delete(new List<string> { domainID.ToString() }));

            DepartmentBILL department = new DepartmentBILL(TestData.Pub());
            Assert.Equal(id, department.Insert(new DepartmentInfo { DepartmentID = id, Descr = "Stores", DPPhone = "123", CreatedBy = "tester" }));
            Assert.Single(department.GetInfoByQueryEntity(new DepartmentQuerEntity { DepartmentID = "= '" + id + "'", DPPhone = "= '123'" }).Tables[0].Rows);

            EmployeeBLL employee = new EmployeeBLL(TestData.Pub());
            // The employee points at the department made just above, and the two are deleted in
            // reverse order of creation.
            Assert.Equal(id, employee.Insert(new EmployeeInfo { EmployeeID = id, EmployeeName = "Ann", DepartmentID = id, CreatedBy = "tester" }));
            EmployeeInfo ann = (EmployeeInfo)employee.GetInfoByID(id);
            ann.EmployeeName = "Anna";
            Assert.Equal(id, employee.Update(ann));
            Assert.Single(employee.GetInfoByQueryEntity(new EmployeeQueryEntity { EmployeeName = "= 'Anna'", DepartmentID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, employee.Delete(new List<string> { id }));
            Assert.Equal(id, department.Delete(new List<string> { id }));

            string other = TestData.NewID("DP");
            // The same department and employee round-trip through the constructors that take
            // TestData.WH instead of a PubParasInfo.
            DepartmentBILL departmentByWH = new DepartmentBILL(TestData.WH);
            Assert.Equal(other, departmentByWH.Insert(new DepartmentInfo { DepartmentID = other, CreatedBy = "tester" }));
            EmployeeBLL employeeByWH = new EmployeeBLL(TestData.WH);
            Assert.Equal(other, employeeByWH.Insert(new EmployeeInfo { EmployeeID = other, DepartmentID = other, CreatedBy = "tester" }));
            Assert.Equal(other, employeeByWH.Delete(new List<string> { other }));
            Assert.Equal(other, departmentByWH.Delete(new List<string> { other }));
        }

        #endregion

        #region Filters, attachments and the shared services

        [Fact]
        public void FiltersAreSavedWithStatementsAndSortAndDeleted()
        {
            FilterConfigDetailBLL bll = new FilterConfigDetailBLL(TestData.Pub());
            string name = TestData.NewID("FL");
            // One header carries the detail row, its statement lines and sort lines; the single
            // sort line is left with no fields set.
            FilterConfigHeaderInfo filter = new FilterConfigHeaderInfo
            {
                CreatedBy = "tester",
                FilterConfigDetailInfos = new FilterConfigDetailInfo { RecordType = "WaveSel", FilterName = name, FilterStatement = "ORDER_TYPE = 'SO'" },
                FilterStatementInfos = new List<FilterStatementInfo> { new FilterStatementInfo { Attribute = "ORDER_TYPE", Operand = "=", LiteralValue = "SO" } },
                FilterOrderByInfos = new List<FilterOrderByInfo> { new FilterOrderByInfo() }
            };
            Assert.Equal(name, bll.InsertDetail(filter));
            // Saving the same filter a second time is refused with F2175_001.
            Assert.StartsWith("F2175_001", Assert.ThrowsAny<Exception>(() => bll.InsertDetail(filter)).Message);

            FilterConfigHeaderInfo read = (FilterConfigHeaderInfo)bll.GetDetailInfoByID("WaveSel", name, null);
            Assert.Equal("SO", Assert.Single(read.FilterStatementInfos).LiteralValue);
            // The sort line had no LineID set, yet it reads back numbered 10.
            Assert.Equal(10, Assert.Single(read.FilterOrderByInfos).LineID);
            Assert.Single(bll.GetDetaiInfolByQueryEntity(new FilterConfigDetailQueryEntity { FilterName = "= '" + name + "'", RecordType = "= 'WaveSel'", IsGetAll = true }).Tables[0].Rows);
            Assert.NotEmpty(new FilterConfigHeaderBLL(TestData.Pub()).GetAllInfo().Tables[0].Rows);

            // Deleting by record type and name must remove both the statement rows and the detail
            // row, as the two counts check.
            bll.DeleteDetail(new List<string> { "WaveSel" }, new List<string> { name }, null);
            Assert.Equal(0, Count("wh1.FILTER_STATEMENT WHERE FILTER_NAME = '" + name + "'"));
            Assert.Equal(0, Count("wh1.FILTER_CONFIG_DETAIL WHERE FILTER_NAME = '" + name + "'"));
        }

        [Fact]
        public void AttachmentsAndTheirLinesAreAddedAndDeleted()
        {
            string id = TestData.NewID("AT");
            Assert.Equal(id, new AttachBLL(TestData.Pub()).Insert(new AttachInfo { AttachID = id, DocID = "D1", CreatedBy = "tester" }));
            AttachDetailBLL lines = new AttachDetailBLL(TestData.Pub());
            // InsertDetail returns the attachment id each time, and the two lines get line ids 1
            // and 2.
            Assert.Equal(id, lines.InsertDetail(new AttachDetailInfo { AttachID = id, AttachName = "a.pdf", CreatedBy = "tester" }));
            Assert.Equal(id, lines.InsertDetail(new AttachDetailInfo { AttachID = id, AttachName = "b.pdf", CreatedBy = "tester" }));
            Assert.Equal(2, Count("wh1.ATTACH_DETAIL WHERE ATTACH_ID = '" + id + "' AND LINE_ID IN (1, 2)"));
            // Lines are deleted by attachment id and line id as a string, so deleting line "1"
            // leaves one line.
            lines.DeleteDetail(new List<string> { id }, new List<string> { "1" }, null);
            Assert.Equal(1, Count("wh1.ATTACH_DETAIL WHERE ATTACH_ID = '" + id + "'"));
        }

        [Fact]
        public void GridViewsAndPrintControlAreKeptPerUser()
        {
            CommonMethodBLL bll = new CommonMethodBLL(TestData.Pub());
            string fn = TestData.NewID("F");
            // Insert returns the function id and grid id joined by a space, while Delete returns
            // them joined by a comma.
            Assert.Equal(fn + " GV1", bll.InsertCustGridviewInfos(new List<CustGridviewInfo> { new CustGridviewInfo { FunctionID = fn, GirdviewID = "GV1" } }));
            Assert.Single(bll.GetCustGridviewInfos(fn, "GV1"));
            Assert.Equal(fn + ",GV1", bll.DeleteCustGridviewInfos(fn, "GV1"));
            Assert.Empty(bll.GetCustGridviewInfos(fn, "GV1"));

            TestData.Exec("INSERT INTO wh1.INIT_GRIDVIEW (FUNCTION_ID, GIRDVIEW_ID, COLUMN_NAME) VALUES ('" + fn + "', 'GV1', 'SKU_ID')");
            Assert.Single(bll.GetInitGridViewInfoByQueryEntity(new InitGridviewQueryEntity { GridviewID = "= 'GV1'", FunctionID = "IS NULL", IsGetAll = true }).Tables[0].Rows.Cast().FindAll(r => (string)r["FUNCTION_ID"] == fn));
            Assert.Single(bll.GetInitGridviewInfos(fn, "GV1"));

            string doc = TestData.NewID("D");
            // SavePrintControl creates the row with PRINT_COUNT 1. After IS_PRINTED is set back to
            // N by SQL, a second save of the same line raises the count to 2.
            PrintControlInfo print = new PrintControlInfo { PrintType = "PICK", DocID = doc, DocLineID = doc };
            bll.SavePrintControl(new List<PrintControlInfo> { print });
            Assert.Equal("1", TestData.Sql("SELECT PRINT_COUNT FROM wh1.PRINT_CONTROL WHERE DOC_LINE_ID = '" + doc + "'").Rows[0][0].ToString());
            TestData.Exec("UPDATE wh1.PRINT_CONTROL SET IS_PRINTED = 'N' WHERE DOC_LINE_ID = '" + doc + "'");
            bll.SavePrintControl(new List<PrintControlInfo> { print });
            Assert.Equal("2", TestData.Sql("SELECT PRINT_COUNT FROM wh1.PRINT_CONTROL WHERE DOC_LINE_ID = '" + doc + "'").Rows[0][0].ToString());
        }

        #endregion
    }
}
