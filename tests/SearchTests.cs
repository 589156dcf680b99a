/*
 * Runs UID02812BM.Search, over stored query QID02812B, on twelve lines split between MI1 and MI2,
 * of which only the first three have remarks. Filters are posted as numbered pairs of column and
 * value, and the matching keys are read back in order from the Wxf table.
 */
using System.Data;
using System.Linq;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02812B.Tests
{
    /// <summary>UID02812BM.Search over stored query QID02812B on a fresh database.</summary>
    public class SearchTests
    {
        public SearchTests()
        {
            TestDb.Create(true);
            TestDb.Seed();
            TestDb.Rights("U1", "ACCESS");
            // Even numbers go to MI1 and odd numbers to MI2; only 0001 to 0003 get remarks, cast-1
            // to cast-3.
            for (int n = 1; n <= 12; n++) TestDb.Line(n % 2 == 0 ? "MI1" : "MI2", n.ToString("0000"), n <= 3 ? "cast-" + n : "");
        }

        private static string[] Search(int top, params string[] filters)
        {
            var args = new XEventArgs { Top = top };
            // filters[0] and filters[1] become T1 and V1, and filters[2] and filters[3] become T2
            // and V2.
            for (int i = 0; i < filters.Length; i += 2)
            {
                args.Data["T" + (i / 2 + 1)] = filters[i];
                args.Data["V" + (i / 2 + 1)] = filters[i + 1];
            }
            UID02812BM component = TestDb.Component();
            UID02812BE result = component.Search(args, new UID02812BE());
            component.Trans.Close();
            Assert.Empty(result.Exceptions);
            return result.Wxf.Rows.Cast<DataRow>().Select(r => (string)r["MI_DT"]).ToArray();
        }

        [Fact]
        public void FiltersAreAndedAndEmptyOrUnknownOnesSkipped()
        {
            // Filters combine with AND and accept a column with or without the MIRDTLM prefix;
            // cast finds cast-1 to cast-3, and a pair with an empty or unknown column or an empty
            // value is skipped.
            Assert.Equal(new[] { "0001", "0002", "0003" }, Search(20, "MIRDTLM.TRANS_RMK", "cast"));
            Assert.Equal(new[] { "0002" }, Search(20, "TRANS_RMK", "cast", "MI_NO", "MI1"));
            Assert.Equal(new[] { "0002" }, Search(20, "TRANS_RMK", "cast", "", "x", "MIRDTLM.MI_NO", "MI1"));
            Assert.Equal(new[] { "0001", "0002", "0003" }, Search(20, "TRANS_RMK", "cast", "NOT_A_COLUMN", "x", "MI_NO", ""));
        }

        [Fact]
        public void RowsStopAtTopPlusOne()
        {
            // Top 1 yields two rows and Top 10 yields eleven.
            Assert.Equal(new[] { "0001", "0002" }, Search(1));
            Assert.Equal(11, Search(10).Length);
        }

        [Fact]
        public void RowsCarryTheColumnsOfTheQueryAndTheLineKey()
        {
            UID02812BE result = TestDb.Component().Search(new XEventArgs { Top = 20 }, new UID02812BE());
            Assert.Equal(new[] { "MI_NO", "MI_DT", "TRANS_WO_DT", "TRANS_WO_NO", "ITEM_NO", "TRANS_UDFX1", "TRANS_UDFX3", "TRANS_UDFX4", "REFX_NO", "TRANS_RMK", "PK_DATA" },
                result.Wxf.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            // PK_DATA equals the key that an entity with the same MI_DT computes.
            Assert.Equal(new UID02812BE { MI_DT = "0003" }.PK_DATA, result.Wxf.Rows[2]["PK_DATA"]);
            Assert.Equal("cast-3", result.Wxf.Rows[2]["TRANS_RMK"]);
        }

        [Fact]
        public void SearchNeedsTheAccessRight()
        {
            // Without the access right, one NotAccessRight is reported and Wxf is still an empty
            // table.
            UID02812BE result = TestDb.Component("NOBODY").Search(new XEventArgs { Top = 20 }, new UID02812BE());
            Assert.Equal("NotAccessRight", result.Exceptions.Single().Logistic);
            Assert.Equal(0, result.Wxf.Rows.Count);
        }
    }
}
