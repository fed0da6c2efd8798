/*
 * Declares table rows as EntityObject classes whose properties carry AttributeMapping table and
 * column names. StreamContext works from these mappings: the first mapped property gives the
 * table, Fill copies the matching columns of a read row into the properties, and SaveChanges
 * writes every mapped property back. Key columns are not declared here; they are read from the
 * database schema. The quotation header also carries the data-security columns that
 * ZZDataPermission filters on.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
  /// <summary>
  /// The quotation header.
  /// </summary>
  public class CQTHDTMEntity : EntityObject
  {
    /// <summary>
    /// Every mapping in this class names CQTHDTM, so whichever property reflection lists first,
    /// TableOf gives CQTHDTM and Columns keeps all of them. A property mapped to another table
    /// would be left out of reads and writes.
    /// </summary>
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CQT_NO")]
    public String CQT_NO
    {
      get { return this._CQT_NO; }
      set { this._CQT_NO = value; }
    }

    /// <summary>
    /// Integer columns are filled through XConvert.ToInt. The start value 0 is what a new header
    /// writes unless it is set.
    /// </summary>
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ODTP_XREV")]
    public int ODTP_XREV
    {
      get { return this._ODTP_XREV; }
      set { this._ODTP_XREV = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ODTP_STATUS")]
    public String ODTP_STATUS
    {
      get { return this._ODTP_STATUS; }
      set { this._ODTP_STATUS = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ODTP_CODE")]
    public String ODTP_CODE
    {
      get { return this._ODTP_CODE; }
      set { this._ODTP_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "COMP_CODE")]
    public String COMP_CODE
    {
      get { return this._COMP_CODE; }
      set { this._COMP_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "SALES_CODE")]
    public String SALES_CODE
    {
      get { return this._SALES_CODE; }
      set { this._SALES_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CUS_CODE")]
    public String CUS_CODE
    {
      get { return this._CUS_CODE; }
      set { this._CUS_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "PAY_CODE")]
    public String PAY_CODE
    {
      get { return this._PAY_CODE; }
      set { this._PAY_CODE = value; }
    }

    /// <summary>
    /// A value read as DateTime is used as is; otherwise its text is converted. On save it is
    /// written as yyyy-MM-dd HH:mm:ss text, so fractions of a second are lost.
    /// </summary>
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CQT_REQ_DATE")]
    public DateTime CQT_REQ_DATE
    {
      get { return this._CQT_REQ_DATE; }
      set { this._CQT_REQ_DATE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CCY_CODE")]
    public String CCY_CODE
    {
      get { return this._CCY_CODE; }
      set { this._CCY_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "PTERM_CODE")]
    public String PTERM_CODE
    {
      get { return this._PTERM_CODE; }
      set { this._PTERM_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "EXPIRY_DATE")]
    public DateTime EXPIRY_DATE
    {
      get { return this._EXPIRY_DATE; }
      set { this._EXPIRY_DATE = value; }
    }

    /// <summary>
    /// This rate is filled only from CQTHDTM, so reading a header never consults CCYRTBM's rate.
    /// </summary>
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "XCHG_RATE")]
    public Decimal XCHG_RATE
    {
      get { return this._XCHG_RATE; }
      set { this._XCHG_RATE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "SVIA_CODE")]
    public String SVIA_CODE
    {
      get { return this._SVIA_CODE; }
      set { this._SVIA_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "DELY_CODE")]
    public String DELY_CODE
    {
      get { return this._DELY_CODE; }
      set { this._DELY_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CQT_ODTP_RMKS")]
    public String CQT_ODTP_RMKS
    {
      get { return this._CQT_ODTP_RMKS; }
      set { this._CQT_ODTP_RMKS = value; }
    }

    /// <summary>
    /// The stamp columns are written on every save with whatever they hold. A header saved without
    /// setting them stores 0001-01-01 00:00:00 and an empty user.
    /// </summary>
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZADD_DATE")]
    public DateTime ZADD_DATE
    {
      get { return this._ZADD_DATE; }
      set { this._ZADD_DATE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZADD_USER")]
    public String ZADD_USER
    {
      get { return this._ZADD_USER; }
      set { this._ZADD_USER = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZCHG_DATE")]
    public DateTime ZCHG_DATE
    {
      get { return this._ZCHG_DATE; }
      set { this._ZCHG_DATE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZCHG_USER")]
    public String ZCHG_USER
    {
      get { return this._ZCHG_USER; }
      set { this._ZCHG_USER = value; }
    }

    /// <summary>
    /// AccessCondition in ZZDataPermission adds ZSECURITY_CODE1..6 = the profile's non-blank codes.
    /// A row passes that filter only when the codes stored here match them.
    /// </summary>
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZSECURITY_CODE1")]
    public String ZSECURITY_CODE1
    {
      get { return this._ZSECURITY_CODE1; }
      set { this._ZSECURITY_CODE1 = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZSECURITY_CODE2")]
    public String ZSECURITY_CODE2
    {
      get { return this._ZSECURITY_CODE2; }
      set { this._ZSECURITY_CODE2 = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZSECURITY_CODE3")]
    public String ZSECURITY_CODE3
    {
      get { return this._ZSECURITY_CODE3; }
      set { this._ZSECURITY_CODE3 = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZSECURITY_CODE4")]
    public String ZSECURITY_CODE4
    {
      get { return this._ZSECURITY_CODE4; }
      set { this._ZSECURITY_CODE4 = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZSECURITY_CODE5")]
    public String ZSECURITY_CODE5
    {
      get { return this._ZSECURITY_CODE5; }
      set { this._ZSECURITY_CODE5 = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZSECURITY_CODE6")]
    public String ZSECURITY_CODE6
    {
      get { return this._ZSECURITY_CODE6; }
      set { this._ZSECURITY_CODE6 = value; }
    }

    /// <summary>
    /// Compared with &lt;= against the profile's SECURITY_RIGHT. With a profile right of 3, rows at
    /// 3 or lower pass and a row at 4 does not.
    /// </summary>
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ZSECURITY_RIGHT")]
    public int ZSECURITY_RIGHT
    {
      get { return this._ZSECURITY_RIGHT; }
      set { this._ZSECURITY_RIGHT = value; }
    }

    /// <summary>
    /// Strings start empty, so an entity saved before its text is set writes "" rather than NULL.
    /// DateTime fields start at DateTime.MinValue and numbers at 0.
    /// </summary>
    private String _CQT_NO = "";
    private int _ODTP_XREV = 0;
    private String _ODTP_STATUS = "";
    private String _ODTP_CODE = "";
    private String _COMP_CODE = "";
    private String _SALES_CODE = "";
    private String _CUS_CODE = "";
    private String _PAY_CODE = "";
    private DateTime _CQT_REQ_DATE;
    private String _CCY_CODE = "";
    private String _PTERM_CODE = "";
    private DateTime _EXPIRY_DATE;
    private Decimal _XCHG_RATE = 0.0M;
    private String _SVIA_CODE = "";
    private String _DELY_CODE = "";
    private String _CQT_ODTP_RMKS = "";
    private DateTime _ZADD_DATE;
    private String _ZADD_USER = "";
    private DateTime _ZCHG_DATE;
    private String _ZCHG_USER = "";
    private String _ZSECURITY_CODE1 = "";
    private String _ZSECURITY_CODE2 = "";
    private String _ZSECURITY_CODE3 = "";
    private String _ZSECURITY_CODE4 = "";
    private String _ZSECURITY_CODE5 = "";
    private String _ZSECURITY_CODE6 = "";
    private int _ZSECURITY_RIGHT = 0;
  }

  /// <summary>
  /// An order type; the table also has ODTP_CLASS_CODE.
  /// </summary>
  public class ZUODTPTMEntity : EntityObject
  {
    /// <summary>
    /// Only ODTP_CODE is mapped, so Fill skips the table's other columns and an insert writes
    /// ODTP_CODE alone. Key-based calls need every primary-key column of ZUODTPTM mapped here,
    /// because KeyWhere looks up each key's property by column name.
    /// </summary>
    [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CODE")]
    public String ODTP_CODE
    {
      get { return this._ODTP_CODE; }
      set { this._ODTP_CODE = value; }
    }

    private String _ODTP_CODE = "";
  }

  /// <summary>
  /// A company.
  /// </summary>
  public class ZNCOMPTMEntity : EntityObject
  {
    /// <summary>
    /// RetrieveEntity, an update and DeleteEntity need every primary-key column of ZNCOMPTM mapped
    /// here; COMP_CODE is the only mapped one.
    /// </summary>
    [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "COMP_CODE")]
    public String COMP_CODE
    {
      get { return this._COMP_CODE; }
      set { this._COMP_CODE = value; }
    }

    private String _COMP_CODE = "";
  }

  /// <summary>
  /// A salesperson.
  /// </summary>
  public class SALESTMEntity : EntityObject
  {
    /// <summary>
    /// A read fills SALES_CODE and sets Verified; the other columns of SALESTM are skipped.
    /// </summary>
    [AttributeMapping(TableName = "SALESTM", ColumnName = "SALES_CODE")]
    public String SALES_CODE
    {
      get { return this._SALES_CODE; }
      set { this._SALES_CODE = value; }
    }

    private String _SALES_CODE = "";
  }

  /// <summary>
  /// A business partner (the customer).
  /// </summary>
  public class BPNRTBMEntity : EntityObject
  {
    /// <summary>
    /// Two columns are mapped, so a filled entity holds the code and BPN_NAME01, and SaveChanges
    /// writes both.
    /// </summary>
    [AttributeMapping(TableName = "BPNRTBM", ColumnName = "BPN_CODE")]
    public String BPN_CODE
    {
      get { return this._BPN_CODE; }
      set { this._BPN_CODE = value; }
    }

    [AttributeMapping(TableName = "BPNRTBM", ColumnName = "BPN_NAME01")]
    public String BPN_NAME01
    {
      get { return this._BPN_NAME01; }
      set { this._BPN_NAME01 = value; }
    }

    private String _BPN_CODE = "";
    private String _BPN_NAME01 = "";
  }

  /// <summary>
  /// A payment code.
  /// </summary>
  public class PMTCDTMEntity : EntityObject
  {
    /// <summary>
    /// Fill matches column names ignoring case, so a result column spelled pmt_code still fills
    /// this property.
    /// </summary>
    [AttributeMapping(TableName = "PMTCDTM", ColumnName = "PMT_CODE")]
    public String PMT_CODE
    {
      get { return this._PMT_CODE; }
      set { this._PMT_CODE = value; }
    }

    private String _PMT_CODE = "";
  }

  /// <summary>
  /// A currency and its exchange rate.
  /// </summary>
  public class CCYRTBMEntity : EntityObject
  {
    /// <summary>
    /// The rate stays 0 until filled. A currency that RetrieveEntity does not find keeps 0 and
    /// reports Verified false.
    /// </summary>
    [AttributeMapping(TableName = "CCYRTBM", ColumnName = "CCY_CODE")]
    public String CCY_CODE
    {
      get { return this._CCY_CODE; }
      set { this._CCY_CODE = value; }
    }

    [AttributeMapping(TableName = "CCYRTBM", ColumnName = "XCHG_RATE")]
    public Decimal XCHG_RATE
    {
      get { return this._XCHG_RATE; }
      set { this._XCHG_RATE = value; }
    }

    private String _CCY_CODE = "";
    private Decimal _XCHG_RATE = 0.0M;
  }

  /// <summary>
  /// A price term.
  /// </summary>
  public class PTERMTMEntity : EntityObject
  {
    /// <summary>
    /// With one mapped property, an inserted row sets only this column; the other columns take
    /// SQLite's column defaults or NULL.
    /// </summary>
    [AttributeMapping(TableName = "PTERMTM", ColumnName = "PTERM_CODE")]
    public String PTERM_CODE
    {
      get { return this._PTERM_CODE; }
      set { this._PTERM_CODE = value; }
    }

    private String _PTERM_CODE = "";
  }

  /// <summary>
  /// A shipping way.
  /// </summary>
  public class SVIATBMEntity : EntityObject
  {
    /// <summary>
    /// Like the price term, an insert writes SVIA_CODE alone.
    /// </summary>
    [AttributeMapping(TableName = "SVIATBM", ColumnName = "SVIA_CODE")]
    public String SVIA_CODE
    {
      get { return this._SVIA_CODE; }
      set { this._SVIA_CODE = value; }
    }

    private String _SVIA_CODE = "";
  }

  /// <summary>
  /// A delivery code.
  /// </summary>
  public class DELYTBMEntity : EntityObject
  {
    /// <summary>
    /// Like the price term, an insert writes DELY_CODE alone.
    /// </summary>
    [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_CODE")]
    public String DELY_CODE
    {
      get { return this._DELY_CODE; }
      set { this._DELY_CODE = value; }
    }

    private String _DELY_CODE = "";
  }

  /// <summary>
  /// A detail row of a quotation.
  /// </summary>
  public class CQTDTLMEntity : EntityObject
  {
    /// <summary>
    /// A detail row is tied to its header only by CQT_NO. The header class neither holds nor loads
    /// its lines, so they are read with their own CriteriaRetrieve.
    /// </summary>
    [AttributeMapping(TableName = "CQTDTLM", ColumnName = "CQT_NO")]
    public String CQT_NO
    {
      get { return this._CQT_NO; }
      set { this._CQT_NO = value; }
    }

    /// <summary>
    /// An integer, so CriteriaRetrieve.OrderBy("CQT_LINE", true) returns the lines in numeric order
    /// rather than text order.
    /// </summary>
    [AttributeMapping(TableName = "CQTDTLM", ColumnName = "CQT_LINE")]
    public int CQT_LINE
    {
      get { return this._CQT_LINE; }
      set { this._CQT_LINE = value; }
    }

    private String _CQT_NO = "";
    private int _CQT_LINE = 0;
  }

  /// <summary>
  /// A memo row of a quotation.
  /// </summary>
  public class CQTMITMEntity : EntityObject
  {
    /// <summary>
    /// Memo rows follow the detail rows' pattern: the header's CQT_NO plus their own line number
    /// column, MIT_LINE.
    /// </summary>
    [AttributeMapping(TableName = "CQTMITM", ColumnName = "CQT_NO")]
    public String CQT_NO
    {
      get { return this._CQT_NO; }
      set { this._CQT_NO = value; }
    }

    [AttributeMapping(TableName = "CQTMITM", ColumnName = "MIT_LINE")]
    public int MIT_LINE
    {
      get { return this._MIT_LINE; }
      set { this._MIT_LINE = value; }
    }

    private String _CQT_NO = "";
    private int _MIT_LINE = 0;
  }
}
