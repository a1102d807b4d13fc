// Base of the stand-in servers: an HTTP listener on this machine that answers each request under
// its path with what Answer returns.
using System;
using System.Net;
using System.Threading;

namespace StandIns
{
    public abstract class StandInServer
    {
        private readonly HttpListener listener = new HttpListener();

        protected StandInServer(int port, string path)
        {
            listener.Prefixes.Add("http://localhost:" + port + path);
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

        protected abstract byte[] Answer(HttpListenerContext context);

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
                byte[] answer = Answer(context);
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
