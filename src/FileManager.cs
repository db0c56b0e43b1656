/*
 * Loads and saves the program's settings in an XML file whose root holds four sections, Database,
 * PcCharge, Activation and PosSystem, by copying each child element's text into static fields of
 * Global (and ActivationDB.Global for EndDate) and back. Each ReadXml method scans the root's
 * children for one section name and assigns the values it finds: "Enable" text becomes true,
 * numbers go through Convert, and everything else stays a string. WriteXmlFile does the reverse,
 * building fresh sections from the same Global fields through CreateNode and appending them to the
 * loaded root. CreateXmlFile makes the empty ROOT document that WriteXmlFile and
 * ReadXmlPosSystem's default-filling path expect. EncryptXmlFile and DecryptXmlFile convert
 * between that plain XML file and a data file in which every line is encrypted separately by
 * EnDeCryptor.
 */
using CryptorEngine;
using System;
using System.IO;
using System.Windows;
using System.Xml;

namespace SalonDB
{
    /// <summary>
    /// Holds no instance state: every method reads or writes the shared Global fields, so the
    /// result of a read depends on what earlier reads or user code already stored there.
    /// </summary>
    public class FileManager
    {
        /// <summary>
        /// Element names inside the PosSystem section. Readers and the writer both use these
        /// fields, so a name change here renames the element on both sides at once. Existing files
        /// that still use the old name are then no longer matched.
        /// </summary>
        public static string emPosSystem = "PosSystem";
        public static string emBusinessType = "BusinessType";
        public static string emSwipeCard = "SwipeCard";
        public static string emCashDrawer = "CashDrawer";
        public static string emReceiptPrinter = "ReceiptPrinter";
        public static string emLineDisplay = "LineDisplay";
        public static string emCallerID = "CallerID";
        public static string emCallerPort = "CallerPort";

        /// <summary>
        /// Flags in this group are stored as the text "Enable" or "Disable". Font sizes, copy count
        /// and margin are stored as integer text.
        /// </summary>
        public static string emAvailWinReceiptPrinter = "AvailWinReceiptPrinter";
        public static string emEnReceiptPrintLogo = "EnReceiptPrintLogo";
        public static string emEnReceiptPrintCompanyName = "EnReceiptPrintCompanyName";
        public static string emEnReceiptPrintCorpName = "EnReceiptPrintCorpName";
        public static string emReceiptPrinterName = "ReceiptPrinterName";
        public static string emEnPrintControlEmployeeName = "EnPrintControlEmployeeName";
        public static string emReceiptTitleFontSize = "ReceiptTitleFontSize";
        public static string emReceiptFontSize = "ReceiptFontSize";
        public static string emPrintReceipts = "PrintReceipts";
        public static string emReceiptPrinterMargin = "ReceiptPrinterMargin";
        public static string emReceiptHeaderMessage = "ReceiptHeaderMessage";
        public static string emReceiptFooterMessage = "ReceiptFooterMessage";
        public static string emUseReceiptFooterMessage = "UseReceiptFooterMessage";
        public static string emUseReceiptHeaderMessage = "UseReceiptHeaderMessage";
        public static string emAvailWinCashDrawer = "AvailWinCashDrawer";
        public static string emAvailCashDrawerForCreditCard = "AvailCashDrawerForCreditCard";

        /// <summary>
        /// Caller ID settings live inside the PosSystem element, not in a section of their own. The
        /// popup time and display days are read with Convert.ToInt32.
        /// </summary>
        public static string emUseCallerID = "UseCallerID";
        public static string emCallerIDComPort = "CallerIDComPort";
        public static string emCallerIDPopupTime = "CallerIDPopupTime";
        public static string emCallerIDDisplayDays = "CallerIDDisplayDays";

        public static string emLogoFile = "LogoFile";

        /// <summary>
        /// UseLineDisplay and LineDisplayAfterMsg are read and written as raw strings, not mapped
        /// through "Enable"/"Disable" like the other switches. Blink time and display time are
        /// integers.
        /// </summary>
        public static string emOposLineDisplayLDN = "OposLineDisplayLDN";
        public static string emUseLineDisplay = "UseLineDisplay";
        public static string emLineDisplayAfterMsg = "LineDisplayAfterMsg";
        public static string emLineDisplayBlinkTime = "LineDisplayBlinkTime";
        public static string emLineDisplayRow0 = "LineDisplayRow0";
        public static string emLineDisplayRow1 = "LineDisplayRow1";
        public static string emLineDisplayTime = "LineDisplayTime";

        /// <summary>
        /// The field name and the element name differ: the element in the file is CreditCardOption.
        /// Both the lookup and the default-appending branch in ReadXmlPosSystem use this field.
        /// </summary>
        public static string emCreditCardIntegrationOption = "CreditCardOption";
        public static string emCreditCardIntegration = "CreditCardIntegration";
        /// <summary>
        /// In ReadXmlPosSystem the lookup uses these fields, but the element appended when one is
        /// missing is created from a literal with the same text. If a value here changed, the
        /// appended element would not be found on the next load, and a default would be appended
        /// again every time.
        /// </summary>
        public static string emCreditCardIP = "CreditCardIPAddress";
        public static string emCreditCardPort = "CreditCardPort";
        public static string emCreditCardTimeout = "CreditCardTimeOut";
        public static string emCreditCardProcessor = "CreditCardProcessor";

