/*
 * Keeps web gift-card orders in the local SQL Server table giftcard_weborders and exchanges them
 * with the cloud MySQL table Egift_orders for the host store. Each instance is both a row and the
 * object that runs commands: local writes send its fields, while the two loaders use its fields as
 * scratch per row and add new objects built from them, so the caller ends up holding the last
 * row's values. Local deletes are soft, setting Deleted to 2 here or to 1 when taken from cloud
 * deletions, and GetEGiftCardInfo returns only rows whose Deleted is 0. Cloud methods reset the
 * shared MySQL connection, name the cloud database and close it when done.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using MySql.Data.MySqlClient;
using Microsoft.Win32;
using dbconnection = SalonDB.Model.MysqlConnection;


namespace SalonDB
{
    public class GiftCardWeborder
    {

        /// <summary>
        /// Backing fields for the row's columns; createdAt uses DateTime.MinValue to mean not set,
        /// and updateGiftCardToDB tests for that value before writing it.
        /// </summary>
        int id;
        int egiftcard_id;
        string transactioniID;
        string giftcardNumber;
        int quantity;
        decimal subtotal;
        decimal cardvalue;
        decimal tax;
        string buyerFirstName;
        string buyerLastName;
        string billcardLast4;
        int isGift;
        string recipientFirstName;
        string recipientLastName;
        string recipientPhoneNo;
        string recipientEmail;
        DateTime createdAt;
        int deleted;
        int syncStatus;

        /// <summary>
        /// Assigned on every construction, including each object the loaders add to a list; the
        /// cloud methods replace it with a freshly fetched instance before use.
        /// </summary>
        private dbconnection dbCon = dbconnection.Instance();


        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public int Egiftcard_id
        {
            get { return egiftcard_id; }
            set { egiftcard_id = value; }
        }
        public string TransactioniID
        {
            get { return transactioniID; }
            set { transactioniID = value; }
        }
        public string GiftcardNumber
        {
            get { return giftcardNumber; }
            set { giftcardNumber = value; }
        }
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public decimal Subtotal
        {
            get { return subtotal; }
            set { subtotal = value; }
        }
        public decimal Cardvalue
        {
            get { return cardvalue; }
            set { cardvalue = value; }
        }
        public decimal Tax
        {
            get { return tax; }
            set { tax = value; }
        }
        public string BuyerFirstName
        {
            get { return buyerFirstName; }
            set { buyerFirstName = value; }
        }
        public string BuyerLastName
        {
            get { return buyerLastName; }
            set { buyerLastName = value; }
        }
        public string BillcardLast4
        {
            get { return billcardLast4; }
            set { billcardLast4 = value; }
        }
        public int IsGift
        {
            get { return isGift; }
            set { isGift = value; }
        }
        public string RecipientFirstName
        {
            get { return recipientFirstName; }
            set { recipientFirstName = value; }
        }
        public string RecipientLastName
        {
            get { return recipientLastName; }
            set { recipientLastName = value; }
        }
        public string RecipientPhoneNo
        {
            get { return recipientPhoneNo; }
            set { recipientPhoneNo = value; }
        }
        public string RecipientEmail
        {
            get { return recipientEmail; }
            set { recipientEmail = value; }
        }
        public DateTime CreatedAt
        {
            get { return createdAt; }
            set { createdAt = value; }
        }
        public int Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }
        public int SyncStatus
        {
            get { return syncStatus; }
            set { syncStatus = value; }
        }
       
        /// <summary>
        /// Resets fields before each local row is read, so a NULL createdAt leaves
        /// DateTime.MinValue instead of the previous row's date. ID fields become -1 and quantity
        /// 1; cardvalue is not reset here, but GetEGiftCardInfo assigns it from every row.
        /// </summary>
        private void giftcard_Clear()
        {
            id = -1;
            egiftcard_id = -1;
            transactioniID = "";
            giftcardNumber = "";
            quantity = 1;
            subtotal = 0;
            tax = 0;
            buyerFirstName = "";
            buyerLastName = "";
            billcardLast4 = "";
            isGift = 0;
            recipientFirstName = "";
            recipientLastName = "";
            recipientPhoneNo = "";
            recipientEmail = "";
            // Convert.ToDateTime of null gives DateTime.MinValue, the same value
            // updateGiftCardToDB compares against.
            createdAt = Convert.ToDateTime(null);
            deleted = 0;
            syncStatus = 0;
        }
        /// <summary>
        /// Empties the list first and reads only rows with Deleted 0, so rows soft-deleted by
        /// either delete path drop out. Returns true after all rows are read; false when DbConnect
        /// fails (with no message) or when a conversion throws, and then the list keeps the rows
        /// added so far.
        /// </summary>
        public bool GetEGiftCardInfo(List<GiftCardWeborder> eGiftcardList)
        {
            bool result = false;
            eGiftcardList.Clear();
            SqlDataReader rs;
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    db.DbCommand("SELECT * FROM giftcard_weborders where Deleted = 0");
                    rs = db.DbExecuteReader();
                    while (rs.Read())
                    {
                        giftcard_Clear();
                        id = Convert.ToInt32(rs["ID"]);
                        egiftcard_id = Convert.ToInt32(rs["egiftcard_id"]);
                        transactioniID = rs["transactioniID"].ToString();
                        giftcardNumber = rs["giftcardNumber"].ToString();
                        quantity = Convert.ToInt32(rs["quantity"]);
                        subtotal = Convert.ToDecimal(rs["subtotal"]);
                        cardvalue = Convert.ToDecimal(rs["cardvalue"]);
                        tax = Convert.ToDecimal(rs["tax"]);
                        buyerFirstName = rs["buyerFirstName"].ToString();
                        buyerLastName = rs["buyerLastName"].ToString();
                        billcardLast4 = rs["billcardLast4"].ToString();
                        isGift = Convert.ToInt32(rs["isGift"]);
                        recipientFirstName = rs["recipientFirstName"].ToString();
                        recipientLastName = rs["recipientLastName"].ToString();
                        recipientPhoneNo = rs["recipientPhoneNo"].ToString();
                        recipientEmail = rs["recipientEmail"].ToString();
                        // Only createdAt is checked for NULL; ToString on a NULL text column gives
                        // an empty string, but Convert.ToInt32 or Convert.ToDecimal on a NULL
                        // numeric column throws and ends the whole load through the catch.
                        if(rs["createdAt"] != DBNull.Value)
                            createdAt = Convert.ToDateTime(rs["createdAt"]);
                        deleted = Convert.ToInt32(rs["deleted"]);
                        syncStatus = Convert.ToInt32(rs["syncStatus"]);
                        eGiftcardList.Add(new GiftCardWeborder()
                        {
                            id = id,
                            egiftcard_id = egiftcard_id,
                            transactioniID = transactioniID,
                            giftcardNumber = giftcardNumber,
                            quantity = quantity,
                            subtotal = subtotal,
                            cardvalue = cardvalue,
                            tax = tax,
                            buyerFirstName = buyerFirstName,
                            buyerLastName = buyerLastName,
                            billcardLast4 = billcardLast4,
                            isGift = isGift,
                            recipientFirstName = recipientFirstName,
                            recipientLastName = recipientLastName,
                            recipientPhoneNo = recipientPhoneNo,
                            recipientEmail = recipientEmail,
                            createdAt = createdAt,
                            deleted = deleted,
                            syncStatus = syncStatus
                        });
                    }
                    rs.Close();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Get eGiftCard Information", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }
        /// <summary>
        /// Inserts this instance as a new row; id is not sent and stays unchanged. Returns true
        /// only when at least one row was inserted.
        /// </summary>
        public bool addEGiftCardToDB()
        {
            bool result = false;
            string query = "";
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    query = "";
                    query += "INSERT INTO giftcard_weborders ";
                    query += "( egiftcard_id, transactioniID, giftcardNumber , quantity,subtotal, cardvalue, tax,buyerFirstName,buyerLastName,billcardLast4,isGift,recipientFirstName,recipientLastName,recipientPhoneNo,recipientEmail,createdAt,Deleted,SyncStatus) ";
                    query += "VALUES (@egiftcard_id, @transactioniID, @giftcardNumber, @quantity, @subtotal, @cardvalue, @tax, @buyerFirstName, @buyerLastName, @billcardLast4, @isGift, @recipientFirstName, @recipientLastName, @recipientPhoneNo, @recipientEmail, @createdAt, @Deleted, @SyncStatus)";

                    SqlCommand cmd = new SqlCommand(query, db.conn);
                    cmd.Parameters.AddWithValue("@egiftcard_id", egiftcard_id);
                    // Null strings are sent as DBNull so the column gets NULL; empty strings, as
                    // giftcard_Clear leaves them, are stored as empty text.
                    cmd.Parameters.AddWithValue("@transactioniID", (object)transactioniID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@giftcardNumber", (object)giftcardNumber ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@quantity", quantity);
                    cmd.Parameters.AddWithValue("@subtotal", subtotal);
                    cmd.Parameters.AddWithValue("@cardvalue", cardvalue);
                    cmd.Parameters.AddWithValue("@tax", tax);
                    cmd.Parameters.AddWithValue("@buyerFirstName", (object)buyerFirstName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@buyerLastName", (object)buyerLastName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@billcardLast4", (object)billcardLast4 ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@isGift", isGift);
                    cmd.Parameters.AddWithValue("@recipientFirstName", (object)recipientFirstName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@recipientLastName", (object)recipientLastName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@recipientPhoneNo", (object)recipientPhoneNo ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@recipientEmail", (object)recipientEmail ?? DBNull.Value);
                    // The type is set to DateTime2 explicitly: AddWithValue would infer SQL Server
                    // datetime, whose range starts in 1753, so an unset createdAt of
                    // DateTime.MinValue (year 1) would be rejected, while datetime2 accepts it.
                    cmd.Parameters.Add("@createdAt", SqlDbType.DateTime2).Value = createdAt;
                    // Deleted and SyncStatus go through the properties, which return the same
                    // fields.
                    cmd.Parameters.AddWithValue("@Deleted", Deleted);
                    cmd.Parameters.AddWithValue("@SyncStatus", SyncStatus);
                    if(cmd.ExecuteNonQuery() > 0)
                        result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n" + query, "Error : addEGiftCardToDB", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }
        /// <summary>
        /// Updates every local row with this instance's transactioniID. The transaction ID itself
        /// is not written. The result is true even when no row matched.
        /// </summary>
        public bool updateGiftCardToDB()
        {
            bool result = false;
            string query = "";
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    query = "";
                    query += "UPDATE giftcard_weborders ";
                    query += "SET ";
                    query += "egiftcard_id = @egiftcard_id";
                    query += ", giftcardNumber = @giftcardNumber";
                    query += ", quantity = @quantity";
                    query += ", subtotal = @subtotal";
                    query += ", cardvalue = @cardvalue";
                    query += ", tax = @tax";
                    query += ", buyerFirstName = @buyerFirstName";
                    query += ", buyerLastName = @buyerLastName";
                    query += ", billcardLast4 = @billcardLast4";
                    query += ", isGift = @isGift";
                    query += ", recipientFirstName = @recipientFirstName";
                    query += ", recipientLastName = @recipientLastName";
                    query += ", recipientPhoneNo = @recipientPhoneNo";                    
                    query += ", recipientEmail = @recipientEmail";
                    // createdAt is written only when it is not DateTime.MinValue; a row loaded
                    // with a NULL date therefore keeps its stored value. The same test guards the
                    // parameter below, so the query text and parameters stay in step.
                    if (createdAt != Convert.ToDateTime(null))
                    {
                        query += ", createdAt = @createdAt";
                    }
                    query += ", Deleted = @Deleted";
                    query += ", SyncStatus = @SyncStatus";
                    query += " WHERE transactioniID = @transactioniID";

                    SqlCommand cmd = new SqlCommand(query, db.conn);
                    cmd.Parameters.AddWithValue("@egiftcard_id", egiftcard_id);
                    cmd.Parameters.AddWithValue("@giftcardNumber", (object)giftcardNumber ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@quantity", quantity);
                    cmd.Parameters.AddWithValue("@subtotal", subtotal);
                    cmd.Parameters.AddWithValue("@cardvalue", cardvalue);
                    cmd.Parameters.AddWithValue("@tax", tax);
                    cmd.Parameters.AddWithValue("@buyerFirstName", (object)buyerFirstName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@buyerLastName", (object)buyerLastName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@billcardLast4", (object)billcardLast4 ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@isGift", isGift);
                    cmd.Parameters.AddWithValue("@recipientFirstName", (object)recipientFirstName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@recipientLastName", (object)recipientLastName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@recipientPhoneNo", (object)recipientPhoneNo ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@recipientEmail", (object)recipientEmail ?? DBNull.Value);
                    if (createdAt != Convert.ToDateTime(null))
                    {
                        cmd.Parameters.Add("@createdAt", SqlDbType.DateTime2).Value = createdAt;
                    }
                    cmd.Parameters.AddWithValue("@Deleted", Deleted);
                    cmd.Parameters.AddWithValue("@SyncStatus", SyncStatus);
                    // SqlClient binds parameters by name, so adding the WHERE value last has no
                    // effect on matching.
                    cmd.Parameters.AddWithValue("@transactioniID", (object)transactioniID ?? DBNull.Value);
                    cmd.ExecuteNonQuery();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n" + query, "Error : updateGiftCardToDB", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }
        /// <summary>
        /// Soft-deletes every local row with this instance's transactioniID by setting Deleted to 2
        /// and DeletedAt to now; no row count is checked, so true comes back even when nothing
        /// matched. updateLocalDeleteInfoFromCloud sets 1 instead, so the two paths leave different
        /// Deleted values.
        /// </summary>
        public bool deleteEGiftCardFromDB()
        {
            bool result = false;
            string query = "";
            DB db = new DB();
            try
            {
                if (db.DbConnect() == true)
                {
                    db.DbOpen();
                    query = "";
                    query += "UPDATE giftcard_weborders ";
                    query += "SET Deleted = 2 ,";
                    query += "DeletedAt = @DeletedAt";
                    query += " WHERE transactioniID = @transactioniID";
                    SqlCommand cmd = new SqlCommand(query, db.conn);
                    // DateTime.Now is the local machine time, not UTC.
                    cmd.Parameters.AddWithValue("@DeletedAt", DateTime.Now);
                    cmd.Parameters.AddWithValue("@transactioniID", (object)transactioniID ?? DBNull.Value);
                    cmd.ExecuteNonQuery();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n" + query, "Error : deleteGiftCardToDB", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                db.DbClose();
            }
            return result;
        }

        /// <summary>
        /// Appends to the list without clearing it and reads only cloud rows for
        /// Global.HostStoreCode whose SyncStatus equals parSyncStatus. Cloud column names differ
        /// from the local ones, the cloud ID goes into egiftcard_id, and the new objects' id stays
        /// 0. Returns true also when IsConnect is false and nothing was read.
        /// </summary>
        public bool GetGiftcardInfoFromCloud(List<GiftCardWeborder> eGiftcardList, int parSyncStatus)
        {
            bool result = false;
            try
            {
                // The connection is reset and fetched again before the database name is set; the
                // finally closes dbCon even when IsConnect returned false.
                dbconnection.SetInstanceToNull();
                dbCon = dbconnection.Instance();
                dbCon.DatabaseName = "evsarel_nailreport";
                if (dbCon.IsConnect())
                {
                    string commandString = "SELECT * FROM Egift_orders " +
                                         "WHERE StoreCode = @StoreCode " +
                                         "AND SyncStatus = @SyncStatus";

                    MySqlCommand cmd = new MySqlCommand(commandString, dbCon.Connection);
                    cmd.Parameters.AddWithValue("@StoreCode", Global.HostStoreCode);
                    cmd.Parameters.AddWithValue("@SyncStatus", parSyncStatus);
                    // The adapter fills the DataTable in one go, so all rows are in memory before
                    // any conversion starts.
                    DataTable dt = new DataTable();
                    MySqlDataAdapter adap = new MySqlDataAdapter(cmd);
                    adap.Fill(dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            
                            egiftcard_id = Convert.ToInt32(dt.Rows[i]["ID"]);
                            transactioniID = dt.Rows[i]["TransactionID"].ToString();
                            giftcardNumber = dt.Rows[i]["GiftCardNumber"].ToString();
                            quantity = Convert.ToInt32(dt.Rows[i]["Quantity"]);
                            subtotal = Convert.ToDecimal(dt.Rows[i]["Subtotal"]);
                            cardvalue = Convert.ToDecimal(dt.Rows[i]["CardValue"]);
                            tax = Convert.ToDecimal(dt.Rows[i]["Tax"]);
                            buyerFirstName = dt.Rows[i]["BuyerFirstName"].ToString();
                            buyerLastName = dt.Rows[i]["BuyerLastName"].ToString();
                            billcardLast4 = dt.Rows[i]["BillingCardLast4"].ToString();
                            isGift = Convert.ToInt32(dt.Rows[i]["IsGift"]);
                            recipientFirstName = dt.Rows[i]["RecipientFirstName"].ToString();
                            recipientLastName = dt.Rows[i]["RecipientLastName"].ToString();
                            recipientPhoneNo = dt.Rows[i]["RecipientPhone"].ToString();
                            recipientEmail = dt.Rows[i]["RecipientEmail"].ToString();
                            // CreatedAt has no NULL check here: a NULL value throws, the catch
                            // shows the message and returns false, and the list keeps only the
                            // rows added before it.
                            createdAt = Convert.ToDateTime(dt.Rows[i]["CreatedAt"]);
                            deleted = Convert.ToInt32(dt.Rows[i]["Deleted"]);
                            syncStatus = Convert.ToInt32(dt.Rows[i]["SyncStatus"]);
                            eGiftcardList.Add(new GiftCardWeborder()
                            {
                                egiftcard_id = egiftcard_id,
                                transactioniID = transactioniID,
                                giftcardNumber = giftcardNumber,
                                quantity = quantity,
                                subtotal = subtotal,
                                cardvalue = cardvalue,
                                tax = tax,
                                buyerFirstName = buyerFirstName,
                                buyerLastName = buyerLastName,
                                billcardLast4 = billcardLast4,
                                isGift = isGift,
                                recipientFirstName = recipientFirstName,
                                recipientLastName = recipientLastName,
                                recipientPhoneNo = recipientPhoneNo,
                                recipientEmail = recipientEmail,
                                createdAt = createdAt,
                                deleted = deleted,
                                syncStatus = syncStatus
                            });
                        }

                       
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error : SyncCloudDB", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                dbCon.Close();
            }
            return result;

        }
        /// <summary>
        /// Writes to the cloud order matching parTrsactionID and the host store code; an empty
        /// string or -1 means leave that column unchanged. Returns true only when at least one row
        /// was affected, false when none matched or IsConnect is false; with no catch, exceptions
        /// reach the caller after the connection is closed.
        /// </summary>
        public bool updateCloudGiftcardInfo(string parTrsactionID, string parGiftcard, int parActiveStatus, int parSyncStatus, string parDeleted)
        {
            bool result = false;
            string query = "";
            dbconnection.SetInstanceToNull();
            dbCon = dbconnection.Instance();
            dbCon.DatabaseName = "evsarel_nailreport";
            if (dbCon.IsConnect())
            {
                try
                {
                    query = "UPDATE Egift_orders ";
                    query += "SET ";
                    // A non-empty parDeleted makes this a Deleted-only update and the other
                    // arguments are ignored. A null parDeleted also passes this test and writes
                    // NULL into Deleted.
                    if(parDeleted != "")
                    {
                        query += " Deleted = @Deleted ";
                    }
                    else
                    {
                        // Example: parGiftcard "A1" with parActiveStatus and parSyncStatus both -1
                        // builds "SET GiftCardNumber = @GiftCardNumber, ", which the TrimEnd below
                        // cuts to "SET GiftCardNumber = @GiftCardNumber". With all three left out
                        // the SET list is empty, so at least one must be given when parDeleted is
                        // empty.
                        if (parGiftcard != "")
                        {
                            query += "GiftCardNumber = @GiftCardNumber, ";
                        }
                        if (parActiveStatus != -1)
                        {
                            query += "ActivateStatus = @ActivateStatus, ";
                        }
                        if (parSyncStatus != -1)
                        {
                            query += "SyncStatus = @SyncStatus ";
                        }
                        // TrimEnd strips the trailing comma and spaces left when a later item is
                        // skipped, and one space is added back before WHERE.
                        query = query.TrimEnd(',', ' ') + " ";
                    }
                    query += "WHERE TransactionID = @TransactionID And ";
                    query += "StoreCode = @StoreCode";
                    var cmd = new MySqlCommand(query, dbCon.Connection);
                    // Every parameter is added whether or not the built query names it.
                    cmd.Parameters.AddWithValue("@Deleted", (object)parDeleted ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@GiftCardNumber", (object)parGiftcard ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@ActivateStatus", parActiveStatus);
                    cmd.Parameters.AddWithValue("@SyncStatus", parSyncStatus);
                    cmd.Parameters.AddWithValue("@TransactionID", (object)parTrsactionID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@StoreCode", Global.HostStoreCode);
                    int ret = cmd.ExecuteNonQuery();
                    if (ret == 0)
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                finally
                {
                    dbCon.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Copies cloud deletions to the local table: for each cloud order of this store with
        /// Deleted 1, every local row with that transaction ID gets Deleted 1 and DeletedAt set to
        /// now. Cloud rows are not changed, so each call marks the same local rows again and
        /// refreshes their DeletedAt.
        /// </summary>
        public bool updateLocalDeleteInfoFromCloud()
        {
            bool result = false;
            string transactionID = "";
            try
            {
                dbconnection.SetInstanceToNull();
                dbCon = dbconnection.Instance();
                dbCon.DatabaseName = "evsarel_nailreport";
                string query = "";
                if (dbCon.IsConnect())
                {
                    query = "SELECT * FROM Egift_orders WHERE StoreCode = @StoreCode AND Deleted = 1";

                    MySqlCommand cmd = new MySqlCommand(query, dbCon.Connection);
                    cmd.Parameters.AddWithValue("@StoreCode", Global.HostStoreCode);
                    DataTable dt = new DataTable();
                    MySqlDataAdapter adap = new MySqlDataAdapter(cmd);
                    adap.Fill(dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // One local connection serves all rows and the inner finally closes it; an
                        // error on any row stops the loop and reaches the outer catch, leaving
                        // earlier rows already updated.
                        DB db = new DB();
                        try
                        {
                            if (db.DbConnect() == true)
                            {
                                db.DbOpen();
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    // ToString on a NULL TransactionID gives an empty string,
                                    // which then matches local rows whose transactioniID is empty.
                                    transactionID = dt.Rows[i]["TransactionID"].ToString();
                                    query = "";
                                    query += "UPDATE giftcard_weborders ";
                                    query += "SET Deleted = 1 ,";
                                    query += "DeletedAt = @DeletedAt";
                                    query += " WHERE transactioniID = @transactioniID";
                                    SqlCommand localCmd = new SqlCommand(query, db.conn);
                                    localCmd.Parameters.AddWithValue("@DeletedAt", DateTime.Now);
                                    localCmd.Parameters.AddWithValue("@transactioniID", transactionID);
                                    localCmd.ExecuteNonQuery();
                                }
                            }
                        }
                        finally
                        {
                            db.DbClose();
                        }
                    }
                }
                // True also when IsConnect or DbConnect returned false, or when no cloud row was
                // marked deleted.
                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error : SyncCloudDB", MessageBoxButton.OK, MessageBoxImage.Error);
                result = false;
            }
            finally
            {
                dbCon.Close();
            }
            return result;
        }

    }
}
