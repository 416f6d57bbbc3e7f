/*
 * Installs the site's database through the install page, waits out the restart that follows, and
 * gives tests plain ADO.NET access to the same database. Ensure installs only while the static
 * Installed flag is false, so later calls do nothing. User, Scalar and Table open a connection of
 * their own on each call. Arguments bind by position as @p0, @p1 and so on.
 */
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
        /// <summary>
        /// Install sets this flag whether or not a try succeeded, so Ensure runs the install page
        /// at most once per process.
        /// </summary>
        public static bool Installed;

        public static void Ensure()
        {
            if (!Installed)
            {
                Install();
            }
        }

        /// <summary>Runs the install page with the stand-in's server, database and login; returns the browser.</summary>
        public static Browser Install()
        {
            Browser b = new Browser();
            // a test before may have changed web.config: the site restarts and answers 500 meanwhile
            for (int i = 0; i < 3 && (b.Last == null || (int)b.Last.StatusCode != 302); i++)
            {
                WaitForSite();
                // Removing the lock lets the install page run again; while the lock exists the
                // page refuses, as Install_RefusesEmptyFieldsAndAnExistingLock expects.
                File.Delete(Lock);
                try
                {
                    b.Get("install/default.aspx");
                    b.Post("install/default.aspx", new Dictionary<string, string> { { "svr", "127.0.0.1,1433" }, { "db", "helpdesk" }, { "uid", "sa" }, { "pwd", "helpdesk" }, { "Button1", "安装" } });
                }
                catch (AggregateException)
                {
                    // The loop stops after three tries or as soon as the install post answers 302;
                    // a failed request waits two seconds before the next try.
                    Thread.Sleep(2000);
                }
            }
            Installed = true;
            WaitForSite();
            return b;
        }

        /// <summary>The install rewrites web.config: the site restarts.</summary>
        public static void WaitForSite()
        {
            // This makes up to 60 probes 500 ms apart, about 30 seconds; if the login form never
            // appears, the method returns without error.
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

        /// <summary>A user with the password "pw" (and the role, when given), created once; returns the uid.</summary>
        public static int User(string username, string role)
        {
            Ensure();
            object uid = Scalar("select uid from users_users where username=@p0", username);
            // Only a newly created user gets the role, so calling again with another role leaves
            // an existing user's roles unchanged. The new row's display name is the username plus
            // 名, and its email is built from the username.
            if (uid == null)
            {
                uid = Scalar("insert into users_users(username,password,displayname,department,email,tel) values(@p0,@p1,@p2,@p3,@p4,'8001') select scope_identity()",
                    username, Helper.Encrypt("pw"), username + "名", "信息部", username + "@helpdesk.local");
                if (role != null)
                {
                    Scalar("insert into users_usersinroles(uid,rolename) values(@p0,@p1)", Convert.ToInt32(uid), role);
                }
            }
            // scope_identity() comes back as a decimal, hence Convert.ToInt32 rather than a cast.
            return Convert.ToInt32(uid);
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
                object o = cmd.ExecuteScalar();
                // ExecuteScalar gives null when no row comes back and DBNull for a SQL NULL, and
                // both reach the caller as null. For example, a lookup for a deleted id returns
                // null.
                return o == DBNull.Value ? null : o;
            }
        }

        public static DataRow Row(string sql, params object[] args)
        {
            DataTable dt = Table(sql, args);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        public static DataTable Table(string sql, params object[] args)
        {
            using (SqlConnection c = new SqlConnection(Connection))
            {
                SqlCommand cmd = new SqlCommand(sql, c);
                for (int i = 0; i < args.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself, so no Open call is needed here.
                new SqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }
    }
}
