/*
 * Checks a supplied password against a value stored in the Parameters table of the settings
 * database. Both methods hash the input with HashGenerator.ComputeHash and compare it to the
 * stored column by plain string equality, so the column must hold exactly the string that method
 * produces. Each call opens and closes its own connection through the given SettingsDBManager, and
 * returns false when the database file is missing.
 */
using System.Data;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    public class ParametersTable
    {
        public bool ValidateSupportPassword(SettingsDBManager DBManager, string password)
        {
            var isvalid = false;
            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT SupportPassword FROM Parameters";

                    var da = new SQLiteDataAdapter(cmd);
                    var dt = new DataTable();
                    da.Fill(dt);

                    // Exactly one Parameters row is expected; with no row or with several rows the
                    // password is treated as invalid.
                    if (dt.Rows.Count == 1)
                    {
                        isvalid = dt.Rows[0]["SupportPassword"].ToString() == HashGenerator.ComputeHash(password);
                    }

                    conn.Close();
                }
            }

            return isvalid;
        }

        public bool ValidateAuthPassword(SettingsDBManager DBManager, string password)
        {
            var isvalid = false;
            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT AuthPassword FROM Parameters";

                    var da = new SQLiteDataAdapter(cmd);
                    var dt = new DataTable();
                    da.Fill(dt);

                    if (dt.Rows.Count == 1)
                    {
                        isvalid = dt.Rows[0]["AuthPassword"].ToString() == HashGenerator.ComputeHash(password);
                    }

                    conn.Close();
                }
            }

            return isvalid;
        }
    }
}
