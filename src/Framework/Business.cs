/*
 * Gives screens a request handler and the helpers their logic calls. The ASP.NET host calls
 * ProcessRequest on BaseAction, which runs OnInit, sends the ZZEventArgs event to one overridable
 * On method, then renders to the response. The permission, default, setting and key classes each
 * read or write one control table through the StreamContext in their Trans property, so Trans must
 * be set before their methods run. ZZSQLStatement loads a ZZSQLTM row into a ZZQLite, which builds
 * SQL text and puts its search values into the context's shared Binds for QueryRows to use.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
  /// <summary>
  /// A screen's action, and the handler the host calls for its page: OnInit, Process, then Render.
  /// Process runs the one handler that ZZEventArgs names.
  /// </summary>
  public class BaseAction : IHttpHandler
  {
    private StreamContext _Trans;
    private String _DbName = "";
    private String _ZZEventArgs = "";
    private String _ZZVIEW_STATUS_CODE = "";

    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    public String DbName
    {
      get { return this._DbName; }
      set { this._DbName = value; }
    }

    public String ZZEventArgs
    {
      get { return this._ZZEventArgs; }
      set { this._ZZEventArgs = value; }
    }

    public String ZZVIEW_STATUS_CODE
    {
      get { return this._ZZVIEW_STATUS_CODE; }
      set { this._ZZVIEW_STATUS_CODE = value; }
    }

    /// <summary>
    /// False tells the host not to reuse this instance, so fields such as ZZEventArgs set for one
    /// request are not seen by the next.
    /// </summary>
    public Boolean IsReusable
    {
      get { return false; }
    }

    /// <summary>
    /// The order is fixed. The content type is set before any output, and OnInit runs before
    /// Process so an override can fill ZZEventArgs and other fields first. Render writes only after
    /// the event handler has run, and the writer over Response.Output is flushed so its markup
    /// reaches the response.
    /// </summary>
    public void ProcessRequest(HttpContext objHttpContext)
    {
      objHttpContext.Response.ContentType = "text/html; charset=utf-8";
      OnInit(objHttpContext);
      Process();
      HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
      Render(objTextWriter);
      objTextWriter.Flush();
    }

    public virtual void OnInit(HttpContext objHttpContext)
    {
    }

    /// <summary>
    /// RETRIEVE;CODE, DEFAULT, ADDNEW, UPDATE, DELETE or USERDEF;ACTION;CODE. With no event, the
    /// first request retrieves by number and a later one runs nothing.
    /// </summary>
    public virtual void Process()
    {
      // Appending ";;" guarantees at least three parts, so aEvent[1] and aEvent[2] always exist.
      // "USERDEF;PRINT" splits into USERDEF, PRINT, "", "" and calls OnUserDef("PRINT", ""); an
      // empty event gives three empty parts.
      String[] aEvent = (this._ZZEventArgs + ";;").Split(';');
      // Matching is exact and case-sensitive, so an unknown or lower-case event such as "retrieve"
      // runs no handler.
      switch (aEvent[0])
      {
        case "RETRIEVE": OnRetrieve(aEvent[1]); break;
        case "DEFAULT": OnDefault(); break;
        case "ADDNEW": OnAddNew(); break;
        case "UPDATE": OnUpdate(); break;
        case "DELETE": OnDelete(); break;
        case "USERDEF": OnUserDef(aEvent[1], aEvent[2]); break;
        case "":
          // Runs only when XRequest returns an empty string for IsPostBack, and then OnRetrieve
          // gets an empty code.
          if (ZZGeneral.XRequest("IsPostBack") == "") { OnRetrieve(""); }
          break;
      }
    }

    /// <summary>
    /// The base Render and On methods do nothing, so a screen overrides only the events it handles.
    /// </summary>
    public virtual void Render(HtmlTextWriter objTextWriter)
    {
    }

    public virtual void OnRetrieve(String cDefined_Code)
    {
    }

    public virtual void OnDefault()
    {
    }

    public virtual void OnAddNew()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnDelete()
    {
    }

    public virtual void OnUserDef(String cAction_Code, String cDefined_Code)
    {
    }
  }

  /// <summary>
  /// A screen's model: the transaction it works in and the signed-in user.
  /// </summary>
  public class BLogic
  {
    private StreamContext _Trans;
    private String _ZZLiveBlock = "";
    private String _ZZLOGON_ID = "";

    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    public String ZZLiveBlock
    {
      get { return this._ZZLiveBlock; }
      set { this._ZZLiveBlock = value; }
    }

    public String ZZLOGON_ID
    {
      get { return this._ZZLOGON_ID; }
      set { this._ZZLOGON_ID = value; }
    }
  }

  /// <summary>
  /// Carries an event's text fields, a Top count and a Data collection. Data has no setter and is
  /// created with the object, so callers fill it in place and cannot replace it.
  /// </summary>
  public class XEventArgs
  {
    private String _UDEF_CODE = "";
    private String _Events = "";
    private String _STATUS_CODE = "";
    private String _Sender = "";
    private Int32 _Top = 0;
    private VContexts _Data = new VContexts();

    public String UDEF_CODE
    {
      get { return this._UDEF_CODE; }
      set { this._UDEF_CODE = value; }
    }

    public String Events
    {
      get { return this._Events; }
      set { this._Events = value; }
    }

    public String STATUS_CODE
    {
      get { return this._STATUS_CODE; }
      set { this._STATUS_CODE = value; }
    }

    public String Sender
    {
      get { return this._Sender; }
      set { this._Sender = value; }
    }

    public Int32 Top
    {
      get { return this._Top; }
      set { this._Top = value; }
    }

    public VContexts Data
    {
      get { return this._Data; }
    }
  }

  /// <summary>
  /// The rights a user holds on a screen (ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE).
  /// </summary>
  public class ZZDocsPermission
  {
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
    /// True when ZZDOCSTM has at least one row matching the screen, the user and the right exactly.
    /// No row, or an unknown right code, gives false.
    /// </summary>
    public Boolean AccessRight(String cUID_CODE, String cLOGON_ID, String cRIGHT_CODE)
    {
      return this._Trans.Select("SELECT RIGHT_CODE FROM ZZDOCSTM WHERE UID_CODE = @0 AND LOGON_ID = @1 AND RIGHT_CODE = @2", cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
    }
  }

  /// <summary>
  /// The user's data profile for TABLE_NAME. A user with a profile reaches only rows whose
  /// ZSECURITY_CODE1..6 equal the profile's non-blank codes and whose ZSECURITY_RIGHT is not above
  /// the profile's; with no profile there is no rule.
  /// </summary>
  public class ZZDataPermission
  {
    private String _ZZLiveBlock = "";
    private StreamContext _Trans;
    private String _TABLE_NAME = "";
    private String _ZZLOGON_ID = "";
    /// <summary>
    /// Starts as null, so the first AccessCondition always loads a profile, even while TABLE_NAME
    /// is still empty.
    /// </summary>
    private String _LOADED_TABLE_NAME;
    private VContexts _ACCESS_AUTH = new VContexts();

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

    public String TABLE_NAME
    {
      get { return this._TABLE_NAME; }
      set { this._TABLE_NAME = value; }
    }

    public String ZZLOGON_ID
    {
      get { return this._ZZLOGON_ID; }
      set { this._ZZLOGON_ID = value; }
    }

    public VContexts ACCESS_AUTH
    {
      get { return this._ACCESS_AUTH; }
    }

    /// <summary>
    /// Only the first ZZDATATM row returned is kept. With no row, ACCESS_AUTH becomes an empty
    /// VContexts, which AccessCondition reads as no restriction. The loaded table name is recorded
    /// so that AccessCondition can tell when TABLE_NAME has changed.
    /// </summary>
    public void DataAccessRight()
    {
      List<VContexts> oRows = this._Trans.Select("SELECT * FROM ZZDATATM WHERE LOGON_ID = @0 AND TABLE_NAME = @1", this._ZZLOGON_ID, this._TABLE_NAME);
      this._ACCESS_AUTH = oRows.Count == 0 ? new VContexts() : oRows[0];
      this._LOADED_TABLE_NAME = this._TABLE_NAME;
    }

    public void AccessCondition(Condition objCondition)
    {
      // Reloads only when TABLE_NAME has changed since the last load. A changed profile for the
      // same table is not seen until DataAccessRight is called again.
      if (this._LOADED_TABLE_NAME != this._TABLE_NAME) { DataAccessRight(); }
      if (this._ACCESS_AUTH.Count == 0) { return; }
      // Example: a profile with SECURITY_CODE1 "A", a blank SECURITY_CODE2 and SECURITY_RIGHT 3
      // adds ZSECURITY_CODE1 = A and ZSECURITY_RIGHT <= 3. Blank codes add no term, but the right
      // term is added whenever a profile exists.
      for (int i = 1; i <= 6; i++)
      {
        String cCode = this._ACCESS_AUTH.getValue("SECURITY_CODE" + i);
        if (cCode != "") { objCondition.Equals("ZSECURITY_CODE" + i, cCode); }
      }
      objCondition.Term("ZSECURITY_RIGHT", "<=", this._ACCESS_AUTH.getInteger("SECURITY_RIGHT"));
    }

    /// <summary>
    /// Updates and deletes reach exactly the rows the user may read, because both delegate to
    /// AccessCondition.
    /// </summary>
    public void UpdateCondition(Condition objCondition)
    {
      AccessCondition(objCondition);
    }

    public void DeleteCondition(Condition objCondition)
    {
      AccessCondition(objCondition);
    }
  }

  /// <summary>
  /// The screen's configured defaults: a blank value takes the default of its field.
  /// </summary>
  public class ZZDefault
  {
    private String _UID_CODE = "";
    private String _ZZLiveBlock = "";
    private StreamContext _Trans;
    private String _ZZLOGON_ID = "";
    /// <summary>
    /// Null until the first lookup, and reset by the Trans setter so the next lookup rereads
    /// ZZDFLTTM through the new context. Changing UID_CODE does not reset it.
    /// </summary>
    private VContexts _Defaults;
    private XConvert _Convert = new XConvert();

    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    public String ZZLiveBlock
    {
      get { return this._ZZLiveBlock; }
      set { this._ZZLiveBlock = value; }
    }

    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; this._Defaults = null; }
    }

    public String ZZLOGON_ID
    {
      get { return this._ZZLOGON_ID; }
      set { this._ZZLOGON_ID = value; }
    }

    private String Default(String cField)
    {
      if (this._Defaults == null)
      {
        this._Defaults = new VContexts();
        // All defaults of the screen are read at once. If two rows name the same field, the row
        // read later overwrites the earlier one.
        foreach (VContexts oRow in this._Trans.Select("SELECT FIELD_NAME, DFLT_VALUE FROM ZZDFLTTM WHERE UID_CODE = @0", this._UID_CODE))
        {
          this._Defaults[oRow.getValue("FIELD_NAME")] = oRow.getValue("DFLT_VALUE");
        }
      }
      return this._Defaults.getValue(cField);
    }

    public String getDefault(String cField, String cValue)
    {
      return cValue.IsNullOrEmpty() ? Default(cField) : cValue;
    }

    public int getDefault(String cField, int nValue)
    {
      // Zero counts as blank for integers, so a real 0 cannot be kept. getDefault(field, 0)
      // returns the converted default, while 5 stays 5.
      return nValue == 0 ? this._Convert.ToInt(Default(cField)) : nValue;
    }

    /// <summary>
    /// The IsNullOrEmpty extensions decide what counts as blank for dates and decimals. A blank
    /// value is replaced by the field's default text, converted to the type.
    /// </summary>
    public DateTime getDefault(String cField, DateTime dValue)
    {
      return dValue.IsNullOrEmpty() ? this._Convert.ToDateTime(Default(cField)) : dValue;
    }

    public Decimal getDefault(String cField, Decimal nValue)
    {
      return nValue.IsNullOrEmpty() ? this._Convert.ToDecimal(Default(cField)) : nValue;
    }
  }

  /// <summary>
  /// A YES/NO setting: the user's own, else the general one (LOGON_ID ''), else the default.
  /// </summary>
  public class ZZSetting
  {
    private String _ZZLOGON_ID = "";
    private StreamContext _Trans;

    public String ZZLOGON_ID
    {
      get { return this._ZZLOGON_ID; }
      set { this._ZZLOGON_ID = value; }
    }

    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    public Boolean getBoolean(String cSET_CODE, String cDefault)
    {
      // ORDER BY LOGON_ID DESC puts the user's own row, whose non-empty LOGON_ID sorts above '',
      // ahead of the general row, so oRows[0] is the most specific value.
      List<VContexts> oRows = this._Trans.Select("SELECT SET_VALUE FROM ZZSETTM WHERE SET_CODE = @0 AND LOGON_ID IN (@1, '') ORDER BY LOGON_ID DESC", cSET_CODE, this._ZZLOGON_ID);
      // Case is ignored but spelling is not: "yes" and "Yes" give true, while "Y" and "TRUE" give
      // false. With no row, cDefault is tested the same way.
      return (oRows.Count == 0 ? cDefault : oRows[0].getValue("SET_VALUE")).ToUpperInvariant() == "YES";
    }
  }

  /// <summary>
  /// Loads a saved query (table ZZSQLTM) into oZZQLite.
  /// </summary>
  public class ZZSQLStatement
  {
    private StreamContext _Trans;
    private String _UID_CODE = "";
    private String _ZZLiveBlock = "";
    /// <summary>
    /// Must be set before Process, which passes it to the new ZZQLite as its LIMIT. A value of 0
    /// means no limit.
    /// </summary>
    private Int32 _Restrict = 0;
    private ZZQLite _ZZQLite;

    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    public String UID_CODE
    {
      get { return this._UID_CODE; }
      set { this._UID_CODE = value; }
    }

    public String ZZLiveBlock
    {
      get { return this._ZZLiveBlock; }
      set { this._ZZLiveBlock = value; }
    }

    public Int32 Restrict
    {
      get { return this._Restrict; }
      set { this._Restrict = value; }
    }

    public ZZQLite oZZQLite
    {
      get { return this._ZZQLite; }
    }

    public void Process(String cSQL_CODE)
    {
      List<VContexts> oRows = this._Trans.Select("SELECT * FROM ZZSQLTM WHERE SQL_CODE = @0", cSQL_CODE);
      // An unknown code throws LogisticException with the code as both name and reference, and
      // leaves any earlier oZZQLite in place.
      if (oRows.Count == 0) { throw new LogisticException(cSQL_CODE, "DataNotFd", cSQL_CODE); }
      this._ZZQLite = new ZZQLite(this._Trans, oRows[0], this._Restrict);
    }
  }

  /// <summary>
  /// A saved query being made into SQL: its select list ("TABLE.COLUMN, ..."), its FROM, WHERE and
  /// ORDER BY text, the clauses added to it and the row limit.
  /// </summary>
  public class ZZQLite
  {
    private StreamContext _Trans;
    private VContexts _Query;
    private Int32 _Restrict;
    private List<String> _Clauses = new List<String>();
    private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
    private String _SQLStatement = "";

    /// <summary>
    /// Each SQL_SELECT entry must read TABLE.COLUMN. "CQTHDTM.CQT_NO" maps to table CQTHDTM with
    /// column and Name CQT_NO, and anything after a second dot is dropped. Name is the key Wxf
    /// indexes its grid columns by.
    /// </summary>
    internal ZZQLite(StreamContext objTrans, VContexts objQuery, Int32 nRestrict)
    {
      this._Trans = objTrans;
      this._Query = objQuery;
      this._Restrict = nRestrict;
      foreach (String cColumn in objQuery.getValue("SQL_SELECT").Split(','))
      {
        String[] aColumn = cColumn.Trim().Split('.');
        this._AttributeMappings.Add(new AttributeMapping { TableName = aColumn[0], ColumnName = aColumn[1], Name = aColumn[1] });
      }
    }

    public List<AttributeMapping> AttributeMappings
    {
      get { return this._AttributeMappings; }
    }

    public String SQLStatement
    {
      get { return this._SQLStatement; }
    }

    /// <summary>
    /// Keeps the rows where the text is found in the column, or with "ZZLOOKUP_ANY_COLUMN" in any of
    /// the ';'-separated columns. A blank column or text adds nothing.
    /// </summary>
    public void AddXWhereClause(String cKind, String cColumns, String cText)
    {
      List<String> oColumns = new List<String>();
      // Only the lookup-any kind splits on ';'; any other kind treats cColumns as one column even
      // if it contains ';'. Blank entries are skipped, so "A; ;B" keeps A and B.
      foreach (String cColumn in (cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new String[] { cColumns }))
      {
        if (cColumn.Trim() != "") { oColumns.Add(cColumn); }
      }
      if (oColumns.Count == 0 || cText == "") { return; }
      // The parameter is numbered by the size of the shared Binds, so the first clause on a fresh
      // context gets @X0 and the next gets @X1. The value stays in Binds, where QueryRows.Open
      // picks it up.
      String cParameter = "@X" + this._Trans.Binds.Count;
      this._Trans.Binds[cParameter] = cText;
      List<String> oTerms = new List<String>();
      // Every column tests the same parameter. With columns A and B and text x, the clause reads
      // ("A" LIKE '%' || @X0 || '%' OR "B" LIKE '%' || @X0 || '%').
      foreach (String cColumn in oColumns) { oTerms.Add(StreamContext.Quote(cColumn) + " LIKE '%' || " + cParameter + " || '%'"); }
      this._Clauses.Add("(" + String.Join(" OR ", oTerms) + ")");
    }

    /// <summary>
    /// Rebuilds SQLStatement from scratch on each call, so it must be called again after clauses
    /// are added. The saved SQL_WHERE comes first, then the added clauses, all joined by AND, for
    /// example WHERE (saved) AND (clause). LIMIT is added only for a positive Restrict.
    /// </summary>
    public void Make()
    {
      List<String> oColumns = new List<String>();
      foreach (AttributeMapping oMapping in this._AttributeMappings) { oColumns.Add(StreamContext.Quote(oMapping.TableName + "." + oMapping.ColumnName)); }
      List<String> oWhere = new List<String>(this._Clauses);
      if (this._Query.getValue("SQL_WHERE") != "") { oWhere.Insert(0, "(" + this._Query.getValue("SQL_WHERE") + ")"); }

      this._SQLStatement = "SELECT " + String.Join(", ", oColumns) + " FROM " + this._Query.getValue("SQL_FROM");
      if (oWhere.Count > 0) { this._SQLStatement += " WHERE " + String.Join(" AND ", oWhere); }
      if (this._Query.getValue("SQL_ORDER") != "") { this._SQLStatement += " ORDER BY " + this._Query.getValue("SQL_ORDER"); }
      if (this._Restrict > 0) { this._SQLStatement += " LIMIT " + this._Restrict; }
    }
  }

  /// <summary>
  /// A column's place in its table, read from the database's own schema.
  /// </summary>
  public class ZZCOLUMN
  {
    private StreamContext _Trans;
    private Boolean _PK_COLUMN_BIT = false;
    /// <summary>
    /// Key columns are cached per table name, with case significant, so the schema is read once per
    /// distinct name.
    /// </summary>
    private Dictionary<String, List<String>> _Keys = new Dictionary<String, List<String>>();

    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    public Boolean PK_COLUMN_BIT
    {
      get { return this._PK_COLUMN_BIT; }
    }

    public void getDefault(String cTABLE_NAME, String cCOLUMN_NAME)
    {
      if (!this._Keys.ContainsKey(cTABLE_NAME)) { this._Keys[cTABLE_NAME] = this._Trans.KeyColumns(cTABLE_NAME); }
      // PK_COLUMN_BIT holds only the result of the last call. Column names match ignoring case,
      // and a table with no declared primary key has no key columns.
      this._PK_COLUMN_BIT = this._Keys[cTABLE_NAME].Exists(cKey => String.Equals(cKey, cCOLUMN_NAME, StringComparison.OrdinalIgnoreCase));
    }
  }

  /// <summary>
  /// The next document number of a company, order type and class (table ZZKEYTM), counted in the
  /// caller's transaction: the order type followed by six digits.
  /// </summary>
  public class ZZHDKeyLib
  {
    private StreamContext _Trans;
    private String _COMP_CODE = "";
    private String _ODTP_CODE = "";
    private String _ODTP_CLASS_CODE = "";
    private String _ORD_NO = "";

    public StreamContext Trans
    {
      get { return this._Trans; }
      set { this._Trans = value; }
    }

    public String COMP_CODE
    {
      get { return this._COMP_CODE; }
      set { this._COMP_CODE = value; }
    }

    public String ODTP_CODE
    {
      get { return this._ODTP_CODE; }
      set { this._ODTP_CODE = value; }
    }

    public String ODTP_CLASS_CODE
    {
      get { return this._ODTP_CLASS_CODE; }
      set { this._ODTP_CLASS_CODE = value; }
    }

    public String ORD_NO
    {
      get { return this._ORD_NO; }
    }

    public void Process()
    {
      List<VContexts> oRows = this._Trans.Select("SELECT LAST_NO FROM ZZKEYTM WHERE COMP_CODE = @0 AND ODTP_CODE = @1 AND ODTP_CLASS_CODE = @2", this._COMP_CODE, this._ODTP_CODE, this._ODTP_CLASS_CODE);
      // A new company, order type and class combination starts at 1; otherwise the number is one
      // more than LAST_NO, so LAST_NO 41 gives 42.
      int nLAST_NO = oRows.Count == 0 ? 1 : oRows[0].getInteger("LAST_NO") + 1;
      // Inserts the counter row the first time and updates it afterwards. In a writable context
      // the read and the write share the caller's transaction, so the new number is kept only if
      // the caller commits.
      this._Trans.Execute(oRows.Count == 0
        ? "INSERT INTO ZZKEYTM (COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE, LAST_NO) VALUES (@0, @1, @2, @3)"
        : "UPDATE ZZKEYTM SET LAST_NO = @3 WHERE COMP_CODE = @0 AND ODTP_CODE = @1 AND ODTP_CLASS_CODE = @2",
        this._COMP_CODE, this._ODTP_CODE, this._ODTP_CLASS_CODE, nLAST_NO);
      // The number is padded to six digits, so order type A with 42 gives A000042. From 1000000 on
      // the number simply has more digits.
      this._ORD_NO = this._ODTP_CODE + nLAST_NO.ToString("000000");
    }
  }
}
