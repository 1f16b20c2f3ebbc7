/*
 * Holds one dataset's settings: connection details, file paths, the linked client and page sizes
 * for the customer, supplier and prospect lists. The constructor fills every member, leaving only
 * EvoConnInfoInstance null.
 */
namespace DalteLix.Classes
{
    public class ZalvoviaDataSet
    {
        /// <summary>
        /// Shared starting page size for all three lists, so changing it changes the default for
        /// each of them.
        /// </summary>
        private const int DEFAULT_PAGE_SIZE = 100;
        
        public ZalvoviaDataSet()
        {
            this.ZalvoviaDataSetID = 0;
            this.DataSetCode = "";
            this.DataSetName = "";
            this.ServerName = "";
            this.UserName = "";
            this.Password = "";
            this.DatabaseName = "";
            this.ThirdPartyInterface = 0;
            this.PastelPath = "";
            this.UsesZalvovia = false;
            // Defaults to None, the same starting value ZalvoviaClient gives its own ID.
            this.ZalvoviaClientID = EnumZalvoviaClient.None;
            this.CorrespondencePath = "";
            // Left null, unlike the other members, so callers must check it before use.
            this.EvoConnInfoInstance = null;
            this.CustomersPageSize = DEFAULT_PAGE_SIZE;
            this.SuppliersPageSize = DEFAULT_PAGE_SIZE;
            this.ProspectPageSize = DEFAULT_PAGE_SIZE;
        }

        public int ZalvoviaDataSetID { get; set; }
        public string DataSetCode { get; set; }
        public string DataSetName { get; set; }
        public string ServerName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DatabaseName { get; set; }
        public int ThirdPartyInterface { get; set; }
        public string PastelPath { get; set; }
        public bool UsesZalvovia { get; set; }
        public EnumZalvoviaClient ZalvoviaClientID { get; set; }
        public string CorrespondencePath { get; set; }
        public int CustomersPageSize { get; set; }
        public int SuppliersPageSize { get; set; }
        public int ProspectPageSize { get; set; }
        public EvoConnInfo EvoConnInfoInstance { get; set; }
    }
}
