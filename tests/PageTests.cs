/*
 * Drives the screen through UID02812BUI.ProcessRequest with query strings shaped like browser
 * posts, then searches the returned HTML for fields, buttons, grid cells and error items. Each
 * test starts from the schema with db/data.sql, the seeded issues and three lines: 0001 and 0002
 * of MI1 and 0003 of MI2, with remarks cast-1 to cast-3. The job comes from ZZEventArgs, the issue
 * from UID02812A.XMI_NO and the session from ZZLiveBlock; the pages name the user ADMIN.
 */
using System.Web;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02812B.Tests
{
    /// <summary>Each job of the screen through its page handler, with the values a browser posts.</summary>
    public class PageTests
    {
        /// <summary>
        /// Every job posts live block LB0001, issue MI1 and IsPostBack; opening the screen sends
        /// neither IsPostBack nor ZZEventArgs.
        /// </summary>
        private const string Session = "ZZLiveBlock=LB0001&UID02812A.XMI_NO=MI1&IsPostBack=1";
        private const string Fields = "&Txt_MIRDTLM_MI_NO=MI1&Txt_MIRDTLM_TRANS_WO_DT=WO1&Txt_VARIABLE_WH_CODE=W1&Txt_MIRDTLM_TRANS_UDFX1=L1&Txt_MIRDTLM_TRANS_QTY=4.5";

        public PageTests()
        {
            TestDb.Create(true);
            TestDb.Seed();
            TestDb.Line("MI1", "0001", "cast-1");
            TestDb.Line("MI1", "0002", "cast-2");
            TestDb.Line("MI2", "0003", "cast-3");
        }

        private static string Field(string name, string value)
        {
            return "name=\"" + name + "\" value=\"" + value + "\"";
        }

        [Fact]
        public void OpenShowsTheFormLookupToolbarGridAndUserFields()
        {
            // A user-defined field for this screen; it is expected as a labelled text input named
            // Txt_CDF_LOT, placed before the issue field.
            TestDb.Exec("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, CDF_NAME01, ORDINAL) VALUES ('UID02812B', 'LOT', 'D', 'Lot date', 101000)");
            string page = TestDb.Page("ZZLiveBlock=LB0001&UID02812A.XMI_NO=MI1");
            Assert.Contains("<label>Lot date</label></td><td colspan=\"1\"><input type=\"text\" name=\"Txt_CDF_LOT\"", page);
            Assert.True(page.IndexOf("Txt_CDF_LOT") < page.IndexOf("Txt_MIRDTLM_MI_NO"));
            Assert.Contains("<label>Work order *</label>", page);
            Assert.Contains(Field("Txt_Quick_Field", "ZZLOOKUP_ANY_COLUMN"), page);
            Assert.Contains("value=\"RETRIEVE;FIRST\">First</button>", page);
            // No line is current on opening, so there is no UPDATE button yet, and the grid lists
            // only the lines of MI1.
            Assert.DoesNotContain("value=\"UPDATE\"", page);
            Assert.Contains("<td>0002</td>", page);
            Assert.DoesNotContain("<td>0003</td>", page);
            Assert.Contains("Security code 1", page);

            // For U2, logged in through the new live block LB2, the security column labels are
            // left out.
            TestDb.Exec("INSERT INTO ZZLIVE VALUES ('LB2', 'U2', 'en')");
            Assert.DoesNotContain("Security code 1", TestDb.Page("ZZLiveBlock=LB2&UID02812A.XMI_NO=MI1"));
        }

        [Fact]
        public void MoveThroughTheLines()
        {
            Assert.Contains(Field("Txt_MIRDTLM_MI_DT", "0001"), TestDb.Page(Session + "&ZZEventArgs=RETRIEVE;FIRST"));
            string next = TestDb.Page(Session + "&ZZEventArgs=RETRIEVE;NEXT&Txt_MIRDTLM_MI_DT=0001");
            Assert.Contains(Field("Txt_MIRDTLM_MI_DT", "0002"), next);
            Assert.Contains("value=\"UPDATE\"", next);
            // Errors render as the field name and the code; here NEXT starts from the last line of
            // MI1.
            Assert.Contains("MI_DT DataEOF", TestDb.Page(Session + "&ZZEventArgs=RETRIEVE;NEXT&Txt_MIRDTLM_MI_DT=0002"));
            Assert.Contains(Field("Txt_MIRDTLM_MI_DT", "0002"), TestDb.Page("ZZLiveBlock=LB0001&UID02812A.XMI_NO=MI1&ZZEventArgs=RETRIEVE&lnk_MIRDTLM_MI_DT=0002"));
        }

        [Fact]
        public void LookupShowsTheFirstMatchAndFiltersTheGrid()
        {
            // ZZLOOKUP_ANY_COLUMN searches the lookup columns: the first match fills the form, the
            // grid keeps only matching lines, and the text is carried in the field
            // UID02812B.lookup.
            string page = TestDb.Page(Session + "&ZZEventArgs=RETRIEVE;LOOKUP&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Data=cast-2");
            Assert.Contains(Field("Txt_MIRDTLM_MI_DT", "0002"), page);
            Assert.DoesNotContain("<td>0001</td>", page);
            Assert.Contains(Field("UID02812B.lookup", "cast-2"), page);

            string byLine = TestDb.Page(Session + "&ZZEventArgs=RETRIEVE;LOOKUP&Txt_Quick_Field=&Txt_Quick_Data=0002");
            Assert.Contains(Field("Txt_MIRDTLM_MI_DT", "0002"), byLine);
            Assert.Contains(Field("UID02812B.column", ""), byLine);
        }

        [Fact]
        public void PickupShowsThePickedLineAndMarksIt()
        {
            // PK_DATA of an entity holding only MI_DT is the key the grid row posts in
            // ZZEventOpts; it is URL-encoded so that it arrives unchanged.
            string key = new UID02812BE { MI_DT = "0002" }.PK_DATA;
            string page = TestDb.Page(Session + "&ZZEventArgs=RETRIEVE;PICKUP&ZZEventOpts=" + HttpUtility.UrlEncode(key));
            Assert.Contains(Field("Txt_MIRDTLM_MI_DT", "0002"), page);
            Assert.Contains("<tr class=\"current\"><td><button type=\"submit\" name=\"ZZEventArgs\" value=\"RETRIEVE;PICKUP\" onclick=\"this.form.ZZEventOpts.value='" + key + "'\"", page);
        }

        [Fact]
        public void ActiveTabRestoresTheLookupAndShowsTheFirstLine()
        {
            // ACTIVETAB reads the lookup back from UID02812B.lookup and UID02812B.column, refills
            // Txt_Quick_Data and shows the first line matching cast.
            string page = TestDb.Page(Session + "&ZZEventArgs=RETRIEVE;ACTIVETAB&UID02812B.lookup=cast&UID02812B.column=ZZLOOKUP_ANY_COLUMN");
            Assert.Contains(Field("Txt_Quick_Data", "cast"), page);
            Assert.Contains(Field("Txt_MIRDTLM_MI_DT", "0001"), page);
        }

        [Fact]
        public void DefaultFillsHeaderWorkOrderItemAndScreenDefaults()
        {
            // A screen default for REFX_NO; DEFAULT shows it together with the header of MI1, the
            // number and item of work order WO1, and the item's name and unit from PARTBLM.
            TestDb.Exec("INSERT INTO ZZDEFAULT VALUES ('UID02812B', 'REFX_NO', 'P1')");
            string page = TestDb.Page(Session + "&ZZEventArgs=DEFAULT&Txt_MIRDTLM_MI_NO=MI1&Txt_MIRDTLM_TRANS_WO_DT=WO1");
            foreach (string shown in new[] { Field("Txt_VARIABLE_COMP_CODE", "C1"), Field("Txt_VARIABLE_TRANS_CODE", "T1"), Field("Txt_VARIABLE_TRANS_DATE", "2026-12-01"),
                Field("Txt_VARIABLE_WH_CODE", "W1"), Field("Txt_MIRDTLM_TRANS_WO_NO", "WONO1"), Field("Txt_MIRDTLM_ITEM_NO", "ITEM1"),
                Field("Txt_VARIABLE_ITEM_NAME01", "Bolt"), Field("Txt_VARIABLE_UOM_CODE", "PCS"), Field("Txt_MIRDTLM_REFX_NO", "P1") })
            {
                Assert.Contains(shown, page);
            }
        }

        [Fact]
        public void AddNewSavesTheLineOrShowsTheErrors()
        {
            string page = TestDb.Page(Session + "&ZZEventArgs=ADDNEW" + Fields);
            Assert.Contains(Field("Txt_MIRDTLM_SERIAL_NO", "1"), page);
            Assert.Contains("value=\"UPDATE\"", page);
            Assert.Contains("<span id=\"Txt_MIRDTLM_UZADD_USER\">ADMIN</span>", page);
            // The query relies on the new key sorting after the seeded 0003, so it selects only
            // the added line.
            Assert.Equal("1|4.5|ADMIN", TestDb.Scalar("SELECT SERIAL_NO || '|' || TRANS_QTY || '|' || ZADD_USER FROM MIRDTLM WHERE MI_DT > '0003'"));

            // Quantity 0 is reported missing and location L9 is reported not found along with its
            // value; the count stays at 4, the three seeded lines plus the first add.
            string refused = TestDb.Page(Session + "&ZZEventArgs=ADDNEW" + Fields.Replace("4.5", "0").Replace("=L1", "=L9"));
            Assert.Contains("<li>TRANS_QTY DataMiss </li>", refused);
            Assert.Contains("<li>TRANS_UDFX1 DataNotFd L9</li>", refused);
            Assert.Equal("4", TestDb.Scalar("SELECT COUNT(*) FROM MIRDTLM"));

            // With WHLOCTM renamed, the location query fails inside SQLite; the error is shown
            // under the screen's name and no line is stored.
            TestDb.Exec("ALTER TABLE WHLOCTM RENAME TO WHLOCTM_AWAY");
            Assert.Contains("<li>UID02812B Exception SQLite error", TestDb.Page(Session + "&ZZEventArgs=ADDNEW" + Fields));
            Assert.Equal("4", TestDb.Scalar("SELECT COUNT(*) FROM MIRDTLM"));
        }

        [Fact]
        public void UpdateSavesTheChangedLineOrShowsTheErrors()
        {
            // An empty quantity is refused, and the stored line keeps its remark, its quantity and
            // its empty change user.
            string refused = TestDb.Page(Session + "&ZZEventArgs=UPDATE&Txt_MIRDTLM_MI_DT=0002&Txt_MIRDTLM_TRANS_RMK=changed" + Fields.Replace("4.5", ""));
            Assert.Contains("<li>TRANS_QTY DataMiss </li>", refused);
            Assert.Equal("cast-2|1.0|", TestDb.Scalar("SELECT TRANS_RMK || '|' || TRANS_QTY || '|' || ZCHG_USER FROM MIRDTLM WHERE MI_DT = '0002'"));

            string page = TestDb.Page(Session + "&ZZEventArgs=UPDATE&Txt_MIRDTLM_MI_DT=0002&Txt_MIRDTLM_TRANS_RMK=changed" + Fields);
            Assert.Contains(">changed</textarea>", page);
            Assert.Equal("changed|4.5|ADMIN", TestDb.Scalar("SELECT TRANS_RMK || '|' || TRANS_QTY || '|' || ZCHG_USER FROM MIRDTLM WHERE MI_DT = '0002'"));
        }

        [Fact]
        public void DeleteRemovesTheLineAndShowsTheNext()
        {
            // Deleting 0001 shows the following line, 0002, and removes 0001 from both the grid
            // and the table.
            string page = TestDb.Page(Session + "&ZZEventArgs=DELETE&Txt_MIRDTLM_MI_DT=0001");
            Assert.Contains(Field("Txt_MIRDTLM_MI_DT", "0002"), page);
            Assert.DoesNotContain("<td>0001</td>", page);
            Assert.Equal("0", TestDb.Scalar("SELECT COUNT(*) FROM MIRDTLM WHERE MI_DT = '0001'"));
        }

        [Fact]
        public void UserDefinedEventTakesTheEventStatusAndStage()
        {
            // ZZEventStatus and ZZEventStage of a USERDEF event are echoed in the view status and
            // stage fields.
            string page = TestDb.Page(Session + "&ZZEventArgs=USERDEF;CALC;X&ZZEventStatus=S9&ZZEventStage=G9&Txt_MIRDTLM_MI_DT=0001" + Fields);
            Assert.Contains(Field("ZZVIEW_STATUS_CODE", "S9"), page);
            Assert.Contains(Field("ZZVIEW_STAGEU_CODE", "G9"), page);
        }
    }
}
