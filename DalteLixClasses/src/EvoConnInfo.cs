/*
 * Plain data holder for one data set's server and common-database logins, which EvoConnInfoTable
 * fills and saves.
 */
namespace DalteLix.Classes
{
    /// <summary>
    /// Server logins for one data set. On save, the string fields are stored encrypted in
    /// ZalvoviaDataSetsEvoConnInfo.
    /// </summary>
    public class EvoConnInfo
    {
        public EvoConnInfo()
        {
            // An ID of 0 marks an object that has not been saved yet; SaveEvoConnInfo inserts it
            // and writes the new ID back here.
            EvoConnInfoID = 0;
            ZalvoviaDataSetID = 0;
            ServerName = "";
            ServerUser = "";
            ServerPass = "";
            CompanyDBName = "";
            // With true, the Common* fields are neither saved nor read back: EvoConnInfoTable
            // stores empty strings for them and leaves these defaults in place.
            UseDefaultEvoCommon = true;
            CommonServerName = "";
            CommonServerUser = "";
            CommonServerPass = "";
            CommonDBName = "";
            EvoBranchID = 0;
        }

        public int EvoConnInfoID { get; set; }

        public int ZalvoviaDataSetID { get; set; }

        public string ServerName { get; set; }

        public string ServerUser { get; set; }

        public string ServerPass { get; set; }

        public string CompanyDBName { get; set; }

        public bool UseDefaultEvoCommon { get; set; }

        public string CommonServerName { get; set; }

        public string CommonServerUser { get; set; }

        public string CommonServerPass { get; set; }

        public string CommonDBName { get; set; }

        public int EvoBranchID { get; set; }
    }
}
