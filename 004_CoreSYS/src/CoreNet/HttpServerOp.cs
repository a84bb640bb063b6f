/*
 * Serves HTTP requests by wrapping HttpListener and handling them on a background thread. Run
 * builds listen prefixes with GetIP, starts the listener and starts LoopRun, which waits for each
 * request, sets status 200, passes it to the RequestEvent handlers and then closes the response.
 * Handlers reply through SenText, SenDat or SenFile, which write to the response output stream.
 * The isLoop flag is shared between the caller's thread and the loop thread. LoopRun also exits
 * when GetContext throws, which End and Stop bring about by aborting or stopping the listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Threading;

namespace CoreNet
{
    public class HttpServerOp
    {
        /// <summary>
        /// Handlers get the incoming request, the response to write into, and the context's user
        /// principal.
        /// </summary>
        public delegate void Request(HttpListenerRequest Hreq, HttpListenerResponse Hres, IPrincipal Iid);

        public HttpListener httpListener;

        private Thread thread;

        private bool isLoop;

        private Request _requestEvent;

        /// <summary>
        /// Lock-free add and remove: each accessor builds a new delegate list from the value it
        /// read and publishes it with CompareExchange only if no other thread replaced the field in
        /// the meantime; otherwise it retries with the value it found.
        /// </summary>
        public event Request RequestEvent
        {
            add
            {
                Request request = this._requestEvent;
                while (true)
                {
                    Request snapshot = request;
                    Request combined = (Request)Delegate.Combine(snapshot, value);
                    request = Interlocked.CompareExchange(ref this._requestEvent, combined, snapshot);
                    if ((object)request == snapshot)
                    {
                        break;
                    }
                }
            }
            remove
            {
                Request request = this._requestEvent;
                while (true)
                {
                    Request snapshot = request;
                    Request remaining = (Request)Delegate.Remove(snapshot, value);
                    request = Interlocked.CompareExchange(ref this._requestEvent, remaining, snapshot);
                    if ((object)request == snapshot)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false on any exception, such as a prefix that cannot be registered, so callers
        /// learn of failure only through the result. With the defaults it listens on port 80 on
        /// loopback and every IPv4 address of the host.
        /// </summary>
        public bool Run(int Port = 80, bool isPublic = true)
        {
            try
            {
                this.httpListener = new HttpListener();
                this.httpListener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
                List<string> iP = GetIP(Port, isPublic);
                foreach (string item in iP)
                {
                    this.httpListener.Prefixes.Add(item);
                }
                this.httpListener.Start();
                this.isLoop = true;
                // An existing loop thread that is still alive is reused, so calling Run again does
                // not start a second loop.
                if (this.thread == null || !this.thread.IsAlive)
                {
                    this.thread = new Thread(LoopRun);
                    // A background thread does not keep the process alive on exit.
                    this.thread.IsBackground = true;
                    this.thread.Start();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears isLoop first so the loop takes no further iteration, then aborts the listener. If
        /// Run never created a listener, the resulting exception is caught and End returns false.
        /// </summary>
        public bool End()
        {
            try
            {
                this.isLoop = false;
                // Drops the thread reference so that the next Run starts a fresh loop thread.
                while (true)
                {
                    if (this.thread != null)
                    {
                        this.thread = null;
                        continue;
                    }
                    break;
                }
                this.httpListener.Abort();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Leaves isLoop set; LoopRun ends only because its pending GetContext call fails.
        /// </summary>
        public bool Stop()
        {
            try
            {
                this.httpListener.Stop();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void LoopRun()
        {
            while (this.isLoop)
            {
                HttpListenerContext context;
                try
                {
                    context = this.httpListener.GetContext();
                }
                catch (Exception)
                {
                    // Any failure to get a context ends the loop thread for good.
                    break;
                }
                // Set before the handlers run, so a handler can still change it before writing the
                // body.
                context.Response.StatusCode = 200;
                // With no subscribers, the context is neither handled nor closed here.
                if (this._requestEvent != null)
                {
                    try
                    {
                        // Handler exceptions are swallowed so that one failing request does not
                        // stop the loop.
                        this._requestEvent(context.Request, context.Response, context.User);
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Disposing the StreamWriter also closes the output stream, so this ends the body. The
        /// writer's default encoding is UTF-8 without a byte order mark. Errors are ignored.
        /// </summary>
        public void SenText(string text, HttpListenerResponse Sdat)
        {
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(Sdat.OutputStream))
                {
                    streamWriter.Write(text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the raw bytes and sets no content type or length. Any exception, including a null
        /// array, is ignored.
        /// </summary>
        public void SenDat(byte[] bytes, HttpListenerResponse Sdat)
        {
            try
            {
                Sdat.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A missing file returns silently and leaves the response body empty. Otherwise the whole
        /// file is read into memory and sent through SenDat.
        /// </summary>
        public void SenFile(string file, HttpListenerResponse Sdat)
        {
            if (!File.Exists(file))
            {
                return;
            }
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
                using (BinaryReader binaryReader = new BinaryReader(fileStream))
                {
                    byte[] bytes = binaryReader.ReadBytes((int)fileStream.Length);
                    this.SenDat(bytes, Sdat);
                    return;
                }
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }

        public static List<string> GetIP(int Port, bool isPublic, string xy = "http://")
        {
            string text = "";
            if (Port != 80)
            {
                text = $":{Port}";
            }
            List<string> list = new List<string>();
            list.Add($"{xy}localhost{text}/");
            list.Add($"{xy}127.0.0.1{text}/");
            if (isPublic)
            {
                IPAddress[] addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                foreach (IPAddress iPAddress in addressList)
                {
                    if (iPAddress.ToString().IndexOf(':') == -1)
                    {
                        list.Add($"{xy}{iPAddress}{text}/");
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Same as GetIP but without the loopback entries, so isPublic false returns an empty list.
        /// </summary>
        public static List<string> GetIPPublic(int Port, bool isPublic, string xy = "http://")
        {
            string text = "";
            if (Port != 80)
            {
                text = $":{Port}";
            }
            List<string> list = new List<string>();
            if (isPublic)
            {
                IPAddress[] addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                foreach (IPAddress iPAddress in addressList)
                {
                    if (iPAddress.ToString().IndexOf(':') == -1)
                    {
                        list.Add($"{xy}{iPAddress}{text}/");
                    }
                }
            }
            return list;
        }
    }
}
