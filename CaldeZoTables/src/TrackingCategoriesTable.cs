/*
 * Reads and writes rows of the TrackingCategories table. Each row becomes a
 * XeroTrackingCategoryModel, and its TrackingCategoryOptions list can be filled through a second
 * table object for TrackingCategoryOptions. Initialize must run first: it stores the credentials,
 * builds the connection, and creates and initializes that options table with the same settings.
 * Each public method runs its SQL only when Connection is set; otherwise it returns an empty list,
 * null or 0 and writes nothing. Inserts and updates share one parameter builder, and every lookup
 * shares one row mapper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CaldeZo.Classes;
using CaldeZo.Interfaces;
using CaldeZo.Models;
using System.Runtime.InteropServices;

namespace CaldeZo.Tables
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so COM clients reach
    /// this class only through ITrackingCategoriesTable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class TrackingCategoriesTable : XeroDBContext, ITrackingCategoriesTable
    {
        /// <summary>
        /// Created only in Initialize and used to fill TrackingCategoryOptions, so any load with
        /// loadOptions true depends on Initialize having run.
        /// </summary>
        private TrackingCategoryOptionsTable _categoryOptionsTable;

        #region Private Methods
        /// <summary>
        /// Looks up columns by name in the SELECT * result, so a renamed or missing column makes
        /// the DataRow indexer throw ArgumentException. TrackingCategoryOptions is not set here;
        /// the callers fill it when loadOptions is true.
        /// </summary>
        private XeroTrackingCategoryModel GetInstanceFromRow(DataRow row)
        {
            XeroTrackingCategoryModel categoryModel = new XeroTrackingCategoryModel
            {
                TrackingCategoryID = TryParseHelper.TryParseInt(row["TrackingCategoryID"]),
                TrackingCategoryXeroID = TryParseHelper.TryParseString(row["TrackingCategoryXeroID"]),
                TenantID = TryParseHelper.TryParseString(row["TenantID"]),
                CategoryName = TryParseHelper.TryParseString(row["CategoryName"]),
                CategoryStatus = TryParseHelper.TryParseInt(row["CategoryStatus"])
            };
            return categoryModel;
        }

        /// <summary>
        /// The four data parameters are always added. Their names must match the @ placeholders in
        /// the INSERT and UPDATE texts below.
        /// </summary>
        private List<Parameter> GetParameters(XeroTrackingCategoryModel xeroTrackingCategoryModel)
        {
            List<Parameter> parameters = new List<Parameter>();
            Parameter parameter = new Parameter("trackingCategoryXeroID", xeroTrackingCategoryModel.TrackingCategoryXeroID, SqlDbType.VarChar);
            parameters.Add(parameter);
            parameter = new Parameter("tenantID", xeroTrackingCategoryModel.TenantID, SqlDbType.VarChar);
            parameters.Add(parameter);
            parameter = new Parameter("categoryName", xeroTrackingCategoryModel.CategoryName, SqlDbType.VarChar);
            parameters.Add(parameter);
            parameter = new Parameter("categoryStatus", xeroTrackingCategoryModel.CategoryStatus, SqlDbType.Int);
            parameters.Add(parameter);
            // The key is added only for a non-zero TrackingCategoryID. The INSERT never references
            // it, but the UPDATE's WHERE clause needs it, so a model passed to
            // UpdateExistingTrackingCategory must carry its stored ID. For example, ID 0 gives
            // four parameters and ID 7 gives five.
            if (xeroTrackingCategoryModel.TrackingCategoryID != 0)
            {
                parameter = new Parameter("trackingCategoryID", xeroTrackingCategoryModel.TrackingCategoryID, SqlDbType.Int);
                parameters.Add(parameter);
            }
            return parameters;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The credentials and the flag are assigned before GenerateConnectionString is called, and
        /// the same pair is passed on to the options table. That table builds its own SqlConnection
        /// object rather than sharing this one.
        /// </summary>
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            DBCredentials = dbCredentials;
            KeepConnectionOpen = keepConnectionsOpen;
            Connection = new System.Data.SqlClient.SqlConnection(GenerateConnectionString(true));
            // Without this object every category load with loadOptions true would fail with a
            // NullReferenceException.
            _categoryOptionsTable = new TrackingCategoryOptionsTable();
            _categoryOptionsTable.Initialize(DBCredentials, KeepConnectionOpen);
        }

        /// <summary>
        /// Returns an untyped ArrayList of XeroTrackingCategoryModel for one tenant, sorted by
        /// ascending TrackingCategoryID. The list is empty when the tenant has no rows. With
        /// loadOptions each category costs one further query, so 3 categories take 4 queries in
        /// all.
        /// </summary>
        public ArrayList GetAllTrackingCategories(string tenantID, bool loadOptions = true)
        {
            ArrayList allCategoriesAL = new ArrayList();
            if (Connection != null)
            {
                string query = "SELECT * FROM TrackingCategories WHERE TenantID = @tenantID ORDER BY TrackingCategoryID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter parameter = new Parameter("tenantID", tenantID, SqlDbType.VarChar);
                parameters.Add(parameter);
                DataTable resultsDT = ExecuteQueryDT(query, parameters);
                foreach (DataRow row in resultsDT.Rows)
                {
                    XeroTrackingCategoryModel categoryModel = GetInstanceFromRow(row);
                    if (loadOptions == true)
                    {
                        // Options are fetched by the database key read from the row, not by the
                        // Xero ID.
                        categoryModel.TrackingCategoryOptions = _categoryOptionsTable.GetAllTrackingCategoryOptions(categoryModel.TrackingCategoryID);
                    }
                    allCategoriesAL.Add(categoryModel);
                }
            }
            return allCategoriesAL;
        }

        /// <summary>
        /// Only exactly one matching row yields a model, so zero rows gives null and so would a
        /// duplicated key. Options are loaded the same way as in GetAllTrackingCategories.
        /// </summary>
        public XeroTrackingCategoryModel GetTrackingCategoryByID(int trackingCategoryID, bool loadOptions = true)
        {
            XeroTrackingCategoryModel categoryModel = null;
            if (Connection != null)
            {
                string query = "SELECT * FROM TrackingCategories WHERE TrackingCategoryID = @trackingCategoryID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter parameter = new Parameter("trackingCategoryID", trackingCategoryID, SqlDbType.Int);
                parameters.Add(parameter);
                DataTable resultsDT = ExecuteQueryDT(query, parameters);
                // If record is found, load it. Otherwise record doesn't exist and null will be returned.
                if (resultsDT.Rows.Count == 1)
                {
                    categoryModel = GetInstanceFromRow(resultsDT.Rows[0]);
                    if (loadOptions == true)
                    {
                        categoryModel.TrackingCategoryOptions = _categoryOptionsTable.GetAllTrackingCategoryOptions(categoryModel.TrackingCategoryID);
                    }
                }
            }
            return categoryModel;
        }

        /// <summary>
        /// The lookup is not filtered by TenantID. If the same Xero ID is stored under two tenants,
        /// the query returns two rows and the method returns null.
        /// </summary>
        public XeroTrackingCategoryModel GetTrackingCategoryByXeroID(string trackingCategoryXeroID, bool loadOptions = true)
        {
            XeroTrackingCategoryModel categoryModel = null;
            if (Connection != null)
            {
                string query = "SELECT * FROM TrackingCategories WHERE TrackingCategoryXeroID = @trackingCategoryXeroID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter parameter = new Parameter("trackingCategoryXeroID", trackingCategoryXeroID, SqlDbType.VarChar);
                parameters.Add(parameter);
                DataTable resultsDT = ExecuteQueryDT(query, parameters);
                // If record is found, load it. Otherwise record doesn't exist and null will be returned.
                if (resultsDT.Rows.Count == 1)
                {
                    categoryModel = GetInstanceFromRow(resultsDT.Rows[0]);
                    if (loadOptions == true)
                    {
                        categoryModel.TrackingCategoryOptions = _categoryOptionsTable.GetAllTrackingCategoryOptions(categoryModel.TrackingCategoryID);
                    }
                }
            }
            return categoryModel;
        }

        /// <summary>
        /// OUTPUT INSERTED.TrackingCategoryID makes the database send back the generated key as the
        /// scalar result, which is returned here, or 0 when no connection is set. The passed
        /// model's TrackingCategoryID is not updated, so the caller must store the returned value
        /// before calling UpdateExistingTrackingCategory.
        /// </summary>
        public int SaveNewTrackingCategory(XeroTrackingCategoryModel xeroTrackingCategoryModel)
        {
            int recordID = 0;
            if (Connection != null)
            {
                string query = "INSERT INTO TrackingCategories(TrackingCategoryXeroID, TenantID, CategoryName, CategoryStatus) OUTPUT INSERTED.TrackingCategoryID VALUES (@trackingCategoryXeroID, @tenantID, @categoryName, @categoryStatus)";
                List<Parameter> parameters = GetParameters(xeroTrackingCategoryModel);
                recordID = (int)ExecuteScalar(query, parameters);
            }
            return recordID;
        }

        /// <summary>
        /// Every data column, including TenantID and TrackingCategoryXeroID, is overwritten from
        /// the model for the row matched by TrackingCategoryID. The options rows are not touched.
        /// </summary>
        public void UpdateExistingTrackingCategory(XeroTrackingCategoryModel xeroTrackingCategoryModel)
        {
            if (Connection != null)
            {
                string query = "UPDATE TrackingCategories SET TrackingCategoryXeroID = @trackingCategoryXeroID, TenantID = @tenantID, CategoryName = @categoryName, CategoryStatus = @categoryStatus WHERE TrackingCategoryID = @trackingCategoryID";
                List<Parameter> parameters = GetParameters(xeroTrackingCategoryModel);
                ExecuteNonQuery(query, parameters);
            }
        }
        #endregion
    }
}
