/*
 * Handles the web events for one record keyed by CQT_NO, with the work split between a view
 * object, a model object and an entity. OnInit loads page state through the view and copies the
 * database name, event arguments, view status and logon id into the base action and model. Process
 * then opens a writeable StreamContext on that database name, shares it with the model,
 * initializes the model and runs base.Process inside a try block that rolls back on any exception
 * and always closes the context. Each handler sends the view's entity to one model method. When
 * the result carries no exceptions, or for retrieves when it is marked "Verified", the handler
 * copies it back to the view. Render reads the values back through the view and writes the page.
 */
using System;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Dot.StreamObject;

namespace Ixlelin.UserPanel {
  public class UID02801AUI : Ixlelin.Framework.Business.BaseAction {
    /// <summary>
    /// Tag passed to every ZZTrace call in this class; the panel key and event sender use
    /// "UID02801A" instead.
    /// </summary>
    private const String ZFILE_NAME = "UID02801AC";
    /// <summary>
    /// Kept for the life of the instance: UDEF_CODE is reset on each OnRetrieve or OnUserDef call,
    /// but Data entries are written only in the LOOKUP branch, so other codes pass on whatever Data
    /// already holds.
    /// </summary>
    private XEventArgs _XEventArgs = new XEventArgs();
    /// <summary>
    /// All reads and writes go through this model; Process gives it the shared transaction and
    /// initializes it before base.Process runs.
    /// </summary>
    private UID02801AM _UID02801AM = new UID02801AM();
    
    private const String IXLELIN_EDITION = "MIN";

    private WebLookup objWebLookup = new WebLookup();
    private WebOption objWebOption = new WebOption();

    /// <summary>
    /// Replaced in OnInit by the view's panel, so the VIEW_STATUS written during ACTIVETAB lands on
    /// the view's panel only once OnInit has run.
    /// </summary>
    private WebCellsPanel oWebWxfPanel = new WebCellsPanel();

    private ZZCaptions _Captions = new ZZCaptions();

    /// <summary>
    /// Source of request values (ZZLookup, ZZWebOption, ZZEventOpts, ZZPanels) and target for the
    /// returned entity, status codes and exceptions.
    /// </summary>
    private UID02801AV _UID02801AV = new UID02801AV();

    public UID02801AUI() {
    }

