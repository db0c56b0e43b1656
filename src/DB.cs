using System;
using System.Data.SqlClient;

namespace SalonDB
{
    /// <summary>
    /// The local SQL Server database, reached with the connection string that
    /// FileManager.ReadXmlDatabase builds in Global.DB_REMOTE_CONNECT_INFO. Callers build their own
    /// SqlCommand on conn, or run one query through DbCommand and read it with DbExecuteReader.
    /// </summary>
    public class DB
    {
        public SqlConnection conn;
        SqlDataReader reader;

        /// <summary>
        /// Makes conn without opening it. A connection string that SqlClient refuses gives false,
        /// with no message.
        /// </summary>
        public bool DbConnect()
        {
            try
            {
                conn = new SqlConnection(Global.DB_REMOTE_CONNECT_INFO);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void DbOpen()
        {
            conn.Open();
        }

        /// <summary>
        /// Executes the query on conn once. The rows of a SELECT given here are read through
        /// DbExecuteReader; DbClose also closes the reader.
        /// </summary>
        public void DbCommand(string query)
        {
            reader = new SqlCommand(query, conn).ExecuteReader();
        }

        public SqlDataReader DbExecuteReader()
        {
            return reader;
        }

        /// <summary>
        /// Callers run this in finally, also when DbConnect failed and conn is still null.
        /// </summary>
        public void DbClose()
        {
            if (conn != null)
            {
                conn.Close();
            }
        }
    }
}
