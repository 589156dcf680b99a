/*
 * Rebuilds the SQLite database the tests share and offers ways into it: raw SQL over short-lived
 * connections, a business component wired with a user and live block, and a whole page request run
 * in memory. The file is the one ZZGeneral.DbName names, so every test uses the same file. The
 * assembly attribute runs tests one at a time, so no test rebuilds the file while another reads
 * it.
 */
using System;
using System.IO;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UID02812B.Tests
{
    /// <summary>A fresh database from db/schema.sql (and db/data.sql) at the configured DbName.</summary>
    static class TestDb
    {
        public static void Create(bool withData = false)
        {
            string path = ZZGeneral.DbName();
            // Deleting the file clears the rows of every earlier test; File.Delete does nothing if
            // the file is missing, and the next connection creates it.
            File.Delete(path);
            Exec(File.ReadAllText(Root("db/schema.sql")));
            if (withData) Exec(File.ReadAllText(Root("db/data.sql")));
        }

        /// <summary>An issue MI1 with a work order, item, location, class and subclass that exist.</summary>
        public static void Seed()
        {
            Exec("INSERT INTO MIRHDTM VALUES ('MI1', 'C1', 'T1', '2026-12-01 00:00:00', 'W1'), ('MI2', 'C1', 'T1', '2026-12-02 00:00:00', 'W1');"
                + "INSERT INTO WORDTLM VALUES ('WO1', 'WONO1', 'ITEM1'); INSERT INTO PARTBLM VALUES ('ITEM1', 'Bolt', 'M8', 'PCS');"
                + "INSERT INTO WHLOCTM VALUES ('W1', 'L1'); INSERT INTO COLORTM VALUES ('RED'); INSERT INTO SIZECDM VALUES ('XL');");
        }

        /// <summary>
        /// Values are pasted into the SQL between single quotes, so none of them may contain one;
        /// each line gets work order WO1, item ITEM1 and quantity 1.
        /// </summary>
        public static void Line(string miNo, string miDt, string rmk = "", string code1 = "")
        {
            Exec("INSERT INTO MIRDTLM (MI_NO, MI_DT, TRANS_WO_DT, ITEM_NO, TRANS_QTY, TRANS_RMK, ZSECURITY_CODE1) VALUES ('"
                + miNo + "', '" + miDt + "', 'WO1', 'ITEM1', 1, '" + rmk + "', '" + code1 + "')");
        }

        public static void Rights(string logonId, params string[] rights)
        {
            // One ZZDOCSRIGHT row is written per right, for this screen.
            foreach (string right in rights) Exec("INSERT INTO ZZDOCSRIGHT VALUES ('UID02812B', '" + logonId + "', '" + right + "')");
        }

        /// <summary>The business component set up as UID02812BUI.Process sets it up.</summary>
        public static UID02812BM Component(string logonId = "U1")
        {
            var component = new UID02812BM();
            component.ZZLOGON_ID = logonId;
            // The transaction opens the same file and is writeable so that AddNew, Update and
            // Delete can store; Initialize runs after every setting is made.
            component.Trans = new StreamContext(ZZGeneral.DbName());
            component.Trans.Writeable = true;
            component.ZZLiveBlock = "LB1";
            component.Initialize();
            return component;
        }

        /// <summary>
        /// Each call opens its own connection, so it sees only committed rows; a NULL result
        /// becomes an empty string through Convert.ToString.
        /// </summary>
        public static string Scalar(string sql)
        {
            using (var connection = Open())
            using (var command = new SqliteCommand(sql, connection)) return Convert.ToString(command.ExecuteScalar());
        }

        public static void Exec(string sql)
        {
            using (var connection = Open())
            using (var command = new SqliteCommand(sql, connection)) command.ExecuteNonQuery();
        }

        /// <summary>Runs the page handler on a request with these values, as a browser would post them.</summary>
        public static string Page(string query)
        {
            var writer = new StringWriter();
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/UID02812B.aspx", query), new HttpResponse(writer));
            // ZZGeneral.XRequest reads values through HttpContext.Current, so it is set for the
            // call and cleared afterwards so the next test starts without a request.
            HttpContext.Current = context;
            new UID02812BUI().ProcessRequest(context);
            HttpContext.Current = null;
            return writer.ToString();
        }

        private static SqliteConnection Open()
        {
            var connection = new SqliteConnection("Data Source=" + ZZGeneral.DbName());
            connection.Open();
            return connection;
        }

        private static string Root(string file)
        {
            // Walks up from the build output folder until the relative path exists, so the db
            // folder is found in a parent folder.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, file))) folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            return Path.Combine(folder, file);
        }
    }
}
