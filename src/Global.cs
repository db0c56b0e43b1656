/*
 * Holds the program's shared values in one class of static members: compile-time constants for
 * status texts, report file names, card ID lengths and similar fixed values, plus mutable static
 * fields for database, payment, device, receipt, messaging and license settings that are read and
 * written at run time. Nothing is instance state, so every reader sees the same values and any
 * write is seen everywhere at once. Most statuses are plain strings compared by value, so a
 * constant's text must match the stored text exactly, including case.
 */
using System;
using System.Windows;

namespace SalonDB
{
    public class Global
    {
        /// <summary>
        /// The constructor does nothing: every member is static or const, so an instance carries no
        /// state and members are reached as Global.Name.
        /// </summary>
        public Global()
        { }

        // Copy Protection Material
        public const Boolean DemoVersion = false;
        /// <summary>
        /// Static rather than const, so it can be reassigned at run time; -1 keeps it apart from
        /// CUSTOMER_WALKIN_ID, which is 0.
        /// </summary>
        public static int CARD_REMOVED_CUSTOMERID = -1;
        public const string ModelName = "PE1000";
        public const string PosRegName = "Torrato Salon POS";
        public const string ProcessName = "Salon.vshost";
        public const string BizTypeNail = "Nail";
        public const string BizTypeHair = "Hair";
        public const string BizTypeFacial = "Facial";
        public const string BizTypeMassage = "Massage";



        /// <summary>
        /// Extension only, with no leading dot, so a dot must be added when it is joined to a file
        /// name.
        /// </summary>
        public const string DbBackupFileExtendName = "bak";

        /// <summary>
        /// REPORT_PATH ends with a slash so it can be joined straight to a file name below, e.g.
        /// "Reports/" + REPORT_APPOINTMENT gives "Reports/ReportAppointment.rpt".
        /// </summary>
        public const string REPORT_PATH = "Reports/";
        public const string REPORT_EMPLOYEE_ALL = "ReportEmployeeAll.rpt";
        public const string REPORT_CUSTOMER_ALL = "ReportCustomerAll.rpt";
        public const string REPORT_CUSTOMER_BIRTHDAY = "ReportCustomerBirthday.rpt";
        public const string REPORT_CLOCKINOUT = "ReportClockInOut.rpt";
        public const string REPORT_SALE_BY_EMPLOYEE_SUMMARY = "ReportSaleByEmployeeSummary.rpt";
        public const string REPORT_SALE_BY_EMPLOYEE_DETAIL = "ReportSaleByEmployeeDetail.rpt";
        public const string REPORT_SALE_BY_EMPLOYEE_DETAIL_CHECK_EMPLOYEE = "ReportSalesDetailCheckEmployee.rpt";
        /// <summary>
        /// The three report files ending in 2 have no matching member in eReportType.
        /// </summary>
        public const string REPORT_SALE_BY_EMPLOYEE_SUMMARY2 = "ReportSaleByEmployeeSummary2.rpt";
        public const string REPORT_SALE_BY_EMPLOYEE_DETAIL2 = "ReportSaleByEmployeeDetail2.rpt";
        public const string REPORT_SALE_BY_CATEGORY_DETAIL2 = "ReportSaleByCategoryDetail2.rpt";
        public const string REPORT_SALE_BY_CATEGORY_SUMMARY = "ReportSaleByCategorySummary.rpt";
        public const string REPORT_SALE_BY_CATEGORY_DETAIL = "ReportSaleByCategoryDetail.rpt";
        public const string REPORT_SALE_BY_CUSTOMER_SUMMARY = "ReportSaleByCustomerSummary.rpt";
        public const string REPORT_SALE_BY_CUSTOMER_DETAIL = "ReportSaleByCustomerDetail.rpt";
        public const string REPORT_SALE_BY_CATEGORY_CUSTOMER_DETAIL = "ReportSaleByCategoryCustomerDetail.rpt";
        public const string REPORT_APPOINTMENT = "ReportAppointment.rpt";
        public const string REPORT_REWARD_POINT_CHANGE_HISTORY = "ReportRewardPointChange.rpt";
        //Appointment 
        public const string STATUSAPPOINTMENT_APPOINTMENT = "Appointment";
        /// <summary>
        /// Appointment statuses are plain strings, so a status compared against these must use
        /// exactly this spelling and case.
        /// </summary>
        public const string STATUSAPPOINTMENT_WAITING = "Waiting";
        public const string STATUSAPPOINTMENT_ENTRY = "Entry";
        public const string STATUSAPPOINTMENT_DONE = "Done";
        public const string STATUSAPPOINTMENT_PAID = "Paid";