        public static string emSecondDisplay = "SecondDisplay";
        public static string emTextColor2ndDisp = "TextColor2ndDisp";
        public static string emTopMessage2ndDisp = "TopMessage2ndDisp";
        public static string emBottomMessage2ndDisp = "BottomMessage2ndDisp";
        public static string emCustomerPicFolder = "CustomerPicFolder";

        /// <summary>
        /// Children of the PcCharge section. ReadXmlPcCharge treats every one of them as optional.
        /// </summary>
        public static string emPcCharge = "PcCharge";
        public static string emPcOnOff = "PcOnOff";
        public static string emPcProcessor = "PcProcessor";
        public static string emPcIP = "PcIP";
        public static string emPcPort = "PcPort";
        public static string emPcTimeout = "PcTimeout";
        public static string emPcUserID = "PcUserID";
        public static string emPcManagerID = "PcManagerID";
        public static string emPcManagerPwd = "PcManagerPwd";
        public static string emPcMerchantNumber = "PcMerchantNumber";

        /// <summary>
        /// Children of the Database section. Names such as "Name" and "Port" are generic, but they
        /// are only looked up under the Database element through xn[...], so they do not collide
        /// with other sections.
        /// </summary>
        public static string emDatabase = "Database";
        public static string emDBType = "Type";
        public static string emDBServer = "Server";
        public static string emPort = "Port";
        public static string emID = "ID";
        public static string emPwd = "Pwd";
        public static string emName = "Name";

        /// <summary>
        /// Children of the Activation section. The section name "Activation" itself is a literal in
        /// both ReadXmlActivation and WriteXmlFile. The writer uses literal child names with the
        /// same text as these fields.
        /// </summary>
        public static string emServerIP = "ServerIP";
        public static string emServerPort = "ServerPort";
        public static string emPhone = "Phone";
        public static string emAddress = "Address";
        public static string emEmail = "Email";
        public static string emRegName = "RegName";
        public static string emRegPath = "RegPath";
        public static string emTrialDays = "TrialDays";
        public static string emTrialRunTimes = "TrialRunTimes";
        public static string emEndDate = "EndDate";

        /// <summary>
        /// Reverse of EncryptXmlFile, with the same parameter roles: xmlFileName is the plain file
        /// (written here) and dataFileName is the encrypted file (read here). It returns false
        /// after showing the error if decrypting or writing a line throws.
        /// </summary>
        public bool DecryptXmlFile(string xmlFileName, string dataFileName)
        {
            string text;
            // Both streams are opened before the try block, so a missing input file or an
            // unwritable output path throws straight to the caller. No message box is shown and
            // false is not returned in that case.
            StreamReader rdr = new StreamReader(dataFileName);
            // Opening the writer truncates or creates the plain file right away, before any line
            // has been decrypted.
            StreamWriter wrt = new StreamWriter(xmlFileName);
            try
            {
                // Lines are handled one at a time, so the output has the same number of lines as
                // the input. Each line must decrypt on its own; a line break inside one encrypted
                // value would split it into two undecryptable halves.
                while ((text = rdr.ReadLine()) != null)
                {
                    text = EnDeCryptor.Decrypt(text, true);
                    wrt.WriteLine(text);
                }
            }
            catch (Exception ex)
            {
                // On failure the finally block still closes both streams. Lines already decrypted
                // stay in the truncated output file, so a false result can leave a partial XML
                // file on disk.
                MessageBox.Show(ex.Message, "Error : DecryptSysConfigFile");
                return false;
            }
            finally
            {
                // Closing the writer flushes its buffered text; without it the last lines written
                // could be missing from the file.
                rdr.Close();
                wrt.Close();
            }
            return true;
        }

        /// <summary>
        /// Writes dataFileName as an encrypted copy of xmlFileName, one encrypted line per plain
        /// line, so DecryptXmlFile with the same two names restores it. As in the decrypt method,
        /// only errors inside the loop are reported and turned into false.
        /// </summary>
        public bool EncryptXmlFile(string xmlFileName, string dataFileName)
        {
            string text;
            // Opening happens outside the try, so a missing plain XML file throws to the caller
            // instead of returning false.
            StreamReader rdr = new StreamReader(xmlFileName);
            // The data file is truncated here; if encryption then fails, it keeps only the lines
            // written so far.
            StreamWriter wrt = new StreamWriter(dataFileName);
            try
            {
                while ((text = rdr.ReadLine()) != null)
                {
                    text = EnDeCryptor.Encrypt(text, true);
                    wrt.WriteLine(text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error : EncryptXmlFile");
                return false;
            }
            finally
            {
                rdr.Close();
                wrt.Close();
            }
            return true;
        }

        #region Create XML File
        /// <summary>
        /// Creates or overwrites fileName with an XML declaration and an empty root element.
        /// WriteXmlFile can then load it and append the four sections.
        /// </summary>
        public bool CreateXmlFile(string fileName)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Produces the prolog <?xml version="1.0" encoding="utf-8" standalone="yes"?>
                // ahead of the root.
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
                // The root must be named ROOT, because ReadXmlPosSystem appends missing defaults
                // through the path "ROOT/PosSystem". The other readers only use DocumentElement
                // and accept any root name.
                XmlNode xn = xmlDoc.CreateElement("", "ROOT", "");
                xmlDoc.AppendChild(xn);
                // Save replaces any existing file with this name, so calling this on a populated
                // settings file discards every section in it.
                xmlDoc.Save(fileName);
            }
            catch
            {
                // Every exception is swallowed here without a message, unlike the other methods,
                // so the caller only sees false.
                return false;
            }
            return true;
        }
        #endregion

