/*
 * Runs a line protocol session of type mUJ over loopback TCP: UpperSession answers each line in
 * capitals and ends the session on "bye". Connect binds a listener to a free port, connects a
 * client, hands the one accepted socket to the session and reports the session's Disposed event
 * through a TaskCompletionSource. Ask writes one line, then reads until the answer ends with the
 * terminator that mQO.HI3u(111466) returns, which it strips off. The tests check the answers,
 * closing by "bye", and closing when the client hangs up.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Pe;
using Xunit;

// J47: a line-based TCP protocol session (mUJ) on loopback.
public class PeLineSessionTests
{
    class Line : fUm { public string Text; }

    class Answer : qUs
    {
        public string Text;
        public bool Close;
        /// <summary>
        /// True only for the answer to "bye".
        /// </summary>
        public override bool qiw() => Close;
        public override string ToString() => Text;
    }

    // A session of the protocol: lines end with "\n", each is answered in capitals, "bye" closes.
    class UpperSession : mUJ
    {
        public readonly List<string> Done = new();
        public UpperSession() { wif("\n"); }
        protected override void TGVA() => BGVV();
        protected override fUm JGVE(string text) => new Line { Text = text };
        protected override qUs RGV9(fUm request)
        {
            string t = ((Line)request).Text;
            return new Answer { Text = t.ToUpperInvariant(), Close = t == "bye" };
        }
        /// <summary>
        /// Done is filled from the session's side and read by the test, both under the same lock.
        /// </summary>
        protected override void WGVm(fUm request) { lock (Done) Done.Add(((Line)request).Text); }
    }

    static (TcpClient client, UpperSession session, TaskCompletionSource closed) Connect()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var client = new TcpClient();
        client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        var session = new UpperSession();
        // Continuations run asynchronously, so the Disposed handler does not carry test code on
        // the session's thread.
        var closed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        session.Disposed += (s, e) => closed.TrySetResult();
        // After one accepted socket the listener stops, so each session serves exactly one client.
        session.CGVy(listener.AcceptTcpClient());
        listener.Stop();
        // A missing answer makes Read fail after 5 seconds instead of blocking the test.
        client.ReceiveTimeout = 5000;
        return (client, session, closed);
    }

    static string Ask(NetworkStream stream, string line)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(line + "\n");
        stream.Write(bytes, 0, bytes.Length);
        // Answers may arrive in pieces, so the text is collected until it ends with the
        // terminator, then returned without it.
        string end = mQO.HI3u(111466), text = "";
        var buffer = new byte[256];
        while (!text.EndsWith(end))
        {
            int n = stream.Read(buffer, 0, buffer.Length);
            // 0 bytes means the session closed the connection before the answer was complete.
            Assert.NotEqual(0, n);
            text += Encoding.ASCII.GetString(buffer, 0, n);
        }
        return text.Substring(0, text.Length - end.Length);
    }

    [Fact]
    public void ClientGetsAnswersUntilTheSessionCloses()
    {
        var (client, session, closed) = Connect();
        using (client)
        {
            NetworkStream stream = client.GetStream();
            Assert.Equal("HELLO", Ask(stream, "hello"));
            Assert.Equal("SECOND LINE", Ask(stream, "second line"));
            byte[] bye = Encoding.ASCII.GetBytes("bye\n");
            stream.Write(bye, 0, bye.Length);
            // "bye" is not read back; the test waits up to 5 seconds for Disposed, and Done holds
            // only the two earlier lines.
            Assert.True(closed.Task.Wait(5000));
            lock (session.Done) Assert.Equal(new[] { "hello", "second line" }, session.Done);
        }
    }

    [Fact]
    public void ClientHangingUpEndsTheSession()
    {
        var (client, session, closed) = Connect();
        Assert.Equal("PART", Ask(client.GetStream(), "part"));
        // Hanging up after one answer also ends the session and fires Disposed.
        client.Close();
        Assert.True(closed.Task.Wait(5000));
    }
}