        /// <summary>
        /// Each status has a back and border color pair; the values mix hex-form strings and color
        /// names, so whatever converts them has to accept both forms.
        /// </summary>
        public const string STATUSAPPOINTMENT_APPOINTMENT_BACK_COLOR = "#FF1afe6a";
        public const string STATUSAPPOINTMENT_APPOINTMENT_BORDER_COLOR = "Blue";

        public const string STATUSAPPOINTMENT_WAITING_BACK_COLOR = "#FFfd1dfd";
        public const string STATUSAPPOINTMENT_WAITING_BORDER_COLOR = "Cyan";

        public const string STATUSAPPOINTMENT_ENTRY_BACK_COLOR = "#FF00fcff";
        public const string STATUSAPPOINTMENT_ENTRY_BORDER_COLOR = "Green";

        public const string STATUSAPPOINTMENT_DONE_BACK_COLOR = "#FFff0000";
        public const string STATUSAPPOINTMENT_DONE_BORDER_COLOR = "Black";

        public const string STATUSAPPOINTMENT_PAID_BACK_COLOR = "YELLOW";
        public const string STATUSAPPOINTMENT_PAID_BORDER_COLOR = "Black";

        /// <summary>
        /// The two online pairs have colors but no status text of their own in this class.
        /// </summary>
        public const string STATUSAPPOINTMENT_ONLINE_APPOINTMENT_BACK_COLOR = "#FFDDE2DD";
        public const string STATUSAPPOINTMENT_ONLINE_APPOINTMENT_BORDER_COLOR = "Red";

        public const string STATUSAPPOINTMENT_ONLINE_CONFIRMED_BACK_COLOR = "#FF0CAA22";
        public const string STATUSAPPOINTMENT_ONLINE_CONFIRMED_BORDER_COLOR = "Black";
        //Employee Work Status 
        public const string STATUSWORK_OPEN = "Open";
        public const string STATUSWORK_CLOSE = "Close";
        public const string STATUSWORK_WORK = "Work";
        /// <summary>
        /// STATUSWORK_OFF and StrOFF both hold "Off", so a comparison by value cannot tell a work
        /// status from an on/off setting.
        /// </summary>
        public const string STATUSWORK_OFF = "Off";
        //Card
        public const int CARDID_LENGTH = 16;
        public const string STATUSCARD_AVAILABLE = "Available";
        public const string STATUSCARD_NOTAVAILABLE = "Not Available";

        //Gift Card       
        public const int GIFTCARD_ID_LENGTH = 10;
        /// <summary>
        /// The process names mix const and static fields: the const ones are copied into calling
        /// code at compile time and can serve as switch case labels, while the static ones (Remove,
        /// Refund) are read at run time, can be reassigned, and cannot be case labels.
        /// </summary>
        public const string GIFTCARD_PROCESS_NEW = "New";
        public const string GIFTCARD_PROCESS_USE = "Use";
        public static string GIFTCARD_PROCESS_REMOVE = "Remove";
        public static string GIFTCARD_PROCESS_REFUND = "Refund";
        public const string GIFTCARD_PROCESS_REFILL = "Refill";
        public const string GIFTCARD_PROCESS_EDIT = "Edit";
        // Used Gift Card 
        public static string GIFTCARD_USED_USED = "Used";
        public static string GIFTCARD_USED_NOTUSED = "Not Used";
        //Reward Card
        public static string CARD_TYPE_GIFTCARD = "Gift Card";
        public const string CARD_TYPE_REWARDCARD = "Reward Card";
        /// <summary>
        /// Same length as CARDID_LENGTH (16), while GIFTCARD_ID_LENGTH is 10, so an ID's length
        /// alone separates a gift card ID from a reward card ID.
        /// </summary>
        public const int REWARDCARD_ID_LENGTH = 16;
        /// <summary>
        /// Point process names reuse the gift card texts New, Use, Edit and Remove, so the text
        /// alone cannot tell a point entry from a gift card entry.
        /// </summary>
        public const string POINT_PROCESS_NEW = "New";
        public const string POINT_PROCESS_USE = "Use";
        public const string POINT_PROCESS_EDIT = "Edit";
        public const string POINT_PROCESS_REMOVE = "Remove";
        public const string POINT_PROCESS_ACCUMULATE = "Accumulate";
        /// <summary>
        /// VOID_Use and VOID_Accumulate are separate strings from Use and Accumulate, so an exact
        /// check for "Use" does not match them.
        /// </summary>
        public const string POINT_PROCESS_VOID_USE = "VOID_Use";
        public const string POINT_PROCESS_VOID_ACC = "VOID_Accumulate";

