/*
 * Drives the screen as a browser would, through Screen's simulated requests, and reads the results
 * back out of the returned HTML. PageTests checks what the opening page shows for a known and an
 * unknown live block. RecordTests clicks toolbar buttons or posts the form, then checks the
 * rendered boxes, the error list, the view status and, where something should or should not be
 * saved, the database. Each Click or Post starts from the form of an earlier response, so chained
 * calls carry the record and status forward the way a browser's next request would.
 */
using System;
using Xunit;

namespace UID02801A.Tests
{
  public class PageTests
  {
    /// <summary>
    /// A new instance per test, so each test opens its own copy of the seeded database.
    /// </summary>
    private Screen _Screen = new Screen();

    [Fact]
    public void OpensOnTheFirstQuotationWithCaptionsToolbarLookupAndList()
    {
      // The live block is sent as the ZZLiveBlock field; Screen.Model pairs "LB-ADMIN" with logon
      // ID ADMIN.
      String cPage = _Screen.Open("LB-ADMIN");

      // The page opens on CQ1000001 with its customer name filled in a VARIABLE box.
      Assert.Equal("CQ1000001", Screen.Box(cPage, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal("Acme Trading", Screen.Box(cPage, "Txt_VARIABLE_BPN_NAME01"));
      Assert.Contains("<th>Quotation No.</th>", cPage);
      Assert.Contains(">Next</button>", cPage);
      Assert.Contains("name=\"Txt_Quick_Lookup\"", cPage);
      // CQ1000003 appearing as a table cell shows that the list is rendered on the same page.
      Assert.Contains("<td>CQ1000003</td>", cPage);
      // The error list stays empty: no list item follows the ZZErrors element.
      Assert.DoesNotContain("ZZErrors\"><li>", cPage);
    }

    [Fact]
    public void UnknownLiveBlockOpensWithNotAccessRightAndNoQuotation()
    {
      String cPage = _Screen.Open("LB-NOBODY");

      // The error line shows the screen code in bold, then the code, then an empty value.
      Assert.Contains("<li><b>UID02801A</b> NotAccessRight </li>", cPage);
      // No quotation is loaded, so the number box is present but blank.
      Assert.Equal("", Screen.Box(cPage, "Txt_CQTHDTM_CQT_NO"));
    }
  }
}

namespace UID02801A.Tests
{
  public class RecordTests
  {
    private Screen _Screen = new Screen();

    private static Boolean Editable(String cPage, String cBox)
    {
      // True when the box's input, written as name, id, value and size in that order, is not
      // followed by a readonly attribute; a box written with its attributes in another order never
      // matches.
      return System.Text.RegularExpressions.Regex.IsMatch(cPage, "name=\"" + cBox + "\" id=\"" + cBox + "\" value=\"[^\"]*\" size=\"\\d+\"(?! readonly)");
    }

    [Fact]
    public void ToolbarNavigatesAndKeepsTheRecordAtEitherEnd()
    {
      String cPage = _Screen.Open("LB-ADMIN");
      // Each Click here starts from the opening page, so NEXT and LAST both step from CQ1000001.
      Assert.Equal("CQ1000002", Screen.Box(_Screen.Click(cPage, "NEXT"), "Txt_CQTHDTM_CQT_NO"));
      String cLast = _Screen.Click(cPage, "LAST");
      Assert.Equal("CQ1000003", Screen.Box(cLast, "Txt_CQTHDTM_CQT_NO"));
      String cEnd = _Screen.Click(cLast, "NEXT");
      // Stepping past the end shows DataEOF on CQT_NO while the page keeps CQ1000003.
      Assert.Contains("<li><b>CQT_NO</b> DataEOF DataEOF</li>", cEnd);
      Assert.Equal("CQ1000003", Screen.Box(cEnd, "Txt_CQTHDTM_CQT_NO"));
      // FIRST followed by PREV hits the other end, reports DataBOF and keeps CQ1000001.
      String cBegin = _Screen.Click(_Screen.Click(cPage, "FIRST"), "PREV");
      Assert.Contains("DataBOF", cBegin);
      Assert.Equal("CQ1000001", Screen.Box(cBegin, "Txt_CQTHDTM_CQT_NO"));
    }

