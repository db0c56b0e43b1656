using System;
using System.Collections.Generic;
using SalonDB;
using SalonDB.Model;

namespace SalonExample
{
    /// <summary>
    /// Mirrors a store's employee-service links to the cloud database, as the program does.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            List<EmployeeService> links = new List<EmployeeService>();
            for (int i = 4; i < args.Length; i++)
            {
                string[] parts = args[i].Split(':');
                int employee, category;
                bool selected = false;
                if (parts.Length < 2 || parts.Length > 3
                    || !int.TryParse(parts[0], out employee) || !int.TryParse(parts[1], out category)
                    || (parts.Length == 3 && !bool.TryParse(parts[2], out selected)))
                {
                    links.Clear();
                    break;
                }
                links.Add(new EmployeeService() { ID = links.Count + 1, Employee_id = employee, Category_id = category, Selected = selected });
            }
            if (links.Count == 0)
            {
                Console.WriteLine("usage: SalonExample.exe host user password storecode employee:category[:selected] ...");
                Console.WriteLine("       selected is true or false");
                return 2;
            }

            Global.HostAddress = args[0];
            Global.HostUsername = args[1];
            Global.HostPasscode = args[2];
            Global.HostStoreCode = args[3];
            MysqlConnection.Instance().DatabaseName = "evsarel_nailreport";
            if (!MysqlConnection.Instance().IsConnect())
            {
                Console.WriteLine("Can't reach the cloud database at " + args[0] + "; nothing written.");
                return 1;
            }
            MysqlConnection.Instance().Close();

            links[0].deleteCloudEmployeesServices();
            foreach (EmployeeService link in links)
            {
                link.insertCloudEmployeesServices();
                Console.WriteLine("Link " + link.ID + ": employee " + link.Employee_id + ", category " + link.Category_id + ", selected " + link.Selected + " written for store " + args[3]);
            }
            return 0;
        }
    }
}