        public const string STR_ENABLE = "Enable";
        public const string STR_DISABLE = "Disable";
        public const string STR_HAVING_NO_CARD = "NoCard";
        public const string STR_HAVING_CANCEL = "Cancel";

        public const string STATUS_REWARDCARD_SAME_CUSTOMER = "StatusRewardCard_Same_Customer";
        public const string STATUS_REWARDCARD_DIFFERENT_CUSTOMER = "StatusRewardCard_Different_Customer";
        public const string STATUS_REWARDCARD_NOTUSE_CARD = "StatusRewardCard_NotUSe_Card";

        //Service
        public const string CATEGORY_PARENT = "Parent Category";
        public const string EMP_POSITION_STAFF = "Staff";
        public const string EMP_POSITION_MANAGER = "Manager";
        public const string CARD_STATUS_SWIPED = "Swiped";

        // EMPLOYEE
        public const string EMPLOYEE_CLOCKIN = "Clock In";
        public const string EMPLOYEE_CLOCKOUT = "Clock Out";
        public const string EMPLOYEE_CLOCKEMPTY = "Clock Empty";

        //Customer 
        public const string CUSTOMER_WALKIN = "Walk In";
        /// <summary>
        /// The walk-in customer uses the reserved ID 0 rather than a record ID; -1 in
        /// CARD_REMOVED_CUSTOMERID is the other reserved customer value in this class.
        /// </summary>
        public const int CUSTOMER_WALKIN_ID = 0;
        public const string CUSTOMER_WALKIN_FIRST = "Walk";

        //Service 
        public const string SERVICETYPE_SERVICE = "Service";
        public const string SERVICETYPE_PRODUCT = "Product";
        public const string SERVICETYPE_GIFTCARD = "Giftcard";
        /// <summary>
        /// Commission and point modes each have three ways to compute plus a "no" option, all
        /// stored and compared as text.
        /// </summary>
        public const string SERVICECOMMISSION_BY_EMPLOYEE_RATE = "EmployeeRate";
        public const string SERVICECOMMISSION_BY_SERVICE_RATE = "ServiceRate";
        public const string SERVICECOMMISSION_BY_SERVICE_AMOUNT = "ServiceAmount";
        public const string SERVICECOMMISSION_BY_NO = "No Commission";
        public const string SERVICEPOINT_BY_SYSTEM_RATE = "SystemRate";
        public const string SERVICEPOINT_BY_ITEM_RATE = "ItemRate";
        public const string SERVICEPOINT_BY_ITEM_AMOUNT = "ItemAmount";
        public const string SERVICEPOINT_BY_NO = "No Point";

        // ETC 
        public const string ITEM_MANICURE = "MANICURE";
        public const string ITEM_PEDICURE = "PEDICURE";
        public const string ITEM_FACIAL = "FACIAL";
        public const string ITEM_MASSAGE = "MASSAGE";
        public const string ITEM_WAX = "WAX";

        //SYSTEM
        public const string STR_TRUE = "True";
        /// <summary>
        /// STR_TRUE and STR_FALSE are the exact texts that bool.ToString() produces, so bool.Parse
        /// reads them back.
        /// </summary>
        public const string STR_FALSE = "False";
        public const string STR_YES = "Yes";
        public const string STR_NO = "No";
        public const string StrON = "On";
        public const string StrOFF = "Off";

        /// <summary>
        /// EMPLOYEE_ALL is pinned to 0 and each later member counts up by one, so
        /// SALE_BY_CATEGORY_CUSTOMER_DETAIL is 13; inserting a member anywhere but the end shifts
        /// every later number wherever the number is stored or compared.
        /// </summary>
        public enum eReportType
        {
            EMPLOYEE_ALL = 0,
            CUSTOMER_ALL,
            CUSTOMER_BIRTHDAY,
            EMPLOYEE_CLOCKINOUT,
            SALE_BY_EMPLOYEE_SUMMARY,
            SALE_BY_EMPLOYEE_DETAIL,
            SALE_BY_EMPLOYEE_DETAIL_CHECK_EMPLOYEE,
            SALE_BY_CATEGORY_SUMMARY,
            SALE_BY_CATEGORY_DETAIL,
            SALE_BY_CUSTOMER_SUMMARY,
            SALE_BY_CUSTOMER_DETAIL,
            APPOINTMENT,
            REWARD_POINT_CHANGE_HISTORY,
            SALE_BY_CATEGORY_CUSTOMER_DETAIL
        };

