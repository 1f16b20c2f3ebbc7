using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalteLix.Classes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalvoviaWebAPI.Tests
{
    /// <summary>Drives the program's forms as a user would: fields, clicks and the windows they open.</summary>
    public static class Ui
    {
        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>A click on a control that has no PerformClick: a combo box or a check box.</summary>
        public static void ClickOn(Form form, string control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Control>(form, control), new object[] { EventArgs.Empty });
        }

        /// <summary>The items of a combo box, as shown.</summary>
        public static string[] Items(Form form, string comboBox)
        {
            return Get<ComboBox>(form, comboBox).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        public static void Choose(Form form, string comboBox, string item)
        {
            ComboBox combo = Get<ComboBox>(form, comboBox);
            combo.SelectedIndex = combo.Items.IndexOf(item);
        }

        public static void Type(Form form, string textBox, string text)
        {
            Get<TextBox>(form, textBox).Text = text;
        }

        /// <summary>Shows a form without blocking, so that its Load runs.</summary>
        public static T Open<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Runs the action; each message box that it shows is answered Yes (or OK) and its text
        /// returned, and each other window that it opens is handed to answer, which must close it.
        /// </summary>
        public static List<string> Run(Action action, Action<Form> answer = null)
        {
            List<string> messages = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                List<Form> opened = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !seen.Contains(f)).ToList();
                // A window that shows a message box while it loads is handed on after the box.
                bool messageBox = opened.Any(f => f.GetType().Name == "MessageBoxForm");
                foreach (Form f in opened.Where(f => !messageBox || f.GetType().Name == "MessageBoxForm"))
                {
                    seen.Add(f);
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        MessageBoxButtons buttons = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        f.DialogResult = buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                    }
                    else if (answer != null)
                    {
                        // Posted rather than run inside the tick, so that a message box it shows is
                        // answered by the next ticks.
                        f.BeginInvoke(answer, f);
                    }
                    else
                    {
                        f.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>For code that ends the thread's message loop (Application.Exit).</summary>
        public static void OnOwnThread(Action action)
        {
            Exception failure = null;
            Thread thread = new Thread(() => { try { action(); } catch (Exception ex) { failure = ex; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception("on its own thread", failure);
        }
    }

    /// <summary>A new settings database (the program's own schema) in a temporary folder.</summary>
    public static class Settings
    {
        public static string NewDatabase()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zalvovia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            new SettingsDBManager().CreateDatabase(folder + Path.DirectorySeparatorChar);
            return folder;
        }

        public static DataTable Query(string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection(new SettingsDBManager().GenerateConnectionString()))
            {
                conn.Open();
                DataTable result = new DataTable();
                new SQLiteDataAdapter(new SQLiteCommand(sql, conn)).Fill(result);
                return result;
            }
        }

        public static List<ZalvoviaClient> Clients()
        {
            return new ZalvoviaClientTable().GetAllZalvoviaClients();
        }
    }

    /// <summary>The SQL Server stand-in, started once for the tests that need a server.</summary>
    public class SqlServerFixture : IDisposable
    {
        public const string User = "sa";
        public const string Password = "Stand-in#1";
        private readonly Process _process;

        public SqlServerFixture()
        {
            string here = Path.GetDirectoryName(typeof(SqlServerFixture).Assembly.Location);
            DataFolder = Path.Combine(Path.GetTempPath(), "zalvovia-tests", "sql-" + Guid.NewGuid().ToString("N"));
            string sample = Path.Combine(here, "sample");
            string args = string.Format("\"{0}\" --port 0 --user {1} --password {2} --data \"{3}\" --load EvoCompany=\"{4}\" --load ZalvoviaApp=\"{5}\" --load XeroCache=\"{6}\" --load XeroCache=\"{7}\"",
                Path.Combine(here, "SqlServerStandIn.exe"), User, Password, DataFolder,
                Path.Combine(sample, "EvoCompany.sql"), Path.Combine(sample, "ZalvoviaApp.sql"),
                Path.Combine(here, "sql", "XeroCacheSchema.sql"), Path.Combine(sample, "XeroTenants.sql"));
            _process = Process.Start(new ProcessStartInfo("mono", args) { UseShellExecute = false, RedirectStandardOutput = true });
            string line = _process.StandardOutput.ReadLine() ?? "";
            Server = "127.0.0.1," + line.Substring(line.LastIndexOf(',') + 1);
        }

        public string Server { get; private set; }
        public string DataFolder { get; private set; }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
        }
    }

    [CollectionDefinition("SQL Server")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture> { }
}
