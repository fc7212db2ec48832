// Stands in for the web interface of a BCM (PAC1200 branch circuit monitor) that 009's HttpRequestDispatcher talks to.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace BcmDeviceStandIn
{
    /// <summary>
    /// Answers from the data it is given:
    /// { "serial": "...", "password": "" (empty: no login needed),
    ///   "contexts": { "name": { "key": "value", ... } },
    ///   "bus": [ "sensor", ... ] (the sensors on the sensor bus), "scan_ms": 3000 }.
    /// GET start.php gives the serial number and the authentication mode ("pass" or "none") with a session
    /// cookie; POST start.php (login, password) logs in. config.php?context=NAME&amp;action=get gives the
    /// context's keys; action=set (in the query or the form body, as the context) sets the form's other keys
    /// and answers the context with status "ok". Setting "rescan" to 1 in the "sensorbus" context scans the
    /// bus: its "state" is "scanning" and "progress" runs from 0 to 100 over scan_ms, then the state is
    /// "measuring" again and "sensor_count" the number of sensors on the bus. With a password, requests
    /// without the serial number and password (basic authorization) get 401; other paths get 404.
    /// </summary>
    public class BcmDevice : IDisposable
    {
        private readonly JObject m_Data;
        private readonly HttpListener m_Listener = new HttpListener();
        private Thread m_Thread;
        private DateTime m_ScanStart = DateTime.MinValue;

        public BcmDevice(JObject data, string address = "127.0.0.1")
        {
            m_Data = data;
            BaseAddress = new Uri($"http://{address}:80/");
            m_Listener.Prefixes.Add(BaseAddress.ToString());
        }

        public Uri BaseAddress { get; }

        /// <summary>The value of a key of a context, as the device holds it now.</summary>
        public string this[string context, string key]
        {
            get
            {
                lock (m_Data)
                {
                    UpdateScan();
                    return (string)Context(context)[key];
                }
            }
        }

        public void Start()
        {
            m_Listener.Start();
            m_Thread = new Thread(Serve) { IsBackground = true };
            m_Thread.Start();
        }

        public void Dispose()
        {
            if (m_Listener.IsListening)
            {
                m_Listener.Stop();
            }
            m_Listener.Close();
        }

        private void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    lock (m_Data)
                    {
                        UpdateScan();
                        Answer(context.Request, context.Response);
                    }
                }
                catch (Exception e)
                {
                    Send(context.Response, 500, "text/plain", e.Message);
                }
            }
        }

        private string Password => (string)m_Data["password"] ?? "";

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.Trim('/');
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            NameValueCollection form = ParseForm(body);
            string authMode = Password.Length > 0 ? "pass" : "none";

            if (path == "start.php" && request.HttpMethod == "GET")
            {
                response.AddHeader("Set-Cookie", "PHPSESSID=" + Guid.NewGuid().ToString("N") + "; path=/");
                SendJson(response, new JObject { ["serial"] = (string)m_Data["serial"], ["auth_mode"] = authMode });
                return;
            }
            if (path == "start.php" && request.HttpMethod == "POST")
            {
                bool valid = form["login"] == (string)m_Data["serial"] && form["password"] == Password;
                SendJson(response, new JObject { ["authentication"] = valid ? "true" : "false", ["auth_mode"] = authMode });
                return;
            }
            if (path != "config.php")
            {
                Send(response, 404, "text/plain", "Not found");
                return;
            }
            if (Password.Length > 0 && request.Headers["Authorization"] !=
                "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes((string)m_Data["serial"] + ":" + Password)))
            {
                Send(response, 401, "text/plain", "Unauthorized");
                return;
            }
            string contextName = request.QueryString["context"] ?? form["context"];
            string action = request.QueryString["action"] ?? form["action"];
            if (contextName == null || ((JObject)m_Data["contexts"])?[contextName] == null)
            {
                Send(response, 404, "text/plain", "Unknown context");
                return;
            }
            JObject context = Context(contextName);
            if (action == "set" && request.HttpMethod != "GET")
            {
                foreach (string key in form.AllKeys.Where(x => x != null && x != "context" && x != "action"))
                {
                    context[key] = form[key];
                }
                if (contextName == "sensorbus" && form["rescan"] == "1")
                {
                    m_ScanStart = DateTime.Now;
                    context["rescan"] = "0";
                    UpdateScan();
                }
                var answer = (JObject)context.DeepClone();
                answer["status"] = "ok";
                SendJson(response, answer);
            }
            else if (action == "get" && request.HttpMethod == "GET")
            {
                SendJson(response, context);
            }
            else
            {
                Send(response, 400, "text/plain", "Unknown action");
            }
        }

        /// <summary>The fields of a form body (name=value pairs joined by '&amp;', URL-encoded).</summary>
        private static NameValueCollection ParseForm(string body)
        {
            var form = new NameValueCollection();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                form[WebUtility.UrlDecode(equals < 0 ? pair : pair.Substring(0, equals))] = equals < 0 ? "" : WebUtility.UrlDecode(pair.Substring(equals + 1));
            }
            return form;
        }

        private JObject Context(string name)
        {
            return (JObject)m_Data["contexts"][name];
        }

        /// <summary>Moves a running scan of the sensor bus on to the time passed since it started.</summary>
        private void UpdateScan()
        {
            if (m_ScanStart == DateTime.MinValue)
            {
                return;
            }
            JObject sensorBus = Context("sensorbus");
            double scanTime = (double?)m_Data["scan_ms"] ?? 3000;
            double progress = Math.Min(100, (DateTime.Now - m_ScanStart).TotalMilliseconds * 100 / scanTime);
            sensorBus["progress"] = ((int)progress).ToString();
            if (progress < 100)
            {
                sensorBus["state"] = "scanning";
                return;
            }
            sensorBus["state"] = "measuring";
            sensorBus["sensor_count"] = (((JArray)m_Data["bus"])?.Count ?? 0).ToString();
            m_ScanStart = DateTime.MinValue;
        }

        private static void SendJson(HttpListenerResponse response, JObject json)
        {
            Send(response, 200, "application/json", json.ToString());
        }

        private static void Send(HttpListenerResponse response, int status, string contentType, string text)
        {
            response.StatusCode = status;
            if (contentType != null)
            {
                response.ContentType = contentType;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }
    }
}
