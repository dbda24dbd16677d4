/*
 * Defines immutable record types that bundle application configuration. ConnectionStrings pairs a
 * main and a cache string, DatabaseMetadata adds two cache-folder paths to it, ApplicationContext
 * groups an AppManager, the main WPF Window, a data directory and the DatabaseMetadata, and
 * ProjectInfoSDA holds the fields that describe one project and the file it came from. Values go
 * in only through the constructors and come out through getter-only properties over internal
 * backing fields. Equality, hashing and (for the first two types) ordering check fields one after
 * another and stop at the first difference. They cascade through the nesting: DatabaseMetadata
 * delegates its connStrings field to ConnectionStrings' members, and ApplicationContext delegates
 * its database field to DatabaseMetadata's. Strings are compared ordinally throughout, and each
 * hash folds the fields from last to first with one shared shift-and-add step.
 */
#nullable disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using Framework;
using Microsoft.FSharp.Core;
using Drarotro;

namespace Da
{
    public static partial class Types
    {
        public sealed partial class ConnectionStrings : IEquatable<ConnectionStrings>, IStructuralEquatable, IComparable<ConnectionStrings>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Orders by main first and looks at cache only when main ties, so ("a","z") sorts
            /// before ("b","a"). Both fields use ordinal code-unit comparison, where a null string
            /// sorts before any non-null one and two nulls tie.
            /// </summary>
            public int CompareTo(ConnectionStrings obj)
            {
                // The same reference short-circuits to 0 without reading any field.
                if (this == obj)
                {
                    return 0;
                }
                else if (obj != null)
                {
                    int cmp;

                    cmp = string.CompareOrdinal(this.main, obj.main);

                    // A non-zero result from main is returned unchanged, so callers should test
                    // only its sign, never its magnitude.
                    if (cmp < 0)
                    {
                        return cmp;
                    }
                    else if (cmp > 0)
                    {
                        return cmp;
                    }
                    else
                    {
                        // main tied, so cache decides; equal cache strings give 0.
                        return string.CompareOrdinal(this.cache, obj.cache);
                    }
                }
                else
                {
                    // A null argument counts as smaller, so any non-null instance sorts after
                    // null.
                    return 1;
                }
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object of another type; a null argument
            /// casts to null and reaches the branch that returns 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((ConnectionStrings)obj);

            /// <summary>
            /// Non-generic structural comparison entry point, which DatabaseMetadata calls when
            /// comparing its connStrings field. The cast runs first, so an argument of the wrong
            /// type throws before any other check.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ConnectionStrings obj1 = (ConnectionStrings)obj;

                // Compares the uncast reference; this gives the same result as comparing obj1,
                // because the cast keeps the reference.
                if (this == obj)
                {
                    return 0;
                }
                else if (obj != null)
                {
                    int cmp;

                    // Uses the same ordinal main-then-cache order as the typed overload, so both
                    // overloads agree on any pair.
                    cmp = string.CompareOrdinal(this.main, obj1.main);

                    if (cmp < 0)
                    {
                        return cmp;
                    }
                    else if (cmp > 0)
                    {
                        return cmp;
                    }
                    else
                    {
                        return string.CompareOrdinal(this.cache, obj1.cache);
                    }
                }
                else
                {
                    // A null argument sorts before this instance, matching the typed overload.
                    return 1;
                }
            }

            /// <summary>
            /// Folds cache, then main, into h. Each step is h = C + (fieldHash + (h &lt;&lt; 6) +
            /// (h &gt;&gt; 2)), with C the fixed constant shown. Trace: h starts at 0, so the first
            /// step leaves h = C + hash(cache); the second step shifts that value and adds
            /// hash(main). A null field contributes 0. Because the steps differ, swapping the two
            /// strings generally changes the result.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                // unchecked lets the additions and the shifted values wrap on overflow instead of
                // throwing in a checked build.
                unchecked
                {
                    int h = 0;

                    h = (-1640531527 + (((cache != null) ? cache.GetHashCode() : 0) + ((h << 6) + (h >> 2))));

                    // main is folded last, so its hash enters with the smallest amount of mixing.
                    h = (-1640531527 + (((main != null) ? main.GetHashCode() : 0) + ((h << 6) + (h >> 2))));

                    return h;
                }
            }

