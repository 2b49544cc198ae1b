using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Infrastructure
{
    /// <summary>
    /// Register value conversions for the device models, and small view and text helpers.
    /// The converters never throw: a null value or a code without an entry gives "".
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// isBit false: the code indexes the table. isBit true: every set bit adds its entry, bit 0
        /// (the least significant) being index 0; the texts are joined with ",", empty entries
        /// add nothing.
        /// </summary>
        public static string ModbusValueConvter(int? v, string[] arr, bool isBit = false)
        {
            if (v == null)
                return "";
            if (isBit)
                return BitTexts(v.Value, arr.Length, i => arr[i]);
            return v >= 0 && v < arr.Length ? arr[v.Value] : "";
        }

        /// <summary>
        /// As the array form, with codes (or bit numbers) as keys.
        /// </summary>
        public static string ModbusValueConvter(int? v, Dictionary<int, string> d, bool isBit = false)
        {
            if (v == null)
                return "";
            if (isBit)
                return BitTexts(v.Value, 32, i => d.TryGetValue(i, out var s) ? s : "");
            return d.TryGetValue(v.Value, out var text) ? text : "";
        }

        /// <summary>
        /// T is a string[] or a Dictionary&lt;int, string&gt;.
        /// </summary>
        public static string ModbusValueConvter<T>(int? v, T table, bool isBit)
        {
            if (table is string[] arr)
                return ModbusValueConvter(v, arr, isBit);
            if (table is Dictionary<int, string> d)
                return ModbusValueConvter(v, d, isBit);
            return "";
        }

        /// <summary>
        /// A bit field given as hex digits, upper word first ("00018000" is bit 16 and bit 15);
        /// bit 0 is index 0, as in the int form.
        /// </summary>
        public static string ModbusValueConvter(string hex, string[] arr)
        {
            if (string.IsNullOrEmpty(hex))
                return "";
            return BitTexts(Convert.ToInt64(hex, 16), Math.Min(hex.Length * 4, arr.Length), i => arr[i]);
        }

        public static string SelectToShow(int? v, string[] arr)
        {
            return ModbusValueConvter(v, arr);
        }

        public static string SelectToShow(int? v, Dictionary<int, string> d)
        {
            return ModbusValueConvter(v, d);
        }

        /// <summary>
        /// The code as decimal text; text that is no number gives "".
        /// </summary>
        public static string SelectToShow(string v, string[] arr)
        {
            return int.TryParse(v, out var code) ? ModbusValueConvter(code, arr) : "";
        }

        /// <summary>
        /// The low count bytes of the value as characters, high byte first: 0x4142 gives "AB".
        /// </summary>
        public static string IntToAscii(int? v, int count = 2)
        {
            if (v == null)
                return "";
            var sb = new StringBuilder();
            for (int i = count - 1; i >= 0; i--)
            {
                sb.Append((char)((v.Value >> (8 * i)) & 0xFF));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The low width bits, most significant first, padded with '0': (5, 8) gives "00000101".
        /// A negative short keeps its 16-bit pattern.
        /// </summary>
        public static string DecimalToBinary(int v, int width)
        {
            long bits = width < 32 ? v & ((1L << width) - 1) : v;
            return Convert.ToString(bits, 2).PadLeft(width, '0');
        }

        /// <summary>
        /// A point before the last n digits: ("101", 2) gives "1.01"; shorter text is left as it is.
        /// </summary>
        public static string FormatEdition(string v, int n)
        {
            if (v == null)
                return "";
            return v.Length > n ? v.Insert(v.Length - n, ".") : v;
        }

        /// <summary>
        /// Joins the non-empty parts.
        /// </summary>
        public static string CombineString(string[] parts, string sep)
        {
            return string.Join(sep, parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        /// <summary>
        /// The messages of the exception and of its inner exceptions, one a line, outermost first.
        /// </summary>
        public static string GetInnerExcepetionInfo(Exception e)
        {
            var messages = new List<string>();
            for (var ex = e; ex != null; ex = ex.InnerException)
            {
                messages.Add(ex.Message);
            }
            return string.Join(Environment.NewLine, messages);
        }

        /// <summary>
        /// A new object of the same type with the values of every public settable property.
        /// The copy is shallow: referenced objects are shared.
        /// </summary>
        public static T Copy<T>(T src)
        {
            var type = src.GetType();
            var copy = (T)Activator.CreateInstance(type);
            foreach (var prop in type.GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                prop.SetValue(copy, prop.GetValue(src));
            }
            return copy;
        }

        /// <summary>
        /// One text column per stored property of t (see RecordProperties), headed by its Display
        /// name and formatted by its DisplayFormat. rowCountable numbers the rows in the row header.
        /// </summary>
        public static void DataGridColumnGenerate(Type t, DataGrid grid, bool rowCountable)
        {
            grid.AutoGenerateColumns = false;
            grid.Columns.Clear();
            foreach (var prop in RecordProperties(t))
            {
                var binding = new Binding(prop.Name)
                {
                    StringFormat = prop.GetCustomAttribute<DisplayFormatAttribute>()?.DataFormatString
                };
                grid.Columns.Add(new DataGridTextColumn { Header = HeaderOf(prop), Binding = binding });
            }

            grid.LoadingRow -= NumberRow;
            if (rowCountable)
            {
                grid.LoadingRow += NumberRow;
                grid.HeadersVisibility = DataGridHeadersVisibility.All;
            }
            else
            {
                grid.HeadersVisibility = DataGridHeadersVisibility.Column;
            }
        }

        /// <summary>
        /// The Source of every dictionary, looking inside merged dictionaries too (the application
        /// wraps its theme dictionaries in one dictionary without a Source).
        /// </summary>
        public static IEnumerable<string> GetResourcUri(Collection<ResourceDictionary> dicts)
        {
            foreach (var dict in dicts)
            {
                if (dict.Source != null)
                    yield return dict.Source.OriginalString;
                foreach (var uri in GetResourcUri(dict.MergedDictionaries))
                    yield return uri;
            }
        }

        public static ResourceDictionary ConvertStringToResourceDictionary(string uri)
        {
            return new ResourceDictionary { Source = new Uri(uri, UriKind.RelativeOrAbsolute) };
        }

        /// <summary>
        /// The properties a record stores: public, readable and settable, not [NotMapped].
        /// </summary>
        internal static IEnumerable<PropertyInfo> RecordProperties(Type t)
        {
            return t.GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                                                && p.GetCustomAttribute<NotMappedAttribute>() == null);
        }

        internal static string HeaderOf(PropertyInfo prop)
        {
            return prop.GetCustomAttribute<DisplayAttribute>()?.Name ?? prop.Name;
        }

        private static void NumberRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private static string BitTexts(long v, int bits, Func<int, string> text)
        {
            var texts = new List<string>();
            for (int i = 0; i < bits && i < 64; i++)
            {
                if (((v >> i) & 1) == 1 && !string.IsNullOrEmpty(text(i)))
                    texts.Add(text(i));
            }
            return string.Join(",", texts);
        }
    }
}
