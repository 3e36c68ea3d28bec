using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace LanraVia.Live.Cloud
{
    /// <summary>An FTP store; the parameter is the address "ftp://user:password@host:port/folder" (no user:
    /// anonymous). Each call logs in, works in binary passive mode (PASV), and quits; store paths are taken below the
    /// address's folder.</summary>
    public class FtpClient : ICloudServices
    {
        readonly Uri _address;

        public string Error { get; private set; }

        public FtpClient(string address)
        {
            _address = new Uri(address);
        }

        string Remote(string path) => "/" + (_address.AbsolutePath.Trim('/') + "/" + (path ?? "").Trim('/')).Trim('/');

        public Task<bool> Upload(string localfile, string remotefile)
        {
            return Session("STOR " + Remote(remotefile), data => { using (var f = File.OpenRead(localfile)) f.CopyTo(data); });
        }

        public async Task<List<string>> List(string remotefolder)
        {
            var names = new MemoryStream();
            if (!await Session("NLST " + Remote(remotefolder), data => data.CopyTo(names)))
                return null;
            return Encoding.UTF8.GetString(names.ToArray()).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(n => Path.GetFileName(n)).ToList();
        }

        public Task<bool> Download(string remotefile, string localfile)
        {
            return Session("RETR " + Remote(remotefile), data => { using (var f = File.Create(localfile)) data.CopyTo(f); });
        }

        /// <summary>Logs in, opens the passive data connection, sends the command and lets transfer read or write the
        /// data; false with the server's answer in Error when a step is refused.</summary>
        async Task<bool> Session(string command, Action<Stream> transfer)
        {
            Error = null;
            try
            {
                using (var control = new TcpClient())
                {
                    await control.ConnectAsync(_address.Host, _address.Port > 0 ? _address.Port : 21);
                    var stream = control.GetStream();
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    string Answer()
                    {
                        var line = reader.ReadLine() ?? "";
                        while (line.Length > 3 && line[3] == '-')
                        {
                            var code = line.Substring(0, 3);
                            do { line = reader.ReadLine() ?? ""; } while (!(line.StartsWith(code) && line.Length > 3 && line[3] == ' '));
                        }
                        return line;
                    }
                    string Command(string text)
                    {
                        var bytes = Encoding.UTF8.GetBytes(text + "\r\n");
                        stream.Write(bytes, 0, bytes.Length);
                        return Answer();
                    }
                    bool Ok(string answer, params char[] first)
                    {
                        if (answer.Length > 0 && first.Contains(answer[0]))
                            return true;
                        Error = answer;
                        return false;
                    }
                    var user = _address.UserInfo.Split(new[] { ':' }, 2);
                    if (!Ok(Answer(), '2'))
                        return false;
                    var login = Command("USER " + (string.IsNullOrEmpty(user[0]) ? "anonymous" : Uri.UnescapeDataString(user[0])));
                    if (login.StartsWith("3"))
                        login = Command("PASS " + (user.Length > 1 ? Uri.UnescapeDataString(user[1]) : ""));
                    if (!Ok(login, '2') || !Ok(Command("TYPE I"), '2'))
                        return false;
                    var pasv = Command("PASV");
                    if (!Ok(pasv, '2'))
                        return false;
                    var n = Regex.Match(pasv, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)").Groups.Cast<Group>().Skip(1).Select(g => int.Parse(g.Value)).ToArray();
                    using (var data = new TcpClient())
                    {
                        await data.ConnectAsync($"{n[0]}.{n[1]}.{n[2]}.{n[3]}", n[4] * 256 + n[5]);
                        if (!Ok(Command(command), '1'))
                            return false;
                        using (var datastream = data.GetStream())
                            transfer(datastream);
                    }
                    var done = Answer();
                    Command("QUIT");
                    return Ok(done, '2');
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return false;
            }
        }
    }
}
