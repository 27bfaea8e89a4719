// Stand-in: this project stands in for the update web service that the updater
// (NGCheckForUpdates.CheckForUpdatesData) asks for updates. It serves a folder - the manifest
// (manifest.xml) and the plug-in and application packages it names - over HTTP GET, on 127.0.0.1
// only. A request for "name.zip" when there is no such file but a folder "name" gets that folder
// as a zip, so packages can be kept as plain files (see sample/). It stops by itself after its
// lifetime.

using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    /// <summary>
    /// Serves the files of a folder over HTTP on 127.0.0.1: GET (and HEAD) of a file gives it,
    /// anything else 404 or 405. Each answer closes its connection.
    /// </summary>
    public class UpdateFolderServer : IDisposable
    {
        #region Members
        private const int MaxRequestHead = 16384;
        private static readonly TimeSpan ReadTimeout = TimeSpan.FromSeconds(10);
        private readonly string _Folder;
        private readonly int _RequestedPort;
        private readonly TimeSpan _Lifetime;
        private readonly ManualResetEvent _Stopped = new ManualResetEvent(false);
        private TcpListener _Listener;
        private Timer _LifetimeTimer;
        private int _Port;
        private TextWriter _Log;
        #endregion

        /// <summary>
        /// A server of the folder on the port (0: a free port, see Port), that stops by itself after
        /// the lifetime.
        /// </summary>
        public UpdateFolderServer(string folder, int port, TimeSpan lifetime)
        {
            this._Folder = Path.GetFullPath(folder);
            this._RequestedPort = port;
            this._Lifetime = lifetime;
        }

        #region Properties
        /// <summary>
        /// The address to give the updater (appconfig's /appconfig/settings/updates/address)
        /// </summary>
        public string Address
        {
            get { return "http://127.0.0.1:" + this._Port + "/"; }
        }

        /// <summary>
        /// Set when the server has stopped
        /// </summary>
        public WaitHandle Stopped
        {
            get { return this._Stopped; }
        }

        /// <summary>
        /// Where a line per request is written; null for none
        /// </summary>
        public TextWriter Log
        {
            get { return this._Log; }
            set { this._Log = value; }
        }
        #endregion

        public void Start()
        {
            this._Listener = new TcpListener(IPAddress.Loopback, this._RequestedPort);
            this._Listener.Start();
            this._Port = ((IPEndPoint)this._Listener.LocalEndpoint).Port;
            this._LifetimeTimer = new Timer(delegate { this.Stop(); }, null, this._Lifetime, Timeout.InfiniteTimeSpan);
            Thread accept = new Thread(this.Accept);
            accept.IsBackground = true;
            accept.Name = "Update server";
            accept.Start();
        }

        public void Stop()
        {
            lock (this._Stopped)
            {
                if (this._Stopped.WaitOne(0))
                {
                    return;
                }
                this._Listener.Stop();
                this._LifetimeTimer.Dispose();
                this._Stopped.Set();
            }
        }

        public void Dispose()
        {
            this.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = this._Listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { this.Serve(client); });
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = (int)ReadTimeout.TotalMilliseconds;
                    string head = ReadHead(stream);
                    string[] request = head.Split(new string[] { "\r\n" }, StringSplitOptions.None)[0].Split(' ');
                    if (request.Length != 3)
                    {
                        this.Answer(stream, head, 400, "Bad Request", null, null);
                        return;
                    }
                    if (request[0] != "GET" && request[0] != "HEAD")
                    {
                        this.Answer(stream, head, 405, "Method Not Allowed", null, null);
                        return;
                    }
                    byte[] body;
                    string type;
                    if (!this.Find(request[1], out body, out type))
                    {
                        this.Answer(stream, head, 404, "Not Found", null, null);
                        return;
                    }
                    this.Answer(stream, head, 200, "OK", type, request[0] == "HEAD" ? new byte[0] : body, body.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// The file the request's path names under the folder, or the folder "name" zipped for
        /// "name.zip". False for a path outside the folder or nothing there.
        /// </summary>
        private bool Find(string target, out byte[] body, out string type)
        {
            body = null;
            type = null;
            int query = target.IndexOf('?');
            string relative = Uri.UnescapeDataString(query >= 0 ? target.Substring(0, query) : target).TrimStart('/');
            if (relative.Length == 0)
            {
                return false;
            }
            string path = Path.GetFullPath(Path.Combine(this._Folder, relative));
            if (!path.StartsWith(this._Folder + Path.DirectorySeparatorChar))
            {
                return false;
            }
            string extension = Path.GetExtension(path).ToLowerInvariant();
            type = extension == ".xml" ? "application/xml" : (extension == ".zip" ? "application/zip" : "application/octet-stream");
            if (File.Exists(path))
            {
                body = File.ReadAllBytes(path);
                return true;
            }
            string folder = path.Substring(0, path.Length - extension.Length);
            if (extension == ".zip" && Directory.Exists(folder))
            {
                MemoryStream zip = new MemoryStream();
                ZipFile.CreateFromDirectory(folder, zip);
                body = zip.ToArray();
                return true;
            }
            return false;
        }

        private void Answer(Stream stream, string head, int status, string reason, string type, byte[] body)
        {
            this.Answer(stream, head, status, reason, type, body, body == null ? 0 : body.Length);
        }

        private void Answer(Stream stream, string head, int status, string reason, string type, byte[] body, int length)
        {
            StringBuilder answer = new StringBuilder();
            answer.Append("HTTP/1.1 " + status + " " + reason + "\r\n");
            if (type != null)
            {
                answer.Append("Content-Type: " + type + "\r\n");
            }
            answer.Append("Content-Length: " + length + "\r\n");
            answer.Append("Connection: close\r\n\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(answer.ToString());
            stream.Write(bytes, 0, bytes.Length);
            if (body != null)
            {
                stream.Write(body, 0, body.Length);
            }
            stream.Flush();
            TextWriter log = this._Log;
            if (log != null)
            {
                log.WriteLine(head.Split(new string[] { "\r\n" }, StringSplitOptions.None)[0] + " -> " + status + " (" + length + " bytes)");
            }
        }

        /// <summary>
        /// Reads up to the blank line that ends the request's head.
        /// </summary>
        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && head.Length < MaxRequestHead)
            {
                head.Append((char)b);
                if (head.Length >= 4 && head[head.Length - 4] == '\r' && head[head.Length - 3] == '\n' && head[head.Length - 2] == '\r' && head[head.Length - 1] == '\n')
                {
                    break;
                }
            }
            return head.ToString();
        }
    }
}
