using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

using log4net;

namespace Siemens.Automation.PMC.Protocols.Http
{
    /// <summary>
    /// The HttpRequestDispatcher provides a simple wrapper for the access to devices via HTTP.
    /// It includes basic functionality like sending a HTTP request, login etc.
    ///
    /// This class guarantees that HTTP requests are only sent in a serialized manner. For the HTTP
    /// access to a device, there is one HttpRequestDispatcher object at a time, and the instances are
    /// identified by the IP addresses of the devices.
    /// </summary>
    internal class HttpRequestDispatcher : IDisposable
    {
        /// <summary>
        /// Provides a reference counter, so that the request dispatcher instance can
        /// be released when not used anymore
        /// </summary>
        private class DispatcherInstance
        {
            /// <summary>
            /// Gets/sets the request dispatcher instance
            /// </summary>
            public HttpRequestDispatcher Dispatcher { get; set; }

            /// <summary>
            /// Gets/sets the reference counter
            /// </summary>
            public int RefferenceCounter { get; set; }

            /// <summary>
            /// Gets/sets the release time
            /// </summary>
            public DateTime ReleaseTime { get; set; }
        }

        #region Private Members

        /// <summary>
        /// Reference to global logging object
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Contains the one instance of a request dispatcher for each IP address of 
        /// a device.
        /// </summary>
        private static readonly IDictionary<string, DispatcherInstance> s_Dispatchers = new Dictionary<string, DispatcherInstance>();

        /// <summary>
        /// Contains the session information (cookie) of the current HTTP session.
        /// </summary>
        private CookieContainer m_CookieContainer;

        /// <summary>
        /// Contains the IP address of the device to be accessed.
        /// </summary>
        private readonly string m_IPAddress;

        /// <summary>
        /// Contains the login password.
        /// </summary>
        private string m_Password;

        /// <summary>
        /// Contains the timeout value of the request.
        /// </summary>
        private readonly int m_RequestTimeout;

        #endregion

        /// <summary>
        /// Flag that indicates whether the device has already been connected.
        /// </summary>
        internal bool Connected { get; private set; }

        /// <summary>
        /// Flag that indicates whether the login at the device has been performed.
        /// </summary>
        internal bool LoggedIn { get; private set; }
        
        /// <summary>
        /// Flag that indicates whether the device is password protected.
        /// </summary>
        internal bool PasswordProtected { get; private set; }

        /// <summary>
        /// Gets the serial number of the device that has been accessed.
        /// </summary>
        internal string SerialNumber { get; private set; }

        /// <summary>
        /// Gets the authorization header information to be set in following requests.
        /// </summary>
        private string Authorization
        {
            get
            {
                return this.PasswordProtected
                    ? "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Concat(this.SerialNumber, ":", this.m_Password)))
                    : "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Concat(this.SerialNumber, ":")));
            }
        }

        #region Public Method

        /// <summary>
        /// Retrieves the HTTP request dispatcher for a certain IP address. The HTTP access
        /// to a device is serialized by intention. To get the dispatcher the passwort needed
        /// to login at the device can be specified.
        /// </summary>
        /// <param name="address">IP address of the device to be accessed</param>
        /// <param name="password">password used to login at the device</param>
        /// <param name="timeout">timeout value for a HTTP request</param>
        /// <returns>the HTTP request dispatcher instance</returns>
        internal static HttpRequestDispatcher Create(string address, string password, int timeout = 2000)
        {
            lock (s_Dispatchers)
            {
                if (s_Dispatchers.Keys.Contains(address))
                {
                    DispatcherInstance dispatcherInstance = s_Dispatchers[address];
                    ++dispatcherInstance.RefferenceCounter;
                    dispatcherInstance.Dispatcher.SetPassword(password);

                    return dispatcherInstance.Dispatcher;
                }

                s_Dispatchers.Add(address, new DispatcherInstance
                {
                    Dispatcher = new HttpRequestDispatcher(address, password, timeout), 
                    RefferenceCounter = 1
                });

                return s_Dispatchers[address].Dispatcher;
            }
        }

