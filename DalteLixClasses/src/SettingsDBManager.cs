using System.Data.SQLite;
using System.IO;
using Microsoft.Win32;

namespace DalteLix.Classes
{
    /// <summary>
    /// Finds the settings SQLite file through a path stored under HKLM. Writing that key needs
    /// rights to the machine hive.
    /// </summary>
    public class SettingsDBManager
    {
        //Registry paths
        private const string _regKeyPath = @"Software\ZalvoviaWebAPI";
        private const string _regKeyName = "SettingsDBPath";

        //Database details
        private const string _dbFileName = "ZalvoviaWebAPI.sqlite";
        private bool _databaseExists = false;
        private string _dbFilePath = "";

        public SettingsDBManager()
        {
            //This constructor gets the database path from the registry & sets the _databaseExists flag to indicate whether or not the database file exists at that path
            GetDatabasePath();
        }

        /// <summary>
        /// Opens the key for writing so that a stale path can be cleared. A missing key is created.
        /// </summary>
        private void GetDatabasePath()
        {
            var regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_regKeyPath, true);
            if (regkey == null)
            {
                //if the key does not exist then create it
                regkey = Registry.LocalMachine.CreateSubKey(_regKeyPath);
            };
            if (regkey.GetValue(_regKeyName) != null)
            {
                _dbFilePath = regkey.GetValue(_regKeyName).ToString();
                // AbsDatabasePath is the stored folder plus the file name joined with no
                // separator, so the stored path must end in a backslash. For example, "C:\Data\"
                // gives "C:\Data\ZalvoviaWebAPI.sqlite".
                if (_dbFilePath.Length>0 && File.Exists(AbsDatabasePath))
                {
                    _databaseExists = true;
                }
            }
            // A path to a file that no longer exists is reset to empty in the registry, so later
            // instances also report that no database exists.
            if (!_databaseExists)
            {
                regkey.SetValue(_regKeyName, "");
                _dbFilePath = "";
            }
            regkey.Close();
        }

        private void SaveDatabasePath(string path)
        {
            //Save the path as going to be required for other tasks done prior to DB creation
            _dbFilePath = path;
            var regKey = Registry.LocalMachine.OpenSubKey(_regKeyPath, true);
            regKey.SetValue(_regKeyName, path);
            regKey.Close();
        }

        /// <summary>
        /// Saves the path first because AbsDatabasePath depends on it. A file found at the old path
        /// is deleted only if the earlier check found one there. It then creates the file and runs
        /// the schema update as new.
        /// </summary>
        public void CreateDatabase(string path)
        {
            // this method is used when a new database must be created or an existing database file replaced

            SaveDatabasePath(path);

            // _databaseExists still describes the path read in the constructor. The delete uses
            // the new path, so it removes a file only when both paths are the same.
            if (_databaseExists)
            {
                //Delete the existing file first
                File.Delete(AbsDatabasePath);
            }
            SQLiteConnection.CreateFile(AbsDatabasePath);
            _databaseExists = true;

            var dbupdater = new DatabaseUpdater(this);
            dbupdater.UpdateDatabase(true);
        }

        public string GenerateConnectionString()
        {
            return $"Data Source={AbsDatabasePath}; Version=3;";
        }

        public string DatabasePath => _dbFilePath;
        public string AbsDatabasePath => _dbFilePath + _dbFileName;
        public string DatabaseName => _dbFileName;

        public bool DatabaseExists => _databaseExists;
    }
}
