// Stands in for the framework's utilities (Ixlelin.Framework.Util), which this project does not have.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    public static class Util
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrEmpty(decimal value)
        {
            return value == 0;
        }
    }

    public static class ZZGeneral
    {
        public static string Base64Encoder(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>A value of the current request, query string or form; "" when absent.</summary>
        public static string XRequest(string name)
        {
            return HttpContext.Current == null ? "" : HttpContext.Current.Request[name] ?? "";
        }

        private static string _DbName;

        /// <summary>The SQLite file named by the DbName setting, from the application's folder; read once.</summary>
        public static string DbName()
        {
            return _DbName ?? (_DbName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DbName"] ?? ""));
        }
    }

    /// <summary>A plain log on standard error.</summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string file, string text)
        {
            if (IXLELIN_DEBUG_LOG) Write("DEBUG", file, text);
        }

        public static void Error(string file, object error)
        {
            Write("ERROR", file, Convert.ToString(error));
        }

        private static void Write(string level, string file, string text)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("s") + " " + level + " " + file + " " + text);
        }
    }

    public class XConvert
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public string ToString(string value)
        {
            return value ?? "";
        }

        public string ToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public string ToString(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public string ToString(DateTime value)
        {
            return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public string ToDateTimeString(DateTime value)
        {
            return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public int ToInt(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public decimal ToDecimal(string text)
        {
            decimal value;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public DateTime ToDateTime(string text)
        {
            DateTime value;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
        }
    }

    /// <summary>Splits "name=value" pairs joined by Separator, each Base64-encoded when DecodeBase64.</summary>
    public class Spliter
    {
        private readonly string _Text;
        private readonly Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string text)
        {
            _Text = text ?? "";
        }

        public char Separator { get; set; }
        public char Separatorb { get; set; }
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            foreach (string part in _Text.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                string pair = part;
                if (DecodeBase64)
                {
                    try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(part)); }
                    catch (FormatException) { continue; }
                }
                int at = pair.IndexOf(Separatorb);
                if (at > 0) _Values[pair.Substring(0, at)] = pair.Substring(at + 1);
            }
        }

        public string this[string name]
        {
            get { string value; return _Values.TryGetValue(name, out value) ? value : ""; }
        }
    }

    /// <summary>Named values; a missing name reads "".</summary>
    public class VContexts : Dictionary<string, string>
    {
        public string getValue(string name)
        {
            string value;
            return TryGetValue(name, out value) ? value ?? "" : "";
        }

        public int getInteger(string name)
        {
            int value;
            return int.TryParse(getValue(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public bool getBoolean(string name)
        {
            string value = getValue(name).ToUpperInvariant();
            return value == "YES" || value == "Y" || value == "TRUE" || value == "1";
        }
    }
}
