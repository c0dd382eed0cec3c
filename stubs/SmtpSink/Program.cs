// Stand-in SMTP server that keeps messages as files: SmtpSink [mail folder] [port] (env PAM_SMTP_PORT), on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Accepts any envelope on the loopback address and writes each message, headed by X-Sink-From and
/// X-Sink-To lines, to a .eml file in the folder instead of delivering it.
/// </summary>
static class SmtpSink
{
    static string folder;
    static int count;

    static void Main(string[] args)
    {
        folder = Path.GetFullPath(args.Length > 0 ? args[0] : "mail");
        string portText = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("PAM_SMTP_PORT");
        int port = string.IsNullOrEmpty(portText) ? 25 : int.Parse(portText);
        Directory.CreateDirectory(folder);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SMTP sink on 127.0.0.1:" + port + ", mail to " + folder);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        using (var reader = new StreamReader(stream, new UTF8Encoding(false)))
        using (var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
        {
            try
            {
                writer.WriteLine("220 localhost SMTP sink");
                string from = null, line;
                var to = new StringBuilder();
                while ((line = reader.ReadLine()) != null)
                {
                    string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    // Commands are not checked for order, so RCPT before MAIL is accepted where a
                    // real SMTP server answers 503, and neither AUTH nor STARTTLS is offered.
                    if (cmd == "EHLO") { writer.WriteLine("250-localhost"); writer.WriteLine("250 8BITMIME"); }
                    else if (cmd == "HELO") writer.WriteLine("250 localhost");
                    else if (cmd == "MAIL") { from = line.Substring(line.IndexOf(':') + 1).Trim(); to.Clear(); writer.WriteLine("250 OK"); }
                    else if (cmd == "RCPT") { to.Append(line.Substring(line.IndexOf(':') + 1).Trim()).Append(' '); writer.WriteLine("250 OK"); }
                    else if (cmd == "DATA")
                    {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var message = new StringBuilder();
                        message.Append("X-Sink-From: ").Append(from).Append("\r\nX-Sink-To: ").Append(to.ToString().Trim()).Append("\r\n");
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        int n = Interlocked.Increment(ref count);
                        string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + n + ".eml";
                        File.WriteAllText(Path.Combine(folder, name), message.ToString(), new UTF8Encoding(false));
                        writer.WriteLine("250 OK queued as " + name);
                    }
                    else if (cmd == "RSET") { from = null; to.Clear(); writer.WriteLine("250 OK"); }
                    else if (cmd == "NOOP") writer.WriteLine("250 OK");
                    else if (cmd == "QUIT") { writer.WriteLine("221 Bye"); break; }
                    else writer.WriteLine("502 Command not implemented");
                }
            }
            catch (IOException) { }
        }
    }
}
