/*
 * Runs the cache table classes, mostly through their interfaces, against the SQL Server that
 * SqlServerFixture supplies, with its user and password and a database named XeroCache. xUnit
 * builds a new instance per test, so each test gets its own random tenant string; tables keyed by
 * an int instead get one from that string's hash. Tests save rows, read them back for generated
 * IDs, update them, then assert on fresh reads, including misses under another tenant.
 */
using System;
using System.Collections;
using System.Linq;
using CaldeZo.Classes;
using CaldeZo.Interfaces;
using CaldeZo.Models;
using CaldeZo.Tables;
using Xunit;

namespace ZalvoviaWebAPI.Tests
{
    /// <summary>Each Xero cache table through its interface, on the stand-in's cache database.</summary>
    [Collection("SQL Server")]
    public class CaldeZoTablesTests
    {
        private readonly XeroDBCredentials _credentials;
        /// <summary>
        /// Guid format N gives 32 hex digits without hyphens and the first 12 are kept, e.g.
        /// 3f2a9c0b71de. Because each test runs on a fresh instance, per-tenant reads such as
        /// GetAllCurrencies see only the rows that one test saved.
        /// </summary>
        private readonly string _tenant = Guid.NewGuid().ToString("N").Substring(0, 12);

        public CaldeZoTablesTests(SqlServerFixture server)
        {
            _credentials = new XeroDBCredentials { ServerName = server.Server, UserName = SqlServerFixture.User, Password = SqlServerFixture.Password, DatabaseName = "XeroCache" };
        }

        /// <summary>
        /// Turns whatever non-generic sequence a table returns into strings, so Assert.Equal can
        /// compare a whole result, order included, in one check.
        /// </summary>
        private static string[] Texts(IEnumerable models, Func<object, string> text)
        {
            return models.Cast<object>().Select(text).ToArray();
        }

        [Fact]
        public void Currencies_AreSavedUpdatedAndReadByTenantIDEnumValueAndCode()
        {
            ICurrenciesTable table = new CurrenciesTable();
            table.Initialize(_credentials, false);
            // GetCurrencyByXeroEnumValue takes no tenant, so the enum value comes from the tenant
            // string's hash to keep it apart from values saved by other tests; EUR gets the next
            // one.
            int enumValue = Math.Abs(_tenant.GetHashCode());
            table.SaveNewCurrency(new XeroCurrencyModel { TenantID = _tenant, XeroEnumValue = enumValue, Code = "ZAR", Description = "Rand" });
            table.SaveNewCurrency(new XeroCurrencyModel { TenantID = _tenant, XeroEnumValue = enumValue + 1, Code = "EUR", Description = "Euro" });

            XeroCurrencyModel rand = table.GetCurrencyByCode("ZAR", _tenant);
            rand.Description = "South African Rand";
            table.UpdateExistingCurrency(rand);

            // ZAR was saved first yet EUR is expected first, so this relies on the order
            // GetAllCurrencies returns; the description shows the update took effect.
            Assert.Equal(new[] { "EUR Euro", "ZAR South African Rand" }, Texts(table.GetAllCurrencies(_tenant), c => ((XeroCurrencyModel)c).Code + " " + ((XeroCurrencyModel)c).Description));
            Assert.Equal("ZAR", table.GetCurrencyByID(rand.CurrencyID).Code);
            Assert.Equal("EUR", table.GetCurrencyByXeroEnumValue(enumValue + 1).Code);
            // The code lookup is filtered by tenant, so the same code under another tenant gives
            // null.
            Assert.Null(table.GetCurrencyByCode("ZAR", "another tenant"));
        }