    [Fact]
    public void NewOpensTheDefaultsAndSaveAddsADraft()
    {
      String cNew = _Screen.Click(_Screen.Open("LB-ADMIN"), "NEW");
      // NEW switches the view to ADDNEW with a blank number and the defaults CQ1 and rate 1 filled
      // in.
      Assert.Equal("ADDNEW", Screen.Box(cNew, "ZZVIEW_STATUS_CODE"));
      Assert.Equal("", Screen.Box(cNew, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal("CQ1", Screen.Box(cNew, "Txt_CQTHDTM_ODTP_CODE"));
      Assert.Equal("1", Screen.Box(cNew, "Txt_CQTHDTM_XCHG_RATE"));
      Assert.True(Editable(cNew, "Txt_CQTHDTM_ODTP_CODE"));
      // The order type can be edited while adding, but the number cannot, since it is only issued
      // on save.
      Assert.False(Editable(cNew, "Txt_CQTHDTM_CQT_NO"));

      // The fields given are applied after the button's own settings, so they reach the SAVE_NEW
      // request.
      String cSaved = _Screen.Click(cNew, "SAVE_NEW", "Txt_CQTHDTM_SALES_CODE", "S01", "Txt_CQTHDTM_CUS_CODE", "CUS003", "Txt_CQTHDTM_CQT_REQ_DATE", "2026-12-14");
      Assert.Equal("CQ1000006", Screen.Box(cSaved, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal("Draft", Screen.Box(cSaved, "Txt_CQTHDTM_ODTP_STATUS"));
      Assert.Equal("Crane Works", Screen.Box(cSaved, "Txt_VARIABLE_BPN_NAME01"));
      // A successful save shows the new number CQ1000006 and the Draft status, and returns to
      // VIEW.
      Assert.Equal("VIEW", Screen.Box(cSaved, "ZZVIEW_STATUS_CODE"));
      // date() trims the stored value to its date part, so the typed request date can be compared
      // as written.
      Assert.Equal("2026-12-14", _Screen.Scalar("SELECT date(CQT_REQ_DATE) FROM CQTHDTM WHERE CQT_NO = 'CQ1000006'"));
    }

    [Fact]
    public void SaveShowsEveryErrorWithFieldCodeAndValueAndKeepsTheInput()
    {
      String cNew = _Screen.Click(_Screen.Open("LB-ADMIN"), "NEW");
      String cPage = _Screen.Click(cNew, "SAVE_NEW", "Txt_CQTHDTM_CUS_CODE", "NOPE", "Txt_CQTHDTM_CQT_ODTP_RMKS", "typed");
      // Each error line shows the field, the code and the value sent, so blank fields end with an
      // empty value.
      Assert.Contains("<li><b>SALES_CODE</b> DataMiss </li>", cPage);
      Assert.Contains("<li><b>CQT_REQ_DATE</b> DataMiss </li>", cPage);
      Assert.Contains("<li><b>CUS_CODE</b> DataNotFd NOPE</li>", cPage);
      Assert.Equal("NOPE", Screen.Box(cPage, "Txt_CQTHDTM_CUS_CODE"));
      Assert.Equal("typed", Screen.Box(cPage, "Txt_CQTHDTM_CQT_ODTP_RMKS"));
      // A failed save keeps what was typed and stays in ADDNEW, and the header count stays at 5.
      Assert.Equal("ADDNEW", Screen.Box(cPage, "ZZVIEW_STATUS_CODE"));
      Assert.Equal("5", _Screen.Scalar("SELECT COUNT(*) FROM CQTHDTM"));
    }

    [Fact]
    public void EditThenSaveStoresTheChange()
    {
      // The lnk_CQTHDTM_CQT_NO field opens the page on a chosen quotation instead of the first
      // one.
      String cEdit = _Screen.Click(_Screen.Open("LB-ADMIN", "lnk_CQTHDTM_CQT_NO", "CQ1000003"), "EDIT");
      Assert.Equal("UPDATE", Screen.Box(cEdit, "ZZVIEW_STATUS_CODE"));
      Assert.True(Editable(cEdit, "Txt_CQTHDTM_SALES_CODE"));
      // While editing, the sales code is open but the order type is locked.
      Assert.False(Editable(cEdit, "Txt_CQTHDTM_ODTP_CODE"));
      String cSaved = _Screen.Click(cEdit, "SAVE_EDIT", "Txt_CQTHDTM_SALES_CODE", "S02");
      Assert.Equal("VIEW", Screen.Box(cSaved, "ZZVIEW_STATUS_CODE"));
      Assert.Equal("S02", Screen.Box(cSaved, "Txt_CQTHDTM_SALES_CODE"));
      // The change is stored along with the user who made it.
      Assert.Equal("S02|ADMIN", _Screen.Scalar("SELECT SALES_CODE || '|' || ZCHG_USER FROM CQTHDTM WHERE CQT_NO = 'CQ1000003'"));
    }

    [Fact]
    public void SavingAPostedQuotationShowsPostedAndSavesNothing()
    {
      String cEdit = _Screen.Click(_Screen.Open("LB-ADMIN", "lnk_CQTHDTM_CQT_NO", "CQ1000002"), "EDIT");
      String cPage = _Screen.Click(cEdit, "SAVE_EDIT", "Txt_CQTHDTM_CQT_ODTP_RMKS", "changed");
      // The Posted error from Update is shown against CQT_NO with the number, and the stored
      // remark is unchanged.
      Assert.Contains("<li><b>CQT_NO</b> Posted CQ1000002</li>", cPage);
      Assert.Equal("Pumps, posted", _Screen.Scalar("SELECT CQT_ODTP_RMKS FROM CQTHDTM WHERE CQT_NO = 'CQ1000002'"));
    }

    [Fact]
    public void DeleteRemovesTheQuotationAndShowsTheNext()
    {
      String cPage = _Screen.Click(_Screen.Open("LB-ADMIN"), "DELETE");
      // After deleting the first quotation, the page moves on to the next one, CQ1000002.
      Assert.Equal("CQ1000002", Screen.Box(cPage, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal("0", _Screen.Scalar("SELECT COUNT(*) FROM CQTHDTM WHERE CQT_NO = 'CQ1000001'"));

      // A database failure inside the handler is shown, and the header's delete is rolled back.
      _Screen.Sql("CREATE TRIGGER CQTMITM_KEEP BEFORE DELETE ON CQTMITM BEGIN SELECT RAISE(ABORT, 'rows locked'); END");
      String cFailed = _Screen.Click(_Screen.Open("LB-ADMIN", "lnk_CQTHDTM_CQT_NO", "CQ1000003"), "DELETE");
      // The trigger's message reaches the page; the record stays on screen and its header row is
      // still there.
      Assert.Contains("rows locked", cFailed);
      Assert.Equal("CQ1000003", Screen.Box(cFailed, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal("1", _Screen.Scalar("SELECT COUNT(*) FROM CQTHDTM WHERE CQT_NO = 'CQ1000003'"));
    }

    [Fact]
    public void CancelLeavesAddNewForTheFirstQuotation()
    {
      // NEW is opened from CQ1000003, so the check below shows that CANCEL does not return to it.
      String cNew = _Screen.Click(_Screen.Open("LB-ADMIN", "lnk_CQTHDTM_CQT_NO", "CQ1000003"), "NEW");
      String cPage = _Screen.Click(cNew, "CANCEL");
      Assert.Equal("VIEW", Screen.Box(cPage, "ZZVIEW_STATUS_CODE"));
      // CANCEL goes back to VIEW on the first quotation.
      Assert.Equal("CQ1000001", Screen.Box(cPage, "Txt_CQTHDTM_CQT_NO"));
    }

    [Fact]
    public void UserActionKeepsTheQuotationAndTakesTheEventStatus()
    {
      String cPage = _Screen.Open("LB-ADMIN", "lnk_CQTHDTM_CQT_NO", "CQ1000003");
      // No toolbar button exists for this event, so Post sets the event fields directly.
      String cAfter = _Screen.Post(cPage, "ZZEventArgs", "USERDEF;PRINT;A4", "ZZEventStatus", "UPDATE");
      Assert.Equal("CQ1000003", Screen.Box(cAfter, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal("Fittings", Screen.Box(cAfter, "Txt_CQTHDTM_CQT_ODTP_RMKS"));
      // The quotation and its remark stay as they were, and the view status becomes the
      // ZZEventStatus that was sent.
      Assert.Equal("UPDATE", Screen.Box(cAfter, "ZZVIEW_STATUS_CODE"));
    }

    [Fact]
    public void AccessOnlyUserSeesQuotationsButMayNotChangeThem()
    {
      String cPage = _Screen.Open("LB-VIEWER");
      // VIEWER's wider rule lets LAST reach CQ1000005.
      Assert.Equal("CQ1000005", Screen.Box(_Screen.Click(cPage, "LAST"), "Txt_CQTHDTM_CQT_NO"));
      // NEW and EDIT still open for this user; only the save is refused.
      String cNew = _Screen.Click(cPage, "NEW");
      Assert.Contains("NotAddnewRight", _Screen.Click(cNew, "SAVE_NEW", "Txt_CQTHDTM_SALES_CODE", "S01", "Txt_CQTHDTM_CUS_CODE", "CUS003", "Txt_CQTHDTM_CQT_REQ_DATE", "2026-12-14"));
      Assert.Contains("NotUpdateRight", _Screen.Click(_Screen.Click(cPage, "EDIT"), "SAVE_EDIT"));
      Assert.Contains("NotDeleteRight", _Screen.Click(cPage, "DELETE"));
      // None of the refused actions changed the header count.
      Assert.Equal("5", _Screen.Scalar("SELECT COUNT(*) FROM CQTHDTM"));
    }

    [Fact]
    public void SecurityBlockShowsOnlyWithTheSecurityRight()
    {
      String cAdmin = _Screen.Open("LB-ADMIN");
      String cViewer = _Screen.Open("LB-VIEWER");
      // ADMIN sees the security code and the creating user as read-only spans.
      Assert.Contains("<span id=\"Txt_CQTHDTM_USECURITY_CODE1\">NORTH</span>", cAdmin);
      Assert.Contains("<span id=\"Txt_CQTHDTM_UZADD_USER\">ADMIN</span>", cAdmin);
      // VIEWER gets no security code span at all, while the screen code span still shows.
      Assert.DoesNotContain("Txt_CQTHDTM_USECURITY_CODE1", cViewer);
      Assert.Contains("<span id=\"Txt_CQTHDTM_XUID_CODE\">UID02801A</span>", cViewer);
    }
  }
}
