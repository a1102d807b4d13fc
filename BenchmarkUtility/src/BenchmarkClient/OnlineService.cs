/*
 * Turns each request into a form-encoded POST to the URL registered for the current Server, and
 * reads the form-encoded reply into a dictionary. Every public method goes through Send, which
 * gives null on any failure. The Request methods then read fields through Field, which gives ""
 * for a null answer or a missing field, so their boolean result is the only sign that an answer
 * came. The two Status methods queue Send on the thread pool and drop its result. SetUrl must be
 * called for the chosen Server first, or every call ends as null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    /// <summary>
    /// Talks to the messaging server at the URL set for the chosen server. Each call is one HTTP
    /// POST of form fields, an "action" field first; the server answers with form fields too.
    /// A Request method returns false when no answer came; its out values then keep their
    /// defaults.
    /// </summary>
    internal class OnlineService : IOnlineMessenger
    {
        private Dictionary<ServerChoice, string> m_Urls = new Dictionary<ServerChoice, string>();

        /// <summary>
        /// Read by Send at the moment it posts, so changing it also redirects status messages that
        /// are queued but not yet sent.
        /// </summary>
        public ServerChoice Server { get; set; }

        public void SetUrl(ServerChoice server, string url)
        {
            m_Urls[server] = url;
        }

        public bool RequestApplicationUpdate(string benchmarkVersion, string systemInfoVersion, string locale, out bool updateAvailable, out string uiMessage, out string url, out string latestBenchmarkVersion, out string latestSystemInfoVersion)
        {
            Dictionary<string, string> answer = Send("update_check", "benchmark_version", benchmarkVersion, "systeminfo_version", systemInfoVersion, "locale", locale);
            // Only the exact text "1" counts as true; "true" or "yes" gives false.
            updateAvailable = Field(answer, "update_available") == "1";
            uiMessage = Field(answer, "message");
            url = Field(answer, "url");
            latestBenchmarkVersion = Field(answer, "latest_benchmark_version");
            latestSystemInfoVersion = Field(answer, "latest_systeminfo_version");
            return answer != null;
        }

        public bool RequestActivateKey(string key, string keyType, string benchmarkVersion, string systemInfoVersion, string locale, out bool isValid, out string activationID, out int remainingActivations, out string uiMessage, out string url)
        {
            Dictionary<string, string> answer = Send("activate_key", "key", key, "key_type", keyType, "benchmark_version", benchmarkVersion, "systeminfo_version", systemInfoVersion, "locale", locale);
            isValid = Field(answer, "valid") == "1";
            activationID = Field(answer, "activation_id");
            // TryParse leaves 0 when the field is missing or is not a whole number, so 0 can also
            // mean the count is unknown.
            int.TryParse(Field(answer, "remaining_activations"), out remainingActivations);
            uiMessage = Field(answer, "message");
            url = Field(answer, "url");
            return answer != null;
        }

        public bool RequestVerifyKey(string key, string activationID, string benchmarkVersion, string systemInfoVersion, string locale, out bool isValid, out int remainingActivations, out string uiMessage, out string url)
        {
            Dictionary<string, string> answer = Send("verify_key", "key", key, "activation_id", activationID, "benchmark_version", benchmarkVersion, "systeminfo_version", systemInfoVersion, "locale", locale);
            isValid = Field(answer, "valid") == "1";
            int.TryParse(Field(answer, "remaining_activations"), out remainingActivations);
            uiMessage = Field(answer, "message");
            url = Field(answer, "url");
            return answer != null;
        }

        /// <summary>
        /// Status messages are sent in the background and their answers are not waited for.
        /// </summary>
        public void StatusBenchmarkBegin(string benchmarkRunId, string benchmarkDefinition)
        {
            // The delegate captures the arguments. Nothing waits for it, so a failed post is lost
            // without notice, and it may reach the server after requests made later on the
            // caller's thread.
            ThreadPool.QueueUserWorkItem(delegate { Send("benchmark_begin", "benchmark_run_id", benchmarkRunId, "definition", benchmarkDefinition); });
        }

        public void StatusBenchmarkComplete(string benchmarkRunId)
        {
            ThreadPool.QueueUserWorkItem(delegate { Send("benchmark_complete", "benchmark_run_id", benchmarkRunId); });
        }

        public bool RequestSetComplete(string benchmarkRunId, string set, out string url)
        {
            Dictionary<string, string> answer = Send("set_complete", "benchmark_run_id", benchmarkRunId, "set", set);
            url = Field(answer, "url");
            return answer != null;
        }

        private static string Field(Dictionary<string, string> answer, string name)
        {
            return answer != null && answer.ContainsKey(name) ? answer[name] : "";
        }

        /// <summary>
        /// Posts the action and the name-value pairs; null when the server could not be reached
        /// or did not answer with success.
        /// </summary>
        private Dictionary<string, string> Send(string action, params string[] namesAndValues)
        {
            // Only the values are escaped; field names are appended as given, so they must already
            // be URL-safe. A null value is sent as empty, so Send("set_complete",
            // "benchmark_run_id", "a b", "set", null) posts
            // action=set_complete&benchmark_run_id=a%20b&set=.
            StringBuilder body = new StringBuilder("action=" + Uri.EscapeDataString(action));
            // The test i + 1 < Length drops an unpaired trailing name.
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                body.Append("&" + namesAndValues[i] + "=" + Uri.EscapeDataString(namesAndValues[i + 1] ?? ""));
            }
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());
                // An unregistered Server gives an empty URL; Create throws inside the try, so the
                // call ends as null.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_Urls.ContainsKey(Server) ? m_Urls[Server] : "");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                // GetResponse throws a WebException for an HTTP error status, which is how a
                // non-success answer becomes null.
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    Dictionary<string, string> answer = new Dictionary<string, string>();
                    // Trim removes a trailing newline. Pairs without '=' or with an empty name are
                    // skipped, and a repeated name keeps its last value. An empty body still
                    // yields an empty, non-null dictionary, which counts as answered. '+' becomes
                    // a space before unescaping, so "a+b%2B" reads as "a b+".
                    foreach (string pair in reader.ReadToEnd().Trim().Split('&'))
                    {
                        int equals = pair.IndexOf('=');
                        if (equals > 0)
                        {
                            answer[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
                        }
                    }
                    return answer;
                }
            }
            catch (Exception)
            {
                // Connection, status and reading failures all become the same null, so callers
                // cannot tell them apart.
                return null;
            }
        }
    }
}
