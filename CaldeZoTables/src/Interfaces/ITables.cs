/*
 * Declares the public methods of six Xero cache tables as interfaces that callers reach each table
 * through. Every interface starts with an Initialize like TenantsTable's and XeroDBManager's,
 * taking credentials and whether the connection stays open between calls. Readers look records up
 * by the database's int key, by the Xero-side string ID, or by tenant, and return one model or an
 * ArrayList; Save and Update methods each take one model.
 */
using System.Collections;
using CaldeZo.Classes;
using CaldeZo.Models;

namespace CaldeZo.Interfaces
{
    // The tables generate no class interface (ClassInterfaceType.None), so callers reach each one
    // through its interface here, which declares the table's public methods.

    public interface ICurrenciesTable
    {
        /// <summary>
        /// A call through the interface gets this false default, because C# takes optional values
        /// from the type the call is made through, not from the class behind it.
        /// </summary>
        void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false);
        ArrayList GetAllCurrencies(string tenantID);
        XeroCurrencyModel GetCurrencyByID(int currencyID);
        XeroCurrencyModel GetCurrencyByXeroEnumValue(int xeroEnumValue);
        /// <summary>
        /// Needs the tenant ID as well as the code, while the lookups by currency ID or Xero enum
        /// value take no tenant.
        /// </summary>
        XeroCurrencyModel GetCurrencyByCode(string currencyCode, string xeroTenantID);
        void SaveNewCurrency(XeroCurrencyModel xeroCurrencyModel);
        void UpdateExistingCurrency(XeroCurrencyModel xeroCurrencyModel);
    }

    public interface IGLAccountsTable
    {
        void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false);
        ArrayList GetAllGLAccounts(string tenantID);
        XeroGLAccountModel GetGLAccountByID(int accountID);
        XeroGLAccountModel GetGLAccountByXeroGLAccountID(string xeroGLAccountID);
        /// <summary>
        /// Takes no tenant, unlike GetGLAccountXeroID below, which takes the code together with a
        /// tenant ID.
        /// </summary>
        XeroGLAccountModel GetGLAccountByAccountCode(string accountCode);
        string GetGLAccountXeroID(string accountCode, string tenantID);
        void SaveNewGLAccount(XeroGLAccountModel xeroGLAccountModel);
        void UpdateExistingGLAccount(XeroGLAccountModel xeroGLAccountModel);
    }

    public interface IContactGroupsTable
    {
        void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false);
        ArrayList GetAllContactGroups(string tenantID);
        XeroContactGroupModel GetContactGroupByXeroID(string xeroContactGroupID);
        XeroContactGroupModel GetContactGroupByID(int contactGroupID);
        void SaveNewContactGroup(XeroContactGroupModel xeroContactGroupModel);
        void UpdateExistingContactGroup(XeroContactGroupModel xeroContactGroupModel);
    }

    public interface IContactPhoneNumbersTable
    {
        void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false);
        /// <summary>
        /// Keyed by the contact's int ID rather than a tenant; DeleteContactPhoneNumbers below
        /// takes the same key.
        /// </summary>
        ArrayList GetAllContactPhoneNumbers(int contactID);
        XeroContactPhoneNumberModel GetContactPhoneNumberByType(int contactID, EnumXeroContactPhoneNumberType phoneNumberType);
        void SaveNewContactPhoneNumber(XeroContactPhoneNumberModel xeroContactPhoneNoModel);
        void UpdateExistingContactPhoneNumber(XeroContactPhoneNumberModel xeroContactPhoneNoModel);
        void DeleteContactPhoneNumbers(int contactID);
    }

    public interface ITrackingCategoriesTable
    {
        void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false);
        /// <summary>
        /// Through this interface loadOptions defaults to true; options go into the model's
        /// TrackingCategoryOptions list.
        /// </summary>
        ArrayList GetAllTrackingCategories(string tenantID, bool loadOptions = true);
        XeroTrackingCategoryModel GetTrackingCategoryByID(int trackingCategoryID, bool loadOptions = true);
        XeroTrackingCategoryModel GetTrackingCategoryByXeroID(string trackingCategoryXeroID, bool loadOptions = true);
        /// <summary>
        /// The only Save in these interfaces that returns a value, an int; every other Save here
        /// returns void.
        /// </summary>
        int SaveNewTrackingCategory(XeroTrackingCategoryModel xeroTrackingCategoryModel);
        void UpdateExistingTrackingCategory(XeroTrackingCategoryModel xeroTrackingCategoryModel);
    }

    public interface ITrackingCategoryOptionsTable
    {
        void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false);
        /// <summary>
        /// Takes the parent category's int key, the same number held in
        /// XeroTrackingCategoryOptionModel.TrackingCategoryID.
        /// </summary>
        ArrayList GetAllTrackingCategoryOptions(int trackingCategoryID);
        XeroTrackingCategoryOptionModel GetTrackingCategoryOptionByID(int trackingCategoryOptionID);
        XeroTrackingCategoryOptionModel GetTrackingCategoryOptionByXeroID(string categoryOptionXeroID);
        void SaveNewTrackingCategoryOption(XeroTrackingCategoryOptionModel categoryOptionModel);
        void UpdateExistingTrackingCategoryOption(XeroTrackingCategoryOptionModel categoryOptionModel);
    }
}