        /// <summary>
        /// When the request dispatcher for a certain IP address is not needed any more
        /// the dispatcher instance can be released. This is the only option to cleanup
        /// the device.
        /// </summary>
        /// <param name="address">IP address of the device to be released</param>
        internal static void Release(string address)
        {
            lock (s_Dispatchers)
            {
                if (s_Dispatchers.Keys.Contains(address))
                {
                    DispatcherInstance dispatcherInstance = s_Dispatchers[address];
                    --dispatcherInstance.RefferenceCounter;

                    if (dispatcherInstance.RefferenceCounter <= 0)
                    {
                        s_Dispatchers.Remove(address);
                    }
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Create a new request dispatcher instance.
        /// </summary>
        /// <param name="ipAddress">IP address of the device to be accessed</param>
        /// <param name="password">password used to login at the device</param>
        /// <param name="requestTimeout">timeout value for a HTTP request</param>
        private HttpRequestDispatcher(string ipAddress, string password, int requestTimeout)
        {
            this.m_RequestTimeout = requestTimeout;
            this.LoggedIn = false;
            this.Connected = false;
            this.m_IPAddress = ipAddress;
            this.m_Password = password;
        }

        /// <summary>
        /// When a password has already been specified for the login at the
        /// device it can be changed with the request.
        /// </summary>
        /// <param name="password">password used to login at the device</param>
        internal void SetPassword(string password)
        {
            if (!string.IsNullOrEmpty(this.m_Password) && !this.m_Password.Equals(password))
            {
                this.LoggedIn = false;
            }

            if (!string.IsNullOrEmpty(password))
            {
                this.m_Password = password;
            }
        }

        /// <summary>
        /// HTTP connection to device. Establishes session with device
        /// and performs login, when a password is to be specified to get 
        /// the access to the device.
        /// </summary>
        /// <returns>Sucessful establishment of session with device</returns>
        internal bool Connect()
        {   
            if (this.Connected && this.LoggedIn)
            {
                return true;
            }

            if (!this.GetStartParams())
            {
                return false;
            }

            if (!string.IsNullOrEmpty(this.m_Password) && !this.LoggedIn)
            {
                this.Login();
            }

            return true;
        }

        /// <summary>
        /// Performs a HTTP read request. The path to the property of interest, that is read form the JSON response,
        /// is specified by XPath.
        /// </summary>
        /// <param name="addressURL">URL that encodes the service and data to be read</param>
        /// <param name="propertyPath">XPath of the JSON property to be read</param>
        /// <param name="propertyResponse">output containing the property read</param>
        /// <param name="httpResponse">output containing the read response document</param>
        /// <returns>Flag whether the reading this property succeeded or not</returns>
        internal bool Read(string addressURL, string propertyPath, out string propertyResponse, out XDocument httpResponse)
        {
            XElement xDocResponse;
            propertyResponse = "";
            httpResponse = null;
            bool retry = false;
            do
            {
                try
                {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}/{1}", this.m_IPAddress, addressURL));

                    httpWebRequest.Timeout = this.m_RequestTimeout;
                    httpWebRequest.Method = "GET";

                    httpWebRequest.CookieContainer = this.m_CookieContainer;
                    httpWebRequest.Headers[HttpRequestHeader.Authorization] = this.Authorization;
                    httpWebRequest.Headers[HttpRequestHeader.KeepAlive] = "keep-alive";

                    using (WebResponse response = httpWebRequest.GetResponse())
                    {
                        using (Stream dataStream = response.GetResponseStream())
                        {
                            using (StreamReader streamReader = new StreamReader(dataStream))
                            {
                                string receiveString = streamReader.ReadToEnd();
                                XDocument xDoc = XDocument.Load(JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(receiveString), new XmlDictionaryReaderQuotas()));
                                xDocResponse = xDoc.XPathSelectElement(propertyPath);

                                propertyResponse = xDocResponse.Value;
                                httpResponse = xDoc;
                                return true;
                            }
                        }
                    }
                }
                catch (WebException)
                {
                    // Could be a session timeout so we just retry one time.
                    this.Login();
                    retry = !retry;
                }
                catch (Exception ex)
                {
                    s_Logger.Error("Cannot connect to " + this.m_IPAddress + " (" + ex.Message + ")");
                    return false;
                }
            }
            while (retry);

            return false;
        }

        /// <summary>
        /// Write a value to the HTTP device interface.
        /// </summary>
        /// <param name="address">address that encodes the service and data to be written</param>
        /// <param name="commandString">command string containing the specified value</param>
        /// <param name="service">service to be delivered for the write request</param>
        /// <returns>Flag whether the writing this value succeeded or not</returns>
        internal bool Write(string address, string commandString, string service = "PUT", Func<XDocument, bool> checkFunc = null)
        {
            bool retry = false;

            // Initialize default comparison function.
            if (checkFunc == null)
            {
                checkFunc = xdoc => xdoc.XPathSelectElement("/root/status").Value.Equals("ok");
            }

            do
            {
                try
                {
                    // Convert string to UTF-8 byte array.
                    byte[] asciiBytes = Encoding.UTF8.GetBytes(commandString);
                
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}/{1}", this.m_IPAddress, address));
                    
                    request.Timeout = this.m_RequestTimeout;
                    request.Method = service;
                    
                    request.CookieContainer = this.m_CookieContainer;
                    request.ContentType = @"application/x-www-form-urlencoded";
                    request.Headers[HttpRequestHeader.Authorization] = this.Authorization;
                    request.Headers[HttpRequestHeader.KeepAlive] = "keep-alive";

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        // Write value.
                        requestStream.Write(asciiBytes, 0, asciiBytes.Length);
                    }

                    Stream dataStream = ((HttpWebResponse)request.GetResponse()).GetResponseStream();
                    if (dataStream != null)
                    {
                        using (StreamReader streamReader = new StreamReader(dataStream))
                        {
                            string receiveString = streamReader.ReadToEnd();

                            if (!string.IsNullOrEmpty(receiveString))
                            {
                                XDocument xDoc = XDocument.Load(JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(receiveString), new XmlDictionaryReaderQuotas()));
                                return checkFunc(xDoc);
                            }
                            
                            return true;
                        }
                    }
                }
                catch (WebException)
                {
                    // Could be a session timeout so we just retry one time.
                    this.Login();
                    retry = !retry;
                }
                catch (Exception ex)
                {
                    s_Logger.Error("Cannot connect to " + this.m_IPAddress + " (" + ex.Message + ")");
                    return false;
                }
            }
            while (retry);