    /// <summary>
    /// Builds search input by code: LOOKUP sets lookup data and column names, PICKUP and ACTIVETAB
    /// set the key on the entity. Any other code, such as the "NEXT" sent by OnDelete, goes to
    /// Retrieves with the entity as it stands.
    /// </summary>
    public override void OnRetrieve(String cDefined_Code) {
      _XEventArgs.UDEF_CODE = cDefined_Code;

      // PICKUP and ACTIVETAB write CQT_NO onto the object returned by Entity before the model is
      // called.
      UID02801AE oEntity = this._UID02801AV.Entity;

      // An empty option searches CQT_NO, a named option searches that column, and
      // ZZLOOKUP_ANY_COLUMN searches the list built below. In each case the lookup text and column
      // go into ZZPanels so that ACTIVETAB can restore them.
      if (cDefined_Code == "LOOKUP") {
        if (this._UID02801AV.ZZWebOption != "") {
          if (this._UID02801AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN") {
            this._XEventArgs.Data["LOOKUP_DATA"] = this._UID02801AV.ZZLookup;
            this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = this._UID02801AV.ZZWebOption;

            this._UID02801AV.ZZPanels["UID02801A", "lookup"] = this._UID02801AV.ZZLookup;
            this._UID02801AV.ZZPanels["UID02801A", "column"] = this._UID02801AV.ZZWebOption;
          } else {
            // The list starts with a separator and holds twelve columns, giving
            // ";CQTHDTM.CQT_NO;CQTHDTM.ODTP_STATUS;...;CQTHDTM.CQT_ODTP_RMKS". The panel saves
            // only the marker, so a restored search rebuilds this list on the next LOOKUP.
            String cV_SELECT = "";
            cV_SELECT += ";CQTHDTM.CQT_NO";
            cV_SELECT += ";CQTHDTM.ODTP_STATUS";
            cV_SELECT += ";CQTHDTM.ODTP_CODE";
            cV_SELECT += ";CQTHDTM.COMP_CODE";
            cV_SELECT += ";CQTHDTM.SALES_CODE";
            cV_SELECT += ";CQTHDTM.CUS_CODE";
            cV_SELECT += ";CQTHDTM.PAY_CODE";
            cV_SELECT += ";CQTHDTM.CCY_CODE";
            cV_SELECT += ";CQTHDTM.PTERM_CODE";
            cV_SELECT += ";CQTHDTM.SVIA_CODE";
            cV_SELECT += ";CQTHDTM.DELY_CODE";
            cV_SELECT += ";CQTHDTM.CQT_ODTP_RMKS";

            this._XEventArgs.Data["LOOKUP_DATA"] = this._UID02801AV.ZZLookup;
            this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cV_SELECT;

            this._UID02801AV.ZZPanels["UID02801A", "lookup"] = this._UID02801AV.ZZLookup;
            this._UID02801AV.ZZPanels["UID02801A", "column"] = "ZZLOOKUP_ANY_COLUMN";
          }
        } else {
          this._XEventArgs.Data["LOOKUP_DATA"] = this._UID02801AV.ZZLookup;
          this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "CQT_NO";

          this._UID02801AV.ZZPanels["UID02801A", "lookup"] = this._UID02801AV.ZZLookup;
          this._UID02801AV.ZZPanels["UID02801A", "column"] = "CQT_NO";
        }
      }
      else if (cDefined_Code == "PICKUP") {
        // ZZEventOpts holds name=value pairs split on '|' and '=', with Base64 decoding switched
        // on. This is the same "CQT_NO=value" shape that PK_DATA encodes.
        Spliter rSpliter;
        rSpliter = new Spliter(this._UID02801AV.ZZEventOpts);
        rSpliter.Separator = '|';
        rSpliter.Separatorb = '=';
        rSpliter.DecodeBase64 = true;
        rSpliter.Split();

        oEntity.CQT_NO = rSpliter["CQT_NO"];
      }
      else if (cDefined_Code == "ACTIVETAB") {
        // Restores the lookup text, column, stage, panel view status and key saved under the
        // "UID02801A" panel.
        this._UID02801AV.ZZLookup = this._UID02801AV.ZZPanels["UID02801A", "lookup"];
        this._UID02801AV.ZZWebOption = this._UID02801AV.ZZPanels["UID02801A", "column"];
        this._UID02801AV.ZZEventStage = this._UID02801AV.ZZPanels["UID02801A", "stage"];
        this.oWebWxfPanel.VIEW_STATUS = this._UID02801AV.ZZPanels.getVContexts("UID02801A", "view_status");
        oEntity.CQT_NO = this._UID02801AV.ZZPanels["UID02801A", "XCQT_NO"];
      }

      ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

      // Receives the event args with UDEF_CODE set to the current code, so the model can tell
      // lookup, pickup, tab and next requests apart.
      UID02801AE oUID02801AE = _UID02801AM.Retrieves(this._XEventArgs, oEntity);

      ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02801AE.DATA_STATUS_CODE);

