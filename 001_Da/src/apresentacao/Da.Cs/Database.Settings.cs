// The settings functions of Database that its callers use: the connection strings of the two SQLite databases, and the global and per-dataset settings stored in the
// main database's `settings` and `dataset_settings` tables (see the migrations in Database.cs).
namespace Da;

using System;
using Dapper;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Core;

public static partial class Database
{
    /// the connection strings of the main (settings) database at sdaDir and of the cache database at cacheDir
    public static Types.ConnectionStrings getConnectionStrings(string sdaDir, string cacheDir) =>
        new Types.ConnectionStrings(
            new SqliteConnectionStringBuilder { DataSource = sdaDir }.ToString(),
            new SqliteConnectionStringBuilder { DataSource = cacheDir }.ToString());

    static FSharpValueOption<string> tryReadSetting(Types.DatabaseMetadata metadata, string sql, object args)
    {
        try {
            using var conn = new SqliteConnection(metadata.connStrings.main);
            string value = conn.QueryFirstOrDefault<string>(sql, args);
            return value == null ? FSharpValueOption<string>.ValueNone : FSharpValueOption<string>.NewValueSome(value);
        }
        catch (Exception exn) {
            Framework.Log.Error(exn, "reading setting {args} failed", args);
            return FSharpValueOption<string>.ValueNone;
        }
    }

    static bool tryWriteSetting(Types.DatabaseMetadata metadata, string sql, object args)
    {
        try {
            using var conn = new SqliteConnection(metadata.connStrings.main);
            return conn.Execute(sql, args) == 1;
        }
        catch (Exception exn) {
            Framework.Log.Error(exn, "writing setting {args} failed", args);
            return false;
        }
    }

    /// the value of the global setting, or none if it was never written
    public static FSharpValueOption<string> tryReadGlobalSetting(Types.DatabaseMetadata metadata, string name) =>
        tryReadSetting(metadata, "SELECT value FROM settings WHERE name = @name", new { name });

    /// writes the global setting, replacing its former value; false if the database could not be written
    public static bool tryWriteGlobalSetting(Types.DatabaseMetadata metadata, string name, string value) =>
        tryWriteSetting(metadata, "INSERT INTO settings(name, value) VALUES(@name, @value) ON CONFLICT(name) DO UPDATE SET value = excluded.value", new { name, value });

    /// the value of the dataset's setting, or none if it was never written
    public static FSharpValueOption<string> tryReadDatasetSetting(Types.DatabaseMetadata metadata, Guid datasetId, string name) =>
        tryReadSetting(metadata, "SELECT value FROM dataset_settings WHERE dataset_id = @dataset_id AND name = @name", new { dataset_id = datasetId.ToString(), name });

    /// writes the dataset's setting, replacing its former value; false if the database could not be written
    public static bool tryWriteDatasetSetting(Types.DatabaseMetadata metadata, Guid datasetId, string name, string value) =>
        tryWriteSetting(metadata, "INSERT INTO dataset_settings(dataset_id, name, value) VALUES(@dataset_id, @name, @value) ON CONFLICT(dataset_id, name) DO UPDATE SET value = excluded.value", new { dataset_id = datasetId.ToString(), name, value });

    /// The parsed schedule of a snapshot kept in the parsed-schedule cache folder under its cache id. No code of the
    /// program writes that cache (it holds no format for a parsed schedule), so a snapshot is always parsed again.
    public static FSharpValueOption<Drarotro.XerParser.Output> tryReadCachedParsedSchedule(Types.DatabaseMetadata database,
        Drarotro.ProjectInfo projectInfo, Guid cacheId) =>
        FSharpValueOption<Drarotro.XerParser.Output>.ValueNone;
}
