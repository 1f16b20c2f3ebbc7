/*
 * Reads and writes rows of the TrackingCategoryOptions table, each of which belongs to a tracking
 * category through its TrackingCategoryID. Rows are mapped to XeroTrackingCategoryOptionModel by
 * one mapper, and inserts and updates share one parameter builder. Initialize must run before any
 * other call, because each public method runs SQL only when Connection is set and otherwise
 * returns an empty list or null, or does nothing. TrackingCategoriesTable owns one instance and
 * calls GetAllTrackingCategoryOptions to fill each category's option list.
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
    /// With ClassInterfaceType.None, COM clients see this class only through
    /// ITrackingCategoryOptionsTable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class TrackingCategoryOptionsTable : XeroDBContext, ITrackingCategoryOptionsTable
    {
        #region Private Methods
        /// <summary>
        /// Column names must match the table, because the DataRow indexer throws ArgumentException
        /// for an unknown column.
        /// </summary>
        private XeroTrackingCategoryOptionModel GetInstanceFromRow(DataRow row)
        {
            XeroTrackingCategoryOptionModel catOptModel = new XeroTrackingCategoryOptionModel
            {
                TrackingCategoryOptionID = TryParseHelper.TryParseInt(row["TrackingCategoryOptionID"]),
                TrackingCategoryID = TryParseHelper.TryParseInt(row["TrackingCategoryID"]),
                CategoryOptionXeroID = TryParseHelper.TryParseString(row["CategoryOptionXeroID"]),
                CategoryOptionName = TryParseHelper.TryParseString(row["CategoryOptionName"]),
                CategoryOptionStatus = TryParseHelper.TryParseInt(row["CategoryOptionStatus"])
            };
            return catOptModel;
        }

        /// <summary>
        /// TrackingCategoryID here is the parent category's key and is always sent. It is what ties
        /// an inserted option to its category.
        /// </summary>
        private List<Parameter> GetParameters(XeroTrackingCategoryOptionModel xeroTrackingCategoryOptionModel)
        {
            List<Parameter> parameters = new List<Parameter>();
            Parameter parameter = new Parameter("trackingCategoryID", xeroTrackingCategoryOptionModel.TrackingCategoryID, SqlDbType.Int);
            parameters.Add(parameter);
            parameter = new Parameter("categoryOptionXeroID", xeroTrackingCategoryOptionModel.CategoryOptionXeroID, SqlDbType.VarChar);
            parameters.Add(parameter);
            parameter = new Parameter("categoryOptionName", xeroTrackingCategoryOptionModel.CategoryOptionName, SqlDbType.VarChar);
            parameters.Add(parameter);
            parameter = new Parameter("categoryOptionStatus", xeroTrackingCategoryOptionModel.CategoryOptionStatus, SqlDbType.Int);
            parameters.Add(parameter);
            // The option's own key is added only when non-zero, which is the case the UPDATE's
            // WHERE clause needs. The INSERT never references it, so for a new option it can stay
            // 0.
            if (xeroTrackingCategoryOptionModel.TrackingCategoryOptionID != 0)
            {
                parameter = new Parameter("trackingCategoryOptionID", xeroTrackingCategoryOptionModel.TrackingCategoryOptionID, SqlDbType.Int);
                parameters.Add(parameter);
            }
            return parameters;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the credentials and the keep-open flag before building the connection from them.
        /// This class holds no further state.
        /// </summary>
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            DBCredentials = dbCredentials;
            KeepConnectionOpen = keepConnectionsOpen;
            Connection = new System.Data.SqlClient.SqlConnection(GenerateConnectionString(true));
        }

        /// <summary>
        /// Returns an ArrayList of XeroTrackingCategoryOptionModel for one category, sorted by
        /// ascending TrackingCategoryOptionID. The list is empty when the category has no options
        /// or no connection is set.
        /// </summary>
        public ArrayList GetAllTrackingCategoryOptions(int trackingCategoryID)
        {
            ArrayList allCategoryOptionsAL = new ArrayList();
            if (Connection != null)
            {
                string query = "SELECT * FROM TrackingCategoryOptions WHERE TrackingCategoryID = @trackingCategoryID ORDER BY TrackingCategoryOptionID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter parameter = new Parameter("trackingCategoryID", trackingCategoryID, SqlDbType.Int);
                parameters.Add(parameter);
                DataTable resultsDT = ExecuteQueryDT(query, parameters);
                foreach (DataRow row in resultsDT.Rows)
                {
                    XeroTrackingCategoryOptionModel categoryOptionModel = GetInstanceFromRow(row);
                    allCategoryOptionsAL.Add(categoryOptionModel);
                }
            }
            return allCategoryOptionsAL;
        }

        /// <summary>
        /// A model is returned only when exactly one row matches; any other count gives null.
        /// </summary>
        public XeroTrackingCategoryOptionModel GetTrackingCategoryOptionByID(int trackingCategoryOptionID)
        {
            XeroTrackingCategoryOptionModel categoryOptionModel = null;
            if (Connection != null)
            {
                string query = "SELECT * FROM TrackingCategoryOptions WHERE TrackingCategoryOptionID = @trackingCategoryOptionID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter parameter = new Parameter("trackingCategoryOptionID", trackingCategoryOptionID, SqlDbType.Int);
                parameters.Add(parameter);
                DataTable resultsDT = ExecuteQueryDT(query, parameters);
                // If record is found, load it. Otherwise record doesn't exist and null will be returned.
                if (resultsDT.Rows.Count == 1)
                {
                    categoryOptionModel = GetInstanceFromRow(resultsDT.Rows[0]);
                }
            }
            return categoryOptionModel;
        }

        /// <summary>
        /// Searches every category's options, because the query does not filter by
        /// TrackingCategoryID. If two rows share the Xero ID, the count is not 1 and null is
        /// returned.
        /// </summary>
        public XeroTrackingCategoryOptionModel GetTrackingCategoryOptionByXeroID(string categoryOptionXeroID)
        {
            XeroTrackingCategoryOptionModel categoryOptionModel = null;
            if (Connection != null)
            {
                string query = "SELECT * FROM TrackingCategoryOptions WHERE CategoryOptionXeroID = @categoryOptionXeroID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter parameter = new Parameter("categoryOptionXeroID", categoryOptionXeroID, SqlDbType.VarChar);
                parameters.Add(parameter);
                DataTable resultsDT = ExecuteQueryDT(query, parameters);
                // If record is found, load it. Otherwise record doesn't exist and null will be returned.
                if (resultsDT.Rows.Count == 1)
                {
                    categoryOptionModel = GetInstanceFromRow(resultsDT.Rows[0]);
                }
            }
            return categoryOptionModel;
        }

        /// <summary>
        /// The INSERT has no OUTPUT clause, so the generated TrackingCategoryOptionID is neither
        /// returned nor written into the model.
        /// </summary>
        public void SaveNewTrackingCategoryOption(XeroTrackingCategoryOptionModel categoryOptionModel)
        {
            if (Connection != null)
            {
                string query = "INSERT INTO TrackingCategoryOptions(TrackingCategoryID, CategoryOptionXeroID, CategoryOptionName, CategoryOptionStatus) VALUES (@trackingCategoryID, @categoryOptionXeroID, @categoryOptionName, @categoryOptionStatus)";
                List<Parameter> parameters = GetParameters(categoryOptionModel);
                ExecuteNonQuery(query, parameters);
            }
        }

        /// <summary>
        /// Since TrackingCategoryID is also set, this update can move an option under a different
        /// category. The model must carry a non-zero TrackingCategoryOptionID.
        /// </summary>
        public void UpdateExistingTrackingCategoryOption(XeroTrackingCategoryOptionModel categoryOptionModel)
        {
            if (Connection != null)
            {
                string query = "UPDATE TrackingCategoryOptions SET TrackingCategoryID = @trackingCategoryID, CategoryOptionXeroID = @categoryOptionXeroID, CategoryOptionName = @categoryOptionName, CategoryOptionStatus = @categoryOptionStatus WHERE TrackingCategoryOptionID = @trackingCategoryOptionID";
                List<Parameter> parameters = GetParameters(categoryOptionModel);
                ExecuteNonQuery(query, parameters);
            }
        }
        #endregion
    }
}