        /// <summary>
        /// Numbers are set explicitly, so reordering these members does not change their values.
        /// </summary>
        public enum Rtn_Receipt
        {
            SUCCESS = 0,
            FAIL = 1,
            ERROR_PRINTING = 2
        };

        public enum eViewType
        {
            Day = 0,
            Week = 1
        };

        public const int ServiceNameLength = 20;

        /// <summary>
        /// A base name and an extension without the dot, kept as two parts.
        /// </summary>
        public const string LogFileName = "Logs";
        public const string LogFileType = "txt";
        /// <summary>
        /// Relative paths starting with .\ resolve against the process's current directory when
        /// handed to file APIs, which need not be the executable's folder.
        /// </summary>
        public const string DailyReportXmlFile = @".\FlowDocument\FDocDailyReport.xaml";
        public const string ReceiptXmlFile = @".\FlowDocument\FDocReceipt.xaml";

        public const Int32 PASSWORD_RETRY_TIMES = 3;

        /// <summary>
        /// Version and date fields have no initializer, so until assigned they hold 0 and
        /// DateTime.MinValue.
        /// </summary>
        public static int VerMajor;
        public static int VerMinor;
        public static int VerBuild;
        public static int VerRevision;
        public static DateTime InstalledDate;
        public static DateTime BuildDate;

        // Config file
        public const string XmlFileName = "config.xml";
        public const string DataFileName = "config.dat";    // don't change the name..
        public const string SystemXmlFileName = "system.xml";
        public const string SystemDataFileName = "system.dat";

        /// <summary>
        /// These and the other string fields declared without an initializer start as null, not
        /// string.Empty, so readers must allow for null until they are set.
        /// </summary>
        public static string ServerIP;
        public static string ServerPort;
        public static string Phone;
        public static string Address;
        public static string Email;

        // Salon Info
        public static string sBusinessType = string.Empty;
        public static int iVersionType = 0;

        public static string BusinessName = "";
        public static string BusinessPhoneNo = "";
        public static string BusinessAddress = "";
        public static string BusinessCity = "";
        public static string BusinessState = "";
        public static string BusinessZipcode = "";
        public static string BusinessEmail = "";


        // DB 
        public static string DB_REMOTE_CONNECT_INFO = string.Empty;
        public static string DB_SERVER = string.Empty;
        public static string DB_NAME = string.Empty;
        public static string DB_PORT = string.Empty;
        public static string DB_ID = string.Empty;
        public static string DB_PWD = string.Empty;
        public static string DB_TYPE = string.Empty;
        public static string DB_Backup_Location = string.Empty;
        /// <summary>
        /// DB_TimeOut is the only const in the database group; the other database fields are static
        /// and can change at run time.
        /// </summary>
        public const Int32 DB_TimeOut = 10;

        // EDC
        public static bool bPC_Use = false;
        public static string sPC_Processor = string.Empty;
        public static string sPC_IP = string.Empty;
        public static string sPC_Port = string.Empty;
        public static string sPC_TimeOut = string.Empty;
        public static string sPC_UserId = string.Empty;
        public static string sPC_ManagerId = string.Empty;
        public static string sPC_ManagerPwd = string.Empty;
        public static string sPC_MerchantId = string.Empty;
        /// <summary>
        /// CreditCardIntegration has no initializer, so it starts as false like the explicitly
        /// false fields around it.
        /// </summary>
        public static bool CreditCardIntegration;
        public static string CreditCardIntegrationOption = string.Empty;
        public static string CreditCardProcessor = "";

        // Device
        public static string ReceiptPrinterName = string.Empty;
        public static bool AvailWinReceiptPrinter = false;
        public static bool AvailWinCashDrawer = false;
        public static bool EnReceiptPrintLogo = false;
        public static string ReceiptHeaderMessage = string.Empty;
        public static string ReceiptFooterMessage = string.Empty;
        public static int ReceiptPrinterMargin = 0;    // for legal receipt printer
        public static bool AvailCashDrawerForCD = false;       // to control Cash Drawer.. for Legal & Diebold 
        public static string CallerIDComPort = string.Empty;

