// Stands in for the framework's business layer (Ixlelin.Framework.Business), which this project does
// not have. Rights, data rights, settings, defaults and stored queries are rows of the ZZ* tables of
// db/schema.sql.
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    public class BLogic
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string ZZLOGON_ID { get; set; }
    }

    public class XEventArgs
    {
        public string UDEF_CODE { get; set; }
        public string Events { get; set; }
        public string STATUS_CODE { get; set; }
        public string Sender { get; set; }
        public int Top { get; set; }
        public readonly XEventData Data = new XEventData();
    }

    /// <summary>Named event values; a missing name reads "".</summary>
    public class XEventData : Dictionary<string, string>
    {
        public new string this[string name]
        {
            get { string value; return TryGetValue(name, out value) ? value : ""; }
            set { base[name] = value; }
        }
    }

    public class ZZDocsPermission
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        /// <summary>The user holds that right on that screen.</summary>
        public bool AccessRight(string uid, string logonId, string right)
        {
            return Trans.Rows("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @0 AND LOGON_ID = @1 AND RIGHT_CODE = @2",
                uid, logonId ?? "", right).Count > 0;
        }
    }

    public class ZZDataPermission
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }
        public string TABLE_NAME { get; set; }
        public VContexts ACCESS_AUTH = new VContexts();

        /// <summary>Loads the user's data rights on TABLE_NAME: SECURITY_CODE1..6 and SECURITY_RIGHT.</summary>
        public void DataAccessRight()
        {
            List<VContexts> rows = Trans.Rows("SELECT * FROM ZZDATARIGHT WHERE LOGON_ID = @0 AND TABLE_NAME = @1", ZZLOGON_ID ?? "", TABLE_NAME);
            ACCESS_AUTH = rows.Count > 0 ? rows[0] : new VContexts();
        }

        public void AccessCondition(Condition objCondition)
        {
            Restrict(objCondition);
        }

        public void UpdateCondition(Condition objCondition)
        {
            Restrict(objCondition);
        }

        public void DeleteCondition(Condition objCondition)
        {
            Restrict(objCondition);
        }

        /// <summary>Only rows whose ZSECURITY_CODEn equals each non-empty SECURITY_CODEn that DataAccessRight loaded.</summary>
        private void Restrict(Condition objCondition)
        {
            for (int n = 1; n <= 6; n++)
            {
                string code = ACCESS_AUTH.getValue("SECURITY_CODE" + n);
                if (code != "") objCondition.Equals("ZSECURITY_CODE" + n, code);
            }
        }
    }

    public class ZZSetting
    {
        public string ZZLOGON_ID { get; set; }
        public StreamContext Trans { get; set; }

        /// <summary>The setting (YES or NO): the user's own before the general one, else the default.</summary>
        public bool getBoolean(string name, string defaultValue)
        {
            List<VContexts> rows = Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @0 AND LOGON_ID IN (@1, '') ORDER BY LOGON_ID DESC LIMIT 1",
                name, ZZLOGON_ID ?? "");
            string value = rows.Count > 0 ? rows[0].getValue("SETTING_VALUE") : defaultValue;
            return value.ToUpperInvariant() == "YES";
        }
    }

    /// <summary>The current value when it is set, else the screen's default for the column, else the current value.</summary>
    public class ZZDefault
    {
        private readonly XConvert _Convert = new XConvert();

        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }

        public string getDefault(string column, string current)
        {
            return !Util.Util.IsNullOrEmpty(current) || Stored(column) == null ? current : Stored(column);
        }

        public int getDefault(string column, int current)
        {
            return current != 0 || Stored(column) == null ? current : _Convert.ToInt(Stored(column));
        }

        public decimal getDefault(string column, decimal current)
        {
            return current != 0 || Stored(column) == null ? current : _Convert.ToDecimal(Stored(column));
        }

        public DateTime getDefault(string column, DateTime current)
        {
            return current != DateTime.MinValue || Stored(column) == null ? current : _Convert.ToDateTime(Stored(column));
        }

        private string Stored(string column)
        {
            List<VContexts> rows = Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @0 AND COLUMN_NAME = @1", UID_CODE, column);
            return rows.Count > 0 ? rows[0].getValue("DEFAULT_VALUE") : null;
        }
    }

    /// <summary>The next serial number among the rows of one linked value, and a new key that sorts after every earlier one.</summary>
    public class ZZHDKeyLib
    {
        private string _LinkColumn = "";
        private string _LinkValue = "";

        public StreamContext Trans { get; set; }
        public string LNK_COLUMN_VALUE { get; set; }
        public string PREFIX_CODE { get; set; }
        public int LAST_NO { get; private set; }
        public string DT_NO { get; private set; }

        public void LNK_COLUMN(string column, string value)
        {
            _LinkColumn = column;
            _LinkValue = value;
        }

        public void getSerial(string table)
        {
            string link = StreamContext.Resolve(_LinkColumn, Trans.Columns(table));
            string key = Trans.Keys(table)[0];
            LAST_NO = Convert.ToInt32(Trans.Rows("SELECT IFNULL(MAX(SERIAL_NO), 0) + 1 AS LAST_NO FROM " + table
                + (link == null ? "" : " WHERE " + link + " = @0"), _LinkValue)[0].getValue("LAST_NO"));
            string last = Trans.Rows("SELECT IFNULL(MAX(" + key + "), '') AS LAST_DT FROM " + table)[0].getValue("LAST_DT");
            string stamp = DateTime.Now.ToString("yyyyMMddHHmmssff");
            long number;
            if (string.CompareOrdinal(stamp, last) <= 0 && long.TryParse(last, out number)) stamp = (number + 1).ToString("D16");
            DT_NO = stamp;
        }
    }

    /// <summary>Loads a stored query (tables ZZUSQLM and ZZUSQLD) into oZZQLite.</summary>
    public class ZZSQLStatement
    {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        /// <summary>Rows at most; 0 is no limit.</summary>
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; private set; }

        public void Process(string usqlCode)
        {
            oZZQLite = new ZZQLite(Trans, Restrict);
            foreach (VContexts head in Trans.Rows("SELECT FROM_CLAUSE, ORDER_CLAUSE FROM ZZUSQLM WHERE USQL_CODE = @0", usqlCode))
            {
                oZZQLite.From = head.getValue("FROM_CLAUSE");
                oZZQLite.Order = head.getValue("ORDER_CLAUSE");
            }
            foreach (VContexts column in Trans.Rows("SELECT NAME, TABLE_NAME, COLUMN_NAME FROM ZZUSQLD WHERE USQL_CODE = @0 ORDER BY ORDINAL", usqlCode))
            {
                oZZQLite.AttributeMappings.Add(new AttributeMapping
                {
                    Name = column.getValue("NAME"),
                    TableName = column.getValue("TABLE_NAME"),
                    ColumnName = column.getValue("COLUMN_NAME")
                });
            }
        }
    }

    /// <summary>A stored query being built; its values go to SQLite as parameters of its StreamContext.</summary>
    public class ZZQLite
    {
        private readonly StreamContext _Trans;
        private readonly int _Restrict;
        private readonly List<string> _Where = new List<string>();
        internal string From = "";
        internal string Order = "";

        internal ZZQLite(StreamContext trans, int restrict)
        {
            _Trans = trans;
            _Restrict = restrict;
        }

        public readonly List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public string SQLStatement { get; private set; }

        /// <summary>
        /// Mode "": the column holds value. Mode "ZZLOOKUP_ANY_COLUMN": any of the ";"-separated
        /// columns holds it. Nothing for an empty column or value, or a name not in the query.
        /// </summary>
        public void AddXWhereClause(string mode, string columns, string value)
        {
            if (Util.Util.IsNullOrEmpty(columns) || Util.Util.IsNullOrEmpty(value)) return;
            string[] names = mode == "ZZLOOKUP_ANY_COLUMN" ? columns.Split(';') : new[] { columns };
            List<string> terms = names.Select(Column).Where(c => c != null)
                .Select(c => c + " LIKE " + _Trans.AddParameter("%" + value + "%")).ToList();
            if (terms.Count > 0) _Where.Add("(" + string.Join(" OR ", terms) + ")");
        }

        internal void AddEquals(string table, string column, string value)
        {
            string name = Column(table + "." + column);
            if (name != null) _Where.Add(name + " = " + _Trans.AddParameter(value));
        }

        public void Make()
        {
            SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(m => m.TableName + "." + m.ColumnName + " AS " + m.Name))
                + " FROM " + From
                + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where) : "")
                + (Order != "" ? " ORDER BY " + Order : "")
                + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
        }

        private string Column(string name)
        {
            AttributeMapping m = AttributeMappings.FirstOrDefault(a => string.Equals(name, a.TableName + "." + a.ColumnName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, a.ColumnName, StringComparison.OrdinalIgnoreCase));
            return m == null ? null : m.TableName + "." + m.ColumnName;
        }
    }

    public class ZZCOLUMN
    {
        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT { get; private set; }

        /// <summary>Sets PK_COLUMN_BIT: the column is part of the table's key.</summary>
        public void getDefault(string table, string column)
        {
            PK_COLUMN_BIT = Trans.Keys(table).Contains(column);
        }
    }
}
