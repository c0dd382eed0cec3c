// Test helper: the repository's folders (root = the folder holding PAM.sln), the mail sink's folder.
using System.IO;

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
    }
}
