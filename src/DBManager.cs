using System;
using System.Data.SqlClient;
using System.Windows;

namespace SalonDB
{
    /// <summary>
    /// Creates and extends the local tables. Errors are shown with the SQL that failed and
    /// reported as false.
    /// </summary>
    public class DBManager
    {
        /// <summary>
        /// Creates tableName with the given column definitions when it does not exist yet. True
        /// when the table stands afterwards.
        /// </summary>
        public bool CreateTableInDB(string tableName, string columns)
        {
            string query = "IF OBJECT_ID(@tableName, N'U') IS NULL CREATE TABLE " + tableName + " (" + columns + ")";
            return ExecuteTableQuery(query, tableName, null, "Error : CreateTableInDB");
        }

        /// <summary>
        /// Adds columnName with its type to an existing table when the table lacks it.
        /// </summary>
        public bool AddColumnToTable(string tableName, string columnName, string columnType)
        {
            string query = "IF COL_LENGTH(@tableName, @columnName) IS NULL ALTER TABLE " + tableName + " ADD " + columnName + " " + columnType;
            return ExecuteTableQuery(query, tableName, columnName, "Error : AddColumnToTable");
        }

        bool ExecuteTableQuery(string query, string tableName, string columnName, string errorTitle)
        {
            bool result = false;
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    SqlCommand cmd = new SqlCommand(query, db.conn);
                    cmd.Parameters.AddWithValue("@tableName", tableName);
                    if (columnName != null)
                        cmd.Parameters.AddWithValue("@columnName", columnName);
                    cmd.ExecuteNonQuery();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n" + query, errorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }
    }
}
