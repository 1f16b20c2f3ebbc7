/*
 * Exercises the Xero cache tables against a SQL Server database named on the command line. It
 * checks the login and the database, then saves and reads back a currency, a GL account, a contact
 * group with a phone number, a tracking category with one option, and a table sync log, all under
 * a tenant ID made from the clock. Each table object is given the same credentials through
 * Initialize before it is used. Exit code 2 means the argument count is not four, 1 a refused
 * login or missing database, and 0 that every step ran.
 */
using System;
using CaldeZo.Classes;
using CaldeZo.Interfaces;
using CaldeZo.Models;
using CaldeZo.Tables;

namespace CaldeZoExample
{
    /// <summary>
    /// Uses each Xero cache table through its interface, as the cache's callers do.
    /// usage: CaldeZoExample.exe SERVER USER PASSWORD DATABASE
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: CaldeZoExample.exe SERVER USER PASSWORD DATABASE");
                return 2;
            }
            XeroDBCredentials credentials = new XeroDBCredentials { ServerName = args[0], UserName = args[1], Password = args[2], DatabaseName = args[3] };
            XeroDBManager manager = new XeroDBManager();
            manager.Initialize(credentials);
            // The || skips DatabaseExists when TestConnection already failed.
            if (!manager.TestConnection() || !manager.DatabaseExists())
            {
                Console.WriteLine("The server refused the login, or has no database " + args[3] + ".");
                return 1;
            }
            Console.WriteLine("Login accepted; database " + args[3] + " exists.");
            // The suffix is the clock's hour, minute and second, e.g. 14:05:09 gives
            // example-140509; the date is not part of it, so the same time on another day reuses a
            // tenant.
            string tenant = "example-" + DateTime.Now.ToString("HHmmss");

            ICurrenciesTable currencies = new CurrenciesTable();
            currencies.Initialize(credentials);
            currencies.SaveNewCurrency(new XeroCurrencyModel { TenantID = tenant, XeroEnumValue = 1, Code = "ZAR", Description = "Rand" });
            // Reading the row back by code and tenant gives its CurrencyID, which the printout
            // below uses to fetch the updated row by ID.
            XeroCurrencyModel rand = currencies.GetCurrencyByCode("ZAR", tenant);
            rand.Description = "South African Rand";
            currencies.UpdateExistingCurrency(rand);
            Console.WriteLine("Currency " + rand.CurrencyID + " after update: " + currencies.GetCurrencyByID(rand.CurrencyID).Description);

            IGLAccountsTable accounts = new GLAccountsTable();
            accounts.Initialize(credentials, true);
            accounts.SaveNewGLAccount(new XeroGLAccountModel { XeroGLAccountID = tenant + "-200", TenantID = tenant, AccountCode = "200", AccountName = "Sales", TaxType = "OUTPUT", XeroLastUpdateDateUTC = DateTime.UtcNow });
            Console.WriteLine("GL account 200 of " + tenant + ": Xero ID " + accounts.GetGLAccountXeroID("200", tenant) + ", " + accounts.GetAllGLAccounts(tenant).Count + " account(s)");

            IContactGroupsTable groups = new ContactGroupsTable();
            groups.Initialize(credentials);
            groups.SaveNewContactGroup(new XeroContactGroupModel { XeroContactGroupID = tenant + "-g1", TenantID = tenant, GroupName = "Tenants" });
            XeroContactGroupModel group = groups.GetContactGroupByXeroID(tenant + "-g1");
            IContactPhoneNumbersTable phones = new ContactPhoneNumbersTable();
            phones.Initialize(credentials);
            // ContactID here takes the group's ContactGroupID, and the count below is fetched with
            // that same value.
            phones.SaveNewContactPhoneNumber(new XeroContactPhoneNumberModel { ContactID = group.ContactGroupID, AreaCode = "021", CountryCode = "27", PhoneNumber = "555 0100" });
            Console.WriteLine("Contact group " + group.ContactGroupID + " " + group.GroupName + ", phone numbers of contact " + group.ContactGroupID + ": " + phones.GetAllContactPhoneNumbers(group.ContactGroupID).Count);

            ITrackingCategoriesTable categories = new TrackingCategoriesTable();
            categories.Initialize(credentials);
            // The int returned by SaveNewTrackingCategory becomes the option's TrackingCategoryID
            // and is used to fetch the category back.
            int categoryID = categories.SaveNewTrackingCategory(new XeroTrackingCategoryModel { TrackingCategoryXeroID = tenant + "-c1", TenantID = tenant, CategoryName = "Region", CategoryStatus = 1 });
            ITrackingCategoryOptionsTable options = new TrackingCategoryOptionsTable();
            options.Initialize(credentials);
            options.SaveNewTrackingCategoryOption(new XeroTrackingCategoryOptionModel { TrackingCategoryID = categoryID, CategoryOptionXeroID = tenant + "-o1", CategoryOptionName = "North", CategoryOptionStatus = 1 });
            XeroTrackingCategoryModel category = categories.GetTrackingCategoryByID(categoryID);
            // Each element of TrackingCategoryOptions is cast to XeroTrackingCategoryOptionModel,
            // so an element of another type makes the cast throw.
            Console.WriteLine("Tracking category " + categoryID + " " + category.CategoryName + " with option(s): "
                + string.Join(", ", Array.ConvertAll(category.TrackingCategoryOptions.ToArray(), o => ((XeroTrackingCategoryOptionModel)o).CategoryOptionName)));

            XeroTableSyncLogsTable syncLogs = new XeroTableSyncLogsTable();
            syncLogs.Initialize(credentials);
            // The tick count modulo 100000 gives 0 to 99999, which is cast to the enum whether or
            // not it names a member, so repeated runs seldom write under the same table ID.
            EnumXeroCacheTable tableID = (EnumXeroCacheTable)(int)(DateTime.Now.Ticks % 100000);
            syncLogs.SaveNewXeroTableSyncLog(new XeroTableSyncLogModel { XeroTableID = tableID, LastSyncTimeStamp = DateTime.Now, EnableAutoSync = true, AutoSyncTimeInterval = 15 });
            XeroTableSyncLogModel log = syncLogs.GetXeroTableSyncLog(tableID);
            // LastSyncWorkStation was not set in the saved model, so this prints whatever the
            // table stored or returned for it.
            Console.WriteLine("Sync log of table " + (int)tableID + ": last sync " + log.LastSyncTimeStamp + " on " + log.LastSyncWorkStation + ", auto sync every " + log.AutoSyncTimeInterval);
            return 0;
        }
    }
}
