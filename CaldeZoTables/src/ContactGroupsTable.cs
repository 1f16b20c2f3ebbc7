/*
 * Maps rows of the ContactGroups table to XeroContactGroupModel objects and writes models back,
 * scoped by tenant and keyed by the Xero group identifier. Initialize must run first because it
 * sets the inherited credentials and Connection, and every query or write method silently does
 * nothing while Connection is null. Reads go through ExecuteQueryDT and GetInstanceFromRow.
 * Inserts and updates share the list from GetParameters, so both statements rely on the same four
 * placeholder names.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CaldeZo.Classes;
using CaldeZo.Interfaces;
using CaldeZo.Models;
using System.Runtime.InteropServices;

namespace CaldeZo.Tables
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so COM clients reach
    /// this type only through the interfaces it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]

    public class ContactGroupsTable : XeroDBContext, IContactGroupsTable
    {
        /// <summary>
        /// Reads columns by name, so a missing column makes the DataRow indexer throw. GroupStatus
        /// is read as an int and cast without a range check, so a stored 3 becomes
        /// (EnumXeroStatus)3 whether or not that member exists.
        /// </summary>
        private XeroContactGroupModel GetInstanceFromRow(DataRow row)
        {
            var contactGroupModel = new XeroContactGroupModel()
            {
                XeroContactGroupID = TryParseHelper.TryParseString(row["XeroContactGroupID"]),
                TenantID = TryParseHelper.TryParseString(row["TenantID"]),
                GroupStatus = (EnumXeroStatus)TryParseHelper.TryParseInt(row["GroupStatus"]),
                GroupName = TryParseHelper.TryParseString(row["GroupName"]),
                ContactGroupID = TryParseHelper.TryParseInt(row["ContactGroupID"])
            };
            return contactGroupModel;
        }

        /// <summary>
        /// ContactGroupID is left out, so neither statement ever writes it. The update finds its
        /// row by XeroContactGroupID instead. Names match the SQL placeholders without the @
        /// prefix.
        /// </summary>
        private List<Parameter> GetParameters(XeroContactGroupModel xeroContactGroupModel)
        {
            var parameters = new List<Parameter>();
            var parameter = new Parameter("xeroContactGroupID", xeroContactGroupModel.XeroContactGroupID, SqlDbType.VarChar);
            parameters.Add(parameter);

            parameter = new Parameter("tenantID", xeroContactGroupModel.TenantID, SqlDbType.VarChar);
            parameters.Add(parameter);

            parameter = new Parameter("contactGroupStatus", (int)xeroContactGroupModel.GroupStatus, SqlDbType.Int);
            parameters.Add(parameter);

            parameter = new Parameter("contactGroupName", xeroContactGroupModel.GroupName, SqlDbType.VarChar);
            parameters.Add(parameter);
            return parameters;
        }

        /// <summary>
        /// Calling this again replaces the connection object with a new one.
        /// </summary>
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            DBCredentials = dbCredentials;
            KeepConnectionOpen = keepConnectionsOpen;
            Connection = new SqlConnection(GenerateConnectionString(true));
        }

        /// <summary>
        /// Ordering by ContactGroupID gives callers a stable order. The list is empty when nothing
        /// matches or Connection is null, and its items come back as object to be cast.
        /// </summary>
        public ArrayList GetAllContactGroups(string tenantID)
        {
            var listContactGroupModel = new ArrayList();

            if (Connection != null)
            {
                var sqlQuery = "SELECT * FROM ContactGroups WHERE TenantID = @tenantID ORDER BY ContactGroupID";
                var parameters = new List<Parameter>();
                var parameter = new Parameter("tenantID", tenantID, SqlDbType.VarChar);
                parameters.Add(parameter);

                var dataTable = this.ExecuteQueryDT(sqlQuery, parameters);
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var xeroContactGroupModel = GetInstanceFromRow(dataRow);
                    listContactGroupModel.Add(xeroContactGroupModel);
                }
            }
            return listContactGroupModel;
        }

        /// <summary>
        /// Returns a model only when exactly one row has this Xero ID. Zero matches and duplicate
        /// matches both give null, so callers cannot tell them apart.
        /// </summary>
        public XeroContactGroupModel GetContactGroupByXeroID(string xeroContactGroupID)
        {
            XeroContactGroupModel xeroContactGroupModel = null;

            if (Connection != null)
            {
                var sqlQuery = "SELECT * FROM ContactGroups WHERE XeroContactGroupID = @xeroContactGroupID";
                var parameters = new List<Parameter>();
                var parameter = new Parameter("xeroContactGroupID", xeroContactGroupID, SqlDbType.VarChar);
                parameters.Add(parameter);

                var dataTable = this.ExecuteQueryDT(sqlQuery, parameters);
                if (dataTable.Rows.Count == 1)
                {
                    var row = dataTable.Rows[0];
                    xeroContactGroupModel = GetInstanceFromRow(row);
                }
            }
            return xeroContactGroupModel;
        }

        /// <summary>
        /// Like the Xero lookup, this returns null unless exactly one row comes back.
        /// </summary>
        public XeroContactGroupModel GetContactGroupByID(int contactGroupID)
        {
            XeroContactGroupModel xeroContactGroupModel = null;

            if (Connection != null)
            {
                var sqlQuery = "SELECT * FROM ContactGroups WHERE ContactGroupID = @contactGroupID";
                var parameters = new List<Parameter>();
                var parameter = new Parameter("contactGroupID", contactGroupID, SqlDbType.Int);
                parameters.Add(parameter);

                var dataTable = this.ExecuteQueryDT(sqlQuery, parameters);
                if (dataTable.Rows.Count == 1)
                {
                    var row = dataTable.Rows[0];
                    xeroContactGroupModel = GetInstanceFromRow(row);
                }
            }
            return xeroContactGroupModel;
        }

        /// <summary>
        /// The database supplies ContactGroupID, and it is not read back, so the passed model keeps
        /// its old value.
        /// </summary>
        public void SaveNewContactGroup(XeroContactGroupModel xeroContactGroupModel)
        {
            if (Connection != null)
            {
                var sqlQuery = "INSERT INTO ContactGroups (XeroContactGroupID, TenantID, GroupStatus, GroupName) VALUES (@xeroContactGroupID, @tenantID, @contactGroupStatus, @contactGroupName)";
                var parameters = GetParameters(xeroContactGroupModel);
                this.ExecuteNonQuery(sqlQuery, parameters);
            }
        }

        /// <summary>
        /// Overwrites tenant, status and name on every row with this XeroContactGroupID. The number
        /// of rows changed is not checked, so an unknown ID passes unnoticed.
        /// </summary>
        public void UpdateExistingContactGroup(XeroContactGroupModel xeroContactGroupModel)
        {
            if (Connection != null)
            {
                var sqlQuery = "UPDATE ContactGroups SET TenantID = @tenantID, GroupStatus = @contactGroupStatus, GroupName = @contactGroupName WHERE XeroContactGroupID = @xeroContactGroupID";
                var parameters = GetParameters(xeroContactGroupModel);
                this.ExecuteNonQuery(sqlQuery, parameters);
            }
        }
    }
}
