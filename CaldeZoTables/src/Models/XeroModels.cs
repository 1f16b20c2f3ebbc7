/*
 * Plain property models for the rows of the Xero cache tables, for a tenant and for one table's
 * sync state. They hold no logic: only two constructors set starting values, the tracking
 * category's empty option list and the sync log's empty workstation string. Any other property
 * left unset keeps its C# default: null strings, 0 for ints and enums, false bools and
 * DateTime.MinValue dates, the same defaults TryParseHelper returns for DBNull or unparseable
 * cells.
 */
using System;
using System.Collections;

namespace CaldeZo.Models
{
    /// <summary>
    /// One row of each Xero cache table. An ID of 0 marks a record that is not saved yet; the
    /// database gives the key.
    /// </summary>
    public class XeroCurrencyModel
    {
        public int CurrencyID { get; set; }
        public string TenantID { get; set; }
        public int XeroEnumValue { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class XeroGLAccountModel
    {
        public int GLAccountID { get; set; }
        public string XeroGLAccountID { get; set; }
        public string TenantID { get; set; }
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// A new instance holds 0 in each enum property, whether or not that enum names 0.
        /// </summary>
        public EnumXeroGLAccountType AccountType { get; set; }
        public string BankAccountNumber { get; set; }
        public EnumXeroGLAccountStatus AccountStatus { get; set; }
        public string Description { get; set; }
        public EnumXeroGLBankAccountType BankAccountType { get; set; }
        public int BankAccountCurrency { get; set; }
        public string TaxType { get; set; }
        public bool EnablePaymentsToAccount { get; set; }
        public bool ShowInExpenseClaims { get; set; }
        public EnumXeroGLAccountClass AccountClass { get; set; }
        public EnumXeroGLSystemAccountType SystemAccountType { get; set; }
        public string ReportingCode { get; set; }
        public string ReportingCodeName { get; set; }
        /// <summary>
        /// A new instance holds DateTime.MinValue (year 1), which is also what TryParseDate returns
        /// for a DBNull or unparseable cell.
        /// </summary>
        public DateTime XeroLastUpdateDateUTC { get; set; }
    }

    public class XeroContactGroupModel
    {
        public int ContactGroupID { get; set; }
        public string XeroContactGroupID { get; set; }
        public string TenantID { get; set; }
        /// <summary>
        /// An EnumXeroStatus, whereas the tracking category and option models keep their status as
        /// a plain int.
        /// </summary>
        public EnumXeroStatus GroupStatus { get; set; }
        public string GroupName { get; set; }
    }

    public class XeroContactPhoneNumberModel
    {
        public int ContactPhoneNumberID { get; set; }
        public int ContactID { get; set; }
        public EnumXeroContactPhoneNumberType PhoneNumberType { get; set; }
        public string AreaCode { get; set; }
        public string CountryCode { get; set; }
        public string PhoneNumber { get; set; }
    }

    /// <summary>
    /// TrackingCategoryOptions holds XeroTrackingCategoryOptionModel items, filled when the
    /// category is read with its options.
    /// </summary>
    public class XeroTrackingCategoryModel
    {
        public XeroTrackingCategoryModel()
        {
            // Starts as an empty ArrayList so callers can Add without a null check; the public
            // setter can still replace it.
            TrackingCategoryOptions = new ArrayList();
        }

        public int TrackingCategoryID { get; set; }
        public string TrackingCategoryXeroID { get; set; }
        public string TenantID { get; set; }
        public string CategoryName { get; set; }
        public int CategoryStatus { get; set; }
        public ArrayList TrackingCategoryOptions { get; set; }
    }

    public class XeroTrackingCategoryOptionModel
    {
        public int TrackingCategoryOptionID { get; set; }
        /// <summary>
        /// Holds the parent category's TrackingCategoryID, the key that
        /// GetAllTrackingCategoryOptions takes.
        /// </summary>
        public int TrackingCategoryID { get; set; }
        public string CategoryOptionXeroID { get; set; }
        public string CategoryOptionName { get; set; }
        public int CategoryOptionStatus { get; set; }
    }

    /// <summary>
    /// Sync state of one cache table, keyed by XeroTableID.
    /// </summary>
    public class XeroTableSyncLogModel
    {
        public XeroTableSyncLogModel()
        {
            // Set to an empty string so a new log never holds null here; LastSyncTimeStamp, by
            // contrast, starts at DateTime.MinValue.
            LastSyncWorkStation = "";
        }

        public EnumXeroCacheTable XeroTableID { get; set; }
        public DateTime LastSyncTimeStamp { get; set; }
        public string LastSyncWorkStation { get; set; }
        public bool EnableAutoSync { get; set; }
        public EnumXeroCacheTableAutoSyncTimeIntervalModel AutoSyncTimeIntervalMode { get; set; }
        /// <summary>
        /// A bare int kept beside AutoSyncTimeIntervalMode; it starts at 0.
        /// </summary>
        public int AutoSyncTimeInterval { get; set; }
        public bool SyncScheduled { get; set; }
    }

    /// <summary>
    /// A Xero organisation that one Xero API client ID can reach.
    /// </summary>
    public class XeroTenantModel
    {
        /// <summary>
        /// TenantsTable.GetAllTenants fills both properties through TryParseString, so a NULL
        /// column leaves null here.
        /// </summary>
        public string XeroTenantID { get; set; }
        public string TenantName { get; set; }
    }
}
