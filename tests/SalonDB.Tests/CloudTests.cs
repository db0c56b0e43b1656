using System;
using System.Data;
using System.Linq;
using SalonDB.Model;
using Xunit;

namespace SalonDB.Tests
{
    public class CloudTests
    {
        [Fact]
        public void PushingAServiceWritesThisStoresRowOnly()
        {
            CloudDatabase.UseTestStore();
            CloudDatabase.Execute("DELETE FROM Services");
            CloudDatabase.Execute("INSERT INTO Services (Service_ID, StoreCode, ServiceName, SyncStatus) VALUES (7, @p0, 'Other store', 0)", CloudDatabase.OtherStore);
            Service service = new Service()
            {
                Service_Id = 7,
                Service_Category_Id = 2,
                Service_Name = "Manicure",
                Service_Price = 25.5,
                Service_Type = "Service",
                Service_added_date = new DateTime(2026, 1, 2),
                Reorder_Level = 3,
                Service_Duration = "30"
            };

            service.insertCloudServiceInfo(service);
            DataRow row = ThisStoresService();
            Assert.Equal("Manicure", row["ServiceName"]);
            Assert.Equal(25.5m, row["Price"]);
            Assert.Equal("30", row["ServiceDuration"]);
            Assert.Equal(9, row["SyncStatus"]);

            service.Service_Name = "Pedicure";
            service.Service_Price = 30;
            service.updateCloudServiceInfo(service, 1);
            row = ThisStoresService();
            Assert.Equal("Pedicure", row["ServiceName"]);
            Assert.Equal(30m, row["Price"]);
            Assert.Equal(1, row["SyncStatus"]);

            service.updateCloudServiceSyncStatus(7, 9);
            Assert.Equal(9, ThisStoresService()["SyncStatus"]);

            DataTable other = CloudDatabase.Query("SELECT ServiceName, SyncStatus FROM Services WHERE StoreCode = @p0", CloudDatabase.OtherStore);
            Assert.Equal("Other store", other.Rows[0]["ServiceName"]);
            Assert.Equal(0, other.Rows[0]["SyncStatus"]);
        }

        static DataRow ThisStoresService()
        {
            DataTable table = CloudDatabase.Query("SELECT * FROM Services WHERE StoreCode = @p0 AND Service_ID = 7", CloudDatabase.Store);
            return Assert.Single(table.Rows.Cast<DataRow>());
        }

        [Fact]
        public void MirroringEmployeeServicesReplacesThisStoresLinksOnly()
        {
            CloudDatabase.UseTestStore();
            CloudDatabase.Execute("DELETE FROM Employees_Services");
            CloudDatabase.Execute("INSERT INTO Employees_Services (ID, Employee_ID, Category_ID, Selected, StoreCode) VALUES (1, 1, 1, 1, @p0), (1, 5, 6, 0, @p1)", CloudDatabase.Store, CloudDatabase.OtherStore);

            new EmployeeService().deleteCloudEmployeesServices();
            new EmployeeService() { ID = 3, Employee_id = 4, Category_id = 5, Selected = true }.insertCloudEmployeesServices();

            DataTable rows = CloudDatabase.Query("SELECT ID, Employee_ID, Category_ID, Selected, StoreCode FROM Employees_Services ORDER BY StoreCode");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(new object[] { 3, 4, 5, true, 101 }, rows.Rows[0].ItemArray);
            Assert.Equal(new object[] { 1, 5, 6, false, 202 }, rows.Rows[1].ItemArray);
        }

        [Fact]
        public void UpdatingAGiftCardOrderTakesTheBranchItsArgumentsName()
        {
            CloudDatabase.UseTestStore();
            CloudDatabase.Execute("DELETE FROM Egift_orders");
            CloudDatabase.Execute("INSERT INTO Egift_orders (TransactionID, StoreCode, GiftCardNumber, ActivateStatus, Deleted, SyncStatus) VALUES ('TX1', @p0, '', 0, 0, 0), ('TX2', @p1, '', 0, 0, 0)", CloudDatabase.Store, CloudDatabase.OtherStore);
            GiftCardWeborder order = new GiftCardWeborder();

            Assert.True(order.updateCloudGiftcardInfo("TX1", "", -1, -1, "1"));
            Assert.Equal(new object[] { "", 0, 1, 0 }, Order("TX1"));

            Assert.True(order.updateCloudGiftcardInfo("TX1", "GC123", 1, 9, ""));
            Assert.Equal(new object[] { "GC123", 1, 1, 9 }, Order("TX1"));

            Assert.True(order.updateCloudGiftcardInfo("TX1", "GC777", 2, -1, ""));
            Assert.Equal(new object[] { "GC777", 2, 1, 9 }, Order("TX1"));

            Assert.False(order.updateCloudGiftcardInfo("TX2", "GC999", 1, 9, ""));
            Assert.Equal(new object[] { "", 0, 0, 0 }, Order("TX2"));
            Assert.Equal(ConnectionState.Closed, MysqlConnection.Instance().Connection.State);
        }

        static object[] Order(string transactionID)
        {
            return CloudDatabase.Query("SELECT GiftCardNumber, ActivateStatus, Deleted, SyncStatus FROM Egift_orders WHERE TransactionID = @p0", transactionID).Rows[0].ItemArray;
        }

        [Fact]
        public void WrongCloudSettingsConnectToNothingAndWriteNothing()
        {
            CloudDatabase.UseTestStore();
            CloudDatabase.Execute("DELETE FROM Employees_Services");
            MysqlConnection.Instance().DatabaseName = "";
            Assert.False(MysqlConnection.Instance().IsConnect());

            Global.HostPasscode = "wrong";
            new EmployeeService() { ID = 1, Employee_id = 2, Category_id = 3 }.insertCloudEmployeesServices();

            Assert.Equal(0, CloudDatabase.Query("SELECT * FROM Employees_Services").Rows.Count);
        }
    }
}
