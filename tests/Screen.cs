/*
 * A test harness that gives each test a fresh copy of a seeded SQLite database and calls the
 * screen the way the host does. The first Screen built in the process runs UID02801A.sql into a
 * template file; every instance then copies that template and points IXLELIN_DB at the copy.
 * Request runs a handler on an HttpContext built from the fields, encoded as a query string, and
 * returns the written HTML. Form and Box scrape input values from that HTML, and Click and Post
 * send a page's form back with changes. Model builds the same model the handler uses, for tests
 * that skip the page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Dot.StreamObject;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UID02801A.Tests
{
  /// <summary>
  /// A fresh seeded database for each test, and requests to the screen made as the host makes them.
  /// </summary>
  public class Screen
  {
    /// <summary>
    /// Null until the first Screen is built; after that, every instance copies this seed file
    /// instead of running the script again.
    /// </summary>
    private static String _Template;
    public String DbName;

    public Screen()
    {
      if (_Template == null)
      {
        _Template = Path.Combine(Path.GetTempPath(), "UID02801A-seed-" + Guid.NewGuid() + ".db");
        Sql(_Template, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UID02801A.sql")));
      }
      // A unique file per instance keeps one test's writes out of the next test's database.
      DbName = Path.Combine(Path.GetTempPath(), "UID02801A-" + Guid.NewGuid() + ".db");
      File.Copy(_Template, DbName);
      // Set last, so that anything reading IXLELIN_DB afterwards gets this instance's copy.
      Environment.SetEnvironmentVariable("IXLELIN_DB", DbName);
    }

    public static void Sql(String cDbName, String cSQL)
    {
      // Every call opens and disposes its own connection, so no open connection is held between
      // calls.
      using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + cDbName))
      {
        oConnection.Open();
        using (SqliteCommand oCommand = new SqliteCommand(cSQL, oConnection)) { oCommand.ExecuteNonQuery(); }
      }
    }

    public void Sql(String cSQL)
    {
      Sql(DbName, cSQL);
    }

    public String Scalar(String cSQL)
    {
      using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + DbName))
      {
        oConnection.Open();
        // Convert.ToString turns a NULL result into "", and turns numbers into text such as "5".
        using (SqliteCommand oCommand = new SqliteCommand(cSQL, oConnection)) { return Convert.ToString(oCommand.ExecuteScalar()); }
      }
    }

    /// <summary>
    /// One request to UID02801A.aspx through UID02801AUI, as the host calls it.
    /// </summary>
    public String Request(IEnumerable<KeyValuePair<String, String>> oFields)
    {
      return Request(new UID02801AUI(), oFields);
    }

    public String Request(IHttpHandler objHandler, IEnumerable<KeyValuePair<String, String>> oFields)
    {
      // Keys and values are URL-encoded and joined with "&" into the request's query string.
      String cQuery = String.Join("&", oFields.Select(oField => HttpUtility.UrlEncode(oField.Key) + "=" + HttpUtility.UrlEncode(oField.Value)));
      StringWriter oWriter = new StringWriter();
      HttpContext oContext = new HttpContext(new HttpRequest("UID02801A.aspx", "http://127.0.0.1/UID02801A.aspx", cQuery), new HttpResponse(oWriter));
      // Set so that code which reads HttpContext.Current during the call sees this request.
      HttpContext.Current = oContext;
      objHandler.ProcessRequest(oContext);
      // Flushed before the writer is read, so all output written to the response is in the
      // returned string.
      oContext.Response.Flush();
      return oWriter.ToString();
    }

    public String Open(String cLiveBlock, params String[] aFields)
    {
      // ZZLiveBlock goes first, followed by any name and value pairs from aFields.
      return Request(Pairs(new[] { "ZZLiveBlock", cLiveBlock }.Concat(aFields).ToArray()));
    }

    /// <summary>
    /// Posts the page's form back as the browser would, with the given fields changed.
    /// </summary>
    public String Post(String cPage, params String[] aFields)
    {
      Dictionary<String, String> oForm = Form(cPage);
      // The given fields replace or add to the scraped values before the form is sent.
      foreach (KeyValuePair<String, String> oField in Pairs(aFields)) { oForm[oField.Key] = oField.Value; }
      return Request(oForm);
    }

    /// <summary>
    /// A toolbar button's click: its event, status and stage, as its onclick sets them.
    /// </summary>
    public String Click(String cPage, String cButton, params String[] aFields)
    {
      // Captures the three quoted onclick arguments and a fourth bare word; a page without the
      // button fails the test with a message.
      Match oMatch = Regex.Match(cPage, "id=\"Btn_" + cButton + "\" onclick=\"ZZEvent\\('([^']*)','([^']*)','([^']*)',(\\w+)\\)");
      Assert.True(oMatch.Success, cButton + " is not on the toolbar");
      Dictionary<String, String> oForm = Form(cPage);
      // When the fourth argument is "true", every CQTHDTM, VARIABLE and CDF text box and the
      // remark area are blanked before the form is sent.
      if (oMatch.Groups[4].Value == "true")
      {
        foreach (String cBox in Regex.Matches(cPage, "<input type=\"text\" name=\"(Txt_(?:CQTHDTM|VARIABLE|CDF)_\\w+)\"").Cast<Match>().Select(oBox => oBox.Groups[1].Value)) { oForm[cBox] = ""; }
        oForm["Txt_CQTHDTM_CQT_ODTP_RMKS"] = "";
      }
      oForm["ZZEventArgs"] = oMatch.Groups[1].Value;
      oForm["ZZEventStatus"] = oMatch.Groups[2].Value;
      oForm["ZZEventStage"] = oMatch.Groups[3].Value;
      // The given fields are applied last, so they override both the scraped values and the event
      // fields.
      foreach (KeyValuePair<String, String> oField in Pairs(aFields)) { oForm[oField.Key] = oField.Value; }
      return Request(oForm);
    }

    public static Dictionary<String, String> Form(String cPage)
    {
      Dictionary<String, String> oForm = new Dictionary<String, String>();
      // Only inputs written as type, name, optional id, then value are read; a checkbox counts
      // only when it is marked checked, as a browser would post it.
      foreach (Match oInput in Regex.Matches(cPage, "<input type=\"(hidden|text|checkbox)\" name=\"([^\"]+)\"(?: id=\"[^\"]*\")? value=\"([^\"]*)\"([^>]*)>"))
      {
        if (oInput.Groups[1].Value != "checkbox" || oInput.Groups[4].Value.Contains("checked")) { oForm[oInput.Groups[2].Value] = HttpUtility.HtmlDecode(oInput.Groups[3].Value); }
      }
      // Textarea contents are HTML-decoded, just like input values.
      foreach (Match oArea in Regex.Matches(cPage, "<textarea name=\"([^\"]+)\"[^>]*>([^<]*)</textarea>")) { oForm[oArea.Groups[1].Value] = HttpUtility.HtmlDecode(oArea.Groups[2].Value); }
      return oForm;
    }

    public static String Box(String cPage, String cName)
    {
      String cValue;
      // Gives null when no such box exists, so a missing box can be told apart from a blank one.
      return Form(cPage).TryGetValue(cName, out cValue) ? cValue : null;
    }

    public static List<KeyValuePair<String, String>> Pairs(String[] aFields)
    {
      List<KeyValuePair<String, String>> oPairs = new List<KeyValuePair<String, String>>();
      // The loop stops at i + 1 < Length, so an odd last item is ignored.
      for (int i = 0; i + 1 < aFields.Length; i += 2) { oPairs.Add(new KeyValuePair<String, String>(aFields[i], aFields[i + 1])); }
      return oPairs;
    }

    /// <summary>
    /// The model as UID02801AUI joins it: a writable context, the live block's user, Initialize.
    /// </summary>
    public UID02801AM Model(String cLOGON_ID, out StreamContext objTrans)
    {
      objTrans = new StreamContext(DbName);
      objTrans.Writeable = true;
      UID02801AM objModel = new UID02801AM();
      // Trans and the user fields are set before Initialize, in the same order the handler sets
      // them.
      objModel.Trans = objTrans;
      objModel.ZZLiveBlock = "LB-" + cLOGON_ID;
      objModel.ZZLOGON_ID = cLOGON_ID;
      objModel.Initialize();
      return objModel;
    }
  }
}
