/*
 * Keeps one XeroTableSyncLogs row per EnumXeroCacheTable value, keyed by XeroTableID. Each row
 * records the last sync (time, workstation, scheduled flag) and the auto-sync settings (enabled,
 * interval mode, interval). Row mapping and parameter building are shared. GetParameters picks
 * which column groups to send from an EnumXeroTableSyncLogsTableOperation value, so the full and
 * partial updates each bind only the placeholders their SQL uses. Before writing last-sync data,
 * an empty workstation name is replaced with the local machine name. Initialize must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CaldeZo.Classes;
using CaldeZo.Models;

namespace CaldeZo.Tables
{
    public class XeroTableSyncLogsTable : XeroDBContext
    {
        #region Private Methods
        /// <summary>
        /// Casting an int to an enum in C# does no range check, so a stored number outside
        /// EnumXeroCacheTable or the interval-mode enum passes through as an undefined enum value.
        /// </summary>
        private XeroTableSyncLogModel GetInstanceFromRow(DataRow row)
        {
            XeroTableSyncLogModel tableLogModel = new XeroTableSyncLogModel
            {
                XeroTableID = (EnumXeroCacheTable)TryParseHelper.TryParseInt(row["XeroTableID"]),
                LastSyncTimeStamp = TryParseHelper.TryParseDate(row["LastSyncTimeStamp"]),
                LastSyncWorkStation = TryParseHelper.TryParseString(row["LastSyncWorkStation"]),
                EnableAutoSync = TryParseHelper.TryParseBool(row["EnableAutoSync"]),
                AutoSyncTimeIntervalMode = (EnumXeroCacheTableAutoSyncTimeIntervalModel)TryParseHelper.TryParseInt(row["AutoSyncTimeIntervalMode"]),
                AutoSyncTimeInterval = TryParseHelper.TryParseInt(row["AutoSyncTimeInterval"]),
                SyncScheduled = TryParseHelper.TryParseBool(row["SyncScheduled"])
            };
            return tableLogModel;
        }

        /// <summary>
        /// XeroTableID is always sent. The last-sync group is skipped only for UpdateAutoSyncInfo,
        /// and the auto-sync group is skipped only for UpdateLastSyncInfo. SaveNewRecord and
        /// UpdateExistingRecord therefore get all 7 parameters, while each partial update gets 4.
        /// The names must match the placeholders exactly, including the lowercase s in
        /// lastSyncWorkstation.
        /// </summary>
        private List<Parameter> GetParameters(XeroTableSyncLogModel xeroSyncLogModel, EnumXeroTableSyncLogsTableOperation tableOperation)
        {
            List<Parameter> parameters = new List<Parameter>();
            Parameter parameter = new Parameter("xeroTableID", (int)xeroSyncLogModel.XeroTableID, System.Data.SqlDbType.Int);
            parameters.Add(parameter);
            if (tableOperation != EnumXeroTableSyncLogsTableOperation.UpdateAutoSyncInfo)
            {
                parameter = new Parameter("lastSyncTimeStamp", xeroSyncLogModel.LastSyncTimeStamp, SqlDbType.DateTime);
                parameters.Add(parameter);
                parameter = new Parameter("lastSyncWorkstation", xeroSyncLogModel.LastSyncWorkStation, System.Data.SqlDbType.VarChar);
                parameters.Add(parameter);
                parameter = new Parameter("syncScheduled", xeroSyncLogModel.SyncScheduled, SqlDbType.Bit);
                parameters.Add(parameter);
            }
            if (tableOperation != EnumXeroTableSyncLogsTableOperation.UpdateLastSyncInfo)
            {
                parameter = new Parameter("enableAutoSync", xeroSyncLogModel.EnableAutoSync, SqlDbType.Bit);
                parameters.Add(parameter);
                parameter = new Parameter("autoSyncTimeIntervalMode", (int)xeroSyncLogModel.AutoSyncTimeIntervalMode, SqlDbType.Int);
                parameters.Add(parameter);
                parameter = new Parameter("autoSyncTimeInterval", xeroSyncLogModel.AutoSyncTimeInterval, SqlDbType.Int);
                parameters.Add(parameter);
            }
            return parameters;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the credentials and the keep-open flag before building the connection from them.
        /// </summary>
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            DBCredentials = dbCredentials;
            KeepConnectionOpen = keepConnectionsOpen;
            Connection = new System.Data.SqlClient.SqlConnection(GenerateConnectionString(true));
        }

        /// <summary>
        /// The query has no WHERE and no ORDER BY, so every row comes back in whatever order the
        /// server returns, and null is passed as the parameter list. An empty table or an unset
        /// connection gives an empty list.
        /// </summary>
        public List<XeroTableSyncLogModel> GetAllXeroTableSyncLogs()
        {
            List<XeroTableSyncLogModel> lstTableLogModels = new List<XeroTableSyncLogModel>();
            if (Connection != null)
            {
                string query = "SELECT * FROM XeroTableSyncLogs";
                DataTable resultsDT = ExecuteQueryDT(query, null);
                foreach (DataRow row in resultsDT.Rows)
                {
                    XeroTableSyncLogModel tableLogModel = GetInstanceFromRow(row);
                    lstTableLogModels.Add(tableLogModel);
                }
            }
            return lstTableLogModels;
        }

        /// <summary>
        /// The enum is sent as its int value. Only exactly one matching row yields a model;
        /// otherwise null is returned.
        /// </summary>
        public XeroTableSyncLogModel GetXeroTableSyncLog(EnumXeroCacheTable xeroTableID)
        {
            XeroTableSyncLogModel tableLogModel = null;
            if (Connection != null)
            {
                string query = "SELECT * FROM XeroTableSyncLogs WHERE XeroTableID = @xeroTableID";
                List<Parameter> parameters = new List<Parameter>();
                Parameter parameter = new Parameter("xeroTableID", (int)xeroTableID, System.Data.SqlDbType.Int);
                parameters.Add(parameter);
                DataTable resultsDT = ExecuteQueryDT(query, parameters);
                if (resultsDT.Rows.Count == 1)
                {
                    tableLogModel = GetInstanceFromRow(resultsDT.Rows[0]);
                }
            }
            return tableLogModel;
        }

        /// <summary>
        /// LastSyncWorkStation must not be null, because its Length is read. An empty name is
        /// replaced with Environment.MachineName, and since the model is a reference type the
        /// caller's object keeps that value after the call.
        /// </summary>
        public void SaveNewXeroTableSyncLog(XeroTableSyncLogModel xeroTableSyncLogModel)
        {
            if (Connection != null)
            {
                string query = "INSERT INTO XeroTableSyncLogs"
                    + "(XeroTableID, LastSyncTimeStamp, LastSyncWorkStation, EnableAutoSync, AutoSyncTimeIntervalMode, AutoSyncTimeInterval, SyncScheduled) "
                    + "VALUES (@xeroTableID, @lastSyncTimeStamp, @lastSyncWorkstation, @enableAutoSync, @autoSyncTimeIntervalMode, @autoSyncTimeInterval, @syncScheduled)";
                if (xeroTableSyncLogModel.LastSyncWorkStation.Length == 0)
                {
                    xeroTableSyncLogModel.LastSyncWorkStation = Environment.MachineName;
                }
                List<Parameter> parameters = GetParameters(xeroTableSyncLogModel, EnumXeroTableSyncLogsTableOperation.SaveNewRecord);
                ExecuteNonQuery(query, parameters);
            }
        }

        /// <summary>
        /// Rewrites all six data columns of the row with this XeroTableID. A missing row is not
        /// inserted, because the UPDATE simply matches nothing.
        /// </summary>
        public void UpdateExistingXeroTableSyncLog(XeroTableSyncLogModel xeroTableSyncLogModel)
        {
            if (Connection != null)
            {
                string query = "UPDATE XeroTableSyncLogs"
                    + " SET LastSyncTimeStamp = @lastSyncTimeStamp, LastSyncWorkStation = @lastSyncWorkstation, EnableAutoSync = @enableAutoSync, AutoSyncTimeIntervalMode = @autoSyncTimeIntervalMode, AutoSyncTimeInterval = @autoSyncTimeInterval, SyncScheduled = @syncScheduled"
                    + " WHERE XeroTableID = @xeroTableID";
                if (xeroTableSyncLogModel.LastSyncWorkStation.Length == 0)
                {
                    xeroTableSyncLogModel.LastSyncWorkStation = Environment.MachineName;
                }
                List<Parameter> parameters = GetParameters(xeroTableSyncLogModel, EnumXeroTableSyncLogsTableOperation.UpdateExistingRecord);
                ExecuteNonQuery(query, parameters);
            }
        }

        /// <summary>
        /// Changes only the SyncScheduled flag and leaves the last-sync time, the workstation and
        /// the auto-sync settings as stored. The table ID arrives as a plain int, and the statement
        /// goes straight to ExecuteNonQuery with no Connection check.
        /// </summary>
        public void ChangeSyncScheduledStatus(int xeroTableID, bool syncScheduled)
        {
            string query = "UPDATE XeroTableSyncLogs SET SyncScheduled = @syncScheduled WHERE XeroTableID = @xeroTableID";
            List<Parameter> parameters = new List<Parameter>();
            Parameter parameter = new Parameter("syncScheduled", syncScheduled, SqlDbType.Bit);
            parameters.Add(parameter);
            parameter = new Parameter("xeroTableID", xeroTableID, SqlDbType.Int);
            parameters.Add(parameter);
            ExecuteNonQuery(query, parameters);
        }

        /// <summary>
        /// Writes the sync time, the workstation and the scheduled flag, and leaves the auto-sync
        /// settings unchanged. The same empty-workstation default as in SaveNewXeroTableSyncLog
        /// applies here.
        /// </summary>
        public void UpdateXeroTableLastSyncInfo(XeroTableSyncLogModel xeroTableSyncLogModel)
        {
            if (Connection != null)
            {
                string query = "UPDATE XeroTableSyncLogs"
                    + " SET LastSyncTimeStamp = @lastSyncTimeStamp, LastSyncWorkStation = @lastSyncWorkstation, SyncScheduled = @syncScheduled"
                    + " WHERE XeroTableID = @xeroTableID";
                if (xeroTableSyncLogModel.LastSyncWorkStation.Length == 0)
                {
                    xeroTableSyncLogModel.LastSyncWorkStation = Environment.MachineName;
                }
                List<Parameter> parameters = GetParameters(xeroTableSyncLogModel, EnumXeroTableSyncLogsTableOperation.UpdateLastSyncInfo);
                ExecuteNonQuery(query, parameters);
            }
        }

        /// <summary>
        /// Writes only the three auto-sync settings. The workstation is not sent, so no
        /// machine-name default is applied here.
        /// </summary>
        public void UpdateXeroTableAutoSyncInfo(XeroTableSyncLogModel xeroTableSyncLogModel)
        {
            if (Connection != null)
            {
                string query = "UPDATE XeroTableSyncLogs"
                    + " SET EnableAutoSync = @enableAutoSync, AutoSyncTimeIntervalMode = @autoSyncTimeIntervalMode, AutoSyncTimeInterval = @autoSyncTimeInterval"
                    + " WHERE XeroTableID = @xeroTableID";
                List<Parameter> parameters = GetParameters(xeroTableSyncLogModel, EnumXeroTableSyncLogsTableOperation.UpdateAutoSyncInfo);
                ExecuteNonQuery(query, parameters);
            }
        }
        #endregion
    }
}
