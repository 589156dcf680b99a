// Stands in for the framework's page side (Ixlelin.Framework.UI), which this project does not have.
// BaseAction is the page handler of the web host. XLiveManagement (the sign-in session) and Window
// (the renderer: one plain HTML form that posts back to the page) are plain stand-ins.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    public abstract class BaseAction : IHttpHandler
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public string ZZEventArgs { get; set; }
        public string ZZVIEW_STATUS_CODE { get; set; }

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            OnInit(context);
            Process();
            context.Response.ContentType = "text/html; charset=utf-8";
            var writer = new HtmlTextWriter(context.Response.Output);
            Render(writer);
            writer.Flush();
        }

        public virtual void OnInit(HttpContext context) { }

        /// <summary>Runs the handler that ZZEventArgs names: "RETRIEVE;code", "DEFAULT", "ADDNEW", "UPDATE", "DELETE", "USERDEF;action;code".</summary>
        public virtual void Process()
        {
            string[] args = (ZZEventArgs ?? "").Split(';');
            string first = args.Length > 1 ? args[1] : "";
            string second = args.Length > 2 ? args[2] : "";
            switch (args[0])
            {
                case "RETRIEVE": OnRetrieve(first); break;
                case "DEFAULT": OnDefault(); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                case "USERDEF": OnUserDef(first, second); break;
            }
        }

        public virtual void Render(HtmlTextWriter objTextWriter) { }
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }
    }

    /// <summary>The status values that a request carries; "" when absent.</summary>
    public class XStatus
    {
        private static readonly string[] Names = { "ZZLiveBlock", "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage",
            "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "LOGON_LANG", "IsPostBack" };
        internal readonly VContexts Values = new VContexts();

        public void OnInit(HttpContext context)
        {
            foreach (string name in Names) Values[name] = context.Request[name] ?? "";
        }

        public string this[string name]
        {
            get { return Values.getValue(name); }
            set { Values[name] = value; }
        }
    }

    /// <summary>The sign-in session, a plain stand-in: the values of a live block from table ZZLIVE.</summary>
    public class XLiveManagement
    {
        private static readonly XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public string DbName { get; set; }

        public VContexts this[string liveBlock]
        {
            get
            {
                List<VContexts> rows = new StreamContext(DbName).Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @0", liveBlock ?? "");
                return rows.Count > 0 ? rows[0] : new VContexts();
            }
        }
    }

    public class ZZCaptions
    {
        private List<VContexts> _Captions = new List<VContexts>();

        public string DbName { get; set; }

        public void LoadCaption()
        {
            _Captions = new StreamContext(DbName).Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION");
        }

        /// <summary>The caption of a label of a screen; a label without one shows its id.</summary>
        public string Caption(string uid, string labelId)
        {
            VContexts row = _Captions.FirstOrDefault(c => c.getValue("UID_CODE") == uid && c.getValue("LABEL_ID") == labelId);
            return row == null ? labelId : row.getValue("CAPTION");
        }

        public string Caption(string labelId)
        {
            return Caption("", labelId);
        }
    }

    /// <summary>
    /// Values kept per panel from one request to the next, as the request fields "panel.name", and
    /// "panel.name:key" for the values of a VContexts.
    /// </summary>
    public class WebPanels
    {
        private readonly VContexts _Values = new VContexts();
        private readonly Dictionary<string, VContexts> _Contexts = new Dictionary<string, VContexts>();

        public string this[string panel, string name]
        {
            get { return _Values.getValue(panel + "." + name); }
            set { _Values[panel + "." + name] = value ?? ""; }
        }

        public void setValue(string panel, string name, VContexts values)
        {
            _Contexts[panel + "." + name] = values;
        }

        public VContexts getVContexts(string panel, string name)
        {
            VContexts values;
            return _Contexts.TryGetValue(panel + "." + name, out values) ? values : new VContexts();
        }

        internal void Load(HttpRequest request)
        {
            IEnumerable<string> keys = request.QueryString.AllKeys;
            if (request.HttpMethod == "POST") keys = keys.Concat(request.Form.AllKeys);
            foreach (string key in keys.Where(k => k != null))
            {
                Match match = Regex.Match(key, @"^(\w+\.\w+)(?::(\w+))?$");
                if (!match.Success) continue;
                if (!match.Groups[2].Success) _Values[key] = request[key];
                else
                {
                    if (!_Contexts.ContainsKey(match.Groups[1].Value)) _Contexts[match.Groups[1].Value] = new VContexts();
                    _Contexts[match.Groups[1].Value][match.Groups[2].Value] = request[key];
                }
            }
        }

        internal void Render(HtmlTextWriter writer)
        {
            foreach (var value in _Values) Window.Hidden(writer, value.Key, value.Value);
            foreach (var context in _Contexts)
            {
                foreach (var value in context.Value) Window.Hidden(writer, context.Key + ":" + value.Key, value.Value);
            }
        }
    }

    public class dbTab
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; private set; }

        public void Create()
        {
            Panels = new WebPanels();
        }
    }

    public class AComponent
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public string STATUS_CODE { get; set; }
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; }
        public int ROWSPAN { get; set; }
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }
        public string OnBlurEvents { get; set; }
        public string UGET_CODE { get; set; }
        public WebBrowser Browser { get; set; }

        internal virtual void RenderInput(HtmlTextWriter writer, string attributes)
        {
            writer.Write("<input type=\"text\" name=\"" + Window.Encode(Name) + "\" value=\"" + Window.Encode(Text) + "\" size=\""
                + Math.Max(Length, 1) + "\"" + attributes + ">");
        }
    }

    public class WebTextBox : AComponent { }

    public class WebDigitBox : AComponent { }

    public class WebFloatBox : AComponent { }

    public class WebDateBox : AComponent
    {
        public string Title { get; set; }

        internal override void RenderInput(HtmlTextWriter writer, string attributes)
        {
            base.RenderInput(writer, attributes + " title=\"" + Window.Encode(Title) + "\"");
        }
    }

    public class WebMemoBox : AComponent
    {
        internal override void RenderInput(HtmlTextWriter writer, string attributes)
        {
            writer.Write("<textarea name=\"" + Window.Encode(Name) + "\" cols=\"" + Math.Max(Length, 1) + "\"" + attributes + ">"
                + HttpUtility.HtmlEncode(Text) + "</textarea>");
        }
    }

    public class WebCheckBox : AComponent
    {
        internal override void RenderInput(HtmlTextWriter writer, string attributes)
        {
            writer.Write("<input type=\"checkbox\" name=\"" + Window.Encode(Name) + "\" value=\"Y\"" + (Text == "Y" ? " checked" : "") + attributes + ">");
        }
    }

    public class WebHideBox : AComponent { }

    public class WebCaption : AComponent
    {
        internal override void RenderInput(HtmlTextWriter writer, string attributes)
        {
            writer.Write("<span id=\"" + Window.Encode(Name) + "\">" + HttpUtility.HtmlEncode(Text) + "</span>");
        }
    }

    /// <summary>Offers the values of ACTIVE_FIELD ("TABLE.COLUMN") to pick from.</summary>
    public class WebBrowser
    {
        public string UGET_CODE { get; set; }
        public string Data_Viewer { get; set; }
        public string ACTIVE_FIELD { get; set; }

        internal List<string> Values(StreamContext trans)
        {
            string[] field = (ACTIVE_FIELD ?? "").Split('.');
            string column = field.Length == 2 ? StreamContext.Resolve(field[1], trans.Columns(field[0])) : null;
            if (column == null) return new List<string>();
            return trans.Rows("SELECT DISTINCT " + column + " AS V FROM " + field[0] + " ORDER BY 1 LIMIT 100").Select(r => r.getValue("V")).ToList();
        }
    }

    public class XForm
    {
        internal readonly List<AComponent> Objects = new List<AComponent>();
        internal readonly List<AComponent> AuthObjects = new List<AComponent>();
        internal List<VContexts> Depends = new List<VContexts>();

        public string UID_CODE { get; set; }
        public string DbName { get; set; }

        public void AddObject(AComponent objComponent)
        {
            Objects.Add(objComponent);
        }

        public void AuthObject(AComponent objComponent)
        {
            AuthObjects.Add(objComponent);
        }

        public void AddXDepend(List<VContexts> depends)
        {
            Depends = depends;
        }
    }

    public class XOption
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
    }

    /// <summary>The screen's field dependencies, from table ZZDEPEND.</summary>
    public class XDepend
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> Depends { get; private set; }

        public void Process()
        {
            Depends = Trans.Rows("SELECT * FROM ZZDEPEND WHERE UID_CODE = @0", UID_CODE);
        }
    }

    /// <summary>The screen's user-defined fields, from table ZZCDF.</summary>
    public class ZZCDF
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; private set; }

        public void Process()
        {
            ZZCDFS = Trans.Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    public class WebOption
    {
        internal readonly List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();

        public string Name { get; set; }
        public string Text { get; set; }
        public string STATUS_CODE { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }

        public void Add(string value, string caption)
        {
            Options.Add(new KeyValuePair<string, string>(value, caption));
        }

        /// <summary>A choice of columns; a hidden one keeps its value, else its first option.</summary>
        internal void Render(HtmlTextWriter writer)
        {
            if (STATUS_CODE == "HIDDEN")
            {
                Window.Hidden(writer, Name, !string.IsNullOrEmpty(Text) || Options.Count == 0 ? Text : Options[0].Key);
                return;
            }
            writer.Write("<select name=\"" + Window.Encode(Name) + "\">");
            foreach (var option in Options)
            {
                writer.Write("<option value=\"" + Window.Encode(option.Key) + "\"" + (option.Key == Text ? " selected" : "") + ">"
                    + HttpUtility.HtmlEncode(option.Value) + "</option>");
            }
            writer.Write("</select>");
        }
    }

    public class WebLookup
    {
        internal const string FieldName = "Txt_Quick_Data";

        public string Text { get; set; }
        public string UGET_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public WebOption XWebOption { get; set; }
    }

    /// <summary>
    /// The grid: runs the stored query USQL_CODE with its where clauses and keeps one page of
    /// PageSize rows, each with its PK_DATA. Picking a row posts "RETRIEVE;PICKUP" with that PK_DATA.
    /// </summary>
    public class WebCellsPanel
    {
        private readonly List<string[]> _Equals = new List<string[]>();
        private readonly List<string[]> _Clauses = new List<string[]>();
        private Wxf _Rows = new Wxf();
        private bool _More;

        public string ZZMUKI_EDITION { get; set; }
        public string Name { get; set; }
        public string UID_CODE { get; set; }
        public string USQL_CODE { get; set; }
        public string STATUS_CODE { get; set; }
        public bool IsRender { get; set; }
        public string DbName { get; set; }
        public int PageSize { get; set; }
        public bool WxfLook_Up { get; set; }
        public StreamContext Trans { get; set; }
        public VContexts VIEW_STATUS = new VContexts();
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public string ZZEventArgs { get; set; }
        public string Pointer_Value { get; set; }

        public void OnInit(HttpContext objHttpContext)
        {
            VIEW_STATUS["PAGE"] = objHttpContext.Request[Name + "_PAGE"] ?? "1";
        }

        public void AddSimpleWhereClause(string table, string column, string value)
        {
            _Equals.Add(new[] { table, column, value });
        }

        public void AddXWhereClause(string mode, string columns, string value)
        {
            _Clauses.Add(new[] { mode, columns, value });
        }

        public void Process()
        {
            var statement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE };
            statement.Process(USQL_CODE);
            ZZQLite query = statement.oZZQLite;
            foreach (string[] clause in _Equals) query.AddEquals(clause[0], clause[1], clause[2]);
            foreach (string[] clause in _Clauses) query.AddXWhereClause(clause[0], clause[1], clause[2]);
            query.Make();

            int page = Math.Max(VIEW_STATUS.getInteger("PAGE"), 1);
            var rows = new QueryRows(Trans) { CommandText = query.SQLStatement, Top = page * PageSize + 1 };
            rows.Open();
            _Rows = new Wxf();
            _Rows.XDeclareStart();
            foreach (AttributeMapping mapping in query.AttributeMappings) _Rows.XDeclare(mapping);
            _Rows.XDeclareFinal();
            var column = new ZZCOLUMN { Trans = Trans };
            for (int n = 0; !rows.EOF; n++, rows.MoveNext())
            {
                if (n < (page - 1) * PageSize) continue;
                if (n >= page * PageSize) break;
                _Rows.AddNew();
                var keys = new List<string>();
                for (int i = 0; i < query.AttributeMappings.Count; i++)
                {
                    AttributeMapping mapping = query.AttributeMappings[i];
                    _Rows[mapping.Name] = rows[i];
                    column.getDefault(mapping.TableName, mapping.ColumnName);
                    if (column.PK_COLUMN_BIT) keys.Add(ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + rows[i]));
                }
                _Rows.PK_DATA = string.Join("|", keys);
                _Rows.Update();
            }
            _More = !rows.EOF;
            rows.Close();
            VIEW_STATUS["PAGE"] = page.ToString();
        }

        internal void Render(HtmlTextWriter writer)
        {
            writer.Write("<table class=\"grid\" id=\"" + Window.Encode(Name) + "\"><tr><th></th>");
            foreach (System.Data.DataColumn column in _Rows.Columns)
            {
                if (column.ColumnName != "PK_DATA") writer.Write("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
            }
            writer.Write("</tr>");
            foreach (System.Data.DataRow row in _Rows.Rows)
            {
                string key = Convert.ToString(row["PK_DATA"]);
                writer.Write("<tr" + (key == Pointer_Value ? " class=\"current\"" : "") + "><td><button type=\"submit\" name=\"ZZEventArgs\" value=\"RETRIEVE;PICKUP\""
                    + " onclick=\"this.form.ZZEventOpts.value='" + Window.Encode(key) + "'\">&gt;</button></td>");
                foreach (System.Data.DataColumn column in _Rows.Columns)
                {
                    if (column.ColumnName != "PK_DATA") writer.Write("<td>" + HttpUtility.HtmlEncode(Convert.ToString(row[column])) + "</td>");
                }
                writer.Write("</tr>");
            }
            writer.Write("</table>");
            int page = VIEW_STATUS.getInteger("PAGE");
            if (page > 1) writer.Write("<button type=\"submit\" name=\"" + Window.Encode(Name) + "_PAGE\" value=\"" + (page - 1) + "\">&lt;&lt;</button>");
            if (_More) writer.Write("<button type=\"submit\" name=\"" + Window.Encode(Name) + "_PAGE\" value=\"" + (page + 1) + "\">&gt;&gt;</button>");
        }
    }

    /// <summary>The toolbar's buttons, each with BTN_CODE, CAPTION and the ZZEventArgs it posts.</summary>
    public class WebBTNS : List<VContexts> { }

    /// <summary>The buttons of the sets BTNS_CODE (";"-separated) from table ZZTOOLBAR; some only for a Verified record.</summary>
    public class dbToolbar
    {
        protected string ClassCode = "";

        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public WebBTNS XWebBTNS { get; private set; }

        public void Process()
        {
            XWebBTNS = new WebBTNS();
            foreach (string code in (BTNS_CODE ?? "").Split(';').Where(c => c != ""))
            {
                foreach (VContexts button in Trans.Rows("SELECT * FROM ZZTOOLBAR WHERE BTNS_CODE = @0 AND (@1 = '' OR BTN_CLASS_CODE = @1) ORDER BY ORDINAL", code, ClassCode))
                {
                    if (!button.getBoolean("VERIFIED_ONLY") || DATA_STATUS_CODE == "Verified") XWebBTNS.Add(button);
                }
            }
        }
    }

    public class ZZBTNS : dbToolbar
    {
        public string BTN_CLASS_CODE
        {
            get { return ClassCode; }
            set { ClassCode = value ?? ""; }
        }

        public string VIEW_STAGEU_CODE { get; set; }
    }

    /// <summary>
    /// The page, a plain stand-in for the renderer: one HTML form that posts back to the page with
    /// the status and panel values as hidden fields, the toolbar, the lookup, the form's fields in
    /// Index order, the audit captions, the grid and the exceptions.
    /// </summary>
    public class Window
    {
        private WebPanels _Panels = new WebPanels();
        private WebLookup _LookUp;
        private XForm _Form = new XForm();
        private WebCellsPanel _Grid;
        private WebBTNS _ToolBar = new WebBTNS();
        private string _Action = "";

        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public string ZZLiveBlock { get; set; }
        public string LOGON_LANG { get; set; }
        public string UID_CODE { get; set; }
        public string Template { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public XStatus WindowsStatus { get; set; }
        public List<LogisticException> Exceptions { get; set; }

        public void AddPanels(WebPanels panels) { _Panels = panels; }
        public void AddLookUp(WebLookup lookup) { _LookUp = lookup; }
        public void AddWebForm(XForm form) { _Form = form; }
        public void AddWxfPanel(WebCellsPanel grid) { _Grid = grid; }
        public void AddToolBar(WebBTNS buttons) { _ToolBar = buttons; }

        /// <summary>Fills the fields, the lookup and the panel values from the request.</summary>
        public void OnInit(HttpContext context)
        {
            HttpRequest request = context.Request;
            _Action = VirtualPathUtility.GetFileName(request.FilePath);
            foreach (AComponent component in _Form.Objects) component.Text = request[component.Name] ?? "";
            if (_LookUp != null)
            {
                _LookUp.Text = request[WebLookup.FieldName] ?? "";
                _LookUp.XWebOption.Text = request[_LookUp.XWebOption.Name] ?? "";
            }
            _Panels.Load(request);
        }

        public void Render(HtmlTextWriter writer)
        {
            writer.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + Encode(UID_CODE) + "</title></head><body>");
            writer.Write("<form method=\"post\" action=\"" + Encode(_Action) + "\">");
            foreach (var status in WindowsStatus.Values.Where(s => s.Key != "ZZEventArgs" && s.Key != "ZZEventOpts" && s.Key != "IsPostBack"))
            {
                Hidden(writer, status.Key, status.Value);
            }
            Hidden(writer, "IsPostBack", "1");
            Hidden(writer, "ZZEventOpts", "");
            _Panels.Render(writer);

            writer.Write("<div class=\"toolbar\">");
            foreach (VContexts button in _ToolBar)
            {
                writer.Write("<button type=\"submit\" name=\"ZZEventArgs\" value=\"" + Encode(button.getValue("ZZEventArgs")) + "\">"
                    + HttpUtility.HtmlEncode(button.getValue("CAPTION")) + "</button>");
            }
            writer.Write("</div>");

            if (_LookUp != null)
            {
                writer.Write("<div class=\"lookup\">");
                _LookUp.XWebOption.Render(writer);
                writer.Write("<input type=\"text\" name=\"" + WebLookup.FieldName + "\" value=\"" + Encode(_LookUp.Text) + "\"></div>");
            }

            writer.Write("<table class=\"form\"><tr>");
            foreach (AComponent component in _Form.Objects.OrderBy(c => c.Index))
            {
                if (component.STATUS_CODE == "HIDDEN" || component is WebHideBox)
                {
                    Hidden(writer, component.Name, component.Text);
                    continue;
                }
                if (component.NEW_LINE) writer.Write("</tr><tr>");
                writer.Write("<td><label>" + HttpUtility.HtmlEncode(component.Caption) + (component.Compulsory ? " *" : "") + "</label></td><td colspan=\""
                    + Math.Max(component.COLSPAN, 1) + "\">");
                string attributes = "";
                if (component.Browser != null && Trans != null)
                {
                    attributes = " list=\"" + Encode(component.Name) + "_List\"";
                    writer.Write("<datalist id=\"" + Encode(component.Name) + "_List\">"
                        + string.Concat(component.Browser.Values(Trans).Select(v => "<option value=\"" + Encode(v) + "\">")) + "</datalist>");
                }
                component.RenderInput(writer, attributes);
                writer.Write("</td>");
            }
            writer.Write("</tr></table>");

            writer.Write("<table class=\"auth\"><tr>");
            foreach (AComponent component in _Form.AuthObjects)
            {
                if (component.NEW_LINE) writer.Write("</tr><tr>");
                writer.Write("<td>" + HttpUtility.HtmlEncode(component.Caption) + "</td><td>");
                component.RenderInput(writer, "");
                writer.Write("</td>");
            }
            writer.Write("</tr></table>");

            if (_Grid != null && _Grid.IsRender) _Grid.Render(writer);

            writer.Write("<ul class=\"exceptions\">");
            foreach (LogisticException exception in Exceptions ?? new List<LogisticException>())
            {
                writer.Write("<li>" + HttpUtility.HtmlEncode(exception.Name + " " + exception.Logistic + " " + exception.Refx) + "</li>");
            }
            writer.Write("</ul></form></body></html>");
        }

        internal static string Encode(string text)
        {
            return HttpUtility.HtmlAttributeEncode(text ?? "");
        }

        internal static void Hidden(HtmlTextWriter writer, string name, string value)
        {
            writer.Write("<input type=\"hidden\" name=\"" + Encode(name) + "\" value=\"" + Encode(value) + "\">");
        }
    }
}
