/*
 * Checks that each of the nine ExeScalar, ExeNonquery and ExeDataReader overloads gives its pooled
 * connection back when its command fails. The pool is cut to one connection and each call must
 * throw SqlException. A final working query must still get that connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace HelpdeskTests
{
    public class DataLayerTests
    {
        [Fact]
        public void FailingCommands_GiveTheirConnectionBack()
        {
            Site.Run(() =>
            {
                // Kept so the finally block can put the original connection string back for later
                // tests.
                string con = DBHelper.Instance._con;
                // one pooled connection: one that a failed command kept would make the next wait and time out
                DBHelper.Instance._con = con.TrimEnd(';', ' ') + ";Max Pool Size=1;Connect Timeout=5";
                try
                {
                    SqlParameter[] none = new SqlParameter[0];
                    const string bad = "select * from no_such_table";
                    Action[] failing =
                    {
                        () => DBHelper.Instance.ExeScalar(bad), () => DBHelper.Instance.ExeScalar(bad, none), () => DBHelper.Instance.ExeScalar(bad, none, CommandType.Text),
                        () => DBHelper.Instance.ExeNonquery(bad), () => DBHelper.Instance.ExeNonquery(bad, none), () => DBHelper.Instance.ExeNonquery(bad, none, CommandType.Text),
                        () => DBHelper.Instance.ExeDataReader(bad), () => DBHelper.Instance.ExeDataReader(bad, none), () => DBHelper.Instance.ExeDataReader(bad, none, CommandType.Text)
                    };
                    foreach (Action a in failing)
                    {
                        Assert.Throws<SqlException>(a);
                    }
                    // After nine failures the single pooled connection must be free; if one were
                    // still held, this query would wait out the 5-second timeout and throw.
                    Assert.Equal(1, Convert.ToInt32(DBHelper.Instance.ExeScalar("select 1")));
                }
                finally
                {
                    DBHelper.Instance._con = con;
                }
            });
        }
    }
}
