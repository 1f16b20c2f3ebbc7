/*
 * Holds one link between a user and a dataset by their integer IDs, all starting at 0.
 */
using System.Data.SQLite;

namespace DalteLix.Classes
{
    public class ZalvoviaAPIUserDataSetLink
    {
        public ZalvoviaAPIUserDataSetLink()
        {
            //We set the default values here
            this.UserDataSetLinkID = 0;
            this.UserID = 0;
            this.ZalvoviaDataSetID = 0;
        }

        /// <summary>
        /// While this is 0, SaveUserDataSetLink inserts a new row; any other value updates the row
        /// with that ID.
        /// </summary>
        public int UserDataSetLinkID { get; set; }
        public int UserID { get; set; }
        public int ZalvoviaDataSetID { get; set; }
    }
}
