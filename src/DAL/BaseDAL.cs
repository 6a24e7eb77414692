/*
 * Reads one row from the table named after the model type, filtered by caller-supplied WHERE text.
 * Each column is copied into the public instance property whose name matches it, ignoring case.
 */
using System.Reflection;
using Npgsql;
using NewMem.utility;

namespace NewMem.DAL
{
    /// <summary>
    /// 按条件读取表T(表名同模型类名)的一行,列按名称填入模型属性
    /// </summary>
    public class BaseDAL<T> where T : class, new()
    {
        public T FindByCondition(string condition)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Commons.App("DBConnection")))
            using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT * FROM " + typeof(T).Name + " WHERE " + condition, conn))
            {
                conn.Open();
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    // Only the first row is read, and a query that matches no row gives null.
                    if (!reader.Read())
                    {
                        return null;
                    }
                    T model = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        PropertyInfo prop = typeof(T).GetProperty(reader.GetName(i), BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                        // Columns with no matching property, and NULL values, are skipped, so
                        // those properties keep their defaults.
                        if (prop != null && !reader.IsDBNull(i))
                        {
                            prop.SetValue(model, reader.GetValue(i));
                        }
                    }
                    return model;
                }
            }
        }
    }
}