      foreach (LogisticException rLogisticException in oUID02801AE.Exceptions) {
        ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + rLogisticException.Name + " - " + rLogisticException.Logistic + " - " + rLogisticException.Refx);
      }
      ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02801AE.Exceptions.Count);

      ZZTrace.Debug(ZFILE_NAME, oUID02801AE.CQT_NO);

      // Both branches act the same. Only a result whose DATA_STATUS_CODE is "Verified" replaces
      // the view's entity and status codes. A new entity starts as "Unproven", so a model that
      // never sets the code leaves the view unchanged.
      if (cDefined_Code == "LOOKUP") {
        if (oUID02801AE.DATA_STATUS_CODE == "Verified") {
          this._UID02801AV.Entity = oUID02801AE;
          this._UID02801AV.ZZVIEW_STATUS_CODE = this._UID02801AV.ZZEventStatus;
          this._UID02801AV.ZZVIEW_STAGEU_CODE = this._UID02801AV.ZZEventStage;
        }
      } else {
        if (oUID02801AE.DATA_STATUS_CODE == "Verified") {
          this._UID02801AV.Entity = oUID02801AE;
          this._UID02801AV.ZZVIEW_STATUS_CODE = this._UID02801AV.ZZEventStatus;
          this._UID02801AV.ZZVIEW_STAGEU_CODE = this._UID02801AV.ZZEventStage;
        }
      }

      // Runs whether or not the result was accepted, so errors from a rejected retrieve still
      // reach the view while the previous entity stays shown.
      this._UID02801AV.Exceptions = oUID02801AE.Exceptions;
    }

    /// <summary>
    /// Asks the model for default values and commits only when it reports no exceptions. On failure
    /// nothing is committed and Process's finally block closes the transaction.
    /// </summary>
    public override void OnDefault() {
      UID02801AE oUID02801AE1 = _UID02801AM.Default(this._UID02801AV.Entity);
      if (oUID02801AE1.Exceptions.Count == 0) {
        base.Trans.Commit();
        this._UID02801AV.Entity = oUID02801AE1;
        this._UID02801AV.ZZVIEW_STATUS_CODE = this._UID02801AV.ZZEventStatus;
        this._UID02801AV.ZZVIEW_STAGEU_CODE = this._UID02801AV.ZZEventStage;
      }
      this._UID02801AV.Exceptions = oUID02801AE1.Exceptions;
    }

    /// <summary>
    /// Same commit-then-publish pattern as OnDefault, with the result's status and exceptions
    /// traced first.
    /// </summary>
    public override void OnUpdate() {
      UID02801AE oUID02801AE1 = _UID02801AM.Update(this._UID02801AV.Entity);

      ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02801AE1.DATA_STATUS_CODE);

      foreach (LogisticException rLogisticException in oUID02801AE1.Exceptions) {
        ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + rLogisticException.Name + " - " + rLogisticException.Logistic + " - " + rLogisticException.Refx);
      }
      ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02801AE1.Exceptions.Count);

      if (oUID02801AE1.Exceptions.Count == 0) {
        base.Trans.Commit();
        this._UID02801AV.Entity = oUID02801AE1;
        this._UID02801AV.ZZVIEW_STATUS_CODE = this._UID02801AV.ZZEventStatus;
        this._UID02801AV.ZZVIEW_STAGEU_CODE = this._UID02801AV.ZZEventStage;
      }
      this._UID02801AV.Exceptions = oUID02801AE1.Exceptions;
    }

    /// <summary>
    /// Inserts through the model; commits and shows the returned entity only when its exception
    /// list is empty.
    /// </summary>
    public override void OnAddNew() {
      UID02801AE oUID02801AE1 = _UID02801AM.AddNew(this._UID02801AV.Entity);

      ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02801AE1.DATA_STATUS_CODE);

      foreach (LogisticException rLogisticException in oUID02801AE1.Exceptions) {
        ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + rLogisticException.Name + " - " + rLogisticException.Logistic + " - " + rLogisticException.Refx);
      }
      ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02801AE1.Exceptions.Count);

      if (oUID02801AE1.Exceptions.Count == 0) {
        base.Trans.Commit();
        this._UID02801AV.Entity = oUID02801AE1;
        this._UID02801AV.ZZVIEW_STATUS_CODE = this._UID02801AV.ZZEventStatus;
        this._UID02801AV.ZZVIEW_STAGEU_CODE = this._UID02801AV.ZZEventStage;
      }
      this._UID02801AV.Exceptions = oUID02801AE1.Exceptions;
    }

    /// <summary>
    /// After a clean delete, commits first and then runs OnRetrieve("NEXT") on the same transaction
    /// with the view's current entity, which has no key-setting branch. The assignment at the end
    /// replaces any exceptions that follow-up retrieve set with the delete's own, empty list.
    /// </summary>
    public override void OnDelete() {
      UID02801AE oUID02801AE1 = _UID02801AM.Delete(this._UID02801AV.Entity);
      if (oUID02801AE1.Exceptions.Count == 0) {
        base.Trans.Commit();
        OnRetrieve("NEXT");
        this._UID02801AV.ZZVIEW_STATUS_CODE = this._UID02801AV.ZZEventStatus;
        this._UID02801AV.ZZVIEW_STAGEU_CODE = this._UID02801AV.ZZEventStage;
      }
      this._UID02801AV.Exceptions = oUID02801AE1.Exceptions;
    }

    /// <summary>
    /// Passes the action code, defined code, current view status and sender "UID02801A" to the
    /// model. Unlike the other writing handlers, it does not call Commit.
    /// </summary>
    public override void OnUserDef(String cAction_Code, String cDefined_Code) {
      _XEventArgs.UDEF_CODE = cDefined_Code;
      _XEventArgs.Events = cAction_Code;
      // The status is read before a successful result overwrites ZZVIEW_STATUS_CODE, so the model
      // sees the status the page had when the event fired.
      _XEventArgs.STATUS_CODE = this._UID02801AV.ZZVIEW_STATUS_CODE;
      _XEventArgs.Sender = "UID02801A";

      UID02801AE oUID02801AE1 = _UID02801AM.UserDefine(_XEventArgs, this._UID02801AV.Entity);
      if (oUID02801AE1.Exceptions.Count == 0) {
        this._UID02801AV.Entity = oUID02801AE1;

        this._UID02801AV.ZZVIEW_STATUS_CODE = this._UID02801AV.ZZEventStatus;
        this._UID02801AV.ZZVIEW_STAGEU_CODE = this._UID02801AV.ZZEventStage;
        ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
      }
      this._UID02801AV.Exceptions = oUID02801AE1.Exceptions;
    }

    /// <summary>
    /// The order matters. The transaction is created from base.DbName, which OnInit copies from the
    /// view, and it is given to the model before Initialize and base.Process so that handlers run
    /// on it.
    /// </summary>
    public override void Process() { 
      try {
        base.Trans = new StreamContext(base.DbName);
        base.Trans.Writeable = true;
        this._UID02801AM.Trans = base.Trans;

        this._UID02801AM.ZZLiveBlock = this._UID02801AV.ZZLiveBlock;

        this._UID02801AM.Initialize();

        base.Process();
        ZZTrace.Debug(ZFILE_NAME, "Process");
      } catch (LogisticException rLogisticException) {
        // Appends to the list the view holds at that point, which may be the entity's list a
        // handler assigned before the throw.
        this._UID02801AV.Exceptions.Add(rLogisticException);
        ZZTrace.Error(ZFILE_NAME, rLogisticException);
        try {
          base.Trans.RollBack();
        } catch (Exception oException2) {
          ZZTrace.Error(ZFILE_NAME, oException2);
        }
      } catch (Exception oException1) {
        this._UID02801AV.Exceptions.Add(new LogisticException("UID02801A", oException1.Message));
        ZZTrace.Error(ZFILE_NAME, oException1);
        try {
          base.Trans.RollBack();
        } catch (Exception) { }
      }
      finally {
        base.Trans.Close();
        ZZTrace.Debug(ZFILE_NAME, "Finally");
      }
    }

    //------NOTE------- This is web user interface event
    public override void OnInit(HttpContext objHttpContext) {
      _UID02801AV.OnInit(objHttpContext);
      this.oWebWxfPanel = _UID02801AV.ZZWxfPanel;

      base.DbName = _UID02801AV.DbName;
      base.ZZEventArgs = _UID02801AV.ZZEventArgs;
      base.ZZVIEW_STATUS_CODE = _UID02801AV.ZZVIEW_STATUS_CODE;
      this._UID02801AM.ZZLOGON_ID = _UID02801AV.ZZLOGON_ID;

      _UID02801AV.setValue();
    }
    
    /// <summary>
    /// getValue runs before the view renders, so the output reflects values set by the event
    /// handlers.
    /// </summary>
    public override void Render(HtmlTextWriter objTextWriter) { 
      _UID02801AV.getValue();
      _UID02801AV.Render(objTextWriter);
    }
  }

  /// <summary>
  /// Column fields are tied to CQTHDTM through AttributeMapping, except BPN_NAME01, which maps to
  /// "VARIABLE". The remaining members carry status, keys, audit and security values for the page.
  /// </summary>
  public class UID02801AE : EntityObject {
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CQT_NO")]
    public String CQT_NO {
      get { return this._CQT_NO; }
      set { this._CQT_NO = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ODTP_XREV")]
    public int ODTP_XREV {
      get { return this._ODTP_XREV; }
      set { this._ODTP_XREV = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ODTP_STATUS")]
    public String ODTP_STATUS {
      get { return this._ODTP_STATUS; }
      set { this._ODTP_STATUS = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "ODTP_CODE")]
    public String ODTP_CODE {
      get { return this._ODTP_CODE; }
      set { this._ODTP_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "COMP_CODE")]
    public String COMP_CODE {
      get { return this._COMP_CODE; }
      set { this._COMP_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "SALES_CODE")]
    public String SALES_CODE {
      get { return this._SALES_CODE; }
      set { this._SALES_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CUS_CODE")]
    public String CUS_CODE {
      get { return this._CUS_CODE; }
      set { this._CUS_CODE = value; }
    }

    [AttributeMapping(TableName = "VARIABLE", ColumnName = "BPN_NAME01")]
    public String BPN_NAME01 {
      get { return this._BPN_NAME01; }
      set { this._BPN_NAME01 = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "PAY_CODE")]
    public String PAY_CODE {
      get { return this._PAY_CODE; }
      set { this._PAY_CODE = value; }
    }
    /// <summary>
    /// String fields start as empty strings, so a new entity never holds null text. DateTime fields
    /// left unset start at DateTime.MinValue.
    /// </summary>
    private String _CQT_NO = "";
    private int _ODTP_XREV = 0;
    private String _ODTP_STATUS = "";
    private String _ODTP_CODE = "";
    private String _COMP_CODE = "";
    private String _SALES_CODE = "";
    private String _CUS_CODE = "";
    private String _BPN_NAME01 = "";
    private String _PAY_CODE = "";

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CQT_REQ_DATE")]
    public DateTime CQT_REQ_DATE {
      get { return this._CQT_REQ_DATE; }
      set { this._CQT_REQ_DATE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CCY_CODE")]
    public String CCY_CODE {
      get { return this._CCY_CODE; }
      set { this._CCY_CODE = value; }
    }
    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "PTERM_CODE")]
    public String PTERM_CODE {
      get { return this._PTERM_CODE; }
      set { this._PTERM_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "EXPIRY_DATE")]
    public DateTime EXPIRY_DATE {
      get { return this._EXPIRY_DATE; }
      set { this._EXPIRY_DATE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "XCHG_RATE")]
    public Decimal XCHG_RATE {
      get { return this._XCHG_RATE; }
      set { this._XCHG_RATE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "SVIA_CODE")]
    public String SVIA_CODE {
      get { return this._SVIA_CODE; }
      set { this._SVIA_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "DELY_CODE")]
    public String DELY_CODE {
      get { return this._DELY_CODE; }
      set { this._DELY_CODE = value; }
    }

    [AttributeMapping(TableName = "CQTHDTM", ColumnName = "CQT_ODTP_RMKS")]
    public String CQT_ODTP_RMKS {
      get { return this._CQT_ODTP_RMKS; }
      set { this._CQT_ODTP_RMKS = value; }
    }

    private DateTime _CQT_REQ_DATE;
    private String _CCY_CODE = "";
    private String _PTERM_CODE = "";
    private DateTime _EXPIRY_DATE;
    private Decimal _XCHG_RATE = 0.0M;
    private String _SVIA_CODE = "";
    private String _DELY_CODE = "";
    private String _CQT_ODTP_RMKS = "";
    /// <summary>
    /// Handlers treat an empty list as success: Count == 0 decides whether they commit and publish
    /// the entity.
    /// </summary>
    public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();

    public String DATA_STATUS_CODE {
      get { return this._DATA_STATUS_CODE; }
      set { this._DATA_STATUS_CODE = value; }
    }

    public String DATA_ATVT_CODE {
      get { return this._DATA_ATVT_CODE; }
      set { this._DATA_ATVT_CODE = value; }
    }

    public String ATVT_CODE {
      get { return this._ATVT_CODE; }
      set { this._ATVT_CODE = value; }
    }

    public String P_DATA {
      get { return this._P_DATA; }
      set { this._P_DATA = value; }
    }

    public Wxf Wxf
    {
      get { return this._Wxf; }
      set { this._Wxf = value; }
    }

    /// <summary>
    /// Computed on each read from CQT_NO. For example, CQT_NO "Q1" gives the Base64 of "CQT_NO=Q1",
    /// which is the pair format the PICKUP branch splits.
    /// </summary>
    public String PK_DATA {
      get { return ZZGeneral.Base64Encoder("CQT_NO=" + this.CQT_NO + ""); }
    }

    public String USECURITY_CODE1 {
      get { return this._USECURITY_CODE1; }
      set { this._USECURITY_CODE1 = value; }
    }

    public String USECURITY_CODE2 {
      get { return this._USECURITY_CODE2; }
      set { this._USECURITY_CODE2 = value; }
    }

    public String USECURITY_CODE3 {
      get { return this._USECURITY_CODE3; }
      set { this._USECURITY_CODE3 = value; }
    }

    public String USECURITY_CODE4 {
      get { return this._USECURITY_CODE4; }
      set { this._USECURITY_CODE4 = value; }
    }

    public String USECURITY_CODE5 {
      get { return this._USECURITY_CODE5; }
      set { this._USECURITY_CODE5 = value; }
    }

    public String USECURITY_CODE6 {
      get { return this._USECURITY_CODE6; }
      set { this._USECURITY_CODE6 = value; }
    }

    public Int32 USECURITY_RIGHT {
      get { return this._USECURITY_RIGHT; }
      set { this._USECURITY_RIGHT = value; }
    }

    public String UZADD_DATE {
      get { return this._UZADD_DATE; }
      set { this._UZADD_DATE = value; }
    }

    public String UZADD_USER {
      get { return this._UZADD_USER; }
      set { this._UZADD_USER = value; }
    }

    public String UZCHG_DATE {
      get { return this._UZCHG_DATE; }
      set { this._UZCHG_DATE = value; }
    }

    public String UZCHG_USER {
      get { return this._UZCHG_USER; }
      set { this._UZCHG_USER = value; }
    }

    private String _DATA_ATVT_CODE = "";

    /// <summary>
    /// Retrieve results are accepted only when this holds "Verified", so this default marks an
    /// unchecked entity.
    /// </summary>
    private String _DATA_STATUS_CODE = "Unproven";
    private String _ATVT_CODE = "";
    private String _P_DATA = "";
    private Wxf _Wxf = new Wxf();

    private String _USECURITY_CODE1 = "";
    private String _USECURITY_CODE2 = "";
    private String _USECURITY_CODE3 = "";
    private String _USECURITY_CODE4 = "";
    private String _USECURITY_CODE5 = "";
    private String _USECURITY_CODE6 = "";
    private Int32 _USECURITY_RIGHT = 50;

    private String _UZADD_DATE = "";
    private String _UZADD_USER = "";
    private String _UZCHG_DATE = "";
    private String _UZCHG_USER = "";
  }
}
