// Stands in for Mono.Data.Sqlite: thin wrappers handing on to Microsoft.Data.Sqlite (stand-in; see README).
using System;

namespace Mono.Data.Sqlite
{
    /// <summary>A connection; accepts Mono's "URI=file:path" form as well as "Data Source=path".</summary>
    public class SqliteConnection : IDisposable
    {
        internal readonly Microsoft.Data.Sqlite.SqliteConnection Inner;

        public SqliteConnection(string connectionString)
        {
            Inner = new Microsoft.Data.Sqlite.SqliteConnection(Translate(connectionString));
        }

        /// <summary>Turns "URI=file:path;..." into "Data Source=path;..."; other keys pass through.</summary>
        static string Translate(string connectionString)
        {
            string[] parts = (connectionString ?? string.Empty).Split(';');
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                if (part.StartsWith("URI=", StringComparison.OrdinalIgnoreCase))
                {
                    string path = part.Substring(4);
                    if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                    {
                        path = path.Substring(5);
                    }
                    parts[i] = "Data Source=" + path;
                }
            }
            // Keys other than URI go on to Microsoft.Data.Sqlite unchanged. It throws on keywords
            // it doesn't know, such as Mono's "Version=3", which Mono itself accepts.
            return string.Join(";", parts);
        }

        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }
    }

    /// <summary>A command on a connection; its parameters are bound by name.</summary>
    public class SqliteCommand : IDisposable
    {
        readonly Microsoft.Data.Sqlite.SqliteCommand inner;
        SqliteConnection connection;

        public SqliteCommand() : this(null, null) { }

        public SqliteCommand(string commandText) : this(commandText, null) { }

        public SqliteCommand(string commandText, SqliteConnection connection)
        {
            inner = new Microsoft.Data.Sqlite.SqliteCommand(commandText);
            Parameters = new SqliteParameterCollection(inner.Parameters);
            Connection = connection;
        }

        public string CommandText
        {
            get { return inner.CommandText; }
            set { inner.CommandText = value; }
        }

        public SqliteConnection Connection
        {
            get { return connection; }
            set { connection = value; inner.Connection = value != null ? value.Inner : null; }
        }

        public SqliteParameterCollection Parameters { get; private set; }

        public SqliteDataReader ExecuteReader() { return new SqliteDataReader(inner.ExecuteReader()); }
        public int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public object ExecuteScalar() { return inner.ExecuteScalar(); }
        public void Dispose() { inner.Dispose(); }
    }

    /// <summary>The command's parameters.</summary>
    public class SqliteParameterCollection
    {
        readonly Microsoft.Data.Sqlite.SqliteParameterCollection inner;

        internal SqliteParameterCollection(Microsoft.Data.Sqlite.SqliteParameterCollection inner)
        {
            this.inner = inner;
        }

        public SqliteParameter AddWithValue(string parameterName, object value)
        {
            return new SqliteParameter(inner.AddWithValue(parameterName, value ?? DBNull.Value));
        }

    }

    /// <summary>One bound parameter.</summary>
    public class SqliteParameter
    {
        readonly Microsoft.Data.Sqlite.SqliteParameter inner;

        internal SqliteParameter(Microsoft.Data.Sqlite.SqliteParameter inner)
        {
            this.inner = inner;
        }

        public object Value
        {
            get { return inner.Value; }
            set { inner.Value = value; }
        }
    }

    /// <summary>A forward-only reader over a query's rows; columns by ordinal.</summary>
    public class SqliteDataReader : IDisposable
    {
        readonly Microsoft.Data.Sqlite.SqliteDataReader inner;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public bool Read() { return inner.Read(); }
        public int FieldCount { get { return inner.FieldCount; } }
        public int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public string GetString(int ordinal) { return inner.GetString(ordinal); }
        public object GetValue(int ordinal) { return inner.GetValue(ordinal); }
        public bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public void Close() { inner.Close(); }
        public void Dispose() { inner.Dispose(); }
    }
}
