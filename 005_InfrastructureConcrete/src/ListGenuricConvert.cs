using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Infrastructure
{
    public static class ListGenuricConvert
    {
        /// <summary>
        /// One column per stored property (named after it, captioned with its Display name) and
        /// one row per item. The first item's type gives the columns, so a List&lt;object&gt;
        /// of records works too.
        /// </summary>
        public static DataTable ListGenuricConvertToDataTable<T>(this List<T> list)
        {
            var type = list.Count > 0 ? list[0].GetType() : typeof(T);
            var props = Helper.RecordProperties(type).ToList();
            var table = new DataTable(type.Name);
            foreach (var prop in props)
            {
                var column = table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
                column.Caption = Helper.HeaderOf(prop);
            }
            foreach (var item in list)
            {
                table.Rows.Add(props.Select(p => p.GetValue(item) ?? DBNull.Value).ToArray());
            }
            return table;
        }
    }
}
