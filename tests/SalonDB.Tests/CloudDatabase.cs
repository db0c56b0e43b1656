using System.Data;
using MySql.Data.MySqlClient;
using SalonDB.Model;
using Xunit;

// The tests share Global's settings and the one cloud connection, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SalonDB.Tests
{
    /// <summary>
    /// The cloud database that build-and-test.sh makes on this machine, and the tests' own queries
    /// on it.
    /// </summary>
    static class CloudDatabase
    {
        public const string Store = "101";
        public const string OtherStore = "202";
        const string Host = "127.0.0.1";
        const string User = "salondb_test";
        const string Password = "salondb_test";
        const string Database = "evsarel_nailreport";

        /// <summary>
        /// Points Global at the test database as this store, and names the database on a fresh
        /// shared connection as SyncCloudDB does before it calls its helpers.
        /// </summary>
        public static void UseTestStore()
        {
            Global.HostAddress = Host;
            Global.HostUsername = User;
            Global.HostPasscode = Password;
            Global.HostStoreCode = Store;
            MysqlConnection.SetInstanceToNull();
            MysqlConnection.Instance().DatabaseName = Database;
        }

        public static DataTable Query(string sql, params object[] values)
        {
            using (MySqlConnection connection = Open())
            {
                DataTable table = new DataTable();
                new MySqlDataAdapter(Command(connection, sql, values)).Fill(table);
                return table;
            }
        }

        public static void Execute(string sql, params object[] values)
        {
            using (MySqlConnection connection = Open())
            {
                Command(connection, sql, values).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The tests' own connection, with the settings kept here rather than read from Global,
        /// which a test may have set wrong on purpose.
        /// </summary>
        static MySqlConnection Open()
        {
            MySqlConnection connection = new MySqlConnection("Server=" + Host + ";User ID=" + User + ";Password=" + Password + ";Database=" + Database);
            connection.Open();
            return connection;
        }

        static MySqlCommand Command(MySqlConnection connection, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }
    }
}
