// Stand-in for the cloud storage service that PriveNex and HxClStorage talk to (the real service is
// outside this repository). An HTTP server on 127.0.0.1 that keeps folders, files and resumable upload
// sessions in memory and answers the /idm/v1 and /stg/v1 routes the client calls. A request without
// "Authorization: Bearer TOKEN" (the token it was started with) gets 401. JSON answers carry the
// envelope {"Err","Cod","Msg","Pld"}; failures answer an HTTP error status with a plain-text body.
// Byte ranges follow RFC 7233 (the end byte is included). Chunks and joined uploads are checked
// against the MD5 tags the client sends (HxETagComputation).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace CloudStorageServer
{
    public sealed class StorageServer : IDisposable
    {
        private const string FOLDER = "/stg/v1/folder/";
        private const string FILE = "/stg/v1/file/";
        private const string UPLOAD = "/stg/v1/file/upl/";

        private sealed class Node
        {
            public long Id;
            public string Hash, Name;
            public Node Parent;
            public bool IsFolder;
            public byte[] Data = new byte[0];
            public int? Mime365;
            public DateTime Modified;
            public readonly List<Node> Children = new List<Node>();
        }

        private sealed class Session
        {
            public string Guid, Target, Name, Extension, GlobalETag;
            public long Size;
            public bool Overwrite;
            public int? Mime365;
            public DateTime Modified;
            public List<string> ChunkTags;
            public readonly Dictionary<int, byte[]> Chunks = new Dictionary<int, byte[]>();

            public List<int> Missing()
            {
                return Enumerable.Range(1, ChunkTags.Count).Where(n => !Chunks.ContainsKey(n)).ToList();
            }
        }

        /// <summary>A request body: its form fields and, for multipart, the file part.</summary>
        private sealed class Body
        {
            public NameValueCollection Form = new NameValueCollection();
            public byte[] File;
            public string FileName;
        }

        /// <summary>Ends a request with an HTTP error status and a plain-text message.</summary>
        private sealed class Refusal : Exception
        {
            public readonly int Status;
            public Refusal(int status, string message) : base(message) { Status = status; }
        }

        private readonly HttpListener m_oListener = new HttpListener();
        private readonly string m_sToken;
        private readonly Dictionary<string, Node> m_oNodes = new Dictionary<string, Node>();
        private readonly Dictionary<string, Session> m_oSessions = new Dictionary<string, Session>();
        private readonly Node m_oRoot;
        private long m_lNextId;
        private Thread m_oThread;

        public StorageServer(int port, string token)
        {
            m_sToken = token;
            BaseUrl = "http://127.0.0.1:" + port;
            QuotaMegabytes = 1024;
            m_oRoot = AddNode(null, "Home", true);
        }

        /// <summary>The origin to give the client, e.g. http://127.0.0.1:18080.</summary>
        public string BaseUrl { get; private set; }

        public int QuotaMegabytes { get; set; }

        public void Start()
        {
            m_oListener.Prefixes.Add(BaseUrl + "/");
            m_oListener.Start();
            m_oThread = new Thread(Serve) { IsBackground = true };
            m_oThread.Start();
        }

        public void Dispose()
        {
            if (m_oListener.IsListening) m_oListener.Stop();
            m_oListener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = m_oListener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    Answer(context);
                }
                catch (Refusal r)
                {
                    Send(context, r.Status, "text/plain", Encoding.UTF8.GetBytes(r.Message));
                }
                catch (Exception e)
                {
                    try { Send(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
                }
            }
        }

        private void Answer(HttpListenerContext c)
        {
            if (c.Request.Headers["Authorization"] != "Bearer " + m_sToken)
                throw new Refusal(401, "Unauthorized");
            string method = c.Request.HttpMethod;
            string path = c.Request.RawUrl.Split('?')[0];

            if (method == "GET" && path == "/idm/v1/info/profile")
                Json(c, new Dictionary<string, object>());
            else if (method == "GET" && path == "/stg/v1/info/space")
                Json(c, Space());
            else if (path.StartsWith(FOLDER + "tree/") && method == "GET")
                Json(c, Tree(Folder(Rest(path, FOLDER + "tree/"))));
            else if (path.StartsWith(FOLDER) && method == "GET")
            {
                Node folder = Folder(Rest(path, FOLDER));
                Json(c, ElFinder(new Dictionary<string, object> { { "cwd", Item(folder) }, { "files", folder.Children.Select(Item).ToList() } }));
            }
            else if (path.StartsWith(FOLDER) && method == "POST")
                Json(c, ElFinder(Added(CreateFolder(Folder(Rest(path, FOLDER)), Read(c.Request).Form["name"]))));
            else if (path.StartsWith(UPLOAD))
                Upload(c, method, path.Substring(UPLOAD.Length));
            else if (path == FILE && method == "POST")
                Json(c, ElFinder(Added(Store(Read(c.Request)))));
            else if (path.StartsWith(FILE))
                FileRoute(c, method, Rest(path, FILE));
            else
                throw new Refusal(404, "No route " + method + " " + path);
        }

        private void FileRoute(HttpListenerContext c, string method, string hash)
        {
            Node node;
            if (!m_oNodes.TryGetValue(hash, out node) || (node.IsFolder && method != "DELETE"))
                throw new Refusal(404, "No file " + hash);
            switch (method)
            {
                case "HEAD":
                    WebHeaderCollection h = c.Response.Headers;
                    h.Add("x-pad-365-item-fullname-b64", Convert.ToBase64String(Encoding.UTF8.GetBytes(node.Name)));
                    h.Add("x-pad-365-item-extension-b64", Convert.ToBase64String(Encoding.UTF8.GetBytes(Path.GetExtension(node.Name))));
                    h.Add("x-pad-365-item-mime-type", MimeMapping.GetMimeMapping(node.Name));
                    h.Add("x-pad-365-item-mime-365-type", (node.Mime365 ?? 99999).ToString(CultureInfo.InvariantCulture));
                    h.Add("x-pad-365-item-size", node.Data.Length.ToString(CultureInfo.InvariantCulture));
                    h.Add("x-pad-365-item-last-write-time-utc", node.Modified.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture));
                    Send(c, 200, null, new byte[0]);
                    break;
                case "OPTIONS":
                    Json(c, ElFinder(new Dictionary<string, object> { { "cwd", Item(node.Parent) }, { "files", new[] { Item(node) } }, { "size", node.Data.Length } }));
                    break;
                case "GET":
                    Download(c, node);
                    break;
                case "DELETE":
                    if (node == m_oRoot) throw new Refusal(403, "The root folder stays");
                    node.Parent.Children.Remove(node);
                    List<string> removed = new List<string>();
                    Remove(node, removed);
                    Json(c, new Dictionary<string, object> { { "removed", removed } });
                    break;
                default:
                    throw new Refusal(405, method + " not allowed on a file");
            }
        }

        /// <summary>Sends the file, or the part named by "Range: bytes=FIRST-LAST" (LAST included).</summary>
        private void Download(HttpListenerContext c, Node node)
        {
            long size = node.Data.Length, first = 0, last = size - 1;
            string range = c.Request.Headers["Range"];
            int status = 200;
            if (range != null)
            {
                string[] ends = range.Trim().Substring("bytes=".Length).Split('-');
                first = long.Parse(ends[0], CultureInfo.InvariantCulture);
                if (ends[1].Length > 0) last = Math.Min(last, long.Parse(ends[1], CultureInfo.InvariantCulture));
                if (first >= size || last < first)
                {
                    c.Response.Headers.Add("Content-Range", "bytes */" + size);
                    throw new Refusal(416, "Range not satisfiable");
                }
                c.Response.Headers.Add("Content-Range", string.Format(CultureInfo.InvariantCulture, "bytes {0}-{1}/{2}", first, last, size));
                status = 206;
            }
            c.Response.Headers.Add("Content-Disposition", "attachment; filename*=UTF-8''" + Uri.EscapeDataString(node.Name));
            byte[] part = new byte[last - first + 1];
            Array.Copy(node.Data, first, part, 0, part.Length);
            Send(c, status, "application/octet-stream", part);
        }

        private void Upload(HttpListenerContext c, string method, string rest)
        {
            if (method == "GET" && rest == "")
            {
                Json(c, m_oSessions.Values.Select(Pending).ToList());
                return;
            }
            if (method == "DELETE")
            {
                string guid = Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(rest)));
                if (!m_oSessions.Remove(guid)) throw new Refusal(404, "No upload session " + guid);
                Json(c, guid);
                return;
            }
            Body body = Read(c.Request);
            Session s;
            if (method == "PUT" && rest == "")
            {
                // An open session for the same file (same folder, name and tag) is resumed.
                s = m_oSessions.Values.FirstOrDefault(x => x.Target == (body.Form["target"] ?? "") && x.Name == body.Form["name"]
                    && x.Extension == body.Form["extension"] && x.GlobalETag == body.Form["globaletag"]);
                if (s == null) throw new Refusal(404, "No pending upload session for this file");
                Json(c, Pending(s));
            }
            else if (method == "POST" && rest == "")
            {
                s = new Session
                {
                    Guid = Guid.NewGuid().ToString(),
                    Target = body.Form["target"] ?? "",
                    Overwrite = body.Form["overwrite"] == "1",
                    Mime365 = Int(body.Form["mime365type"]),
                    Name = body.Form["name"],
                    Extension = body.Form["extension"],
                    GlobalETag = body.Form["globaletag"],
                    Size = long.Parse(body.Form["dimension"], CultureInfo.InvariantCulture),
                    Modified = DateTime.ParseExact(body.Form["FileLastChangeDatetimeUTC"], "yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal),
                    ChunkTags = JsonConvert.DeserializeObject<List<string>>(body.Form["subetag"] ?? "[]") ?? new List<string>(),
                };
                Folder(s.Target);
                m_oSessions.Add(s.Guid, s);
                Json(c, s.Guid);
            }
            else if (method == "PUT")
            {
                s = SessionOf(body);
                int n;
                if (!int.TryParse(rest, out n) || n < 1 || n > s.ChunkTags.Count || body.File == null)
                    throw new Refusal(400, "Bad chunk " + rest);
                if (Md5(body.File) != s.ChunkTags[n - 1])
                    throw new Refusal(400, "Chunk " + n + " does not match its tag");
                s.Chunks[n] = body.File;
                Json(c, n.ToString(CultureInfo.InvariantCulture));
            }
            else if (method == "PATCH" && rest == "")
            {
                s = SessionOf(body);
                List<int> missing = s.Missing();
                if (missing.Count > 0) throw new Refusal(409, "Missing chunks " + string.Join(",", missing));
                byte[] data = s.Chunks.OrderBy(p => p.Key).SelectMany(p => p.Value).ToArray();
                if (data.Length != s.Size || Md5(data) != s.GlobalETag)
                    throw new Refusal(400, "The joined file does not match its size and tag");
                Node node = Put(Folder(s.Target), s.Name + s.Extension, data, s.Overwrite, s.Mime365, s.Modified);
                m_oSessions.Remove(s.Guid);
                Json(c, node.Hash);
            }
            else
                throw new Refusal(405, method + " not allowed on uploads");
        }

        private Session SessionOf(Body body)
        {
            Session s;
            if (body.Form["guid"] == null || !m_oSessions.TryGetValue(body.Form["guid"], out s))
                throw new Refusal(404, "No upload session " + body.Form["guid"]);
            return s;
        }

        private Dictionary<string, object> Pending(Session s)
        {
            List<int> missing = s.Missing();
            return new Dictionary<string, object>
            {
                { "IsNew", false }, { "Guid", s.Guid }, { "Name", s.Name }, { "Extension", s.Extension }, { "Size", s.Size },
                { "IsBackup", false }, { "Mime365Type", s.Mime365 }, { "GlobalETag", s.GlobalETag },
                { "MissingChunks", missing }, { "IsComplete", missing.Count == 0 },
            };
        }

        /// <summary>A one-shot upload: form fields target, overwrite, mime365type, mtime[] and the file part.</summary>
        private Node Store(Body body)
        {
            if (body.File == null || string.IsNullOrEmpty(body.FileName)) throw new Refusal(400, "No file part");
            string mtime = body.Form["mtime[]"];
            DateTime modified = mtime == null ? DateTime.UtcNow
                : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(long.Parse(mtime, CultureInfo.InvariantCulture));
            return Put(Folder(body.Form["target"]), body.FileName, body.File, body.Form["overwrite"] == "1", Int(body.Form["mime365type"]), modified);
        }

        /// <summary>Adds a file to a folder; one of the same name is replaced only when overwrite is asked.</summary>
        private Node Put(Node folder, string name, byte[] data, bool overwrite, int? mime365, DateTime modified)
        {
            Node node = folder.Children.FirstOrDefault(x => x.Name == name);
            if (node != null && (node.IsFolder || !overwrite)) throw new Refusal(409, name + " already exists");
            if (node == null) node = AddNode(folder, name, false);
            node.Data = data;
            node.Mime365 = mime365;
            node.Modified = modified;
            return node;
        }

        private Node CreateFolder(Node parent, string name)
        {
            if (string.IsNullOrEmpty(name)) throw new Refusal(400, "No folder name");
            if (parent.Children.Any(x => x.Name == name)) throw new Refusal(409, name + " already exists");
            return AddNode(parent, name, true);
        }

        private Node AddNode(Node parent, string name, bool folder)
        {
            long id = ++m_lNextId;
            Node node = new Node { Id = id, Hash = "h" + id, Name = name, Parent = parent, IsFolder = folder, Modified = DateTime.UtcNow };
            m_oNodes.Add(node.Hash, node);
            if (parent != null) parent.Children.Add(node);
            return node;
        }

        private void Remove(Node node, List<string> removed)
        {
            foreach (Node child in node.Children) Remove(child, removed);
            m_oNodes.Remove(node.Hash);
            removed.Add(node.Hash);
        }

        /// <summary>The folder of a hash; an empty hash is the root.</summary>
        private Node Folder(string hash)
        {
            Node node;
            if (string.IsNullOrEmpty(hash)) return m_oRoot;
            if (!m_oNodes.TryGetValue(hash, out node) || !node.IsFolder) throw new Refusal(404, "No folder " + hash);
            return node;
        }

        private Dictionary<string, object> Space()
        {
            long used = m_oNodes.Values.Sum(n => (long)n.Data.Length);
            long reserved = m_oSessions.Values.Sum(s => s.Size);
            return new Dictionary<string, object>
            {
                { "DiskSpaceInMegabytes", QuotaMegabytes }, { "DiskSpaceUsedInBytes", used }, { "DiskSpaceUsedForBackupsInBytes", 0L },
                { "DiskSpaceUsedForUploadsInBytes", m_oSessions.Values.Sum(s => s.Chunks.Values.Sum(b => (long)b.Length)) },
                { "DiskSpaceReservedInBytes", reserved }, { "DiskSpaceAvailableInBytes", QuotaMegabytes * 1048576L - used - reserved },
            };
        }

        private Dictionary<string, object> Tree(Node folder)
        {
            List<object> folders = new List<object>();
            Stack<Node> todo = new Stack<Node>(folder.Children);
            while (todo.Count > 0)
            {
                Node n = todo.Pop();
                if (!n.IsFolder) continue;
                folders.Add(Summary(n));
                foreach (Node child in n.Children) todo.Push(child);
            }
            return new Dictionary<string, object>
            {
                { "Root", Summary(folder) }, { "Folders", folders },
                { "Areas", new[] { new Dictionary<string, object> { { "Id", 1 }, { "Na", m_oRoot.Name }, { "Tp", "REGULAR" }, { "Fh", m_oRoot.Hash } } } },
            };
        }

        private static Dictionary<string, object> Summary(Node n)
        {
            return new Dictionary<string, object> { { "Id", n.Id }, { "Pa", n.Parent == null ? (long?)null : n.Parent.Id }, { "Ar", 1 }, { "Na", n.Name }, { "Fh", n.Hash } };
        }

        private Dictionary<string, object> Item(Node n)
        {
            return new Dictionary<string, object>
            {
                { "name", n.Name }, { "hash", n.Hash }, { "phash", n.Parent == null ? null : n.Parent.Hash },
                { "mime", n.IsFolder ? "directory" : MimeMapping.GetMimeMapping(n.Name) }, { "mime365", n.Mime365 },
                { "ts", (long)(n.Modified - new DateTime(1970, 1, 1)).TotalSeconds }, { "size", n.Data.Length },
                { "read", true }, { "write", true }, { "locked", false }, { "volumeid", m_oRoot.Hash },
                { "dirs", n.Children.Any(x => x.IsFolder) }, { "isroot", n == m_oRoot }, { "isexternal", false }, { "rootvolumetype", 1 },
            };
        }

        private Dictionary<string, object> Added(Node n)
        {
            return new Dictionary<string, object> { { "added", new[] { Item(n) } }, { "hashes", new Dictionary<string, string>() }, { "changed", new object[0] }, { "removed", new object[0] } };
        }

        private static object ElFinder(Dictionary<string, object> value)
        {
            return new Dictionary<string, object> { { "ContentType", "application/json" }, { "Value", value } };
        }

        private static string Rest(string path, string prefix)
        {
            return Uri.UnescapeDataString(path.Substring(prefix.Length)).TrimEnd('/');
        }

        private static int? Int(string s)
        {
            return s == null ? (int?)null : int.Parse(s, CultureInfo.InvariantCulture);
        }

        private static string Md5(byte[] data)
        {
            using (MD5 md5 = MD5.Create()) return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>Reads a url-encoded or multipart/form-data body.</summary>
        private static Body Read(HttpListenerRequest request)
        {
            MemoryStream buffer = new MemoryStream();
            request.InputStream.CopyTo(buffer);
            byte[] data = buffer.ToArray();
            Body body = new Body();
            string type = request.ContentType ?? "";
            int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (!type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) || b < 0)
            {
                body.Form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(data));
                return body;
            }
            byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + type.Substring(b + 9).Split(';')[0].Trim('"'));
            byte[] blank = Encoding.ASCII.GetBytes("\r\n\r\n");
            // The body starts with the delimiter less its CRLF; a delimiter followed by "--" ends it.
            int after = IndexOf(data, delimiter.Skip(2).ToArray(), 0) + delimiter.Length - 2;
            while (after >= delimiter.Length - 2 && after + 2 <= data.Length && data[after] != '-')
            {
                int start = after + 2;
                int headersEnd = IndexOf(data, blank, start);
                int next = IndexOf(data, delimiter, headersEnd);
                if (headersEnd < 0 || next < 0) throw new Refusal(400, "Bad multipart body");
                string headers = Encoding.UTF8.GetString(data, start, headersEnd - start);
                byte[] content = new byte[next - headersEnd - 4];
                Array.Copy(data, headersEnd + 4, content, 0, content.Length);
                string name = Attribute(headers, "name"), fileName = Attribute(headers, "filename");
                if (fileName != null)
                {
                    body.File = content;
                    body.FileName = fileName;
                }
                else
                    body.Form.Add(name, Encoding.UTF8.GetString(content));
                after = next + delimiter.Length;
            }
            return body;
        }

        private static string Attribute(string headers, string name)
        {
            int i = headers.IndexOf("; " + name + "=\"", StringComparison.OrdinalIgnoreCase);
            if (i < 0) return null;
            i += name.Length + 4;
            return headers.Substring(i, headers.IndexOf('"', i) - i);
        }

        private static int IndexOf(byte[] data, byte[] pattern, int start)
        {
            for (int i = Math.Max(start, 0); i + pattern.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        private static void Json(HttpListenerContext c, object payload)
        {
            string json = JsonConvert.SerializeObject(new Dictionary<string, object> { { "Err", false }, { "Cod", 0 }, { "Msg", "" }, { "Pld", payload } });
            Send(c, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
        }

        private static void Send(HttpListenerContext c, int status, string type, byte[] data)
        {
            c.Response.StatusCode = status;
            if (type != null) c.Response.ContentType = type;
            c.Response.ContentLength64 = data.Length;
            c.Response.OutputStream.Write(data, 0, data.Length);
            c.Response.Close();
        }
    }
}
