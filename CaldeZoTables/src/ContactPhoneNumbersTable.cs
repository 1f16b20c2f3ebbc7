/*
 * Reads and writes the ContactPhoneNumbers table, which stores numbers per contact, keyed by
 * ContactPhoneNumberID and told apart by PhoneNumberType. Initialize sets up the inherited context
 * and Connection. Until then, every other public method does nothing or returns an empty list or
 * null. Rows become XeroContactPhoneNumberModel objects through GetInstanceFromRow. Inserts and
 * updates take their values from GetParameters, whose optional key parameter decides whether an
 * update has a row to match.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using CaldeZo.Classes;
using CaldeZo.Interfaces;
using CaldeZo.Models;
using System.Collections;

namespace CaldeZo.Tables
{
    /// <summary>
    /// No class interface is generated, so COM clients use this type only through
    /// IContactPhoneNumbersTable or its other interfaces.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]

    public class ContactPhoneNumbersTable : XeroDBContext, IContactPhoneNumbersTable
    {
        /// <summary>
        /// PhoneNumberType is stored as an int and cast to the enum unchecked. Any stored integer
        /// yields an enum value, defined or not.
        /// </summary>
        private XeroContactPhoneNumberModel GetInstanceFromRow(DataRow row)
        {
            var contactPhoneNumberModel = new XeroContactPhoneNumberModel()
            {
                ContactPhoneNumberID = TryParseHelper.TryParseInt(row["ContactPhoneNumberID"]),
                ContactID = TryParseHelper.TryParseInt(row["ContactID"]),
                PhoneNumberType = (EnumXeroContactPhoneNumberType)TryParseHelper.TryParseInt(row["PhoneNumberType"]),
                AreaCode = TryParseHelper.TryParseString(row["AreaCode"]),
                CountryCode = TryParseHelper.TryParseString(row["CountryCode"]),
                PhoneNumber = TryParseHelper.TryParseString(row["PhoneNumber"])
            };
            return contactPhoneNumberModel;
        }
        /// <summary>
        /// The key is added only when ContactPhoneNumberID is nonzero. An unsaved model with ID 0
        /// yields five parameters, enough for the insert. A stored one with ID 42 yields six, the
        /// sixth feeding the update's WHERE clause. The insert SQL has no placeholder for that
        /// sixth parameter.
        /// </summary>
        private List<Parameter> GetParameters(XeroContactPhoneNumberModel xeroContactPhoneModel)
        {
            var parameters = new List<Parameter>();
            var parameter = new Parameter("contactID", xeroContactPhoneModel.ContactID, SqlDbType.Int);
            parameters.Add(parameter);

            parameter = new Parameter("phoneNumType", (int)xeroContactPhoneModel.PhoneNumberType, SqlDbType.Int);
            parameters.Add(parameter);

            parameter = new Parameter("areaCode", xeroContactPhoneModel.AreaCode, SqlDbType.VarChar);
            parameters.Add(parameter);

            parameter = new Parameter("countryCode", xeroContactPhoneModel.CountryCode, SqlDbType.VarChar);
            parameters.Add(parameter);

            parameter = new Parameter("phoneNumber", xeroContactPhoneModel.PhoneNumber, SqlDbType.VarChar);
            parameters.Add(parameter);

            if (xeroContactPhoneModel.ContactPhoneNumberID != 0)
            {
                parameter = new Parameter("contactPhoneNumberID", xeroContactPhoneModel.ContactPhoneNumberID, SqlDbType.Int);
                parameters.Add(parameter);
            }
            return parameters;
        }
        /// <summary>
        /// Same setup as the other tables: it stores the credentials and connection flag, then
        /// builds Connection from the generated string.
        /// </summary>
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            DBCredentials = dbCredentials;
            KeepConnectionOpen = keepConnectionsOpen;
            Connection = new SqlConnection(GenerateConnectionString(true));
        }

        /// <summary>
        /// The query has no ORDER BY, so the order is whatever the database returns. The list is
        /// empty when the contact has no numbers or Connection is null.
        /// </summary>
        public ArrayList GetAllContactPhoneNumbers(int contactID)
        {
            var listContactPhoneModel = new ArrayList();

            if (Connection != null)
            {
                var sqlQuery = "SELECT * FROM ContactPhoneNumbers WHERE ContactID = @contactID";
                var parameters = new List<Parameter>();
                var parameter = new Parameter("contactID", contactID, SqlDbType.Int);
                parameters.Add(parameter);

                var dataTable = this.ExecuteQueryDT(sqlQuery, parameters);
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var xeroContactPhoneModel = GetInstanceFromRow(dataRow);
                    listContactPhoneModel.Add(xeroContactPhoneModel);
                }
            }
            return listContactPhoneModel;
        }

        /// <summary>
        /// Contact and type must both match. A contact with two numbers of the same type gets null
        /// here, just as one with none does.
        /// </summary>
        public XeroContactPhoneNumberModel GetContactPhoneNumberByType(int contactID, EnumXeroContactPhoneNumberType phoneNumberType)
        {
            XeroContactPhoneNumberModel xeroContactPhoneModel = null;

            if (Connection != null)
            {
                var sqlQuery = "SELECT * FROM ContactPhoneNumbers WHERE ContactID = @contactID AND PhoneNumberType = @phoneNumberType";
                var parameters = new List<Parameter>();
                var parameter = new Parameter("contactID", contactID, SqlDbType.Int);
                parameters.Add(parameter);

                // This placeholder is @phoneNumberType, while GetParameters uses phoneNumType.
                // Each name only has to match its own SQL text.
                parameter = new Parameter("phoneNumberType", (int)phoneNumberType, SqlDbType.Int);
                parameters.Add(parameter);

                var dataTable = this.ExecuteQueryDT(sqlQuery, parameters);
                if (dataTable.Rows.Count == 1)
                {
                    var row = dataTable.Rows[0];
                    xeroContactPhoneModel = GetInstanceFromRow(row);
                }
            }
            return xeroContactPhoneModel;
        }

        /// <summary>
        /// The database assigns the new key, and it is not read back. The model keeps
        /// ContactPhoneNumberID 0, so passing it straight to the update would leave out the key
        /// parameter.
        /// </summary>
        public void SaveNewContactPhoneNumber(XeroContactPhoneNumberModel xeroContactPhoneNoModel)
        {
            if (Connection != null)
            {
                var sqlQuery = "INSERT INTO ContactPhoneNumbers (ContactID, PhoneNumberType, AreaCode, CountryCode, PhoneNumber) VALUES (@contactID, @phoneNumType, @areaCode, @countryCode, @phoneNumber)";
                var parameters = GetParameters(xeroContactPhoneNoModel);
                this.ExecuteNonQuery(sqlQuery, parameters);
            }
        }

        public void UpdateExistingContactPhoneNumber(XeroContactPhoneNumberModel xeroContactPhoneNoModel)
        {
            if (Connection != null)
            {
                var sqlQuery = "UPDATE ContactPhoneNumbers SET ContactID = @contactID, PhoneNumberType = @phoneNumType, AreaCode = @areaCode, CountryCode = @countryCode, PhoneNumber = @phoneNumber WHERE ContactPhoneNumberID = @contactPhoneNumberID";
                var parameters = GetParameters(xeroContactPhoneNoModel);
                this.ExecuteNonQuery(sqlQuery, parameters);
            }
        }

        /// <summary>
        /// Removes all numbers of the contact in one statement. A contact without numbers simply
        /// affects no rows.
        /// </summary>
        public void DeleteContactPhoneNumbers(int contactID)
        {
            if (Connection != null)
            {
                var sqlQuery = "DELETE FROM ContactPhoneNumbers WHERE ContactID = @contactID";
                var parameters = new List<Parameter>();
                var parameter = new Parameter("contactID", contactID, SqlDbType.Int);
                parameters.Add(parameter);

                this.ExecuteNonQuery(sqlQuery, parameters);
            }
        }
    }
}
