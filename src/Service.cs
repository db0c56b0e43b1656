/*
 * Keeps a salon's service and product list in step between a local SQL Server services table and a
 * MySQL Services table that is filtered by store code. Each Service instance is both one record
 * and a working buffer: the loading and sync methods overwrite its fields row by row, then append
 * new copies to a caller's list. Local reads also look up stock for products in PRODUCT_INVENTORY,
 * and local writes send the current fields as parameters. The MySQL side uses the shared dbCon
 * field: SyncCloudDB pushes local items up or pulls rows with SyncStatus 0 down, while
 * GetServiceInfoFromCloud, SyncCloudDBToLocal and updateCloudServiceID together bring new MySQL
 * rows into the local table and write the new local ids back. Most methods catch errors, show a
 * message box and return false or null, while the three dbCon helpers let exceptions reach their
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data.SqlClient;
using System.Linq;
using System.Media;
using MySql.Data.MySqlClient;
using SalonDB.Model;

namespace SalonDB
{
    /// <summary>
    /// Every property passes straight through to its field with no checks, so any value a caller
    /// sets, null strings included, reaches the SQL parameters unchanged. The reading and sync
    /// methods reuse the fields of the instance they run on, so after such a call that instance
    /// holds whatever row was processed last.
    /// </summary>
    public class Service
    {

        public static string QueryAllServices = "SELECT * FROM services Order By SortOrder ";
        public static string QueryGetService = "SELECT * FROM services WHERE ID = @CategoryID Order By SortOrder ";
        /// <summary>
        /// Newest inventory row first; GetServiceInfo and getServiceUsingID use the same ordering
        /// with TOP(1) and take qty_after from that row as the current stock.
        /// </summary>
        public static string QueryGetCurrentInventory = "SELECT * FROM PRODUCT_INVENTORY WHERE SERVICE_ID = @SERVICEID ORDER BY INVENTORY_ID DESC";

        /// <summary>
        /// These fields hold one record, but the reading and sync methods also use them as scratch
        /// space: each row read overwrites them and a new Service is then built from their values.
        /// </summary>
        int service_id;
        int service_category_id;
        string service_name;
        /// <summary>
        /// Kept as double while CreateTable declares the column decimal(10, 2); the local readers
        /// convert it through its string form.
        /// </summary>
        double service_price;
        string service_description;
        int service_pos_x;
        int service_pos_y;
        string service_btn_color;
        string service_font_color;
        string service_status;
        string service_cloud;
        /// <summary>
        /// serviceClear sets this to DateTime.MinValue. addServiceToDB and SyncCloudDBToLocal use
        /// it, together with other columns, to find the row they just inserted, so it picks out the
        /// new row only as far as the combination is distinct.
        /// </summary>
        DateTime service_added_date;
        string service_type;
        double service_tax_rate;
        string service_commission_from;
        double service_commission_rate_or_amount;
        string service_point_from;
        double service_point_rate_or_amount;
        string item_type;
        /// <summary>
        /// Kept as text; MySQL rows with an empty ManualPrice arrive as No, and CreateTable sizes
        /// the local column as varchar(3).
        /// </summary>
        string service_manual_price;
        /// <summary>
        /// Not a services column: for items whose service_type is Product it is the qty_after of
        /// the newest PRODUCT_INVENTORY row, and 0 for other items or when no inventory row exists.
        /// </summary>
        long current_inventory;
        int reorder_level;
        string product_code;
        /// <summary>
        /// After SyncCloudDBToLocal this holds the Service_ID the record had in the MySQL table,
        /// while service_id is replaced by the new local identity.
        /// </summary>
        int serviceTemp_id;
        /// <summary>
        /// The ID column of the MySQL row; updateCloudServiceID uses it to address that row when
        /// writing the local id back, and within this class only GetServiceInfoFromCloud sets it.
        /// </summary>
        int cloud_id;
        /// <summary>
        /// Duration is text; serviceClear resets it to the string 0, not to an empty value.
        /// </summary>
        string service_duration;

        /// <summary>
        /// Results of getInventorySalesTotal, read right after by updateCloudProductTotal; they
        /// persist between calls, so a failed query leaves the previous totals in place.
        /// </summary>
        int intTotalCount;
        decimal decSalesTotal;

        /// <summary>
        /// Local reads never set these two, so entries built by GetServiceInfo and
        /// getServiceUsingID carry 0 in both.
        /// </summary>
        public int ServiceTemp_id { get { return serviceTemp_id; } set { serviceTemp_id = value; } }
        public int Cloud_id { get { return cloud_id; } set { cloud_id = value; } }

        public string Service_Duration { get { return service_duration; } set { service_duration = value; } }
        public int Service_Id { get { return service_id; } set { service_id = value; } }
        public int Service_Category_Id { get { return service_category_id; } set { service_category_id = value; } }
        public string Service_Name { get { return service_name; } set { service_name = value; } }
        public double Service_Price { get { return service_price; } set { service_price = value; } }
        public string Service_Description { get { return service_description; } set { service_description = value; } }
        public int Service_Pos_X { get { return service_pos_x; } set { service_pos_x = value; } }
        public int Service_Pos_Y { get { return service_pos_y; } set { service_pos_y = value; } }
        public string Service_Btn_Color { get { return service_btn_color; } set { service_btn_color = value; } }
        public string Service_Font_Color { get { return service_font_color; } set { service_font_color = value; } }
        public string Service_Status { get { return service_status; } set { service_status = value; } }
        public string Service_cloud { get { return service_cloud; } set { service_cloud = value; } }
        public DateTime Service_added_date { get { return service_added_date; } set { service_added_date = value; } }
        public string Service_Type { get { return service_type; } set { service_type = value; } }
        public double Service_Tax_Rate { get { return service_tax_rate; } set { service_tax_rate = value; } }
        public string Service_commission_from { get { return service_commission_from; } set { service_commission_from = value; } }
        public double Service_commission_rate_or_amount { get { return service_commission_rate_or_amount; } set { service_commission_rate_or_amount = value; } }
        public string Service_point_from { get { return service_point_from; } set { service_point_from = value; } }
        public double Service_point_rate_or_amount { get { return service_point_rate_or_amount; } set { service_point_rate_or_amount = value; } }
        public string Item_type { get { return item_type; } set { item_type = value; } }
        public string Service_manual_price { get { return service_manual_price; } set { service_manual_price = value; } }

        // Products
        public long Current_Inventory { get { return current_inventory; } set { current_inventory = value; } }
        public int Reorder_Level { get { return reorder_level; } set { reorder_level = value; } }
        public string Product_Code { get { return product_code; } set { product_code = value; } }


        /// <summary>
        /// Returns a new Service with every local column and the stock figure copied from this one;
        /// cloud_id and serviceTemp_id are not copied and stay 0 in the copy. Shared string
        /// references need no deep copy because strings are immutable.
        /// </summary>
        public object Clone()
        {

            return new Service()
            {
                service_id = this.service_id,
                service_category_id = this.service_category_id,

                service_name = this.service_name,
                service_price = this.service_price,
                service_description = this.service_description,
                service_pos_x = this.service_pos_x,
                service_pos_y = this.service_pos_y,
                service_btn_color = this.service_btn_color,
                service_font_color = this.service_font_color,
                service_status = this.service_status,
                service_cloud = this.service_cloud,
                service_added_date = this.service_added_date,

                service_type = this.service_type,
                service_tax_rate = this.service_tax_rate,
                service_commission_from = this.service_commission_from,
                service_commission_rate_or_amount = this.service_commission_rate_or_amount,
                service_point_from = this.service_point_from,
                service_point_rate_or_amount = this.service_point_rate_or_amount,
                item_type = this.item_type,
                service_manual_price = this.service_manual_price,

                current_inventory = this.current_inventory,
                reorder_level = this.reorder_level,
                product_code = this.product_code,
                service_duration = this.service_duration,

            };
        }

        private void serviceClear()
        {

            service_id = -1;
            service_category_id = -1;
            service_name = string.Empty;
            service_price = Convert.ToDouble(null);
            service_pos_x = Convert.ToInt32(null);
            service_pos_y = Convert.ToInt32(null);
            service_description = string.Empty;
            service_btn_color = string.Empty;
            service_font_color = string.Empty;
            service_status = string.Empty;
            service_cloud = string.Empty;
            service_added_date = Convert.ToDateTime(null);
            service_type = string.Empty;
            service_tax_rate = 0.0;
            service_commission_from = string.Empty;
            service_commission_rate_or_amount = 0.0;
            service_point_from = string.Empty;
            service_point_rate_or_amount = 0.0;
            item_type = string.Empty;
            service_manual_price = string.Empty;

            current_inventory = 0;
            reorder_level = 0;
            product_code = "";
            service_duration = "0";

        }

        /// <summary>
        /// Empties serviceList, then reads every local services row ordered by service_id and
        /// appends a new Service per row, subject to the trial limit below. Returns true once all
        /// rows are read. Returns false when DbConnect fails or any step throws, and in that case
        /// the list may hold the rows added before the failure.
        /// </summary>
        public bool GetServiceInfo(List<Service> serviceList)
        {
            bool success = false;
            // Cleared before connecting, so a failed call leaves the caller with an empty or
            // partly filled list rather than its old contents.
            serviceList.Clear();

            SqlDataReader myReader;
            DB myConnection = new DB();
            try
            {
                // DbOpen and the query run only when DbConnect returns true; otherwise success
                // stays false.
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();
                    myConnection.DbCommand("SELECT * FROM services order by service_id");
                    myReader = myConnection.DbExecuteReader();

                    while (myReader.Read())
                    {
                        // Reset before each row so that nullable columns skipped below do not
                        // carry the previous row's values.
                        serviceClear();

                        service_id = Convert.ToInt32(myReader["service_id"]);
                        service_category_id = Convert.ToInt32(myReader["service_category_id"]);
                        // Columns read with ToString and no DBNull check turn NULL into an empty
                        // string, since DBNull.ToString returns empty.
                        service_name = myReader["service_name"].ToString();
                        service_description = myReader["service_description"].ToString();
                        service_btn_color = myReader["service_btn_color"].ToString();
                        service_font_color = myReader["service_font_color"].ToString();
                        service_status = myReader["service_status"].ToString();
                        service_cloud = myReader["service_cloud"].ToString();

                        // Price and positions are converted through their string form; a NULL
                        // keeps the 0 set by serviceClear.
                        if (myReader["service_price"] != DBNull.Value)
                        {
                            service_price = Convert.ToDouble(myReader["service_price"].ToString());
                        }

                        if (myReader["service_pos_x"] != DBNull.Value)
                        {
                            service_pos_x = Convert.ToInt32(myReader["service_pos_x"].ToString());
                        }

                        if (myReader["service_pos_y"] != DBNull.Value)
                        {
                            service_pos_y = Convert.ToInt32(myReader["service_pos_y"].ToString());
                        }

                        // A NULL date keeps DateTime.MinValue from serviceClear.
                        if (myReader["service_added_date"] != DBNull.Value)
                        {
                            service_added_date = Convert.ToDateTime(myReader["service_added_date"]);
                        }

                        if (myReader["service_type"] != DBNull.Value)
                        {
                            service_type = myReader["service_type"].ToString();
                        }

                        if (myReader["service_tax_rate"] != DBNull.Value)
                        {
                            service_tax_rate = Convert.ToDouble(myReader["service_tax_rate"].ToString());
                        }

                        service_commission_from = myReader["service_commission_from"].ToString();

                        if (myReader["service_commission_rate_or_amount"] != DBNull.Value)
                        {
                            service_commission_rate_or_amount = Convert.ToDouble(myReader["service_commission_rate_or_amount"].ToString());
                        }

                        service_point_from = myReader["service_point_from"].ToString();

                        if (myReader["service_point_rate_or_amount"] != DBNull.Value)
                        {
                            service_point_rate_or_amount = Convert.ToDouble(myReader["service_point_rate_or_amount"].ToString());
                        }

                        if (myReader["item_type"] != DBNull.Value)
                        {
                            item_type = myReader["item_type"].ToString();
                        }

                        if (myReader["service_manual_price"] != DBNull.Value)
                        {
                            service_manual_price = myReader["service_manual_price"].ToString();
                        }

                        if (myReader["reorder_level"] != DBNull.Value)
                        {
                            reorder_level = Convert.ToInt32(myReader["reorder_level"]);
                        }

                        // A NULL product code is set to empty explicitly, the same value
                        // serviceClear already gave.
                        if (myReader["product_code"] != DBNull.Value)
                        {
                            product_code = myReader["product_code"].ToString();
                        }
                        else
                        {
                            product_code = "";
                        }

                        // This read has no DBNull check, so a NULL duration becomes an empty
                        // string here rather than keeping the 0 from serviceClear, unlike
                        // getServiceUsingID.
                        service_duration = myReader["service_duration"].ToString();

                        // Stock is looked up only when the service_type text is exactly Product;
                        // any other value, including empty, gives current_inventory 0.
                        if (myReader["service_type"].ToString() == "Product")
                        {

                            service_manual_price = myReader["service_manual_price"].ToString();

                            // TOP(1) with INVENTORY_ID DESC picks the newest inventory entry for
                            // this service id.
                            string SQL = "SELECT TOP(1)* FROM PRODUCT_INVENTORY WHERE SERVICE_ID = " + service_id + " ORDER BY INVENTORY_ID DESC";

                            // Get current inventory
                            SqlCommand command = new SqlCommand(SQL, myConnection.conn);
                            command.CommandType = System.Data.CommandType.Text;
                            SqlDataAdapter adapter = new SqlDataAdapter(command);

                            System.Data.DataSet dataSet = new System.Data.DataSet();
                            adapter.Fill(dataSet);

                            if (dataSet.Tables[0].Rows.Count > 0)
                            {

                                // qty_after of that entry becomes the current stock: entries with
                                // ids 5 and 9 holding qty_after 20 and 14 give 14. Convert.ToInt32
                                // throws on a NULL qty_after, and the outer catch turns that into
                                // a false return.
                                current_inventory = Convert.ToInt32(dataSet.Tables[0].Rows[0]["qty_after"]);
                            }
                            else
                            {
                                current_inventory = 0;
                            }

                        }
                        else
                        {
                            current_inventory = 0;
                        }

                        // A row is added when item limiting is off, or the run mode is not trial,
                        // or the list still holds fewer than Global.TrialServices entries. With a
                        // limit of 10 and 25 rows, the first 10 by service_id are kept and the
                        // remaining rows are read but dropped.
                        if ((Global.TrialLimitItems == false) || (ActivationDB.Global.RunMode != ActivationDB.TrialMaker.RunModes.TrialMode) ||
                    (serviceList.Count < Global.TrialServices))
                            serviceList.Add(new Service()
                            {
                                service_id = service_id,
                                service_category_id = service_category_id,
                                service_name = service_name,
                                service_price = service_price,
                                service_pos_x = service_pos_x,
                                service_pos_y = service_pos_y,
                                service_description = service_description,
                                service_btn_color = service_btn_color,
                                service_font_color = service_font_color,
                                service_status = service_status,
                                service_cloud = service_cloud,

                                service_type = service_type,
                                service_added_date = service_added_date,
                                service_tax_rate = service_tax_rate,

                                service_commission_from = service_commission_from,
                                service_commission_rate_or_amount = service_commission_rate_or_amount,
                                service_point_from = service_point_from,
                                service_point_rate_or_amount = service_point_rate_or_amount,
                                item_type = item_type,
                                service_manual_price = service_manual_price,

                                current_inventory = current_inventory,
                                reorder_level = reorder_level,
                                product_code = product_code,

                                service_duration = service_duration

                            });
                    }

                    // success becomes true only after the whole result set was read.
                    myReader.Close();
                    success = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get Service Information");
                success = false;
            }
            finally
            {
                // Runs on success and failure alike, so the connection is closed on every path.
                myConnection.DbClose();
            }
            return success;
        }

        /// <summary>
        /// Appends one Service for each MySQL Services row of this store whose SyncStatus equals
        /// parSyncStatus, mapping placeholders to the local form. The list is not cleared first.
        /// Returns true whenever no exception is thrown, including when IsConnect returns false and
        /// nothing was read; only an exception gives false.
        /// </summary>
        public bool GetServiceInfoFromCloud(List<Service> serviceList, int parSyncStatus)
        {
            bool success = false;
            try
            {
                // Resets and re-obtains the MysqlConnection instance, stores it in the dbCon field
                // and selects the named database; the dbCon helper methods further down use
                // whatever this field holds.
                MysqlConnection.SetInstanceToNull();
                dbCon = MysqlConnection.Instance();
                dbCon.DatabaseName = "evsarel_nailreport";
                if (dbCon.IsConnect())
                {
                    // The query has no ORDER BY, so entries are appended in the order the server
                    // returns them.
                    string query = "SELECT ID, Service_ID, SyncStatus, ServiceName, Price, PosX, PosY, Status, Description,  ServiceType, ItemType, ManualPrice, ReorderLevel, ProductCode, BackColor, FontColor, CommissionFrom, CommissionRateOrAmount, PointFrom, PointRateOrAmount,  CategoryID, ServiceDuration, TaxRate FROM Services WHERE STORECODE = " + Global.HostStoreCode + " AND SyncStatus = " + parSyncStatus;

                    MySqlCommand cmd = new MySqlCommand(query, dbCon.Connection);
                    System.Data.DataTable dtbl = new System.Data.DataTable();

                    MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                    sda.Fill(dtbl);

                    if (dtbl != null && dtbl.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtbl.Rows.Count; i++)
                        {
                            service_name = dtbl.Rows[i]["ServiceName"].ToString();
                            service_id = Convert.ToInt32(dtbl.Rows[i]["Service_ID"]);
                            service_category_id = Convert.ToInt32(dtbl.Rows[i]["CategoryID"]);
                            service_price = Convert.ToDouble(dtbl.Rows[i]["Price"]);
                            service_pos_x = Convert.ToInt32(dtbl.Rows[i]["PosX"]);
                            service_pos_y = Convert.ToInt32(dtbl.Rows[i]["PosY"]);
                            service_description = (dtbl.Rows[i]["Description"].ToString());
                            // The MySQL AddedDate is not selected. Each copy gets the time of this
                            // read, which SyncCloudDBToLocal later stores and uses to find the
                            // inserted local row.
                            service_added_date = DateTime.Now;
                            service_status = dtbl.Rows[i]["Status"].ToString();
                            service_type = dtbl.Rows[i]["ServiceType"].ToString();
                            service_tax_rate = Convert.ToDouble(dtbl.Rows[i]["TaxRate"]);
                            item_type = dtbl.Rows[i]["ItemType"].ToString();
                            service_manual_price = dtbl.Rows[i]["ManualPrice"].ToString();

                            // An empty ManualPrice becomes No, so entries from this method never
                            // carry an empty manual price.
                            if (service_manual_price == "")
                                service_manual_price = "No";

                            reorder_level = Convert.ToInt32(dtbl.Rows[i]["ReorderLevel"]);
                            product_code = dtbl.Rows[i]["ProductCode"].ToString();
                            // cloud_id keeps the MySQL row's own ID. serviceTemp_id and service_id
                            // both start as the Service_ID until SyncCloudDBToLocal swaps in the
                            // local identity.
                            cloud_id = Convert.ToInt32(dtbl.Rows[i]["ID"]);
                            serviceTemp_id = Convert.ToInt32(dtbl.Rows[i]["Service_ID"]);

                            // NULL colours get fixed default colour strings, one for the
                            // background and another for the font.
                            if (dtbl.Rows[i]["BackColor"] == DBNull.Value)
                            {
                                service_btn_color = "#FFFFFFFF";
                            }
                            else
                            {
                                service_btn_color = dtbl.Rows[i]["BackColor"].ToString();
                            }

                            if (dtbl.Rows[i]["FontColor"] == DBNull.Value)
                            {
                                service_font_color = "#FF000000";
                            }
                            else
                            {

                                service_font_color = dtbl.Rows[i]["FontColor"].ToString();
                            }

                            // The placeholder texts No Commission and No Point become empty
                            // strings in the record.
                            if (dtbl.Rows[i]["CommissionFrom"].ToString() == "No Commission")
                            {
                                service_commission_from = "";
                            }
                            else
                            {
                                service_commission_from = dtbl.Rows[i]["CommissionFrom"].ToString();
                            }

                            if (dtbl.Rows[i]["PointFrom"].ToString() == "No Point")
                            {
                                service_point_from = "";
                            }
                            else
                            {
                                service_point_from = dtbl.Rows[i]["PointFrom"].ToString();
                            }

                            service_point_rate_or_amount = Convert.ToDouble(dtbl.Rows[i]["PointRateOrAmount"]);
                            service_commission_rate_or_amount = Convert.ToDouble(dtbl.Rows[i]["CommissionRateOrAmount"]);

                            service_duration = dtbl.Rows[i]["ServiceDuration"].ToString();

                            // service_cloud and current_inventory are not carried over, so each
                            // entry has null and 0 for them.
                            serviceList.Add(new Service()
                            {
                                service_id = service_id,
                                service_category_id = service_category_id,
                                service_name = service_name,
                                service_price = service_price,
                                service_pos_x = service_pos_x,
                                service_pos_y = service_pos_y,
                                service_description = service_description,
                                service_status = service_status,
                                service_type = service_type,
                                service_added_date = service_added_date,
                                service_tax_rate = service_tax_rate,

                                item_type = item_type,
                                service_manual_price = service_manual_price,
                                reorder_level = reorder_level,
                                product_code = product_code,
                                cloud_id = cloud_id,
                                serviceTemp_id = serviceTemp_id,
                                service_btn_color = service_btn_color,
                                service_font_color = service_font_color,
                                service_point_rate_or_amount = service_point_rate_or_amount,
                                service_commission_rate_or_amount = service_commission_rate_or_amount,
                                service_point_from = service_point_from,
                                service_commission_from = service_commission_from,

                                service_duration = service_duration

                            });
                        }
                    }

                }
                // Reached even when IsConnect returned false.
                success = true;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error : SyncCloudDB", MessageBoxButton.OK, MessageBoxImage.Error);
                success = false;
            }
            finally
            {
                // Closes the instance in the dbCon field, which this method replaced above.
                dbCon.Close();
            }
            return success;
        }

        /// <summary>
        /// Inserts the current fields as a new local row, then reads its identity back into
        /// service_id. Returns false when the insert affects no row, when DbConnect fails or on an
        /// exception. The early return still runs the finally block that closes the connection.
        /// </summary>
        public bool addServiceToDB()
        {
            bool success = false;
            DB myConnection = new DB();

            try
            {
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();

                    // service_id is left out of the column list because CreateTable defines it as
                    // IDENTITY(1,1), so the database assigns it.
                    SqlCommand myCommand =
                             new SqlCommand("INSERT INTO services " +
                             "(service_category_id, service_name, service_price, service_pos_x, service_pos_y, service_description, service_btn_color, service_font_color, service_status, service_cloud, service_added_date, " +
                             "service_type, service_tax_rate, " +
                             "service_commission_from, service_commission_rate_or_amount, service_point_from, service_point_rate_or_amount, item_type, " +
                             "service_manual_price, reorder_level, product_code, service_duration" +
                             ") VALUES ( " +
                             "@service_category_id, @service_name, @service_price, @service_pos_x, @service_pos_y, @service_description, " +
                             "@service_btn_color, @service_font_color, @service_status, @service_cloud, @service_added_date, " +
                             "@service_type, @service_tax_rate, " +
                             "@service_commission_from, @service_commission_rate_or_amount, " +
                             "@service_point_from, @service_point_rate_or_amount, " +
                             "@item_type, " +
                             "@service_manual_price, @reorder_level, @product_code, @service_duration" +
                             ")", myConnection.conn);

                    myCommand.Parameters.AddWithValue("@service_category_id", service_category_id);
                    myCommand.Parameters.AddWithValue("@service_name", service_name);
                    myCommand.Parameters.AddWithValue("@service_price", service_price);
                    myCommand.Parameters.AddWithValue("@service_pos_x", service_pos_x);
                    myCommand.Parameters.AddWithValue("@service_pos_y", service_pos_y);
                    myCommand.Parameters.AddWithValue("@service_description", service_description);
                    myCommand.Parameters.AddWithValue("@service_btn_color", service_btn_color);
                    myCommand.Parameters.AddWithValue("@service_font_color", service_font_color);
                    myCommand.Parameters.AddWithValue("@service_status", service_status);
                    myCommand.Parameters.AddWithValue("@service_cloud", service_cloud);
                    myCommand.Parameters.AddWithValue("@service_added_date", service_added_date);
                    myCommand.Parameters.AddWithValue("@service_type", service_type);
                    myCommand.Parameters.AddWithValue("@service_tax_rate", service_tax_rate);

                    myCommand.Parameters.AddWithValue("@service_commission_from", service_commission_from);
                    myCommand.Parameters.AddWithValue("@service_commission_rate_or_amount", service_commission_rate_or_amount);
                    myCommand.Parameters.AddWithValue("@service_point_from", service_point_from);
                    myCommand.Parameters.AddWithValue("@service_point_rate_or_amount", service_point_rate_or_amount);
                    myCommand.Parameters.AddWithValue("@item_type", item_type);

                    myCommand.Parameters.AddWithValue("@service_manual_price", service_manual_price);
                    myCommand.Parameters.AddWithValue("@reorder_level", reorder_level);
                    myCommand.Parameters.AddWithValue("@product_code", product_code);

                    myCommand.Parameters.AddWithValue("@service_duration", service_duration);

                    if (myCommand.ExecuteNonQuery() == 0)
                        return false;

                    // The new row is found again by category and added date. If several rows share
                    // both values, the last one read wins. If none match, service_id keeps its old
                    // value while the method still returns true.
                    SqlCommand cmdService = new SqlCommand("SELECT * FROM services " +
                        "WHERE " +
                        "service_category_id = @service_category_id " +
                        "AND service_added_date = @service_added_date ", myConnection.conn);
                    cmdService.Parameters.AddWithValue("@service_category_id", service_category_id);
                    cmdService.Parameters.AddWithValue("@service_added_date", service_added_date);
                    cmdService.ExecuteNonQuery();

                    // Reading this result is what sets service_id; each row read replaces the
                    // value from the row before.
                    SqlDataReader dataReader = cmdService.ExecuteReader();

                    while (dataReader.Read())
                    {
                        service_id = Convert.ToInt32(dataReader["service_id"]);
                    }

                    success = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "addServiceToDB");
                success = false;
            }
            finally
            {
                myConnection.DbClose();
            }

            return success;
        }

        /// <summary>
        /// Overwrites every local column, service_cloud, status and added date included, of the row
        /// whose service_id matches this instance. Returns false when no row matches
        /// (ExecuteNonQuery gives 0), when DbConnect fails or on an exception.
        /// </summary>
        public bool updateServiceToDB()
        {
            bool success = false;
            DB myConnection = new DB();
            try
            {
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();

                    SqlCommand myCommand =
                            new SqlCommand("UPDATE services " +
                             "SET " +
                             "service_category_id = @service_category_id , " +
                             "service_name = @service_name , " +
                             "service_price = @service_price , " +
                             "service_pos_x =  @service_pos_x , " +
                             "service_pos_y = @service_pos_y , " +
                             "service_description = @service_description , " +
                             "service_btn_color = @service_btn_color , " +
                             "service_font_color = @service_font_color , " +
                             "service_status = @service_status , " +
                             "service_cloud = @service_cloud , " +
                             "service_added_date = @service_added_date , " +
                             "service_type = @service_type , " +
                             "service_tax_rate = @service_tax_rate , " +
                             "service_commission_from = @service_commission_from , " +
                             "service_commission_rate_or_amount = @service_commission_rate_or_amount , " +
                             "service_point_from = @service_point_from , " +
                             "service_point_rate_or_amount = @service_point_rate_or_amount , " +
                             "item_type = @item_type , " +
                             "service_manual_price = @service_manual_price , " +
                             "reorder_level = @reorder_level , " +
                             "product_code = @product_code, " +
                             "service_duration = @service_duration " +
                             "WHERE service_id = @service_id"
                             , myConnection.conn);

                    myCommand.Parameters.AddWithValue("@service_category_id", service_category_id);
                    myCommand.Parameters.AddWithValue("@service_name", service_name);
                    myCommand.Parameters.AddWithValue("@service_price", service_price);
                    myCommand.Parameters.AddWithValue("@service_pos_x", service_pos_x);
                    myCommand.Parameters.AddWithValue("@service_pos_y", service_pos_y);
                    myCommand.Parameters.AddWithValue("@service_description", service_description);
                    myCommand.Parameters.AddWithValue("@service_btn_color", service_btn_color);
                    myCommand.Parameters.AddWithValue("@service_font_color", service_font_color);
                    myCommand.Parameters.AddWithValue("@service_status", service_status);
                    myCommand.Parameters.AddWithValue("@service_cloud", service_cloud);
                    myCommand.Parameters.AddWithValue("@service_added_date", service_added_date);
                    myCommand.Parameters.AddWithValue("@service_type", service_type);
                    myCommand.Parameters.AddWithValue("@service_tax_rate", service_tax_rate);

                    myCommand.Parameters.AddWithValue("@service_commission_from", service_commission_from);
                    myCommand.Parameters.AddWithValue("@service_commission_rate_or_amount", service_commission_rate_or_amount);
                    myCommand.Parameters.AddWithValue("@service_point_from", service_point_from);
                    myCommand.Parameters.AddWithValue("@service_point_rate_or_amount", service_point_rate_or_amount);
                    myCommand.Parameters.AddWithValue("@item_type", item_type);

                    myCommand.Parameters.AddWithValue("@service_manual_price", service_manual_price);
                    myCommand.Parameters.AddWithValue("@reorder_level", reorder_level);
                    myCommand.Parameters.AddWithValue("@product_code", product_code);
                    myCommand.Parameters.AddWithValue("@service_id", service_id);
                    myCommand.Parameters.AddWithValue("@service_duration", service_duration);


                    if (myCommand.ExecuteNonQuery() == 0)
                        return false;

                    success = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "updateServiceToDB");
                success = false;
            }
            finally
            {
                myConnection.DbClose();
            }
            return success;
        }

        /// <summary>
        /// Same as updateServiceToDB except that service_status, service_cloud, service_added_date,
        /// item_type and service_manual_price are left untouched. SyncCloudDB calls it after
        /// loading MySQL values into the fields, so those five local columns keep their local
        /// values.
        /// </summary>
        public bool updateServiceToDB2()
        {
            bool success = false;
            DB myConnection = new DB();
            try
            {
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();

                    SqlCommand myCommand =
                            new SqlCommand("UPDATE services " +
                             "SET " +
                             "service_category_id = @service_category_id , " +
                             "service_name = @service_name , " +
                             "service_price = @service_price , " +
                             "service_pos_x =  @service_pos_x , " +
                             "service_pos_y = @service_pos_y , " +
                             "service_description = @service_description , " +
                             "service_type = @service_type , " +
                             "service_tax_rate = @service_tax_rate , " +
                             "reorder_level = @reorder_level , " +
                             "product_code = @product_code, " +
                             "service_btn_color = @service_btn_color , " +
                             "service_font_color = @service_font_color , " +
                             "service_commission_from = @service_commission_from , " +
                             "service_commission_rate_or_amount = @service_commission_rate_or_amount , " +
                             "service_point_from = @service_point_from , " +
                             "service_point_rate_or_amount = @service_point_rate_or_amount,  " +
                             "service_duration = @service_duration  " +
                             "WHERE service_id = @service_id"
                             , myConnection.conn);

                    myCommand.Parameters.AddWithValue("@service_category_id", service_category_id);
                    myCommand.Parameters.AddWithValue("@service_name", service_name);
                    myCommand.Parameters.AddWithValue("@service_price", service_price);
                    myCommand.Parameters.AddWithValue("@service_pos_x", service_pos_x);
                    myCommand.Parameters.AddWithValue("@service_pos_y", service_pos_y);
                    myCommand.Parameters.AddWithValue("@service_description", service_description);
                    myCommand.Parameters.AddWithValue("@service_type", service_type);
                    myCommand.Parameters.AddWithValue("@service_tax_rate", service_tax_rate);
                    myCommand.Parameters.AddWithValue("@reorder_level", reorder_level);
                    myCommand.Parameters.AddWithValue("@product_code", product_code);
                    myCommand.Parameters.AddWithValue("@service_id", service_id);
                    myCommand.Parameters.AddWithValue("@service_btn_color", service_btn_color);
                    myCommand.Parameters.AddWithValue("@service_font_color", service_font_color);
                    myCommand.Parameters.AddWithValue("@service_commission_from", service_commission_from);
                    myCommand.Parameters.AddWithValue("@service_commission_rate_or_amount", service_commission_rate_or_amount);
                    myCommand.Parameters.AddWithValue("@service_point_from", service_point_from);
                    myCommand.Parameters.AddWithValue("@service_point_rate_or_amount", service_point_rate_or_amount);
                    myCommand.Parameters.AddWithValue("@service_duration", service_duration);

                    if (myCommand.ExecuteNonQuery() == 0)
                        return false;

                    success = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "updateServiceToDB");
                success = false;
            }
            finally
            {
                myConnection.DbClose();
            }
            return success;
        }

        /// <summary>
        /// Hands DbCommand a DELETE for the row with this instance's service_id. Nothing is
        /// returned and errors only show a message box, so the caller gets no result for the
        /// removal.
        /// </summary>
        public void deleteServiceToDB()
        {
            DB myConnection = new DB();
            try
            {
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();

                    string query = "DELETE FROM services ";
                    // service_id is an int field, so the appended text is always a number.
                    query += "WHERE service_id = " + service_id;

                    myConnection.DbCommand(query);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "deleteServiceToDB");
            }
            finally
            {
                myConnection.DbClose();
            }
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so parServiceCloud is written to service_cloud on every
        /// local row. With an empty table ExecuteNonQuery gives 0 and the method returns false.
        /// </summary>
        public bool updateCloudOptionsForServices(string parServiceCloud)
        {
            bool success = false;
            DB myConnection = new DB();
            try
            {
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();

                    SqlCommand myCommand =
                             new SqlCommand("UPDATE services " +
                             "SET " +
                             "service_cloud = @service_cloud  "
                             , myConnection.conn);

                    myCommand.Parameters.AddWithValue("@service_cloud", parServiceCloud);

                    if (myCommand.ExecuteNonQuery() == 0)
                        return false;

                    success = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "updateServiceToDB");
                success = false;
            }
            finally
            {
                myConnection.DbClose();
            }
            return success;
        }

        /// <summary>
        /// Loads the local row with the given id into this instance and returns a new Service built
        /// from it, with stock resolved as in GetServiceInfo. Returns null when no row matches,
        /// when DbConnect fails or when anything throws. Text that is not an integer makes
        /// Convert.ToInt32 throw FormatException and also gives null.
        /// </summary>
        public Service getServiceUsingID(string parID)
        {
            Service TheService = null;
            SqlDataReader myReader;
            DB myConnection = new DB();
            try
            {
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();
                    // Convert.ToInt32 parses parID and keeps the appended text numeric: 42 gives
                    // WHERE service_id = 42, and a null string converts to 0.
                    myConnection.DbCommand("SELECT * FROM services WHERE service_id = " + Convert.ToInt32(parID));
                    myReader = myConnection.DbExecuteReader();

                    while (myReader.Read())
                    {
                        serviceClear();

                        service_id = Convert.ToInt32(myReader["service_id"]);
                        service_category_id = Convert.ToInt32(myReader["service_category_id"]);
                        service_name = myReader["service_name"].ToString();
                        service_description = myReader["service_description"].ToString();
                        service_btn_color = myReader["service_btn_color"].ToString();
                        service_font_color = myReader["service_font_color"].ToString();
                        service_status = myReader["service_status"].ToString();
                        service_cloud = myReader["service_cloud"].ToString();

                        if (myReader["service_price"] != DBNull.Value)
                        {
                            service_price = Convert.ToDouble(myReader["service_price"].ToString());
                        }

                        if (myReader["service_pos_x"] != DBNull.Value)
                        {
                            service_pos_x = Convert.ToInt32(myReader["service_pos_x"].ToString());
                        }

                        if (myReader["service_pos_y"] != DBNull.Value)
                        {
                            service_pos_y = Convert.ToInt32(myReader["service_pos_y"].ToString());
                        }

                        if (myReader["service_added_date"] != DBNull.Value)
                        {
                            service_added_date = Convert.ToDateTime(myReader["service_added_date"]);
                        }

                        if (myReader["service_type"] != DBNull.Value)
                        {
                            service_type = myReader["service_type"].ToString();
                        }

                        if (myReader["service_tax_rate"] != DBNull.Value)
                        {
                            service_tax_rate = Convert.ToDouble(myReader["service_tax_rate"].ToString());
                        }

                        service_commission_from = myReader["service_commission_from"].ToString();

                        if (myReader["service_commission_rate_or_amount"] != DBNull.Value)
                        {
                            service_commission_rate_or_amount = Convert.ToDouble(myReader["service_commission_rate_or_amount"].ToString());
                        }

                        service_point_from = myReader["service_point_from"].ToString();

                        if (myReader["service_point_rate_or_amount"] != DBNull.Value)
                        {
                            service_point_rate_or_amount = Convert.ToDouble(myReader["service_point_rate_or_amount"].ToString());
                        }

                        if (myReader["item_type"] != DBNull.Value)
                        {
                            item_type = myReader["item_type"].ToString();
                        }

                        if (myReader["service_manual_price"] != DBNull.Value)
                        {
                            service_manual_price = myReader["service_manual_price"].ToString();
                        }

                        if (myReader["reorder_level"] != DBNull.Value)
                        {
                            reorder_level = Convert.ToInt32(myReader["reorder_level"]);
                        }

                        if (myReader["product_code"] != DBNull.Value)
                        {
                            product_code = myReader["product_code"].ToString();
                        }
                        else
                        {
                            product_code = "";
                        }

                        // Unlike GetServiceInfo, a NULL duration is skipped here, so it stays 0
                        // from serviceClear.
                        if (myReader["service_duration"] != DBNull.Value)
                        {
                            service_duration = myReader["service_duration"].ToString();
                        }

                        if (myReader["service_type"].ToString() == "Product")
                        {

                            service_manual_price = myReader["service_manual_price"].ToString();

                            string SQL = "SELECT TOP(1)* FROM PRODUCT_INVENTORY WHERE SERVICE_ID = " + service_id + " ORDER BY INVENTORY_ID DESC";

                            // Get current inventory
                            SqlCommand command = new SqlCommand(SQL, myConnection.conn);
                            command.CommandType = System.Data.CommandType.Text;
                            SqlDataAdapter adapter = new SqlDataAdapter(command);

                            System.Data.DataSet dataSet = new System.Data.DataSet();
                            adapter.Fill(dataSet);

                            if (dataSet.Tables[0].Rows.Count > 0)
                            {

                                current_inventory = Convert.ToInt32(dataSet.Tables[0].Rows[0]["qty_after"]);
                            }
                            else
                            {
                                current_inventory = 0;
                            }

                        }
                        else
                        {
                            current_inventory = 0;
                        }

                        // Built inside the loop, so with several matching rows the last one would
                        // be returned; service_id is the IDENTITY column in CreateTable.
                        TheService = new Service()
                        {
                            service_id = service_id,
                            service_category_id = service_category_id,
                            service_name = service_name,
                            service_price = service_price,
                            service_pos_x = service_pos_x,
                            service_pos_y = service_pos_y,
                            service_description = service_description,
                            service_btn_color = service_btn_color,
                            service_font_color = service_font_color,
                            service_status = service_status,
                            service_cloud = service_cloud,

                            service_type = service_type,
                            service_added_date = service_added_date,
                            service_tax_rate = service_tax_rate,

                            service_commission_from = service_commission_from,
                            service_commission_rate_or_amount = service_commission_rate_or_amount,
                            service_point_from = service_point_from,
                            service_point_rate_or_amount = service_point_rate_or_amount,
                            item_type = item_type,
                            service_manual_price = service_manual_price,

                            current_inventory = current_inventory,
                            reorder_level = reorder_level,
                            product_code = product_code,

                            service_duration = service_duration

                        };
                    }

                    myReader.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get Service Information");
                // Any exception gives null, even one raised after a row was read.
                TheService = null;
            }
            finally
            {
                myConnection.DbClose();
            }
            return TheService;
        }

        /// <summary>
        /// Deletes the MySQL row for parService_ID under this store code. It declares a local dbCon
        /// that hides the field of the same name, so the shared field keeps its current instance.
        /// Errors only show a message box.
        /// </summary>
        public void deleteServiceToCloud(int parService_ID)
        {
            MysqlConnection.SetInstanceToNull();
            MysqlConnection dbCon = MysqlConnection.Instance();
            dbCon.DatabaseName = "evsarel_nailreport";

            try
            {
                if (dbCon.IsConnect())
                {
                    string query = "DELETE FROM Services ";
                    query += "WHERE service_id = " + parService_ID + " And ";
                    // The store code keeps the delete to this store's copy of the service id.
                    query += "StoreCode = " + Global.HostStoreCode;
                    MySqlCommand myComand = new MySqlCommand(query, dbCon.Connection);
                    myComand.ExecuteNonQuery();
                    dbCon.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get Category Information", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                dbCon.Close();
            }
        }



        /// <summary>
        /// Overwrites the MySQL row for parService.service_id under this store with its local
        /// values and stamps parSyncStatus; service_cloud and stock are not sent. It uses the dbCon
        /// field without resetting or catching, so the caller must have prepared dbCon (SyncCloudDB
        /// does) and receives any exception. Nothing happens when IsConnect returns false.
        /// </summary>
        public void updateCloudServiceInfo(Service parService, int parSyncStatus)
        {
            if (dbCon.IsConnect())
            {
                string query = "UPDATE Services ";
                query += "SET ";
                query += "CategoryID = @service_category_id , ";
                query += "ServiceName = @service_name , ";
                query += "Price = @service_price , ";
                query += "PosX =  @service_pos_x , ";
                query += "PosY = @service_pos_y , ";
                query += "Description = @service_description , ";
                query += "BackColor = @service_btn_color , ";
                query += "FontColor = @service_font_color , ";
                query += "Status = @service_status , ";
                query += "AddedDate = @service_added_date , ";
                query += "ServiceType = @service_type , ";
                query += "TaxRate = @service_tax_rate , ";
                query += "CommissionFrom = @service_commission_from , ";
                query += "CommissionRateOrAmount = @service_commission_rate_or_amount , ";
                query += "PointFrom = @service_point_from , ";
                query += "PointRateOrAmount = @service_point_rate_or_amount , ";
                query += "ItemType = @item_type , ";
                query += "ManualPrice = @service_manual_price , ";
                query += "ReorderLevel = @reorder_level , ";
                query += "ProductCode = @product_code, ";
                query += "SyncStatus = @SyncStatus, ";
                query += "ServiceDuration = @ServiceDuration ";

                query += "WHERE service_id = @service_id And ";
                // The store code is appended as text while the other values are parameters; it
                // keeps the update to this store's copy of the id.
                query += "StoreCode = " + Global.HostStoreCode;


                MySqlCommand cmd = new MySqlCommand(query, dbCon.Connection);
                cmd.Parameters.AddWithValue("@service_category_id", parService.service_category_id);
                cmd.Parameters.AddWithValue("@service_name", parService.service_name);
                cmd.Parameters.AddWithValue("@service_price", parService.service_price);
                cmd.Parameters.AddWithValue("@service_pos_x", parService.service_pos_x);
                cmd.Parameters.AddWithValue("@service_pos_y", parService.service_pos_y);
                cmd.Parameters.AddWithValue("@service_description", parService.service_description);
                cmd.Parameters.AddWithValue("@service_btn_color", parService.service_btn_color);
                cmd.Parameters.AddWithValue("@service_font_color", parService.service_font_color);
                cmd.Parameters.AddWithValue("@service_status", parService.service_status);
                cmd.Parameters.AddWithValue("@service_added_date", parService.service_added_date);
                cmd.Parameters.AddWithValue("@service_type", parService.service_type);
                cmd.Parameters.AddWithValue("@service_tax_rate", parService.service_tax_rate);

                cmd.Parameters.AddWithValue("@service_commission_from", parService.service_commission_from);
                cmd.Parameters.AddWithValue("@service_commission_rate_or_amount", parService.service_commission_rate_or_amount);
                cmd.Parameters.AddWithValue("@service_point_from", parService.service_point_from);
                cmd.Parameters.AddWithValue("@service_point_rate_or_amount", parService.service_point_rate_or_amount);
                cmd.Parameters.AddWithValue("@item_type", parService.item_type);


                cmd.Parameters.AddWithValue("@service_manual_price", parService.service_manual_price);
                cmd.Parameters.AddWithValue("@reorder_level", parService.reorder_level);
                cmd.Parameters.AddWithValue("@product_code", parService.product_code);

                cmd.Parameters.AddWithValue("@SyncStatus", parSyncStatus);

                cmd.Parameters.AddWithValue("@ServiceDuration", parService.service_duration);

                cmd.Parameters.AddWithValue("@service_id", parService.service_id);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sets only SyncStatus on the MySQL row matching parServiceID and this store. Like
        /// updateCloudServiceInfo, it relies on the caller's dbCon and lets exceptions through.
        /// </summary>
        public void updateCloudServiceSyncStatus(int parServiceID, int parSyncStatus)
        {
            if (dbCon.IsConnect())
            {
                string query = "UPDATE Services ";
                query += "SET ";
                query += "SyncStatus = @SyncStatus ";

                query += "WHERE service_id = @service_id And ";
                query += "StoreCode = " + Global.HostStoreCode;


                MySqlCommand cmd = new MySqlCommand(query, dbCon.Connection);
                cmd.Parameters.AddWithValue("@SyncStatus", parSyncStatus);
                cmd.Parameters.AddWithValue("@service_id", parServiceID);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds a MySQL row for parService under this store, carrying the local service_id as
        /// Service_ID so later SyncCloudDB runs find it. The ID column is not in the insert list.
        /// Relies on the caller's dbCon and lets exceptions through.
        /// </summary>
        public void insertCloudServiceInfo(Service parService)
        {
            if (dbCon.IsConnect())
            {
                string query = "INSERT INTO Services ";
                query += "(CategoryID, ServiceName, Price, PosX, PosY, Description, BackColor, FontColor, Status, AddedDate, ";
                query += "ServiceType, TaxRate, ";
                query += "CommissionFrom, CommissionRateOrAmount, PointFrom, PointRateOrAmount, ItemType, ";
                query += "ManualPrice, ReorderLevel, ProductCode, Service_ID, StoreCode, ServiceDuration, SyncStatus ";
                query += ") VALUES ( ";
                query += "@service_category_id, @service_name, @service_price, @service_pos_x, @service_pos_y, @service_description, ";
                query += "@service_btn_color, @service_font_color, @service_status, @service_added_date, ";
                query += "@service_type, @service_tax_rate, ";
                query += "@service_commission_from, @service_commission_rate_or_amount, ";
                query += "@service_point_from, @service_point_rate_or_amount, ";
                query += "@item_type, ";
                // The trailing 9 is the SyncStatus literal, the same value SyncCloudDB and
                // updateCloudServiceID write after handling a row.
                query += "@service_manual_price, @reorder_level, @product_code, @Service_ID, @StoreCode, @service_duration ,9";
                query += ")";

                MySqlCommand cmd = new MySqlCommand(query, dbCon.Connection);

                cmd.Parameters.AddWithValue("@service_category_id", parService.service_category_id);
                cmd.Parameters.AddWithValue("@service_name", parService.service_name);
                cmd.Parameters.AddWithValue("@service_price", parService.service_price);
                cmd.Parameters.AddWithValue("@service_pos_x", parService.service_pos_x);
                cmd.Parameters.AddWithValue("@service_pos_y", parService.service_pos_y);
                cmd.Parameters.AddWithValue("@service_description", parService.service_description);
                cmd.Parameters.AddWithValue("@service_btn_color", parService.service_btn_color);
                cmd.Parameters.AddWithValue("@service_font_color", parService.service_font_color);
                cmd.Parameters.AddWithValue("@service_status", parService.service_status);
                cmd.Parameters.AddWithValue("@service_added_date", parService.service_added_date);
                cmd.Parameters.AddWithValue("@service_type", parService.service_type);
                cmd.Parameters.AddWithValue("@service_tax_rate", parService.service_tax_rate);

                cmd.Parameters.AddWithValue("@service_commission_from", parService.service_commission_from);
                cmd.Parameters.AddWithValue("@service_commission_rate_or_amount", parService.service_commission_rate_or_amount);
                cmd.Parameters.AddWithValue("@service_point_from", parService.service_point_from);
                cmd.Parameters.AddWithValue("@service_point_rate_or_amount", parService.service_point_rate_or_amount);
                cmd.Parameters.AddWithValue("@item_type", parService.item_type);

                cmd.Parameters.AddWithValue("@service_manual_price", parService.service_manual_price);
                cmd.Parameters.AddWithValue("@reorder_level", parService.reorder_level);
                cmd.Parameters.AddWithValue("@product_code", parService.product_code);
                cmd.Parameters.AddWithValue("@service_id", parService.service_id);
                cmd.Parameters.AddWithValue("@service_duration", parService.service_duration);
                cmd.Parameters.AddWithValue("@StoreCode", Global.HostStoreCode);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Created when the Service is constructed and replaced by SyncCloudDB and
        /// GetServiceInfoFromCloud. updateCloudServiceInfo, updateCloudServiceSyncStatus and
        /// insertCloudServiceInfo use whatever it holds at call time.
        /// </summary>
        private MysqlConnection dbCon = MysqlConnection.Instance();

        /// <summary>
        /// Used by SyncCloudDBToLocal: reset to each item's name and then extended with its new id,
        /// and shown before the exception message so a failure names the item reached.
        /// </summary>
        private string strError = "";


        /// <summary>
        /// For each local item, looks up the MySQL row with the same Service_ID under this store,
        /// and its SyncStatus decides the direction: 1 or 9 push the local item up, 0 pulls the
        /// MySQL values into the local row, and a missing row is inserted. Any other SyncStatus
        /// leaves the item alone. The first exception stops the loop and returns false, and items
        /// already handled stay changed.
        /// </summary>
        public bool SyncCloudDB(List<Service> ServiceList)
        {
            bool success = false;
            MysqlConnection.SetInstanceToNull();
            dbCon = MysqlConnection.Instance();
            dbCon.DatabaseName = "evsarel_nailreport";
            try
            {
                if (dbCon.IsConnect())
                {
                    foreach (var item in ServiceList)
                    {
                        // One query per item, matched by store code and the item's local
                        // service_id.
                        string query = "SELECT Service_ID, SyncStatus, CategoryID, ServiceName, Price,  Description,  PosX, PosY,  ServiceType, TaxRate, ReorderLevel, ProductCode, BackColor, FontColor, CommissionFrom, CommissionRateOrAmount, PointFrom, PointRateOrAmount, ServiceDuration   FROM Services WHERE STORECODE = " + Global.HostStoreCode + " AND Service_ID = " + item.service_id;

                        MySqlCommand cmd = new MySqlCommand(query, dbCon.Connection);
                        System.Data.DataTable dtbl = new System.Data.DataTable();

                        MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                        sda.Fill(dtbl);

                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            // Status 1 and 9 take the same path: local values overwrite the MySQL
                            // row and its status becomes 9.
                            if (dtbl.Rows[0]["SyncStatus"].ToString() == "1")
                            {
                                updateCloudServiceInfo(item, 9);
                            }
                            else if (dtbl.Rows[0]["SyncStatus"].ToString() == "9")
                            {
                                updateCloudServiceInfo(item, 9);
                            }
                            else if (dtbl.Rows[0]["SyncStatus"].ToString() == "0")
                            {

                                // Status 0: the MySQL row wins. Its values are loaded into this
                                // instance's fields, which updateServiceToDB2 then writes to the
                                // local row with the same service_id. Item 12 with CategoryID 3
                                // and Price 25 in MySQL updates local row 12 to category 3 and
                                // price 25, and then MySQL row 12 is stamped 9.
                                service_category_id = Convert.ToInt32(dtbl.Rows[0]["CategoryID"]);
                                service_name = dtbl.Rows[0]["ServiceName"].ToString();
                                service_price = Convert.ToDouble(dtbl.Rows[0]["Price"]);
                                service_description = (dtbl.Rows[0]["Description"].ToString());
                                service_pos_x = Convert.ToInt32(dtbl.Rows[0]["PosX"]);
                                service_pos_y = Convert.ToInt32(dtbl.Rows[0]["PosY"]);
                                service_type = dtbl.Rows[0]["ServiceType"].ToString();
                                service_tax_rate = Convert.ToDouble(dtbl.Rows[0]["TaxRate"]);
                                reorder_level = Convert.ToInt32(dtbl.Rows[0]["ReorderLevel"]);
                                product_code = dtbl.Rows[0]["ProductCode"].ToString();
                                // Equal to item.service_id because of the WHERE above, so the
                                // local update targets the item's own row.
                                service_id = Convert.ToInt32(dtbl.Rows[0]["Service_ID"]);
                                

                                if (dtbl.Rows[0]["BackColor"] == DBNull.Value)
                                {
                                    service_btn_color = "#FFFFFFFF";
                                }
                                else
                                {
                                    service_btn_color = dtbl.Rows[0]["BackColor"].ToString();
                                }

                                if (dtbl.Rows[0]["FontColor"] == DBNull.Value)
                                {
                                    service_font_color = "#FF000000";
                                }
                                else
                                {

                                    service_font_color = dtbl.Rows[0]["FontColor"].ToString();
                                }

                                if (dtbl.Rows[0]["CommissionFrom"].ToString() == "No Commission")
                                {
                                    service_commission_from = "";
                                }
                                else
                                {
                                    service_commission_from = dtbl.Rows[0]["CommissionFrom"].ToString();
                                }

                                if (dtbl.Rows[0]["PointFrom"].ToString() == "No Point")
                                {
                                    service_point_from = "";
                                }
                                else
                                {
                                    service_point_from = dtbl.Rows[0]["PointFrom"].ToString();
                                }

                                service_point_rate_or_amount = Convert.ToDouble(dtbl.Rows[0]["PointRateOrAmount"]);
                                service_commission_rate_or_amount = Convert.ToDouble(dtbl.Rows[0]["CommissionRateOrAmount"]);

                                service_duration = dtbl.Rows[0]["ServiceDuration"].ToString();

                                // Opens its own local connection; its return value is not used
                                // here, and the status update below runs either way.
                                updateServiceToDB2();
                                updateCloudServiceSyncStatus(service_id, 9);
                            }
                        }
                        else
                        {
                            // No MySQL row for this store and id, so the local item is inserted
                            // there with SyncStatus 9.
                            insertCloudServiceInfo(item);
                        }
                    }

                    success = true;
                }
            }
            catch (Exception ex)
            {
                // success is still false here, because it is set only after the loop.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                dbCon.Close();
            }

            return success;

        }

        /// <summary>
        /// Inserts every item of ServiceList into the local table as a new row. It then finds each
        /// new row by name, category and added date and rewrites the item: serviceTemp_id takes the
        /// old service_id, and service_id takes the new local id, or -1 when the lookup finds
        /// nothing. The items change in place, so the same list can go to updateCloudServiceID,
        /// which reads service_id and cloud_id. The first exception returns false, and earlier
        /// items stay inserted and rewritten.
        /// </summary>
        public bool SyncCloudDBToLocal(List<Service> ServiceList)
        {
            bool success = false;

            DB myConnection = new DB();

            try
            {
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();

                    foreach (var item in ServiceList)
                    {
                        string query = "INSERT INTO services ";
                        query += "(service_category_id, service_name, service_price, service_pos_x, service_pos_y, service_description, service_status, service_added_date, ";
                        query += "service_type, service_tax_rate, ";
                        query += "item_type, service_manual_price, reorder_level, product_code, service_btn_color, service_font_color, ";
                        query += " service_point_rate_or_amount, service_commission_rate_or_amount , service_point_from, service_commission_from, service_duration ";
                        query += ") VALUES ( ";
                        query += "@service_category_id, @service_name, @service_price, @service_pos_x, @service_pos_y, @service_description, ";
                        query += "@service_status, @service_added_date, ";
                        query += "@service_type, @service_tax_rate, ";
                        query += "@item_type, ";
                        query += "@service_manual_price, @reorder_level, @product_code, @service_btn_color, @service_font_color, ";
                        query += "@service_point_rate_or_amount, @service_commission_rate_or_amount , @service_point_from, @service_commission_from, @service_duration";
                        query += ")";

                        // Reset to the item's name before each insert, so an error message names
                        // the item being processed.
                        strError = item.service_name;

                        SqlCommand myCommand = new SqlCommand(query, myConnection.conn);

                        myCommand.Parameters.AddWithValue("@service_category_id", item.service_category_id);
                        myCommand.Parameters.AddWithValue("@service_name", item.service_name);
                        myCommand.Parameters.AddWithValue("@service_price", item.service_price);
                        myCommand.Parameters.AddWithValue("@service_pos_x", item.service_pos_x);
                        myCommand.Parameters.AddWithValue("@service_pos_y", item.service_pos_y);
                        myCommand.Parameters.AddWithValue("@service_description", item.service_description);
                        myCommand.Parameters.AddWithValue("@service_status", item.service_status);
                        myCommand.Parameters.AddWithValue("@service_added_date", item.service_added_date);
                        myCommand.Parameters.AddWithValue("@service_type", item.service_type);
                        myCommand.Parameters.AddWithValue("@service_tax_rate", item.service_tax_rate);
                        myCommand.Parameters.AddWithValue("@item_type", item.item_type);
                        myCommand.Parameters.AddWithValue("@service_manual_price", item.service_manual_price);
                        myCommand.Parameters.AddWithValue("@reorder_level", item.reorder_level);
                        myCommand.Parameters.AddWithValue("@product_code", item.product_code);
                        myCommand.Parameters.AddWithValue("@service_btn_color", item.service_btn_color);
                        myCommand.Parameters.AddWithValue("@service_font_color", item.service_font_color);
                        myCommand.Parameters.AddWithValue("@service_commission_from", item.service_commission_from);
                        myCommand.Parameters.AddWithValue("@service_point_from", item.service_point_from);
                        myCommand.Parameters.AddWithValue("@service_commission_rate_or_amount", item.service_commission_rate_or_amount);
                        myCommand.Parameters.AddWithValue("@service_point_rate_or_amount", item.service_point_rate_or_amount);
                        myCommand.Parameters.AddWithValue("@service_duration", item.service_duration);

                        // An item whose insert affects no row is left unchanged and keeps the ids
                        // it came with.
                        if (myCommand.ExecuteNonQuery() != 0)
                        {
                            query = "SELECT * FROM Services ";
                            query += "WHERE ";
                            query += "service_name = @service_name ";
                            // Name, category and added date together identify the new row; if
                            // several rows match, the last one read wins.
                            query += "AND service_category_id = " + item.service_category_id + " ";
                            query += "AND service_added_date = @service_added_date ";

                            SqlCommand cmdService = new SqlCommand(query, myConnection.conn);
                            cmdService.Parameters.AddWithValue("@service_name", item.service_name);
                            cmdService.Parameters.AddWithValue("@service_added_date", item.service_added_date);
                            cmdService.ExecuteNonQuery();

                            SqlDataReader dataReader = cmdService.ExecuteReader();
                            int service_id1 = -1;
                            while (dataReader.Read())
                            {
                                service_id1 = Convert.ToInt32(dataReader["service_id"]);
                            }

                            // Appending the id lets a later failure message show the item name and
                            // its local id.
                            strError += service_id1.ToString();

                            item.serviceTemp_id = item.service_id; // store cloud service id
                            item.service_id = service_id1; // update occurs using local service id
                        }
                    }


                    success = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(strError + ex.Message, "Error : addCategoryToDB", MessageBoxButton.OK, MessageBoxImage.Error);
                success = false;
            }
            finally
            {
                myConnection.DbClose();
            }
            return success;
        }

        /// <summary>
        /// For each item, writes the local service_id into Service_ID of the MySQL row whose ID
        /// equals cloud_id under this store, and sets SyncStatus 9. The SyncStatus = 0 condition
        /// leaves rows that have already moved past 0 untouched, so a second run over the same list
        /// changes nothing. An item whose local lookup gave -1 writes -1 as its Service_ID.
        /// </summary>
        public void updateCloudServiceID(List<Service> ServiceList)
        {
            MysqlConnection.SetInstanceToNull();
            MysqlConnection dbCon = MysqlConnection.Instance();
            dbCon.DatabaseName = "evsarel_nailreport";

            try
            {
                string query = "";

                if (dbCon.IsConnect())
                {

                    foreach (var item in ServiceList)
                    {
                        query = "UPDATE Services ";
                        query += "SET ";
                        // Both ids are ints, so the concatenated statement stays numeric.
                        query += "Service_ID = " + item.service_id + ", ";
                        query += "SyncStatus = 9 ";
                        query += "WHERE ID = " + item.cloud_id+ " And ";
                        query += "SyncStatus = 0 And ";
                        query += "StoreCode = " + Global.HostStoreCode;

                        MySqlCommand myComand = new MySqlCommand(query, dbCon.Connection);
                        myComand.ExecuteNonQuery();
                    }

                    dbCon.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get Category Information", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                dbCon.Close();
            }
        }

        /// <summary>
        /// Writes the reorder level and current stock, passed as strings and sent as parameters,
        /// into the MySQL row for parServiceID under this store. Errors only show a message box,
        /// and the caller gets no result.
        /// </summary>
        public void updateCloudProductReorder(string parReorderLevel, string parCurrentStock, int parServiceID)
        {
            MysqlConnection.SetInstanceToNull();
            MysqlConnection dbCon = MysqlConnection.Instance();
            dbCon.DatabaseName = "evsarel_nailreport";

            try
            {
                string query = "";

                if (dbCon.IsConnect())
                {

                    query = "UPDATE Services ";
                    query += "SET ";
                    query += "ReorderLevel = @ReorderLevel,  ";
                    query += "CurrentStock = @CurrentStock  ";
                    query += "WHERE Service_ID = " + parServiceID + " And ";
                    query += "StoreCode = " + Global.HostStoreCode;

                    MySqlCommand myComand = new MySqlCommand(query, dbCon.Connection);
                    myComand.Parameters.AddWithValue("@ReorderLevel", parReorderLevel);
                    myComand.Parameters.AddWithValue("@CurrentStock", parCurrentStock);
                    myComand.ExecuteNonQuery();

                    dbCon.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get Category Information", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                dbCon.Close();
            }
        }

        /// <summary>
        /// Refreshes the sales figures on the MySQL row for parServiceID: getInventorySalesTotal
        /// first fills intTotalCount and decSalesTotal from the local inventory, and both are then
        /// written as literal numbers. getInventorySalesTotal sets decSalesTotal to 0 whenever its
        /// query runs, so SalesTotal is written as 0 in that case.
        /// </summary>
        public void updateCloudProductTotal(int parServiceID)
        {
            MysqlConnection.SetInstanceToNull();
            MysqlConnection dbCon = MysqlConnection.Instance();
            dbCon.DatabaseName = "evsarel_nailreport";

            try
            {
                string query = "";

                if (dbCon.IsConnect())
                {

                    // Queries the local database while the MySQL connection is already open; if it
                    // fails it shows its own message, and the fields keep the values from the
                    // previous call.
                    getInventorySalesTotal(parServiceID);

                    query = "UPDATE Services ";
                    query += "SET ";
                    query += "SalesTotal = " + decSalesTotal + ", ";
                    query += "SalesCount = " + intTotalCount + " ";
                    query += "WHERE Service_ID = " + parServiceID + " And ";
                    query += "StoreCode = " + Global.HostStoreCode;

                    MySqlCommand myComand = new MySqlCommand(query, dbCon.Connection);
                    myComand.ExecuteNonQuery();

                    dbCon.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get Category Information", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                dbCon.Close();
            }
        }


        /// <summary>
        /// Sums qty_transaction over this service's rows with tr_type 1 dated from 1 January of the
        /// current year and stores the sum in intTotalCount. SUM returns one row, NULL when nothing
        /// matches, which IsDBNull turns into 0; rows with quantities 2, 3 and 5 this year give 10.
        /// </summary>
        public void getInventorySalesTotal(int parServiceID)
        {
            SqlDataReader myReader;
            DB myConnection = new DB();

            string SQL = "";

            // The year start is inserted as text through DateTime's default formatting for the
            // current culture, and the database has to parse that text as a date for the
            // comparison to work.
            SQL = "SELECT SUM(qty_transaction) as TotalQty FROM product_inventory WHERE service_id = " + parServiceID + " and tr_type = 1 AND tr_date >='" + new DateTime(DateTime.Now.Year, 1, 1) + "'";

            try
            {
                if (myConnection.DbConnect())
                {
                    myConnection.DbOpen();
                    myConnection.DbCommand(SQL);
                    myReader = myConnection.DbExecuteReader();

                    if (myReader.HasRows && myReader.Read())
                    {
                        if (myReader.IsDBNull(0))
                            intTotalCount = 0;
                        else
                            intTotalCount = Convert.ToInt32(myReader["TotalQty"]);

                        // SalesTotal is not computed from the inventory; it is set to 0 on both
                        // branches.
                        decSalesTotal = 0;
                    }
                    else
                    {
                        intTotalCount = 0;
                        decSalesTotal = 0;
                    }
                    myReader.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get Service Information");
            }
            finally
            {
                myConnection.DbClose();
            }
        }




        /// <summary>
        /// Builds the column list for the Services table, with service_id as IDENTITY(1,1), and
        /// passes it to DBManager.CreateTableInDB. The list grows in strError, so if anything
        /// throws, the message shows the column text built so far. A false result from
        /// CreateTableInDB returns false with no message from this method.
        /// </summary>
        public static bool CreateTable()
        {
            string strError = string.Empty;

            try
            {
                strError += "service_id int IDENTITY(1,1) ";
                strError += ", service_category_id int ";
                strError += ", service_pos_x int ";
                strError += ", service_pos_y int ";
                strError += ", service_name nvarchar(50) ";
                strError += ", service_description ntext ";
                // These decimal columns keep two decimal places, while the class holds the values
                // as double.
                strError += ", service_price decimal(10, 2) ";
                strError += ", service_btn_color varchar(50) ";
                strError += ", service_font_color varchar(50) ";
                // char(1) stores a single status character.
                strError += ", service_status char(1) ";
                strError += ", service_added_date datetime ";


                strError += ", service_type varchar(20) ";
                strError += ", service_tax_rate decimal(10, 2) ";
                strError += ", service_commission_from varchar(50) ";
                strError += ", service_commission_rate_or_amount decimal(10, 2) ";
                strError += ", item_type varchar(50) ";
                strError += ", service_point_from varchar(50) ";
                strError += ", service_point_rate_or_amount decimal(10, 2) ";
                // varchar(3) fits the No value that GetServiceInfoFromCloud uses for an empty
                // manual price.
                strError += ", service_manual_price varchar(3) ";




                DBManager Db = new DBManager();
                if (!Db.CreateTableInDB("Services", strError))
                    return false;
            }
            catch (Exception ex)
            {
                MyMessageBox.Show(ex.Message + "\n\n" + strError, "Error : CreateTable (Service)", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds four columns one at a time and stops at the first AddColumnToTable that returns
        /// false, so later columns are not tried after a failure. strError gains each column just
        /// before it is tried, so an exception message lists every column attempted, the failing
        /// one last.
        /// </summary>
        public static bool UpdateTable()
        {
            string strError = string.Empty;

            try
            {
                DBManager dbManager = new DBManager();

                // Columns that CreateTable lacks, added to a Services table made without them.
                strError += "reorder_level int ";
                if (!dbManager.AddColumnToTable("Services", "reorder_level", "int"))
                    return false;
                strError += ", product_code varchar(50) ";
                if (!dbManager.AddColumnToTable("Services", "product_code", "varchar(50)"))
                    return false;
                strError += ", service_duration varchar(20) ";
                if (!dbManager.AddColumnToTable("Services", "service_duration", "varchar(20)"))
                    return false;
                strError += ", service_cloud varchar(50) ";
                if (!dbManager.AddColumnToTable("Services", "service_cloud", "varchar(50)"))
                    return false;
            }
            catch (Exception ex)
            {
                MyMessageBox.Show(ex.Message + "\n\n" + strError, "Error : CreateTable ", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }




    }
}
