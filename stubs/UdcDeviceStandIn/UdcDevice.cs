// Stands in for the UDC device's web API (HAL/JSON under /api/v1/items) that 035 UdcClient talks to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace UdcDeviceStandIn
{
    /// <summary>
    /// Answers from the data it is given:
    /// { "items": [ {id, type_name, name, ...} ],
    ///   "parameters": { "itemId": [ {id, internal_name, value, ...} ] },
    ///   "datapoints": { "itemId": [ {id, internal_name, value, ...} ] } (read only),
    ///   "messages": { "itemId": [ {oid, ...} ] },
    ///   "jobs": { "itemId": [ {id, type, status: {state}} ] },
    ///   "job_states": [ "running", "finished" ],
    ///   "job_results": { "jobType": "result text" } }
    /// A posted job starts in the first of job_states and moves on one state each time it is read;
    /// a finished job of a type with a result is answered with its result (text/csv).
    /// Commands are accepted with 204. Unknown items, parameters and jobs get a problem+json answer,
    /// paths the device does not serve a text/plain 404.
    /// </summary>
    public class UdcDevice : IDisposable
    {
        private const string ItemsPath = "/api/v1/items";
        private readonly JObject m_Data;
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly Dictionary<JObject, int> m_JobSteps = new Dictionary<JObject, int>();
        private Thread m_Thread;
        private int m_NextJobId = 1;

        public UdcDevice(JObject data, int port)
        {
            m_Data = data;
            BaseAddress = new Uri($"http://127.0.0.1:{port}/");
            m_Listener.Prefixes.Add(BaseAddress.ToString());
        }

        public Uri BaseAddress { get; }

        /// <summary>Command posts received, as "itemId/name" with their JSON body.</summary>
        public List<KeyValuePair<string, string>> ReceivedCommands { get; } = new List<KeyValuePair<string, string>>();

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
                        Answer(context.Request, context.Response);
                    }
                }
                catch (Exception e)
                {
                    Send(context.Response, 500, "text/plain", e.Message);
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/');
            if (!path.StartsWith(ItemsPath, StringComparison.OrdinalIgnoreCase))
            {
                Send(response, 404, "text/plain", "Not found");
                return;
            }
            string[] parts = path.Substring(ItemsPath.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string method = request.HttpMethod;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            var items = (JArray)m_Data["items"] ?? new JArray();

            if (parts.Length == 0 && method == "GET")
            {
                SendHal(response, 200, items);
                return;
            }
            JObject item = items.OfType<JObject>().FirstOrDefault(i => string.Equals((string)i["id"], parts.Length > 0 ? parts[0] : null, StringComparison.OrdinalIgnoreCase));
            if (item == null)
            {
                SendProblem(response, 404, "Item not found", $"There is no item {parts[0]}.", null);
                return;
            }
            string itemId = (string)item["id"];
            string resource = parts.Length > 1 ? parts[1] : null;

            if (resource == null && method == "GET")
            {
                Send(response, 200, "application/hal+json", item.ToString());
            }
            else if ((resource == "parameters" && (method == "GET" || method == "PATCH") || resource == "datapoints" && method == "GET") && parts.Length == 2)
            {
                JArray parameters = List(resource, itemId);
                if (method == "PATCH")
                {
                    var written = (JArray)JObject.Parse(body)["item"] ?? new JArray();
                    var unknown = written.Where(w => Find(parameters, "id", (string)w["id"]) == null).ToList();
                    if (unknown.Count > 0)
                    {
                        SendProblem(response, 400, "Invalid parameters", "Some parameters are unknown.",
                            new JArray(unknown.Select(u => new JObject { ["name"] = u["id"], ["detail"] = "Unknown parameter." })));
                        return;
                    }
                    foreach (JToken w in written)
                    {
                        Find(parameters, "id", (string)w["id"])["value"] = w["value"];
                    }
                    var ids = new HashSet<string>(written.Select(w => (string)w["id"]));
                    SendHal(response, 200, Select(parameters.Where(p => ids.Contains((string)p["id"])), request));
                    return;
                }
                IEnumerable<JToken> found = parameters;
                foreach (string filter in new[] { "id", "internal_name", "name" })
                {
                    string[] wanted = request.QueryString.GetValues(filter);
                    if (wanted != null)
                    {
                        found = found.Where(p => wanted.Contains((string)p[filter]));
                    }
                }
                SendHal(response, 200, Select(found, request));
            }
            else if (resource == "messages" && parts.Length == 2 && method == "GET")
            {
                SendHal(response, 200, Select(List("messages", itemId), request));
            }
            else if (resource == "jobs" && parts.Length == 2 && method == "GET")
            {
                JArray jobs = List("jobs", itemId);
                foreach (JObject job in jobs.OfType<JObject>())
                {
                    Advance(job);
                }
                SendHal(response, 200, jobs);
            }
            else if (resource == "jobs" && parts.Length == 2 && method == "POST")
            {
                var job = JObject.Parse(body);
                job["id"] = (m_NextJobId++).ToString();
                job["status"] = new JObject { ["state"] = JobState(0), ["progress"] = "0" };
                m_JobSteps[job] = 0;
                List("jobs", itemId).Add(job);
                response.AddHeader("Location", $"{ItemsPath}/{itemId}/jobs/{job["id"]}");
                Send(response, 201, "application/hal+json", job.ToString());
            }
            else if (resource == "jobs" && parts.Length == 3 && (method == "GET" || method == "DELETE"))
            {
                JArray jobs = List("jobs", itemId);
                var job = (JObject)Find(jobs, "id", parts[2]);
                if (job == null)
                {
                    SendProblem(response, 404, "Job not found", $"There is no job {parts[2]}.", null);
                }
                else if (method == "DELETE")
                {
                    jobs.Remove(job);
                    Send(response, 204, null, null);
                }
                else if ((string)job["status"]?["state"] == "finished" && m_Data["job_results"]?[(string)job["type"]] != null)
                {
                    Send(response, 200, "text/csv", (string)m_Data["job_results"][(string)job["type"]]);
                }
                else
                {
                    Advance(job);
                    Send(response, 200, "application/hal+json", job.ToString());
                }
            }
            else if (resource == "commands" && parts.Length == 3 && method == "POST")
            {
                ReceivedCommands.Add(new KeyValuePair<string, string>(itemId + "/" + parts[2], body));
                Send(response, 204, null, null);
            }
            else
            {
                Send(response, 404, "text/plain", "Not found");
            }
        }

        private JArray List(string name, string itemId)
        {
            var byItem = (JObject)m_Data[name];
            if (byItem == null)
            {
                m_Data[name] = byItem = new JObject();
            }
            var list = (JArray)byItem[itemId];
            if (list == null)
            {
                byItem[itemId] = list = new JArray();
            }
            return list;
        }

        private static JToken Find(JArray list, string key, string value)
        {
            return list.FirstOrDefault(e => (string)e[key] == value);
        }

        private string JobState(int step)
        {
            var states = (JArray)m_Data["job_states"];
            return states == null || states.Count == 0 ? "finished" : (string)states[Math.Min(step, states.Count - 1)];
        }

        /// <summary>A posted job moves to its next state each time it is read.</summary>
        private void Advance(JObject job)
        {
            if (m_JobSteps.TryGetValue(job, out int step))
            {
                m_JobSteps[job] = ++step;
                job["status"]["state"] = JobState(step);
                var states = (JArray)m_Data["job_states"];
                job["status"]["progress"] = states == null || step >= states.Count - 1 ? "100" : (100 * step / (states.Count - 1)).ToString();
            }
        }

        private static JArray Select(IEnumerable<JToken> entries, HttpListenerRequest request)
        {
            string[] select = request.QueryString.GetValues("select")?.SelectMany(s => s.Split(',')).ToArray();
            if (select == null)
            {
                return new JArray(entries.ToList());
            }
            return new JArray(entries.Select(e => new JObject(((JObject)e).Properties().Where(p => select.Contains(p.Name)))));
        }

        private static void SendHal(HttpListenerResponse response, int status, JArray entries)
        {
            Send(response, status, "application/hal+json", new JObject { ["_embedded"] = new JObject { ["item"] = entries } }.ToString());
        }

        private static void SendProblem(HttpListenerResponse response, int status, string title, string detail, JArray invalidParameters)
        {
            var problem = new JObject { ["type"] = "about:blank", ["title"] = title, ["status"] = status, ["detail"] = detail };
            if (invalidParameters != null)
            {
                problem["invalid_params"] = invalidParameters;
            }
            Send(response, status, "application/problem+json", problem.ToString());
        }

        private static void Send(HttpListenerResponse response, int status, string contentType, string content)
        {
            response.StatusCode = status;
            if (content != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(content);
                response.ContentType = contentType;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            response.Close();
        }
    }
}
