/*
 * Runs UID02812BM directly on a SQLite database rebuilt before each test, with issues MI1 and MI2,
 * their reference rows and U1's ACCESS, ADDNEW, UPDATE and DELETE rights. Tests call Verify,
 * AddNew, Update, Delete or Retrieves, then compare the returned exceptions, flattened to
 * "Name:Logistic" strings in the order they are reported, or read stored rows back through
 * TestDb.Scalar.
 */
using System.Linq;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02812B.Tests
{
    /// <summary>UID02812BM on a fresh database, set up as UID02812BUI.Process sets it up.</summary>
    public class BusinessTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each one starts from the bare schema
        /// without db/data.sql and adds its own lines.
        /// </summary>
        public BusinessTests()
        {
            TestDb.Create();
            TestDb.Seed();
            TestDb.Rights("U1", "ACCESS", "ADDNEW", "UPDATE", "DELETE");
        }

        /// <summary>
        /// Every reference matches a seeded row and the quantity is nonzero, so Verify reports
        /// nothing; ITEM_NO is left empty for Verify to fill from work order WO1.
        /// </summary>
        private static UID02812BE Valid()
        {
            return new UID02812BE { MI_NO = "MI1", TRANS_WO_DT = "WO1", TRANS_QTY = 2.5m, WH_CODE = "W1", TRANS_UDFX1 = "L1", TRANS_UDFX3 = "RED", TRANS_UDFX4 = "XL" };
        }

        private static string[] Errors(UID02812BE entity)
        {
            return entity.Exceptions.Select(e => e.Name + ":" + e.Logistic).ToArray();
        }

        /// <summary>
        /// An empty MI_DT means there is no current line; the issue defaults to MI1.
        /// </summary>
        private static UID02812BE Retrieve(UID02812BM component, string code, string miDt = "", string miNo = "MI1")
        {
            return component.Retrieves(new XEventArgs { UDEF_CODE = code }, new UID02812BE { MI_NO = miNo, MI_DT = miDt });
        }

        [Fact]
        public void VerifyChecksCompulsoryFieldsAndEachReference()
        {
            UID02812BM component = TestDb.Component();
            // An empty entity reports only the work order and the quantity as missing; a quantity
            // of 0 counts as missing, and an empty MI_NO raises nothing.
            Assert.Equal(new[] { "TRANS_WO_DT:DataMiss", "TRANS_QTY:DataMiss" }, Errors(component.Verify(new UID02812BE())));

            // No reference named X exists; the expected list holds ITEM_NO twice, so the item
            // check is reported two times.
            var missing = new UID02812BE { MI_NO = "X", TRANS_WO_DT = "X", ITEM_NO = "X", TRANS_QTY = 1, TRANS_UDFX1 = "X", TRANS_UDFX3 = "X", TRANS_UDFX4 = "X" };
            Assert.Equal(new[] { "MI_NO:DataNotFd", "TRANS_WO_DT:DataNotFd", "ITEM_NO:DataNotFd", "ITEM_NO:DataNotFd",
                "TRANS_UDFX1:DataNotFd", "TRANS_UDFX3:DataNotFd", "TRANS_UDFX4:DataNotFd" }, Errors(component.Verify(missing)));

            // Verify also copies COMP_CODE from the header of issue MI1, and TRANS_WO_NO and
            // ITEM_NO from work order WO1.
            UID02812BE valid = component.Verify(Valid());
            Assert.Empty(valid.Exceptions);
            Assert.Equal("C1", valid.COMP_CODE);
            Assert.Equal("WONO1", valid.TRANS_WO_NO);
            Assert.Equal("ITEM1", valid.ITEM_NO);
        }

        [Fact]
        public void EachJobRefusesAUserWithoutItsRight()
        {
            // NOBODY has no ZZDOCSRIGHT rows, so each job is refused with one exception named
            // after the screen; the count shows that nothing was stored.
            UID02812BM component = TestDb.Component("NOBODY");
            Assert.Equal(new[] { "UID02812B:NotAccessRight" }, Errors(Retrieve(component, "FIRST")));
            Assert.Equal(new[] { "UID02812B:NotAddnewRight" }, Errors(component.AddNew(Valid())));
            Assert.Equal(new[] { "UID02812B:NotUpdateRight" }, Errors(component.Update(Valid())));
            Assert.Equal(new[] { "UID02812B:NotDeleteRight" }, Errors(component.Delete(Valid())));
            Assert.Equal("0", TestDb.Scalar("SELECT COUNT(*) FROM MIRDTLM"));
        }

        [Fact]
        public void AddNewGivesKeySerialPerIssueAndStamps()
        {
            // The codes A and B and the right 30 in this row are stamped onto each added line.
            TestDb.Exec("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_CODE2, SECURITY_RIGHT) VALUES ('U1', 'MIRDTLM', 'A', 'B', 30)");
            UID02812BM component = TestDb.Component();
            UID02812BE first = component.AddNew(Valid());
            UID02812BE second = component.AddNew(Valid());
            var other = Valid();
            other.MI_NO = "MI2";
            UID02812BE third = component.AddNew(other);
            // The inserts share the component's transaction, which is committed here so that
            // TestDb.Scalar, on its own connection, sees the rows.
            component.Trans.Commit();
            component.Trans.Close();

            Assert.Empty(first.Exceptions.Concat(second.Exceptions).Concat(third.Exceptions));
            // MI_DT is a generated 16-character key that sorts after the one before it, while
            // SERIAL_NO counts within an issue: 1 and 2 for MI1, then 1 for MI2.
            Assert.Equal(16, first.MI_DT.Length);
            Assert.True(string.CompareOrdinal(second.MI_DT, first.MI_DT) > 0);
            Assert.Equal(new[] { 1, 2, 1 }, new[] { first.SERIAL_NO, second.SERIAL_NO, third.SERIAL_NO });
            Assert.Equal("Verified", first.DATA_STATUS_CODE);
            Assert.Equal("A", first.USECURITY_CODE1);
            Assert.Equal("U1|A|B|30|2|2.5", TestDb.Scalar("SELECT ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_CODE2 || '|' || ZSECURITY_RIGHT"
                + " || '|' || SERIAL_NO || '|' || TRANS_QTY FROM MIRDTLM WHERE MI_DT = '" + second.MI_DT + "'"));
        }

        [Fact]
        public void UpdateAndDeleteNeedAnExistingLine()
        {
            TestDb.Line("MI1", "0001");
            UID02812BM component = TestDb.Component();
            // Valid() has no MI_DT, so it is reported missing; key 0009 matches no line and is
            // reported not found.
            Assert.Equal(new[] { "MI_DT:DataMiss" }, Errors(component.Update(Valid())));
            var missing = Valid();
            missing.MI_DT = "0009";
            Assert.Equal(new[] { "MI_DT:DataNotFd" }, Errors(component.Update(missing)));
            Assert.Equal(new[] { "MI_DT:DataMiss" }, Errors(component.Delete(new UID02812BE())));
            Assert.Equal(new[] { "MI_DT:DataNotFd" }, Errors(component.Delete(new UID02812BE { MI_DT = "0009" })));
        }

        [Fact]
        public void RetrievesMoveThroughTheIssueLinesAndStopAtTheEnds()
        {
            // Navigation stays inside the issue given, so LAST on MI1 gives 0002 and never reaches
            // 0003 of MI2.
            TestDb.Line("MI1", "0001");
            TestDb.Line("MI1", "0002");
            TestDb.Line("MI2", "0003");
            UID02812BM component = TestDb.Component();
            Assert.Equal("0001", Retrieve(component, "FIRST").MI_DT);
            Assert.Equal("0002", Retrieve(component, "LAST").MI_DT);
            Assert.Equal("0002", Retrieve(component, "NEXT", "0001").MI_DT);
            Assert.Equal("0001", Retrieve(component, "PREV", "0002").MI_DT);
            // CANCEL returns the first line; an empty code or ACTIVETAB keeps the current line,
            // and ACTIVETAB without a current line still returns a line.
            Assert.Equal("0001", Retrieve(component, "CANCEL", "0002").MI_DT);
            Assert.Equal("0002", Retrieve(component, "", "0002").MI_DT);
            Assert.Equal("0002", Retrieve(component, "ACTIVETAB", "0002").MI_DT);
            Assert.Equal("Verified", Retrieve(component, "ACTIVETAB").DATA_STATUS_CODE);
            // Past either end, MI_DT reports DataEOF or DataBOF; FIRST or LAST on MI9, which has
            // no lines, reports DataBlank.
            Assert.Equal(new[] { "MI_DT:DataEOF" }, Errors(Retrieve(component, "NEXT", "0002")));
            Assert.Equal(new[] { "MI_DT:DataBOF" }, Errors(Retrieve(component, "PREV", "0001")));
            Assert.Equal(new[] { "MI_DT:DataBlank" }, Errors(Retrieve(component, "FIRST", "", "MI9")));
            Assert.Equal(new[] { "MI_DT:DataBlank" }, Errors(Retrieve(component, "LAST", "", "MI9")));
        }

        [Fact]
        public void OrderSettingNoReversesFirstLastNextAndPrev()
        {
            TestDb.Line("MI1", "0001");
            TestDb.Line("MI1", "0002");
            TestDb.Line("MI1", "0003");
            // ZZOrderByAsc set to NO reverses the order, so FIRST gives the highest key and PREV
            // from that key meets DataBOF.
            TestDb.Exec("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', '', 'NO')");
            UID02812BM component = TestDb.Component();
            Assert.Equal("0003", Retrieve(component, "FIRST").MI_DT);
            Assert.Equal("0001", Retrieve(component, "LAST").MI_DT);
            Assert.Equal("0002", Retrieve(component, "NEXT", "0003").MI_DT);
            Assert.Equal("0002", Retrieve(component, "PREV", "0001").MI_DT);
            Assert.Equal(new[] { "MI_DT:DataBOF" }, Errors(Retrieve(component, "PREV", "0003")));
        }

        [Fact]
        public void LookupMatchesAnyListedColumn()
        {
            TestDb.Line("MI1", "0001", "cast-7");
            TestDb.Line("MI1", "0002", "");
            TestDb.Line("MI2", "0003", "cast-7");
            UID02812BM component = TestDb.Component();
            var args = new XEventArgs { UDEF_CODE = "LOOKUP" };
            args.Data["LOOKUP_DATA"] = "0002";
            args.Data["LOOKUP_COLUMN_NAME"] = ";MIRDTLM.TRANS_RMK;MIRDTLM.MI_DT";
            Assert.Equal("0002", component.Retrieves(args, new UID02812BE { MI_NO = "MI1" }).MI_DT);
            // No match gives an empty MI_DT and no exceptions, unlike FIRST on an issue without
            // lines.
            args.Data["LOOKUP_DATA"] = "nothing";
            UID02812BE none = component.Retrieves(args, new UID02812BE { MI_NO = "MI1" });
            Assert.Equal("", none.MI_DT);
            Assert.Empty(none.Exceptions);
        }

        [Fact]
        public void DataRightsRestrictTheRowsAUserReachesAndChanges()
        {
            TestDb.Line("MI1", "0001", "", "A");
            TestDb.Line("MI1", "0002", "", "B");
            TestDb.Exec("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('U1', 'MIRDTLM', 'B')");
            UID02812BM component = TestDb.Component();
            Assert.Equal("0002", Retrieve(component, "FIRST").MI_DT);
            Assert.Equal(new[] { "MI_DT:DataNotFd" }, Errors(component.Delete(new UID02812BE { MI_DT = "0001" })));
            var line = Valid();
            line.MI_DT = "0001";
            Assert.Equal(new[] { "MI_DT:DataNotFd" }, Errors(component.Update(line)));
        }
    }
}
