// Stand-in for the ERP server the app syncs with: the HTTP side. It accepts a message list per
// POST on http://127.0.0.1:PORT/messages and answers with the same list, each message executed.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace ErpServer
{
    public class ErpServerHost : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly DataStore m_Store;
        Thread m_Thread;
        // Set before the listener stops: a GetContext that fails from then on ends the loop, even
        // while the listener still reports that it is listening.
        volatile bool m_Stopping;

        public ErpServerHost(int port, string dataFile)
        {
            m_Store = DataStore.Load(dataFile);
            m_Listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            m_Listener.Start();
            m_Thread = new Thread(Listen) { IsBackground = true, Name = "ErpServer" };
            m_Thread.Start();
        }

        public void Stop()
        {
            m_Stopping = true;
            if (m_Listener.IsListening)
                m_Listener.Stop();
        }

        public void Dispose()
        {
            Stop();
            m_Listener.Close();
        }

        void Listen()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception) when (m_Stopping || !m_Listener.IsListening)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath.TrimEnd('/') != "/messages")
                {
                    response.StatusCode = 404;
                    return;
                }

                // The device sends the session of its last login, only for the log; a missing or
                // stale one is tolerated.
                Guid session;
                Guid.TryParse(context.Request.Headers["SessionGuid"], out session);

                byte[] body;
                // One list at a time, so a fetch never sees a push half stored.
                lock (m_Store)
                {
                    var list = new ServerMessageList(m_Store, session);
                    string parseError = null;
                    try
                    {
                        list.Parse(context.Request.InputStream);
                    }
                    catch (Exception ex)
                    {
                        parseError = "Anfrage konnte nicht gelesen werden: " + ex.Message;
                        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {parseError}");
                    }

                    foreach (var msg in list.Messages)
                    {
                        if (parseError != null)
                        {
                            msg.ErrorText = parseError;
                            continue;
                        }
                        try
                        {
                            msg.Execute();
                        }
                        catch (Exception ex)
                        {
                            msg.ErrorText = ex.Message;
                        }
                        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {msg}" + (string.IsNullOrEmpty(msg.ErrorText) ? "" : " error: " + msg.ErrorText));
                    }
                    if (parseError != null && !list.Messages.Any())
                        response.StatusCode = 400;

                    var ms = new MemoryStream();
                    list.Serialize(ms);
                    body = ms.ToArray();
                }

                response.ContentType = "text/xml; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} request failed: {ex}");
                try { response.StatusCode = 500; } catch (Exception) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }
    }
}
