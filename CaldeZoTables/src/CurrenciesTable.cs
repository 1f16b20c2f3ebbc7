using CaldeZo.Classes;
using CaldeZo.Interfaces;
using CaldeZo.Models;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace CaldeZo.Tables
{
    // ***********************************************************************
    // <summary>Dervived from XeroDBContext and implement the ICurrenciesTable interface.
    //          This class acts as the interface between XeroConnect & the MS SQL Server database Table - Currencies
    //          All SQL queries relating to the Currencies Table will be within this class and calling code should
    //          use this class to return, update data in the Currencies Table.
    // </summary>
    // ***********************************************************************
    [ClassInterface(ClassInterfaceType.None)]
    public class CurrenciesTable : XeroDBContext, ICurrenciesTable
    {
        /// <summary>Retrieves a XeroCurrencyModel instance populated with the values from the passed in DataRow</summary>
        /// <param name="row">Row returned from a DataTable</param>
        /// <returns>XeroCurrencyModel instance populated with the values in the passed in DataRow</returns>
        private XeroCurrencyModel GetInstanceFromRow(DataRow row)
        {
            // Each column goes through TryParseHelper rather than a direct cast, so DBNull or
            // unexpected values in the row become whatever default that helper returns instead of
            // raising a cast exception.
            return new XeroCurrencyModel
            {
                CurrencyID = TryParseHelper.TryParseInt(row["CurrencyID"]),
                TenantID = TryParseHelper.TryParseString(row["TenantID"]),
                XeroEnumValue = TryParseHelper.TryParseInt(row["XeroEnumValue"]),
                Code = TryParseHelper.TryParseString(row["Code"]),
                Description = TryParseHelper.TryParseString(row["Description"])
            };
        }

        /// <summary>Retrieves a list of sql parameters from the passed in XeroCurrencyModel</summary>
        /// <param name="xeroCurrencyModel">XeroCurrencyModel instance</param>
        /// <returns>List containing the XeroCurrencyModel attributes in the form of sql parameters</returns>
        private List<Parameter> GetParameters(XeroCurrencyModel xeroCurrencyModel)
        {
            // Parameter names here must match the @ placeholders in both the INSERT and UPDATE
            // statements; renaming one without the other makes the statement fail at execution.
            List<Parameter> parameters = new List<Parameter>();
            Parameter param = new Parameter("tenantID", xeroCurrencyModel.TenantID, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("xeroEnumValue", xeroCurrencyModel.XeroEnumValue, System.Data.SqlDbType.Int);
            parameters.Add(param);
            param = new Parameter("code", xeroCurrencyModel.Code, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            param = new Parameter("description", xeroCurrencyModel.Description, System.Data.SqlDbType.VarChar);
            parameters.Add(param);
            // CurrencyID is left out for new records, where it is still 0 and the INSERT has no
            // @currencyID placeholder. An update with CurrencyID 0 therefore gets no @currencyID
            // value, so its WHERE clause cannot be satisfied.
            if (xeroCurrencyModel.CurrencyID != 0)
            {
                param = new Parameter("currencyID", xeroCurrencyModel.CurrencyID, SqlDbType.Int);
                parameters.Add(param);
            }
            return parameters;
        }

        /// <summary>Initializes the database connection setup and configuration settings.</summary>
        /// <param name="dbCredentials">DB connection credentials model instance.</param>
        /// <param name="keepConnectionsOpen">Flag to keep connections open.</param>
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            // Credentials and the keep-open flag are stored before the connection string is
            // generated, since GenerateConnectionString reads the context state. Every query
            // method below does nothing while Connection is still null, so Initialize must be
            // called first.
            this.DBCredentials = dbCredentials;
            this.KeepConnectionOpen = keepConnectionsOpen;
            this.Connection = new System.Data.SqlClient.SqlConnection(GenerateConnectionString(true));
        }

        /// <summary>Retrieves all currencies from the Currencies table.</summary>
        /// <param name="tenantID">Xero company ID (property) for which to retrieve currencies. </param>
        /// <returns>A list containing all currency available from the Currency Table.</returns>
        public System.Collections.ArrayList GetAllCurrencies(string tenantID)
        {
            System.Collections.ArrayList currencies = new System.Collections.ArrayList();
            if (this.Connection != null)
            {
                // Results are restricted to one tenant and ordered by Code, so callers get a
                // stable alphabetical list. An unknown tenant yields an empty list, not null.
                string sqlString = "SELECT * FROM Currencies WHERE TenantID = @tenantID ORDER BY Code";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("tenantID", tenantID, System.Data.SqlDbType.VarChar);
                parameters.Add(param);
                DataTable dtCurrency = this.ExecuteQueryDT(sqlString, parameters);
                foreach (DataRow row in dtCurrency.Rows)
                {
                    XeroCurrencyModel Currency = GetInstanceFromRow(row);
                    currencies.Add(Currency);
                }
            }
            return currencies;
        }

        /// <summary>Retrieves a currency from the Currencies table by its CurrencyID.</summary>
        /// <param name="currencyID">CurrencyID to query by.</param>
        /// <returns>Instance of XeroCurrencyModel if found in the local DB, null otherwise.</returns>
        public XeroCurrencyModel GetCurrencyByID(int currencyID)
        {
            XeroCurrencyModel currency = null;
            if (this.Connection != null)
            {
                // CurrencyID is the local key and is not scoped by tenant, so no TenantID filter
                // is needed here.
                string sqlString = "SELECT * FROM Currencies WHERE CurrencyID = @currencyID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("currencyID", currencyID, SqlDbType.Int);
                parameters.Add(param);
                DataTable dtCurrency = this.ExecuteQueryDT(sqlString, parameters);
                // Exactly one row is required; zero or several matches both return null rather
                // than picking a row.
                if (dtCurrency.Rows.Count == 1)
                {
                    currency = GetInstanceFromRow(dtCurrency.Rows[0]);
                }
            }
            return currency;
        }

        /// <summary>Retrieves a currency from the Currencies table by its XeroEnumValue.</summary>
        /// <param name="xeroEnumValue">XeroEnumValue to query by.</param>
        /// <returns>Instance of XeroCurrencyModel if found in the local DB, null otherwise.</returns>
        public XeroCurrencyModel GetCurrencyByXeroEnumValue(int xeroEnumValue)
        {
            XeroCurrencyModel currency = null;
            if (this.Connection != null)
            {
                // This lookup has no TenantID filter. If the same enum value is stored for more
                // than one tenant, the row count exceeds one and the method returns null.
                string sqlString = "SELECT * FROM Currencies WHERE XeroEnumValue = @xeroEnumValue";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("xeroEnumValue", xeroEnumValue, SqlDbType.Int);
                parameters.Add(param);
                DataTable dtCurrency = this.ExecuteQueryDT(sqlString, parameters);
                if (dtCurrency.Rows.Count == 1)
                {
                    currency = GetInstanceFromRow(dtCurrency.Rows[0]);
                }
            }

            return currency;
        }

        /// <summary>
        /// Retrieves a currency from the Currencies table by its Code value.
        /// </summary>
        /// <param name="currencyCode">Currency code to query by.</param>
        /// <param name="xeroTenantID">Xero company ID (property) to query by.</param>
        /// <returns>XeroCurrencyModel</returns>
        public XeroCurrencyModel GetCurrencyByCode(string currencyCode, string xeroTenantID)
        {
            XeroCurrencyModel currency = null;
            if (this.Connection != null)
            {
                // Code is matched together with TenantID because the same currency code can exist
                // once per company.
                string sqlString = "SELECT * FROM Currencies WHERE Code = @code AND TenantID = @xeroTenantID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter param = new Parameter("code", currencyCode, System.Data.SqlDbType.VarChar);
                parameters.Add(param);
                param = new Parameter("xeroTenantID", xeroTenantID, System.Data.SqlDbType.VarChar);
                parameters.Add(param);
                DataTable dtCurrency = this.ExecuteQueryDT(sqlString, parameters);
                if (dtCurrency.Rows.Count == 1)
                {
                    currency = GetInstanceFromRow(dtCurrency.Rows[0]);
                }
            }

            return currency;
        }

        /// <summary>Saves the passed in XeroCurrency model instance as new record in the Currencies table.</summary>
        /// <param name="xeroCurrencyModel">XeroCurrencyModel instance model to create into a new record in the database.</param>
        public void SaveNewCurrency(XeroCurrencyModel xeroCurrencyModel)
        {
            if (this.Connection != null)
            {
                // CurrencyID is not inserted; the new key comes from the database. The model
                // passed in keeps CurrencyID 0 afterwards.
                string sqlString = "INSERT INTO Currencies(TenantID, XeroEnumValue, Code, Description) VALUES (@tenantID, @xeroEnumValue, @code, @description)";
                List<Parameter> parameters = GetParameters(xeroCurrencyModel);
                this.ExecuteNonQuery(sqlString, parameters);
            }
        }

        /// <summary>Saves the passed in XeroCurrency model instance as a modification record in the Currencies table.</summary>
        /// <param name="xeroCurrencyModel">XeroCurrencyModel instance model to update a record in the database with.</param>
        public void UpdateExistingCurrency(XeroCurrencyModel xeroCurrencyModel)
        {
            if (this.Connection != null)
            {
                // TenantID is rewritten as well, so an update can move a record to another tenant
                // if the model carries a different TenantID.
                string sqlString = "UPDATE Currencies SET TenantID = @tenantID, XeroEnumValue = @xeroEnumValue, Code = @code, Description = @description WHERE CurrencyID = @currencyID";
                List<Parameter> parameters = GetParameters(xeroCurrencyModel);
                this.ExecuteNonQuery(sqlString, parameters);
            }
        }
    }
}
