/*
 * Maps entity classes and saved queries onto a SQLite file through Mono.Data.Sqlite. StreamContext
 * owns the connection and transaction. Query and Execute are its only routes to the database; both
 * build commands through Command and both call Release afterwards, which closes a read-only
 * connection. EntityObject and AttributeMapping let Retrieve, SaveChanges and DeleteEntity build
 * SQL from property mappings, with key columns read from the schema, while CriteriaRetrieve and
 * Condition add WHERE and ORDER BY text with numbered parameters. QueryRows and Wxf hold rows for
 * stepping through and for a grid, and LogisticException and ZZTrace carry errors and log lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using Ixlelin.Framework.Util;

namespace Dot.StreamObject
{
  /// <summary>
  /// The data layer over one SQLite database file. A writable context keeps one connection and one
  /// transaction until Commit or RollBack, and goes on in a new transaction after Commit; Close
  /// without Commit saves nothing. A read-only context opens a connection for each read and holds
  /// no transaction.
  /// </summary>
  public class StreamContext
  {
    private String _DbName = "";
    private Boolean _Writeable = false;
    private SqliteConnection _Connection;
    /// <summary>
    /// Null whenever no transaction is open: before the first writable command, and after Commit,
    /// RollBack or Close.
    /// </summary>
    private SqliteTransaction _Transaction;

    /// <summary>
    /// Values that ZZQLite bound to the parameters of the statements it made on this context.
    /// </summary>
    internal Dictionary<String, Object> Binds = new Dictionary<String, Object>();

    public StreamContext(String dbName)
    {
      this._DbName = dbName;
    }

    public Boolean Writeable
    {
      get { return this._Writeable; }
      set { this._Writeable = value; }
    }

    /// <summary>
    /// The connection is opened once and reused until Close. After a read-only read, Release has
    /// already closed it, so the next command opens a fresh one.
    /// </summary>
    private SqliteConnection Connect()
    {
      if (this._Connection == null)
      {
        this._Connection = new SqliteConnection("Data Source=" + this._DbName);
        this._Connection.Open();
      }
      if (this._Writeable && this._Transaction == null)
      {
        this._Transaction = this._Connection.BeginTransaction();
      }
      return this._Connection;
    }

    /// <summary>
    /// Turning Writeable off while a transaction is open makes the next command's Release call
    /// Close, which rolls that transaction back.
    /// </summary>
    private void Release()
    {
      if (!this._Writeable)
      {
        Close();
      }
    }

    public void Commit()
    {
      if (this._Transaction != null)
      {
        this._Transaction.Commit();
        this._Transaction = null;
      }
    }

    public void RollBack()
    {
      if (this._Transaction != null)
      {
        this._Transaction.Rollback();
        this._Transaction = null;
      }
    }

    /// <summary>
    /// RollBack runs first, so Close without Commit discards the open work. A second Close does
    /// nothing, because both parts check for null.
    /// </summary>
    public void Close()
    {
      RollBack();
      if (this._Connection != null)
      {
        this._Connection.Close();
        this._Connection = null;
      }
    }

    private SqliteCommand Command(String cSQL, Dictionary<String, Object> oParameters)
    {
      // Connect() is evaluated before this._Transaction, so a transaction it has just begun is the
      // one the command joins. In a read-only context the value is null and the command joins no
      // transaction.
      SqliteCommand oCommand = new SqliteCommand(cSQL, Connect(), this._Transaction);
      foreach (KeyValuePair<String, Object> oParameter in oParameters)
      {
        // Only parameters the statement names are bound, which matters for the shared Binds that
        // QueryRows passes whole. The word boundary keeps @X1 from matching inside @X10.
        if (!Regex.IsMatch(cSQL, Regex.Escape(oParameter.Key) + @"\b")) { continue; }
        Object oValue = oParameter.Value;
        // Dates become invariant text, so DateTime.MinValue is bound as 0001-01-01 00:00:00. A
        // null value becomes DBNull, which SQLite stores as NULL.
        if (oValue is DateTime) { oValue = ((DateTime)oValue).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
        oCommand.Parameters.AddWithValue(oParameter.Key, oValue ?? DBNull.Value);
      }
      return oCommand;
    }

    /// <summary>
    /// Reads at most nTop rows (0 = all). The column names go into oNames when it is given.
    /// </summary>
    internal List<Object[]> Query(String cSQL, Dictionary<String, Object> oParameters, Int32 nTop, List<String> oNames)
    {
      List<Object[]> oRows = new List<Object[]>();
      try
      {
        using (SqliteCommand oCommand = Command(cSQL, oParameters))
        using (SqliteDataReader oReader = oCommand.ExecuteReader())
        {
          // Names are collected before any row is read, so a result with no rows still gives its
          // column names.
          for (int i = 0; oNames != null && i < oReader.FieldCount; i++) { oNames.Add(oReader.GetName(i)); }
          // nTop stops the read early. With nTop 1 only the first row is read and the rest are
          // never fetched; 0 reads every row.
          while ((nTop == 0 || oRows.Count < nTop) && oReader.Read())
          {
            Object[] oRow = new Object[oReader.FieldCount];
            // NULL becomes null in the row; other values keep the type the reader returns.
            for (int i = 0; i < oRow.Length; i++) { oRow[i] = oReader.IsDBNull(i) ? null : oReader.GetValue(i); }
            oRows.Add(oRow);
          }
        }
      }
      finally
      {
        // Release runs even when the command or the read fails, so a read-only context closes its
        // connection after an error too.
        Release();
      }
      return oRows;
    }

    internal Int32 Execute(String cSQL, Dictionary<String, Object> oParameters)
    {
      try
      {
        using (SqliteCommand oCommand = Command(cSQL, oParameters))
        {
          // Returns the number of rows changed, as ExecuteNonQuery reports it.
          return oCommand.ExecuteNonQuery();
        }
      }
      finally
      {
        Release();
      }
    }

    /// <summary>
    /// Runs a statement whose values are the parameters @0, @1, ... and gives each row as a
    /// VContexts.
    /// </summary>
    internal List<VContexts> Select(String cSQL, params Object[] aValues)
    {
      List<String> oNames = new List<String>();
      List<VContexts> oResult = new List<VContexts>();
      foreach (Object[] oRow in Query(cSQL, Numbered(aValues), 0, oNames))
      {
        VContexts oContexts = new VContexts();
        // Every value is turned into text by XConvert.Text and keyed by its column name.
        for (int i = 0; i < oNames.Count; i++) { oContexts[oNames[i]] = XConvert.Text(oRow[i]); }
        oResult.Add(oContexts);
      }
      return oResult;
    }

    internal Int32 Execute(String cSQL, params Object[] aValues)
    {
      return Execute(cSQL, Numbered(aValues));
    }

    private static Dictionary<String, Object> Numbered(Object[] aValues)
    {
      Dictionary<String, Object> oParameters = new Dictionary<String, Object>();
      // Value i is bound as @i, so Select(sql, "A", 5) binds @0 = "A" and @1 = 5.
      for (int i = 0; i < aValues.Length; i++) { oParameters["@" + i] = aValues[i]; }
      return oParameters;
    }

    /// <summary>
    /// The table's key columns, read from the database's own schema.
    /// </summary>
    internal List<String> KeyColumns(String cTable)
    {
      List<String> oKeys = new List<String>();
      foreach (VContexts oColumn in Select("PRAGMA table_info(" + Quote(cTable) + ")"))
      {
        if (oColumn.getInteger("pk") > 0) { oKeys.Add(oColumn.getValue("name")); }
      }
      return oKeys;
    }

    internal static String Quote(String cName)
    {
      List<String> oParts = new List<String>();
      // Each dot-separated part is quoted and embedded double quotes are doubled: CQTHDTM.CQT_NO
      // becomes "CQTHDTM"."CQT_NO", and a"b becomes "a""b". Only the whole name is trimmed, not
      // each part.
      foreach (String cPart in cName.Trim().Split('.')) { oParts.Add("\"" + cPart.Replace("\"", "\"\"") + "\""); }
      return String.Join(".", oParts);
    }

    private List<EntityObject> Retrieve(CriteriaRetrieve objCriteria, Int32 nTop)
    {
      Dictionary<String, Object> oParameters = new Dictionary<String, Object>();
      String cTable = EntityObject.TableOf(objCriteria.EntityType);
      String cSQL = "SELECT * FROM " + Quote(cTable);
      // A criteria with no Root, or a Root with no terms, reads the whole table.
      String cWhere = objCriteria.Root == null ? "" : objCriteria.Root.ToSQL(oParameters);
      if (cWhere != "") { cSQL += " WHERE " + cWhere; }
      if (objCriteria.Orders.Count > 0) { cSQL += " ORDER BY " + String.Join(", ", objCriteria.Orders); }
      // The limit goes into the SQL itself, so Query is then asked for all rows with 0.
      if (nTop > 0) { cSQL += " LIMIT " + nTop; }

      List<String> oNames = new List<String>();
      List<EntityObject> oEntitys = new List<EntityObject>();
      foreach (Object[] oRow in Query(cSQL, oParameters, 0, oNames))
      {
        // Each entity type needs a public parameterless constructor for Activator.CreateInstance;
        // Fill then marks the new entity Verified.
        EntityObject oEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
        oEntity.Fill(oNames, oRow);
        oEntitys.Add(oEntity);
      }
      return oEntitys;
    }

    public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
    {
      List<EntityObject> oEntitys = Retrieve(objCriteria, 1);
      return oEntitys.Count == 0 ? null : oEntitys[0];
    }

    /// <summary>
    /// Fills the entity from the row with its key; Verified tells whether that row was found.
    /// </summary>
    public void RetrieveEntity(EntityObject objEntity)
    {
      Dictionary<String, Object> oParameters = new Dictionary<String, Object>();
      String cTable = EntityObject.TableOf(objEntity.GetType());
      List<String> oNames = new List<String>();
      List<Object[]> oRows = Query("SELECT * FROM " + Quote(cTable) + " WHERE " + KeyWhere(objEntity, oParameters), oParameters, 1, oNames);
      // Verified is cleared first, so an entity whose row is gone reports false. When the row is
      // not found, the properties keep their previous values.
      objEntity.Verified = false;
      if (oRows.Count > 0) { objEntity.Fill(oNames, oRows[0]); }
    }

    public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
    {
      return Retrieve(objCriteria, objCriteria.Top);
    }

    public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
    {
      // Each entity is cast to T, so T must be the criteria's EntityType or one of its bases, or
      // the cast throws InvalidCastException.
      return Retrieve(objCriteria, objCriteria.Top).ConvertAll(oEntity => (T)oEntity);
    }

    /// <summary>
    /// Inserts an entity that was not loaded from storage, and updates one that was.
    /// </summary>
    public void SaveChanges(EntityObject objEntity)
    {
      Dictionary<String, Object> oParameters = new Dictionary<String, Object>();
      List<String> oColumns = new List<String>();
      List<String> oValues = new List<String>();
      // Every mapped property is bound as @V0, @V1 and so on, keys included. KeyWhere's @K names
      // cannot clash with these in the shared dictionary.
      foreach (KeyValuePair<String, PropertyInfo> oColumn in EntityObject.Columns(objEntity.GetType()))
      {
        String cParameter = "@V" + oParameters.Count;
        oParameters[cParameter] = oColumn.Value.GetValue(objEntity, null);
        oColumns.Add(Quote(oColumn.Key));
        oValues.Add(objEntity.Verified ? Quote(oColumn.Key) + " = " + cParameter : cParameter);
      }
      String cTable = Quote(EntityObject.TableOf(objEntity.GetType()));
      if (objEntity.Verified)
      {
        // The WHERE uses the key properties' current values, so changing a key property before
        // saving targets the row with the new key, not the row that was loaded.
        Execute("UPDATE " + cTable + " SET " + String.Join(", ", oValues) + " WHERE " + KeyWhere(objEntity, oParameters), oParameters);
      }
      else
      {
        Execute("INSERT INTO " + cTable + " (" + String.Join(", ", oColumns) + ") VALUES (" + String.Join(", ", oValues) + ")", oParameters);
        // After an insert the entity counts as stored, so a second SaveChanges runs an update
        // instead of inserting again.
        objEntity.Verified = true;
      }
    }

    public void DeleteEntity(EntityObject objEntity)
    {
      Dictionary<String, Object> oParameters = new Dictionary<String, Object>();
      // Verified is left unchanged, so a later SaveChanges on a deleted entity runs an UPDATE that
      // matches no row.
      Execute("DELETE FROM " + Quote(EntityObject.TableOf(objEntity.GetType())) + " WHERE " + KeyWhere(objEntity, oParameters), oParameters);
    }

    private String KeyWhere(EntityObject objEntity, Dictionary<String, Object> oParameters)
    {
      Dictionary<String, PropertyInfo> oColumns = EntityObject.Columns(objEntity.GetType());
      List<String> oTerms = new List<String>();
      foreach (String cKey in KeyColumns(EntityObject.TableOf(objEntity.GetType())))
      {
        String cParameter = "@K" + oTerms.Count;
        // Each key column must have a mapped property, or the lookup throws KeyNotFoundException;
        // names match ignoring case. With no key columns the returned text is empty.
        oParameters[cParameter] = oColumns[cKey].GetValue(objEntity, null);
        oTerms.Add(Quote(cKey) + " = " + cParameter);
      }
      return String.Join(" AND ", oTerms);
    }
  }

  /// <summary>
  /// A row of a table. Its properties are mapped to columns with AttributeMapping; the first
  /// mapping names the table.
  /// </summary>
  public class EntityObject
  {
    private Boolean _Verified = false;

    /// <summary>
    /// True once the entity was loaded from, or saved to, storage.
    /// </summary>
    public Boolean Verified
    {
      get { return this._Verified; }
      set { this._Verified = value; }
    }

    internal static String TableOf(Type oType)
    {
      // Properties are checked in the order reflection returns them. A type with no mapped
      // property uses its class name as the table.
      foreach (PropertyInfo oProperty in oType.GetProperties())
      {
        AttributeMapping oMapping = (AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping));
        if (oMapping != null) { return oMapping.TableName; }
      }
      return oType.Name;
    }

    internal static Dictionary<String, PropertyInfo> Columns(Type oType)
    {
      String cTable = TableOf(oType);
      Dictionary<String, PropertyInfo> oColumns = new Dictionary<String, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
      foreach (PropertyInfo oProperty in oType.GetProperties())
      {
        AttributeMapping oMapping = (AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping));
        // Only mappings that name the TableOf table count. If two properties map to the same
        // column, the later one replaces the earlier.
        if (oMapping != null && oMapping.TableName == cTable) { oColumns[oMapping.ColumnName] = oProperty; }
      }
      return oColumns;
    }

    internal void Fill(List<String> oNames, Object[] oRow)
    {
      Dictionary<String, PropertyInfo> oColumns = Columns(GetType());
      XConvert oConvert = new XConvert();
      for (int i = 0; i < oNames.Count; i++)
      {
        PropertyInfo oProperty;
        // Result columns with no mapped property are skipped.
        if (!oColumns.TryGetValue(oNames[i], out oProperty)) { continue; }
        String cText = XConvert.Text(oRow[i]);
        if (oProperty.PropertyType == typeof(Int32)) { oProperty.SetValue(this, oConvert.ToInt(cText), null); }
        else if (oProperty.PropertyType == typeof(Decimal)) { oProperty.SetValue(this, oConvert.ToDecimal(cText), null); }
        else if (oProperty.PropertyType == typeof(DateTime)) { oProperty.SetValue(this, oRow[i] is DateTime ? (DateTime)oRow[i] : oConvert.ToDateTime(cText), null); }
        else { oProperty.SetValue(this, cText, null); }
      }
      // Verified becomes true even if no column of the row matched a property.
      this._Verified = true;
    }
  }

  /// <summary>
  /// Name is the label Wxf indexes grid columns by; ZZQLite sets it to the column name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class AttributeMapping : Attribute
  {
    private String _TableName = "";
    private String _ColumnName = "";
    private String _Name = "";

    public String TableName
    {
      get { return this._TableName; }
      set { this._TableName = value; }
    }

    public String ColumnName
    {
      get { return this._ColumnName; }
      set { this._ColumnName = value; }
    }

    public String Name
    {
      get { return this._Name; }
      set { this._Name = value; }
    }
  }

  /// <summary>
  /// What to read of an entity's table: a root condition, an order and a row limit (Top, 0 = none).
  /// </summary>
  public class CriteriaRetrieve
  {
    internal Type EntityType;
    internal Condition Root;
    internal List<String> Orders = new List<String>();
    private Int32 _Top = 0;

    public CriteriaRetrieve(Type oType)
    {
      this.EntityType = oType;
    }

    public Int32 Top
    {
      get { return this._Top; }
      set { this._Top = value; }
    }

    public Condition NewCondition()
    {
      // Every call returns the same root, so terms added through separate calls are all ANDed
      // together.
      if (this.Root == null) { this.Root = new Condition(); }
      return this.Root;
    }

    public void OrderBy(String cColumn, Boolean bAscending)
    {
      // The column is quoted, so the caller passes a plain or TABLE.COLUMN name, not an
      // expression.
      this.Orders.Add(StreamContext.Quote(cColumn) + (bAscending ? " ASC" : " DESC"));
    }
  }

  /// <summary>
  /// A condition's own terms are ANDed. The groups made from it with NewCondition are ORed with
  /// each other, and that alternative is ANDed with the terms.
  /// </summary>
  public class Condition
  {
    private List<String[]> _Terms = new List<String[]>();
    private List<Object> _Values = new List<Object>();
    private List<Condition> _Groups = new List<Condition>();

    internal void Term(String cColumn, String cOperator, Object oValue)
    {
      this._Terms.Add(new String[] { cColumn, cOperator });
      this._Values.Add(oValue);
    }

    public void Equals(String cColumn, Object oValue)
    {
      Term(cColumn, "=", oValue);
    }

    public void GreaterThan(String cColumn, Object oValue)
    {
      Term(cColumn, ">", oValue);
    }

    public void LessThan(String cColumn, Object oValue)
    {
      Term(cColumn, "<", oValue);
    }

    /// <summary>
    /// The text found anywhere in the column, ignoring case.
    /// </summary>
    public void Expression(String cColumn, String cText)
    {
      Term(cColumn, "LIKE", cText);
    }

    public Condition NewCondition()
    {
      Condition oCondition = new Condition();
      this._Groups.Add(oCondition);
      return oCondition;
    }

    internal String ToSQL(Dictionary<String, Object> oParameters)
    {
      List<String> oParts = new List<String>();
      for (int i = 0; i < this._Terms.Count; i++)
      {
        // Parameters are numbered by the shared dictionary's size, so nested groups keep counting.
        // A = 1 with groups B = 2 and C = 3 gives ("A" = @P0 AND (("B" = @P1) OR ("C" = @P2))).
        String cParameter = "@P" + oParameters.Count;
        oParameters[cParameter] = this._Values[i];
        String cColumn = StreamContext.Quote(this._Terms[i][0]);
        // A % or _ in the searched text still acts as a LIKE wildcard.
        oParts.Add(this._Terms[i][1] == "LIKE" ? cColumn + " LIKE '%' || " + cParameter + " || '%'" : cColumn + " " + this._Terms[i][1] + " " + cParameter);
      }
      List<String> oGroups = new List<String>();
      foreach (Condition oGroup in this._Groups)
      {
        String cGroup = oGroup.ToSQL(oParameters);
        // Groups without terms are skipped, and a single remaining group is still wrapped in
        // brackets.
        if (cGroup != "") { oGroups.Add(cGroup); }
      }
      if (oGroups.Count > 0) { oParts.Add("(" + String.Join(" OR ", oGroups) + ")"); }
      return oParts.Count == 0 ? "" : "(" + String.Join(" AND ", oParts) + ")";
    }
  }

  public class LogisticException : Exception
  {
    private String _Name = "";
    private String _Logistic = "";
    private String _Refx = "";

    public LogisticException(String cName, String cLogistic) : this(cName, cLogistic, "")
    {
    }

    /// <summary>
    /// The message joins the three parts with spaces, so ZZSQLStatement's missing code X gives "X
    /// DataNotFd X". The two-argument form leaves a trailing space.
    /// </summary>
    public LogisticException(String cName, String cLogistic, String cRefx) : base(cName + " " + cLogistic + " " + cRefx)
    {
      this._Name = cName;
      this._Logistic = cLogistic;
      this._Refx = cRefx;
    }

    public String Name
    {
      get { return this._Name; }
    }

    public String Logistic
    {
      get { return this._Logistic; }
    }

    public String Refx
    {
      get { return this._Refx; }
    }
  }

  /// <summary>
  /// The program's log, on standard error. Debug lines are written only while IXLELIN_DEBUG_LOG is
  /// true.
  /// </summary>
  public static class ZZTrace
  {
    /// <summary>
    /// A public static flag shared by the whole process, so setting it turns Debug output on for
    /// every caller at once.
    /// </summary>
    public static Boolean IXLELIN_DEBUG_LOG = false;

    public static void Debug(String cFile, String cText)
    {
      if (IXLELIN_DEBUG_LOG) { Console.Error.WriteLine(cFile + " DEBUG " + cText); }
    }

    public static void Error(String cFile, String cText)
    {
      Console.Error.WriteLine(cFile + " ERROR " + cText);
    }

    public static void Error(String cFile, Exception oException)
    {
      Error(cFile, oException.ToString());
    }
  }

  /// <summary>
  /// Reads the rows of CommandText (at most Top of them, 0 = all) and steps through them.
  /// </summary>
  public class QueryRows
  {
    private StreamContext _Trans;
    private List<Object[]> _Rows = new List<Object[]>();
    private Int32 _Position = 0;
    private String _CommandText = "";
    private Int32 _Top = 0;

    public QueryRows(StreamContext objTrans)
    {
      this._Trans = objTrans;
    }

    public String CommandText
    {
      get { return this._CommandText; }
      set { this._CommandText = value; }
    }

    public Int32 Top
    {
      get { return this._Top; }
      set { this._Top = value; }
    }

    public void Open()
    {
      // The context's shared Binds are passed whole, which is how values bound by
      // ZZQLite.AddXWhereClause reach this query. Top caps the rows read, and each Open rereads
      // from the first row.
      this._Rows = this._Trans.Query(this._CommandText, this._Trans.Binds, this._Top, null);
      this._Position = 0;
    }

    public Boolean EOF
    {
      get { return this._Position >= this._Rows.Count; }
    }

    public Object this[int nColumn]
    {
      // Columns are read by position in the SELECT list. Reading at or past EOF throws
      // ArgumentOutOfRangeException, so check EOF first.
      get { return this._Rows[this._Position][nColumn]; }
    }

    public void MoveNext()
    {
      this._Position++;
    }

    public void Close()
    {
      // Dropping the rows makes EOF true; Binds stay in the context.
      this._Rows = new List<Object[]>();
    }
  }

  /// <summary>
  /// A grid: columns declared from attribute mappings, then rows, each with the PK_DATA of its key.
  /// </summary>
  public class Wxf
  {
    internal List<AttributeMapping> Columns = new List<AttributeMapping>();
    internal List<Object[]> Rows = new List<Object[]>();
    internal List<String> Keys = new List<String>();
    private Dictionary<String, Int32> _Index = new Dictionary<String, Int32>();
    private Object[] _Current;
    private String _PK_DATA = "";

    /// <summary>
    /// Resets the columns, rows and keys but not the name index, so XDeclareFinal must follow the
    /// new declarations.
    /// </summary>
    public void XDeclareStart()
    {
      this.Columns = new List<AttributeMapping>();
      this.Rows = new List<Object[]>();
      this.Keys = new List<String>();
    }

    public void XDeclare(AttributeMapping objAttributeMapping)
    {
      this.Columns.Add(objAttributeMapping);
    }

    public void XDeclareFinal()
    {
      this._Index = new Dictionary<String, Int32>();
      // Each Name maps to its column's position; a repeated Name leaves the later column.
      for (int i = 0; i < this.Columns.Count; i++) { this._Index[this.Columns[i].Name] = i; }
    }

    public void AddNew()
    {
      // The row is sized from the declared columns, so columns declared after AddNew do not fit
      // it. A value set before the first AddNew has no row to go into.
      this._Current = new Object[this.Columns.Count];
      this._PK_DATA = "";
    }

    public Object this[String cName]
    {
      // An unknown name throws KeyNotFoundException; there is no getter.
      set { this._Current[this._Index[cName]] = value; }
    }

    public String PK_DATA
    {
      get { return this._PK_DATA; }
      set { this._PK_DATA = value; }
    }

    public void Update()
    {
      // The current array is appended as is, not copied, so AddNew must start a new one before the
      // next row, or later writes change this row.
      this.Rows.Add(this._Current);
      this.Keys.Add(this._PK_DATA);
    }
  }
}
