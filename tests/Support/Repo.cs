// Test helper: the repository's folders (root = the folder holding PAM.sln), the mail sink's folder, and the files the program writes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests
{
    public static class Repo
    {
        public static readonly string Root = Find(Path.GetDirectoryName(typeof(Repo).Assembly.Location));
        public static string Run => Path.Combine(Root, "run");
        public static string Mail => Path.Combine(Run, "mail");

        static string Find(string dir)
        {
            while (!File.Exists(Path.Combine(dir, "PAM.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>The messages the SMTP sink kept since that time.</summary>
        public static IEnumerable<string> MailsSince(DateTime since) =>
            Directory.GetFiles(Mail, "*.eml").Where(f => File.GetLastWriteTime(f) >= since).Select(File.ReadAllText);

        /// <summary>pdftotext's text of a PDF file, runs of spaces and tabs folded.</summary>
        public static string PdfText(string file)
        {
            var psi = new ProcessStartInfo("pdftotext", "-layout \"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi)) { string text = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return Regex.Replace(text, "[ \\t]+", " "); }
        }
    }
}
