// Services stand-in (stubs/Services): the cloud stores of the export — Dropbox (API v2: upload, download, list_folder)
// and OneDrive (Microsoft Graph: PUT/GET .../root:/path:/content, children lists) — storing, listing and handing back
// files for real in a folder on disk (CloudDir/dropbox, CloudDir/onedrive). Any bearer token is taken as signed in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Services
{
    public partial class ServicesServer
    {
        /// <summary>The file or folder for a store path ("/a/b.gpx"); null when the path leaves the store.</summary>
        string StorePath(string store, string path)
        {
            var root = Path.GetFullPath(Path.Combine(CloudDir, store));
            Directory.CreateDirectory(root);
            var full = Path.GetFullPath(Path.Combine(root, (path ?? "").Trim('/')));
            return full == root || full.StartsWith(root + Path.DirectorySeparatorChar) ? full : null;
        }

        static string Iso(DateTime t) => t.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);

        static string StableId(string s) => Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(s.ToLowerInvariant()))).Substring(0, 16);

        static bool SignedIn(Req r) => (r.H("Authorization") ?? "").StartsWith("Bearer ") && r.H("Authorization").Length > 7;

        // ---------------------------------------------------------------- Dropbox
        object DropboxMeta(string full, string shown)
        {
            bool dir = Directory.Exists(full);
            var name = Path.GetFileName(full.TrimEnd(Path.DirectorySeparatorChar));
            if (dir) return new Dictionary<string, object> { [".tag"] = "folder", ["name"] = name, ["path_lower"] = shown.ToLowerInvariant(), ["path_display"] = shown, ["id"] = "id:" + StableId(shown) };
            var fi = new FileInfo(full);
            return new Dictionary<string, object> { [".tag"] = "file", ["name"] = name, ["path_lower"] = shown.ToLowerInvariant(), ["path_display"] = shown, ["id"] = "id:" + StableId(shown),
                ["client_modified"] = Iso(fi.LastWriteTimeUtc), ["server_modified"] = Iso(fi.LastWriteTimeUtc), ["rev"] = fi.LastWriteTimeUtc.Ticks.ToString("x"), ["size"] = fi.Length, ["is_downloadable"] = true };
        }

        static Resp DropboxError(string summary, string tag) => Resp.Json(new Dictionary<string, object> { ["error_summary"] = summary, ["error"] = new Dictionary<string, object> { [".tag"] = "path", ["path"] = new Dictionary<string, string> { [".tag"] = tag } } }, 409);

        /// <summary>POST /2/files/upload (Dropbox-API-Arg {"path"}, body = file), /2/files/download (Dropbox-API-Arg {"path"};
        /// metadata in the Dropbox-API-Result header), /2/files/list_folder (JSON body {"path"}; "" = root).</summary>
        Resp Dropbox(Req r)
        {
            if (!SignedIn(r)) return Resp.Text("Error in call to API function \"" + r.Path.Substring(3) + "\": Must provide HTTP header \"Authorization\".", status: 400);
            var op = r.Path.Substring("/2/files/".Length);
            var arg = JObject.Parse(op == "upload" || op == "download" ? r.H("Dropbox-API-Arg") ?? "{}" : string.IsNullOrWhiteSpace(r.Body) ? "{}" : r.Body);
            string shown = (string)arg["path"] ?? "";
            var full = StorePath("dropbox", shown);
            if (full == null) return DropboxError("path/malformed_path/", "malformed_path");
            switch (op)
            {
                case "upload":
                    // Only the mode "add" is checked here, and a missing mode overwrites, though
                    // Dropbox's default mode is add; in the update mode, the rev is not compared
                    // with the stored file.
                    if ((arg["mode"] is JObject mo ? (string)mo[".tag"] : (string)arg["mode"]) == "add" && File.Exists(full)) return DropboxError("path/conflict/file/", "conflict");
                    Directory.CreateDirectory(Path.GetDirectoryName(full));
                    File.WriteAllBytes(full, r.BodyBytes);
                    return Resp.Json(DropboxMeta(full, shown));
                case "download":
                    if (!File.Exists(full)) return DropboxError("path/not_found/", "not_found");
                    var resp = new Resp { ContentType = "application/octet-stream", Body = File.ReadAllBytes(full) };
                    resp.Headers["Dropbox-API-Result"] = Newtonsoft.Json.JsonConvert.SerializeObject(DropboxMeta(full, shown));
                    return resp;
                case "list_folder":
                    if (!Directory.Exists(full)) return DropboxError("path/not_found/", "not_found");
                    var entries = Directory.EnumerateFileSystemEntries(full).OrderBy(e => e, StringComparer.Ordinal).Select(e => DropboxMeta(e, shown.TrimEnd('/') + "/" + Path.GetFileName(e)));
                    // The whole folder comes back in one answer with has_more false, where Dropbox
                    // pages long listings and continues them with the cursor through
                    // list_folder/continue.
                    return Resp.Json(new { entries, cursor = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(shown)), has_more = false });
            }
            return Resp.Text("Unknown API function: \"" + op + "\"", status: 404);
        }

        // ---------------------------------------------------------------- OneDrive (Microsoft Graph)
        object DriveItem(string full, string shown)
        {
            bool dir = Directory.Exists(full);
            var parent = "/drive/root:" + (Path.GetDirectoryName("/" + shown.Trim('/'))?.Replace('\\', '/').TrimEnd('/') ?? "");
            var info = dir ? (FileSystemInfo)new DirectoryInfo(full) : new FileInfo(full);
            var item = new Dictionary<string, object> { ["id"] = StableId(shown), ["name"] = info.Name, ["lastModifiedDateTime"] = Iso(info.LastWriteTimeUtc),
                ["createdDateTime"] = Iso(info.CreationTimeUtc), ["size"] = dir ? 0 : ((FileInfo)info).Length, ["parentReference"] = new { driveType = "personal", path = parent } };
            // Files always report application/octet-stream as their type, where Graph gives the
            // type it detects for the file.
            if (dir) item["folder"] = new { childCount = Directory.EnumerateFileSystemEntries(full).Count() };
            else item["file"] = new { mimeType = "application/octet-stream" };
            return item;
        }

        /// <summary>PUT|GET /v1.0/me/drive/root:/&lt;path&gt;:/content (store / download), GET /v1.0/me/drive/root/children and
        /// /v1.0/me/drive/root:/&lt;path&gt;:/children (list), GET /v1.0/me/drive/root:/&lt;path&gt; (item).</summary>
        Resp OneDrive(Req r)
        {
            if (!SignedIn(r)) return Resp.Json(new { error = new { code = "InvalidAuthenticationToken", message = "Access token is empty." } }, 401);
            var rest = r.Path.Substring(r.Path.IndexOf("/drive/", StringComparison.Ordinal) + "/drive/".Length);
            string path, what;
            if (rest == "root" || rest == "root/children") { path = ""; what = rest == "root" ? "" : "children"; }
            else if (rest.StartsWith("root:/"))
            {
                var inner = rest.Substring(6);
                int c = inner.IndexOf(":/", StringComparison.Ordinal);
                path = c < 0 ? inner.TrimEnd(':') : inner.Substring(0, c);
                what = c < 0 ? "" : inner.Substring(c + 2);
            }
            else return Resp.Json(new { error = new { code = "invalidRequest", message = "Invalid request" } }, 400);
            var full = StorePath("onedrive", path);
            var notFound = Resp.Json(new { error = new { code = "itemNotFound", message = "The resource could not be found." } }, 404);
            if (full == null) return Resp.Json(new { error = new { code = "invalidRequest", message = "Invalid path" } }, 400);
            if (what == "content" && r.Method == "PUT")
            {
                bool existed = File.Exists(full);
                Directory.CreateDirectory(Path.GetDirectoryName(full));
                File.WriteAllBytes(full, r.BodyBytes);
                return Resp.Json(DriveItem(full, path), existed ? 200 : 201);
            }
            // Graph answers a content GET with a 302 redirect to a download URL, while this stub
            // sends the file's bytes directly with status 200.
            if (what == "content") return File.Exists(full) ? new Resp { ContentType = "application/octet-stream", Body = File.ReadAllBytes(full) } : notFound;
            // Every child comes back in one answer with no @odata.nextLink, where Graph pages long
            // child lists.
            if (what == "children")
                return Directory.Exists(full) ? Resp.Json(new { value = Directory.EnumerateFileSystemEntries(full).OrderBy(e => e, StringComparer.Ordinal).Select(e => DriveItem(e, path.TrimEnd('/') + "/" + Path.GetFileName(e))) }) : notFound;
            return File.Exists(full) || Directory.Exists(full) ? Resp.Json(DriveItem(full, path)) : notFound;
        }
    }
}