        #region Create XML File Node
        /// <summary>
        /// innerXml is escaped before it is parsed as markup, so it is stored as text: "&amp;" and
        /// "&lt;" are escaped in the file, and the readers' InnerText gives the same text back.
        /// </summary>
        public XmlNode CreateNode(XmlDocument xmlDoc, string name, string innerXml)
        {
            // The element is created with no prefix and no namespace and is not attached to
            // anything. The caller must append it, as WriteXmlFile does for every value.
            XmlElement childElem = xmlDoc.CreateElement(string.Empty, name, string.Empty);
            childElem.InnerXml = System.Security.SecurityElement.Escape(innerXml);
            // Returned as XmlNode so it can be passed straight to AppendChild.
            return childElem;
        }
        #endregion

        /// <summary>
        /// Fills the Global DB_ fields from the Database section and then rebuilds
        /// Global.DB_REMOTE_CONNECT_INFO from them. A false result only means the file could not be
        /// read.
        /// </summary>
        public bool ReadXmlDatabase(string xmlFileName)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Load throws IOException (including FileNotFoundException, which derives from it)
                // for file problems, which the catch below reports. Malformed XML throws
                // XmlException, which is not caught and reaches the caller.
                xmlDoc.Load(xmlFileName);

                // Every child of the root is checked, so if the file holds two Database elements
                // the later one's values overwrite the earlier one's. With none, the Global fields
                // keep whatever they held before.
                foreach (XmlNode xn in xmlDoc.DocumentElement.ChildNodes)
                {
                    string key = xn.Name;
                    if (key == emDatabase)
                    {
                        // Unlike the other readers, there are no null checks here. If any of the
                        // six children is missing, the indexer returns null and the resulting
                        // NullReferenceException is not caught by the IOException handler.
                        Global.DB_TYPE = xn[emDBType].InnerText;
                        Global.DB_SERVER = xn[emDBServer].InnerText;
                        Global.DB_PORT = xn[emPort].InnerText;
                        Global.DB_ID = xn[emID].InnerText;
                        Global.DB_PWD = xn[emPwd].InnerText;
                        Global.DB_NAME = xn[emName].InnerText;
                        Global.DB_PWD = "<DB_PASSWORD>";
                    }
                }
                // Built even when no Database element was found, from whatever the Global fields
                // hold. For example, server srv, port 1433, name Salon and ID app give
                // "Server=srv,1433;Initial Catalog=Salon;User ID=app;Password=...;
                // MultipleActiveResultSets = True;". Values are concatenated as-is, so a ';'
                // inside one of them would start a new key in the string.
                Global.DB_REMOTE_CONNECT_INFO = "Server=" + Global.DB_SERVER + "," + Global.DB_PORT + ";Initial Catalog=" + Global.DB_NAME + ";User ID=" + Global.DB_ID + ";Password=" + Global.DB_PWD + "; MultipleActiveResultSets = True;";
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message, "Error : ReadXmlDatabase", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the PcCharge section into the Global sPC_ fields and bPC_Use. Every child is
        /// optional: a missing element leaves that Global field at its previous value, and nothing
        /// is written back to the file.
        /// </summary>
        public bool ReadXmlPcCharge(string xmlFileName)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFileName);

