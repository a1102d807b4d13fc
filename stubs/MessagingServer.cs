// Stand-in for the messaging server that OnlineService talks to; it runs on this machine.
// Each POST under /messaging/ carries form fields with an "action" and is answered with form
// fields. An update check compares the versions sent with the latest versions the server was
// started with; status calls are acknowledged; a set-complete call answers with an address.
// As a licence server it refuses every key activation and verification.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace StandIns
{
    public class MessagingServer : StandInServer
    {
        private readonly string latestBenchmarkVersion;
        private readonly string latestSystemInfoVersion;

        public MessagingServer(int port, string latestBenchmarkVersion, string latestSystemInfoVersion) : base(port, "/messaging/")
        {
            this.latestBenchmarkVersion = latestBenchmarkVersion;
            this.latestSystemInfoVersion = latestSystemInfoVersion;
        }

        protected override byte[] Answer(HttpListenerContext context)
        {
            Dictionary<string, string> request = new Dictionary<string, string>();
            foreach (string pair in new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd().Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    request[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
                }
            }
            return Encoding.UTF8.GetBytes(Reply(request, "http://" + context.Request.Url.Authority));
        }

        private string Reply(Dictionary<string, string> request, string server)
        {
            string action = Field(request, "action");
            switch (action)
            {
                case "update_check":
                    bool update = Older(Field(request, "benchmark_version"), latestBenchmarkVersion) || Older(Field(request, "systeminfo_version"), latestSystemInfoVersion);
                    return Form("update_available", update ? "1" : "0", "message", update ? "A newer version is available." : "",
                        "url", update ? server + "/messaging/download" : "", "latest_benchmark_version", latestBenchmarkVersion, "latest_systeminfo_version", latestSystemInfoVersion);
                case "activate_key":
                case "verify_key":
                    return Form("valid", "0", "activation_id", "", "remaining_activations", "0", "message", "The key was not accepted.", "url", "");
                case "set_complete":
                    return Form("url", server + "/messaging/runs/" + Uri.EscapeDataString(Field(request, "benchmark_run_id")) + "/" + Uri.EscapeDataString(Field(request, "set")));
                case "benchmark_begin":
                case "benchmark_complete":
                    return Form("ok", "1");
                default:
                    return Form("error", "unknown action " + action);
            }
        }

        private static string Field(Dictionary<string, string> request, string name)
        {
            return request.ContainsKey(name) ? request[name] : "";
        }

        /// <summary>
        /// True when the version sent is older than the latest; one that is not a version counts
        /// as older.
        /// </summary>
        private static bool Older(string sent, string latest)
        {
            Version sentVersion, latestVersion;
            if (!Version.TryParse(latest, out latestVersion))
            {
                return false;
            }
            return !Version.TryParse(sent, out sentVersion) || sentVersion < latestVersion;
        }

        private static string Form(params string[] namesAndValues)
        {
            StringBuilder form = new StringBuilder();
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                form.Append((i > 0 ? "&" : "") + namesAndValues[i] + "=" + Uri.EscapeDataString(namesAndValues[i + 1]));
            }
            return form.ToString();
        }
    }
}
