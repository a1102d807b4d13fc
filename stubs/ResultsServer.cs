// Stand-in for the results server that ResultPackage.Post uploads to; it runs on this machine.
// A POST under /receiver/ is one result package: it is kept in memory and the answer is the
// address where a GET fetches it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIns
{
    public class ResultsServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, byte[]> results = new Dictionary<string, byte[]>();

        public ResultsServer(int port)
        {
            listener.Prefixes.Add("http://localhost:" + port + "/receiver/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                byte[] answer;
                string path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "POST")
                {
                    MemoryStream body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    string id = Guid.NewGuid().ToString("N");
                    lock (results)
                    {
                        results[id] = body.ToArray();
                    }
                    answer = Encoding.UTF8.GetBytes("http://" + context.Request.Url.Authority + "/receiver/results/" + id);
                }
                else
                {
                    string id = path.Substring(path.LastIndexOf('/') + 1);
                    lock (results)
                    {
                        answer = results.ContainsKey(id) ? results[id] : null;
                    }
                    if (answer == null)
                    {
                        context.Response.StatusCode = 404;
                        answer = new byte[0];
                    }
                }
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