            /// <summary>
            /// Routes through the comparer overload with F#'s GenericEqualityComparer, so .NET
            /// collections and F# structural hashing both see that overload's value.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Equality checks main, then cache, each with static string.Equals, which is ordinal
            /// and treats two nulls as equal. Equal instances therefore have equal field strings
            /// and so equal hashes from GetHashCode(comp).
            /// </summary>
            public bool Equals(ConnectionStrings obj, IEqualityComparer comp)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else if (obj != null)
                {
                    ConnectionStrings obj1 = (ConnectionStrings)obj;

                    if (string.Equals(this.main, obj1.main))
                    {
                        return string.Equals(this.cache, obj1.cache);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A null argument is never equal to an existing instance.
                    return false;
                }
            }

            /// <summary>
            /// The type pattern returns false for null and for objects of other types instead of
            /// throwing, unlike CompareTo(object).
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => (obj is ConnectionStrings other) && Equals(other, comp);

            /// <summary>
            /// Makes the same field checks as the comparer overload;
            /// IEquatable&lt;ConnectionStrings&gt; and the Equals(object) override below both end
            /// up here.
            /// </summary>
            public bool Equals(ConnectionStrings obj)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else if (obj != null)
                {
                    ConnectionStrings obj1 = (ConnectionStrings)obj;

                    if (string.Equals(this.main, obj1.main))
                    {
                        return string.Equals(this.cache, obj1.cache);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Non-ConnectionStrings arguments and null give false.
            /// </summary>
            public sealed override bool Equals(object obj) => (obj is ConnectionStrings other) && Equals(other);
        }

        /// <summary>
        /// Record of connection settings plus two cache-folder paths. Its properties have only
        /// getters, but the internal backing fields can still be assigned by code in the same
        /// assembly.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DatabaseMetadata : IEquatable<DatabaseMetadata>, IStructuralEquatable, IComparable<DatabaseMetadata>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing fields are hidden from the debugger, so only the public properties show in
            /// watch windows.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ConnectionStrings _connStrings;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _parsedSchedulesCacheFolder;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _simulationsCacheFolder;

            /// <summary>
            /// CompilationMapping gives each record field its index for F# reflection and
            /// formatting; indices 0 to 2 follow the constructor parameter order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public ConnectionStrings connStrings
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._connStrings;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string parsedSchedulesCacheFolder
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._parsedSchedulesCacheFolder;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string simulationsCacheFolder
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._simulationsCacheFolder;
                }
            }

            /// <summary>
            /// DynamicDependency keeps every field and property of this type when the app is
            /// trimmed, so reflection over them, as used by %+A in ToString, still finds them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatabaseMetadata))]
            public DatabaseMetadata(ConnectionStrings connStrings, string parsedSchedulesCacheFolder, string simulationsCacheFolder)
            {
                // Arguments are stored as given, with no null checks. The equality, hashing and
                // ordering members below call methods on connStrings, so a null connStrings makes
                // them throw NullReferenceException.
                this._connStrings = connStrings;
                this._parsedSchedulesCacheFolder = parsedSchedulesCacheFolder;
                this._simulationsCacheFolder = simulationsCacheFolder;
            }

            /// <summary>
            /// Formats the whole record, including the nested connStrings value, with F#'s %+A
            /// structured printer.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DatabaseMetadata, string>, Unit, string, string, DatabaseMetadata>("%+A")).Invoke(this);

            /// <summary>
            /// Lexicographic order over connStrings, then parsedSchedulesCacheFolder, then
            /// simulationsCacheFolder, stopping at the first non-zero result. A null argument gives
            /// 1.
            /// </summary>
            public int CompareTo(DatabaseMetadata obj)
            {
                if (this == obj)
                {
                    return 0;
                }
                else if (obj != null)
                {
                    int cmp;

                    IComparer cmptmp;
                    ConnectionStrings copyOfStruct;
                    DatabaseMetadata obj1;

                    // F#'s GenericComparer is passed to the nested comparison, so this overload
                    // agrees with CompareTo(object, IComparer) when that overload is called with
                    // the same comparer.
                    cmptmp = LanguagePrimitives.GenericComparer;

                    copyOfStruct = this._connStrings;

                    obj1 = obj;

                    // Delegates to ConnectionStrings.CompareTo(object, IComparer), which orders by
                    // main, then cache. If obj._connStrings is null, that call returns 1.
                    cmp = copyOfStruct.CompareTo(obj1._connStrings, cmptmp);

                    if (cmp < 0)
                    {
                        return cmp;
                    }
                    else if (cmp > 0)
                    {
                        return cmp;
                    }
                    else
                    {
                        // Runs only when the connection strings tie. The comparison is ordinal, so
                        // case matters: C:\Cache sorts before c:\cache, because 'C' has a lower
                        // code than 'c'.
                        cmp = string.CompareOrdinal(this._parsedSchedulesCacheFolder, obj1._parsedSchedulesCacheFolder);

                        if (cmp < 0)
                        {
                            return cmp;
                        }
                        else if (cmp > 0)
                        {
                            return cmp;
                        }
                        else
                        {
                            // Last tie-breaker; 0 here means all three fields are equal under
                            // ordinal comparison.
                            return string.CompareOrdinal(this._simulationsCacheFolder, obj1._simulationsCacheFolder);
                        }
                    }
                }
                else
                {
                    // A null argument sorts before this instance.
                    return 1;
                }
            }

            /// <summary>
            /// The cast throws for other types; null casts to null and yields 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((DatabaseMetadata)obj);

            /// <summary>
            /// Same field order as the typed CompareTo, but the caller's comparer is passed down to
            /// the ConnectionStrings comparison instead of GenericComparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                DatabaseMetadata obj1 = (DatabaseMetadata)obj;

                if (this == obj)
                {
                    return 0;
                }
                else if (obj != null)
                {
                    int cmp;
                    ConnectionStrings copyOfStruct;
                    DatabaseMetadata obj2;

                    copyOfStruct = this._connStrings;

                    obj2 = obj1;

                    // Ties here fall through to the two folder paths, exactly as in the typed
                    // overload.
                    cmp = copyOfStruct.CompareTo(obj2._connStrings, comp);

                    if (cmp < 0)
                    {
                        return cmp;
                    }
                    else if (cmp > 0)
                    {
                        return cmp;
                    }
                    else
                    {
                        cmp = string.CompareOrdinal(this._parsedSchedulesCacheFolder, obj2._parsedSchedulesCacheFolder);

                        if (cmp < 0)
                        {
                            return cmp;
                        }
                        else if (cmp > 0)
                        {
                            return cmp;
                        }
                        else
                        {
                            return string.CompareOrdinal(this._simulationsCacheFolder, obj2._simulationsCacheFolder);
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }

            /// <summary>
            /// Folds simulationsCacheFolder, then parsedSchedulesCacheFolder, then the connStrings
            /// hash, using the same shift-and-add step as ConnectionStrings. Because h starts at 0,
            /// the first step gives C + hash(simulationsCacheFolder). The nested hash is taken with
            /// the caller's comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                unchecked
                {
                    int h = 0;

                    h = (-1640531527 + (((_simulationsCacheFolder != null) ? _simulationsCacheFolder.GetHashCode() : 0) + ((h << 6) + (h >> 2))));

                    h = (-1640531527 + (((_parsedSchedulesCacheFolder != null) ? _parsedSchedulesCacheFolder.GetHashCode() : 0) + ((h << 6) + (h >> 2))));

                    // Calls a method on _connStrings, so a null value throws here.
                    h = (-1640531527 + ((_connStrings.GetHashCode(comp)) + ((h << 6) + (h >> 2))));

                    return h;
                }
            }

            /// <summary>
            /// Uses GenericEqualityComparer, so the value matches what F# structural hashing
            /// computes through GetHashCode(comp).
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Short-circuits in field order: connStrings through its comparer overload, then the
            /// two folders with ordinal string.Equals. These are the same fields the hash uses, so
            /// equal records hash alike.
            /// </summary>
            public bool Equals(DatabaseMetadata obj, IEqualityComparer comp)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else if (obj != null)
                {
                    DatabaseMetadata obj1 = (DatabaseMetadata)obj;

                    // Called on this._connStrings, so a null value throws. A null
                    // obj1._connStrings instead makes the ConnectionStrings overload return false.
                    if (((this._connStrings).Equals(obj1._connStrings, comp)))
                    {
                        if (string.Equals(this._parsedSchedulesCacheFolder, obj1._parsedSchedulesCacheFolder))
                        {
                            // Both earlier fields matched, so the simulations folder decides the
                            // result.
                            return string.Equals(this._simulationsCacheFolder, obj1._simulationsCacheFolder);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Null and other types give false rather than an exception.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => (obj is DatabaseMetadata other) && Equals(other, comp);

            public bool Equals(DatabaseMetadata obj)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else if (obj != null)
                {
                    DatabaseMetadata obj1 = (DatabaseMetadata)obj;

                    // Uses the typed IEquatable overload of ConnectionStrings rather than the
                    // comparer one; both check main, then cache.
                    if ((this._connStrings).Equals(obj1._connStrings))
                    {
                        if (string.Equals(this._parsedSchedulesCacheFolder, obj1._parsedSchedulesCacheFolder))
                        {
                            return string.Equals(this._simulationsCacheFolder, obj1._simulationsCacheFolder);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// The override and IEquatable&lt;DatabaseMetadata&gt; share the typed Equals above.
            /// </summary>
            public sealed override bool Equals(object obj) => (obj is DatabaseMetadata other) && Equals(other);
        }

        /// <summary>
        /// Bundles the running application's objects: the AppManager, the main WPF Window, the data
        /// directory and the DatabaseMetadata. It supports equality and hashing but not ordering,
        /// since it implements no IComparable interface.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ApplicationContext : IEquatable<ApplicationContext>, IStructuralEquatable
        {
            /// <summary>
            /// Backing fields are hidden from the debugger view like the other records'.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AppManager _appManager;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Window _mainWindow;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _dataDir;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DatabaseMetadata _database;

            /// <summary>
            /// Field indices 0 to 3 match the constructor parameter order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public AppManager appManager
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._appManager;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Window mainWindow
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._mainWindow;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string dataDir
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._dataDir;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public DatabaseMetadata database
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._database;
                }
            }

            /// <summary>
            /// Keeps fields and properties through trimming for reflection-based formatting.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApplicationContext))]
            public ApplicationContext(AppManager appManager, Window mainWindow, string dataDir, DatabaseMetadata database)
            {
                // Stored as given. Equality and hashing call members on _database, so it must be
                // non-null for them to work.
                this._appManager = appManager;
                this._mainWindow = mainWindow;
                this._dataDir = dataDir;
                this._database = database;
            }

            /// <summary>
            /// The %+A output includes every field, so it also formats the AppManager and Window
            /// values.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ApplicationContext, string>, Unit, string, string, ApplicationContext>("%+A")).Invoke(this);

            /// <summary>
            /// Folds database, dataDir, mainWindow and appManager in that order, the reverse of the
            /// field order, with the same step as the other records. The two framework objects are
            /// hashed by F#'s generic hashing with the caller's comparer, and database by its own
            /// GetHashCode(comp).
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                unchecked
                {
                    int h = 0;

                    // With h starting at 0, this step reduces to C + the database hash; a null
                    // _database throws here.
                    h = ((-1640531527 + (_database.GetHashCode(comp) + ((h << 6) + (h >> 2)))));

                    h = (-1640531527 + (((_dataDir != null) ? _dataDir.GetHashCode() : 0) + ((h << 6) + (h >> 2))));

                    // Generic hashing of the Window uses whatever hash that object provides
                    // through the comparer.
                    h = (-1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Window>(comp, _mainWindow)) + ((h << 6) + (h >> 2))));

                    h = (-1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<AppManager>(comp, _appManager)) + ((h << 6) + (h >> 2))));

                    return h;
                }
            }

            /// <summary>
            /// Routes through GenericEqualityComparer so both hash entry points give the same
            /// value.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Checks appManager, mainWindow, dataDir and database in that order and returns false
            /// at the first mismatch, so the nested DatabaseMetadata comparison runs only when the
            /// other three fields match.
            /// </summary>
            public bool Equals(ApplicationContext obj, IEqualityComparer comp)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else if (obj != null)
                {
                    ApplicationContext obj1 = (ApplicationContext)obj;

                    // AppManager and Window go through F#'s generic equality with the supplied
                    // comparer; the outcome depends on how those types define equality.
                    if (((LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<AppManager>(comp, _appManager, obj1._appManager))))
                    {
                        if (((LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Window>(comp, _mainWindow, obj1._mainWindow))))
                        {
                            // dataDir is compared ordinally, so paths differing only in case are
                            // unequal.
                            if (string.Equals(_dataDir, obj1._dataDir))
                            {
                                // An instance call on _database, so a null _database throws even
                                // when obj1._database is also null.
                                return _database.Equals(obj1._database, comp);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Null and other types give false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => (obj is ApplicationContext other) && Equals(other, comp);

            /// <summary>
            /// Checks the same fields in the same order as the comparer overload, but AppManager
            /// and Window use GenericEqualityERIntrinsic and database uses its typed IEquatable
            /// Equals.
            /// </summary>
            public bool Equals(ApplicationContext obj)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else if (obj != null)
                {
                    ApplicationContext obj1 = (ApplicationContext)obj;

                    if ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<AppManager>(_appManager, obj1._appManager)))
                    {
                        if ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Window>(_mainWindow, obj1._mainWindow)))
                        {
                            if (string.Equals(_dataDir, obj1._dataDir))
                            {
                                // Delegates to DatabaseMetadata.Equals, which in turn checks
                                // connStrings, then the two folders.
                                return _database.Equals(obj1._database);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// The override and IEquatable&lt;ApplicationContext&gt; share the typed Equals above.
            /// </summary>
            public sealed override bool Equals(object obj) => (obj is ApplicationContext other) && Equals(other);
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class ProjectInfoSDA : IEquatable<ProjectInfoSDA>, IStructuralEquatable
        {
            /// <summary>
            /// Record of fifteen fields describing one project and the file it came from, filled
            /// only through the constructor. Each backing field is hidden from the debugger so that
            /// the matching property shows instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _xerId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _containingFile;
            /// <summary>
            /// Holds the reference to the Encoding instance passed in.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Encoding _fileEncoding;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _projectId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _projectName;
            /// <summary>
            /// DataDate is a plain DateTime and always has a value, whereas RawDataDate and the
            /// other dates below are FSharpValueOption values and may be ValueNone.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime _dataDate;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<DateTime> _rawDataDate;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<DateTime> _plannedStart;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<DateTime> _currentFinish;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<DateTime> _mustFinishBy;
            /// <summary>
            /// An optional integer id; ValueNone means no id was supplied.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<int> _defaultCalendarXerId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CriticalPathType _criticalPathType;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isExternalStub;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isInMergeMode;
            /// <summary>
            /// Dictionary keyed by int. The constructor keeps the caller's instance, so later
            /// changes to that dictionary are visible through AllFileProjects, and changes made
            /// through the property reach the caller.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Dictionary<int, ProjectInfo> _allFileProjects;

            /// <summary>
            /// CompilationMapping indices 0 to 14 fix the field order for F# reflection and
            /// formatting and match the constructor parameter order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int XerId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._xerId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ContainingFile
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._containingFile;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Encoding FileEncoding
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._fileEncoding;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string ProjectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public string ProjectName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._projectName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public DateTime DataDate
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._dataDate;
                }
            }

            /// <summary>
            /// FSharpValueOption is a struct, so reading this property never returns null; test for
            /// ValueSome before using the value.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public FSharpValueOption<DateTime> RawDataDate
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._rawDataDate;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public FSharpValueOption<DateTime> PlannedStart
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._plannedStart;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FSharpValueOption<DateTime> CurrentFinish
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._currentFinish;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public FSharpValueOption<DateTime> MustFinishBy
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._mustFinishBy;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public FSharpValueOption<int> DefaultCalendarXerId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._defaultCalendarXerId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public CriticalPathType CriticalPathType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._criticalPathType;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 12)]
            public bool IsExternalStub
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._isExternalStub;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 13)]
            public bool IsInMergeMode
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._isInMergeMode;
                }
            }

            /// <summary>
            /// Returns the stored dictionary itself, so callers can mutate its contents even though
            /// the property has no setter.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 14)]
            public Dictionary<int, ProjectInfo> AllFileProjects
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._allFileProjects;
                }
            }

            /// <summary>
            /// Takes all fifteen fields by position. Several neighbouring parameters share a type,
            /// such as projectId and projectName, the four DateTime options and the two bools, so
            /// swapping them at a call site still compiles.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProjectInfoSDA))]
            public ProjectInfoSDA(int xerId, string containingFile, Encoding fileEncoding, string projectId, string projectName, DateTime dataDate, FSharpValueOption<DateTime> rawDataDate, FSharpValueOption<DateTime> plannedStart, FSharpValueOption<DateTime> currentFinish, FSharpValueOption<DateTime> mustFinishBy, FSharpValueOption<int> defaultCalendarXerId, CriticalPathType criticalPathType, bool isExternalStub, bool isInMergeMode, Dictionary<int, ProjectInfo> allFileProjects)
            {
                // Values are stored without checks, so null strings, a null encoding and a null
                // dictionary are all accepted.
                this._xerId = xerId;
                this._containingFile = containingFile;
                this._fileEncoding = fileEncoding;
                this._projectId = projectId;
                this._projectName = projectName;
                this._dataDate = dataDate;
                this._rawDataDate = rawDataDate;
                this._plannedStart = plannedStart;
                this._currentFinish = currentFinish;
                this._mustFinishBy = mustFinishBy;
                this._defaultCalendarXerId = defaultCalendarXerId;
                this._criticalPathType = criticalPathType;
                this._isExternalStub = isExternalStub;
                this._isInMergeMode = isInMergeMode;
                // No copy is made: this record and the caller share the dictionary reference.
                this._allFileProjects = allFileProjects;
            }
        }
    }
}
