/*
 * Helpers for a web framework: finding the database file, reading request values, converting
 * between invariant-culture text and values, parsing "KEY=value" lists and holding named values.
 * Spliter, XLiveManagement and XStatus all store their results in VContexts, a case-insensitive
 * bag that turns null into "" and reads a missing name as "". XConvert treats DateTime.MinValue as
 * "no date" and a zero decimal as empty: a failed date parse gives MinValue, and MinValue formats
 * back to "". Spliter.Split must run before its indexer is read. XLiveManagement.DbName must be
 * set before a live block is looked up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
  public static class ZZGeneral
  {
    /// <summary>
    /// The database file: the DbName setting of web.config, relative to the site, when hosted;
    /// else the IXLELIN_DB environment variable.
    /// </summary>
    public static String DbName()
    {
      // Outside ASP.NET hosting, such as a test run or a console, the path comes from the
      // environment instead, and a missing variable gives "" rather than null.
      if (!HostingEnvironment.IsHosted)
      {
        return Environment.GetEnvironmentVariable("IXLELIN_DB") ?? "";
      }
      // If the DbName setting is absent, Path.Combine with "" returns the site's physical root
      // unchanged.
      return Path.Combine(HostingEnvironment.ApplicationPhysicalPath, WebConfigurationManager.AppSettings["DbName"] ?? "");
    }

    public static String XRequest(String cName)
    {
      // Request[name] looks through the query string, form, cookies and server variables in turn;
      // with no current request, or no such value, the result is "".
      return HttpContext.Current == null ? "" : HttpContext.Current.Request[cName] ?? "";
    }

    public static String Base64Encoder(String cText)
    {
      // This encoding is undone by Spliter when DecodeBase64 is set; for example,
      // "CQT_NO=CQ1000001" encoded this way is what a list row's pick call carries.
      return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
    }
  }

  public class XConvert
  {
    private const String DATE_FORMAT = "yyyy-MM-dd";
    private const String DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
    private String _ZZLiveBlock = "";
    private StreamContext _Trans;

    public String ZZLiveBlock
    {
      get { return this._ZZLiveBlock; }
      set { this._ZZLiveBlock = value; }
    }

    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    /// <summary>
    /// A stored value as invariant text; null gives "".
    /// </summary>
    internal static String Text(Object oValue)
    {
      // Dates keep hours, minutes and seconds here, unlike ToString(DateTime); everything else is
      // formatted invariantly, so a decimal 1.5 is "1.5" under any server culture.
      if (oValue is DateTime) { return ((DateTime)oValue).ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture); }
      return Convert.ToString(oValue, CultureInfo.InvariantCulture) ?? "";
    }

    public String ToString(String cValue)
    {
      return cValue ?? "";
    }

    public String ToString(int nValue)
    {
      return nValue.ToString(CultureInfo.InvariantCulture);
    }

    public String ToString(DateTime dValue)
    {
      // MinValue stands for "no date" and prints as "", so a value from a failed ToDateTime comes
      // back as an empty box.
      return dValue.IsNullOrEmpty() ? "" : dValue.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
    }

    public String ToString(Decimal nValue)
    {
      return nValue.ToString(CultureInfo.InvariantCulture);
    }

    public int ToInt(String cValue)
    {
      int nValue;
      // Null, unparsable or out-of-range text gives 0; Integer style allows whitespace and a
      // leading sign but no thousands separators, so "1,000" gives 0.
      return Int32.TryParse(cValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue) ? nValue : 0;
    }

    public Decimal ToDecimal(String cValue)
    {
      Decimal nValue;
      // Thousands separators and exponents are accepted, so "1,234.5" gives 1234.5 and "1e3" gives
      // 1000; a failure also gives 0, which looks the same as a real zero.
      return Decimal.TryParse(cValue, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out nValue) ? nValue : 0;
    }

    public DateTime ToDateTime(String cValue)
    {
      DateTime dValue;
      // A failure returns MinValue, which IsNullOrEmpty and both date formatters treat as empty.
      return DateTime.TryParse(cValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue;
    }

    public String ToDateTimeString(DateTime dValue)
    {
      return dValue.IsNullOrEmpty() ? "" : dValue.ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture);
    }
  }

  public static class XExtensions
  {
    public static Boolean IsNullOrEmpty(this String cValue)
    {
      return String.IsNullOrEmpty(cValue);
    }

    public static Boolean IsNullOrEmpty(this DateTime dValue)
    {
      return dValue == DateTime.MinValue;
    }

    public static Boolean IsNullOrEmpty(this Decimal nValue)
    {
      // Zero counts as empty, so a stored 0 can't be told apart from a missing amount.
      return nValue == 0;
    }
  }

  /// <summary>
  /// Splits "KEY=value" pieces joined by Separator; with DecodeBase64 each piece is the Base64 of
  /// "KEY=value", as PK_DATA writes it.
  /// </summary>
  public class Spliter
  {
    private String _Text = "";
    private Char _Separator = '|';
    private Char _Separatorb = '=';
    private Boolean _DecodeBase64 = false;
    /// <summary>
    /// Starts empty, so reading the indexer before Split gives "" for every key.
    /// </summary>
    private VContexts _Values = new VContexts();

    public Spliter(String cText)
    {
      this._Text = cText ?? "";
    }

    public Char Separator
    {
      get { return this._Separator; }
      set { this._Separator = value; }
    }

    public Char Separatorb
    {
      get { return this._Separatorb; }
      set { this._Separatorb = value; }
    }

    public Boolean DecodeBase64
    {
      get { return this._DecodeBase64; }
      set { this._DecodeBase64 = value; }
    }

    public void Split()
    {
      // A fresh bag on each call keeps keys from an earlier Split from surviving after Separator
      // or DecodeBase64 change.
      this._Values = new VContexts();
      foreach (String cPiece in this._Text.Split(this._Separator))
      {
        String cPair = cPiece;
        if (this._DecodeBase64)
        {
          // A piece that is not valid Base64 is skipped; an empty piece, such as the one after a
          // trailing separator, decodes to "" and is then dropped for having no '='.
          try { cPair = Encoding.UTF8.GetString(Convert.FromBase64String(cPiece)); }
          catch (FormatException) { continue; }
        }
        int nAt = cPair.IndexOf(this._Separatorb);
        // Only the first Separatorb splits, so "A=b=c" stores A as "b=c"; nAt > 0 drops pieces
        // with no separator or an empty key, and a repeated key (in any case) keeps its last
        // value.
        if (nAt > 0) { this._Values[cPair.Substring(0, nAt)] = cPair.Substring(nAt + 1); }
      }
    }

    public String this[String cKey]
    {
      get { return this._Values[cKey]; }
    }
  }

  /// <summary>
  /// A bag of named values; a missing name reads as "".
  /// </summary>
  public class VContexts
  {
    /// <summary>
    /// Ordinal ignore-case comparison makes "cqt_no" and "CQT_NO" the same entry.
    /// </summary>
    private Dictionary<String, String> _Values = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

    public String this[String cKey]
    {
      get { return getValue(cKey); }
      set { this._Values[cKey] = value ?? ""; }
    }

    public int Count
    {
      get { return this._Values.Count; }
    }

    internal IEnumerable<KeyValuePair<String, String>> Items
    {
      get { return this._Values; }
    }

    public String getValue(String cKey)
    {
      String cValue;
      return this._Values.TryGetValue(cKey, out cValue) ? cValue : "";
    }

    public int getInteger(String cKey)
    {
      return new XConvert().ToInt(getValue(cKey));
    }

    public Boolean getBoolean(String cKey)
    {
      String cValue = getValue(cKey).ToUpperInvariant();
      // "yes", "y", "true" and "1" in any case are true; anything else, including a missing name,
      // is false.
      return cValue == "YES" || cValue == "Y" || cValue == "TRUE" || cValue == "1";
    }
  }

  /// <summary>
  /// The live blocks that the sign-in program leaves behind: each names LOGON_ID and LOGON_LANG.
  /// </summary>
  public class XLiveManagement
  {
    /// <summary>
    /// One shared instance per application; its DbName is shared by every caller.
    /// </summary>
    private static XLiveManagement _Instance = new XLiveManagement();
    private String _DbName = "";

    public static XLiveManagement getInstance()
    {
      return _Instance;
    }

    public String DbName
    {
      get { return this._DbName; }
      set { this._DbName = value; }
    }

    public VContexts this[String cLiveBlock]
    {
      get
      {
        // A new StreamContext is opened on each read, with the live block bound to parameter @0;
        // only the first row is used, and with no row an empty bag is returned so every field
        // reads "".
        List<VContexts> oRows = new StreamContext(this._DbName).Select("SELECT * FROM ZZLIVETM WHERE LIVE_BLOCK = @0", cLiveBlock);
        return oRows.Count == 0 ? new VContexts() : oRows[0];
      }
    }
  }

  /// <summary>
  /// The status fields that go out with the page and come back with the next request.
  /// </summary>
  public class XStatus
  {
    /// <summary>
    /// Each of these names is copied from the request by OnInit, in this order.
    /// </summary>
    internal static readonly String[] KEYS = { "ZZLiveBlock", "LOGON_LANG", "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE", "IsPostBack" };
    internal VContexts Values = new VContexts();

    public void OnInit(HttpContext objHttpContext)
    {
      // A field missing from the request is stored as "", because the bag turns null into "".
      foreach (String cKey in KEYS) { this.Values[cKey] = objHttpContext.Request[cKey]; }
    }

    public String this[String cKey]
    {
      get { return this.Values[cKey]; }
      set { this.Values[cKey] = value; }
    }
  }
}