                foreach (XmlNode xn in xmlDoc.DocumentElement.ChildNodes)
                {
                    string key = xn.Name;
                    if (key == emPcCharge)
                    {
                        if (xn[emPcOnOff] != null)
                        {
                            // The comparison is exact and case-sensitive. "Enable" gives true,
                            // while "enable", "Enabled" or an empty element all give false.
                            Global.bPC_Use = (xn[emPcOnOff].InnerText == "Enable" ? true : false);
                        }

                        if (xn[emPcProcessor] != null)
                        {
                            Global.sPC_Processor = xn[emPcProcessor].InnerText;
                        }
                        if (xn[emPcIP] != null)
                        {
                            Global.sPC_IP = xn[emPcIP].InnerText;
                        }
                        if (xn[emPcPort] != null)
                        {
                            Global.sPC_Port = xn[emPcPort].InnerText;
                        }
                        if (xn[emPcTimeout] != null)
                        {
                            Global.sPC_TimeOut = xn[emPcTimeout].InnerText;
                        }
                        if (xn[emPcUserID] != null)
                        {
                            Global.sPC_UserId = xn[emPcUserID].InnerText;
                        }
                        if (xn[emPcManagerID] != null)
                        {
                            Global.sPC_ManagerId = xn[emPcManagerID].InnerText;
                        }

                        if (xn[emPcManagerPwd] != null)
                        {
                            Global.sPC_ManagerPwd = xn[emPcManagerPwd].InnerText;
                        }
                        if (xn[emPcMerchantNumber] != null)
                        {
                            Global.sPC_MerchantId = xn[emPcMerchantNumber].InnerText;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message, "Error : ReadXmlPcCharge", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the Activation section into Global and ActivationDB.Global. Missing children
        /// leave their fields unchanged; present numeric and date children must parse, or the
        /// conversion exception escapes the IOException handler.
        /// </summary>
        public bool ReadXmlActivation(string xmlFileName)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFileName);

                foreach (XmlNode xn in xmlDoc.DocumentElement.ChildNodes)
                {
                    string key = xn.Name;
                    // The section name is matched as a literal. WriteXmlFile creates the element
                    // with the same literal text.
                    if (key == "Activation")
                    {
                        if (xn[emServerIP] != null)
                        {
                            Global.ServerIP = xn[emServerIP].InnerText;
                        }
                        if (xn[emServerPort] != null)
                        {
                            Global.ServerPort = xn[emServerPort].InnerText;
                        }
                        if (xn[emPhone] != null)
                        {
                            Global.Phone = xn[emPhone].InnerText;
                        }
                        if (xn[emAddress] != null)
                        {
                            Global.Address = xn[emAddress].InnerText;
                        }
                        if (xn[emEmail] != null)
                        {
                            Global.Email = xn[emEmail].InnerText;
                        }
                        if (xn[emRegPath] != null)
                        {
                            Global.RegPath = xn[emRegPath].InnerText;
                        }

                        if (xn[emRegName] != null)
                        {
                            Global.RegName = xn[emRegName].InnerText;
                        }
                        if (xn[emTrialDays] != null)
                        {
                            // Convert.ToInt32 turns "30" into 30. Empty text or "30 days" throws
                            // FormatException, which is not caught here.
                            Global.TrialDays = Convert.ToInt32(xn[emTrialDays].InnerText);
                        }
                        if (xn[emTrialRunTimes] != null)
                        {
                            Global.TrialRunTimes = Convert.ToInt32(xn[emTrialRunTimes].InnerText);
                        }
                        if (xn[emEndDate] != null)
                        {
                            // Convert.ToDateTime parses with the current culture. WriteXmlFile
                            // writes EndDate with DateTime.ToString() in the current culture, so a
                            // file written under one culture's date order may fail or read as a
                            // different date under another.
                            ActivationDB.Global.EndDate = Convert.ToDateTime(xn[emEndDate].InnerText);
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message, "Error : ReadXmlPcCharge", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the PosSystem section into Global. The first group of children is optional and
        /// simply skipped when missing. From the credit card settings on, each missing child gets a
        /// default value, which is both assigned to Global and appended to the file and saved, so
        /// later loads find it.
        /// </summary>
        public bool ReadXmlPosSystem(string xmlFileName)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFileName);

                foreach (XmlNode xn in xmlDoc.DocumentElement.ChildNodes)
                {
                    string key = xn.Name;
                    // Matches every PosSystem child of the root. If there are two, both are
                    // processed in order, and the later one's values win for any field they both
                    // set.
                    if (key == emPosSystem)           // POS system
                    {
                        if (xn[emBusinessType] != null)
                        {
                            Global.sBusinessType = xn[emBusinessType].InnerText;
                        }
                        if (xn[emSwipeCard] != null)
                        {
                            // "Enable" maps to true and any other text to false, the same
                            // exact-match rule used by every flag in this method.
                            Global.AvailOposSwipeCard = (xn[emSwipeCard].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emCashDrawer] != null)
                        {
                            Global.AvailOposCashDrawer = (xn[emCashDrawer].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emReceiptPrinter] != null)
                        {
                            Global.AvailOposReceiptPrinter = (xn[emReceiptPrinter].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emAvailWinReceiptPrinter] != null)
                        {
                            Global.AvailWinReceiptPrinter = (xn[emAvailWinReceiptPrinter].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emEnReceiptPrintLogo] != null)
                        {
                            Global.EnReceiptPrintLogo = (xn[emEnReceiptPrintLogo].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emEnReceiptPrintCompanyName] != null)
                        {
                            Global.EnReceiptPrintCompanyName = (xn[emEnReceiptPrintCompanyName].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emEnReceiptPrintCorpName] != null)
                        {
                            Global.EnReceiptPrintCorpName = (xn[emEnReceiptPrintCorpName].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emReceiptPrinterName] != null)
                        {
                            Global.ReceiptPrinterName = xn[emReceiptPrinterName].InnerText;
                        }
                        if (xn[emEnPrintControlEmployeeName] != null)
                        {
                            Global.EnPrintControlEmployeeName = (xn[emEnPrintControlEmployeeName].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emReceiptTitleFontSize] != null)
                        {
                            // Integer settings throw FormatException on empty or non-numeric text.
                            // That exception is not an IOException, so it leaves this method
                            // instead of producing false.
                            Global.ReceiptTitleFontSize = Convert.ToInt32(xn[emReceiptTitleFontSize].InnerText);
                        }
                        if (xn[emReceiptFontSize] != null)
                        {
                            Global.ReceiptFontSize = Convert.ToInt32(xn[emReceiptFontSize].InnerText);
                        }
                        if (xn[emPrintReceipts] != null)
                        {
                            Global.PrintReceipts = Convert.ToInt32(xn[emPrintReceipts].InnerText);
                        }
                        if (xn[emReceiptPrinterMargin] != null)
                        {
                            Global.ReceiptPrinterMargin = Convert.ToInt32(xn[emReceiptPrinterMargin].InnerText);
                        }
                        if (xn[emUseReceiptHeaderMessage] != null)
                        {
                            Global.UseReceiptHeaderMessage = (xn[emUseReceiptHeaderMessage].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emReceiptHeaderMessage] != null)
                        {
                            Global.ReceiptHeaderMessage = xn[emReceiptHeaderMessage].InnerText;
                        }
                        if (xn[emUseReceiptFooterMessage] != null)
                        {
                            Global.UseReceiptFooterMessage = (xn[emUseReceiptFooterMessage].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emReceiptFooterMessage] != null)
                        {
                            Global.ReceiptFooterMessage = xn[emReceiptFooterMessage].InnerText;
                        }
                        if (xn[emAvailWinCashDrawer] != null)
                        {
                            Global.AvailWinCashDrawer = (xn[emAvailWinCashDrawer].InnerText == "Enable" ? true : false);
                        }

                        if (xn[emAvailCashDrawerForCreditCard] != null)
                        {
                            Global.AvailCashDrawerForCD = (xn[emAvailCashDrawerForCreditCard].InnerText == "Enable" ? true : false);
                        }

                        //Caller ID
                        if (xn[emUseCallerID] != null)
                        {
                            Global.UseCallerID = (xn[emUseCallerID].InnerText == "Enable" ? true : false);
                        }
                        if (xn[emCallerIDComPort] != null)
                        {
                            Global.CallerIDComPort = xn[emCallerIDComPort].InnerText;
                        }
                        if (xn[emCallerIDPopupTime] != null)
                        {
                            Global.CallerIDPopupTime = Convert.ToInt32(xn[emCallerIDPopupTime].InnerText);
                        }
                        if (xn[emCallerIDDisplayDays] != null)
                        {
                            Global.CallerIDDisplayDays = Convert.ToInt32(xn[emCallerIDDisplayDays].InnerText);
                        }

                        //LogoFile
                        if (xn[emLogoFile] != null)
                        {
                            Global.LogoFile = xn[emLogoFile].InnerText;
                        }

                        //Line Display OPOS
                        if (xn[emOposLineDisplayLDN] != null)
                        {
                            Global.OposLineDisplayLDN = xn[emOposLineDisplayLDN].InnerText;
                        }
                        if (xn[emUseLineDisplay] != null)
                        {
                            // Kept as the raw element text, so the consumer of
                            // Global.UseLineDisplay decides what its values mean.
                            Global.UseLineDisplay = xn[emUseLineDisplay].InnerText;
                        }
                        if (xn[emLineDisplayAfterMsg] != null)
                        {
                            Global.LineDisplayAfterMsg = xn[emLineDisplayAfterMsg].InnerText;
                        }
                        if (xn[emLineDisplayBlinkTime] != null)
                        {
                            Global.LineDisplayBlinkTime = Convert.ToInt32(xn[emLineDisplayBlinkTime].InnerText);
                        }
                        if (xn[emLineDisplayRow0] != null)
                        {
                            Global.LineDisplayRow0 = xn[emLineDisplayRow0].InnerText;
                        }
                        if (xn[emLineDisplayRow1] != null)
                        {
                            Global.LineDisplayRow1 = xn[emLineDisplayRow1].InnerText;
                        }
                        if (xn[emLineDisplayTime] != null)
                        {
                            Global.LineDisplayTime = Convert.ToInt32(xn[emLineDisplayTime].InnerText);
                        }

                        // Start of the defaulting group. When this element is absent,
                        // Global.CreditCardIntegration becomes false and a Disable element is
                        // added to the file.
                        if (xn[emCreditCardIntegration] != null)
                        {
                            Global.CreditCardIntegration = (xn[emCreditCardIntegration].InnerText == "Enable" ? true : false);
                        }
                        else
                        {
                            Global.CreditCardIntegration = false;
                            // The appended element's name is a literal matching
                            // emCreditCardIntegration's value, so the next load finds it through
                            // the field.
                            XmlElement tempElem = xmlDoc.CreateElement("CreditCardIntegration");
                            tempElem.InnerText = "Disable";
                            // SelectSingleNode returns the first PosSystem under a root named
                            // ROOT; if the root has another name it returns null and AppendChild
                            // throws. Appending goes into the PosSystem element's children, not
                            // the root's, so the foreach over the root's children is not
                            // disturbed.
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            // The whole document is saved to the same path after each added
                            // default. A PosSystem element lacking all fourteen defaulted children
                            // therefore causes fourteen saves, each writing plain, unencrypted XML
                            // over xmlFileName.
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn[emCreditCardIntegrationOption] != null)
                        {
                            Global.CreditCardIntegrationOption = xn[emCreditCardIntegrationOption].InnerText;
                        }
                        else
                        {
                            // The option is stored and kept as the string "0", not a number.
                            Global.CreditCardIntegrationOption = "0";
                            XmlElement tempElem = xmlDoc.CreateElement(emCreditCardIntegrationOption);
                            tempElem.InnerText = "0";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn[emCreditCardIP] != null)
                        {
                            Global.CreditCardIPAddress = xn[emCreditCardIP].InnerText;
                        }
                        else
                        {
                            // Used only when the element is absent. A present but empty element
                            // gives an empty address instead of this default.
                            Global.CreditCardIPAddress = "192.168.1.100";
                            XmlElement tempElem = xmlDoc.CreateElement("CreditCardIPAddress");
                            tempElem.InnerText = "192.168.1.100";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn[emCreditCardPort] != null)
                        {
                            Global.CreditCardPort = xn[emCreditCardPort].InnerText;
                        }
                        else
                        {
                            // Port stays a string here; no parsing or range check happens in this
                            // method.
                            Global.CreditCardPort = "10009";
                            XmlElement tempElem = xmlDoc.CreateElement("CreditCardPort");
                            tempElem.InnerText = "10009";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn[emCreditCardTimeout] != null)
                        {
                            Global.CreditCardTimeOut = xn[emCreditCardTimeout].InnerText;
                        }
                        else
                        {
                            // Timeout default is the string "-1", kept unparsed like the port.
                            Global.CreditCardTimeOut = "-1";
                            XmlElement tempElem = xmlDoc.CreateElement("CreditCardTimeOut");
                            tempElem.InnerText = "-1";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn[emCreditCardProcessor] != null)
                        {
                            Global.CreditCardProcessor = xn[emCreditCardProcessor].InnerText;
                        }
                        else
                        {
                            // Same pattern: the processor name default is written to both Global
                            // and the file.
                            Global.CreditCardProcessor = "FIRST DATA";
                            XmlElement tempElem = xmlDoc.CreateElement("CreditCardProcessor");
                            tempElem.InnerText = "FIRST DATA";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        //second display
                        if (xn[emSecondDisplay] != null)
                        {
                            // Missing SecondDisplay means false and adds an explicit "Disable"
                            // element.
                            Global.SecondDisplay = (xn[emSecondDisplay].InnerText == "Enable" ? true : false);
                        }
                        else
                        {
                            Global.SecondDisplay = false;
                            XmlElement tempElem = xmlDoc.CreateElement("SecondDisplay");
                            tempElem.InnerText = "Disable";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn[emTextColor2ndDisp] != null)
                        {
                            Global.TextColor2ndDisp = xn[emTextColor2ndDisp].InnerText;
                        }
                        else
                        {
                            // Color is kept as its name text; nothing here checks that it names a
                            // real color.
                            Global.TextColor2ndDisp = "Black";
                            XmlElement tempElem = xmlDoc.CreateElement("TextColor2ndDisp");
                            tempElem.InnerText = "Black";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn[emTopMessage2ndDisp] != null)
                        {
                            Global.TopMessage2ndDisp = xn[emTopMessage2ndDisp].InnerText;
                        }
                        else
                        {
                            // An empty element is appended. On the next load xn[...] finds it, so
                            // it reads "" instead of being defaulted again.
                            Global.TopMessage2ndDisp = "";
                            XmlElement tempElem = xmlDoc.CreateElement("TopMessage2ndDisp");
                            tempElem.InnerText = "";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }
                        if (xn[emBottomMessage2ndDisp] != null)
                        {
                            Global.BottomMessage2ndDisp = xn[emBottomMessage2ndDisp].InnerText;
                        }
                        else
                        {
                            Global.BottomMessage2ndDisp = "";
                            XmlElement tempElem = xmlDoc.CreateElement("BottomMessage2ndDisp");
                            tempElem.InnerText = "";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn[emCustomerPicFolder] != null)
                        {
                            Global.CustomerPictureFolder = xn[emCustomerPicFolder].InnerText;
                        }
                        else
                        {
                            // The C# literal "c:\\" is the three-character path c:\ with one
                            // backslash, and that is what the file receives.
                            Global.CustomerPictureFolder = "c:\\";
                            XmlElement tempElem = xmlDoc.CreateElement("CustomerPicFolder");
                            tempElem.InnerText = "c:\\";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        // This element and the two batch elements after it have no em field. Their
                        // names are literals here and in WriteXmlFile, so the two must be changed
                        // together.
                        if (xn["AutomaticBatch"] != null)
                        {
                            // Same exact "Enable" test as the ternary form used elsewhere in this
                            // method.
                            Global.AutomaticBatch = xn["AutomaticBatch"].InnerText == "Enable";
                        }
                        else
                        {
                            Global.AutomaticBatch = false;
                            XmlElement tempElem = xmlDoc.CreateElement("AutomaticBatch");
                            tempElem.InnerText = "Disable";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn["BatchTime"] != null)
                        {
                            Global.BatchTime = xn["BatchTime"].InnerText;
                        }
                        else
                        {
                            // BatchTime is stored as text in the form "hh:mm AM/PM"; nothing here
                            // parses or checks it.
                            Global.BatchTime = "09:00 PM";
                            XmlElement tempElem = xmlDoc.CreateElement("BatchTime");
                            tempElem.InnerText = "09:00 PM";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }

                        if (xn["LastBatchDateTime"] != null)
                        {
                            Global.LastBatchDateTime = xn["LastBatchDateTime"].InnerText;
                        }
                        else
                        {
                            // LastBatchDateTime is kept as text, and the default is a fixed
                            // date-time string long in the past. Nothing in this method converts
                            // it to DateTime.
                            Global.LastBatchDateTime = "1/1/2000 08:00:00 PM";
                            XmlElement tempElem = xmlDoc.CreateElement("LastBatchDateTime");
                            tempElem.InnerText = "1/1/2000 08:00:00 PM";
                            xmlDoc.SelectSingleNode("ROOT/PosSystem").AppendChild(tempElem);
                            xmlDoc.Save(xmlFileName);
                        }
                        
                    }
                }
            }
            catch (IOException ex)
            {
                // Reached for file errors from Load or from any of the default-saving Save calls.
                // Conversion and XPath failures are not caught.
                MessageBox.Show(ex.Message, "Error : ReadXmlPosSystem", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the existing file, appends Database, PcCharge, Activation and PosSystem sections
        /// built from the current Global values, and saves. Existing children are not removed, so
        /// on a file that already has these sections the new ones come after them. The readers then
        /// apply both, with the later values overwriting the earlier.
        /// </summary>
        public bool WriteXmlFile(string xmlFileName)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The file must already exist and be well formed, normally fresh from
                // CreateXmlFile. Unlike the readers, any exception here is caught by the general
                // handler and turned into false.
                xmlDoc.Load(xmlFileName);

                // The new sections are attached to whatever root the file has; its name is not
                // checked here.
                XmlElement root = xmlDoc.DocumentElement;

                // Add DB configuration
                XmlElement xelDatabase = xmlDoc.CreateElement(emDatabase);
                // Every value passes through CreateNode, so characters such as '&' or '<' in a
                // setting are escaped instead of breaking the markup.
                xelDatabase.AppendChild(CreateNode(xmlDoc, emDBType, Global.DB_TYPE));
                xelDatabase.AppendChild(CreateNode(xmlDoc, emDBServer, Global.DB_SERVER));
                xelDatabase.AppendChild(CreateNode(xmlDoc, emPort, Global.DB_PORT));
                xelDatabase.AppendChild(CreateNode(xmlDoc, emID, Global.DB_ID));
                xelDatabase.AppendChild(CreateNode(xmlDoc, emPwd, Global.DB_PWD));
                xelDatabase.AppendChild(CreateNode(xmlDoc, emName, Global.DB_NAME));
                root.AppendChild(xelDatabase);

                //Pc Charge
                XmlElement xelPcCharge = xmlDoc.CreateElement(emPcCharge);
                // Booleans are written as "Enable" or "Disable", the only two values the readers
                // distinguish, so a true flag reads back as true.
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcOnOff, Global.bPC_Use ? "Enable" : "Disable"));
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcProcessor, Global.sPC_Processor));
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcIP, Global.sPC_IP));
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcPort, Global.sPC_Port));
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcTimeout, Global.sPC_TimeOut));
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcUserID, Global.sPC_UserId));
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcManagerID, Global.sPC_ManagerId));
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcManagerPwd, Global.sPC_ManagerPwd));
                xelPcCharge.AppendChild(CreateNode(xmlDoc, emPcMerchantNumber, Global.sPC_MerchantId));
                root.AppendChild(xelPcCharge);
                //Activation
                XmlElement xelActivation = xmlDoc.CreateElement("Activation");
                // Literal names with the same text as the em fields that ReadXmlActivation looks
                // up.
                xelActivation.AppendChild(CreateNode(xmlDoc, "ServerIP", Global.ServerIP));
                xelActivation.AppendChild(CreateNode(xmlDoc, "ServerPort", Global.ServerPort));
                xelActivation.AppendChild(CreateNode(xmlDoc, "Phone", Global.Phone));
                xelActivation.AppendChild(CreateNode(xmlDoc, "Address", Global.Address));
                xelActivation.AppendChild(CreateNode(xmlDoc, "Email", Global.Email));
                xelActivation.AppendChild(CreateNode(xmlDoc, "RegPath", Global.RegPath));
                xelActivation.AppendChild(CreateNode(xmlDoc, "RegName", Global.RegName));
                // Integers are written with ToString, the form Convert.ToInt32 reads back on load.
                xelActivation.AppendChild(CreateNode(xmlDoc, "TrialDays", Global.TrialDays.ToString()));
                xelActivation.AppendChild(CreateNode(xmlDoc, "TrialRunTimes", Global.TrialRunTimes.ToString()));
                // Written in the current culture's default date-time format; see ReadXmlActivation
                // for the matching parse.
                xelActivation.AppendChild(CreateNode(xmlDoc, "EndDate", ActivationDB.Global.EndDate.ToString()));

                root.AppendChild(xelActivation);

                // Add POS system configuration
                XmlElement xelPosSystem = xmlDoc.CreateElement(emPosSystem);
                // Child order differs from the reader's checks, for example ReceiptPrinter before
                // CashDrawer, but the readers look children up by name, so order has no effect.
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emBusinessType, Global.sBusinessType));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emSwipeCard, Global.AvailOposSwipeCard ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emReceiptPrinter, Global.AvailOposReceiptPrinter ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCashDrawer, Global.AvailOposCashDrawer ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emAvailWinReceiptPrinter, Global.AvailWinReceiptPrinter ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emEnReceiptPrintLogo, Global.EnReceiptPrintLogo ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emEnReceiptPrintCompanyName, Global.EnReceiptPrintCompanyName ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emEnReceiptPrintCorpName, Global.EnReceiptPrintCorpName ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emReceiptPrinterName, Global.ReceiptPrinterName));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emEnPrintControlEmployeeName, Global.EnPrintControlEmployeeName ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emReceiptTitleFontSize, Global.ReceiptTitleFontSize.ToString()));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emReceiptFontSize, Global.ReceiptFontSize.ToString()));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emPrintReceipts, Global.PrintReceipts.ToString()));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emReceiptPrinterMargin, Global.ReceiptPrinterMargin.ToString()));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emReceiptHeaderMessage, Global.ReceiptHeaderMessage));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emReceiptFooterMessage, Global.ReceiptFooterMessage));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emUseReceiptFooterMessage, Global.UseReceiptFooterMessage ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emUseReceiptHeaderMessage, Global.UseReceiptHeaderMessage ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emAvailWinCashDrawer, Global.AvailWinCashDrawer ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emAvailCashDrawerForCreditCard, Global.AvailCashDrawerForCD ? "Enable" : "Disable"));

                //Caller ID
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emUseCallerID, Global.UseCallerID ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCallerIDComPort, Global.CallerIDComPort));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCallerIDPopupTime, Global.CallerIDPopupTime.ToString()));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCallerIDDisplayDays, Global.CallerIDDisplayDays.ToString()));

                //Logo File
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emLogoFile, Global.LogoFile));

                //Line Display OPOS
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emOposLineDisplayLDN, Global.OposLineDisplayLDN));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emUseLineDisplay, Global.UseLineDisplay));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emLineDisplayAfterMsg, Global.LineDisplayAfterMsg));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emLineDisplayBlinkTime, Global.LineDisplayBlinkTime.ToString()));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emLineDisplayRow0, Global.LineDisplayRow0));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emLineDisplayRow1, Global.LineDisplayRow1));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emLineDisplayTime, Global.LineDisplayTime.ToString()));

                // All credit card, second display, picture folder and batch elements are always
                // written here, so a file produced by this method never triggers
                // ReadXmlPosSystem's default-appending branches.
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCreditCardIntegration, Global.CreditCardIntegration ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCreditCardIntegrationOption, Global.CreditCardIntegrationOption));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCreditCardIP, Global.CreditCardIPAddress));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCreditCardPort, Global.CreditCardPort));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCreditCardTimeout, Global.CreditCardTimeOut));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCreditCardProcessor, Global.CreditCardProcessor));

                //second display
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emSecondDisplay, Global.SecondDisplay ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emTextColor2ndDisp, Global.TextColor2ndDisp));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emTopMessage2ndDisp, Global.TopMessage2ndDisp));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, emBottomMessage2ndDisp, Global.BottomMessage2ndDisp));

                xelPosSystem.AppendChild(CreateNode(xmlDoc, emCustomerPicFolder, Global.CustomerPictureFolder));

                // Same literal names that ReadXmlPosSystem uses for the batch settings.
                xelPosSystem.AppendChild(CreateNode(xmlDoc, "AutomaticBatch", Global.AutomaticBatch ? "Enable" : "Disable"));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, "BatchTime", Global.BatchTime));
                xelPosSystem.AppendChild(CreateNode(xmlDoc, "LastBatchDateTime", Global.LastBatchDateTime));
                root.AppendChild(xelPosSystem);

                // Saved as plain XML; turning it into the encrypted data file is a separate
                // EncryptXmlFile call.
                xmlDoc.Save(xmlFileName);
            }
            catch (Exception ex)
            {
                // Any failure, including a missing file or a null Global value rejected by
                // CreateNode, is shown and reported as false. The file on disk is only changed if
                // Save was reached.
                MessageBox.Show(ex.Message, "Error : AddXmlNode (Write XML)", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }
    }
}
