/*
 * Builds the HTML of one data-entry screen on the server and reads back what the browser posts to
 * it. Window renders the parts in a fixed order: hidden status fields, tabs with their kept
 * values, a toolbar filtered by view status, an optional quick lookup, an error list, the form of
 * boxes and a paged list of query rows. Embedded script posts that single form back through
 * ZZEvent after setting the event fields. On the next request OnInit copies the posted values into
 * the panels, lookup and boxes, so it must run after the parts are attached and before the page
 * logic and Render. Loader classes read definition tables through a StreamContext, and
 * ZZRefreshData answers the script's RefreshData calls with one query row as plain text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
  /// <summary>
  /// A box of the form. It is editable when its STATUS_CODE list holds the view status (VIEW when
  /// blank), hidden for HIDDEN, and read-only otherwise; a read-only box is still posted.
  /// </summary>
  public class AComponent
  {
    /// <summary>
    /// Used as both the name and the id of the rendered element, so the posted value comes back
    /// under this key and Window.OnInit matches request keys against it.
    /// </summary>
    private String _Name = "";
    public String Name
    {
      get { return this._Name; }
      set { this._Name = value; }
    }

    /// <summary>
    /// Current value of the box. It is encoded into the value attribute or the element content, and
    /// a checkbox treats "Y" as checked. Window.OnInit replaces it only when the request carries a
    /// key equal to Name.
    /// </summary>
    private String _Text = "";
    public String Text
    {
      get { return this._Text; }
      set { this._Text = value; }
    }

    private String _Caption = "";
    public String Caption
    {
      get { return this._Caption; }
      set { this._Caption = value; }
    }

    /// <summary>
    /// Written as the text input's size, with 10 used when it is 0 or negative; WebMemoBox passes
    /// it unchanged as cols.
    /// </summary>
    private int _Length = 0;
    public int Length
    {
      get { return this._Length; }
      set { this._Length = value; }
    }

    /// <summary>
    /// Read only by WebMemoBox, as the textarea's rows, with 2 used when it is not positive.
    /// </summary>
    private int _Height = 0;
    public int Height
    {
      get { return this._Height; }
      set { this._Height = value; }
    }

    private int _Decimal_Point = 0;
    public int Decimal_Point
    {
      get { return this._Decimal_Point; }
      set { this._Decimal_Point = value; }
    }

    /// <summary>
    /// Comma-separated list of status codes, trimmed entry by entry. "HIDDEN" anywhere in it hides
    /// the box; otherwise the box is editable when the list holds the view status. For example,
    /// "VIEW, EDIT" is editable under view status "EDIT" and read-only under "NEW".
    /// </summary>
    private String _STATUS_CODE = "";
    public String STATUS_CODE
    {
      get { return this._STATUS_CODE; }
      set { this._STATUS_CODE = value; }
    }

    /// <summary>
    /// Only adds the ZZMust star after the caption in XForm's table; nothing here checks that a
    /// value was entered.
    /// </summary>
    private Boolean _Compulsory = false;
    public Boolean Compulsory
    {
      get { return this._Compulsory; }
      set { this._Compulsory = value; }
    }

    /// <summary>
    /// Number of caption-and-value column pairs the box spans. XForm turns it into a td colspan of
    /// 2n-1 because the box's own th takes one column: COLSPAN 2 gives colspan 3, and 0 or less
    /// gives 1.
    /// </summary>
    private int _COLSPAN = 1;
    public int COLSPAN
    {
      get { return this._COLSPAN; }
      set { this._COLSPAN = value; }
    }

    /// <summary>
    /// Written as the value cell's rowspan, with a floor of 1.
    /// </summary>
    private int _ROWSPAN = 1;
    public int ROWSPAN
    {
      get { return this._ROWSPAN; }
      set { this._ROWSPAN = value; }
    }

    /// <summary>
    /// Sort key for XForm.Render; OrderBy is stable, so boxes with equal Index keep the order in
    /// which they were added.
    /// </summary>
    private int _Index = 0;
    public int Index
    {
      get { return this._Index; }
      set { this._Index = value; }
    }

    /// <summary>
    /// Closes the current table row before this box, except for the first box, so the table never
    /// opens with an empty row.
    /// </summary>
    private Boolean _NEW_LINE = false;
    public Boolean NEW_LINE
    {
      get { return this._NEW_LINE; }
      set { this._NEW_LINE = value; }
    }

    private Boolean _NEW_CELL = false;
    public Boolean NEW_CELL
    {
      get { return this._NEW_CELL; }
      set { this._NEW_CELL = value; }
    }

    private Boolean _LINE_REVEAL = false;
    public Boolean LINE_REVEAL
    {
      get { return this._LINE_REVEAL; }
      set { this._LINE_REVEAL = value; }
    }

    /// <summary>
    /// Raw script placed in the onblur attribute after attribute encoding. ZZChoose calls onblur
    /// after a pick, so a RefreshData call placed here also runs when a value is chosen from the
    /// picker.
    /// </summary>
    private String _OnBlurEvents = "";
    public String OnBlurEvents
    {
      get { return this._OnBlurEvents; }
      set { this._OnBlurEvents = value; }
    }

    /// <summary>
    /// Optional picker. When set, the box carries a data-field attribute with ACTIVE_FIELD, which
    /// RefreshData reads, and the picker is rendered after the box while the box is editable.
    /// </summary>
    private WebBrowser _Browser = null;
    public WebBrowser Browser
    {
      get { return this._Browser; }
      set { this._Browser = value; }
    }

    private String _UGET_CODE = "";
    public String UGET_CODE
    {
      get { return this._UGET_CODE; }
      set { this._UGET_CODE = value; }
    }


    /// <summary>
    /// Exact, case-sensitive match against the trimmed comma-separated items: Holds("VIEW, EDIT",
    /// "EDIT") is true and Holds("VIEW", "view") is false. A blank list splits into one empty item,
    /// so it matches only an empty code.
    /// </summary>
    internal static Boolean Holds(String cList, String cCode)
    {
      return cList.Split(',').Select(cItem => cItem.Trim()).Contains(cCode);
    }

    /// <summary>
    /// Virtual so WebHideBox can force it. XForm uses it to split visible boxes, which go into the
    /// table, from hidden ones, which do not.
    /// </summary>
    internal virtual Boolean Hidden
    {
      get { return Holds(this._STATUS_CODE, "HIDDEN"); }
    }

    /// <summary>
    /// A hidden box becomes only a hidden input, with no caption and no picker, but its value is
    /// still posted. Otherwise the view status decides whether the box is editable, with a blank
    /// status read as VIEW.
    /// </summary>
    internal void Render(HtmlTextWriter objTextWriter, String cVIEW_STATUS_CODE, StreamContext objTrans)
    {
      if (this.Hidden)
      {
        objTextWriter.Write("<input type=\"hidden\" name=\"{0}\" id=\"{0}\" value=\"{1}\"/>", this._Name, HttpUtility.HtmlAttributeEncode(this._Text));
        return;
      }
      // For example, STATUS_CODE "VIEW" with a blank view status is editable, and with view status
      // "EDIT" it is read-only.
      Boolean bEditable = Holds(this._STATUS_CODE, cVIEW_STATUS_CODE == "" ? "VIEW" : cVIEW_STATUS_CODE);
      RenderBox(objTextWriter, bEditable);
      // A read-only box gets no picker, because ZZChoose would otherwise write a new value into
      // it.
      if (bEditable && this._Browser != null) { this._Browser.Render(objTextWriter, this._Name, objTrans); }
    }

    /// <summary>
    /// Default rendering is a single-line text input. The readonly attribute, unlike disabled,
    /// still lets the browser submit the value. The title attribute is added only for WebDateBox,
    /// through the type test in the last argument.
    /// </summary>
    internal virtual void RenderBox(HtmlTextWriter objTextWriter, Boolean bEditable)
    {
      objTextWriter.Write("<input type=\"text\" name=\"{0}\" id=\"{0}\" value=\"{1}\" size=\"{2}\"{3}{4}{5}{6}/>", this._Name, HttpUtility.HtmlAttributeEncode(this._Text),
        this._Length > 0 ? this._Length : 10, bEditable ? "" : " readonly=\"readonly\"",
        this._OnBlurEvents == "" ? "" : " onblur=\"" + HttpUtility.HtmlAttributeEncode(this._OnBlurEvents) + "\"",
        this._Browser == null ? "" : " data-field=\"" + HttpUtility.HtmlAttributeEncode(this._Browser.ACTIVE_FIELD) + "\"",
        this is WebDateBox ? " title=\"" + HttpUtility.HtmlAttributeEncode(((WebDateBox)this).Title) + "\"" : "");
    }
  }

  /// <summary>
  /// These subclasses have empty bodies, so they render through the base RenderBox as a plain text
  /// input.
  /// </summary>
  public class WebTextBox : AComponent
  {
  }

  public class WebDigitBox : AComponent
  {
  }

  public class WebFloatBox : AComponent
  {
  }

  /// <summary>
  /// Title reaches the page through the WebDateBox type test in AComponent.RenderBox.
  /// </summary>
  public class WebDateBox : AComponent
  {
    private String _Title = "";
    public String Title
    {
      get { return this._Title; }
      set { this._Title = value; }
    }

  }

  /// <summary>
  /// Text goes into the element content, so HtmlEncode is used rather than attribute encoding.
  /// Length is passed as cols with no default, so an unset Length gives cols="0".
  /// </summary>
  public class WebMemoBox : AComponent
  {
    internal override void RenderBox(HtmlTextWriter objTextWriter, Boolean bEditable)
    {
      objTextWriter.Write("<textarea name=\"{0}\" id=\"{0}\" cols=\"{1}\" rows=\"{2}\"{3}>{4}</textarea>", this.Name, this.Length, this.Height > 0 ? this.Height : 2,
        bEditable ? "" : " readonly=\"readonly\"", HttpUtility.HtmlEncode(this.Text));
    }
  }

  /// <summary>
  /// The browser posts a checkbox only when it is checked, and then with the value Y. An unchecked
  /// box sends nothing, so Window.OnInit leaves Text as it was. Read-only uses onclick="return
  /// false;" because readonly does not stop a checkbox from toggling.
  /// </summary>
  public class WebCheckBox : AComponent
  {
    internal override void RenderBox(HtmlTextWriter objTextWriter, Boolean bEditable)
    {
      objTextWriter.Write("<input type=\"checkbox\" name=\"{0}\" id=\"{0}\" value=\"Y\"{1}{2}/>", this.Name, this.Text == "Y" ? " checked=\"checked\"" : "", bEditable ? "" : " onclick=\"return false;\"");
    }
  }

  /// <summary>
  /// Renders a span with no input, so nothing is posted back and Text keeps whatever the server
  /// set.
  /// </summary>
  public class WebCaption : AComponent
  {
    internal override void RenderBox(HtmlTextWriter objTextWriter, Boolean bEditable)
    {
      objTextWriter.Write("<span id=\"{0}\">{1}</span>", this.Name, HttpUtility.HtmlEncode(this.Text));
    }
  }

  /// <summary>
  /// Hidden regardless of STATUS_CODE, so the box is always rendered as a bare hidden input outside
  /// the form table.
  /// </summary>
  public class WebHideBox : AComponent
  {
    internal override Boolean Hidden
    {
      get { return true; }
    }
  }

  /// <summary>
  /// The picker beside a box: the rows of saved query UGET_CODE; choosing one puts its
  /// ACTIVE_FIELD ("TABLE.COLUMN", else the first column) into the box.
  /// </summary>
  public class WebBrowser
  {
    /// <summary>
    /// Code of the saved query that ZZSQLStatement.Process turns into the picker's statement.
    /// </summary>
    private String _UGET_CODE = "";
    public String UGET_CODE
    {
      get { return this._UGET_CODE; }
      set { this._UGET_CODE = value; }
    }

    /// <summary>
    /// Compared exactly with "TableName.ColumnName" of each mapping; the text is also written to
    /// the box's data-field attribute.
    /// </summary>
    private String _ACTIVE_FIELD = "";
    public String ACTIVE_FIELD
    {
      get { return this._ACTIVE_FIELD; }
      set { this._ACTIVE_FIELD = value; }
    }

    private String _Data_Viewer = "";
    public String Data_Viewer
    {
      get { return this._Data_Viewer; }
      set { this._Data_Viewer = value; }
    }


    /// <summary>
    /// Runs the query each time it renders, with Restrict set to 200 before Process. It writes a
    /// toggle button and a hidden div that holds one table row per result row. Clicking a row calls
    /// ZZChoose with that row's value from the active column.
    /// </summary>
    internal void Render(HtmlTextWriter objTextWriter, String cBoxName, StreamContext objTrans)
    {
      ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
      objZZSQLStatement.Trans = objTrans;
      objZZSQLStatement.Restrict = 200;
      objZZSQLStatement.Process(this._UGET_CODE);
      ZZQLite oZZQLite = objZZSQLStatement.oZZQLite;
      oZZQLite.Make();
      // FindIndex returns -1 when no mapping matches, and Math.Max turns that into 0, so a blank
      // or unknown ACTIVE_FIELD picks the first column.
      int nField = Math.Max(0, oZZQLite.AttributeMappings.FindIndex(oMapping => oMapping.TableName + "." + oMapping.ColumnName == this._ACTIVE_FIELD));

      // The div id is derived from the box name; ZZBrowse toggles the div and ZZChoose hides it
      // again after a pick.
      String cId = cBoxName + "_Brw";
      objTextWriter.Write("<button type=\"button\" class=\"ZZBrw\" onclick=\"ZZBrowse('{0}')\">...</button><div id=\"{0}\" class=\"ZZBrowser\" style=\"display:none\"><table>", cId);
      QueryRows objQueryRows = new QueryRows(objTrans);
      objQueryRows.CommandText = oZZQLite.SQLStatement;
      objQueryRows.Open();
      while (!objQueryRows.EOF)
      {
        // Two layers of encoding: JavaScriptStringEncode makes the value fit the quoted script
        // string, and HtmlAttributeEncode then makes the whole call fit the onclick attribute.
        objTextWriter.Write("<tr onclick=\"{0}\">", HttpUtility.HtmlAttributeEncode("ZZChoose('" + cBoxName + "','" + cId + "','" + HttpUtility.JavaScriptStringEncode(XConvert.Text(objQueryRows[nField])) + "')"));
        // Every mapped column becomes a cell, in mapping order, and is converted through
        // XConvert.Text.
        for (int i = 0; i < oZZQLite.AttributeMappings.Count; i++) { objTextWriter.Write("<td>" + HttpUtility.HtmlEncode(XConvert.Text(objQueryRows[i])) + "</td>"); }
        objTextWriter.Write("</tr>");
        objQueryRows.MoveNext();
      }
      objQueryRows.Close();
      objTextWriter.Write("</table></div>");
    }
  }

  /// <summary>
  /// The server side of the page's RefreshData: the first row of saved query UGET_CODE whose FIELD
  /// equals VALUE (ignoring case), as "TABLE.COLUMN=value" lines.
  /// </summary>
  public class ZZRefreshData : IHttpHandler
  {
    /// <summary>
    /// False tells ASP.NET not to reuse an instance between requests.
    /// </summary>
    public Boolean IsReusable
    {
      get { return false; }
    }

    /// <summary>
    /// Reads UGET_CODE, FIELD and VALUE from the request and opens its own StreamContext on
    /// ZZGeneral.DbName(), independent of any page.
    /// </summary>
    public void ProcessRequest(HttpContext objHttpContext)
    {
      objHttpContext.Response.ContentType = "text/plain; charset=utf-8";
      StreamContext objTrans = new StreamContext(ZZGeneral.DbName());
      ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
      objZZSQLStatement.Trans = objTrans;
      objZZSQLStatement.Process(ZZGeneral.XRequest("UGET_CODE"));
      ZZQLite oZZQLite = objZZSQLStatement.oZZQLite;
      // Column names in "TABLE.COLUMN" form, in mapping order. That is also the order of the
      // result columns, so position i names objQueryRows[i] both for matching FIELD and for the
      // output keys.
      List<String> oColumns = oZZQLite.AttributeMappings.ConvertAll(oMapping => oMapping.TableName + "." + oMapping.ColumnName);
      // An unknown or blank FIELD, as sent by a box that has no picker, falls back to index 0, the
      // first column.
      int nField = Math.Max(0, oColumns.IndexOf(ZZGeneral.XRequest("FIELD")));
      // The chosen column and VALUE are handed to AddXWhereClause before Make, so they take part
      // in building the statement.
      oZZQLite.AddXWhereClause("", oColumns[nField], ZZGeneral.XRequest("VALUE"));
      oZZQLite.Make();

      QueryRows objQueryRows = new QueryRows(objTrans);
      objQueryRows.CommandText = oZZQLite.SQLStatement;
      objQueryRows.Open();
      // Writes only the first row whose chosen column equals VALUE ignoring case, then stops. Rows
      // that differ are skipped, and when nothing matches the response is empty, which leaves the
      // page's boxes unchanged.
      for (; !objQueryRows.EOF; objQueryRows.MoveNext())
      {
        if (!String.Equals(XConvert.Text(objQueryRows[nField]), ZZGeneral.XRequest("VALUE"), StringComparison.OrdinalIgnoreCase)) { continue; }
        // Each line is "TABLE.COLUMN=value". The script splits each line at its first '=', so a
        // value may itself contain '='.
        for (int i = 0; i < oColumns.Count; i++) { objHttpContext.Response.Write(oColumns[i] + "=" + XConvert.Text(objQueryRows[i]) + "\n"); }
        break;
      }
      objQueryRows.Close();
    }
  }

  /// <summary>
  /// The form: its boxes in Index order, NEW_LINE starting a row; the AuthObject fields form the
  /// security and audit block; the dependencies tell RefreshData which boxes a lookup also fills.
  /// </summary>
  public class XForm
  {
    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private String _DbName = "";
    public String DbName
    {
      get { return this._DbName; }
      set { this._DbName = value; }
    }

    /// <summary>
    /// Internal so Window.OnInit can copy posted values into these boxes.
    /// </summary>
    internal List<AComponent> Objects = new List<AComponent>();
    /// <summary>
    /// Rendered in their own ZZAuth table in the order added, with no Index sort and no hidden
    /// split. A hidden one therefore still gets a caption th and a td that holds its hidden input.
    /// </summary>
    private List<AComponent> _AuthObjects = new List<AComponent>();
    /// <summary>
    /// Rows with SOURCE_NAME, TARGET_NAME and COLUMN_NAME, as XDepend loads them; Render writes
    /// them into the ZZDepends script array.
    /// </summary>
    private List<VContexts> _Depends = new List<VContexts>();

    public void AddObject(AComponent objComponent)
    {
      this.Objects.Add(objComponent);
    }

    public void AuthObject(AComponent objComponent)
    {
      this._AuthObjects.Add(objComponent);
    }

    /// <summary>
    /// Appends, so calling it twice keeps both sets, duplicates included, and the script applies
    /// every entry.
    /// </summary>
    public void AddXDepend(List<VContexts> oDepends)
    {
      this._Depends.AddRange(oDepends);
    }

    /// <summary>
    /// Opens the first row before the loop. Each component becomes a caption th followed by a td,
    /// and NEW_LINE breaks the row. An empty component set still yields one empty row.
    /// </summary>
    private static void RenderTable(HtmlTextWriter objTextWriter, String cClass, IEnumerable<AComponent> oComponents, String cVIEW_STATUS_CODE, StreamContext objTrans)
    {
      objTextWriter.Write("<table class=\"" + cClass + "\"><tr>");
      Boolean bFirst = true;
      foreach (AComponent oComponent in oComponents)
      {
        if (oComponent.NEW_LINE && !bFirst) { objTextWriter.Write("</tr><tr>"); }
        bFirst = false;
        // The caption is HTML-encoded; the star is literal markup. For example, COLSPAN 1 gives
        // colspan 1 and COLSPAN 3 gives colspan 5.
        objTextWriter.Write("<th>{0}{1}</th><td colspan=\"{2}\" rowspan=\"{3}\">", HttpUtility.HtmlEncode(oComponent.Caption), oComponent.Compulsory ? "<b class=\"ZZMust\">*</b>" : "",
          Math.Max(1, oComponent.COLSPAN * 2 - 1), Math.Max(1, oComponent.ROWSPAN));
        oComponent.Render(objTextWriter, cVIEW_STATUS_CODE, objTrans);
        objTextWriter.Write("</td>");
      }
      objTextWriter.Write("</tr></table>");
    }

    internal void Render(HtmlTextWriter objTextWriter, String cVIEW_STATUS_CODE, StreamContext objTrans)
    {
      // Sorted once, so the visible table and the hidden inputs both follow Index order.
      List<AComponent> oOrdered = this.Objects.OrderBy(oComponent => oComponent.Index).ToList();
      RenderTable(objTextWriter, "ZZForm", oOrdered.Where(oComponent => !oComponent.Hidden), cVIEW_STATUS_CODE, objTrans);
      // Hidden boxes are written after the table as bare inputs, so they take no cells but are
      // still posted.
      foreach (AComponent oComponent in oOrdered.Where(oComponent => oComponent.Hidden)) { oComponent.Render(objTextWriter, cVIEW_STATUS_CODE, objTrans); }
      RenderTable(objTextWriter, "ZZAuth", this._AuthObjects, cVIEW_STATUS_CODE, objTrans);
      // ZZDepends is the global array RefreshData reads. The comma after the last object does not
      // add an element in a script array literal.
      objTextWriter.Write("<script>var ZZDepends = [");
      foreach (VContexts oDepend in this._Depends)
      {
        // The doubled braces are the format string's escape for literal { and }.
        objTextWriter.Write("{{SOURCE: '{0}', TARGET: '{1}', COLUMN: '{2}'}},", HttpUtility.JavaScriptStringEncode(oDepend.getValue("SOURCE_NAME")),
          HttpUtility.JavaScriptStringEncode(oDepend.getValue("TARGET_NAME")), HttpUtility.JavaScriptStringEncode(oDepend.getValue("COLUMN_NAME")));
      }
      objTextWriter.Write("];</script>");
    }
  }

  /// <summary>
  /// The screen's tabs and the values kept for each; they go out with the page and come back with
  /// the next request.
  /// </summary>
  public class WebPanels
  {
    /// <summary>
    /// Rows with PANEL_CODE and CAPTION, as dbTab.Create loads them.
    /// </summary>
    internal List<VContexts> Tabs = new List<VContexts>();
    /// <summary>
    /// Keyed "panel$key". Render writes each entry as a hidden ZZPanel$ field, and OnInit reads the
    /// entries back on the next post.
    /// </summary>
    private Dictionary<String, String> _Values = new Dictionary<String, String>();

    /// <summary>
    /// A missing key reads as "", and assigning null stores "", so callers never get null.
    /// </summary>
    public String this[String cPanel, String cKey]
    {
      get { String cValue; return this._Values.TryGetValue(cPanel + "$" + cKey, out cValue) ? cValue : ""; }
      set { this._Values[cPanel + "$" + cKey] = value ?? ""; }
    }

    /// <summary>
    /// Parses the stored value as a query string: "A=1&amp;B=x%20y" gives A="1" and B="x y". An
    /// item without '=' parses with a null key and is skipped.
    /// </summary>
    public VContexts getVContexts(String cPanel, String cKey)
    {
      VContexts oContexts = new VContexts();
      NameValueCollection oValues = HttpUtility.ParseQueryString(this[cPanel, cKey]);
      foreach (String cName in oValues.AllKeys) { if (cName != null) { oContexts[cName] = oValues[cName]; } }
      return oContexts;
    }

    /// <summary>
    /// The inverse of getVContexts: keys and values are URL-encoded and joined with '&amp;', so
    /// {A:"1", B:"x y"} is stored as "A=1&amp;B=x+y", which ParseQueryString decodes back.
    /// </summary>
    public void setValue(String cPanel, String cKey, VContexts oContexts)
    {
      this[cPanel, cKey] = String.Join("&", oContexts.Items.Select(oItem => HttpUtility.UrlEncode(oItem.Key) + "=" + HttpUtility.UrlEncode(oItem.Value)));
    }

    /// <summary>
    /// Request.Params merges the query string, form, cookies and server variables. The 8-character
    /// "ZZPanel$" prefix is stripped, so "ZZPanel$Main$A" restores the key "Main$A". Posted values
    /// overwrite kept ones with the same key.
    /// </summary>
    internal void OnInit(HttpContext objHttpContext)
    {
      foreach (String cName in objHttpContext.Request.Params.AllKeys)
      {
        if (cName != null && cName.StartsWith("ZZPanel$")) { this._Values[cName.Substring(8)] = objHttpContext.Request[cName]; }
      }
    }

    /// <summary>
    /// Each tab link posts RETRIEVE;ACTIVETAB with status VIEW. The hidden inputs written after the
    /// links carry every kept value into the next request, so a value survives only while each page
    /// renders these panels.
    /// </summary>
    internal void Render(HtmlTextWriter objTextWriter)
    {
      objTextWriter.Write("<div class=\"ZZTabs\">");
      foreach (VContexts oTab in this.Tabs)
      {
        objTextWriter.Write("<a href=\"#\" id=\"Tab_{0}\" onclick=\"ZZEvent('RETRIEVE;ACTIVETAB','VIEW','');return false;\">{1}</a>", oTab.getValue("PANEL_CODE"), HttpUtility.HtmlEncode(oTab.getValue("CAPTION")));
      }
      foreach (KeyValuePair<String, String> oValue in this._Values)
      {
        objTextWriter.Write("<input type=\"hidden\" name=\"ZZPanel${0}\" value=\"{1}\"/>", HttpUtility.HtmlAttributeEncode(oValue.Key), HttpUtility.HtmlAttributeEncode(oValue.Value));
      }
      objTextWriter.Write("</div>");
    }
  }

  /// <summary>
  /// Makes the screen's panels from its tabs (table ZZTABTM).
  /// </summary>
  public class dbTab
  {
    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    private WebPanels _Panels = new WebPanels();
    public WebPanels Panels
    {
      get { return this._Panels; }
      set { this._Panels = value; }
    }


    /// <summary>
    /// Trans and UID_CODE must be set first. Create replaces Panels with a fresh object, so call it
    /// before handing Panels to Window and before OnInit; values read into the old object would
    /// otherwise be lost. Tabs come in SEQ order, and the caption falls back to LABEL_ID when
    /// ZZCAPTM has no row for this screen.
    /// </summary>
    public void Create()
    {
      this._Panels = new WebPanels();
      this._Panels.Tabs = this._Trans.Select("SELECT T.PANEL_CODE, IFNULL(C.CAPTION, T.LABEL_ID) AS CAPTION FROM ZZTABTM T LEFT JOIN ZZCAPTM C ON C.UID_CODE = T.UID_CODE AND C.LABEL_ID = T.LABEL_ID WHERE T.UID_CODE = @0 ORDER BY T.SEQ", this._UID_CODE);
    }
  }

  /// <summary>
  /// The quick lookup box; its picker lists saved query UGET_CODE.
  /// </summary>
  public class WebLookup
  {
    private String _Text = "";
    public String Text
    {
      get { return this._Text; }
      set { this._Text = value; }
    }

    private String _UGET_CODE = "";
    public String UGET_CODE
    {
      get { return this._UGET_CODE; }
      set { this._UGET_CODE = value; }
    }

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    private String _DbName = "";
    public String DbName
    {
      get { return this._DbName; }
      set { this._DbName = value; }
    }

    private WebOption _XWebOption = null;
    public WebOption XWebOption
    {
      get { return this._XWebOption; }
      set { this._XWebOption = value; }
    }


    /// <summary>
    /// The text box is named Txt_Quick_Lookup, which Window.OnInit reads back. The picker is always
    /// rendered here, and since its ACTIVE_FIELD stays blank, which can never equal a
    /// "TABLE.COLUMN" name, choosing a row puts that row's first column into the box.
    /// </summary>
    internal void Render(HtmlTextWriter objTextWriter)
    {
      objTextWriter.Write("<div class=\"ZZLookup\"><input type=\"text\" name=\"Txt_Quick_Lookup\" id=\"Txt_Quick_Lookup\" value=\"{0}\"/>", HttpUtility.HtmlAttributeEncode(this._Text));
      if (this._XWebOption != null) { this._XWebOption.Render(objTextWriter); }
      WebBrowser objWebBrowser = new WebBrowser();
      objWebBrowser.UGET_CODE = this._UGET_CODE;
      objWebBrowser.Render(objTextWriter, "Txt_Quick_Lookup", this._Trans);
      objTextWriter.Write("</div>");
    }
  }

  /// <summary>
  /// The quick lookup's column list; hidden for HIDDEN, and then its first value stands.
  /// </summary>
  public class WebOption
  {
    private String _Name = "";
    public String Name
    {
      get { return this._Name; }
      set { this._Name = value; }
    }

    private String _Text = "";
    public String Text
    {
      get { return this._Text; }
      set { this._Text = value; }
    }

    private String _STATUS_CODE = "";
    public String STATUS_CODE
    {
      get { return this._STATUS_CODE; }
      set { this._STATUS_CODE = value; }
    }

    private String _VIEW_STATUS_CODE = "";
    public String VIEW_STATUS_CODE
    {
      get { return this._VIEW_STATUS_CODE; }
      set { this._VIEW_STATUS_CODE = value; }
    }

    private String _VIEW_STAGEU_CODE = "";
    public String VIEW_STAGEU_CODE
    {
      get { return this._VIEW_STAGEU_CODE; }
      set { this._VIEW_STAGEU_CODE = value; }
    }

    /// <summary>
    /// Value and caption pairs in the order of Add; index 0 is the value.
    /// </summary>
    private List<String[]> _Options = new List<String[]>();

    public void Add(String cValue, String cCaption)
    {
      this._Options.Add(new String[] { cValue, cCaption });
    }

    /// <summary>
    /// Unlike Holds, this is an exact match on the whole code, so a STATUS_CODE of "HIDDEN,VIEW"
    /// still renders the select.
    /// </summary>
    internal void Render(HtmlTextWriter objTextWriter)
    {
      if (this._STATUS_CODE == "HIDDEN" || this._VIEW_STAGEU_CODE == "HIDDEN")
      {
        // Text when set, else the first option's value, else "". For example, Text "" with options
        // (A, B) posts A.
        String cValue = this._Text != "" ? this._Text : (this._Options.Count > 0 ? this._Options[0][0] : "");
        objTextWriter.Write("<input type=\"hidden\" name=\"{0}\" id=\"{0}\" value=\"{1}\"/>", this._Name, HttpUtility.HtmlAttributeEncode(cValue));
        return;
      }
      objTextWriter.Write("<select name=\"{0}\" id=\"{0}\">", this._Name);
      foreach (String[] aOption in this._Options)
      {
        // An option is selected when its value equals Text exactly. When none matches, the browser
        // shows the first option.
        objTextWriter.Write("<option value=\"{0}\"{1}>{2}</option>", HttpUtility.HtmlAttributeEncode(aOption[0]), aOption[0] == this._Text ? " selected=\"selected\"" : "", HttpUtility.HtmlEncode(aOption[1]));
      }
      objTextWriter.Write("</select>");
    }
  }

  /// <summary>
  /// The list panel: the rows of saved query USQL_CODE, PageSize a page (VIEW_STATUS holds the
  /// page); the row whose PK_DATA is Pointer_Value is marked, and clicking a row posts
  /// RETRIEVE;PICKUP with its PK_DATA.
  /// </summary>
  public class WebCellsPanel
  {
    private String _Name = "";
    public String Name
    {
      get { return this._Name; }
      set { this._Name = value; }
    }

    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private String _USQL_CODE = "";
    public String USQL_CODE
    {
      get { return this._USQL_CODE; }
      set { this._USQL_CODE = value; }
    }

    private String _STATUS_CODE = "";
    public String STATUS_CODE
    {
      get { return this._STATUS_CODE; }
      set { this._STATUS_CODE = value; }
    }

    private Boolean _IsRender = false;
    public Boolean IsRender
    {
      get { return this._IsRender; }
      set { this._IsRender = value; }
    }

    private String _DbName = "";
    public String DbName
    {
      get { return this._DbName; }
      set { this._DbName = value; }
    }

    private int _PageSize = 15;
    public int PageSize
    {
      get { return this._PageSize; }
      set { this._PageSize = value; }
    }

    private String _ZZMUKI_EDITION = "";
    public String ZZMUKI_EDITION
    {
      get { return this._ZZMUKI_EDITION; }
      set { this._ZZMUKI_EDITION = value; }
    }

    private Boolean _WxfLook_Up = false;
    public Boolean WxfLook_Up
    {
      get { return this._WxfLook_Up; }
      set { this._WxfLook_Up = value; }
    }

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    private VContexts _VIEW_STATUS = new VContexts();
    public VContexts VIEW_STATUS
    {
      get { return this._VIEW_STATUS; }
      set { this._VIEW_STATUS = value; }
    }

    private String _VIEW_STATUS_CODE = "";
    public String VIEW_STATUS_CODE
    {
      get { return this._VIEW_STATUS_CODE; }
      set { this._VIEW_STATUS_CODE = value; }
    }

    private String _VIEW_STAGEU_CODE = "";
    public String VIEW_STAGEU_CODE
    {
      get { return this._VIEW_STAGEU_CODE; }
      set { this._VIEW_STAGEU_CODE = value; }
    }

    private String _ZZEventArgs = "";
    public String ZZEventArgs
    {
      get { return this._ZZEventArgs; }
      set { this._ZZEventArgs = value; }
    }

    private String _Pointer_Value = "";
    public String Pointer_Value
    {
      get { return this._Pointer_Value; }
      set { this._Pointer_Value = value; }
    }

    /// <summary>
    /// Kind, columns and text triples, kept in order and applied during Process.
    /// </summary>
    private List<String[]> _Clauses = new List<String[]>();
    /// <summary>
    /// Holds the rows Process loads; Render reads only from here, so Process must run before
    /// Render.
    /// </summary>
    private Wxf _Wxf = new Wxf();

    /// <summary>
    /// Replaces VIEW_STATUS and takes PAGE from the posted "{Name}$PAGE" field. A missing field is
    /// passed through as is, and Render clamps whatever getInteger makes of it.
    /// </summary>
    public void OnInit(HttpContext objHttpContext)
    {
      this._VIEW_STATUS = new VContexts();
      this._VIEW_STATUS["PAGE"] = objHttpContext.Request[this._Name + "$PAGE"];
    }

    public void AddXWhereClause(String cKind, String cColumns, String cText)
    {
      this._Clauses.Add(new String[] { cKind, cColumns, cText });
    }

    /// <summary>
    /// Builds the statement with UID_CODE, applies the stored clauses in order, and runs it. Wxf
    /// columns are declared from the mappings, then each row is copied cell by cell by mapping
    /// name. Each row also gets a PK_DATA built from the columns that ZZCOLUMN marks with
    /// PK_COLUMN_BIT.
    /// </summary>
    public void Process()
    {
      ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
      objZZSQLStatement.Trans = this._Trans;
      objZZSQLStatement.UID_CODE = this._UID_CODE;
      objZZSQLStatement.Process(this._USQL_CODE);
      ZZQLite oZZQLite = objZZSQLStatement.oZZQLite;
      foreach (String[] aClause in this._Clauses) { oZZQLite.AddXWhereClause(aClause[0], aClause[1], aClause[2]); }
      oZZQLite.Make();

      QueryRows objQueryRows = new QueryRows(this._Trans);
      objQueryRows.CommandText = oZZQLite.SQLStatement;
      objQueryRows.Open();
      ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
      objZZCOLUMN.Trans = this._Trans;
      this._Wxf = new Wxf();
      this._Wxf.XDeclareStart();
      oZZQLite.AttributeMappings.ForEach(this._Wxf.XDeclare);
      this._Wxf.XDeclareFinal();
      for (; !objQueryRows.EOF; objQueryRows.MoveNext())
      {
        List<String> oKeys = new List<String>();
        this._Wxf.AddNew();
        for (int i = 0; i < oZZQLite.AttributeMappings.Count; i++)
        {
          AttributeMapping oMapping = oZZQLite.AttributeMappings[i];
          this._Wxf[oMapping.Name] = objQueryRows[i];
          objZZCOLUMN.getDefault(oMapping.TableName, oMapping.ColumnName);
          // Each key part is Base64 of "COLUMN=value". The Base64 alphabet has no '|', so joining
          // the parts with '|' stays unambiguous. A row with no key column gets an empty PK_DATA.
          if (objZZCOLUMN.PK_COLUMN_BIT) { oKeys.Add(ZZGeneral.Base64Encoder(oMapping.ColumnName + "=" + objQueryRows[i])); }
        }
        this._Wxf.PK_DATA = String.Join("|", oKeys);
        this._Wxf.Update();
      }
      objQueryRows.Close();
    }

    internal void Render(HtmlTextWriter objTextWriter)
    {
      // Ceiling division with a floor of one page: 31 rows at PageSize 15 give 3 pages, and 0 rows
      // give 1.
      int nPages = Math.Max(1, (this._Wxf.Rows.Count + this._PageSize - 1) / this._PageSize);
      // The posted page is clamped into range: 5 becomes 3 when there are 3 pages, and 0 becomes
      // 1.
      int nPage = Math.Min(nPages, Math.Max(1, this._VIEW_STATUS.getInteger("PAGE")));
      this._VIEW_STATUS["PAGE"] = nPage.ToString();
      // The page field is written even when the list is not shown, so the page survives posts in
      // which the list is skipped.
      objTextWriter.Write("<input type=\"hidden\" name=\"{0}$PAGE\" id=\"{0}$PAGE\" value=\"{1}\"/>", this._Name, nPage);
      // Nothing else is drawn unless IsRender is set and STATUS_CODE holds the view status, with a
      // blank view status read as VIEW.
      if (!this._IsRender || !AComponent.Holds(this._STATUS_CODE, this._VIEW_STATUS_CODE == "" ? "VIEW" : this._VIEW_STATUS_CODE)) { return; }

      ZZCaptions objCaptions = new ZZCaptions();
      objCaptions.DbName = this._DbName;
      // LoadCaption reads all of ZZCAPTM on every render of the list.
      objCaptions.LoadCaption();
      objTextWriter.Write("<table class=\"ZZList\" id=\"{0}\"><tr>", this._Name);
      // Headers come from the Wxf columns. Each caption is looked up as "lbl_" plus the column
      // name, first for this screen, then as the general caption, then the id itself.
      foreach (AttributeMapping oMapping in this._Wxf.Columns) { objTextWriter.Write("<th>" + HttpUtility.HtmlEncode(objCaptions.Caption(this._UID_CODE, "lbl_" + oMapping.ColumnName)) + "</th>"); }
      objTextWriter.Write("</tr>");
      // Only the current page's slice is shown: page 2 at PageSize 15 with 31 rows covers rows 15
      // to 29.
      for (int nRow = (nPage - 1) * this._PageSize; nRow < Math.Min(this._Wxf.Rows.Count, nPage * this._PageSize); nRow++)
      {
        // Keys[nRow] is the row's PK_DATA. A row equal to Pointer_Value gets the ZZPointer class,
        // and ZZPick puts the key into ZZEventOpts before posting.
        objTextWriter.Write("<tr{0} onclick=\"ZZPick('{1}')\">", this._Wxf.Keys[nRow] == this._Pointer_Value ? " class=\"ZZPointer\"" : "", this._Wxf.Keys[nRow]);
        foreach (Object oValue in this._Wxf.Rows[nRow]) { objTextWriter.Write("<td>" + HttpUtility.HtmlEncode(XConvert.Text(oValue)) + "</td>"); }
        objTextWriter.Write("</tr>");
      }
      objTextWriter.Write("</table><div class=\"ZZPager\">");
      for (int i = 1; i <= nPages; i++)
      {
        // Argument {1} is the page number. The current page is bold text, and each other page is a
        // link whose ZZPage call sets {Name}$PAGE and posts RETRIEVE;.
        objTextWriter.Write(i == nPage ? "<b>{1}</b> " : "<a href=\"#\" onclick=\"ZZPage('{0}',{1});return false;\">{1}</a> ", this._Name, i);
      }
      objTextWriter.Write("</div>");
    }
  }

  /// <summary>
  /// The toolbar's buttons, each shown in the view statuses its VIEW_STATUS lists.
  /// </summary>
  public class WebBTNS
  {
    /// <summary>
    /// Rows with BTN_CODE, EVENT_ARGS, EVENT_STATUS, EVENT_STAGE, CLEAR_FORM, CAPTION and
    /// VIEW_STATUS, as ZZBTNS loads them.
    /// </summary>
    internal List<VContexts> Buttons = new List<VContexts>();

    internal void Render(HtmlTextWriter objTextWriter, String cVIEW_STATUS_CODE)
    {
      objTextWriter.Write("<div class=\"ZZToolbar\">");
      // A blank view status is read as VIEW, so the code tested is never empty. A button with a
      // blank VIEW_STATUS is therefore never shown.
      foreach (VContexts oButton in this.Buttons.Where(oButton => AComponent.Holds(oButton.getValue("VIEW_STATUS"), cVIEW_STATUS_CODE == "" ? "VIEW" : cVIEW_STATUS_CODE)))
      {
        // With CLEAR_FORM true, ZZEvent empties the text inputs and textareas inside ZZForm before
        // submitting; checkboxes and the ZZAuth table are left as they are.
        objTextWriter.Write("<button type=\"button\" id=\"Btn_{0}\" onclick=\"ZZEvent('{1}','{2}','{3}',{4})\">{5}</button>", oButton.getValue("BTN_CODE"), oButton.getValue("EVENT_ARGS"),
          oButton.getValue("EVENT_STATUS"), oButton.getValue("EVENT_STAGE"), oButton.getBoolean("CLEAR_FORM") ? "true" : "false", HttpUtility.HtmlEncode(oButton.getValue("CAPTION")));
      }
      objTextWriter.Write("</div>");
    }
  }

  /// <summary>
  /// Loads the buttons of the ';'-separated BTNS_CODE sets (table ZZBTNTM) of class BTN_CLASS_CODE
  /// (any when blank) that show for DATA_STATUS_CODE.
  /// </summary>
  public class ZZBTNS
  {
    private String _BTNS_CODE = "";
    public String BTNS_CODE
    {
      get { return this._BTNS_CODE; }
      set { this._BTNS_CODE = value; }
    }

    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private String _BTN_CLASS_CODE = "";
    public String BTN_CLASS_CODE
    {
      get { return this._BTN_CLASS_CODE; }
      set { this._BTN_CLASS_CODE = value; }
    }

    private String _VIEW_STAGEU_CODE = "";
    public String VIEW_STAGEU_CODE
    {
      get { return this._VIEW_STAGEU_CODE; }
      set { this._VIEW_STAGEU_CODE = value; }
    }

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    private String _DATA_STATUS_CODE = "";
    public String DATA_STATUS_CODE
    {
      get { return this._DATA_STATUS_CODE; }
      set { this._DATA_STATUS_CODE = value; }
    }

    private List<VContexts> _BTNS = null;
    public List<VContexts> BTNS
    {
      get { return this._BTNS; }
      set { this._BTNS = value; }
    }


    /// <summary>
    /// Sets are read in the order they are listed, with empty parts skipped, so "MAIN;;EDIT" loads
    /// MAIN and then EDIT. Each set is ordered by SEQ, and a button found in two sets appears
    /// twice. Captions come from the general rows only (UID_CODE ''). A button with a blank
    /// DATA_STATUS shows for every data status; otherwise DATA_STATUS must hold DATA_STATUS_CODE.
    /// </summary>
    public void Process()
    {
      this._BTNS = new List<VContexts>();
      foreach (String cBTNS_CODE in this._BTNS_CODE.Split(';').Where(cCode => cCode != ""))
      {
        this._BTNS.AddRange(this._Trans.Select("SELECT B.*, IFNULL(C.CAPTION, B.LABEL_ID) AS CAPTION FROM ZZBTNTM B LEFT JOIN ZZCAPTM C ON C.UID_CODE = '' AND C.LABEL_ID = B.LABEL_ID WHERE B.BTNS_CODE = @0 AND (@1 = '' OR B.BTN_CLASS_CODE = @1) ORDER BY B.SEQ", cBTNS_CODE, this._BTN_CLASS_CODE)
          .Where(oButton => oButton.getValue("DATA_STATUS") == "" || AComponent.Holds(oButton.getValue("DATA_STATUS"), this._DATA_STATUS_CODE)));
      }
    }
  }

  public class dbToolbar
  {
    private String _BTNS_CODE = "";
    public String BTNS_CODE
    {
      get { return this._BTNS_CODE; }
      set { this._BTNS_CODE = value; }
    }

    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    private String _DATA_STATUS_CODE = "";
    public String DATA_STATUS_CODE
    {
      get { return this._DATA_STATUS_CODE; }
      set { this._DATA_STATUS_CODE = value; }
    }

    private WebBTNS _XWebBTNS = new WebBTNS();
    public WebBTNS XWebBTNS
    {
      get { return this._XWebBTNS; }
      set { this._XWebBTNS = value; }
    }


    /// <summary>
    /// Copies its settings into a ZZBTNS and runs it; BTN_CLASS_CODE stays blank, so buttons of
    /// every class pass. XWebBTNS is replaced, so read it only after Process.
    /// </summary>
    public void Process()
    {
      ZZBTNS objZZBTNS = new ZZBTNS();
      objZZBTNS.BTNS_CODE = this._BTNS_CODE;
      objZZBTNS.UID_CODE = this._UID_CODE;
      objZZBTNS.Trans = this._Trans;
      objZZBTNS.DATA_STATUS_CODE = this._DATA_STATUS_CODE;
      objZZBTNS.Process();
      this._XWebBTNS = new WebBTNS();
      this._XWebBTNS.Buttons = objZZBTNS.BTNS;
    }
  }

  /// <summary>
  /// The captions (table ZZCAPTM): the screen's own, else the general one (UID_CODE ''), else the
  /// id itself.
  /// </summary>
  public class ZZCaptions
  {
    private String _DbName = "";
    public String DbName
    {
      get { return this._DbName; }
      set { this._DbName = value; }
    }

    private VContexts _Captions = new VContexts();

    /// <summary>
    /// Loads the whole table into one lookup keyed "UID_CODE|LABEL_ID" through a StreamContext of
    /// its own on DbName. When two rows share a key, the later one wins.
    /// </summary>
    public void LoadCaption()
    {
      this._Captions = new VContexts();
      foreach (VContexts oRow in new StreamContext(this._DbName).Select("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTM"))
      {
        this._Captions[oRow.getValue("UID_CODE") + "|" + oRow.getValue("LABEL_ID")] = oRow.getValue("CAPTION");
      }
    }

    /// <summary>
    /// For example, Caption("S1", "lbl_X") tries "S1|lbl_X", then "|lbl_X", then returns "lbl_X"
    /// itself. A stored empty caption counts as absent and falls through.
    /// </summary>
    public String Caption(String cUID_CODE, String cLABEL_ID)
    {
      String cCaption = this._Captions.getValue(cUID_CODE + "|" + cLABEL_ID);
      return cCaption != "" ? cCaption : Caption(cLABEL_ID);
    }

    public String Caption(String cLABEL_ID)
    {
      String cCaption = this._Captions.getValue("|" + cLABEL_ID);
      return cCaption != "" ? cCaption : cLABEL_ID;
    }
  }

  /// <summary>
  /// The screen's custom fields (table ZZCDFTM), one VContexts each.
  /// </summary>
  public class ZZCDF
  {
    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    private List<VContexts> _ZZCDFS = new List<VContexts>();
    public List<VContexts> ZZCDFS
    {
      get { return this._ZZCDFS; }
      set { this._ZZCDFS = value; }
    }


    /// <summary>
    /// Replaces the list with the screen's rows in ORDINAL order.
    /// </summary>
    public void Process()
    {
      this._ZZCDFS = this._Trans.Select("SELECT * FROM ZZCDFTM WHERE UID_CODE = @0 ORDER BY ORDINAL", this._UID_CODE);
    }
  }

  /// <summary>
  /// The screen's dependencies (table ZZDEPTM): the box a lookup of SOURCE_NAME fills from
  /// COLUMN_NAME.
  /// </summary>
  public class XDepend
  {
    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    private List<VContexts> _Depends = new List<VContexts>();
    public List<VContexts> Depends
    {
      get { return this._Depends; }
      set { this._Depends = value; }
    }


    /// <summary>
    /// Loads the screen's rows in the shape XForm.AddXDepend and the ZZDepends script array expect.
    /// </summary>
    public void Process()
    {
      this._Depends = this._Trans.Select("SELECT SOURCE_NAME, TARGET_NAME, COLUMN_NAME FROM ZZDEPTM WHERE UID_CODE = @0", this._UID_CODE);
    }
  }

  public class XOption
  {
    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

  }

  /// <summary>
  /// The page: status fields, tabs, toolbar, quick lookup, errors, form and list, in one form that
  /// posts back to the screen.
  /// </summary>
  public class Window
  {
    /// <summary>
    /// ZZEvent fills the three event fields and submits the first form, which is the one Render
    /// writes. RefreshData does nothing for an empty box. It requests RefreshData.aspx with the
    /// query code, the box's data-field and its value, and parses the "KEY=value" lines
    /// ZZRefreshData writes. The box takes the value of its own field. In VIEW mode, every
    /// ZZDepends entry whose SOURCE is this box copies its COLUMN into the TARGET box.
    /// </summary>
    private const String SCRIPT = @"
function ZZEvent(a, s, g, c) {
  var f = document.forms[0];
  f.elements['ZZEventArgs'].value = a; f.elements['ZZEventStatus'].value = s; f.elements['ZZEventStage'].value = g;
  if (c) { var b = f.querySelectorAll('.ZZForm input[type=text], .ZZForm textarea'); for (var i = 0; i < b.length; i++) b[i].value = ''; }
  f.submit();
}
function ZZPick(o) { document.forms[0].elements['ZZEventOpts'].value = o; ZZEvent('RETRIEVE;PICKUP', 'VIEW', document.forms[0].elements['ZZVIEW_STAGEU_CODE'].value); }
function ZZPage(n, p) { document.getElementById(n + '$PAGE').value = p; ZZEvent('RETRIEVE;', 'VIEW', document.forms[0].elements['ZZVIEW_STAGEU_CODE'].value); }
function ZZBrowse(id) { var d = document.getElementById(id); d.style.display = d.style.display == 'none' ? '' : 'none'; }
function ZZChoose(box, id, v) { var e = document.getElementById(box); e.value = v; document.getElementById(id).style.display = 'none'; if (e.onblur) e.onblur(); }
function RefreshData(code, mode, box) {
  var e = document.getElementById(box), field = e.getAttribute('data-field') || '';
  if (e.value == '') return;
  var x = new XMLHttpRequest();
  x.open('GET', 'RefreshData.aspx?UGET_CODE=' + encodeURIComponent(code) + '&FIELD=' + encodeURIComponent(field) + '&VALUE=' + encodeURIComponent(e.value), true);
  x.onload = function () {
    var row = {}, lines = x.responseText.split('\n');
    for (var i = 0; i < lines.length; i++) { var at = lines[i].indexOf('='); if (at > 0) row[lines[i].substring(0, at)] = lines[i].substring(at + 1); }
    if (row[field] !== undefined) e.value = row[field];
    for (var j = 0; mode == 'VIEW' && j < ZZDepends.length; j++) {
      var d = ZZDepends[j];
      if (d.SOURCE == box && row[d.COLUMN] !== undefined) document.getElementById(d.TARGET).value = row[d.COLUMN];
    }
  };
  x.send();
}";
    /// <summary>
    /// ZZPointer marks the list row equal to Pointer_Value. ZZBrowser is absolutely positioned so
    /// an open picker lies over the form rather than pushing it down.
    /// </summary>
    private const String STYLE = "body{font-family:sans-serif;font-size:13px} .ZZTabs a{padding:4px 12px;border:1px solid #888;background:#eef} " +
      ".ZZToolbar{margin:6px 0} .ZZErrors{color:#b00} .ZZForm th,.ZZAuth th{text-align:right;font-weight:normal} .ZZMust{color:#b00} " +
      "input[readonly],textarea[readonly]{background:#eee} .ZZList{border-collapse:collapse;margin-top:8px} .ZZList td,.ZZList th{border:1px solid #bbb;padding:2px 6px} " +
      ".ZZList tr:hover,.ZZBrowser tr:hover{background:#ffd;cursor:pointer} .ZZPointer{background:#cdf} .ZZBrowser{position:absolute;background:#fff;border:1px solid #888;max-height:200px;overflow:auto}";

    private StreamContext _Trans = null;
    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    private String _DbName = "";
    public String DbName
    {
      get { return this._DbName; }
      set { this._DbName = value; }
    }

    private String _ZZLiveBlock = "";
    public String ZZLiveBlock
    {
      get { return this._ZZLiveBlock; }
      set { this._ZZLiveBlock = value; }
    }

    private String _LOGON_LANG = "";
    public String LOGON_LANG
    {
      get { return this._LOGON_LANG; }
      set { this._LOGON_LANG = value; }
    }

    private String _UID_CODE = "";
    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    private String _Template = "";
    public String Template
    {
      get { return this._Template; }
      set { this._Template = value; }
    }

    private String _VIEW_STATUS_CODE = "";
    public String VIEW_STATUS_CODE
    {
      get { return this._VIEW_STATUS_CODE; }
      set { this._VIEW_STATUS_CODE = value; }
    }

    private String _VIEW_STAGEU_CODE = "";
    public String VIEW_STAGEU_CODE
    {
      get { return this._VIEW_STAGEU_CODE; }
      set { this._VIEW_STAGEU_CODE = value; }
    }

    /// <summary>
    /// Render writes one hidden input for each key of XStatus.KEYS, carrying this object's value
    /// for that key.
    /// </summary>
    private XStatus _WindowsStatus = new XStatus();
    public XStatus WindowsStatus
    {
      get { return this._WindowsStatus; }
      set { this._WindowsStatus = value; }
    }

    /// <summary>
    /// Listed in the ZZErrors block with name, Logistic text and Refx, each HTML-encoded.
    /// </summary>
    private List<LogisticException> _Exceptions = new List<LogisticException>();
    public List<LogisticException> Exceptions
    {
      get { return this._Exceptions; }
      set { this._Exceptions = value; }
    }

    /// <summary>
    /// Panels and toolbar start as empty instances and always render. The lookup, form and list are
    /// skipped while unset.
    /// </summary>
    private WebPanels _Panels = new WebPanels();
    private WebLookup _WebLookup;
    private XForm _XForm;
    private WebCellsPanel _WxfPanel;
    private WebBTNS _WebBTNS = new WebBTNS();

    public void AddPanels(WebPanels objWebPanels)
    {
      this._Panels = objWebPanels;
    }

    public void AddLookUp(WebLookup objWebLookup)
    {
      this._WebLookup = objWebLookup;
    }

    public void AddWebForm(XForm objXForm)
    {
      this._XForm = objXForm;
    }

    public void AddWxfPanel(WebCellsPanel objWebCellsPanel)
    {
      this._WxfPanel = objWebCellsPanel;
    }

    public void AddToolBar(WebBTNS objWebBTNS)
    {
      this._WebBTNS = objWebBTNS;
    }

    /// <summary>
    /// Reads the posted panel values, the quick lookup and its column, and the form's boxes.
    /// </summary>
    public void OnInit(HttpContext objHttpContext)
    {
      this._Panels.OnInit(objHttpContext);
      if (this._WebLookup != null)
      {
        // A missing field becomes "", so a post without the lookup box clears its text.
        this._WebLookup.Text = objHttpContext.Request["Txt_Quick_Lookup"] ?? "";
        if (this._WebLookup.XWebOption != null) { this._WebLookup.XWebOption.Text = objHttpContext.Request[this._WebLookup.XWebOption.Name] ?? ""; }
      }
      // A missing form is treated as having no boxes. Only Objects are read back; the ZZAuth boxes
      // are not.
      foreach (AComponent oComponent in this._XForm == null ? new List<AComponent>() : this._XForm.Objects)
      {
        // Only keys present in the request overwrite Text, so boxes the browser does not post,
        // such as captions and unchecked checkboxes, keep their server values.
        if (objHttpContext.Request[oComponent.Name] != null) { oComponent.Text = objHttpContext.Request[oComponent.Name]; }
      }
    }

    public void Render(HtmlTextWriter objTextWriter)
    {
      objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"/><title>{0}</title><style>{1}</style><script>{2}</script></head><body>", this._UID_CODE, STYLE, SCRIPT);
      // The form posts back to "{UID_CODE}.aspx".
      objTextWriter.Write("<form method=\"post\" action=\"{0}.aspx\">", this._UID_CODE);
      // IsPostBack is set to Y and the event fields are emptied before the status fields are
      // written. The next request is thus marked as a post back, and an event is posted only when
      // the script sets the fields again.
      this._WindowsStatus["IsPostBack"] = "Y";
      foreach (String cKey in new String[] { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" }) { this._WindowsStatus[cKey] = ""; }
      foreach (String cKey in XStatus.KEYS)
      {
        objTextWriter.Write("<input type=\"hidden\" name=\"{0}\" id=\"{0}\" value=\"{1}\"/>", cKey, HttpUtility.HtmlAttributeEncode(this._WindowsStatus[cKey]));
      }
      this._Panels.Render(objTextWriter);
      // The toolbar and the form are filtered by this window's VIEW_STATUS_CODE, while the list
      // uses its own VIEW_STATUS_CODE property.
      this._WebBTNS.Render(objTextWriter, this._VIEW_STATUS_CODE);
      if (this._WebLookup != null) { this._WebLookup.Render(objTextWriter); }
      objTextWriter.Write("<ul class=\"ZZErrors\">");
      foreach (LogisticException oException in this._Exceptions)
      {
        objTextWriter.Write("<li><b>{0}</b> {1} {2}</li>", HttpUtility.HtmlEncode(oException.Name), HttpUtility.HtmlEncode(oException.Logistic), HttpUtility.HtmlEncode(oException.Refx));
      }
      objTextWriter.Write("</ul>");
      if (this._XForm != null) { this._XForm.Render(objTextWriter, this._VIEW_STATUS_CODE, this._Trans); }
      if (this._WxfPanel != null) { this._WxfPanel.Render(objTextWriter); }
      objTextWriter.Write("</form></body></html>");
    }
  }
}
