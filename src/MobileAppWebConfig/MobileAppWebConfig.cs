/*
 * Plugs into the host through ITadbirPluginInterface. It either opens the web-service settings
 * form or sends a JSON notification about an approved customer or a newly created tour. The
 * constructor builds a SQL Server connection from the workspace connection string and reads the
 * current FPId. ExecuteCommand first parses bracketed context values from its parameter string
 * into _Type, _IPAddress and _PortNumber. For a notification command it then loads the record name
 * for the given id, fills a params object and calls the matching send method. Each send method
 * builds the URL from those fields through CheckRequestConfiguration, POSTs the params and reports
 * the outcome in a message box.
 */
using System;
using System.Text;
using SPPC.CPConverter;
using System.Windows.Forms;
using DotNetPluginCommon;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Serialization;
using System.Net;
using Newtonsoft.Json;
using System.IO;
using MobileAppWebConfig.Models;

namespace MobileAppWebConfig
{
    public class MobileAppWebConfig : ITadbirPluginInterface
    {
        #region Constants

        /// <summary>
        /// Both are set once in the constructor; every lookup query runs on this connection and is
        /// limited to this FPId.
        /// </summary>
        private readonly int currentFPId;
        private readonly SqlConnection sqlConnection;

        /// <summary>
        /// Command indexes passed in by the host: COMMAND_NOTHING is the only index for which
        /// ExecuteAbout shows the about form, COMMAND_CONFIG opens the settings form, and the two
        /// larger values trigger notifications.
        /// </summary>
        private const int COMMAND_NOTHING = -1;
        private const int COMMAND_CONFIG = 0;
        private const int COMMAND_CUSTOMER_IS_AVAILABLE_NOTIFICATION = 1000;
        private const int COMMAND_NEW_TOUR_NOTIFICATION = 2000;

        public static Guid pluginGuid = new Guid("{05AC7B16-1661-43BE-8064-D4ABFD583272}");

        #endregion

        #region Fields

        /// <summary>
        /// Copied from the last ExecuteCommand parameter string, and null when a name is absent;
        /// _Type holds the scheme index as text, such as "0" for Http.
        /// </summary>
        private string _Type;
        private string _IPAddress;
        private string _PortNumber;

        /// <summary>
        /// Built in ExecuteCommand and read by the send method called right after, so a send method
        /// must not run before its params are set.
        /// </summary>
        private ApprovedCustomerParams approvedCustomerParams;
        private CreatedTourParams createdTourParams;

        #endregion

        #region Constructor

        public MobileAppWebConfig()
        {
            StringBuilder builder = new StringBuilder(256);
            TadbirAPI.GetWorkspaceConnectionStr(builder);

            // SqlConnection rejects the Provider keyword that OLE DB connection strings carry, so
            // this exact segment is cut out; a provider part written any other way would remain
            // and make this constructor throw.
            sqlConnection = new SqlConnection(builder.ToString().Replace("Provider=SQLOLEDB;", ""));
            currentFPId = TadbirAPI.GetCurrentFPId();
        }

        #endregion

        #region ITadbirPluginInterface Members

        public string GetPluginDescription()
        {
            return "تنظیمات لازم برای آی پی آدرس و شماره پورت وب سرویس اندروید";
        }

        public string GetPluginName()
        {
            return "پیکربندی وب سرویس اندروید";
        }

        public Guid GetPluginGuid()
        {
            return MobileAppWebConfig.pluginGuid;
        }

        public bool DisplaysAbout(int nCommandIndex)
        {
            return true;
        }

        public bool DisplaysConfig(int nCommandIndex)
        {
            return true;
        }

        public bool ExecuteAbout(int nCommandIndex)
        {
            if (nCommandIndex == COMMAND_NOTHING)
            {
                using (PluginAboutForm frmAbout = new PluginAboutForm(this))
                    frmAbout.ShowDialog();

                return true;
            }
            return false;
        }

        public bool QueryCommand(int nCommandIndex, out string strCommandText, out string strCommandDesc)
        {
            // The out parameters get empty text first, so unknown indexes return false with
            // defined values.
            strCommandDesc = strCommandText = "";
            switch (nCommandIndex)
            {
                case COMMAND_CONFIG:
                    strCommandDesc = strCommandText = "تنظیمات لازم برای آی پی آدرس و شماره پورت";
                    return true;
            }
            return false;
        }

