using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;

namespace HelpdeskTests
{
    /// <summary>The site's database, installed once through the install page as an administrator does.</summary>
    public static class Db
    {
        public const string Connection = "server=127.0.0.1,1433; database=helpdesk; uid=sa; pwd=helpdesk;";
        public static readonly string Lock = Path.Combine(Site.WebRoot, "install", "lock.txt");
        private static bool _installed;

        public static void Ensure()
        {
            if (!_installed)
            {
                Install();
            }
        }

        /// <summary>Runs the install page with the stand-in's server, database and login; returns the browser.</summary>
        public static Browser Install()
        {
            File.Delete(Lock);
            Browser b = new Browser();
            b.Get("install/default.aspx");
            b.Post("install/default.aspx", new Dictionary<string, string> { { "svr", "127.0.0.1,1433" }, { "db", "helpdesk" }, { "uid", "sa" }, { "pwd", "helpdesk" }, { "Button1", "安装" } });
            _installed = true;
            WaitForSite();
            return b;
        }

        /// <summary>The install rewrites web.config: the site restarts.</summary>
        public static void WaitForSite()
        {
            for (int i = 0; i < 60; i++)
            {
                Browser probe = new Browser();
                if (probe.Get("login.aspx").Contains("txt_username") && (int)probe.Last.StatusCode == 200)
                {
                    return;
                }
                Thread.Sleep(500);
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (SqlConnection c = new SqlConnection(Connection))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand(sql, c);
                for (int i = 0; i < args.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                return cmd.ExecuteScalar();
            }
        }

        public static DataRow Row(string sql, params object[] args)
        {
            using (SqlConnection c = new SqlConnection(Connection))
            {
                SqlCommand cmd = new SqlCommand(sql, c);
                for (int i = 0; i < args.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                return dt.Rows.Count > 0 ? dt.Rows[0] : null;
            }
        }
    }
}
