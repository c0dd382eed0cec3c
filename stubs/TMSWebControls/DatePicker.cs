// Stand-in for the TMSWebControls library: DatePicker, a date input server control (unpicked: DateTime.MinValue).
namespace TMSWebControls
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>Renders an &lt;input type="date"&gt; (value yyyy-MM-dd) that posts its date back; the date is kept in ViewState.</summary>
    public class DatePicker : WebControl, IPostBackDataHandler
    {
        public DatePicker() : base(HtmlTextWriterTag.Input) { }

        public DateTime Date
        {
            get { return ViewState["Date"] is DateTime ? (DateTime)ViewState["Date"] : DateTime.MinValue; }
            set { ViewState["Date"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "date");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Date == DateTime.MinValue ? "" : Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            base.AddAttributesToRender(writer);
        }

        /// <summary>Empty gives DateTime.MinValue; else yyyy-MM-dd, any invariant or current-culture date; unreadable text keeps the date.</summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string S = (postCollection[postDataKey] ?? "").Trim();
            DateTime D;
            if (S == "") D = DateTime.MinValue;
            else if (!DateTime.TryParseExact(S, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out D)
                && !DateTime.TryParse(S, CultureInfo.InvariantCulture, DateTimeStyles.None, out D)
                && !DateTime.TryParse(S, CultureInfo.CurrentCulture, DateTimeStyles.None, out D)) return false;
            bool Changed = D != Date;
            Date = D;
            return Changed;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { }
    }
}

namespace TMSWebControlsWeb
{
    /// <summary>Namespace of the web controls' design-time part; a page imports it but uses nothing from it.</summary>
    internal static class DesignNamespace { }
}
