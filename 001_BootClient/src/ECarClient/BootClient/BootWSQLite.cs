/*
 * Wraps one SQLite database file given by path. Each call opens and disposes its own connection,
 * so an instance holds only the connection string and can be created freely. GetDataTable runs a
 * query and ExeSqlCmdTrans runs a batch of statements in one transaction. Both catch every
 * exception and return its message through sError, which stays empty on success.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace Quaridor.EPu.Client
{
    /// <summary>
    /// 本地SQLite数据库(MyCars.db)访问
    /// </summary>
    public class BootWSQLite
    {
        private string _ConnectionString = "";

        public BootWSQLite(string sDBFileName)
        {
            // The path is appended to "Data Source=" as it is, without quoting.
            _ConnectionString = "Data Source=" + sDBFileName;
        }

        public DataTable GetDataTable(string sSql, out string sError)
        {
            sError = "";
            // This table is returned even when the query fails, so it may be empty or partly
            // filled; callers must check sError rather than the row count.
            DataTable dt = new DataTable();
            try
            {
                using (SqliteConnection conn = new SqliteConnection(_ConnectionString))
                using (SqliteDataAdapter da = new SqliteDataAdapter(sSql, conn))
                {
                    // The adapter opens the closed connection itself for the fill and closes it
                    // afterwards.
                    da.Fill(dt);
                }
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
            return dt;
        }

        //在一个事务中执行全部语句，失败时全部回滚
        public bool ExeSqlCmdTrans(string[] sSqlList, out string sError)
        {
            sError = "";
            // The transaction is declared outside the try so the catch can roll it back. It stays
            // null when Open or BeginTransaction throws, and then there is nothing to roll back.
            SqliteTransaction trans = null;
            using (SqliteConnection conn = new SqliteConnection(_ConnectionString))
            {
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction();
                    foreach (string sSql in sSqlList)
                    {
                        using (SqliteCommand cmd = new SqliteCommand(sSql, conn, trans))
                        {
                            // The first statement that throws leaves the loop, so later statements
                            // never run. An empty array commits an empty transaction and returns
                            // true.
                            cmd.ExecuteNonQuery();
                        }
                    }
                    trans.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    sError = ex.Message;
                    return false;
                }
            }
        }
    }
}
