/*
 * Runs the DbUp migrations for a main and a cache SQLite database and reports the outcome as an F#
 * Result, with the failing migration's exception as the error. The cache database is switched to
 * WAL journaling before its own migrations run. Two helpers take a connection and transaction from
 * the caller and stamp last_read on cached parsed schedules and simulations. Any item whose cache
 * row is not found is queued in a caller-supplied list. Each helper commits the transaction it was
 * given, so the caller must not commit it again.
 */
using System.Diagnostics;
using Convert = System.Convert;

namespace Da;

using System;
using System.Collections.Generic;
using HashDepot;
using Dapper;
using DbUp;
using DbUp.Engine;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

/// database module provides necessary functions to interact with SQLite databases.
public static partial class Database
{
    /// runs database migrations on the main and caching databases, and creates them if they don't exist
    public static FSharpResult<Unit, Exception>
        createOrUpdateDatabases(Types.DatabaseMetadata metadata)
    {
        // One stopwatch spans both migrations, so the logged time is their total.
        var sw = Stopwatch.StartNew();

        // DbUp records applied scripts by name, so on each run only scripts not yet recorded are
        // executed. Each script runs in its own transaction, so a failing script rolls back alone
        // and earlier scripts stay applied.
        var mainUpgrader = DeployChanges.To.SqliteDatabase(metadata.connStrings.main)
            .WithScripts(Main.migrations)
            .WithTransactionPerScript()
            .LogToConsole().Build();

        var mainMigration = mainUpgrader.PerformUpgrade();

        // WAL mode is stored in the database file, so setting it once through this short-lived
        // connection also affects later connections.
        using (var conn = new SqliteConnection(metadata.connStrings.cache)) {
            conn.ExecuteScalar<string>("PRAGMA journal_mode=WAL;");
        }

        var cacheUpgrader = DeployChanges.To.SqliteDatabase(metadata.connStrings.cache)
            .WithScripts(Cache.migrations)
            .WithTransactionPerScript()
            .LogToConsole().Build();

        // The cache migration runs even when the main migration has failed.
        var cacheMigration = cacheUpgrader.PerformUpgrade();
        sw.Stop();

        Framework.Log.Verbose("dbs migrated in {ms} ms", sw.ElapsedMilliseconds);

        // When both migrations fail, the main migration's error is the one returned; the cache
        // error surfaces only when main succeeded.
        if (mainMigration.Successful && cacheMigration.Successful) {
            return FSharpResult<Unit, Exception>.NewOk(default);
        }

        if (mainMigration.Successful) {
            return FSharpResult<Unit, Exception>.NewError(cacheMigration.Error);
        }

        return FSharpResult<Unit, Exception>.NewError(mainMigration.Error);
    }

    /// provides the main database migrations, which never deletes data.
    ///
    /// note: always append new migrations to the end of the lists.
    internal static class Main
    {
        /// <summary>
        /// Script names are the keys DbUp records, so renaming an applied script would make it run
        /// again.
        /// </summary>
        internal static SqlScript[] migrations { get; } = {
            new("migration1.sql", @"
CREATE TABLE settings(
    name TEXT PRIMARY KEY,
    value TEXT
);

CREATE TABLE dataset_settings(
    dataset_id TEXT NOT NULL,
    name TEXT NOT NULL,
    value TEXT,
    PRIMARY KEY(dataset_id, name)
);
"),
        };
    }

