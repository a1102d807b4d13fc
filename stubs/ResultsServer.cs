// Stand-in for the results server that ResultPackage.Post uploads to; it runs on this machine.
// A POST under /receiver/ is one result package: it is kept in memory and the answer is the
// address where a GET fetches it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace StandIns
{
    public class ResultsServer : StandInServer
    {
        private readonly Dictionary<string, byte[]> results = new Dictionary<string, byte[]>();

        public ResultsServer(int port) : base(port, "/receiver/")
        {
        }

        protected override byte[] Answer(HttpListenerContext context)
        {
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
                return Encoding.UTF8.GetBytes("http://" + context.Request.Url.Authority + "/receiver/results/" + id);
            }
            string wanted = path.Substring(path.LastIndexOf('/') + 1);
            lock (results)
            {
                if (results.ContainsKey(wanted))
                {
                    return results[wanted];
                }
            }
            context.Response.StatusCode = 404;
            return new byte[0];
        }
    }
}
