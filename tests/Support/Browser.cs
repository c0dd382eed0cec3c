// Test helper: a small browser for the running program (cookies, GET, postbacks that send the page's fields back).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Acts as a small browser for the running application. It keeps cookies in one container, plus
    /// the last answer's URL, status, content type, bytes and text. Each Send with a text answer is
    /// parsed by ReadForm into Fields and the form action. PostBack, Submit and Click then send
    /// those fields back with changes and with the button or event values, as a WebForms postback
    /// does. Get or Login must come first, since PostBack resolves against Url. Answers of 500 or
    /// more throw unless ThrowOnError is false.
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// The PAM_URL environment variable overrides the local default; the login page and
        /// ExpireSession both resolve against it.
        /// </summary>
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("PAM_URL") ?? "http://127.0.0.1:8080/";
        readonly CookieContainer cookies = new CookieContainer();
        public Uri Url { get; private set; }
        public int Status { get; private set; }
        public string ContentType { get; private set; }
        public byte[] Body { get; private set; }
        public string Html { get; private set; }
        /// <summary>When false, an answer of 500 or more is kept instead of thrown.</summary>
        public bool ThrowOnError = true;

        /// <summary>Form fields of the last page as a browser would send them (no buttons).</summary>
        public Dictionary<string, string> Fields { get; } = new Dictionary<string, string>();
        /// <summary>Name -> type of every input, select ("select") and textarea ("textarea") of the last page.</summary>
        public Dictionary<string, string> Inputs { get; } = new Dictionary<string, string>();
        /// <summary>
        /// The form's action attribute from the last parsed page, already HTML-decoded by Attr;
        /// null when that page had no form.
        /// </summary>
        string action;

        /// <summary>The page that answered: the file name the form posts back to (Server.Transfer keeps the URL).</summary>
        public string Page => Regex.Match(Html, "<form\\b[^>]*action=\"[^\"]*?([\\w.]+)\"").Groups[1].Value;

        /// <summary>The text of some HTML: tags as spaces, entities decoded, white space folded.</summary>
        public static string Text(string html) => Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]+>", " ")), "\\s+", " ");

        /// <summary>Drops the session cookie, as when the session expires.</summary>
        public void ExpireSession() { foreach (Cookie c in cookies.GetCookies(new Uri(BaseUrl))) c.Expired = true; }

        /// <summary>
        /// Resolved against the current page, or against BaseUrl before any request; an absolute
        /// address is used as it stands.
        /// </summary>
        public string Get(string page) => Send(new Uri(Url ?? new Uri(BaseUrl), page), null);

        public string Login(string user, string password)
        {
            // The login form is loaded first, so its hidden fields go back with the credentials.
            Get(new Uri(new Uri(BaseUrl), "Inicio4.aspx").ToString());
            return Click("btLogin", new Dictionary<string, string> { ["edUser"] = user, ["edPassword"] = password });
        }

        /// <summary>Presses an image button (sends name.x / name.y).</summary>
        public string Click(string imageButton, IDictionary<string, string> changes = null) =>
            PostBack(changes, extra: new Dictionary<string, string> { [imageButton + ".x"] = "5", [imageButton + ".y"] = "5" });

        /// <summary>Presses a submit button (sends its name and value).</summary>
        public string Submit(string button, IDictionary<string, string> changes = null)
        {
            // If the page has no input of that name, the match is empty, Attr returns null, and
            // the button is sent with an empty value.
            var m = Regex.Match(Html, "<input[^>]*\\bname=\"" + Regex.Escape(button) + "\"[^>]*>", RegexOptions.IgnoreCase);
            return PostBack(changes, extra: new Dictionary<string, string> { [button] = Attr(m.Value, "value") ?? "" });
        }

        /// <summary>Posts the form back with the current field values, the changes, and __EVENTTARGET/__EVENTARGUMENT.</summary>
        public string PostBack(IDictionary<string, string> changes = null, string eventTarget = null, string eventArgument = null,
            IDictionary<string, string> extra = null)
        {
            // Works on a copy, so Fields keeps the values the page was served with.
            var form = new Dictionary<string, string>(Fields);
            if (eventTarget != null) { form["__EVENTTARGET"] = eventTarget; form["__EVENTARGUMENT"] = eventArgument ?? ""; }
            // extra is applied after changes, so button values win on a clash. A null value
            // removes the field from the post.
            foreach (var src in new[] { changes, extra })
                if (src != null) foreach (var kv in src) { if (kv.Value == null) form.Remove(kv.Key); else form[kv.Key] = kv.Value; }
            var body = new StringBuilder();
            foreach (var kv in form)
                body.Append(body.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(kv.Key)).Append('=').Append(WebUtility.UrlEncode(kv.Value));
            // Posts to the form's action resolved against the current URL, or back to the current
            // URL when there was no form.
            return Send(new Uri(Url, WebUtility.HtmlDecode(action ?? Url.ToString())), body.ToString());
        }

        string Send(Uri url, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookies;
            // Both timeouts are 600000 ms, that is ten minutes, for slow reports and PDF
            // generation.
            request.Timeout = request.ReadWriteTimeout = 600000;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                var bytes = Encoding.UTF8.GetBytes(form);
                using (var s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var s = response.GetResponseStream())
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                // ResponseUri is the address after any redirects, so the next relative request
                // resolves from there.
                Url = response.ResponseUri;
                Status = (int)response.StatusCode;
                ContentType = response.ContentType ?? "";
                Body = ms.ToArray();
            }
            // Only text answers are decoded. A PDF leaves Html empty.
            Html = ContentType.StartsWith("text/") ? Encoding.UTF8.GetString(Body) : "";
            if (Status >= 500 && ThrowOnError)
                throw new InvalidOperationException(Status + " from " + Url + ": " + Regex.Replace(Html, "<[^>]+>|\\s+", " ").Trim());
            // An answer that is not text skips ReadForm, so Fields and action stay those of the
            // page before it. That lets a test submit that earlier form again.
            if (Html != "") ReadForm();
            return Html;
        }

        void ReadForm()
        {
            Fields.Clear(); Inputs.Clear();
            // An empty match, when there is no form, makes action null.
            action = Attr(Regex.Match(Html, "<form\\b[^>]*>", RegexOptions.IgnoreCase).Value, "action");
            var controls = new Regex("<input\\b[^>]*>|<select\\b[^>]*>.*?</select>|<textarea\\b[^>]*>.*?</textarea>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            foreach (Match m in controls.Matches(Html))
            {
                // Attributes are read from the opening tag only; controls without a name are never
                // posted and are skipped.
                string tag = Regex.Match(m.Value, "<[^>]*>").Value, name = Attr(tag, "name");
                if (name == null) continue;
                // An input's kind is its type, "text" when missing. Otherwise the tag name is
                // read: 6 letters for "select", 8 for "textarea".
                string kind = m.Value.StartsWith("<input", StringComparison.OrdinalIgnoreCase) ? (Attr(tag, "type") ?? "text").ToLowerInvariant()
                    : m.Value.Substring(1, m.Value.StartsWith("<select", StringComparison.OrdinalIgnoreCase) ? 6 : 8).ToLowerInvariant();
                // Inputs records disabled controls as well; only Fields leaves them out.
                Inputs[name] = kind;
                if (Attr(tag, "disabled") != null) continue;
                if (kind == "select")
                {
                    var options = Regex.Matches(m.Value, "<option\\b([^>]*)>(.*?)</option>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Match chosen = null;
                    // Keeps the first option, unless a later one is selected and the kept one is
                    // not. Example: options a, b selected, c selected gives b.
                    foreach (Match o in options) if (chosen == null || Attr(o.Value, "selected") != null && Attr(chosen.Value, "selected") == null) chosen = o;
                    // Appending ">" gives Attr's lookahead something to end on. Without a value
                    // attribute, the option's decoded text is sent.
                    if (chosen != null) Fields[name] = Attr(chosen.Groups[1].Value + ">", "value") ?? WebUtility.HtmlDecode(chosen.Groups[2].Value.Trim());
                }
                else if (kind == "textarea") Fields[name] = WebUtility.HtmlDecode(Regex.Replace(m.Value, "^<[^>]*>|</textarea>$", "", RegexOptions.IgnoreCase).TrimStart('\r', '\n'));
                else if (kind == "checkbox" || kind == "radio") { if (Attr(tag, "checked") != null) Fields[name] = Attr(tag, "value") ?? "on"; }
                else if (kind != "submit" && kind != "image" && kind != "button" && kind != "reset") Fields[name] = Attr(tag, "value") ?? "";
            }
        }

        static string Attr(string tag, string name)
        {
            // The attribute must follow white space. Its value may be double- or single-quoted,
            // bare, or absent, as for selected or disabled; when absent the result is "", which is
            // not null.
            var m = Regex.Match(tag, "\\s" + name + "(?:\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+)))?(?=[\\s/>])", RegexOptions.IgnoreCase);
            return !m.Success ? null : WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
        }
    }
}
