using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace SalonDB.Model
{
    /// <summary>
    /// The one shared connection to the cloud MySQL database at Global.HostAddress. Callers drop
    /// it with SetInstanceToNull before each cloud task, so the next Instance() starts afresh.
    /// </summary>
    public class MysqlConnection
    {
        private static MysqlConnection instance = null;
        private MySqlConnection connection = null;

        private MysqlConnection()
        {
        }

        public string DatabaseName { get; set; }

        public MySqlConnection Connection
        {
            get { return connection; }
        }

        public static MysqlConnection Instance()
        {
            if (instance == null)
                instance = new MysqlConnection();
            return instance;
        }

        public static void SetInstanceToNull()
        {
            instance = null;
        }

        /// <summary>
        /// Opens the connection when it isn't open already. False, with no message, when
        /// DatabaseName is empty or the server can't be reached with the Host settings of Global.
        /// </summary>
        public bool IsConnect()
        {
            if (connection != null && connection.State == ConnectionState.Open)
                return true;
            if (String.IsNullOrEmpty(DatabaseName))
                return false;

            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = Global.HostAddress;
            builder.UserID = Global.HostUsername;
            builder.Password = Global.HostPasscode;
            builder.Database = DatabaseName;
            try
            {
                connection = new MySqlConnection(builder.ConnectionString);
                connection.Open();
            }
            catch (Exception)
            {
                connection = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Safe before any IsConnect and when called again.
        /// </summary>
        public void Close()
        {
            if (connection != null)
                connection.Close();
        }
    }
}