        public bool ExecuteCommand(int nCommandIndex, string strParamater)
        {
            // Read for every command: the settings form receives these values, and the
            // notification path needs them to build the URL.
            _Type = Util.FindContextString("Type", strParamater);
            _IPAddress = Util.FindContextString("IPAddress", strParamater);
            _PortNumber = Util.FindContextString("PortNumber", strParamater);

            switch (nCommandIndex)
            {
                case COMMAND_CONFIG:
                    MobileWebConfig();
                    return true;

                case COMMAND_CUSTOMER_IS_AVAILABLE_NOTIFICATION:
                    // Tokens come from a "$"-separated list, so "a$b" yields ["a","b"] and an
                    // absent Token gives an empty list; a missing or non-numeric CustomerId makes
                    // int.Parse throw.
                    approvedCustomerParams = new ApprovedCustomerParams()
                    {
                        Tokens = Util.StringArrayOccurrences(Util.FindContextString("Token", strParamater), "$"),
                        CustomerId = int.Parse(Util.FindContextString("CustomerId", strParamater))
                    };
                    var query = string.Format(
                        "SELECT * FROM __Customer__ WHERE Id = {0} AND FPId = {1}",
                        approvedCustomerParams.CustomerId,
                        currentFPId);

                    // Only the first matching row is used; when none matches, nothing is sent and
                    // the command still returns true.
                    var row = GetFirst(GetQueryResults(sqlConnection, query));
                    if (row != null)
                    {
                        approvedCustomerParams.CustomerName = row["Name"].ToString();
                        SendApprovedCustomerNotification();
                    }

                    return true;

                case COMMAND_NEW_TOUR_NOTIFICATION:
                    createdTourParams = new CreatedTourParams()
                    {
                        Tokens = Util.StringArrayOccurrences(Util.FindContextString("Token", strParamater), "$"),
                        TourId = int.Parse(Util.FindContextString("TourId", strParamater))
                    };
                    // Same lookup as the customer case, run against the tour table, with the name
                    // taken from its Name column.
                    query = string.Format(
                        "SELECT * FROM UD__DIST__TOUR__ WHERE Id = {0} AND FPId = {1}",
                        createdTourParams.TourId,
                        currentFPId);

                    row = GetFirst(GetQueryResults(sqlConnection, query));
                    if (row != null)
                    {
                        createdTourParams.TourName = row["Name"].ToString();
                        SendCreatedTourNotification();
                    }

                    return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the settings form for any index and always reports success, keeping the context
        /// fields from the last ExecuteCommand.
        /// </summary>
        public bool ExecuteConfig(int nCommandIndex)
        {
            MobileWebConfig();
            return true;
        }

        public string GetAPIVersion()
        {
            return "10.0.0.0";
        }

        public bool GetDebugMode()
        {
            return true;
        }

        /// <summary>
        /// The outputs name the read right on the mobile web config form; the method returns false
        /// for every command and query index.
        /// </summary>
        public bool QueryRequiredPermissions(int nCommandIndex, int nQueryIndex, out TadbirSubsystem nSys, out TadbirForm nForm, out TadbirRight nPermissions)
        {
            nSys = TadbirSubsystem.TS_SubSys_Extra_Fundamental;
            nForm = TadbirForm.TF_Ext_MobileAppWebConfig;
            nPermissions = TadbirRight.TR_Perm_Read;

            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Passes the current context values to the form and copies the form's properties back only
        /// when ShowDialog returns OK; otherwise the fields keep their earlier values and false is
        /// returned.
        /// </summary>
        private bool MobileWebConfig()
        {
            using (MainForm mainForm = new MainForm())
            {

                mainForm.Type = _Type;
                mainForm.IPAddress = _IPAddress;
                mainForm.PortNumber = _PortNumber;

                if (mainForm.ShowDialog() == DialogResult.OK)
                {
                    _Type = mainForm.Type;
                    _IPAddress = mainForm.IPAddress;
                    _PortNumber = mainForm.PortNumber;

                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Produces an XML string for the params' runtime type with XmlSerializer; the send methods
        /// use JSON instead.
        /// </summary>
        private string SerializeObject(ApprovedCustomerParams approvedCustomerParams)
        {
            XmlSerializer serializer = new XmlSerializer(approvedCustomerParams.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, approvedCustomerParams);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Builds the request from the context fields: _Type "1", port "8080" and route
        /// "approvedCustomer" give an Https URL with the stored address, port 8080 and path
        /// /api/notification/approvedCustomer.
        /// </summary>
        private HttpWebRequest CheckRequestConfiguration(
            string route,
            RequestMethod requestMethod)
        {
            // Only "0" selects Http; any other number selects Https, and a null or non-numeric
            // _Type makes int.Parse throw.
            var type = int.Parse(_Type) == 0 ? "Http" : "Https";
            string url = type + "://" + _IPAddress + ":" + _PortNumber + "/api/notification/" + route;

            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = requestMethod.Method;
            // Milliseconds; the limit applies both to getting the request stream and to waiting
            // for the response.
            request.Timeout = 5000;

            return request;
        }

        protected void SendApprovedCustomerNotification()
        {
            // With an empty token list, an error box is shown and no request is made.
            if (approvedCustomerParams.Tokens.Count == 0)
            {
                TadbirMessageBox.Show(null, "اطلاعات کاربر ایجاد کننده برای ارسال پیام تایید، یافت نشد", "خطا", MessageBoxButtons.OK, null);
                return;
            }

            HttpWebRequest request = CheckRequestConfiguration(
                route: "approvedCustomer",
                requestMethod: RequestMethod.POST);

            string json = JsonConvert.SerializeObject(approvedCustomerParams, Formatting.Indented);

            byte[] buffer = Encoding.UTF8.GetBytes(json);
            // ContentLength must be the UTF-8 byte count, set before the request stream is opened;
            // with non-ASCII names it is larger than the character count of json.
            request.ContentLength = buffer.Length;

            try
            {
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(buffer, 0, buffer.Length);

                    // The response is requested only after the whole body is written; its content
                    // is read and discarded, and the success box appears only for status 200.
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8, true))
                            {
                                sr.ReadToEnd();
                                TadbirMessageBox.Show(null, "پیغام تایید خریدار به کاربر ایجاد کننده ارسال شد", "نتیجه", MessageBoxButtons.OK, null);
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                // e.Response is null when no server answered, such as on a timeout; then only the
                // error box is shown, otherwise the status and body also go to the console. Other
                // exception types are not caught here.
                using (WebResponse response = e.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    if (httpResponse != null)
                    {
                        Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                        using (Stream data = response.GetResponseStream())
                        using (var reader = new StreamReader(data))
                        {
                            string text = reader.ReadToEnd();
                            Console.WriteLine(text);
                        }
                    }

                    TadbirMessageBox.Show(null, "عدم برقراری ارتباط با سرور، پیغام تایید خریدار به کاربر ایجاد کننده ارسال نشد", "خطا", MessageBoxButtons.OK, null);
                    return;
                }
            }
        }

        /// <summary>
        /// Same flow as SendApprovedCustomerNotification, posting createdTourParams to the
        /// createdTour route with its own messages.
        /// </summary>
        protected void SendCreatedTourNotification()
        {
            if (createdTourParams.Tokens.Count == 0)
            {
                TadbirMessageBox.Show(null, "اطلاعات کاربر ایجاد کننده برای ارسال پیام، یافت نشد", "خطا", MessageBoxButtons.OK, null);
                return;
            }

            HttpWebRequest request = CheckRequestConfiguration(
                route: "createdTour",
                requestMethod: RequestMethod.POST);

            string json = JsonConvert.SerializeObject(createdTourParams, Formatting.Indented);

            byte[] buffer = Encoding.UTF8.GetBytes(json);
            request.ContentLength = buffer.Length;

            try
            {
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(buffer, 0, buffer.Length);

                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8, true))
                            {
                                sr.ReadToEnd();
                                TadbirMessageBox.Show(null, "پیغام اختصاص بازار به واسطه فروش مورد نظر ارسال شد", "نتیجه", MessageBoxButtons.OK, null);
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                using (WebResponse response = e.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    if (httpResponse != null)
                    {
                        Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                        using (Stream data = response.GetResponseStream())
                        using (var reader = new StreamReader(data))
                        {
                            string text = reader.ReadToEnd();
                            Console.WriteLine(text);
                        }
                    }

                    TadbirMessageBox.Show(null, "عدم برقراری ارتباط با سرور، پیغام اختصاص بازار به واسطه فروش مورد نظر ارسال نشد", "خطا", MessageBoxButtons.OK, null);
                    return;
                }
            }
        }

        /// <summary>
        /// Fill opens the shared connection when it is closed and closes it again, so callers need
        /// not manage its state; the table's rows are returned.
        /// </summary>
        protected DataRowCollection GetQueryResults(SqlConnection connection, string query)
        {
            using (SqlDataAdapter dataAdapter = new SqlDataAdapter(query, connection))
            {
                using (DataTable dataTable = new DataTable())
                {
                    dataAdapter.Fill(dataTable);

                    return dataTable.Rows;
                }
            }
        }

        /// <summary>
        /// Returns null for an empty collection, and both command cases check for that before
        /// reading Name.
        /// </summary>
        protected DataRow GetFirst(DataRowCollection rows)
        {
            if (rows.Count > 0)
            {
                return rows[0];
            }

            return null;
        }

        #endregion

        #region Nested Classes

        /// <summary>
        /// Wraps an HTTP verb string; because the constructor is private, instances come only from
        /// the static properties, and each call returns a new object.
        /// </summary>
        public class RequestMethod
        {
            private RequestMethod(string method)
            {
                this.Method = method;
            }

            #region Properties

            public string Method { get; set; }

            #endregion

            #region Static Method

            public static RequestMethod GET
            {
                get { return new RequestMethod("GET"); }
            }
            public static RequestMethod HEAD
            {
                get { return new RequestMethod("HEAD"); }
            }
            public static RequestMethod POST
            {
                get { return new RequestMethod("POST"); }
            }
            public static RequestMethod PUT
            {
                get { return new RequestMethod("PUT"); }
            }
            public static RequestMethod DELETE
            {
                get { return new RequestMethod("DELETE"); }
            }
            public static RequestMethod CONNECT
            {
                get { return new RequestMethod("CONNECT"); }
            }
            public static RequestMethod OPTIONS
            {
                get { return new RequestMethod("OPTIONS"); }
            }
            public static RequestMethod TRACE
            {
                get { return new RequestMethod("TRACE"); }
            }

            #endregion
        }

        #endregion
    }
}
