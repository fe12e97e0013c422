/*
 * Sends a WSMessageList to the server as one XML POST to the messages path, then reads the reply
 * back into the same list. SendRequest starts the asynchronous request and blocks on
 * IsRequestFinished. GetRequestStreamCallback writes the serialized list; GetResponseCallback
 * parses the response and runs the messages the server initiated. Either callback records a
 * failure in RequestError and sets the event, and SendRequest then rethrows that error on its own
 * thread.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Threading;
using Calnotor.BO.Core;

namespace Calnotor.BO.Core.Messages
{
    public class WSMessageClient
    {
        private readonly Guid SessionGuid;
        private readonly ClientConnectionSettings ConnectionSettings;
        private readonly WSMessageList MsgList;
        private HttpWebRequest Request;
        /// <summary>
        /// Created unset; only the callbacks set it, once the exchange has finished or failed.
        /// </summary>
        private ManualResetEventSlim IsRequestFinished = new ManualResetEventSlim(false);
        /// <summary>
        /// Error of a callback, thrown again on the thread that called SendRequest.
        /// </summary>
        private Exception RequestError;

        public WSMessageClient(Guid sessionGuid, ClientConnectionSettings connectionSettings, WSMessageList msgList)
        {
            if (connectionSettings == null)
            {
                throw new ArgumentNullException(nameof(connectionSettings));
            }
            if (msgList == null)
            {
                throw new ArgumentNullException(nameof(msgList));
            }

            SessionGuid = sessionGuid;
            ConnectionSettings = connectionSettings;
            MsgList = msgList;
        }

        private void OnProgress(string text)
        {
        }

        public void SendRequest()
        {
            // Scheme, host and port come from ServerUri, and the path is always messages.
            var uri = new UriBuilder(ConnectionSettings.ServerUri)
            {
                Path = "messages"
            };

            Request = (HttpWebRequest)WebRequest.Create(uri.Uri);
            Request.Method = "POST";
            Request.ContentType = "text/xml";
            // The header is omitted for Guid.Empty.
            if (SessionGuid != Guid.Empty)
            {
                Request.Headers["SessionGuid"] = SessionGuid.ToString();
            }

            // The client is passed as async state because the callbacks are static and recover the
            // client from it.
            Request.BeginGetRequestStream(GetRequestStreamCallback, this);
            OnProgress("Verbindung zu Server wird hergestellt.");
            // Blocks the calling thread until a callback sets the event, so SendRequest behaves
            // synchronously for its caller.
            IsRequestFinished.Wait();
            if (RequestError != null)
            {
                // Capture keeps the callback's original stack trace when rethrowing.
                ExceptionDispatchInfo.Capture(RequestError).Throw();
            }
        }

        private void WriteRequestToStream(Stream requestStream)
        {
            MsgList.Serialize(requestStream);
        }

        private void ReadResponseStream(Stream responseStream)
        {
            MsgList.Parse(responseStream);
        }

        private static void GetRequestStreamCallback(IAsyncResult asyncResult)
        {
            var client = (WSMessageClient)asyncResult.AsyncState;
            HttpWebRequest request = client.Request;
            client.OnProgress("Anfrage wird gesendet.");

            try
            {

                // Disposing the request stream completes the request body before the response is
                // requested.
                using (Stream requestStream = request.EndGetRequestStream(asyncResult))
                {
                    client.WriteRequestToStream(requestStream);
                }
                client.OnProgress("Auf Antwort des Servers warten.");
                // On success the event is not set here; GetResponseCallback sets it.
                request.BeginGetResponse(new AsyncCallback(GetResponseCallback), client);
            }
            catch (Exception ex)
            {
                client.OnProgress("Fehler beim Senden der Anfrage: " + ex.Message);
                client.RequestError = ex;
                // Set here so that SendRequest stops waiting.
                client.IsRequestFinished.Set();
            }
        }

        private static void GetResponseCallback(IAsyncResult asyncResult)
        {
            var client = (WSMessageClient)asyncResult.AsyncState;
            HttpWebRequest request = client.Request;
            HttpWebResponse response = null;

            try
            {
                response = (HttpWebResponse)request.EndGetResponse(asyncResult);
                client.OnProgress("Server-Antwort erhalten.");
            }
            catch (Exception ex)
            {
                client.OnProgress("Fehler beim lesen der Daten vom Server: " + ex.Message);
                // A WebException that carries a response, such as an HTTP error status, still has
                // its body parsed below. Only a failure with no response at all is recorded.
                response = (ex as WebException)?.Response as HttpWebResponse;
                if (response == null)
                {
                    client.RequestError = ex;
                }
            }

            try
            {
                if (response != null)
                {
                    client.OnProgress("Server-Antwort verarbeiten.");
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        client.ReadResponseStream(responseStream);
                    }

                    // ID 0 marks messages created fresh from the response, not matched to a sent
                    // message by ID; only those are executed.
                    foreach (WSMessage msg in client.MsgList.Messages)
                    {
                        if (msg.MessageID == 0)
                            msg.Execute();
                    }
                }
            }
            catch (Exception ex)
            {
                client.OnProgress("Fehler beim verarbeiten der Server-Antwort: " + ex.Message);
                // Kept for SendRequest, which throws it on the calling thread.
                client.RequestError = ex;
            }
            finally
            {
                // Always set, so SendRequest wakes whether processing succeeded or failed.
                client.IsRequestFinished.Set();
            }
        }
    }
}
