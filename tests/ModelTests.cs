/*
 * Tests the UID02801AM model directly against a seeded database, without going through the page.
 * Every model call goes through Run, which gets a model bound to a new writable StreamContext from
 * Screen, runs the job, commits only when asked and always closes the context. Retrieve wraps the
 * Retrieves event for ADMIN, and Errors turns the entity's Exceptions into one comparable string.
 * Outcomes are checked in two places: errors listed on the returned entity or a thrown
 * LogisticException, and the stored rows, read back through Screen.Scalar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02801A.Tests
{
  public class ModelTests
  {
    /// <summary>
    /// xUnit builds a new ModelTests for each test, so this field gives every test its own copy of
    /// the seed database.
    /// </summary>
    private Screen _Screen = new Screen();

    /// <summary>
    /// One request's work: a model on a new writable context, committed only when asked.
    /// </summary>
    private T Run<T>(String cLOGON_ID, Func<UID02801AM, T> oJob, Boolean bCommit = false)
    {
      StreamContext objTrans;
      UID02801AM objModel = _Screen.Model(cLOGON_ID, out objTrans);
      try
      {
        T oResult = oJob(objModel);
        // Nothing is kept without this Commit: the test at the end shows that an uncommitted
        // AddNew leaves no row and no used number.
        if (bCommit) { objTrans.Commit(); }
        return oResult;
      }
      finally
      {
        // Close sits in finally so the context is released even when the job throws.
        objTrans.Close();
      }
    }

    /// <summary>
    /// Runs one Retrieves event as ADMIN with the given UDEF_CODE, the current number in CQT_NO and
    /// aData as name, value, name, value pairs placed in Data; it never commits.
    /// </summary>
    private UID02801AE Retrieve(String cCode, String cCQT_NO, params String[] aData)
    {
      XEventArgs objEventArgs = new XEventArgs();
      objEventArgs.UDEF_CODE = cCode;
      // Screen.Pairs reads aData two items at a time, so a trailing unpaired item is dropped.
      foreach (KeyValuePair<String, String> oData in Screen.Pairs(aData)) { objEventArgs.Data[oData.Key] = oData.Value; }
      UID02801AE oEntity = new UID02801AE();
      oEntity.CQT_NO = cCQT_NO;
      return Run("ADMIN", objModel => objModel.Retrieves(objEventArgs, oEntity));
    }

    private static String Errors(UID02801AE oEntity)
    {
      // Gives "" when there are no exceptions, otherwise entries such as "CQT_NO:DataEOF" joined
      // by commas in the order they were added.
      return String.Join(",", oEntity.Exceptions.Select(oException => oException.Name + ":" + oException.Logistic));
    }

    /// <summary>
    /// A quotation filled by Default for customer CUS002, sales code S02 and a request date, used
    /// as the valid starting point of the AddNew tests.
    /// </summary>
    private UID02801AE NewQuotation()
    {
      UID02801AE oEntity = new UID02801AE();
      oEntity.CUS_CODE = "CUS002";
      oEntity.SALES_CODE = "S02";
      oEntity.CQT_REQ_DATE = new DateTime(2026, 12, 1);
      return Run("ADMIN", objModel => objModel.Default(oEntity));
    }

    [Fact]
    public void NavigatesByNumberWithinTheUsersDataRule()
    {
      // FIRST and LAST ignore the given number; FIRST with a blank number lands on CQ1000001.
      Assert.Equal("CQ1000001", Retrieve("FIRST", "").CQT_NO);
      // CQ1000004 (code SOUTH) and CQ1000005 (right 90) are outside ADMIN's rule NORTH / 50.
      Assert.Equal("CQ1000003", Retrieve("LAST", "").CQT_NO);
      // NEXT and PREV step from the number in CQT_NO.
      Assert.Equal("CQ1000002", Retrieve("NEXT", "CQ1000001").CQT_NO);
      Assert.Equal("CQ1000002", Retrieve("PREV", "CQ1000003").CQT_NO);
      // A blank code fetches the given number and brings its customer name and exchange rate with
      // it.
      UID02801AE oByNumber = Retrieve("", "CQ1000003");
      Assert.Equal("Verified", oByNumber.DATA_STATUS_CODE);
      Assert.Equal("Crane Works", oByNumber.BPN_NAME01);
      Assert.Equal(0.03125M, oByNumber.XCHG_RATE);
      // CANCEL returns the first quotation, not the one it was given.
      Assert.Equal("CQ1000001", Retrieve("CANCEL", "CQ1000003").CQT_NO);

      UID02801AE oEntity = new UID02801AE();
      oEntity.CQT_NO = "CQ1000001";
      oEntity.P_DATA = "CQ1000002";
      // When P_DATA is set, NEXT steps from it rather than from CQT_NO: CQ1000002 is followed by
      // CQ1000003.
      Assert.Equal("CQ1000003", Run("ADMIN", objModel => objModel.Retrieves(new XEventArgs { UDEF_CODE = "NEXT" }, oEntity)).CQT_NO);
      // VIEWER's rule covers CQ1000005, so LAST reaches a record that ADMIN never sees.
      Assert.Equal("CQ1000005", Run("VIEWER", objModel => objModel.Retrieves(new XEventArgs { UDEF_CODE = "LAST" }, new UID02801AE())).CQT_NO);
    }

    [Fact]
    public void NavigationFollowsTheUsersSortSetting()
    {
      // A ZZOrderByAsc setting of NO for ADMIN reverses the order: FIRST gives CQ1000003, NEXT
      // steps downwards and PREV steps upwards.
      _Screen.Sql("INSERT INTO ZZSETTM VALUES ('ZZOrderByAsc', 'ADMIN', 'NO')");
      Assert.Equal("CQ1000003", Retrieve("FIRST", "").CQT_NO);
      Assert.Equal("CQ1000002", Retrieve("NEXT", "CQ1000003").CQT_NO);
      Assert.Equal("CQ1000002", Retrieve("PREV", "CQ1000001").CQT_NO);
      Assert.Equal("CQ1000001", Retrieve("LAST", "").CQT_NO);
    }

    [Fact]
    public void NavigationPastEitherEndOrOnNoDataReportsAndKeepsTheEntity()
    {
      // Stepping past the last visible record adds DataEOF on CQT_NO, and the returned entity is
      // marked Unproven instead of Verified.
      UID02801AE oEnd = Retrieve("NEXT", "CQ1000003");
      Assert.Equal("CQT_NO:DataEOF", Errors(oEnd));
      Assert.Equal("Unproven", oEnd.DATA_STATUS_CODE);
      Assert.Equal("CQT_NO:DataBOF", Errors(Retrieve("PREV", "CQ1000001")));
      // With CQTHDTM emptied, FIRST and LAST both report DataBlank.
      _Screen.Sql("DELETE FROM CQTHDTM");
      Assert.Equal("CQT_NO:DataBlank", Errors(Retrieve("FIRST", "")));
      Assert.Equal("CQT_NO:DataBlank", Errors(Retrieve("LAST", "")));
      // CANCEL on the empty table still ends Verified.
      Assert.Equal("Verified", Retrieve("CANCEL", "").DATA_STATUS_CODE);
    }

    [Fact]
    public void LookupMatchesPartOfOneTableQualifiedColumnOrOfAnyColumn()
    {
      // Matching ignores case: "cus003" finds CUS003 in a single table-qualified column.
      Assert.Equal("CQ1000003", Retrieve("LOOKUP", "", "LOOKUP_DATA", "cus003", "LOOKUP_COLUMN_NAME", "CQTHDTM.CUS_CODE").CQT_NO);
      // A column list that starts with ";" searches each listed column; "FITT" is found inside
      // CQ1000003's remark.
      Assert.Equal("CQ1000003", Retrieve("LOOKUP", "", "LOOKUP_DATA", "FITT", "LOOKUP_COLUMN_NAME", ";CQTHDTM.CQT_NO;CQTHDTM.CQT_ODTP_RMKS").CQT_NO);
      // When no row matches, the entity keeps the number it came with and is marked Unproven.
      UID02801AE oNone = Retrieve("LOOKUP", "CQ1000002", "LOOKUP_DATA", "FITT", "LOOKUP_COLUMN_NAME", "CQTHDTM.CUS_CODE");
      Assert.Equal("Unproven", oNone.DATA_STATUS_CODE);
      Assert.Equal("CQ1000002", oNone.CQT_NO);
    }

    [Fact]
    public void PickupAndActiveTabRetrieveTheNamedQuotation()
    {
      // PICKUP and ACTIVETAB fetch the given number just as a blank code does.
      Assert.Equal("Blue Harbor Ltd", Retrieve("PICKUP", "CQ1000002").BPN_NAME01);
      Assert.Equal("CQ1000003", Retrieve("ACTIVETAB", "CQ1000003").CQT_NO);
    }

    [Fact]
    public void DefaultFillsBlanksAndBringsCustomerNameAndExchangeRate()
    {
      UID02801AE oEntity = new UID02801AE();
      oEntity.ODTP_CODE = "CQ2";
      oEntity.CUS_CODE = "CUS002";
      oEntity.CCY_CODE = "EUR";
      // Default keeps the values that were typed, fills company C01 and revision 1, and looks up
      // the customer name and the EUR rate.
      oEntity = Run("ADMIN", objModel => objModel.Default(oEntity));
      Assert.Equal("CQ2", oEntity.ODTP_CODE);
      Assert.Equal("C01", oEntity.COMP_CODE);
      Assert.Equal(1, oEntity.ODTP_XREV);
      Assert.Equal("Blue Harbor Ltd", oEntity.BPN_NAME01);
      Assert.Equal(1.085M, oEntity.XCHG_RATE);

      UID02801AE oUnknown = new UID02801AE();
      oUnknown.CUS_CODE = "NOPE";
      oUnknown.BPN_NAME01 = "typed";
      oUnknown.CCY_CODE = "XXX";
      oUnknown.XCHG_RATE = 2.5M;
      // An unknown customer and currency leave the typed name and rate in place, and Default
      // records no errors; CUS_CODE NOPE is only rejected later, by AddNew.
      oUnknown = Run("ADMIN", objModel => objModel.Default(oUnknown));
      Assert.Equal("typed", oUnknown.BPN_NAME01);
      Assert.Equal(2.5M, oUnknown.XCHG_RATE);
      Assert.Empty(oUnknown.Exceptions);
    }

    [Fact]
    public void AddNewNumbersAndSavesADraftStampedWithTheCreatorsProfile()
    {
      UID02801AE oNew = NewQuotation();
      // Committed, so the stored row and the number counter can be read back afterwards.
      UID02801AE oEntity = Run("ADMIN", objModel => objModel.AddNew(oNew), true);

      Assert.Equal("", Errors(oEntity));
      Assert.Equal("CQ1000006", oEntity.CQT_NO);
      Assert.Equal("Draft", oEntity.ODTP_STATUS);
      Assert.Equal("Blue Harbor Ltd", oEntity.BPN_NAME01);
      // The row carries ADMIN's profile: security code NORTH and right 50. The final field is 1
      // because SQLite evaluates IS NOT NULL to 1 when ZADD_DATE is set.
      Assert.Equal("Draft|ADMIN|NORTH|50|1", _Screen.Scalar("SELECT ODTP_STATUS || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT || '|' || (ZADD_DATE IS NOT NULL) FROM CQTHDTM WHERE CQT_NO = 'CQ1000006'"));
      // The counter moves from 5 to 6, and that is the number CQ1000006 given to the new
      // quotation.
      Assert.Equal("6", _Screen.Scalar("SELECT LAST_NO FROM ZZKEYTM"));
    }

    [Fact]
    public void AddNewReportsEveryFieldAtOnceAndRefusesWhatItMayNot()
    {
      UID02801AE oBlank = new UID02801AE();
      oBlank.CUS_CODE = "NOPE";
      // All failures come back together on the entity rather than as a throw: each blank required
      // field as DataMiss in this order, then the unknown customer.
      Assert.Equal("ODTP_CODE:DataMiss,COMP_CODE:DataMiss,SALES_CODE:DataMiss,PAY_CODE:DataMiss,CQT_REQ_DATE:DataMiss,CCY_CODE:DataMiss,PTERM_CODE:DataMiss,XCHG_RATE:DataMiss,SVIA_CODE:DataMiss,DELY_CODE:DataMiss,CUS_CODE:DataNotFd",
        Errors(Run("ADMIN", objModel => objModel.AddNew(oBlank))));

      UID02801AE oOrder = NewQuotation();
      oOrder.ODTP_CODE = "SO1";
      // SO1 is not accepted as an order type for this screen and is reported as DataNotFd.
      Assert.Equal("ODTP_CODE:DataNotFd", Errors(Run("ADMIN", objModel => objModel.AddNew(oOrder))));

      UID02801AE oTaken = NewQuotation();
      // Winding the counter back makes the next issued number one that already exists in CQTHDTM,
      // which is reported as DataExist.
      _Screen.Sql("UPDATE ZZKEYTM SET LAST_NO = 2");
      Assert.Equal("CQT_NO:DataExist", Errors(Run("ADMIN", objModel => objModel.AddNew(oTaken))));

      UID02801AE oViewer = NewQuotation();
      // A missing right is reported under the screen code UID02801A instead of a field name.
      Assert.Equal("UID02801A:NotAddnewRight", Errors(Run("VIEWER", objModel => objModel.AddNew(oViewer))));
    }

    [Fact]
    public void UpdateStampsTheChangeAndKeepsTheCreation()
    {
      UID02801AE oEntity = Retrieve("", "CQ1000001");
      oEntity.CQT_ODTP_RMKS = "Valves, revised";
      // The entity comes back with UZCHG_USER set to the user who made the change.
      oEntity = Run("ADMIN", objModel => objModel.Update(oEntity), true);

      Assert.Equal("", Errors(oEntity));
      Assert.Equal("ADMIN", oEntity.UZCHG_USER);
      // ZCHG_USER is stamped, while the creation date, the creating user and the security code
      // keep their seeded values.
      Assert.Equal("Valves, revised|ADMIN|2026-11-02 09:00:00|ADMIN|NORTH", _Screen.Scalar("SELECT CQT_ODTP_RMKS || '|' || ZCHG_USER || '|' || ZADD_DATE || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 FROM CQTHDTM WHERE CQT_NO = 'CQ1000001'"));
    }

    [Fact]
    public void UpdateRefusesPostedMissingAndOutOfRuleHeaders()
    {
      UID02801AE oPosted = Retrieve("", "CQ1000002");
      // A posted quotation makes Update throw LogisticException with Logistic "Posted", instead of
      // adding an entry to Exceptions; Assert.Throws catches it inside the job.
      Assert.Equal("Posted", Run("ADMIN", objModel => Assert.Throws<LogisticException>(() => objModel.Update(oPosted))).Logistic);

      UID02801AE oMissing = Retrieve("", "CQ1000001");
      oMissing.CQT_NO = "CQ9999999";
      // An unknown number also throws, with DataNotFd.
      Assert.Equal("DataNotFd", Run("ADMIN", objModel => Assert.Throws<LogisticException>(() => objModel.Update(oMissing))).Logistic);

      // CQ1000004 exists but lies outside ADMIN's CQTHDTM rule (code SOUTH).
      UID02801AE oOutside = Retrieve("", "CQ1000001");
      oOutside.CQT_NO = "CQ1000004";
      oOutside.CQT_ODTP_RMKS = "changed";
      // A header outside the rule does not throw: it is reported as CQT_NO:DataNotFd, and even
      // though this call commits, the stored remark is unchanged.
      Assert.Equal("CQT_NO:DataNotFd", Errors(Run("ADMIN", objModel => objModel.Update(oOutside), true)));
      Assert.Equal("Southern branch", _Screen.Scalar("SELECT CQT_ODTP_RMKS FROM CQTHDTM WHERE CQT_NO = 'CQ1000004'"));

      UID02801AE oBlank = Retrieve("", "CQ1000001");
      oBlank.SALES_CODE = "";
      // Update checks required fields again, so a blanked sales code gives DataMiss.
      Assert.Equal("SALES_CODE:DataMiss", Errors(Run("ADMIN", objModel => objModel.Update(oBlank))));

      UID02801AE oViewer = Retrieve("", "CQ1000001");
      Assert.Equal("UID02801A:NotUpdateRight", Errors(Run("VIEWER", objModel => objModel.Update(oViewer))));
    }

    [Fact]
    public void DeleteRemovesTheHeaderWithItsRows()
    {
      UID02801AE oEntity = Retrieve("", "CQ1000001");
      // Committed, so the counts below see the deletion.
      Assert.Equal("", Errors(Run("ADMIN", objModel => objModel.Delete(oEntity), true)));
      // The sum is 0 only when the header, its CQTDTLM rows and its CQTMITM rows are all gone.
      Assert.Equal("0", _Screen.Scalar("SELECT (SELECT COUNT(*) FROM CQTHDTM WHERE CQT_NO = 'CQ1000001') + (SELECT COUNT(*) FROM CQTDTLM WHERE CQT_NO = 'CQ1000001') + (SELECT COUNT(*) FROM CQTMITM WHERE CQT_NO = 'CQ1000001')"));
      // The single CQTDTLM row left over belongs to another quotation, so Delete removes only the
      // rows of the number it was given.
      Assert.Equal("1", _Screen.Scalar("SELECT COUNT(*) FROM CQTDTLM"));
    }

    [Fact]
    public void DeleteRefusesBlankOutOfRuleAndWithoutRight()
    {
      // A blank number is rejected before any lookup is made.
      Assert.Equal("CQT_NO:DataMiss", Errors(Run("ADMIN", objModel => objModel.Delete(new UID02801AE()))));
      UID02801AE oOutside = new UID02801AE();
      oOutside.CQT_NO = "CQ1000005";
      // CQ1000005 exists, but its right of 90 puts it outside ADMIN's rule, so it counts as not
      // found.
      Assert.Equal("CQT_NO:DataNotFd", Errors(Run("ADMIN", objModel => objModel.Delete(oOutside), true)));
      UID02801AE oViewer = Retrieve("", "CQ1000001");
      Assert.Equal("UID02801A:NotDeleteRight", Errors(Run("VIEWER", objModel => objModel.Delete(oViewer), true)));
      // All five seeded headers survive the committed calls above.
      Assert.Equal("5", _Screen.Scalar("SELECT COUNT(*) FROM CQTHDTM"));
    }

    [Fact]
    public void UserDefineReturnsTheEntityUnchanged()
    {
      UID02801AE oEntity = Retrieve("", "CQ1000003");
      // UserDefine hands back the same instance and adds no exceptions, which the check below
      // confirms.
      Assert.Same(oEntity, Run("ADMIN", objModel => objModel.UserDefine(new XEventArgs { Events = "PRINT" }, oEntity)));
      Assert.Equal("CQ1000003|Verified|0", oEntity.CQT_NO + "|" + oEntity.DATA_STATUS_CODE + "|" + oEntity.Exceptions.Count);
    }

    [Fact]
    public void SearchFillsTheGridFromTheSavedQueryWithFiltersAndLimits()
    {
      XEventArgs objEventArgs = new XEventArgs();
      objEventArgs.Top = 20;
      // T1 names a column and V1 gives the value to filter it by.
      objEventArgs.Data["T1"] = "CQTHDTM.CUS_CODE";
      objEventArgs.Data["V1"] = "CUS001";
      Wxf objWxf = Run("ADMIN", objModel => objModel.Search(objEventArgs, new UID02801AE())).Wxf;
      // The first column of each row holds the quotation number.
      Assert.Equal(new[] { "CQ1000001", "CQ1000004" }, objWxf.Rows.Select(aRow => (String)aRow[0]));
      // Each row's key is the Base64 form of "CQT_NO=" followed by its number.
      Assert.Equal(ZZGeneral.Base64Encoder("CQT_NO=CQ1000001"), objWxf.Keys[0]);

      // i.ToString("00") gives "06" to "13", so this adds headers CQ1000006 to CQ1000013.
      for (int i = 6; i <= 13; i++) { _Screen.Sql("INSERT INTO CQTHDTM (CQT_NO) VALUES ('CQ10000" + i.ToString("00") + "')"); }
      // Top 20 returns all 13 headers: the five seeded ones plus the eight just added.
      Assert.Equal(13, Run("ADMIN", objModel => objModel.Search(new XEventArgs { Top = 20 }, new UID02801AE())).Wxf.Rows.Count);
      Assert.Equal(2, Run("ADMIN", objModel => objModel.Search(new XEventArgs { Top = 1 }, new UID02801AE())).Wxf.Rows.Count);

      // A user with no access right gets NotAccessRight on the entity instead of a grid.
      Assert.Equal("UID02801A:NotAccessRight", Errors(Run("NOBODY", objModel => objModel.Search(new XEventArgs(), new UID02801AE()))));
    }

    [Fact]
    public void ListFormsOfVerifyAndDefaultKeepInputOrder()
    {
      List<UID02801AE> oEntitys = new List<UID02801AE> { Retrieve("", "CQ1000003"), Retrieve("", "CQ1000001") };
      // Both list forms return a list with the same entities in the same order they were given.
      Assert.Equal(oEntitys, Run("ADMIN", objModel => objModel.Verify(oEntitys)));
      Assert.Equal(oEntitys, Run("ADMIN", objModel => objModel.Default(oEntitys)));
    }

    [Fact]
    public void NothingIsSavedUnlessTheActionCommits()
    {
      UID02801AE oNew = NewQuotation();
      // AddNew reports no error here, but Run does not commit, so nothing is stored.
      Assert.Equal("", Errors(Run("ADMIN", objModel => objModel.AddNew(oNew))));

      // As UID02801AUI.Process does: a thrown LogisticException rolls back what came before it.
      UID02801AE oAgain = NewQuotation();
      UID02801AE oPosted = Retrieve("", "CQ1000002");
      StreamContext objTrans;
      UID02801AM objAction = _Screen.Model("ADMIN", out objTrans);
      Assert.Equal("", Errors(objAction.AddNew(oAgain)));
      Assert.Throws<LogisticException>(() => objAction.Update(oPosted));
      // RollBack undoes the earlier AddNew, so the Commit after it stores nothing.
      objTrans.RollBack();
      objTrans.Commit();
      objTrans.Close();
      // Both the row and the number counter are rolled back: CQ1000006 is absent and LAST_NO is
      // still 5.
      Assert.Equal("0|5", _Screen.Scalar("SELECT COUNT(*) FROM CQTHDTM WHERE CQT_NO = 'CQ1000006'") + "|" + _Screen.Scalar("SELECT LAST_NO FROM ZZKEYTM"));
    }
  }
}