            return false;
        }

        /// <summary>
        /// Start procedure for connection establishment. The actual session between client and 
        /// device is established and necessary information about the device
        /// so the connection is necessary are read.
        /// </summary>
        /// <returns>sucessful execution of start procedure</returns>
        private bool GetStartParams()
        {
            if (this.Connected)
            {
                return true;
            }
            
            this.Connected = false;
            this.LoggedIn = false;
            
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("http://{0}/start.php", this.m_IPAddress));

                httpWebRequest.Timeout = this.m_RequestTimeout;
                httpWebRequest.Method = "GET";

                httpWebRequest.CookieContainer = this.m_CookieContainer;
                httpWebRequest.Headers[HttpRequestHeader.KeepAlive] = "keep-alive";

                using (WebResponse response = httpWebRequest.GetResponse())
                {
                    // Gets the cookie
                    string cookie = response.Headers["Set-Cookie"];
                    if (cookie != null)
                    {
                        string id = cookie.Split(';')[0].Split('=')[1];

                        this.m_CookieContainer = new CookieContainer();
                        this.m_CookieContainer.Add(new Uri(String.Format("http://{0}", this.m_IPAddress)),
                            new Cookie("PHPSESSID", id));
                    }

                    using (Stream dataStream = response.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(dataStream))
                        {
                            string receiveString = streamReader.ReadToEnd();
                            XDocument xDoc = XDocument.Load(JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(receiveString), new XmlDictionaryReaderQuotas()));
                            this.SerialNumber = xDoc.XPathSelectElement("/root/serial").Value;
                            this.PasswordProtected = xDoc.XPathSelectElement("/root/auth_mode").Value.Equals("pass");
                        }
                    }
                }

                this.Connected = true;
            }
            catch (Exception ex)
            {
                s_Logger.Error(@"Cannot connect to " + this.m_IPAddress + " (" + ex.Message + ")");
                return false;
            }

            return this.Connected;
        }

        /// <summary>
        /// Login at device specified by a password. The device is password protected in its current 
        /// configuration which is read out in the initial start procedure [see HttRequestDispatcher.GetStartParams()] 
        /// </summary>
        private void Login()
        {
            this.LoggedIn = false;
            
            try
            {
                string postData = string.Format("login={0}&password={1}&submit=Login", WebUtility.UrlEncode(this.SerialNumber), WebUtility.UrlEncode(this.m_Password));
                
                byte[] data = Encoding.UTF8.GetBytes(postData);

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("http://{0}/start.php", this.m_IPAddress));

                httpWebRequest.Timeout = this.m_RequestTimeout;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = data.Length;

                httpWebRequest.CookieContainer = this.m_CookieContainer;

                using (Stream dataStream = httpWebRequest.GetRequestStream())
                {
                    dataStream.Write(data, 0, data.Length);
                }

                using (WebResponse response = httpWebRequest.GetResponse())
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                {
                    string receiveString = streamReader.ReadToEnd();
                    XDocument xDoc = XDocument.Load(JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(receiveString), new XmlDictionaryReaderQuotas()));
                    
                    string authentication = xDoc.XPathSelectElement("/root/authentication").Value;
                    this.LoggedIn = bool.Parse(authentication);

                    // Read the authentication mode.
                    this.PasswordProtected = xDoc.XPathSelectElement("/root/auth_mode").Value.Equals("pass");
                }
            }
            catch (Exception ex)
            {
                s_Logger.Error(string.Format("Cannot login with user {0} ({1})", this.SerialNumber, ex.Message));
            }
        }

        /// <summary>
        /// Tidy up the dispatcher when released.
        /// </summary>
        public void Dispose()
        {
            lock (s_Dispatchers)
            {
                Release(this.m_IPAddress);
            }
        }
    }
}
