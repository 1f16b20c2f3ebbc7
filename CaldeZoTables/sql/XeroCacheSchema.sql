-- The Xero cache database: one table for each CaldeZo table class, with the columns that their
-- queries read and write. Run it in an empty database.
CREATE TABLE Tenants (
    TenantID INT IDENTITY(1,1) PRIMARY KEY,
    XeroTenantID VARCHAR(50) NOT NULL,
    TenantName VARCHAR(255) NOT NULL,
    XeroAPIClientID VARCHAR(100) NOT NULL
)
GO
CREATE TABLE Currencies (
    CurrencyID INT IDENTITY(1,1) PRIMARY KEY,
    TenantID VARCHAR(50) NOT NULL,
    XeroEnumValue INT NOT NULL,
    Code VARCHAR(10) NOT NULL,
    Description VARCHAR(255) NULL
)
GO
CREATE TABLE GLAccounts (
    GLAccountID INT IDENTITY(1,1) PRIMARY KEY,
    XeroGLAccountID VARCHAR(50) NOT NULL,
    TenantID VARCHAR(50) NOT NULL,
    AccountCode VARCHAR(10) NULL,
    AccountName VARCHAR(150) NULL,
    AccountType INT NOT NULL,
    BankAccountNumber VARCHAR(50) NULL,
    AccountStatus INT NOT NULL,
    Description VARCHAR(4000) NULL,
    BankAccountType INT NOT NULL,
    BankAccountCurrency INT NOT NULL,
    TaxType VARCHAR(50) NULL,
    EnablePaymentsToAccount BIT NOT NULL,
    ShowInExpenseClaims BIT NOT NULL,
    AccountClass INT NOT NULL,
    SystemAccount INT NOT NULL,
    ReportingCode VARCHAR(50) NULL,
    ReportingCodeName VARCHAR(255) NULL,
    XeroLastUpdateDateUTC DATETIME NULL
)
GO
CREATE TABLE ContactGroups (
    ContactGroupID INT IDENTITY(1,1) PRIMARY KEY,
    XeroContactGroupID VARCHAR(50) NOT NULL,
    TenantID VARCHAR(50) NOT NULL,
    GroupStatus INT NOT NULL,
    GroupName VARCHAR(255) NULL
)
GO
CREATE TABLE ContactPhoneNumbers (
    ContactPhoneNumberID INT IDENTITY(1,1) PRIMARY KEY,
    ContactID INT NOT NULL,
    PhoneNumberType INT NOT NULL,
    AreaCode VARCHAR(10) NULL,
    CountryCode VARCHAR(20) NULL,
    PhoneNumber VARCHAR(50) NULL
)
GO
CREATE TABLE TrackingCategories (
    TrackingCategoryID INT IDENTITY(1,1) PRIMARY KEY,
    TrackingCategoryXeroID VARCHAR(50) NOT NULL,
    TenantID VARCHAR(50) NOT NULL,
    CategoryName VARCHAR(100) NULL,
    CategoryStatus INT NOT NULL
)
GO
CREATE TABLE TrackingCategoryOptions (
    TrackingCategoryOptionID INT IDENTITY(1,1) PRIMARY KEY,
    TrackingCategoryID INT NOT NULL,
    CategoryOptionXeroID VARCHAR(50) NOT NULL,
    CategoryOptionName VARCHAR(100) NULL,
    CategoryOptionStatus INT NOT NULL
)
GO
CREATE TABLE XeroTableSyncLogs (
    XeroTableID INT NOT NULL PRIMARY KEY,
    LastSyncTimeStamp DATETIME NULL,
    LastSyncWorkStation VARCHAR(255) NULL,
    EnableAutoSync BIT NOT NULL,
    AutoSyncTimeIntervalMode INT NOT NULL,
    AutoSyncTimeInterval INT NOT NULL,
    SyncScheduled BIT NOT NULL
)
GO
