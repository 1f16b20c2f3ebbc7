using CaldeZo.Classes;
using CaldeZo.Interfaces;
using CaldeZo.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace CaldeZo.Tables
{
    // ***********************************************************************
    // <summary>Dervived from XeroDBContext and implement the IGLAccountsTable interface.
    //          This class acts as the interface between XeroConnect & the MS SQL Server database Table - GLAccounts
    //          All SQL queries relating to the GLAccounts Table will be within this class and calling code should
    //          use this class to return, update data in the GLAccounts Table.
    // </summary>
    // ***********************************************************************
    [ClassInterface(ClassInterfaceType.None)]
    public class GLAccountsTable : XeroDBContext, IGLAccountsTable
    {
        /// <summary>Retrieves a XeroGLAccountModel instance populated with the values from the passed in DataRow</summary>
        /// <param name="row">Row returned from a DataTable</param>
        /// <returns>XeroGLAccountModel instance populated with the values in the passed in DataRow</returns>
        private XeroGLAccountModel GetInstanceFromRow(DataRow row)
        {
            // Integer columns are cast straight to their enum types. A stored number with no
            // matching enum member still casts without error and is kept as a raw value.
            // AccountType, AccountStatus, BankAccountType, AccountClass and SystemAccount are all
            // stored as ints.
            return new XeroGLAccountModel
            {
                GLAccountID = TryParseHelper.TryParseInt(row["GLAccountID"]),
                XeroGLAccountID = TryParseHelper.TryParseString(row["XeroGLAccountID"]),
                TenantID = TryParseHelper.TryParseString(row["TenantID"]),
                AccountCode = TryParseHelper.TryParseString(row["AccountCode"]),
                AccountName = TryParseHelper.TryParseString(row["AccountName"]),
                AccountType = (EnumXeroGLAccountType)TryParseHelper.TryParseInt(row["AccountType"]),
                BankAccountNumber = TryParseHelper.TryParseString(row["BankAccountNumber"]),
                AccountStatus = (EnumXeroGLAccountStatus)TryParseHelper.TryParseInt(row["AccountStatus"]),
                Description = TryParseHelper.TryParseString(row["Description"]),
                BankAccountType = (EnumXeroGLBankAccountType)TryParseHelper.TryParseInt(row["BankAccountType"]),
                BankAccountCurrency = TryParseHelper.TryParseInt(row["BankAccountCurrency"]),
                TaxType = TryParseHelper.TryParseString(row["TaxType"]),
                EnablePaymentsToAccount = TryParseHelper.TryParseBool(row["EnablePaymentsToAccount"]),
                ShowInExpenseClaims = TryParseHelper.TryParseBool(row["ShowInExpenseClaims"]),
                AccountClass = (EnumXeroGLAccountClass)TryParseHelper.TryParseInt(row["AccountClass"]),
                SystemAccountType = (EnumXeroGLSystemAccountType)TryParseHelper.TryParseInt(row["SystemAccount"]),
                ReportingCode = TryParseHelper.TryParseString(row["ReportingCode"]),
                ReportingCodeName = TryParseHelper.TryParseString(row["ReportingCodeName"]),
                XeroLastUpdateDateUTC = TryParseHelper.TryParseDate(row["XeroLastUpdateDateUTC"])
            };
        }

        /// <summary>Retrieves a list of sql parameters from the passed in XeroGLAccountModel</summary>
        /// <param name="xeroGLAccountModel">XeroGLAccountModel instance</param>
        /// <returns>List containing the XeroGLAccountModel attributes in the form of sql parameters</returns>
        private List<Parameter> GetParameters(XeroGLAccountModel xeroGLAccountModel)
        {
            // Names are shortened in places (bankAccNumber, bankAccType, bankAccCurrency,
            // enablePayments, accountID), so they differ from the column names. The INSERT and
            // UPDATE placeholders must use these exact names.
            List<Parameter> parameters = new List<Parameter>();
            Parameter param = new Parameter("xeroGLAccountID", xeroGLAccountModel.XeroGLAccountID, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("tenantID", xeroGLAccountModel.TenantID, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("accountCode", xeroGLAccountModel.AccountCode, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("accountName", xeroGLAccountModel.AccountName, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("accountType", (int)xeroGLAccountModel.AccountType, System.Data.SqlDbType.Int);
            parameters.Add(param);
            param = new Parameter("bankAccNumber", xeroGLAccountModel.BankAccountNumber, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("accountStatus", (int)xeroGLAccountModel.AccountStatus, System.Data.SqlDbType.Int);
            parameters.Add(param);
            param = new Parameter("description", xeroGLAccountModel.Description, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("bankAccType", (int)xeroGLAccountModel.BankAccountType, System.Data.SqlDbType.Int);
            parameters.Add(param);
            param = new Parameter("bankAccCurrency", xeroGLAccountModel.BankAccountCurrency, System.Data.SqlDbType.Int);
            parameters.Add(param);
            param = new Parameter("taxType", xeroGLAccountModel.TaxType, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("enablePayments", xeroGLAccountModel.EnablePaymentsToAccount, System.Data.SqlDbType.Bit);
            parameters.Add(param);
            param = new Parameter("showInExpenseClaims", xeroGLAccountModel.ShowInExpenseClaims, System.Data.SqlDbType.Bit);
            parameters.Add(param);
            // AccountClass is passed as the enum value itself, unlike the other enum fields, which
            // are cast to int first.
            param = new Parameter("accountClass", xeroGLAccountModel.AccountClass, System.Data.SqlDbType.Int);
            parameters.Add(param);
            param = new Parameter("systemAccount", (int)xeroGLAccountModel.SystemAccountType, System.Data.SqlDbType.Int);
            parameters.Add(param);
            param = new Parameter("reportingCode", xeroGLAccountModel.ReportingCode, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("reportingCodeName", xeroGLAccountModel.ReportingCodeName, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            // The UTC timestamp is sent as SQL DateTime, which has no time-zone information; the
            // value is stored exactly as the model holds it.
            param = new Parameter("xeroLastUpdateDateUTC", xeroGLAccountModel.XeroLastUpdateDateUTC, System.Data.SqlDbType.DateTime);
            parameters.Add(param);
            // GLAccountID is skipped when it is 0 (a new record), because the INSERT has no
            // @accountID placeholder. An update with 0 supplies no @accountID and cannot match any
            // row.
            if (xeroGLAccountModel.GLAccountID != 0)
            {
                param = new Parameter("accountID", xeroGLAccountModel.GLAccountID, SqlDbType.Int);
                parameters.Add(param);
            }
            return parameters;
        }

        /// <summary>Initializes the database connection setup and configuration settings.</summary>
        /// <param name="dbCredentials">DB connection credentials model instance.</param>
        /// <param name="keepConnectionsOpen">Flag to keep connections open.</param>
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            // Must run before any other method; until Connection is set, every query returns empty
            // or null and every write is skipped.
            this.DBCredentials = dbCredentials;
            this.KeepConnectionOpen = keepConnectionsOpen;
            this.Connection = new System.Data.SqlClient.SqlConnection(GenerateConnectionString(true));
        }

        /// <summary>Retrieves all GLAccounts from the GLAccounts table.</summary>
        /// <param name="tenantID">Xero company ID (property) for which to retrieve GLAccounts. </param>
        /// <returns>A list containing all GLAccounts available from the GLAccounts Table.</returns>
        public System.Collections.ArrayList GetAllGLAccounts(string tenantID)
        {
            System.Collections.ArrayList GLAccounts = new System.Collections.ArrayList();
            if (this.Connection != null)
            {
                // Ordered by AccountCode so the list follows chart-of-accounts code order for that
                // tenant. An unknown tenant gives an empty list.
                string sqlString = "SELECT * FROM GLAccounts WHERE TenantID = @tenantID ORDER BY AccountCode";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("tenantID", tenantID, System.Data.SqlDbType.VarChar);
                parameters.Add(param);
                DataTable dtGLAccount = this.ExecuteQueryDT(sqlString, parameters);
                foreach (DataRow row in dtGLAccount.Rows)
                {
                    XeroGLAccountModel GLAccount = GetInstanceFromRow(row);
                    GLAccounts.Add(GLAccount);
                }
            }
            return GLAccounts;
        }

        /// <summary>Retrieves a GLAccount from the GLAccounts table by its GLAccountID.</summary>
        /// <param name="accountID">GLAccountID to query by.</param>
        /// <returns>Instance of XeroGLAccountModel if found in the local DB, null otherwise.</returns>
        public XeroGLAccountModel GetGLAccountByID(int accountID)
        {
            XeroGLAccountModel GLAccount = null;
            if (this.Connection != null)
            {
                string sqlString = "SELECT * FROM GLAccounts WHERE GLAccountID = @accountID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("accountID", accountID, SqlDbType.Int);
                parameters.Add(param);
                DataTable dtGLAccount = this.ExecuteQueryDT(sqlString, parameters);
                // Exactly one match is required; anything else returns null.
                if (dtGLAccount.Rows.Count == 1)
                {
                    GLAccount = GetInstanceFromRow(dtGLAccount.Rows[0]);
                }
            }
            return GLAccount;
        }

        /// <summary>Retrieves a GLAccount from the GLAccounts table by its XeroGLAccountID.</summary>
        /// <param name="xeroGLAccountID">XeroGLAccountID to query by.</param>
        /// <returns>Instance of XeroGLAccountModel if found in the local DB, null otherwise.</returns>
        public XeroGLAccountModel GetGLAccountByXeroGLAccountID(string xeroGLAccountID)
        {
            XeroGLAccountModel GLAccount = null;
            if (this.Connection != null)
            {
                // The remote account ID is matched without TenantID. The same ID stored under two
                // tenants gives two rows, and the method returns null.
                string sqlString = "SELECT * FROM GLAccounts WHERE XeroGLAccountID = @xeroGLAccountID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("xeroGLAccountID", xeroGLAccountID, System.Data.SqlDbType.VarChar);
                parameters.Add(param);
                DataTable dtGLAccount = this.ExecuteQueryDT(sqlString, parameters);
                if (dtGLAccount.Rows.Count == 1)
                {
                    GLAccount = GetInstanceFromRow(dtGLAccount.Rows[0]);
                }
            }

            return GLAccount;
        }

        /// <summary>Retrieves a GLAccount from the GLAccounts table by its AccountCode value.</summary>
        /// <param name="accountCode">AccountCode string to query by.</param>
        /// <returns>Instance of XeroGLAccountModel if found in the local DB, null otherwise.</returns>
        public XeroGLAccountModel GetGLAccountByAccountCode(string accountCode)
        {
            XeroGLAccountModel GLAccount = null;
            if (this.Connection != null)
            {
                // AccountCode is matched across all tenants. Codes repeated by different companies
                // give several rows, so the result is null. GetGLAccountXeroID scopes the same
                // code by tenant.
                string sqlString = "SELECT * FROM GLAccounts WHERE AccountCode = @accountCode";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("accountCode", accountCode, System.Data.SqlDbType.VarChar);
                parameters.Add(param);
                DataTable dtGLAccount = this.ExecuteQueryDT(sqlString, parameters);
                if (dtGLAccount.Rows.Count == 1)
                {
                    GLAccount = GetInstanceFromRow(dtGLAccount.Rows[0]);
                }
            }

            return GLAccount;
        }

        /// <summary>Retrieves the Xero ID for a GLAccount from the GLAccounts table using its AccountCode and tenantID values.</summary>
        /// <param name="accountCode">AccountCode string to query by.</param>
        /// <param name="tenantID">Xero company ID (property) ID for which to retrieve GLAccount ID for</param>
        /// <returns> Xero ID for the GLAccount from the GLAccounts table using its AccountCode and tenantID values.</returns>
        public string GetGLAccountXeroID(string accountCode, string tenantID)
        {
            // Starts as an empty string rather than null, so callers get "" when there is no
            // connection or no single match.
            string xeroID = "";
            if (this.Connection != null)
            {
                // Only the remote ID column is selected, and AccountCode plus TenantID narrow the
                // result to one company's account.
                string sqlString = "SELECT XeroGLAccountID FROM GLAccounts WHERE AccountCode = @accountCode AND TenantID = @xeroTenantID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("accountCode", accountCode, System.Data.SqlDbType.VarChar);
                parameters.Add(param);
                param = new Parameter("xeroTenantID", tenantID, System.Data.SqlDbType.VarChar);
                parameters.Add(param);
                DataTable dtGLAccount = this.ExecuteQueryDT(sqlString, parameters);
                if (dtGLAccount.Rows.Count == 1)
                {
                    xeroID = TryParseHelper.TryParseString(dtGLAccount.Rows[0]["XeroGLAccountID"]);
                }
            }

            return xeroID;
        }

        /// <summary>Saves the passed in XeroGLAccount model instance as new record in the GLAccounts table.</summary>
        /// <param name="xeroGLAccountModel">XeroGLAccountModel instance model to create into a new record in the database.</param>
        public void SaveNewGLAccount(XeroGLAccountModel xeroGLAccountModel)
        {
            if (this.Connection != null)
            {
                // GLAccountID is not inserted because it is generated by the database; the passed
                // model's GLAccountID stays 0.
                string sqlString = "INSERT INTO GLAccounts(XeroGLAccountID, TenantID, AccountCode, AccountName, AccountType, BankAccountNumber, AccountStatus, Description, BankAccountType, BankAccountCurrency, TaxType, EnablePaymentsToAccount, ShowInExpenseClaims, AccountClass, SystemAccount, ReportingCode, ReportingCodeName, XeroLastUpdateDateUTC) VALUES (@xeroGLAccountID, @tenantID, @accountCode, @accountName, @accountType, @bankAccNumber, @accountStatus, @description, @bankAccType, @bankAccCurrency, @taxType, @enablePayments, @showInExpenseClaims, @accountClass, @systemAccount, @reportingCode, @reportingCodeName, @xeroLastUpdateDateUTC)";
                List<Parameter> parameters = GetParameters(xeroGLAccountModel);
                this.ExecuteNonQuery(sqlString, parameters);
            }
        }

        /// <summary>Saves the passed in XeroGLAccount model instance as a modification record in the GLAccounts table.</summary>
        /// <param name="xeroGLAccountModel">XeroGLAccountModel instance model to update a record in the database with.</param>
        public void UpdateExistingGLAccount(XeroGLAccountModel xeroGLAccountModel)
        {
            if (this.Connection != null)
            {
                // Every column including XeroGLAccountID and TenantID is overwritten from the
                // model, so the model must be fully populated. Fields left at defaults replace
                // stored values.
                string sqlString = "UPDATE GLAccounts SET XeroGLAccountID = @xeroGLAccountID, TenantID = @tenantID, " +
                    "AccountCode = @accountCode, AccountName = @accountName, AccountType = @accountType, BankAccountNumber = @bankAccNumber, " +
                    "AccountStatus = @accountStatus, Description = @description, BankAccountType = @bankAccType, BankAccountCurrency = @bankAccCurrency, " +
                    "TaxType = @taxType, EnablePaymentsToAccount = @enablePayments, ShowInExpenseClaims = @showInExpenseClaims, AccountClass = @accountClass, " +
                    "SystemAccount = @systemAccount, ReportingCode = @reportingCode, ReportingCodeName = @reportingCodeName, " +
                    "XeroLastUpdateDateUTC = @xeroLastUpdateDateUTC WHERE GLAccountID = @accountID";
                List<Parameter> parameters = GetParameters(xeroGLAccountModel);
                this.ExecuteNonQuery(sqlString, parameters);
            }
        }
    }
}
