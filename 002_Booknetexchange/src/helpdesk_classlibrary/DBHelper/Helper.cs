/*
 * Wraps ADO.NET SqlClient calls in static helpers that each create a new SqlConnection from the
 * shared _con string, build a SqlCommand from the given SQL, optionally attach a parameter array
 * and a command type, and run it. The three overloads of each method differ only in those options,
 * while the four method families return a filled DataSet, an open SqlDataReader, a single scalar
 * value, or nothing. _con is the only shared state; as a static field initializer it is computed
 * through Helper.GetConn and Helper.GetWebconfig once, before any method of Instance runs, even
 * though it is declared last. Connection lifetime differs per family: the adapter manages it for
 * DataSets, using blocks for scalar and non-query calls, and the caller for readers.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace DBHelper
{
    /// <summary>
    /// Holds no instance state; every member is static, so callers use Instance.ExeDataSet and the
    /// like without creating an object.
    /// </summary>
    public class Instance
    {
        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果集
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public static DataSet ExeDataSet(string strSql)
        {
            // The connection is never opened here because SqlDataAdapter.Fill opens a closed
            // connection itself and closes it again once filling is done.
            SqlConnection myConnection = new SqlConnection(_con);
            SqlCommand myCommand = new SqlCommand(strSql);
            myCommand.Connection = myConnection;

            using (SqlDataAdapter adp = new SqlDataAdapter(myCommand))
            {
                DataSet ds = new DataSet();
                // Fill adds one DataTable per result set the SQL returns, named Table, Table1,
                // Table2 and so on, so a batch of two SELECTs yields two tables.
                adp.Fill(ds);
                myCommand.Parameters.Clear();
                return ds;
            }

        }

        /// <summary>
        /// 执行计算查询返回数据集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prams"></param>
        /// <returns></returns>
        public static DataSet ExeDataSet(string sql, SqlParameter[] prams)
        {
            SqlConnection myConnection = new SqlConnection(_con);
            SqlCommand myCommand = new SqlCommand(sql);
            // AddRange rejects a null array, so prams must be non-null; pass an empty array for a
            // statement without parameters.
            myCommand.Parameters.AddRange(prams);
            myCommand.Connection = myConnection;

            using (SqlDataAdapter adp = new SqlDataAdapter(myCommand))
            {
                DataSet ds = new DataSet();
                adp.Fill(ds);
                // A SqlParameter can belong to only one parameter collection at a time, so
                // clearing detaches the caller's parameters from this command after a successful
                // run and lets the same array be added to another command afterwards; this step
                // follows the execution in every method of the class.
                myCommand.Parameters.Clear();
                return ds;
            }
        }

        /// <summary>
        /// 执行计算查询返回数据集,可指定命令类型
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prams"></param>
        /// <returns></returns>
        public static DataSet ExeDataSet(string sql, SqlParameter[] prams, CommandType ct)
        {
            SqlConnection myConnection = new SqlConnection(_con);
            SqlCommand myCommand = new SqlCommand(sql);
            // With CommandType.StoredProcedure, sql is the procedure name and prams bind to its
            // parameters; the default, Text, treats sql as a statement batch.
            myCommand.CommandType = ct;
            myCommand.Parameters.AddRange(prams);
            myCommand.Connection = myConnection;

            using (SqlDataAdapter adp = new SqlDataAdapter(myCommand))
            {
                DataSet ds = new DataSet();
                adp.Fill(ds);
                myCommand.Parameters.Clear();
                return ds;
            }
        }

        /// <summary>
        /// 执行SQL语句返回DataReader
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public static SqlDataReader ExeDataReader(string strSql)
        {
            SqlCommand myCommand = new SqlCommand(strSql);
            SqlConnection myConnection = new SqlConnection(_con);
            myCommand.Connection = myConnection;
            // The connection is opened before the try block, so if Open itself throws there is
            // nothing to close and the exception passes straight to the caller.
            myConnection.Open();
            try
            {
                // CloseConnection ties the connection to the reader: the caller owns the returned
                // reader, the connection stays open while it is read, and closing or disposing the
                // reader also closes the connection.
                SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                myCommand.Parameters.Clear();
                return dr;
            }
            catch
            {
                // If ExecuteReader fails, no reader exists to close the connection later, so it is
                // closed here before the exception is rethrown with its original stack.
                myConnection.Close();
                throw;
            }
        }
        /// <summary>
        /// 执行SQL语句返回DataReader
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prams"></param>
        /// <returns></returns>
        public static SqlDataReader ExeDataReader(string sql, SqlParameter[] prams)
        {
            SqlCommand myCommand = new SqlCommand(sql);
            SqlConnection myConnection = new SqlConnection(_con);
            myCommand.Connection = myConnection;
            myCommand.Parameters.AddRange(prams);
            myConnection.Open();
            try
            {
                SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                myCommand.Parameters.Clear();
                return dr;
            }
            catch
            {
                myConnection.Close();
                throw;
            }
        }
        /// <summary>
        /// 执行SQL语句返回DataReader
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prams"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static SqlDataReader ExeDataReader(string sql, SqlParameter[] prams, CommandType ct)
        {
            SqlCommand myCommand = new SqlCommand(sql);
            myCommand.CommandType = ct;
            SqlConnection myConnection = new SqlConnection(_con);
            myCommand.Connection = myConnection;
            myCommand.Parameters.AddRange(prams);
            myConnection.Open();
            try
            {
                SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                myCommand.Parameters.Clear();
                return dr;
            }
            catch
            {
                myConnection.Close();
                throw;
            }
        }
        /// <summary>
        /// 执行一条SQL语句，如记录集合为NULL，则返回空Object(仅1行1列)
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public static object ExeScalar(string strSql)
        {
            SqlCommand myCommand = new SqlCommand(strSql);
            // The using block disposes the connection even when Open or ExecuteScalar throws, so
            // no connection is left open on failure.
            using (SqlConnection myConnection = new SqlConnection(_con))
            {
                myCommand.Connection = myConnection;
                myConnection.Open();
                // ExecuteScalar returns the first column of the first row and ignores the rest; it
                // gives null when there are no rows and DBNull.Value when that cell is SQL NULL,
                // so callers need to check both.
                object ob = myCommand.ExecuteScalar();
                myCommand.Parameters.Clear();
                myConnection.Close();
                return ob;
            }
        }
        /// <summary>
        /// 执行SQL语句，如记录集合为NULL，则返回空Object(仅1行1列)
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prams"></param>
        /// <returns></returns>
        public static object ExeScalar(string sql, SqlParameter[] prams)
        {
            SqlCommand myCommand = new SqlCommand(sql);
            using (SqlConnection myConnection = new SqlConnection(_con))
            {
                myCommand.Connection = myConnection;
                myCommand.Parameters.AddRange(prams);
                myConnection.Open();
                object ob = myCommand.ExecuteScalar();
                myCommand.Parameters.Clear();
                myConnection.Close();
                return ob;
            }
        }
        /// <summary>
        /// 执行SQL语句，如记录集合为NULL，则返回空Object(仅1行1列)，可指定命令类型
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prams"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static object ExeScalar(string sql, SqlParameter[] prams, CommandType ct)
        {
            SqlCommand myCommand = new SqlCommand(sql);
            using (SqlConnection myConnection = new SqlConnection(_con))
            {
                myCommand.Connection = myConnection;
                myCommand.Parameters.AddRange(prams);
                myCommand.CommandType = ct;
                myConnection.Open();
                object ob = myCommand.ExecuteScalar();
                myCommand.Parameters.Clear();
                myConnection.Close();
                return ob;
            }
        }



        /// <summary>
        /// 执行一条SQL语句，无返回结果
        /// </summary>
        /// <param name="strSql"></param>
        public static void ExeNonquery(string strSql)
        {
            using (SqlConnection myConnection = new SqlConnection(_con))
            {
                SqlCommand myCommand = new SqlCommand(strSql);
                myCommand.Connection = myConnection;
                myConnection.Open();
                // The affected-row count from ExecuteNonQuery is discarded, so callers cannot tell
                // from this method whether any row changed.
                myCommand.ExecuteNonQuery();
                myCommand.Parameters.Clear();
                myConnection.Close();
            }
        }
        /// <summary>
        /// 执行一条SQL语句，无返回结果
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prams"></param>
        public static void ExeNonquery(string sql, SqlParameter[] prams)
        {
            using (SqlConnection myConnection = new SqlConnection(_con))
            {
                SqlCommand myCommand = new SqlCommand(sql);
                myCommand.Parameters.AddRange(prams);
                myCommand.Connection = myConnection;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                myCommand.Parameters.Clear();
                myConnection.Close();
            }
        }
        /// <summary>
        /// 执行一条无返回结果的SQL语句，可指定命令类型
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prams"></param>
        /// <param name="ct"></param>
        public static void ExeNonquery(string sql, SqlParameter[] prams, CommandType ct)
        {
            using (SqlConnection myConnection = new SqlConnection(_con))
            {
                SqlCommand myCommand = new SqlCommand(sql);
                myCommand.CommandType = ct;
                myCommand.Parameters.AddRange(prams);
                myCommand.Connection = myConnection;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                myCommand.Parameters.Clear();
                myConnection.Close();
            }
        }
        /// <summary>
        /// 获取连接字符串
        /// </summary>
        public static string _con = Helper.GetConn(Helper.GetWebconfig("helpdesk_webconfig"));
    }
}
