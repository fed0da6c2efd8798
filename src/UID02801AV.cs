/*
 * Builds one screen that shows a form of header fields above a paged grid, and moves values
 * between the form controls and a `UID02801AE` entity. `OnInit` must run first. It reads the
 * request status and the live session block, opens `Trans` on the database, and configures the
 * lookup selector and the fixed boxes. It also adds the custom fields described by `ZZCDF` rows,
 * the permission-gated captions and the dependencies, then registers all of these with `oWindow`.
 * `setValue` copies control text into the entity and `getValue` copies it back. `Render` then
 * builds the toolbar, applies the lookup text as a filter on the grid, and writes the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.SqlClient;


using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Dot.StreamObject;

using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
/// <summary>
/// Keeps every control as a field, so the same instances configured in `OnInit` are later read by
/// `setValue`, written by `getValue` and drawn by `Render`.
/// </summary>
public class UID02801AV
{
    /// <summary>
    /// Created in `OnInit`. It receives the fixed boxes, the custom field components, the hidden
    /// box, the captions and the dependencies before `oWindow.AddWebForm` takes it.
    /// </summary>
    private XForm oXForm;
    /// <summary>
    /// Opened in `OnInit` on `DbName`. It is shared with the converter, the permission checker,
    /// panels, settings, lookup, dependency and custom-field loaders, the grid panel and the
    /// toolbar builders, and it stays null until `OnInit` runs.
    /// </summary>
    private StreamContext Trans;


    /// <summary>
    /// Replaced in `OnInit` by a fresh instance bound to `DbName`; `LoadCaption` runs there before
    /// the first `Caption` lookup.
    /// </summary>
    private ZZCaptions _Captions = new ZZCaptions();
    private XConvert _Convert = new XConvert();
    private WebOption _WebOption = new WebOption();
    private WebLookup _WebLookup = new WebLookup();
    /// <summary>
    /// Keyed string store initialised from the `HttpContext` in `OnInit`. `OnInit` reads the event,
    /// language and view values from it, and `Render` writes the view status and stage back before
    /// handing the whole store to the window.
    /// </summary>
    private XStatus _STATUS_DATA = new XStatus();

    /// <summary>
    /// Asked in `OnInit` for the `SECURITY_CODE` right of the logged-on user; only a true answer
    /// adds the security and audit captions below to the form.
    /// </summary>
    private ZZDocsPermission _DocsPermission = new ZZDocsPermission();

    private Window oWindow = new Window();
    private WebPanels objWebPanels = new WebPanels();
    private XEventArgs objXEventArgs = new XEventArgs();
    private WebBTNS objWebBTNS = new WebBTNS();

    /// <summary>
    /// These captions are filled by `getValue` from the entity, but `OnInit` hands them to the form
    /// only when the `SECURITY_CODE` right is granted; `USTAGE_CODE` instead gets its text in
    /// `Render` from `ZZVIEW_STAGEU_CODE`.
    /// </summary>
    private WebCaption objCQTHDTM_USECURITY_CODE1 = new WebCaption();
    private WebCaption objCQTHDTM_USECURITY_CODE2 = new WebCaption();
    private WebCaption objCQTHDTM_USECURITY_CODE3 = new WebCaption();
    private WebCaption objCQTHDTM_USECURITY_CODE4 = new WebCaption();
    private WebCaption objCQTHDTM_USECURITY_CODE5 = new WebCaption();
    private WebCaption objCQTHDTM_USECURITY_CODE6 = new WebCaption();
    private WebCaption objCQTHDTM_UZADD_DATE = new WebCaption();
    private WebCaption objCQTHDTM_UZADD_USER = new WebCaption();
    private WebCaption objCQTHDTM_UZCHG_DATE = new WebCaption();
    private WebCaption objCQTHDTM_UZCHG_USER = new WebCaption();
    private WebCaption objCQTHDTM_USECURITY_RIGHT = new WebCaption();
    private WebCaption objCQTHDTM_USTAGE_CODE = new WebCaption();

    /// <summary>
    /// Grid panel bound to query code `QID02801A` with 15 rows per page; `Render` gives it the view
    /// codes, the entity key and any lookup filter before calling `Process`.
    /// </summary>
    private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
    /// <summary>
    /// Always added with status `HIDDEN`; its Index 102002 falls between the CQT_NO box (102000)
    /// and the ODTP_XREV box (103000).
    /// </summary>
    private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
    /// <summary>
    /// Its text is fixed to the form code, and it is passed to `AuthObject` outside the permission
    /// branch.
    /// </summary>
    private WebCaption objCQTHDTM_XUID_CODE = new WebCaption();

    /// <summary>
    /// Collects each component built from a custom field row, in the order `ZZCDFS` enumerates
    /// them; the same components also go to `oXForm`.
    /// </summary>
    private List<AComponent> _ZZCDFElect = new List<AComponent>();
    /// <summary>
    /// Handed to `oWindow` just before rendering, so entries added by the caller before `Render`
    /// reach the window.
    /// </summary>
    public List<Dot.StreamObject.LogisticException> Exceptions = new List<Dot.StreamObject.LogisticException>();
    /// <summary>
    /// Used as the source name in trace calls; `IXLELIN_EDITION` is passed to the grid panel as its
    /// edition.
    /// </summary>
    private const string ZFILE_NAME = "UID02801AV";
    private const string IXLELIN_EDITION = "MIN";

    /// <summary>
    /// Exchanged with the controls by `setValue` and `getValue` and exposed through `Entity`.
    /// `Render` reads its `DATA_STATUS_CODE` for the toolbars and its `PK_DATA` for the grid
    /// pointer.
    /// </summary>
    private UID02801AE _UID02801AEntity = new UID02801AE();
    /// <summary>
    /// The box types decide the conversion used in `setValue`: the digit box goes through `ToInt`,
    /// the date boxes through `ToDateTime`, the float box through `ToDecimal` and the rest through
    /// `ToString`. Each code box with a matching `WebBrowser` gets that browser attached in
    /// `OnInit`.
    /// </summary>
    private WebTextBox objCQTHDTM_CQT_NO = new WebTextBox();
    private WebDigitBox objCQTHDTM_ODTP_XREV = new WebDigitBox();
    private WebTextBox objCQTHDTM_ODTP_STATUS = new WebTextBox();
    private WebTextBox objCQTHDTM_ODTP_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_ODTP_CODEBrw = new WebBrowser();
    private WebTextBox objCQTHDTM_COMP_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_COMP_CODEBrw = new WebBrowser();
    private WebTextBox objCQTHDTM_SALES_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_SALES_CODEBrw = new WebBrowser();
    private WebTextBox objCQTHDTM_CUS_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_CUS_CODEBrw = new WebBrowser();
    private WebTextBox objVARIABLE_BPN_NAME01 = new WebTextBox();
    private WebTextBox objCQTHDTM_PAY_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_PAY_CODEBrw = new WebBrowser();
    private WebDateBox objCQTHDTM_CQT_REQ_DATE = new WebDateBox();
    private WebTextBox objCQTHDTM_CCY_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_CCY_CODEBrw = new WebBrowser();
    private WebTextBox objCQTHDTM_PTERM_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_PTERM_CODEBrw = new WebBrowser();
    private WebDateBox objCQTHDTM_EXPIRY_DATE = new WebDateBox();
    private WebFloatBox objCQTHDTM_XCHG_RATE = new WebFloatBox();
    private WebTextBox objCQTHDTM_SVIA_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_SVIA_CODEBrw = new WebBrowser();
    private WebTextBox objCQTHDTM_DELY_CODE = new WebTextBox();
    private WebBrowser objCQTHDTM_DELY_CODEBrw = new WebBrowser();
    private WebMemoBox objCQTHDTM_CQT_ODTP_RMKS = new WebMemoBox();


    /// <summary>
    /// Copies the text of each editable box into the entity. The security and audit captions are
    /// not read back. Call it after `OnInit`, because the postback check reads `_STATUS_DATA` and
    /// the converter gets its `Trans` there.
    /// </summary>
    public void setValue()
    {
        _UID02801AEntity.CQT_NO = _Convert.ToString(objCQTHDTM_CQT_NO.Text);
        // Only while the status value `IsPostBack` is empty can a non-empty `lnk_CQTHDTM_CQT_NO`
        // request parameter replace the typed number. For example, with an empty status and the
        // parameter set to A1, `CQT_NO` becomes A1 even if the box is blank; with any non-empty
        // status the box text is kept.
        if (_STATUS_DATA["IsPostBack"] == "")
        {
            if (ZZGeneral.XRequest("lnk_CQTHDTM_CQT_NO") != "")
            {
                _UID02801AEntity.CQT_NO = ZZGeneral.XRequest("lnk_CQTHDTM_CQT_NO");
            }
        }

        // The revision, dates and rate are converted from box text by the shared `_Convert`, which
        // `OnInit` binds to the live block and `Trans`.
        _UID02801AEntity.ODTP_XREV = _Convert.ToInt(objCQTHDTM_ODTP_XREV.Text);
        _UID02801AEntity.ODTP_STATUS = _Convert.ToString(objCQTHDTM_ODTP_STATUS.Text);
        _UID02801AEntity.ODTP_CODE = _Convert.ToString(objCQTHDTM_ODTP_CODE.Text);
        _UID02801AEntity.COMP_CODE = _Convert.ToString(objCQTHDTM_COMP_CODE.Text);
        _UID02801AEntity.SALES_CODE = _Convert.ToString(objCQTHDTM_SALES_CODE.Text);
        _UID02801AEntity.CUS_CODE = _Convert.ToString(objCQTHDTM_CUS_CODE.Text);
        _UID02801AEntity.BPN_NAME01 = _Convert.ToString(objVARIABLE_BPN_NAME01.Text);
        _UID02801AEntity.PAY_CODE = _Convert.ToString(objCQTHDTM_PAY_CODE.Text);
        _UID02801AEntity.CQT_REQ_DATE = _Convert.ToDateTime(objCQTHDTM_CQT_REQ_DATE.Text);
        _UID02801AEntity.CCY_CODE = _Convert.ToString(objCQTHDTM_CCY_CODE.Text);
        _UID02801AEntity.PTERM_CODE = _Convert.ToString(objCQTHDTM_PTERM_CODE.Text);
        _UID02801AEntity.EXPIRY_DATE = _Convert.ToDateTime(objCQTHDTM_EXPIRY_DATE.Text);
        _UID02801AEntity.XCHG_RATE = _Convert.ToDecimal(objCQTHDTM_XCHG_RATE.Text);
        _UID02801AEntity.SVIA_CODE = _Convert.ToString(objCQTHDTM_SVIA_CODE.Text);
        _UID02801AEntity.DELY_CODE = _Convert.ToString(objCQTHDTM_DELY_CODE.Text);
        _UID02801AEntity.CQT_ODTP_RMKS = _Convert.ToString(objCQTHDTM_CQT_ODTP_RMKS.Text);

    }

    /// <summary>
    /// Pushes the entity back into the controls, converting every editable value to text, and then
    /// fills the security and audit captions directly from the entity's string fields.
    /// </summary>
    public void getValue()
    {
        // Also publishes the entity's number to panel `UID02801A` under `XCQT_NO`, so the panel
        // carries the same key the box shows.
        objWebPanels["UID02801A", "XCQT_NO"] = _Convert.ToString(_UID02801AEntity.CQT_NO);
        objCQTHDTM_CQT_NO.Text = _Convert.ToString(_UID02801AEntity.CQT_NO);
        objCQTHDTM_ODTP_XREV.Text = _Convert.ToString(_UID02801AEntity.ODTP_XREV);
        objCQTHDTM_ODTP_STATUS.Text = _Convert.ToString(_UID02801AEntity.ODTP_STATUS);
        objCQTHDTM_ODTP_CODE.Text = _Convert.ToString(_UID02801AEntity.ODTP_CODE);
        objCQTHDTM_COMP_CODE.Text = _Convert.ToString(_UID02801AEntity.COMP_CODE);
        objCQTHDTM_SALES_CODE.Text = _Convert.ToString(_UID02801AEntity.SALES_CODE);
        objCQTHDTM_CUS_CODE.Text = _Convert.ToString(_UID02801AEntity.CUS_CODE);
        objVARIABLE_BPN_NAME01.Text = _Convert.ToString(_UID02801AEntity.BPN_NAME01);
        objCQTHDTM_PAY_CODE.Text = _Convert.ToString(_UID02801AEntity.PAY_CODE);
        objCQTHDTM_CQT_REQ_DATE.Text = _Convert.ToString(_UID02801AEntity.CQT_REQ_DATE);
        objCQTHDTM_CCY_CODE.Text = _Convert.ToString(_UID02801AEntity.CCY_CODE);
        objCQTHDTM_PTERM_CODE.Text = _Convert.ToString(_UID02801AEntity.PTERM_CODE);
        objCQTHDTM_EXPIRY_DATE.Text = _Convert.ToString(_UID02801AEntity.EXPIRY_DATE);
        objCQTHDTM_XCHG_RATE.Text = _Convert.ToString(_UID02801AEntity.XCHG_RATE);
        objCQTHDTM_SVIA_CODE.Text = _Convert.ToString(_UID02801AEntity.SVIA_CODE);
        objCQTHDTM_DELY_CODE.Text = _Convert.ToString(_UID02801AEntity.DELY_CODE);
        objCQTHDTM_CQT_ODTP_RMKS.Text = _Convert.ToString(_UID02801AEntity.CQT_ODTP_RMKS);

  
        // These are filled whatever the permission result; they are part of the form only when
        // `OnInit` passed them to `AuthObject`.
        objCQTHDTM_USECURITY_CODE1.Text = _UID02801AEntity.USECURITY_CODE1;
        objCQTHDTM_USECURITY_CODE2.Text = _UID02801AEntity.USECURITY_CODE2;
        objCQTHDTM_USECURITY_CODE3.Text = _UID02801AEntity.USECURITY_CODE3;
        objCQTHDTM_USECURITY_CODE4.Text = _UID02801AEntity.USECURITY_CODE4;
        objCQTHDTM_USECURITY_CODE5.Text = _UID02801AEntity.USECURITY_CODE5;
        objCQTHDTM_USECURITY_CODE6.Text = _UID02801AEntity.USECURITY_CODE6;
        objCQTHDTM_USECURITY_RIGHT.Text = _UID02801AEntity.USECURITY_RIGHT.ToString();
        objCQTHDTM_UZADD_DATE.Text = _UID02801AEntity.UZADD_DATE;
        objCQTHDTM_UZADD_USER.Text = _UID02801AEntity.UZADD_USER;
        objCQTHDTM_UZCHG_DATE.Text = _UID02801AEntity.UZCHG_DATE;
        objCQTHDTM_UZCHG_USER.Text = _UID02801AEntity.UZCHG_USER;

    }


    /// <summary>
    /// Wires the whole screen in a fixed order. It reads status and session values, opens `Trans`,
    /// loads panels, captions and settings, builds the lookup, configures the fixed boxes, then the
    /// custom fields, then the permission-gated captions, and then the dependencies. Finally it
    /// sets up the grid and calls `oWindow.OnInit` last, once every part is attached.
    /// </summary>
    public void OnInit(System.Web.HttpContext objHttpContext)
    {


        // The form code keys the captions, panels, permission checks, dependencies and custom
        // fields below; `_STATUS_DATA` cannot be read until its own `OnInit` has run on the next
        // lines.
        UID_CODE = "UID02801A";
        DbName = ZZGeneral.DbName();
        _STATUS_DATA.OnInit(objHttpContext);
        // Stores the form and query codes in the status store; the same query code is given to the
        // grid panel as `USQL_CODE` further down.
        _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
        _STATUS_DATA["ZZUSQL_CODE"] = "QID02801A";
        ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
        ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
        LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
        ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
        ZZEventStage = _STATUS_DATA["ZZEventStage"];
        ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
        ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
        ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

        // Opened only after `DbName` is known, and before any helper below is given `Trans`.
        Trans = new StreamContext(DbName);



        Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

        // The shared live manager needs `DbName` before the entry for `ZZLiveBlock` is read; the
        // logon id read from it later drives the permission check.
        XLiveManagement co = XLiveManagement.getInstance();
        co.DbName = DbName;
        ZZLOGON_ID = co[ZZLiveBlock].getValue("LOGON_ID");                  //從LIVE取得LOGON_ID
        // A language already present in the status store wins; only an empty one falls back to the
        // live block's value.
        if (LOGON_LANG == "")
        {
            LOGON_LANG = co[ZZLiveBlock].getValue("LOGON_LANG");                //從LIVE取得會話的語言
        }


        _Convert.ZZLiveBlock = ZZLiveBlock;
        _Convert.Trans = Trans;

        _Captions = new ZZCaptions();                                   //取得表單上控制項的標題語言
        _Captions.DbName = DbName;
        _DocsPermission.Trans = Trans;

        // Builds the panel set for this form code and replaces the `objWebPanels` instance, so
        // anything set through `ZZPanels` before `OnInit` is discarded.
        dbTab cnPanels = new dbTab();
        cnPanels.UID_CODE = UID_CODE;
        cnPanels.Trans = Trans;
        cnPanels.Create();
        objWebPanels = cnPanels.Panels;

        oWindow.AddPanels(objWebPanels);
        oWindow.Trans = Trans;
        oWindow.ZZLiveBlock = ZZLiveBlock;
        oWindow.LOGON_LANG = LOGON_LANG;

        // Settings source used just below to decide whether the lookup offers an entry for
        // searching any column.
        ZZSetting cnZZSetting = new ZZSetting();
        cnZZSetting.Trans = Trans;

        // Loaded here because every `Caption` call from this point on depends on it.
        _Captions.LoadCaption();
        // The option list pairs a column key such as `CQTHDTM.CUS_CODE` with its caption. The
        // chosen key comes back as `_WebOption.Text` and is turned into a grid filter in `Render`.
        _WebOption.Name = "Txt_Quick_Field";
        _WebOption.STATUS_CODE = "VIEW";
        _WebOption.VIEW_STATUS_CODE = "VIEW";
        bool ZZLOOKUP_ANY_COLUMN = cnZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
        // When the setting is on, the any-column entry is added first, and the option's
        // `STATUS_CODE` and `VIEW_STAGEU_CODE` become `HIDDEN`, replacing the `VIEW` status set
        // above.
        if (ZZLOOKUP_ANY_COLUMN)
        {
            _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
            _WebOption.STATUS_CODE = "HIDDEN";
            _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
        }
        // These twelve column keys are the same twelve that `Render` joins into its any-column
        // list, so a column added here also needs adding there.
        _WebOption.Add("CQTHDTM.CQT_NO", _Captions.Caption(UID_CODE,"lbl_CQT_NO"));
        _WebOption.Add("CQTHDTM.ODTP_STATUS", _Captions.Caption(UID_CODE,"lbl_ODTP_STATUS"));
        _WebOption.Add("CQTHDTM.ODTP_CODE", _Captions.Caption(UID_CODE,"lbl_ODTP_CODE"));
        _WebOption.Add("CQTHDTM.COMP_CODE", _Captions.Caption(UID_CODE,"lbl_COMP_CODE"));
        _WebOption.Add("CQTHDTM.SALES_CODE", _Captions.Caption(UID_CODE,"lbl_SALES_CODE"));
        _WebOption.Add("CQTHDTM.CUS_CODE", _Captions.Caption(UID_CODE,"lbl_BPN_CODE"));
        _WebOption.Add("CQTHDTM.PAY_CODE", _Captions.Caption(UID_CODE,"lbl_PMT_CODE"));
        _WebOption.Add("CQTHDTM.CCY_CODE", _Captions.Caption(UID_CODE,"lbl_CCY_CODE"));
        _WebOption.Add("CQTHDTM.PTERM_CODE", _Captions.Caption(UID_CODE,"lbl_PTERM_CODE"));
        _WebOption.Add("CQTHDTM.SVIA_CODE", _Captions.Caption(UID_CODE,"lbl_SVIA_CODE"));
        _WebOption.Add("CQTHDTM.DELY_CODE", _Captions.Caption(UID_CODE,"lbl_DELY_CODE"));
        _WebOption.Add("CQTHDTM.CQT_ODTP_RMKS", _Captions.Caption(UID_CODE,"lbl_CQT_ODTP_RMKS"));
        // The lookup query `QDD02801A` is tied to the option list so the window receives the
        // selector and the search text as one lookup.
        _WebLookup.UGET_CODE = "QDD02801A";
        _WebLookup.Trans = Trans;
        _WebLookup.DbName = DbName;
        _WebLookup.XWebOption = _WebOption;

        oWindow.AddLookUp(_WebLookup);

        XOption cnXOption = new XOption();
        cnXOption.UID_CODE = UID_CODE;
        cnXOption.Trans = Trans;

        // Configured here but processed only after every control is on the form, just before the
        // dependencies are attached.
        XDepend cnXDepend = new XDepend();
        cnXDepend.UID_CODE = UID_CODE;
        cnXDepend.Trans = Trans;

        // Processed right after the fixed boxes so the custom field components are added after
        // them.
        ZZCDF cnZZCDF = new ZZCDF();
        cnZZCDF.UID_CODE = UID_CODE;
        cnZZCDF.Trans = Trans;

        oXForm = new XForm();
        oXForm.UID_CODE = UID_CODE;
        oXForm.DbName = DbName;



            // Every fixed box follows the same pattern. `Name` is the element id that the blur
            // scripts pass back, `Length` the size, and `STATUS_CODE` a comma list of mode names.
            // `Index` rises in steps of 1000 from 102000 to 120000, skipping 105000 and 107000.
            objCQTHDTM_CQT_NO.Name = "Txt_CQTHDTM_CQT_NO";
            objCQTHDTM_CQT_NO.OnBlurEvents = "";
            objCQTHDTM_CQT_NO.Length = 12;
            objCQTHDTM_CQT_NO.Height = 0;
            objCQTHDTM_CQT_NO.Decimal_Point = 0;
            // Left with an empty `STATUS_CODE` and not compulsory, like the revision, status and
            // name boxes, while ODTP_CODE and COMP_CODE carry only `ADDNEW`.
            objCQTHDTM_CQT_NO.STATUS_CODE = "";
            objCQTHDTM_CQT_NO.Compulsory = false;
            objCQTHDTM_CQT_NO.Caption = _Captions.Caption(UID_CODE,"lbl_CQT_NO");
            objCQTHDTM_CQT_NO.COLSPAN = 1;
            objCQTHDTM_CQT_NO.ROWSPAN = 1;
            objCQTHDTM_CQT_NO.Index = 102000;
            objCQTHDTM_CQT_NO.NEW_LINE = true;
            objCQTHDTM_CQT_NO.NEW_CELL = true;
            objCQTHDTM_CQT_NO.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_CQT_NO);

            objCQTHDTM_ODTP_XREV.Name = "Txt_CQTHDTM_ODTP_XREV";
            objCQTHDTM_ODTP_XREV.OnBlurEvents = "";
            objCQTHDTM_ODTP_XREV.Length = 10;
            objCQTHDTM_ODTP_XREV.Height = 0;
            objCQTHDTM_ODTP_XREV.Decimal_Point = 0;
            objCQTHDTM_ODTP_XREV.STATUS_CODE = "";
            objCQTHDTM_ODTP_XREV.Compulsory = false;
            objCQTHDTM_ODTP_XREV.Caption = _Captions.Caption(UID_CODE,"lbl_ODTP_XREV");
            objCQTHDTM_ODTP_XREV.COLSPAN = 1;
            objCQTHDTM_ODTP_XREV.ROWSPAN = 1;
            objCQTHDTM_ODTP_XREV.Index = 103000;
            objCQTHDTM_ODTP_XREV.NEW_LINE = false;
            objCQTHDTM_ODTP_XREV.NEW_CELL = true;
            objCQTHDTM_ODTP_XREV.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_ODTP_XREV);

            objCQTHDTM_ODTP_STATUS.Name = "Txt_CQTHDTM_ODTP_STATUS";
            objCQTHDTM_ODTP_STATUS.OnBlurEvents = "";
            objCQTHDTM_ODTP_STATUS.Length = 8;
            objCQTHDTM_ODTP_STATUS.Height = 0;
            objCQTHDTM_ODTP_STATUS.Decimal_Point = 0;
            objCQTHDTM_ODTP_STATUS.STATUS_CODE = "";
            objCQTHDTM_ODTP_STATUS.Compulsory = false;
            objCQTHDTM_ODTP_STATUS.Caption = _Captions.Caption(UID_CODE,"lbl_ODTP_STATUS");
            objCQTHDTM_ODTP_STATUS.COLSPAN = 1;
            objCQTHDTM_ODTP_STATUS.ROWSPAN = 1;
            objCQTHDTM_ODTP_STATUS.Index = 104000;
            objCQTHDTM_ODTP_STATUS.NEW_LINE = false;
            objCQTHDTM_ODTP_STATUS.NEW_CELL = true;
            objCQTHDTM_ODTP_STATUS.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_ODTP_STATUS);

            objCQTHDTM_ODTP_CODE.Name = "Txt_CQTHDTM_ODTP_CODE";
            objCQTHDTM_ODTP_CODE.OnBlurEvents = "";
            objCQTHDTM_ODTP_CODE.Length = 8;
            objCQTHDTM_ODTP_CODE.Height = 0;
            objCQTHDTM_ODTP_CODE.Decimal_Point = 0;
            objCQTHDTM_ODTP_CODE.STATUS_CODE = "ADDNEW";
            objCQTHDTM_ODTP_CODE.Compulsory = true;
            objCQTHDTM_ODTP_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_ODTP_CODE");
            objCQTHDTM_ODTP_CODE.COLSPAN = 1;
            objCQTHDTM_ODTP_CODE.ROWSPAN = 1;
            objCQTHDTM_ODTP_CODE.Index = 106000;
            objCQTHDTM_ODTP_CODE.NEW_LINE = true;
            objCQTHDTM_ODTP_CODE.NEW_CELL = true;
            objCQTHDTM_ODTP_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_ODTP_CODE);
            // The browser is attached after `AddObject`. The browser's `UGET_CODE`, the box's
            // `UGET_CODE` and the first argument of the blur script all name the same code, so all
            // three must change together; this script replaces the empty `OnBlurEvents` set at the
            // top of the block.
            objCQTHDTM_ODTP_CODE.Browser = objCQTHDTM_ODTP_CODEBrw;
            objCQTHDTM_ODTP_CODEBrw.UGET_CODE = "BXD20046A";
            objCQTHDTM_ODTP_CODEBrw.Data_Viewer = "";
            objCQTHDTM_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";
            objCQTHDTM_ODTP_CODE.OnBlurEvents = "RefreshData('BXD20046A','XREF','Txt_CQTHDTM_ODTP_CODE');";
            objCQTHDTM_ODTP_CODE.UGET_CODE = "BXD20046A";

            objCQTHDTM_COMP_CODE.Name = "Txt_CQTHDTM_COMP_CODE";
            objCQTHDTM_COMP_CODE.OnBlurEvents = "";
            objCQTHDTM_COMP_CODE.Length = 8;
            objCQTHDTM_COMP_CODE.Height = 0;
            objCQTHDTM_COMP_CODE.Decimal_Point = 0;
            objCQTHDTM_COMP_CODE.STATUS_CODE = "ADDNEW";
            objCQTHDTM_COMP_CODE.Compulsory = true;
            objCQTHDTM_COMP_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_COMP_CODE");
            objCQTHDTM_COMP_CODE.COLSPAN = 1;
            objCQTHDTM_COMP_CODE.ROWSPAN = 1;
            objCQTHDTM_COMP_CODE.Index = 108000;
            objCQTHDTM_COMP_CODE.NEW_LINE = false;
            objCQTHDTM_COMP_CODE.NEW_CELL = true;
            objCQTHDTM_COMP_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_COMP_CODE);
            objCQTHDTM_COMP_CODE.Browser = objCQTHDTM_COMP_CODEBrw;
            // Plain code names such as `COMP_CODE` and coded names such as `BXD20046A` are both
            // used as lookup codes; `ACTIVE_FIELD` names the table column the browser returns.
            objCQTHDTM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";
            objCQTHDTM_COMP_CODEBrw.Data_Viewer = "";
            objCQTHDTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
            objCQTHDTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_CQTHDTM_COMP_CODE');";
            objCQTHDTM_COMP_CODE.UGET_CODE = "COMP_CODE";

            objCQTHDTM_SALES_CODE.Name = "Txt_CQTHDTM_SALES_CODE";
            objCQTHDTM_SALES_CODE.OnBlurEvents = "";
            objCQTHDTM_SALES_CODE.Length = 8;
            objCQTHDTM_SALES_CODE.Height = 0;
            objCQTHDTM_SALES_CODE.Decimal_Point = 0;
            objCQTHDTM_SALES_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_SALES_CODE.Compulsory = true;
            objCQTHDTM_SALES_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_SALES_CODE");
            objCQTHDTM_SALES_CODE.COLSPAN = 1;
            objCQTHDTM_SALES_CODE.ROWSPAN = 1;
            objCQTHDTM_SALES_CODE.Index = 109000;
            objCQTHDTM_SALES_CODE.NEW_LINE = false;
            objCQTHDTM_SALES_CODE.NEW_CELL = true;
            objCQTHDTM_SALES_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_SALES_CODE);
            objCQTHDTM_SALES_CODE.Browser = objCQTHDTM_SALES_CODEBrw;
            objCQTHDTM_SALES_CODEBrw.UGET_CODE = "SALES_CODE";
            objCQTHDTM_SALES_CODEBrw.Data_Viewer = "";
            objCQTHDTM_SALES_CODEBrw.ACTIVE_FIELD = "SALESTM.SALES_CODE";
            objCQTHDTM_SALES_CODE.OnBlurEvents = "RefreshData('SALES_CODE','XREF','Txt_CQTHDTM_SALES_CODE');";
            objCQTHDTM_SALES_CODE.UGET_CODE = "SALES_CODE";

            objCQTHDTM_CUS_CODE.Name = "Txt_CQTHDTM_CUS_CODE";
            objCQTHDTM_CUS_CODE.OnBlurEvents = "";
            objCQTHDTM_CUS_CODE.Length = 8;
            objCQTHDTM_CUS_CODE.Height = 0;
            objCQTHDTM_CUS_CODE.Decimal_Point = 0;
            objCQTHDTM_CUS_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_CUS_CODE.Compulsory = true;
            objCQTHDTM_CUS_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_BPN_CODE");
            objCQTHDTM_CUS_CODE.COLSPAN = 1;
            objCQTHDTM_CUS_CODE.ROWSPAN = 1;
            objCQTHDTM_CUS_CODE.Index = 110000;
            objCQTHDTM_CUS_CODE.NEW_LINE = true;
            objCQTHDTM_CUS_CODE.NEW_CELL = true;
            objCQTHDTM_CUS_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_CUS_CODE);
            // The customer box uses caption `lbl_BPN_CODE`, and its browser's active field is
            // `BPNRTBM.BPN_CODE`, while the entity stores the value as `CUS_CODE`.
            objCQTHDTM_CUS_CODE.Browser = objCQTHDTM_CUS_CODEBrw;
            objCQTHDTM_CUS_CODEBrw.UGET_CODE = "BXD20038A";
            objCQTHDTM_CUS_CODEBrw.Data_Viewer = "";
            objCQTHDTM_CUS_CODEBrw.ACTIVE_FIELD = "BPNRTBM.BPN_CODE";
            objCQTHDTM_CUS_CODE.OnBlurEvents = "RefreshData('BXD20038A','XREF','Txt_CQTHDTM_CUS_CODE');";
            objCQTHDTM_CUS_CODE.OnBlurEvents = "RefreshData('BXD20038A','VIEW','Txt_CQTHDTM_CUS_CODE');";
            objCQTHDTM_CUS_CODE.UGET_CODE = "BXD20038A";

            // Free text box with no browser, spanning three columns and sitting after the customer
            // box; its empty `STATUS_CODE` matches the read-style boxes at the top.
            objVARIABLE_BPN_NAME01.Name = "Txt_VARIABLE_BPN_NAME01";
            objVARIABLE_BPN_NAME01.OnBlurEvents = "";
            objVARIABLE_BPN_NAME01.Length = 40;
            objVARIABLE_BPN_NAME01.Height = 0;
            objVARIABLE_BPN_NAME01.Decimal_Point = 0;
            objVARIABLE_BPN_NAME01.STATUS_CODE = "";
            objVARIABLE_BPN_NAME01.Compulsory = false;
            objVARIABLE_BPN_NAME01.Caption = _Captions.Caption(UID_CODE,"lbl_BPN_NAME01");
            objVARIABLE_BPN_NAME01.COLSPAN = 3;
            objVARIABLE_BPN_NAME01.ROWSPAN = 1;
            objVARIABLE_BPN_NAME01.Index = 111000;
            objVARIABLE_BPN_NAME01.NEW_LINE = false;
            objVARIABLE_BPN_NAME01.NEW_CELL = true;
            objVARIABLE_BPN_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_BPN_NAME01);

            objCQTHDTM_PAY_CODE.Name = "Txt_CQTHDTM_PAY_CODE";
            objCQTHDTM_PAY_CODE.OnBlurEvents = "";
            objCQTHDTM_PAY_CODE.Length = 8;
            objCQTHDTM_PAY_CODE.Height = 0;
            objCQTHDTM_PAY_CODE.Decimal_Point = 0;
            objCQTHDTM_PAY_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_PAY_CODE.Compulsory = true;
            objCQTHDTM_PAY_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_PMT_CODE");
            objCQTHDTM_PAY_CODE.COLSPAN = 1;
            objCQTHDTM_PAY_CODE.ROWSPAN = 1;
            objCQTHDTM_PAY_CODE.Index = 112000;
            objCQTHDTM_PAY_CODE.NEW_LINE = true;
            objCQTHDTM_PAY_CODE.NEW_CELL = true;
            objCQTHDTM_PAY_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_PAY_CODE);
            objCQTHDTM_PAY_CODE.Browser = objCQTHDTM_PAY_CODEBrw;
            objCQTHDTM_PAY_CODEBrw.UGET_CODE = "PAY_CODE";
            objCQTHDTM_PAY_CODEBrw.Data_Viewer = "";
            objCQTHDTM_PAY_CODEBrw.ACTIVE_FIELD = "PMTCDTM.PMT_CODE";
            objCQTHDTM_PAY_CODE.OnBlurEvents = "RefreshData('PAY_CODE','XREF','Txt_CQTHDTM_PAY_CODE');";
            objCQTHDTM_PAY_CODE.UGET_CODE = "PAY_CODE";

            // Date boxes use `Length` 0, and their `Title` comes from the one-argument `Caption`
            // overload, which is not keyed by the form code.
            objCQTHDTM_CQT_REQ_DATE.Name = "Txt_CQTHDTM_CQT_REQ_DATE";
            objCQTHDTM_CQT_REQ_DATE.OnBlurEvents = "";
            objCQTHDTM_CQT_REQ_DATE.Length = 0;
            objCQTHDTM_CQT_REQ_DATE.Height = 0;
            objCQTHDTM_CQT_REQ_DATE.Decimal_Point = 0;
            objCQTHDTM_CQT_REQ_DATE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_CQT_REQ_DATE.Compulsory = true;
            objCQTHDTM_CQT_REQ_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_CQT_REQ_DATE");
            objCQTHDTM_CQT_REQ_DATE.COLSPAN = 1;
            objCQTHDTM_CQT_REQ_DATE.ROWSPAN = 1;
            objCQTHDTM_CQT_REQ_DATE.Index = 113000;
            objCQTHDTM_CQT_REQ_DATE.NEW_LINE = false;
            objCQTHDTM_CQT_REQ_DATE.NEW_CELL = true;
            objCQTHDTM_CQT_REQ_DATE.LINE_REVEAL = false;
            objCQTHDTM_CQT_REQ_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
            oXForm.AddObject(objCQTHDTM_CQT_REQ_DATE);

            objCQTHDTM_CCY_CODE.Name = "Txt_CQTHDTM_CCY_CODE";
            objCQTHDTM_CCY_CODE.OnBlurEvents = "";
            // The currency code box is limited to 3 characters, against 8 for the other code
            // boxes.
            objCQTHDTM_CCY_CODE.Length = 3;
            objCQTHDTM_CCY_CODE.Height = 0;
            objCQTHDTM_CCY_CODE.Decimal_Point = 0;
            objCQTHDTM_CCY_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_CCY_CODE.Compulsory = true;
            objCQTHDTM_CCY_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_CCY_CODE");
            objCQTHDTM_CCY_CODE.COLSPAN = 1;
            objCQTHDTM_CCY_CODE.ROWSPAN = 1;
            objCQTHDTM_CCY_CODE.Index = 114000;
            objCQTHDTM_CCY_CODE.NEW_LINE = false;
            objCQTHDTM_CCY_CODE.NEW_CELL = true;
            objCQTHDTM_CCY_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_CCY_CODE);
            objCQTHDTM_CCY_CODE.Browser = objCQTHDTM_CCY_CODEBrw;
            objCQTHDTM_CCY_CODEBrw.UGET_CODE = "BXD20039A";
            objCQTHDTM_CCY_CODEBrw.Data_Viewer = "";
            objCQTHDTM_CCY_CODEBrw.ACTIVE_FIELD = "CCYRTBM.CCY_CODE";
            objCQTHDTM_CCY_CODE.OnBlurEvents = "RefreshData('BXD20039A','XREF','Txt_CQTHDTM_CCY_CODE');";
            objCQTHDTM_CCY_CODE.UGET_CODE = "BXD20039A";

            objCQTHDTM_PTERM_CODE.Name = "Txt_CQTHDTM_PTERM_CODE";
            objCQTHDTM_PTERM_CODE.OnBlurEvents = "";
            objCQTHDTM_PTERM_CODE.Length = 8;
            objCQTHDTM_PTERM_CODE.Height = 0;
            objCQTHDTM_PTERM_CODE.Decimal_Point = 0;
            objCQTHDTM_PTERM_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_PTERM_CODE.Compulsory = true;
            objCQTHDTM_PTERM_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_PTERM_CODE");
            objCQTHDTM_PTERM_CODE.COLSPAN = 1;
            objCQTHDTM_PTERM_CODE.ROWSPAN = 1;
            objCQTHDTM_PTERM_CODE.Index = 115000;
            objCQTHDTM_PTERM_CODE.NEW_LINE = true;
            objCQTHDTM_PTERM_CODE.NEW_CELL = true;
            objCQTHDTM_PTERM_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_PTERM_CODE);
            objCQTHDTM_PTERM_CODE.Browser = objCQTHDTM_PTERM_CODEBrw;
            objCQTHDTM_PTERM_CODEBrw.UGET_CODE = "PTERM_CODE";
            objCQTHDTM_PTERM_CODEBrw.Data_Viewer = "";
            objCQTHDTM_PTERM_CODEBrw.ACTIVE_FIELD = "PTERMTM.PTERM_CODE";
            objCQTHDTM_PTERM_CODE.OnBlurEvents = "RefreshData('PTERM_CODE','XREF','Txt_CQTHDTM_PTERM_CODE');";
            objCQTHDTM_PTERM_CODE.UGET_CODE = "PTERM_CODE";

            // Unlike the request date, the expiry date is not compulsory, although both carry
            // `ADDNEW,UPDATE`.
            objCQTHDTM_EXPIRY_DATE.Name = "Txt_CQTHDTM_EXPIRY_DATE";
            objCQTHDTM_EXPIRY_DATE.OnBlurEvents = "";
            objCQTHDTM_EXPIRY_DATE.Length = 0;
            objCQTHDTM_EXPIRY_DATE.Height = 0;
            objCQTHDTM_EXPIRY_DATE.Decimal_Point = 0;
            objCQTHDTM_EXPIRY_DATE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_EXPIRY_DATE.Compulsory = false;
            objCQTHDTM_EXPIRY_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_EXPIRY_DATE");
            objCQTHDTM_EXPIRY_DATE.COLSPAN = 1;
            objCQTHDTM_EXPIRY_DATE.ROWSPAN = 1;
            objCQTHDTM_EXPIRY_DATE.Index = 116000;
            objCQTHDTM_EXPIRY_DATE.NEW_LINE = false;
            objCQTHDTM_EXPIRY_DATE.NEW_CELL = true;
            objCQTHDTM_EXPIRY_DATE.LINE_REVEAL = false;
            objCQTHDTM_EXPIRY_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
            oXForm.AddObject(objCQTHDTM_EXPIRY_DATE);

            // The rate box allows 18 characters with 7 decimal places, is compulsory and has no
            // browser; `setValue` reads it with `ToDecimal`.
            objCQTHDTM_XCHG_RATE.Name = "Txt_CQTHDTM_XCHG_RATE";
            objCQTHDTM_XCHG_RATE.OnBlurEvents = "";
            objCQTHDTM_XCHG_RATE.Length = 18;
            objCQTHDTM_XCHG_RATE.Height = 0;
            objCQTHDTM_XCHG_RATE.Decimal_Point = 7;
            objCQTHDTM_XCHG_RATE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_XCHG_RATE.Compulsory = true;
            objCQTHDTM_XCHG_RATE.Caption = _Captions.Caption(UID_CODE,"lbl_XCHG_RATE");
            objCQTHDTM_XCHG_RATE.COLSPAN = 1;
            objCQTHDTM_XCHG_RATE.ROWSPAN = 1;
            objCQTHDTM_XCHG_RATE.Index = 117000;
            objCQTHDTM_XCHG_RATE.NEW_LINE = false;
            objCQTHDTM_XCHG_RATE.NEW_CELL = true;
            objCQTHDTM_XCHG_RATE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_XCHG_RATE);

            objCQTHDTM_SVIA_CODE.Name = "Txt_CQTHDTM_SVIA_CODE";
            objCQTHDTM_SVIA_CODE.OnBlurEvents = "";
            objCQTHDTM_SVIA_CODE.Length = 8;
            objCQTHDTM_SVIA_CODE.Height = 0;
            objCQTHDTM_SVIA_CODE.Decimal_Point = 0;
            objCQTHDTM_SVIA_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_SVIA_CODE.Compulsory = true;
            objCQTHDTM_SVIA_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_SVIA_CODE");
            objCQTHDTM_SVIA_CODE.COLSPAN = 1;
            objCQTHDTM_SVIA_CODE.ROWSPAN = 1;
            objCQTHDTM_SVIA_CODE.Index = 118000;
            objCQTHDTM_SVIA_CODE.NEW_LINE = true;
            objCQTHDTM_SVIA_CODE.NEW_CELL = true;
            objCQTHDTM_SVIA_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_SVIA_CODE);
            objCQTHDTM_SVIA_CODE.Browser = objCQTHDTM_SVIA_CODEBrw;
            objCQTHDTM_SVIA_CODEBrw.UGET_CODE = "SVIA_CODE";
            objCQTHDTM_SVIA_CODEBrw.Data_Viewer = "";
            objCQTHDTM_SVIA_CODEBrw.ACTIVE_FIELD = "SVIATBM.SVIA_CODE";
            objCQTHDTM_SVIA_CODE.OnBlurEvents = "RefreshData('SVIA_CODE','XREF','Txt_CQTHDTM_SVIA_CODE');";
            objCQTHDTM_SVIA_CODE.UGET_CODE = "SVIA_CODE";

            objCQTHDTM_DELY_CODE.Name = "Txt_CQTHDTM_DELY_CODE";
            objCQTHDTM_DELY_CODE.OnBlurEvents = "";
            objCQTHDTM_DELY_CODE.Length = 8;
            objCQTHDTM_DELY_CODE.Height = 0;
            objCQTHDTM_DELY_CODE.Decimal_Point = 0;
            objCQTHDTM_DELY_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_DELY_CODE.Compulsory = true;
            objCQTHDTM_DELY_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_DELY_CODE");
            objCQTHDTM_DELY_CODE.COLSPAN = 1;
            objCQTHDTM_DELY_CODE.ROWSPAN = 1;
            objCQTHDTM_DELY_CODE.Index = 119000;
            objCQTHDTM_DELY_CODE.NEW_LINE = false;
            objCQTHDTM_DELY_CODE.NEW_CELL = true;
            objCQTHDTM_DELY_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_DELY_CODE);
            objCQTHDTM_DELY_CODE.Browser = objCQTHDTM_DELY_CODEBrw;
            objCQTHDTM_DELY_CODEBrw.UGET_CODE = "DELY_CODE";
            objCQTHDTM_DELY_CODEBrw.Data_Viewer = "";
            objCQTHDTM_DELY_CODEBrw.ACTIVE_FIELD = "DELYTBM.DELY_CODE";
            objCQTHDTM_DELY_CODE.OnBlurEvents = "RefreshData('DELY_CODE','XREF','Txt_CQTHDTM_DELY_CODE');";
            objCQTHDTM_DELY_CODE.UGET_CODE = "DELY_CODE";

            // Memo box spanning four columns with a length of 60; it is the last fixed box at
            // Index 120000 and is optional.
            objCQTHDTM_CQT_ODTP_RMKS.Name = "Txt_CQTHDTM_CQT_ODTP_RMKS";
            objCQTHDTM_CQT_ODTP_RMKS.OnBlurEvents = "";
            objCQTHDTM_CQT_ODTP_RMKS.Length = 60;
            objCQTHDTM_CQT_ODTP_RMKS.Height = 0;
            objCQTHDTM_CQT_ODTP_RMKS.Decimal_Point = 0;
            objCQTHDTM_CQT_ODTP_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
            objCQTHDTM_CQT_ODTP_RMKS.Compulsory = false;
            objCQTHDTM_CQT_ODTP_RMKS.Caption = _Captions.Caption(UID_CODE,"lbl_CQT_ODTP_RMKS");
            objCQTHDTM_CQT_ODTP_RMKS.COLSPAN = 4;
            objCQTHDTM_CQT_ODTP_RMKS.ROWSPAN = 1;
            objCQTHDTM_CQT_ODTP_RMKS.Index = 120000;
            objCQTHDTM_CQT_ODTP_RMKS.NEW_LINE = true;
            objCQTHDTM_CQT_ODTP_RMKS.NEW_CELL = true;
            objCQTHDTM_CQT_ODTP_RMKS.LINE_REVEAL = false;
            oXForm.AddObject(objCQTHDTM_CQT_ODTP_RMKS);



        // Must run before the loop, which reads the rows `Process` leaves in `ZZCDFS`.
        cnZZCDF.Process();


        // The type code picks the component: D gives a date box, L a check box, N a float box, and
        // any other value, including an empty one, gives a text box.
        foreach (VContexts ZZCDF in cnZZCDF.ZZCDFS)
        {
            AComponent cmpCDF;

            if (ZZCDF.getValue("CDF_TP_CODE") == "D")
            {
                cmpCDF = new WebDateBox();
            }
            else if (ZZCDF.getValue("CDF_TP_CODE") == "L")
            {
                cmpCDF  = new WebCheckBox();
            }
            else if (ZZCDF.getValue("CDF_TP_CODE") == "N")
            {
                cmpCDF = new WebFloatBox();
            }
            else
            {
                cmpCDF = new WebTextBox();
            }

            // Names take the form `Txt_CDF_` plus the row's code. Unlike the fixed boxes, `Height`
            // is 1. `Compulsory` is the inverse of `COLUMN_NULLABLE`, so a row with
            // `COLUMN_NULLABLE` false becomes compulsory.
            cmpCDF.Name = "Txt_CDF_" + ZZCDF.getValue("CDF_CODE");
            cmpCDF.Length = ZZCDF.getInteger("CDF_LENGTH");
            cmpCDF.Height = 1;
            cmpCDF.Decimal_Point = ZZCDF.getInteger("DECIMAL_POINT");
            cmpCDF.STATUS_CODE = ZZCDF.getValue("STATUS_CODE");
            cmpCDF.Compulsory = !ZZCDF.getBoolean("COLUMN_NULLABLE");
            // A row with a `LABEL_ID` gets the caption looked up under this form code; a row with
            // an empty `LABEL_ID` shows its `CDF_NAME01` text as the caption.
            if (ZZCDF.getValue("LABEL_ID") != "")
            {
                cmpCDF.Caption = _Captions.Caption(UID_CODE, ZZCDF.getValue("LABEL_ID"));   
            }
            else
            {
                cmpCDF.Caption = ZZCDF.getValue("CDF_NAME01");   
            }
            cmpCDF.COLSPAN = 1;
            cmpCDF.ROWSPAN = 1;
            // `Index` comes straight from `ORDINAL`, so where a custom field sits relative to the
            // fixed boxes (102000 to 120000) depends on the stored ordinal; 121000, for example,
            // is above every fixed index.
            cmpCDF.Index = ZZCDF.getInteger("ORDINAL");
            cmpCDF.NEW_LINE = true;
            cmpCDF.NEW_CELL = true;
            cmpCDF.LINE_REVEAL = false;

            _ZZCDFElect.Add(cmpCDF);

            oXForm.AddObject(cmpCDF);
        }




        // Only a true answer for the `SECURITY_CODE` right adds the six security codes, the right,
        // the stage and the add and change captions. They go through `AuthObject` rather than
        // `AddObject`, and `NEW_LINE` is set on the first of each pair.
        if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE") == true)
        {
            objCQTHDTM_USECURITY_CODE1.NEW_LINE = true;
            objCQTHDTM_USECURITY_CODE1.Name = "Txt_CQTHDTM_USECURITY_CODE1";
            objCQTHDTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
            oXForm.AuthObject(objCQTHDTM_USECURITY_CODE1);
            objCQTHDTM_USECURITY_CODE2.Name = "Txt_CQTHDTM_USECURITY_CODE2";
            objCQTHDTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
            oXForm.AuthObject(objCQTHDTM_USECURITY_CODE2);
            objCQTHDTM_USECURITY_CODE3.NEW_LINE = true;
            objCQTHDTM_USECURITY_CODE3.Name = "Txt_CQTHDTM_USECURITY_CODE3";
            objCQTHDTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
            oXForm.AuthObject(objCQTHDTM_USECURITY_CODE3);
            objCQTHDTM_USECURITY_CODE4.Name = "Txt_CQTHDTM_USECURITY_CODE4";
            objCQTHDTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
            oXForm.AuthObject(objCQTHDTM_USECURITY_CODE4);
            objCQTHDTM_USECURITY_CODE5.NEW_LINE = true;
            objCQTHDTM_USECURITY_CODE5.Name = "Txt_CQTHDTM_USECURITY_CODE5";
            objCQTHDTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
            oXForm.AuthObject(objCQTHDTM_USECURITY_CODE5);
            objCQTHDTM_USECURITY_CODE6.Name = "Txt_CQTHDTM_USECURITY_CODE6";
            objCQTHDTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
            oXForm.AuthObject(objCQTHDTM_USECURITY_CODE6);
            objCQTHDTM_USECURITY_RIGHT.NEW_LINE = true;
            objCQTHDTM_USECURITY_RIGHT.Name = "Txt_CQTHDTM_USECURITY_RIGHT";
            objCQTHDTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
            oXForm.AuthObject(objCQTHDTM_USECURITY_RIGHT);
            objCQTHDTM_USTAGE_CODE.NEW_LINE = false;
            objCQTHDTM_USTAGE_CODE.Name = "Txt_CQTHDTM_USTAGE_CODE";
            objCQTHDTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
            oXForm.AuthObject(objCQTHDTM_USTAGE_CODE);
            objCQTHDTM_UZADD_DATE.NEW_LINE = true;
            objCQTHDTM_UZADD_DATE.Name = "Txt_CQTHDTM_UZADD_DATE";
            objCQTHDTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
            oXForm.AuthObject(objCQTHDTM_UZADD_DATE);
            objCQTHDTM_UZADD_USER.Name = "Txt_CQTHDTM_UZADD_USER";
            objCQTHDTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
            oXForm.AuthObject(objCQTHDTM_UZADD_USER);
            objCQTHDTM_UZCHG_DATE.NEW_LINE = true;
            objCQTHDTM_UZCHG_DATE.Name = "Txt_CQTHDTM_UZCHG_DATE";
            objCQTHDTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
            oXForm.AuthObject(objCQTHDTM_UZCHG_DATE);
            objCQTHDTM_UZCHG_USER.Name = "Txt_CQTHDTM_UZCHG_USER";
            objCQTHDTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
            oXForm.AuthObject(objCQTHDTM_UZCHG_USER);
        
        }



        // Added on every request whatever the permission result, with status `HIDDEN`.
        objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
        objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
        objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
        objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
        objDATA_VFS_UXDIR_CODE.Index = 102002;
        objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
        oXForm.AddObject(objDATA_VFS_UXDIR_CODE);


        // Added through `AuthObject` outside the permission branch, so this caption with the fixed
        // form code is always on the form.
        objCQTHDTM_XUID_CODE.NEW_LINE = true;
        objCQTHDTM_XUID_CODE.Name = "Txt_CQTHDTM_XUID_CODE";
        objCQTHDTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
        objCQTHDTM_XUID_CODE.Text = "UID02801A";
        oXForm.AuthObject(objCQTHDTM_XUID_CODE);
        _Captions.Caption(UID_CODE, "lbl_XUID_CODE");

        // Processed after all controls, including the custom fields, are on the form, and then
        // attached to it.
        cnXDepend.Process();

        oXForm.AddXDepend(cnXDepend.Depends);





        // The form is attached before the grid panel, which is configured next and receives its
        // own `OnInit` call.
        oWindow.AddWebForm(oXForm);
        // The name, codes, `DbName` and page size are set before the panel's `OnInit`;
        // `WxfLook_Up` is set after it.
        _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
        _WebCellsPanel.Name = "Wxf";
        _WebCellsPanel.UID_CODE = UID_CODE;
        _WebCellsPanel.USQL_CODE = "QID02801A";
        _WebCellsPanel.STATUS_CODE = "VIEW";
        _WebCellsPanel.IsRender = true;
        _WebCellsPanel.DbName = DbName;
        _WebCellsPanel.PageSize = 15;
        _WebCellsPanel.OnInit(objHttpContext);
        _WebCellsPanel.WxfLook_Up = true;
        // `USQL_CODE` was just set to `QID02801A`, so the panel is attached here; clearing that
        // code would leave the window without a grid.
        if (_WebCellsPanel.USQL_CODE != "")
        {

            oWindow.AddWxfPanel(_WebCellsPanel);
        }




        // The window is initialised last, after the panels, lookup, form and grid have all been
        // attached.
        oWindow.DbName = DbName;
        oWindow.OnInit(objHttpContext);

    }

    /// <summary>
    /// Runs after `OnInit`, and after `getValue` if the entity should be shown. It publishes the
    /// view state, builds the toolbar from the entity's data status, filters and processes the
    /// grid, and hands status, `Trans` and `Exceptions` to the window before it writes.
    /// </summary>
    public void Render(HtmlTextWriter objTextWriter)
    {

        // Publishes the grid's view status and the current stage into panel `UID02801A` before the
        // toolbar and window read them.
        objWebPanels.setValue("UID02801A", "view_status", _WebCellsPanel.VIEW_STATUS);
        objWebPanels["UID02801A", "stage"] = ZZVIEW_STAGEU_CODE;

        // The basic toolbar buttons depend on the entity's `DATA_STATUS_CODE`, not on this class's
        // own `DATA_STATUS_CODE` property.
        dbToolbar cnToolbar = new dbToolbar();
        cnToolbar.BTNS_CODE = "BASIC;";
        cnToolbar.UID_CODE = UID_CODE;
        cnToolbar.Trans = Trans;
        cnToolbar.DATA_STATUS_CODE = _UID02801AEntity.DATA_STATUS_CODE;
        cnToolbar.Process();
        objWebBTNS = cnToolbar.XWebBTNS;

        ZZBTNS cnPanlsBTNS = new ZZBTNS();
        cnPanlsBTNS.BTNS_CODE = "UID02801A_FUNS;Basic_VFS";
        cnPanlsBTNS.UID_CODE = UID_CODE;
        cnPanlsBTNS.BTN_CLASS_CODE = "FUNS";
        cnPanlsBTNS.Trans = Trans;
        cnPanlsBTNS.DATA_STATUS_CODE = _UID02801AEntity.DATA_STATUS_CODE;
        cnPanlsBTNS.Process();
        if (cnPanlsBTNS.BTNS != null)
        {
        }

        ZZBTNS cnAdvanceBTNS = new ZZBTNS();
        cnAdvanceBTNS.BTNS_CODE = "ADVANCE" + ";" + "UID02801A";
        cnAdvanceBTNS.UID_CODE = UID_CODE;
        cnAdvanceBTNS.BTN_CLASS_CODE = "PRINT";
        cnAdvanceBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
        cnAdvanceBTNS.Trans = Trans;
        cnAdvanceBTNS.DATA_STATUS_CODE = _UID02801AEntity.DATA_STATUS_CODE;
        cnAdvanceBTNS.Process();
        if (cnAdvanceBTNS.BTNS != null)
        {
        }

        oWindow.AddToolBar(objWebBTNS);

        // The stage caption shows the current stage code, whether or not it was added to the form.
        objCQTHDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

        // Writes the view status and stage back under the same keys `OnInit` read them from, so
        // changes made through the properties in between are kept.
        _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
        _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

        oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
        oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

        _WebCellsPanel.Trans = Trans;

        _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
        _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

        _WebCellsPanel.ZZEventArgs = ZZEventArgs;
        // The grid's pointer is the entity's primary key data, so `Entity` or `getValue` state
        // must be settled before `Render`.
        _WebCellsPanel.Pointer_Value = _UID02801AEntity.PK_DATA;

        if (_WebCellsPanel.USQL_CODE != "")
        {

            // A filter is added only when both the selected option and the search text are
            // non-empty; otherwise the grid is processed unfiltered.
            if ((_WebOption.Text != "") && (_WebLookup.Text != ""))
            {
                // Joined with a leading separator, giving
                // ";CQTHDTM.CQT_NO;CQTHDTM.ODTP_STATUS;..." for all twelve columns offered in
                // `OnInit`.
                string Maintb_Wherein_Column = "";

                Maintb_Wherein_Column += ";" + "CQTHDTM.CQT_NO";
                Maintb_Wherein_Column += ";" + "CQTHDTM.ODTP_STATUS";
                Maintb_Wherein_Column += ";" + "CQTHDTM.ODTP_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.COMP_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.SALES_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.CUS_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.PAY_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.CCY_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.PTERM_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.SVIA_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.DELY_CODE";
                Maintb_Wherein_Column += ";" + "CQTHDTM.CQT_ODTP_RMKS";

                Dot.StreamObject.ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
                // Three cases follow. Option text containing a semicolon is passed on as a column
                // list under the `ZZLOOKUP_ANY_COLUMN` tag. Exactly `ZZLOOKUP_ANY_COLUMN` is
                // expanded to the twelve-column list. Any other text is one column with an empty
                // tag; for example, option `CQTHDTM.CUS_CODE` with search C001 calls
                // `AddXWhereClause` with "", "CQTHDTM.CUS_CODE" and "C001".
                if (_WebOption.Text.IndexOf(";") >= 0)
                {
                    _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                }
                else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                {
                    _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", Maintb_Wherein_Column, _WebLookup.Text);
                }
                else
                {
                    _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                }
            }
        }
        // Runs after the view codes, pointer and any filter are set, so the rows it loads reflect
        // them.
        _WebCellsPanel.Process();




        // The status store, form code, `Trans` and exception list are set on the window right
        // before it writes, with the template left empty.
        oWindow.WindowsStatus = _STATUS_DATA;
        oWindow.UID_CODE = "UID02801A";
        oWindow.Template = "";


        oWindow.Trans = Trans;

        oWindow.Exceptions = Exceptions;
        oWindow.Render(objTextWriter);
    }

    /// <summary>
    /// Replacing the entity makes `setValue`, `getValue` and `Render` use the new instance.
    /// </summary>
    public UID02801AE Entity
    {
        get { return _UID02801AEntity; }
        set { _UID02801AEntity = value; }
    }

    /// <summary>
    /// Search text for the lookup; `Render` uses it to filter the grid only when `ZZWebOption` is
    /// also non-empty.
    /// </summary>
    public string ZZLookup
    {
        get { return _WebLookup.Text; }
        set { _WebLookup.Text = value; }
    }

    /// <summary>
    /// Selected lookup column key, or `ZZLOOKUP_ANY_COLUMN`, or a semicolon list; it decides which
    /// filter branch `Render` takes.
    /// </summary>
    public string ZZWebOption
    {
        get { return _WebOption.Text; }
        set { _WebOption.Text = value; }
    }

    /// <summary>
    /// `OnInit` replaces this with the panels built for the form code, so a value set earlier does
    /// not survive it.
    /// </summary>
    public WebPanels ZZPanels
    {
        get { return objWebPanels; }
        set { objWebPanels = value; }
    }

    /// <summary>
    /// Read-only access to the grid panel configured in `OnInit` and processed in `Render`.
    /// </summary>
    public WebCellsPanel ZZWxfPanel
    {
        get { return _WebCellsPanel; }
    }

    string _DbName = "";
    /// <summary>
    /// `OnInit` overwrites this from `ZZGeneral.DbName()` before opening `Trans`.
    /// </summary>
    public string DbName
    {
        get { return _DbName; }
        set { _DbName = value; }
    }

    string _ZZLiveBlock = "";
    /// <summary>
    /// Set in `OnInit` from the status store; it selects the live session entry for the logon id
    /// and, if needed, the language.
    /// </summary>
    public string ZZLiveBlock
    {
        get { return _ZZLiveBlock; }
        set { _ZZLiveBlock = value; }
    }

    string _ZZLOGON_ID = "";
    /// <summary>
    /// Read from the live block in `OnInit` and used for the `SECURITY_CODE` permission check.
    /// </summary>
    public string ZZLOGON_ID
    {
        get { return _ZZLOGON_ID; }
        set { _ZZLOGON_ID = value; }
    }

    string _ZZEventOpts = "";
    public string ZZEventOpts
    {
        get { return _ZZEventOpts; }
        set { _ZZEventOpts = value; }
    }

    string _ZZVIEW_STATUS_CODE = "";
    /// <summary>
    /// Read from the status store in `OnInit`, passed to the window and grid in `Render`, and
    /// written back to the store there.
    /// </summary>
    public string ZZVIEW_STATUS_CODE
    {
        get { return _ZZVIEW_STATUS_CODE; }
        set { _ZZVIEW_STATUS_CODE = value; }
    }

    string _ZZVIEW_STAGEU_CODE = "";
    /// <summary>
    /// The stage travels the same way as the view status, and also feeds the panel stage value, the
    /// advance buttons and the stage caption.
    /// </summary>
    public string ZZVIEW_STAGEU_CODE
    {
        get { return _ZZVIEW_STAGEU_CODE; }
        set { _ZZVIEW_STAGEU_CODE = value; }
    }

    string _ZZEventStatus = "";
    public string ZZEventStatus
    {
        get { return _ZZEventStatus; }
        set { _ZZEventStatus = value; }
    }

    string _ZZEventStage = "";
    public string ZZEventStage
    {
        get { return _ZZEventStage; }
        set { _ZZEventStage = value; }
    }

    string _ZZEventArgs = "";
    /// <summary>
    /// Read from the status store in `OnInit` and passed to the grid panel in `Render`.
    /// </summary>
    public string ZZEventArgs
    {
        get { return _ZZEventArgs; }
        set { _ZZEventArgs = value; }
    }

    string _LOGON_LANG = "";
    /// <summary>
    /// Taken from the status store, or from the live block when that is empty, and given to the
    /// window in `OnInit`.
    /// </summary>
    public string LOGON_LANG
    {
        get { return _LOGON_LANG; }
        set { _LOGON_LANG = value; }
    }

    string _ATVT_CODE = "";
    public string ATVT_CODE
    {
        get { return _ATVT_CODE; }
        set { _ATVT_CODE = value; }
    }

    /// <summary>
    /// Starts with the same value `OnInit` assigns to it again; it keys captions, panels,
    /// permissions and buttons.
    /// </summary>
    string UID_CODE = "UID02801A";

    string _DATA_STATUS_CODE = "NONE";
    /// <summary>
    /// Defaults to `NONE`; the toolbars in `Render` read the entity's data status, not this value.
    /// </summary>
    public string DATA_STATUS_CODE
    {
        get { return _DATA_STATUS_CODE; }
        set { _DATA_STATUS_CODE = value; }
    }
}
}
