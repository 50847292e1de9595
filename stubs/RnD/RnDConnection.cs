// Stand-in for the LorriVio host's database connection (the host program is not rebuilt): the
// relation view RndvIpIeAu is held in memory, and SQL runs on an in-memory SQLite database with a
// second one attached as RndSuite, where the directory tables live.
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RnD.Model.EF
{
    public class RnDConnection : IDisposable
    {
        public List<RndvIpIeAu> RndvIpIeAu { get; } = new List<RndvIpIeAu>();

        public Database Database { get; } = new Database();

        public void Dispose()
        {
            Database.Dispose();
        }
    }

    public class RndvIpIeAu
    {
        public decimal IE { get; set; }

        public decimal VERSION { get; set; }

        public string VALUE { get; set; }
    }

    public class Database : IDisposable
    {
        private readonly SqliteConnection _connection = new SqliteConnection("Data Source=:memory:");

        public Database()
        {
            _connection.Open();
            ExecuteSqlCommand("ATTACH DATABASE ':memory:' AS RndSuite");
        }

        public IEnumerable<T> SqlQuery<T>(string sql, params object[] parameters)
        {
            var result = new List<T>();
            using var command = CreateCommand(sql, parameters);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                result.Add(reader.GetFieldValue<T>(0));
            }
            return result;
        }

        public int ExecuteSqlCommand(string sql, params object[] parameters)
        {
            using var command = CreateCommand(sql, parameters);
            return command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            _connection.Dispose();
        }

        private SqliteCommand CreateCommand(string sql, object[] parameters)
        {
            var command = _connection.CreateCommand();
            command.CommandText = sql;
            foreach (DbParameter parameter in parameters)
            {
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
            }
            return command;
        }
    }
}
