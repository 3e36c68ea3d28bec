// Replacement for macOS Foundation (Xamarin.Mac), which runs only on macOS: the members the first commit calls,
// doing the work on Linux. NSFileManager.TrashItem moves to the home trash by the freedesktop.org trash
// specification ($XDG_DATA_HOME/Trash, files/ and info/*.trashinfo); NSProcessInfo reads /etc/os-release.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Foundation
{
    public class NSDate
    {
        static readonly DateTime ReferenceDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        NSDate(double seconds)
        {
            SecondsSinceReferenceDate = seconds;
        }

        // seconds since 1 January 2001 00:00 UTC
        public double SecondsSinceReferenceDate { get; }

        /// <summary>
        /// Foundation throws an ArgumentException for a DateTime whose Kind is Unspecified; this
        /// stub converts it anyway, and ToUniversalTime treats it as local time.
        /// </summary>
        public static explicit operator NSDate(DateTime date)
        {
            return new NSDate((date.ToUniversalTime() - ReferenceDate).TotalSeconds);
        }
    }

    public class NSData
    {
        internal byte[] Bytes;

        public static NSData FromArray(byte[] bytes)
        {
            return new NSData { Bytes = bytes };
        }
    }

    public enum NSStringEncoding : ulong
    {
        UTF8 = 4,
    }

    public class NSString
    {
        readonly string _value;

        public NSString(string value)
        {
            _value = value;
        }

        public static NSString FromData(NSData data, NSStringEncoding encoding)
        {
            // The encoding argument is ignored, so the bytes are always read as UTF-8, unlike
            // Foundation, which decodes with the encoding given.
            return new NSString(Encoding.UTF8.GetString(data.Bytes));
        }

        public static explicit operator string(NSString s)
        {
            return s?._value;
        }
    }

    public class NSError
    {
        public NSError(string localizedDescription)
        {
            LocalizedDescription = localizedDescription;
        }

        public string LocalizedDescription { get; }
    }

    // A file URL.
    public class NSUrl
    {
        /// <summary>
        /// isDir is ignored in this stub, while Foundation uses it to mark the URL as a folder with
        /// a trailing slash.
        /// </summary>
        public NSUrl(string path, bool isDir)
        {
            Path = System.IO.Path.GetFullPath(path);
        }

        public static NSUrl FromFilename(string path)
        {
            return new NSUrl(path, Directory.Exists(path));
        }

        public NSUrl FilePathUrl => this;

        public string Path { get; }
    }

    public class NSFileManager
    {
        public static NSFileManager DefaultManager { get; } = new NSFileManager();

        // Moves the file or folder to the home trash; false with the error when it cannot.
        [System.Runtime.Versioning.UnsupportedOSPlatform("windows")]
        public bool TrashItem(NSUrl url, out NSUrl resultingItemUrl, out NSError error)
        {
            resultingItemUrl = null;
            error = null;
            try
            {
                string path = url.Path.TrimEnd('/');
                bool isDir = Directory.Exists(path);
                if (!isDir && !File.Exists(path))
                {
                    throw new FileNotFoundException("No such file or folder: " + path, path);
                }
                string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(data))
                {
                    data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                }
                var mode = UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute;
                string trash = Path.Combine(data, "Trash");
                Directory.CreateDirectory(trash, mode);
                string files = Directory.CreateDirectory(Path.Combine(trash, "files"), mode).FullName;
                string info = Directory.CreateDirectory(Path.Combine(trash, "info"), mode).FullName;
                string name = Path.GetFileName(path);
                for (int i = 1; ; i++)
                {
                    string candidate = i == 1 ? name : Path.GetFileNameWithoutExtension(name) + "." + i + Path.GetExtension(name);
                    string infoFile = Path.Combine(info, candidate + ".trashinfo");
                    string target = Path.Combine(files, candidate);
                    if (File.Exists(infoFile) || File.Exists(target) || Directory.Exists(target))
                    {
                        continue;
                    }
                    try
                    {
                        // The info file is made first and exclusively: it reserves the name.
                        using (var writer = new StreamWriter(new FileStream(infoFile, FileMode.CreateNew)))
                        {
                            writer.Write("[Trash Info]\nPath=" + string.Join("/", path.Split('/').Select(Uri.EscapeDataString))
                                + "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss") + "\n");
                        }
                    }
                    catch (IOException) when (File.Exists(infoFile))
                    {
                        continue;
                    }
                    try
                    {
                        if (isDir)
                        {
                            Directory.Move(path, target);
                        }
                        else
                        {
                            File.Move(path, target);
                        }
                    }
                    catch
                    {
                        File.Delete(infoFile);
                        throw;
                    }
                    resultingItemUrl = NSUrl.FromFilename(target);
                    return true;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                error = new NSError(ex.Message);
                return false;
            }
        }
    }

    public class NSProcessInfo
    {
        public static NSProcessInfo ProcessInfo { get; } = new NSProcessInfo();

        // e.g. "Debian GNU/Linux 13 (trixie) (Linux 6.12.0)"
        public string OperatingSystemVersionString
        {
            get
            {
                string name = File.Exists("/etc/os-release")
                    ? File.ReadLines("/etc/os-release").Where(l => l.StartsWith("PRETTY_NAME=")).Select(l => l.Substring(12).Trim('"')).FirstOrDefault()
                    : null;
                return (name ?? "Linux") + " (Linux " + Environment.OSVersion.Version + ")";
            }
        }
    }
}
