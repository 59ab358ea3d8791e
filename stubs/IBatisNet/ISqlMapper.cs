// Stand-in for IBatisNet.DataMapper (iBATIS.NET, not served by any registry): the members of ISqlMapper
// that the DAOs call. Statements come from the sqlMap files read by DomSqlMapBuilder and run on
// PostgreSQL through Npgsql; Dapper maps the result columns to T by name.
using System.Collections.Generic;
using IBatisNet.DataMapper.SessionStore;

namespace IBatisNet.DataMapper
{
    public interface ISqlMapper
    {
        string Id { get; }

        ISessionStore SessionStore { get; set; }

        object Insert(string statementName, object parameterObject);

        int Update(string statementName, object parameterObject);

        int Delete(string statementName, object parameterObject);

        T QueryForObject<T>(string statementName, object parameterObject);

        IList<T> QueryForList<T>(string statementName, object parameterObject);
    }
}