        [Fact]
        public void GLAccounts_AreSavedUpdatedAndReadWithTheirFlagsEnumsAndDate()
        {
            IGLAccountsTable table = new GLAccountsTable();
            table.Initialize(_credentials, true);
            // Whole seconds keep the exact equality check below clear of any sub-second precision
            // the stored column might drop.
            DateTime updated = new DateTime(2026, 3, 4, 5, 6, 7);
            table.SaveNewGLAccount(new XeroGLAccountModel { XeroGLAccountID = _tenant + "-200", TenantID = _tenant, AccountCode = _tenant + "200", AccountName = "Sales", AccountType = (EnumXeroGLAccountType)3, AccountStatus = (EnumXeroGLAccountStatus)1, BankAccountType = (EnumXeroGLBankAccountType)0, BankAccountCurrency = 7, TaxType = "OUTPUT", EnablePaymentsToAccount = true, AccountClass = (EnumXeroGLAccountClass)4, SystemAccountType = (EnumXeroGLSystemAccountType)2, ReportingCode = "REV", XeroLastUpdateDateUTC = updated });

            XeroGLAccountModel sales = table.GetGLAccountByXeroGLAccountID(_tenant + "-200");
            // Enums are compared as ints; ShowInExpenseClaims was never set on save and must read
            // back false, which the update then flips.
            Assert.Equal(new object[] { "Sales", 3, true, false, 4, 2, 7, updated }, new object[] { sales.AccountName, (int)sales.AccountType, sales.EnablePaymentsToAccount, sales.ShowInExpenseClaims, (int)sales.AccountClass, (int)sales.SystemAccountType, sales.BankAccountCurrency, sales.XeroLastUpdateDateUTC });
            sales.AccountName = "Sales Revenue";
            sales.ShowInExpenseClaims = true;
            table.UpdateExistingGLAccount(sales);

            XeroGLAccountModel read = table.GetGLAccountByID(sales.GLAccountID);
            Assert.Equal(new object[] { "Sales Revenue", true }, new object[] { read.AccountName, read.ShowInExpenseClaims });
            Assert.Equal(sales.GLAccountID, table.GetGLAccountByAccountCode(_tenant + "200").GLAccountID);
            Assert.Equal(_tenant + "-200", table.GetGLAccountXeroID(_tenant + "200", _tenant));
            // A miss on this lookup gives an empty string, not null as with GetCurrencyByCode.
            Assert.Equal("", table.GetGLAccountXeroID(_tenant + "200", "another tenant"));
            Assert.Single(table.GetAllGLAccounts(_tenant));
        }

        [Fact]
        public void ContactGroups_AreSavedUpdatedByXeroIDAndRead()
        {
            IContactGroupsTable table = new ContactGroupsTable();
            table.Initialize(_credentials);
            table.SaveNewContactGroup(new XeroContactGroupModel { XeroContactGroupID = _tenant + "-g1", TenantID = _tenant, GroupStatus = (EnumXeroStatus)1, GroupName = "Tenants" });
            // The update model carries no ContactGroupID, only the same XeroContactGroupID, so the
            // row is matched by that; Single below shows no second group was inserted.
            table.UpdateExistingContactGroup(new XeroContactGroupModel { XeroContactGroupID = _tenant + "-g1", TenantID = _tenant, GroupStatus = (EnumXeroStatus)2, GroupName = "Former tenants" });

            XeroContactGroupModel group = (XeroContactGroupModel)Assert.Single(table.GetAllContactGroups(_tenant));
            Assert.Equal(new object[] { "Former tenants", 2 }, new object[] { group.GroupName, (int)group.GroupStatus });
            Assert.Equal(_tenant + "-g1", table.GetContactGroupByID(group.ContactGroupID).XeroContactGroupID);
            Assert.Equal(group.ContactGroupID, table.GetContactGroupByXeroID(_tenant + "-g1").ContactGroupID);
        }

