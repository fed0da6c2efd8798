/*
 * xUnit tests that drive a Screen through opening, clicking and posting the quotation page as
 * "LB-ADMIN", and then check the returned HTML. They cover the quick lookup with and without the
 * any-column setting, list paging and row picking, restoring state on a tab change, picker lists
 * and RefreshData answers, placing custom fields, and falling back for a missing caption. Rows are
 * read back from the page with a regular expression over the list's clickable rows.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Xunit;

namespace UID02801A.Tests
{
  public class ListTests
  {
    /// <summary>
    /// xUnit builds a new ListTests for each Fact, so every test works with its own Screen.
    /// </summary>
    private Screen _Screen = new Screen();

    private static String[] ListedNumbers(String cPage)
    {
      // Captures the first cell of each row whose onclick calls ZZPick; the optional ZZPointer
      // class marks the row of the quotation that is shown.
      return Regex.Matches(cPage, "<tr(?: class=\"ZZPointer\")? onclick=\"ZZPick\\('[^']*'\\)\"><td>([^<]*)</td>").Cast<Match>().Select(oRow => oRow.Groups[1].Value).ToArray();
    }

    private void AddQuotations(int nCount)
    {
      // The "00" format pads the counter, so 15 rows give CQ2000000 through CQ2000014.
      for (int i = 0; i < nCount; i++) { _Screen.Sql("INSERT INTO CQTHDTM (CQT_NO, ZSECURITY_CODE1) VALUES ('CQ20000" + i.ToString("00") + "', 'NORTH')"); }
    }

    [Fact]
    public void LookupSearchesEveryColumnAndFiltersTheList()
    {
      String cPage = _Screen.Open("LB-ADMIN");
      Assert.Contains("<input type=\"hidden\" name=\"Txt_Quick_Field\" id=\"Txt_Quick_Field\" value=\"ZZLOOKUP_ANY_COLUMN\"/>", cPage);
      // With the any-column lookup, "fitt" matches only CQ1000003, which both fills the box and
      // becomes the only listed row.
      String cFound = _Screen.Click(cPage, "LOOKUP", "Txt_Quick_Lookup", "fitt");
      Assert.Equal("CQ1000003", Screen.Box(cFound, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal(new[] { "CQ1000003" }, ListedNumbers(cFound));
    }

    [Fact]
    public void LookupWithoutAnyColumnSearchesTheChosenColumn()
    {
      // Turning the setting off makes Txt_Quick_Field a column chooser instead of a hidden field.
      _Screen.Sql("UPDATE ZZSETTM SET SET_VALUE = 'NO' WHERE SET_CODE = 'ZZLOOKUP_ANY_COLUMN'");
      String cPage = _Screen.Open("LB-ADMIN");
      Assert.Contains("<option value=\"CQTHDTM.CUS_CODE\">Customer</option>", cPage);
      Assert.DoesNotContain("value=\"ZZLOOKUP_ANY_COLUMN\"", cPage);
      String cFound = _Screen.Click(cPage, "LOOKUP", "Txt_Quick_Field", "CQTHDTM.CUS_CODE", "Txt_Quick_Lookup", "002");
      Assert.Equal("CQ1000002", Screen.Box(cFound, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal(new[] { "CQ1000002", "CQ1000005" }, ListedNumbers(cFound));
      // The same "fitt" searched only in the customer column finds nothing, which shows that the
      // search is held to the chosen column.
      Assert.Empty(ListedNumbers(_Screen.Click(cPage, "LOOKUP", "Txt_Quick_Field", "CQTHDTM.CUS_CODE", "Txt_Quick_Lookup", "fitt")));
    }

    [Fact]
    public void ListPagesMarksTheShownQuotationAndPicksARow()
    {
      AddQuotations(15);
      String cPage = _Screen.Open("LB-ADMIN");
      Assert.Equal(15, ListedNumbers(cPage).Length);
      Assert.Contains("<tr class=\"ZZPointer\" onclick=\"ZZPick('" + ZZGeneral.Base64Encoder("CQT_NO=CQ1000001") + "')\">", cPage);
      Assert.Contains("onclick=\"ZZPage('Wxf',2);return false;\">2</a>", cPage);

      // Posting page 2 with a RETRIEVE event moves the list on; the second page holds the last
      // five added quotations.
      String cSecond = _Screen.Post(cPage, "Wxf$PAGE", "2", "ZZEventArgs", "RETRIEVE;", "ZZEventStatus", "VIEW");
      Assert.Equal(new[] { "CQ2000010", "CQ2000011", "CQ2000012", "CQ2000013", "CQ2000014" }, ListedNumbers(cSecond));

      // ZZEventOpts carries the Base64 of "CQT_NO=…", the form that Spliter reads with
      // DecodeBase64.
      String cPicked = _Screen.Post(cSecond, "ZZEventArgs", "RETRIEVE;PICKUP", "ZZEventStatus", "VIEW", "ZZEventOpts", ZZGeneral.Base64Encoder("CQT_NO=CQ2000012"));
      Assert.Equal("CQ2000012", Screen.Box(cPicked, "Txt_CQTHDTM_CQT_NO"));
    }

    [Fact]
    public void TabBringsBackLookupColumnStagePageAndQuotation()
    {
      AddQuotations(15);
      String cLookup = _Screen.Click(_Screen.Open("LB-ADMIN"), "LOOKUP", "Txt_Quick_Lookup", "CQ");
      String cSecond = _Screen.Post(cLookup, "Wxf$PAGE", "2", "ZZEventArgs", "RETRIEVE;", "ZZEventStatus", "VIEW", "Txt_CQTHDTM_CQT_NO", "CQ1000003");
      Assert.Equal("CQ1000003", Screen.Box(cSecond, "Txt_CQTHDTM_CQT_NO"));

      // The lookup, page and quotation boxes are posted blank, so the values asserted below must
      // come back from saved state rather than from this post.
      String cBack = _Screen.Post(cSecond, "ZZEventArgs", "RETRIEVE;ACTIVETAB", "ZZEventStatus", "VIEW", "Txt_Quick_Lookup", "", "Wxf$PAGE", "", "Txt_CQTHDTM_CQT_NO", "", "ZZPanel$UID02801A$stage", "S1");
      Assert.Equal("CQ", Screen.Box(cBack, "Txt_Quick_Lookup"));
      Assert.Equal("ZZLOOKUP_ANY_COLUMN", Screen.Box(cBack, "Txt_Quick_Field"));
      Assert.Equal("S1", Screen.Box(cBack, "ZZVIEW_STAGEU_CODE"));
      Assert.Equal("2", Screen.Box(cBack, "Wxf$PAGE"));
      Assert.Equal("CQ1000003", Screen.Box(cBack, "Txt_CQTHDTM_CQT_NO"));
    }

    [Fact]
    public void PickersListTheirSavedQueryAndRefreshDataAnswersTheBoxes()
    {
      String cNew = _Screen.Click(_Screen.Open("LB-ADMIN"), "NEW");
      // Picker calls are HTML-encoded, so their quotes appear as &#39;.
      Assert.Contains("onclick=\"ZZChoose(&#39;Txt_CQTHDTM_CUS_CODE&#39;,&#39;Txt_CQTHDTM_CUS_CODE_Brw&#39;,&#39;CUS003&#39;)\"><td>CUS003</td><td>Crane Works</td>", cNew);
      Assert.Contains("ZZChoose(&#39;Txt_CQTHDTM_ODTP_CODE&#39;,&#39;Txt_CQTHDTM_ODTP_CODE_Brw&#39;,&#39;CQ2&#39;)", cNew);
      // SO1 missing from the order-type picker shows that its saved query filters the codes.
      Assert.DoesNotContain("&#39;SO1&#39;", cNew);
      Assert.Contains("ZZChoose(&#39;Txt_Quick_Lookup&#39;,&#39;Txt_Quick_Lookup_Brw&#39;,&#39;CQ1000002&#39;)", cNew);
      Assert.Contains("onblur=\"RefreshData(&#39;BXD20038A&#39;,&#39;VIEW&#39;,&#39;Txt_CQTHDTM_CUS_CODE&#39;);\" data-field=\"BPNRTBM.BPN_CODE\"", cNew);
      Assert.Contains("{SOURCE: 'Txt_CQTHDTM_CUS_CODE', TARGET: 'Txt_VARIABLE_BPN_NAME01', COLUMN: 'BPNRTBM.BPN_NAME01'}", cNew);

      // Lower-case "cus002" still finds CUS002, and the answer is one FIELD=value line per column,
      // each ending in a newline.
      Assert.Equal("BPNRTBM.BPN_CODE=CUS002\nBPNRTBM.BPN_NAME01=Blue Harbor Ltd\n",
        _Screen.Request(new ZZRefreshData(), Screen.Pairs(new[] { "UGET_CODE", "BXD20038A", "FIELD", "BPNRTBM.BPN_CODE", "VALUE", "cus002" })));
      // A partial code such as "CUS00" gives an empty answer.
      Assert.Equal("", _Screen.Request(new ZZRefreshData(), Screen.Pairs(new[] { "UGET_CODE", "BXD20038A", "FIELD", "BPNRTBM.BPN_CODE", "VALUE", "CUS00" })));
    }

    [Fact]
    public void CustomFieldsTakeTheirPlaceBoxAndCaption()
    {
      String cPage = _Screen.Open("LB-ADMIN");
      int nStatus = cPage.IndexOf("name=\"Txt_CQTHDTM_ODTP_STATUS\"");
      // InRange places the required Colour box after the status box and before the order-type box.
      Assert.InRange(cPage.IndexOf("<th>Colour<b class=\"ZZMust\">*</b></th><td colspan=\"1\" rowspan=\"1\"><input type=\"text\" name=\"Txt_CDF_COLOR\""), nStatus, cPage.IndexOf("name=\"Txt_CQTHDTM_ODTP_CODE\""));
      Assert.Contains("<th>Samples sent</th><td colspan=\"1\" rowspan=\"1\"><input type=\"checkbox\" name=\"Txt_CDF_SAMPLE\"", cPage);
    }

    [Fact]
    public void MissingCaptionShowsItsId()
    {
      _Screen.Sql("DELETE FROM ZZCAPTM WHERE LABEL_ID = 'lbl_SALES_CODE'");
      // With its caption row deleted, the label's ID is shown in its place, and the required mark
      // is kept.
      Assert.Contains("<th>lbl_SALES_CODE<b class=\"ZZMust\">*</b></th>", _Screen.Open("LB-ADMIN"));
    }
  }
}
