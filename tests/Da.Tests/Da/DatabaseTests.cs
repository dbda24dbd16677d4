using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Da.Tests.Da
{
    public class DatabaseTests
    {
        [Fact]
        public void CreatesBothDatabasesAndStoresSettings()
        {
            // A fresh folder per run, so parallel or repeated runs never share database files.
            string dir = Path.Combine(Path.GetTempPath(), "da-db-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                var metadata = new Types.DatabaseMetadata(
                    Database.getConnectionStrings(Path.Combine(dir, "sda"), Path.Combine(dir, "cache")),
                    Path.Combine(dir, "ps"), Path.Combine(dir, "sim"));

                Assert.True(Database.createOrUpdateDatabases(metadata).IsOk);
                // A second call on databases that already exist must also succeed.
                Assert.True(Database.createOrUpdateDatabases(metadata).IsOk);
                Assert.True(File.Exists(Path.Combine(dir, "sda")));
                Assert.True(File.Exists(Path.Combine(dir, "cache")));

                var dataset = Guid.NewGuid();
                // Two writes to one key: the second replaces the first, so the read below gets "V1
                // 3,d,d".
                Assert.True(Database.tryWriteGlobalSetting(metadata, "gantt columns", "V1 4,d,d"));
                Assert.True(Database.tryWriteGlobalSetting(metadata, "gantt columns", "V1 3,d,d"));
                Assert.True(Database.tryWriteDatasetSetting(metadata, dataset, "create synthetic actuals", "true"));

                Assert.Equal("V1 3,d,d", Database.tryReadGlobalSetting(metadata, "gantt columns").Value);
                Assert.Equal("true", Database.tryReadDatasetSetting(metadata, dataset, "create synthetic actuals").Value);
                // A dataset setting is not visible as a global one under the same key.
                Assert.True(Database.tryReadGlobalSetting(metadata, "create synthetic actuals").IsNone);
                // A dataset setting is not visible from another dataset.
                Assert.True(Database.tryReadDatasetSetting(metadata, Guid.NewGuid(), "create synthetic actuals").IsNone);
            }
            finally
            {
                // Pooled SQLite connections keep the files open, and the delete below would fail
                // on them.
                SqliteConnection.ClearAllPools();
                Directory.Delete(dir, true);
            }
        }
    }
}