        [Fact]
        public void ContactPhoneNumbers_AreSavedUpdatedReadByTypeAndDeleted()
        {
            IContactPhoneNumbersTable table = new ContactPhoneNumbersTable();
            table.Initialize(_credentials);
            // Phone numbers are keyed by contact rather than tenant, so a per-test contact ID is
            // taken from the tenant string's hash.
            int contactID = Math.Abs(_tenant.GetHashCode());
            table.SaveNewContactPhoneNumber(new XeroContactPhoneNumberModel { ContactID = contactID, PhoneNumberType = (EnumXeroContactPhoneNumberType)1, AreaCode = "021", CountryCode = "27", PhoneNumber = "555 0100" });
            table.SaveNewContactPhoneNumber(new XeroContactPhoneNumberModel { ContactID = contactID, PhoneNumberType = (EnumXeroContactPhoneNumberType)3, PhoneNumber = "082 555 0101" });

            XeroContactPhoneNumberModel office = table.GetContactPhoneNumberByType(contactID, (EnumXeroContactPhoneNumberType)1);
            office.PhoneNumber = "555 0199";
            table.UpdateExistingContactPhoneNumber(office);
            // The second number has no AreaCode; C# string concatenation treats null as empty, so
            // the leading space appears whether the column reads back null or empty.
            Assert.Equal(new[] { "021 555 0199", " 082 555 0101" }, Texts(table.GetAllContactPhoneNumbers(contactID), p => ((XeroContactPhoneNumberModel)p).AreaCode + " " + ((XeroContactPhoneNumberModel)p).PhoneNumber));
            Assert.Null(table.GetContactPhoneNumberByType(contactID, (EnumXeroContactPhoneNumberType)2));

            table.DeleteContactPhoneNumbers(contactID);
            Assert.Empty(table.GetAllContactPhoneNumbers(contactID));
        }

        [Fact]
        public void TrackingCategories_ReturnTheirNewID_AndComeWithTheirOptions()
        {
            ITrackingCategoriesTable table = new TrackingCategoriesTable();
            table.Initialize(_credentials, true);
            int first = table.SaveNewTrackingCategory(new XeroTrackingCategoryModel { TrackingCategoryXeroID = _tenant + "-c1", TenantID = _tenant, CategoryName = "Region", CategoryStatus = 1 });
            int second = table.SaveNewTrackingCategory(new XeroTrackingCategoryModel { TrackingCategoryXeroID = _tenant + "-c2", TenantID = _tenant, CategoryName = "Branch", CategoryStatus = 1 });
            // Expects consecutive IDs, so nothing else may insert into the table between the two
            // saves.
            Assert.Equal(first + 1, second);

            ITrackingCategoryOptionsTable options = new TrackingCategoryOptionsTable();
            options.Initialize(_credentials);
            options.SaveNewTrackingCategoryOption(new XeroTrackingCategoryOptionModel { TrackingCategoryID = first, CategoryOptionXeroID = _tenant + "-o1", CategoryOptionName = "North", CategoryOptionStatus = 1 });

            XeroTrackingCategoryModel region = table.GetTrackingCategoryByID(first);
            region.CategoryName = "Sales Region";
            table.UpdateExistingTrackingCategory(region);
            // GetAllTrackingCategories attaches each category's options; Branch has none, so
            // string.Join over an empty list leaves "Branch: ". The expected order is save order,
            // not name order.
            Assert.Equal(new[] { "Sales Region: North", "Branch: " }, Texts(table.GetAllTrackingCategories(_tenant), c => ((XeroTrackingCategoryModel)c).CategoryName + ": " + string.Join(",", Texts(((XeroTrackingCategoryModel)c).TrackingCategoryOptions, o => ((XeroTrackingCategoryOptionModel)o).CategoryOptionName))));
            // With false the category comes back with an empty option list even though North is
            // saved for it.
            Assert.Empty(table.GetTrackingCategoryByXeroID(_tenant + "-c1", false).TrackingCategoryOptions);
        }

        [Fact]
        public void TrackingCategoryOptions_AreSavedUpdatedAndReadByIDAndXeroID()
        {
            ITrackingCategoryOptionsTable table = new TrackingCategoryOptionsTable();
            table.Initialize(_credentials, true);
            // No category is saved for this ID here; the option is only read back through its own
            // table.
            int categoryID = Math.Abs(_tenant.GetHashCode());
            table.SaveNewTrackingCategoryOption(new XeroTrackingCategoryOptionModel { TrackingCategoryID = categoryID, CategoryOptionXeroID = _tenant + "-o1", CategoryOptionName = "East", CategoryOptionStatus = 1 });
            XeroTrackingCategoryOptionModel east = table.GetTrackingCategoryOptionByXeroID(_tenant + "-o1");
            east.CategoryOptionName = "East Coast";
            east.CategoryOptionStatus = 2;
            table.UpdateExistingTrackingCategoryOption(east);

            XeroTrackingCategoryOptionModel read = table.GetTrackingCategoryOptionByID(east.TrackingCategoryOptionID);
            Assert.Equal(new object[] { "East Coast", 2, categoryID }, new object[] { read.CategoryOptionName, read.CategoryOptionStatus, read.TrackingCategoryID });
            Assert.Single(table.GetAllTrackingCategoryOptions(categoryID));
        }