    /// provides the cache database migrations, which can delete data.
    ///
    /// note: always append new migrations to the end of the lists.
    internal static class Cache
    {
        /// <summary>
        /// Migration 2 copies parsed_schedules into a table keyed also by code_page, filling
        /// existing rows with '1252'. It then drops the old table, renames the new one and
        /// recreates both indexes.
        /// </summary>
        internal static SqlScript[] migrations { get; } = {
            // migration 1
            new("migration1.sql", @"
CREATE TABLE schedule_snapshots(
    file_size INTEGER NOT NULL,
    file_last_modified TEXT NOT NULL,
    file_checksum BLOB NOT NULL,
    project_xer_id INTEGER NOT NULL,
    snapshot_id TEXT,
    PRIMARY KEY(file_size, file_last_modified, file_checksum, project_xer_id)
);

CREATE TABLE parsed_schedules(
    snapshot_id TEXT NOT NULL,
    data_version INTEGER NOT NULL,
    data_size INTEGER NOT NULL,
    data_path TEXT NOT NULL,
    last_read TEXT,
    PRIMARY KEY(snapshot_id, data_version)
);

CREATE INDEX parsed_schedules_data_version_idx ON parsed_schedules(data_version);
CREATE INDEX parsed_schedules_last_read_idx ON parsed_schedules(last_read);

CREATE TABLE simulations(
    snapshot_before_id TEXT NOT NULL,
    snapshot_after_id TEXT NOT NULL,
    data_version INTEGER NOT NULL,
    sim_params BLOB NOT NULL,
    data_size INTEGER NOT NULL,
    data_path TEXT NOT NULL,
    last_read TEXT,
    PRIMARY KEY(snapshot_before_id, snapshot_after_id, data_version, sim_params)
);

CREATE INDEX simulations_data_version_idx ON simulations(data_version);
CREATE INDEX simulations_last_read_idx ON simulations(last_read);
"),
            // migration 2
            new("migration2.sql", @"
CREATE TABLE new_parsed_schedules(
    snapshot_id TEXT NOT NULL,
    code_page TEXT NOT NULL,
    data_version INTEGER NOT NULL,
    data_size INTEGER NOT NULL,
    data_path TEXT NOT NULL,
    last_read TEXT,
    PRIMARY KEY(snapshot_id, code_page, data_version)
);


INSERT INTO new_parsed_schedules (snapshot_id, code_page, data_version, data_size, data_path, last_read)
    SELECT snapshot_id, '1252', data_version, data_size, data_path, last_read FROM parsed_schedules;

DROP TABLE parsed_schedules;
ALTER TABLE new_parsed_schedules RENAME TO parsed_schedules;

CREATE INDEX parsed_schedules_data_version_idx ON parsed_schedules(data_version);
CREATE INDEX parsed_schedules_last_read_idx ON parsed_schedules(last_read);
"),
        };
    }

    /// <summary>
    /// Stamps each schedule's cache row with nowUtc; an update that affects zero rows means no row
    /// exists for that snapshot, code page and data version, so the schedule is queued for
    /// serialization.
    /// </summary>
    static void updateSchedulesLastRead(
        SqliteConnection conn,
        SqliteTransaction transaction,
        SnapshotOutput<Drarotro.XerParser.Output, Guid>[] schedules,
        string nowUtc,
        List<SnapshotOutput<Drarotro.XerParser.Output, Guid>> schedulesToSerialize)
    {
        const string sql = "UPDATE parsed_schedules SET last_read = @last_read WHERE snapshot_id = @snapshot_id AND code_page = @code_page AND data_version = @data_version";

        foreach (var schedule in schedules) {
            // The code page is sent as a string to match the TEXT column in the key.
            string cp = schedule.output.Schedule.ProjectInfo.FileEncoding.CodePage.ToString();
            string snapId = schedule.snapshotId.ToString();

            // Only rows stored with data_version 7 match, so rows with any other version leave the
            // schedule queued.
            if (conn.Execute(sql, new { last_read = nowUtc, snapshot_id = snapId, code_page = cp, data_version = 7 }, transaction) == 0) {
                schedulesToSerialize.Add(schedule);
            }
        }

        // Commits the caller's transaction, so no further work can use it afterwards.
        transaction.Commit();
    }

    static void updateSimulationsLastRead<T>(
        SqliteConnection conn,
        SqliteTransaction transaction,
        Types.UnifiedSchedule<T> unified,
        bool wereActivitiesAligned,
        Simulation.SimulationParameters simParams,
        Simulation.DiffSimulation[] simulations,
        string nowUtc,
        List<(Simulation.DiffSimulation, string, string, byte[])> simulationsToSerialize)
    {
        const string sql = "UPDATE simulations SET last_read = @last_read WHERE snapshot_before_id = @snapshot_before_id AND snapshot_after_id = @snapshot_after_id AND data_version = @data_version AND sim_params = @sim_params;";

        foreach (var simulation in simulations) {
            string before = simulation.diff.before.snapshotId.ToString();
            string after = simulation.diff.after.snapshotId.ToString();
            // The sim_params bytes depend only on unified, wereActivitiesAligned and simParams, so
            // every simulation in this call is matched against the same value.
            byte[] hash = Serialization.Simulation.serializeSimParams(unified, wereActivitiesAligned, simParams);

            var x = new {
                last_read = nowUtc, snapshot_before_id = before, snapshot_after_id = after,
                data_version = 37, sim_params = hash,
            };

            // Missing rows are queued with their before and after ids and the parameter bytes, so
            // the caller can insert them without recomputing.
            if (conn.Execute(sql, x, transaction) == 0) {
                simulationsToSerialize.Add((simulation, before, after, hash));
            }
        }

        // Commits the caller's transaction, as in updateSchedulesLastRead.
        transaction.Commit();
    }
}