        // OPOS
        public static bool AvailOposCashDrawer = false;
        public static bool AvailOposReceiptPrinter = false;
        public static bool AvailOposSwipeCard = false;
        public static string OposLineDisplayLDN = string.Empty;
        public static string UseLineDisplay = string.Empty;

        // SAFE
        public static string AdminPwd = "<ADMIN_PASSWORD>";

        public static string StyleCategory = "NewGlassButton";
        public static string LicenseKeyString = "";

        public static string HostAddress = string.Empty;
        public static string HostUsername = string.Empty;
        public static string HostPasscode = string.Empty;
        public static string HostStoreCode = string.Empty;
        /// <summary>
        /// Several switches here are kept as text starting at "0", so they are compared as strings
        /// rather than read as bool.
        /// </summary>
        public static string UsePremiumSMS = "0";
        public static string SMS_SID = "0";
        public static string SMS_AuthToken = "0";
        public static string SMS_SenderPhoneNo = "";
        public static string UseTextReceipt = "0";


        public static bool UseCallerID = false;
        public static int CallerIDDisplayDays = 0;
        public static int CallerIDPopupTime = 0;
        /// <summary>
        /// These two start as null, unlike the "0" text switches above.
        /// </summary>
        public static string UseCloudingReport;
        public static string UseEgiftCard;

        public static int PrintReceipts = 0;
        public static bool UseReceiptHeaderMessage = false;
        public static bool UseReceiptFooterMessage = false;
        public static string CreditCardIPAddress;
        public static string CreditCardPort;
        public static string CreditCardTimeOut;
        public static string LastBatchDateTime;
        public static string BatchTime;

        public static bool boSkipIPCheck = false;
        public static bool AutomaticBatch = false;
        public static bool SecondDisplay = false;
        public static int LineDisplayTime = 0;
        public static int LineDisplayBlinkTime = 0;
        public static bool EnReceiptPrintCompanyName = false;
        public static bool EnReceiptPrintCorpName = false;
        public static bool EnPrintControlEmployeeName = false;

        public static string RegPath, RegName;

        public static int ReceiptTitleFontSize = 0;
        public static int ReceiptFontSize = 0;
        public static string LogoFile = string.Empty;

        

        //SecondDisplay
        public static string TextColor2ndDisp;
        public static string TopMessage2ndDisp;
        public static string BottomMessage2ndDisp;
        public static string CustomerPictureFolder;


        //LineDisplay
        public static string LineDisplayRow0 = string.Empty;
        public static string LineDisplayRow1 = string.Empty;
        /// <summary>
        /// By default two rows of 20 columns, so a full display holds 2 × 20 = 40 characters, with
        /// LineDisplayRow0 and LineDisplayRow1 holding one row each.
        /// </summary>
        public static int LineDisplayRowLength = 2;
        public static int LineDisplayColLength = 20;
        public static int LINEDISPLAY_COMPLETE_TIME = 3000;
        public static string LINEDISPLAY_COMPLETE_MSG0 = string.Empty;
        public static string LINEDISPLAY_COMPLETE_MSG1 = string.Empty;
        public static string LineDisplayAfterMsg = string.Empty;

        //License
        public static string RegFullPath = RegPath + @"\" + RegName;
        public static int TrialDays;
        public static int TrialRunTimes;
        /// <summary>
        /// Trial limits are mutable statics with defaults of 10 employees, 10 customers, 20
        /// services, 20 products, 10 gift cards and 10 reward cards; TrialDays and TrialRunTimes
        /// have no initializer and start at 0.
        /// </summary>
        public static int TrialEmployees = 10;
        public static int TrialCustomers = 10;
        public static int TrialServices = 20;
        public static int TrialProducts = 20;
        public static int TrialGiftCards = 10;
        public static int TrialRewardCards = 10;

        public static bool TrialLimitItems = true;

        public static string edcBusinessName = "";
        public static string AutoSalesEmailAddress = "";
        public static string AutoSalesEmailSentDate = "";
        public static string AutoSalesEmailTime = "";
        public static string AutoSalesEmailReport = "0";

        public static string SMS_OnlineBookingInformPhoneNo = "";    // sales representative cell#
        public static bool trialVersion = false;
        public static bool edcLicense = false;

        public static string ReloadAppointment;
        public static string SalesForCheckInEmployeeOnly;
        public static string UseDefaultEmployee;
        public static string DefaultEmployeeID;
    }
}
