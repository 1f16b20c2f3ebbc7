/*
 * Queries the settings database the way the Web API does. It checks a client ID against its secret
 * and against the secret with "-wrong" appended, then checks the auth password and finds the user
 * bound to a device. Finally it lists that device's data sets for the named client type, with any
 * Evolution and Xero connection details. It returns 2 when there are not five arguments, otherwise
 * 0.
 */
using System;
using DalteLix.Classes;

namespace DalteLixExample
{
    /// <summary>
    /// What the Web API asks of the settings database that the configuration program made (its
    /// folder is read from the registry): a client's credentials, the auth password, and the data
    /// sets linked to one device.
    /// usage: DalteLixExample.exe CLIENT_ID CLIENT_SECRET AUTH_PASSWORD DEVICE_ID CLIENT
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: DalteLixExample.exe CLIENT_ID CLIENT_SECRET AUTH_PASSWORD DEVICE_ID CLIENT (PropertyApp, InvoicingApp, RelationsApp or TicketSystem)");
                return 2;
            }
            SettingsDBManager dbManager = new SettingsDBManager();
            // This only reports whether the database exists; the queries below run either way.
            Console.WriteLine("Settings database: " + (dbManager.DatabaseExists ? dbManager.AbsDatabasePath : "none (create it with the program first)"));

            ZalvoviaClientTable clients = new ZalvoviaClientTable();
            Console.WriteLine("ValidateClient(" + args[0] + ", its secret): " + clients.ValidateClient(args[0], args[1]));
            Console.WriteLine("ValidateClient(" + args[0] + ", a wrong secret): " + clients.ValidateClient(args[0], args[1] + "-wrong"));
            Console.WriteLine("ValidateAuthPassword: " + new ParametersTable().ValidateAuthPassword(dbManager, args[2]));

            // Enum.Parse throws ArgumentException when the fifth argument names no
            // EnumZalvoviaClient member, and by default it matches names case-sensitively.
            EnumZalvoviaClient client = (EnumZalvoviaClient)Enum.Parse(typeof(EnumZalvoviaClient), args[4]);
            ZalvoviaAPIUser user = new ZalvoviaAPIUsersTable().GetZalvoviaAPIUserByDeviceID(dbManager, args[3]);
            Console.WriteLine("User of device " + args[3] + ": " + (user == null ? "none" : user.Name + " " + user.Surname));
            // Data sets are looked up by client and device ID, not through the user found above,
            // so they are listed even when no user is printed.
            foreach (ZalvoviaDataSet dataSet in new ZalvoviaDataSetsTable().GetAllUserZalvoviaDataSets(client, args[3]))
            {
                Console.WriteLine("Data set " + dataSet.DataSetCode + " (" + dataSet.DataSetName + "): server " + dataSet.ServerName + ", database " + dataSet.DatabaseName
                    + ", interface " + (EnumThirdPartyInterface)dataSet.ThirdPartyInterface);
                EvoConnInfo evo = new EvoConnInfoTable().GetByZalvoviaDataSetID(dataSet.ZalvoviaDataSetID);
                if (evo != null)
                    Console.WriteLine("  Evolution: server " + evo.ServerName + ", company database " + evo.CompanyDBName + ", branch ID " + evo.EvoBranchID);
                XeroConnInfo xero = new XeroConnInfoTable().GetByZalvoviaDataSetID(dataSet.ZalvoviaDataSetID);
                // A data set may have Evolution details, Xero details, both or neither; each
                // lookup that gives null is skipped.
                if (xero != null)
                    Console.WriteLine("  Xero: cache " + xero.ServerName + "/" + xero.DatabaseName + ", client ID " + xero.XeroAPIClientID + ", organisation " + xero.XeroTenantName);
            }
            return 0;
        }
    }
}
