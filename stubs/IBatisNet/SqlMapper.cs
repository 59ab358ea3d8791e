// Stand-in for iBATIS.NET's SqlMapper: runs a named statement, binding each #Name# placeholder from the
// parameter object (a property, a dictionary key, or the value itself for a plain int or string;
// null where the object has no such property).
// A connection is opened per statement, so it enlists in an ambient TransactionScope.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Dapper;
using IBatisNet.DataMapper.SessionStore;
using Npgsql;

namespace IBatisNet.DataMapper
{
    public class SqlMapper : ISqlMapper
    {
        private readonly string connectionString;
        private readonly IDictionary<string, string> statements;

        public SqlMapper(string id, string connectionString, IDictionary<string, string> statements)
        {
            Id = id;
            this.connectionString = connectionString;
            this.statements = statements;
        }

        public string Id { get; private set; }

        /// <summary>
        /// The session store is only held here and is never used, so no statement runs in an iBATIS
        /// session or its transaction, unlike iBATIS.NET, where the store holds the open session
        /// that statements use.
        /// </summary>
        public ISessionStore SessionStore { get; set; }

        public object Insert(string statementName, object parameterObject)
        {
            // Returns the first column of the first row as an Int32, where iBATIS.NET returns the
            // value produced by the statement's selectKey.
            object id = Run(statementName, parameterObject, (connection, sql, parameters) => connection.ExecuteScalar(sql, parameters));
            return id == null || id is DBNull ? null : (object)Convert.ToInt32(id);
        }

        public int Update(string statementName, object parameterObject)
        {
            return Run(statementName, parameterObject, (connection, sql, parameters) => connection.Execute(sql, parameters));
        }

        public int Delete(string statementName, object parameterObject)
        {
            return Update(statementName, parameterObject);
        }

        public T QueryForObject<T>(string statementName, object parameterObject)
        {
            // Takes the first row and ignores the rest, where iBATIS.NET throws when a query for
            // one object finds more than one row.
            return Run(statementName, parameterObject, (connection, sql, parameters) => connection.QueryFirstOrDefault<T>(sql, parameters));
        }

        public IList<T> QueryForList<T>(string statementName, object parameterObject)
        {
            // Rows map to T by Dapper's column-name matching, and no resultMap or resultClass is
            // read.
            return Run(statementName, parameterObject, (connection, sql, parameters) => (IList<T>)connection.Query<T>(sql, parameters).ToList());
        }

        /// <summary>Binds the named statement and runs it on a connection of its own.</summary>
        private TResult Run<TResult>(string statementName, object parameterObject, Func<NpgsqlConnection, string, DynamicParameters, TResult> run)
        {
            DynamicParameters parameters;
            string sql = Bind(statementName, parameterObject, out parameters);
            using (var connection = new NpgsqlConnection(connectionString))
            {
                return run(connection, sql, parameters);
            }
        }

        private string Bind(string statementName, object parameterObject, out DynamicParameters parameters)
        {
            string sql;
            if (!statements.TryGetValue(statementName, out sql))
            {
                throw new ArgumentException("No statement named " + statementName);
            }

            var bound = new DynamicParameters();
            var names = new Dictionary<string, string>();
            string text = Regex.Replace(sql, @"#(\w+)#", match =>
            {
                string key = match.Groups[1].Value;
                string name;
                if (!names.TryGetValue(key, out name))
                {
                    name = "p" + names.Count;
                    names[key] = name;
                    Type type;
                    object value = Resolve(parameterObject, key, out type);
                    bound.Add(name, value, DbTypeOf(ref value, type));
                }
                return "@" + name;
            });
            parameters = bound;
            return text;
        }

        private static object Resolve(object parameterObject, string key, out Type type)
        {
            type = typeof(string);
            if (parameterObject == null)
            {
                return null;
            }

            var dictionary = parameterObject as IDictionary;
            if (dictionary != null)
            {
                object value = dictionary.Contains(key) ? dictionary[key] : null;
                if (value != null) type = value.GetType();
                return value;
            }

            Type objectType = parameterObject.GetType();
            if (objectType == typeof(string) || objectType.IsPrimitive || objectType.IsEnum || objectType == typeof(decimal) || objectType == typeof(DateTime))
            {
                type = objectType;
                return parameterObject;
            }

            PropertyInfo property = objectType.GetProperty(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null)
            {
                return null;
            }
            type = property.PropertyType;
            return property.GetValue(parameterObject, null);
        }

        private static DbType DbTypeOf(ref object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
            {
                value = value == null ? null : (object)Convert.ToInt32(value);
                return DbType.Int32;
            }
            if (type == typeof(int)) return DbType.Int32;
            if (type == typeof(long)) return DbType.Int64;
            if (type == typeof(bool)) return DbType.Boolean;
            if (type == typeof(decimal)) return DbType.Decimal;
            if (type == typeof(double)) return DbType.Double;
            if (type == typeof(DateTime)) return DbType.DateTime2;
            if (value != null && type != typeof(string)) value = value.ToString();
            return DbType.String;
        }
    }
}
