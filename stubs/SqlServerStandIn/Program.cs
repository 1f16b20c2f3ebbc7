// A stand-in for Microsoft SQL Server, for machines where none can be had: it speaks the part of
// TDS 7.2 that the framework's SqlClient uses, and keeps each database as a SQLite file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>
        /// --port N (1433; 0 picks a free one), --user U, --password P, --data DIR (the database
        /// files), --load NAME=FILE (repeatable: runs a T-SQL file into NAME, creating it).
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 1433;
            string user = null, password = null, dataFolder = "data";
            List<string> loads = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--user": user = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    case "--data": dataFolder = args[i + 1]; break;
                    case "--load": loads.Add(args[i + 1]); break;
                    default: return Usage("unknown option " + args[i]);
                }
            }
            if (args.Length % 2 != 0 || user == null || password == null)
                return Usage("--user and --password are required");

            DatabaseFolder databases = new DatabaseFolder(dataFolder);
            foreach (string load in loads)
            {
                int eq = load.IndexOf('=');
                if (eq <= 0) return Usage("--load takes NAME=FILE");
                databases.LoadScript(load.Substring(0, eq), File.ReadAllText(load.Substring(eq + 1)));
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                TdsSession session = new TdsSession(client, databases, user, password);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }

        private static int Usage(string problem)
        {
            Console.Error.WriteLine(problem);
            Console.Error.WriteLine("usage: SqlServerStandIn.exe --user U --password P [--port 1433] [--data DIR] [--load NAME=FILE]...");
            return 2;
        }
    }
}