        [Fact]
        public void TableSyncLogs_KeepTheLastSyncAndAutoSyncInfoApart()
        {
            XeroTableSyncLogsTable table = new XeroTableSyncLogsTable();
            table.Initialize(_credentials, false);
            // The int from the tenant hash is cast to the enum, giving this test its own log row.
            EnumXeroCacheTable tableID = (EnumXeroCacheTable)Math.Abs(_tenant.GetHashCode());
            DateTime synced = new DateTime(2026, 12, 1, 8, 30, 0);
            XeroTableSyncLogModel log = new XeroTableSyncLogModel { XeroTableID = tableID, LastSyncTimeStamp = synced, EnableAutoSync = true, AutoSyncTimeIntervalMode = (EnumXeroCacheTableAutoSyncTimeIntervalModel)1, AutoSyncTimeInterval = 15 };
            table.SaveNewXeroTableSyncLog(log);
            // LastSyncWorkStation was left unset on the model yet reads back as this machine's
            // name.
            Assert.Equal(Environment.MachineName, table.GetXeroTableSyncLog(tableID).LastSyncWorkStation);

            // Each partial update carries only its own fields: the expected false and 30 after the
            // later last-sync update show UpdateXeroTableLastSyncInfo left the auto-sync columns
            // alone, although its model holds default values there.
            table.UpdateXeroTableAutoSyncInfo(new XeroTableSyncLogModel { XeroTableID = tableID, EnableAutoSync = false, AutoSyncTimeInterval = 30 });
            table.UpdateXeroTableLastSyncInfo(new XeroTableSyncLogModel { XeroTableID = tableID, LastSyncTimeStamp = synced.AddHours(1), LastSyncWorkStation = "WS2" });
            table.ChangeSyncScheduledStatus((int)tableID, true);
            XeroTableSyncLogModel read = table.GetXeroTableSyncLog(tableID);
            Assert.Equal(new object[] { synced.AddHours(1), "WS2", false, 30, true }, new object[] { read.LastSyncTimeStamp, read.LastSyncWorkStation, read.EnableAutoSync, read.AutoSyncTimeInterval, read.SyncScheduled });

            read.AutoSyncTimeInterval = 45;
            // A full update from the read-back model; GetAllXeroTableSyncLogs is not limited to
            // this test, so the row is picked by its table ID.
            table.UpdateExistingXeroTableSyncLog(read);
            Assert.Equal(45, table.GetAllXeroTableSyncLogs().Single(l => l.XeroTableID == tableID).AutoSyncTimeInterval);
        }

        [Fact]
        public void XeroDBManager_AcceptsTheLoginAndFindsOnlyDatabasesTheServerHas()
        {
            XeroDBManager manager = new XeroDBManager();
            manager.Initialize(_credentials, false);
            Assert.True(manager.TestConnection());
            Assert.True(manager.DatabaseExists());

            // The one-argument Initialize is used with user sa; the same password still logs in,
            // so TestConnection is true while the missing database makes DatabaseExists false.
            manager.Initialize(new XeroDBCredentials { ServerName = _credentials.ServerName, UserName = "sa", Password = _credentials.Password, DatabaseName = "NoSuchCache" });
            Assert.True(manager.TestConnection());
            Assert.False(manager.DatabaseExists());

            manager.Initialize(new XeroDBCredentials { ServerName = _credentials.ServerName, UserName = "sa", Password = "wrong", DatabaseName = "XeroCache" });
            // A wrong password makes TestConnection return false rather than throw.
            Assert.False(manager.TestConnection());
        }
    }
}
