/*
 * Holds one API client's settings and credentials; the constructor sets empty strings, None and
 * false, so no member starts null.
 */
using System;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    public class ZalvoviaClient
    {
        public ZalvoviaClient()
        {
            ZalvoviaClientID = EnumZalvoviaClient.None;
            Description = "";
            AuthID = "";
            AuthSecret = "";
            HasZalvoviaDB = false;
        }

        public EnumZalvoviaClient ZalvoviaClientID { get; set; }
        public String Description { get; set; }
        /// <summary>
        /// ZalvoviaClientTable fills AuthID and AuthSecret straight from their columns, and
        /// ValidateClient matches those columns against hashes of the supplied ID and secret.
        /// </summary>
        public string AuthID { get; set; }
        public string AuthSecret { get; set; }
        public bool HasZalvoviaDB { get; set; }
    }
}
