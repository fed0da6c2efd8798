using System;
using Xunit;

namespace UID02801A.Tests
{
  public class PageTests
  {
    private Screen _Screen = new Screen();

    [Fact]
    public void OpensOnTheFirstQuotationWithCaptionsToolbarLookupAndList()
    {
      String cPage = _Screen.Open("LB-ADMIN");

      Assert.Equal("CQ1000001", Screen.Box(cPage, "Txt_CQTHDTM_CQT_NO"));
      Assert.Equal("Acme Trading", Screen.Box(cPage, "Txt_VARIABLE_BPN_NAME01"));
      Assert.Contains("<th>Quotation No.</th>", cPage);
      Assert.Contains(">Next</button>", cPage);
      Assert.Contains("name=\"Txt_Quick_Lookup\"", cPage);
      Assert.Contains("<td>CQ1000003</td>", cPage);
      Assert.DoesNotContain("ZZErrors\"><li>", cPage);
    }

    [Fact]
    public void UnknownLiveBlockOpensWithNotAccessRightAndNoQuotation()
    {
      String cPage = _Screen.Open("LB-NOBODY");

      Assert.Contains("<li><b>UID02801A</b> NotAccessRight </li>", cPage);
      Assert.Equal("", Screen.Box(cPage, "Txt_CQTHDTM_CQT_NO"));
    }
  }
}
