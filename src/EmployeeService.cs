/*
 * Reads, writes and deletes rows of employee_services in the local SQL Server database through the
 * DB helper, and copies rows to or removes them from a cloud MySQL table tagged with the host
 * store code. Each instance both holds one row's values and runs the commands: the write methods
 * send the instance's own fields. GetEmployeeService reuses the calling instance's fields as
 * scratch while building new objects, so after a load the caller holds the last row's values.
 * Local methods open their own DB, show failures in a message box and close in finally; the cloud
 * methods have no catch, so their exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;

namespace SalonDB
{
    public class EmployeeService
    {
        /// <summary>
        /// The load and write methods read and assign these backing fields directly rather than
        /// through the properties.
        /// </summary>
        int id;
        int employee_id;
        int category_id;
        bool selected;      
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public int Employee_id
        {
            get { return employee_id; }
            set { employee_id = value; }
        }
        public int Category_id
        {
            get { return category_id; }
            set { category_id = value; }
        }
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }


        /// <summary>
        /// Empties the given list before reading, so after an exception it keeps only the rows
        /// added before it. Returns true only when every row was read; when DbConnect returns false
        /// the list stays empty and false comes back with no message.
        /// </summary>
        public bool GetEmployeeService(List<EmployeeService> employeeServiceList)
        {
            bool result = false;
            employeeServiceList.Clear();
            SqlDataReader rs;
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    // Ordering by employee_id keeps each employee's category rows next to each
                    // other in the list.
                    db.DbCommand("SELECT * FROM employee_services  ORDER BY employee_id");
                    rs = db.DbExecuteReader();
                    while (rs.Read())
                    {
                        // These assignments overwrite this instance's fields on every row, and the
                        // new object is filled from them, so each list element gets its own
                        // values.
                        id = Convert.ToInt32(rs["ID"]);
                        employee_id = Convert.ToInt32(rs["employee_id"]);
                        category_id = Convert.ToInt32(rs["category_id"]);
                        selected = Convert.ToBoolean(rs["Selected"]);
                        employeeServiceList.Add(new EmployeeService() { id = id, employee_id = employee_id, category_id = category_id, selected = selected});
                    }
                    rs.Close();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get Employee Information", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }
        /// <summary>
        /// Inserts employee_id, category_id and selected; ID is not sent and this instance's ID is
        /// left unchanged.
        /// </summary>
        public bool addEmployeeServiceToDB()
        {
            bool result = false;
            String query = String.Empty;
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    query = "INSERT INTO employee_services (";
                    query += "employee_id";
                    query += ", category_id";
                    query += ", selected";
                    query += " ) VALUES ( ";
                    query += "@employee_id";
                    query += ", @category_id";
                    query += ", @selected";
                    query += ")";

                    SqlCommand cmd = new SqlCommand(query, db.conn);
                    cmd.Parameters.AddWithValue("@employee_id", employee_id);
                    cmd.Parameters.AddWithValue("@category_id", category_id);
                    cmd.Parameters.AddWithValue("@selected", selected);
                    // A zero row count returns false at once; the finally block still closes the
                    // connection.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                MessageBox.Show(ex.Message + "\r\n\r\n" + query, "Error : addEmployeeToDB", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }
        /// <summary>
        /// Changes only the selected flag of rows matched by the employee_id and category_id pair,
        /// not by ID. Returns false when no row matched, so a pair that was never inserted is not
        /// created here.
        /// </summary>
        public bool updateEmployeeServiceToDB()
        {
            bool result = false;
            string query = string.Empty;
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    query = "UPDATE employee_services ";
                    query += "SET ";
                    query += " selected = @selected";
                    query += " WHERE employee_id = @employee_id and category_id = @category_id";

                    SqlCommand cmd = new SqlCommand(query, db.conn);
                    cmd.Parameters.AddWithValue("@employee_id", employee_id);
                    cmd.Parameters.AddWithValue("@category_id", category_id);
                    cmd.Parameters.AddWithValue("@selected", selected);
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }

                    result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n" + query, "Error : updateEmployeeToDB", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }
        /// <summary>
        /// The row is chosen by ID, which is joined into the query text as an integer instead of
        /// being a parameter. True comes back once the command has been passed to DbCommand without
        /// an exception; no affected-row count is checked.
        /// </summary>
        public bool deleteEmployeeServiceToDB()
        {
            bool result = false;
            string query = "";
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    query += "DELETE FROM employee_services ";
                    query += "WHERE id = " + ID;
                    db.DbCommand(query);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n" + query, "Error : deleteEmployeeToDB", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }
        /// <summary>
        /// Sends this instance's row, ID included, to the cloud table with Global.HostStoreCode as
        /// StoreCode. When IsConnect returns false nothing is sent and nothing is reported.
        /// </summary>
        public void insertCloudEmployeesServices()
        {
            MySql.Data.MySqlClient.MySqlCommand cmd;
            // The shared connection is reset and fetched again, then given the cloud database name
            // before IsConnect is called.
            Model.MysqlConnection.SetInstanceToNull();
            Model.MysqlConnection dbCon = Model.MysqlConnection.Instance();
            dbCon.DatabaseName = "evsarel_nailreport";
            if (dbCon.IsConnect())
            {
                try
                {
                    string query = "INSERT INTO Employees_Services ";
                    query += "(ID, Employee_ID, Category_ID, Selected, StoreCode ";
                    query += ") ";
                    query += "VALUES (@ID, @Employee_ID, @Category_ID, @Selected, @StoreCode";
                    query += ")";
                    cmd = new MySql.Data.MySqlClient.MySqlCommand(query, dbCon.Connection);
                    cmd.Parameters.AddWithValue("@ID", id);
                    cmd.Parameters.AddWithValue("@Employee_ID", employee_id);
                    cmd.Parameters.AddWithValue("@Category_ID", category_id);
                    cmd.Parameters.AddWithValue("@Selected", selected);
                    cmd.Parameters.AddWithValue("@StoreCode", Global.HostStoreCode);
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    dbCon.Close();
                }
            }
        }
        /// <summary>
        /// Removes every cloud row tagged with this store's code, not just this instance's row; the
        /// instance's fields play no part.
        /// </summary>
        public void deleteCloudEmployeesServices()
        {
            MySql.Data.MySqlClient.MySqlCommand cmd;
            Model.MysqlConnection.SetInstanceToNull();
            Model.MysqlConnection dbCon = Model.MysqlConnection.Instance();
            dbCon.DatabaseName = "evsarel_nailreport";
            if (dbCon.IsConnect())
            {
                try
                {
                    cmd = new MySql.Data.MySqlClient.MySqlCommand("Delete From Employees_Services where StoreCode =  @StoreCode", dbCon.Connection);
                    cmd.Parameters.AddWithValue("@StoreCode", Global.HostStoreCode);
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    dbCon.Close();
                }
            }
        }
    }
}
