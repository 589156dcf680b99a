// Stands in for the framework's data layer (Dot.StreamObject), which this project does not have.
// Entities map to SQLite tables through their AttributeMapping properties; keys come from the schema.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Ixlelin.Framework.Util;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    public class EntityObject
    {
        public bool Verified { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string Name { get; set; }
        public string TableName { get; set; }
        public string ColumnName { get; set; }
    }

    public class LogisticException : Exception
    {
        public LogisticException(string name, string logistic, string refx)
            : base(name + " " + logistic + " " + refx)
        {
            Name = name;
            Logistic = logistic;
            Refx = refx;
        }

        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }
    }

    /// <summary>
    /// One SQLite database. A writeable context works in one transaction on one connection until
    /// Close; any other context opens a connection for each call and closes it again.
    /// </summary>
    public class StreamContext
    {
        private readonly string _DbName;
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;
        private bool _Writeable;
        internal readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public StreamContext(string dbName)
        {
            _DbName = dbName;
        }

        public bool Writeable
        {
            get { return _Writeable; }
            set
            {
                _Writeable = value;
                if (value && _Connection == null)
                {
                    _Connection = Connect();
                    _Transaction = _Connection.BeginTransaction();
                }
            }
        }

        public void Commit()
        {
            _Transaction.Commit();
            _Transaction = _Connection.BeginTransaction();
        }

        public void RollBack()
        {
            _Transaction.Rollback();
            _Transaction = _Connection.BeginTransaction();
        }

        public void Close()
        {
            if (_Connection == null) return;
            _Transaction.Rollback();
            _Connection.Close();
            _Connection = null;
            _Transaction = null;
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
        {
            string table = TableOf(criteria.EntityType);
            List<string> columns = Columns(table);
            var parameters = new Dictionary<string, object>();
            string sql = "SELECT * FROM " + table;
            string where = criteria.Root.ToSql(columns, parameters);
            if (where != "") sql += " WHERE " + where;
            List<string> orders = criteria.Orders
                .Where(o => Resolve(o.Key, columns) != null)
                .Select(o => Resolve(o.Key, columns) + (o.Value ? " ASC" : " DESC")).ToList();
            if (orders.Count > 0) sql += " ORDER BY " + string.Join(", ", orders);
            if (criteria.Top > 0) sql += " LIMIT " + criteria.Top;
            return Query(sql, parameters, 0).Rows.Cast<DataRow>()
                .Select(row => Fill((EntityObject)Activator.CreateInstance(criteria.EntityType), row)).ToList();
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
        {
            return RetrieveEntitys(criteria).Cast<T>().ToList();
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
        {
            return RetrieveEntitys(criteria).FirstOrDefault();
        }

        public void RetrieveEntity(EntityObject entity)
        {
            string table = TableOf(entity.GetType());
            var parameters = new Dictionary<string, object>();
            DataTable rows = Query("SELECT * FROM " + table + " WHERE " + KeyClause(entity, table, parameters) + " LIMIT 1", parameters, 0);
            if (rows.Rows.Count > 0) Fill(entity, rows.Rows[0]);
        }

        public void SaveChanges(EntityObject entity)
        {
            string table = TableOf(entity.GetType());
            List<string> columns = Columns(table);
            var parameters = new Dictionary<string, object>();
            foreach (var m in Mappings(entity.GetType()).Where(m => m.Value.TableName == table && columns.Contains(m.Value.ColumnName)))
            {
                parameters["@" + m.Value.ColumnName] = ToDb(m.Key.GetValue(entity, null));
            }
            List<string> names = parameters.Keys.Select(k => k.Substring(1)).ToList();
            if (entity.Verified)
            {
                Execute("UPDATE " + table + " SET " + string.Join(", ", names.Select(c => c + " = @" + c))
                    + " WHERE " + KeyClause(entity, table, parameters), parameters);
            }
            else
            {
                Execute("INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES ("
                    + string.Join(", ", names.Select(c => "@" + c)) + ")", parameters);
            }
            entity.Verified = true;
        }

        public void DeleteEntity(EntityObject entity)
        {
            string table = TableOf(entity.GetType());
            var parameters = new Dictionary<string, object>();
            Execute("DELETE FROM " + table + " WHERE " + KeyClause(entity, table, parameters), parameters);
        }

        /// <summary>The rows of a query, read whole; no reader or connection stays open.</summary>
        internal DataTable Query(string sql, IDictionary<string, object> parameters, int top)
        {
            SqliteConnection connection = _Connection ?? Connect();
            try
            {
                using (SqliteCommand command = Command(connection, sql, parameters))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    var table = new DataTable();
                    for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), typeof(object));
                    while ((top <= 0 || table.Rows.Count < top) && reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                    return table;
                }
            }
            finally
            {
                if (connection != _Connection) connection.Close();
            }
        }

        internal int Execute(string sql, IDictionary<string, object> parameters)
        {
            SqliteConnection connection = _Connection ?? Connect();
            try
            {
                using (SqliteCommand command = Command(connection, sql, parameters)) return command.ExecuteNonQuery();
            }
            finally
            {
                if (connection != _Connection) connection.Close();
            }
        }

        /// <summary>Adds a value that a statement built elsewhere will name; gives its name.</summary>
        internal string AddParameter(object value)
        {
            string name = "@q" + Parameters.Count;
            Parameters[name] = value;
            return name;
        }

        /// <summary>The rows of a query whose values are named @0, @1, ... in the text.</summary>
        internal List<VContexts> Rows(string sql, params object[] values)
        {
            var parameters = new Dictionary<string, object>();
            for (int i = 0; i < values.Length; i++) parameters["@" + i] = values[i];
            var rows = new List<VContexts>();
            foreach (DataRow row in Query(sql, parameters, 0).Rows)
            {
                var context = new VContexts();
                foreach (DataColumn column in row.Table.Columns) context[column.ColumnName] = Convert.ToString(row[column], CultureInfo.InvariantCulture);
                rows.Add(context);
            }
            return rows;
        }

        /// <summary>The columns of a table, in order; none for a name that is not a table.</summary>
        internal List<string> Columns(string table)
        {
            return TableInfo(table).Select(r => (string)r["name"]).ToList();
        }

        internal List<string> Keys(string table)
        {
            return TableInfo(table).Where(r => Convert.ToInt32(r["pk"]) > 0).Select(r => (string)r["name"]).ToList();
        }

        /// <summary>The column of the list that a name, plain or table-qualified, stands for; else null.</summary>
        internal static string Resolve(string name, IEnumerable<string> columns)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string column = name.Substring(name.LastIndexOf('.') + 1);
            return columns.FirstOrDefault(c => string.Equals(c, column, StringComparison.OrdinalIgnoreCase));
        }

        internal static object ToDb(object value)
        {
            if (value is DateTime)
            {
                var date = (DateTime)value;
                return date == DateTime.MinValue ? "" : date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (value is decimal) return (double)(decimal)value;
            return value ?? "";
        }

        private List<DataRow> TableInfo(string table)
        {
            if (!Regex.IsMatch(table ?? "", "^[A-Za-z0-9_]+$")) return new List<DataRow>();
            return Query("PRAGMA table_info(" + table + ")", null, 0).Rows.Cast<DataRow>().ToList();
        }

        private string KeyClause(EntityObject entity, string table, IDictionary<string, object> parameters)
        {
            var terms = new List<string>();
            foreach (string key in Keys(table))
            {
                var m = Mappings(entity.GetType()).First(p => p.Value.TableName == table && p.Value.ColumnName == key);
                parameters["@k_" + key] = ToDb(m.Key.GetValue(entity, null));
                terms.Add(key + " = @k_" + key);
            }
            return string.Join(" AND ", terms);
        }

        private static EntityObject Fill(EntityObject entity, DataRow row)
        {
            foreach (var m in Mappings(entity.GetType()))
            {
                if (!row.Table.Columns.Contains(m.Value.ColumnName)) continue;
                object value = row[m.Value.ColumnName];
                Type type = m.Key.PropertyType;
                if (value is DBNull) continue;
                if (type == typeof(DateTime))
                {
                    DateTime date;
                    value = DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MinValue;
                }
                m.Key.SetValue(entity, Convert.ChangeType(value, type, CultureInfo.InvariantCulture), null);
            }
            entity.Verified = true;
            return entity;
        }

        private static List<KeyValuePair<PropertyInfo, AttributeMapping>> Mappings(Type type)
        {
            return type.GetProperties()
                .Select(p => new KeyValuePair<PropertyInfo, AttributeMapping>(p, (AttributeMapping)Attribute.GetCustomAttribute(p, typeof(AttributeMapping))))
                .Where(m => m.Value != null).ToList();
        }

        private static string TableOf(Type type)
        {
            return Mappings(type)[0].Value.TableName;
        }

        private SqliteConnection Connect()
        {
            var connection = new SqliteConnection("Data Source=" + _DbName + ";Version=3;Default Timeout=10");
            connection.Open();
            return connection;
        }

        private SqliteCommand Command(SqliteConnection connection, string sql, IDictionary<string, object> parameters)
        {
            var command = new SqliteCommand(sql, connection);
            if (connection == _Connection) command.Transaction = _Transaction;
            foreach (string name in Regex.Matches(sql, @"@\w+").Cast<Match>().Select(m => m.Value).Distinct())
            {
                if (parameters != null && parameters.ContainsKey(name)) command.Parameters.AddWithValue(name, ToDb(parameters[name]));
            }
            return command;
        }
    }

    public class CriteriaRetrieve
    {
        internal readonly Type EntityType;
        internal readonly Condition Root = new Condition();
        internal readonly List<KeyValuePair<string, bool>> Orders = new List<KeyValuePair<string, bool>>();

        public CriteriaRetrieve(Type entityType)
        {
            EntityType = entityType;
        }

        /// <summary>Rows at most; 0 is no limit.</summary>
        public int Top { get; set; }

        public Condition NewCondition()
        {
            return Root;
        }

        public void OrderBy(string column, bool asc)
        {
            Orders.Add(new KeyValuePair<string, bool>(column, asc));
        }
    }

    /// <summary>
    /// Terms ANDed together; the children ORed together as one more term. A column that is not one
    /// of the table's, and a child with no terms, add nothing.
    /// </summary>
    public class Condition
    {
        private readonly List<KeyValuePair<string[], object>> _Terms = new List<KeyValuePair<string[], object>>();
        private readonly List<Condition> _Children = new List<Condition>();

        public void Equals(string column, object value)
        {
            Add(column, "=", value);
        }

        public void GreaterThan(string column, object value)
        {
            Add(column, ">", value);
        }

        public void LessThan(string column, object value)
        {
            Add(column, "<", value);
        }

        /// <summary>The column holds the text.</summary>
        public void Expression(string column, string text)
        {
            Add(column, "LIKE", "%" + text + "%");
        }

        public Condition NewCondition()
        {
            var child = new Condition();
            _Children.Add(child);
            return child;
        }

        internal string ToSql(ICollection<string> columns, IDictionary<string, object> parameters)
        {
            var parts = new List<string>();
            foreach (var term in _Terms)
            {
                string column = StreamContext.Resolve(term.Key[0], columns);
                if (column == null) continue;
                string name = "@p" + parameters.Count;
                parameters[name] = term.Value;
                parts.Add(column + " " + term.Key[1] + " " + name);
            }
            List<string> children = _Children.Select(c => c.ToSql(columns, parameters)).Where(s => s != "").ToList();
            if (children.Count > 0) parts.Add(string.Join(" OR ", children.Select(c => "(" + c + ")")));
            return string.Join(" AND ", parts.Select(p => "(" + p + ")"));
        }

        private void Add(string column, string op, object value)
        {
            _Terms.Add(new KeyValuePair<string[], object>(new[] { column, op }, value));
        }
    }

    /// <summary>Runs CommandText with the parameters held by its context and keeps up to Top rows.</summary>
    public class QueryRows
    {
        private readonly StreamContext _Trans;
        private DataTable _Rows;
        private int _Index;

        public QueryRows(StreamContext trans)
        {
            _Trans = trans;
        }

        public string CommandText { get; set; }
        public int Top { get; set; }

        public void Open()
        {
            _Rows = _Trans.Query(CommandText, _Trans.Parameters, Top);
            _Index = 0;
        }

        public bool EOF
        {
            get { return _Index >= _Rows.Rows.Count; }
        }

        public object this[int column]
        {
            get { return _Rows.Rows[_Index][column]; }
        }

        public void MoveNext()
        {
            _Index++;
        }

        public void Close()
        {
            _Rows.Clear();
        }
    }

    /// <summary>A grid of result rows: one column per declared mapping, and PK_DATA.</summary>
    public class Wxf : DataTable
    {
        private DataRow _Row;

        public void XDeclareStart()
        {
            Reset();
        }

        public void XDeclare(AttributeMapping objAttributeMapping)
        {
            Columns.Add(objAttributeMapping.Name, typeof(object));
        }

        public void XDeclareFinal()
        {
            Columns.Add("PK_DATA", typeof(string));
        }

        public void AddNew()
        {
            _Row = NewRow();
        }

        public object this[string name]
        {
            get { return _Row[name]; }
            set { _Row[name] = value ?? DBNull.Value; }
        }

        public string PK_DATA
        {
            get { return _Row["PK_DATA"] as string; }
            set { _Row["PK_DATA"] = value; }
        }

        public void Update()
        {
            if (_Row.RowState == DataRowState.Detached) Rows.Add(_Row);
        }
    }
}
