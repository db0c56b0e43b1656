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
        SqlCommand cmd;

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
        /// Makes the command on conn and executes it. A SELECT given here is then read with
        /// DbExecuteReader, which executes the same command again as a reader.
        /// </summary>
        public void DbCommand(string query)
        {
            cmd = new SqlCommand(query, conn);
            cmd.ExecuteNonQuery();
        }

        public SqlDataReader DbExecuteReader()
        {
            return cmd.ExecuteReader();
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
