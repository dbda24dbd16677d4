/*
 * Holds the result types for cataloguing projects from an XER file. CatalogProject2 is a
 * per-project record. FileCatalog2 pairs the parsed projects with a count of projects that failed.
 * ParseFileCatalogError is a tagged error type that says why a file or a table could not be read.
 * Values are built through constructors or static factory members and read through get-only
 * properties. ToString and debugger text come from the F# Core structured printer, which reads
 * members by reflection. The DynamicDependency attributes keep those fields and properties when
 * the assembly is trimmed.
 */
namespace Drarotro
{
  using Microsoft.FSharp.Core;
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  public static partial class XerCatalogParser
  {
    /// <summary>
    /// Represents data parsed from a Drarotro P6 XER file.
    /// </summary>
    public sealed partial class CatalogProject2
    {
      /// <summary>
      /// The Field index gives the member's position in the F# record and matches its constructor
      /// position. DataDate at index 4 follows xerId, containingFile, projectId and projectName at
      /// 0 to 3, so keep indices in step with the constructor when adding a member.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public XerParsingHelpers.ParsedDateTime DataDate { [DebuggerNonUserCode] get => _dataDate; }
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public XerParsingHelpers.ParsedDateTime RawDataDate { [DebuggerNonUserCode] get => _rawDataDate; }
      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public XerParsingHelpers.ParsedDateTime PlannedStart { [DebuggerNonUserCode] get => _plannedStart; }
      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public XerParsingHelpers.ParsedDateTime CurrentFinish { [DebuggerNonUserCode] get => _currentFinish; }
      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public XerParsingHelpers.ParsedDateTime MustFinishBy { [DebuggerNonUserCode] get => _mustFinishBy; }
      /// <summary>
      /// Returned as stored; nothing in this type derives it from the dates above.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public Boolean IsExternalStub { [DebuggerNonUserCode] get => _isExternalStub; }
      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public DateTime BaseDate { [DebuggerNonUserCode] get => _baseDate; }
      /// <summary>
      /// Returns the stored dictionary itself, keyed by an Int32 id, so callers that add or remove
      /// entries change the catalogue's own instance.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 11)]
      public Dictionary<Int32, Calendar> Calendars { [DebuggerNonUserCode] get => _calendars; }
      /// <summary>
      /// Returns the stored array directly, so writes to its elements are seen by every holder of
      /// this project.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 12)]
      public CatalogActivity2[] Activities { [DebuggerNonUserCode] get => _activities; }
      /// <summary>
      /// Stored next to Activities, but this type does not check that its length or values relate
      /// to that array.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 13)]
      public Int32[] ActivityIdNameIndices { [DebuggerNonUserCode] get => _activityIdNameIndices; }
      [CompilationMapping(SourceConstructFlags.Field, 14)]
      public CatalogExternalProjectRelationships[] ExternalRelationshipProjects { [DebuggerNonUserCode] get => _externalRelationshipProjects; }

      /// <summary>
      /// Assigns all fifteen arguments to backing fields in one tuple assignment, matched purely by
      /// position. The parameter order must line up with the field list on the left. The five
      /// ParsedDateTime arguments share a type, so swapping two of them still compiles and stores
      /// dates in the wrong members. No argument is checked or copied: strings, arrays and the
      /// dictionary are kept as the same references.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CatalogProject2))]
      public CatalogProject2(Int32 xerId,
                             String containingFile,
                             String projectId,
                             FSharpValueOption<String> projectName,
                             XerParsingHelpers.ParsedDateTime dataDate,
                             XerParsingHelpers.ParsedDateTime rawDataDate,
                             XerParsingHelpers.ParsedDateTime plannedStart,
                             XerParsingHelpers.ParsedDateTime currentFinish,
                             XerParsingHelpers.ParsedDateTime mustFinishBy,
                             Boolean isExternalStub,
                             DateTime baseDate,
                             Dictionary<Int32, Calendar> calendars,
                             CatalogActivity2[] activities,
                             Int32[] activityIdNameIndices,
                             CatalogExternalProjectRelationships[] externalRelationshipProjects) =>
        (this._xerId, this._containingFile, this._projectId, this._projectName, this._dataDate, this._rawDataDate, this._plannedStart, this._currentFinish, this._mustFinishBy, this._isExternalStub,
         this._baseDate, this._calendars, this._activities, this._activityIdNameIndices, this._externalRelationshipProjects) =
        (xerId, containingFile, projectId, projectName, dataDate, rawDataDate, plannedStart,
         currentFinish, mustFinishBy, isExternalStub, baseDate, calendars, activities,
         activityIdNameIndices, externalRelationshipProjects);

      /// <summary>
      /// Builds an F# printf format "%+A" for this type and invokes the resulting function on this
      /// instance. The result is a structured dump of the record instead of the bare type name.
      /// </summary>
      public override String ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CatalogProject2, String>>(
          new PrintfFormat<FSharpFunc<CatalogProject2, String>, Unit, String, String, CatalogProject2>("%+A")).Invoke(this);      // Prettify ToString
    }

    /// <summary>
    /// Represents the results of parsing a single Drarotro XER file for project data.
    /// </summary>
    /// <param name="numFailedProjects">
    /// Number of projects in the XER file that failed to parse.
    /// </param>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FileCatalog2
    {
      /// <summary>
      /// The backing fields are internal and not readonly, so code in the same assembly can
      /// reassign them after construction, while the public surface stays get-only.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal CatalogProject2[] _projects;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _numFailedProjects;

      /// <summary>
      /// The lower-case public names are the record's field names; indices 0 and 1 follow
      /// constructor order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public CatalogProject2[] projects { [DebuggerNonUserCode] get => _projects; }
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int numFailedProjects { [DebuggerNonUserCode] get => _numFailedProjects; }

      /// <summary>
      /// Stores both arguments without checks. The failure count is not tied to the length of
      /// projects, so any number of parsed projects can sit beside any count.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FileCatalog2))]
      public FileCatalog2(CatalogProject2[] projects, int numFailedProjects) =>
        (this._projects, this._numFailedProjects) = (projects, numFailedProjects);

      /// <summary>
      /// Same "%+A" structured formatting as CatalogProject2, applied to this record.
      /// </summary>
      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FileCatalog2, string>>(
          new PrintfFormat<FSharpFunc<FileCatalog2, string>, Unit, string, string, FileCatalog2>("%+A")).Invoke(this);      // Prettify ToString
    }

    /// <summary>
    /// Detailed file and project parsing errors.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public partial class ParseFileCatalogError
    {
      /// <summary>
      /// Case discriminator that matches the UnionCase indices on the members below: 0
      /// FileNotFound, 1 InvalidHeaderLine, 2 MissingTable, 3 TableMissingFieldsLine, 4
      /// TableIsMissingFields, 5 FileOpenUnknown, 6 Unknown. Tag and every Is property read this
      /// single value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// InvalidHeaderLine carries no data, so one instance with tag 1 is created once for the
      /// type. Every read of the InvalidHeaderLine property returns it instead of allocating a new
      /// error.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ParseFileCatalogError _unique_InvalidHeaderLine = new ParseFileCatalogError(1);

      /// <summary>
      /// Internal, so only code in this assembly, such as the case subclasses, can create an error
      /// with a chosen tag.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseFileCatalogError))]
      [DebuggerNonUserCodeAttribute]
      internal ParseFileCatalogError(int _tag) { this._tag = _tag; }

      /// <summary>
      /// Wraps the exception in a FileNotFound case, whose constructor passes tag 0 to the base.
      /// IsFileNotFound is then true and Tag returns 0.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCodeAttribute]
      public static ParseFileCatalogError NewFileNotFound(FileNotFoundException item) => new ParseFileCatalogError.FileNotFound(item);
      /// <summary>
      /// Tests the stored tag rather than the runtime type. The two agree because FileNotFound
      /// always passes 0 to the base constructor.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public bool IsFileNotFound { [DebuggerNonUserCodeAttribute] get { return this._tag == 0; } }
      /// <summary>
      /// No factory method exists for this case; the property hands out the shared tag-1 instance.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public static ParseFileCatalogError InvalidHeaderLine { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] [DebuggerNonUserCodeAttribute] get { return _unique_InvalidHeaderLine; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public bool IsInvalidHeaderLine { [DebuggerNonUserCodeAttribute] get { return this._tag == 1; } }

      /// <summary>
      /// Example: NewMissingTable("X") builds a MissingTable with tag 2. IsMissingTable is then
      /// true, Tag returns 2 and tableName returns "X".
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCodeAttribute]
      public static ParseFileCatalogError NewMissingTable(string _tableName) => new ParseFileCatalogError.MissingTable(_tableName);
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public bool IsMissingTable { [DebuggerNonUserCodeAttribute] get { return this._tag == 2; } }

      /// <summary>
      /// Builds a TableMissingFieldsLine, whose constructor passes tag 3, so
      /// IsTableMissingFieldsLine is true for the result.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCodeAttribute]
      public static ParseFileCatalogError NewTableMissingFieldsLine(string _tableName) => new ParseFileCatalogError.TableMissingFieldsLine(_tableName);
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public bool IsTableMissingFieldsLine { [DebuggerNonUserCodeAttribute] get { return this._tag == 3; } }

      /// <summary>
      /// Table-name case with UnionCase index 4; IsTableIsMissingFields checks for that tag.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCodeAttribute]
      public static ParseFileCatalogError NewTableIsMissingFields(string _tableName) => new ParseFileCatalogError.TableIsMissingFields(_tableName);
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public bool IsTableIsMissingFields { [DebuggerNonUserCodeAttribute] get { return this._tag == 4; } }

      /// <summary>
      /// Exception-carrying case with UnionCase index 5, distinct from FileNotFound, which holds a
      /// FileNotFoundException.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCodeAttribute]
      public static ParseFileCatalogError NewFileOpenUnknown(Exception item) => new ParseFileCatalogError.FileOpenUnknown(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public bool IsFileOpenUnknown { [DebuggerNonUserCodeAttribute] get { return this._tag == 5; } }

      /// <summary>
      /// Exception-carrying case with UnionCase index 6; IsUnknown is true only when the tag equals
      /// 6.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCodeAttribute]
      public static ParseFileCatalogError NewUnknown(Exception item) => new ParseFileCatalogError.Unknown(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public bool IsUnknown { [DebuggerNonUserCodeAttribute] get { return this._tag == 6; } }

      /// <summary>
      /// Exposes the discriminator so callers can switch on an integer; the values are the ones
      /// listed on _tag.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCodeAttribute]
      public int Tag { [DebuggerNonUserCodeAttribute] get { return this._tag; } }

      /// <summary>
      /// Feeds the DebuggerDisplay attribute, where nq drops the surrounding quotes. It uses the
      /// "%+0.8A" format rather than the plain "%+A" used by ToString.
      /// </summary>
      [SpecialName]
      [DebuggerNonUserCodeAttribute]
      internal object __DebugDisplay() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParseFileCatalogError, string>>(
          new PrintfFormat<FSharpFunc<ParseFileCatalogError, string>, Unit, string, string, ParseFileCatalogError>("%+0.8A")).Invoke(this);

      /// <summary>
      /// Formats with "%+A", so a case's data appears in the text, not only its name.
      /// </summary>
      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParseFileCatalogError, string>>(
          new PrintfFormat<FSharpFunc<ParseFileCatalogError, string>, Unit, string, string, ParseFileCatalogError>("%+A")).Invoke(this);

      /// <summary>
      /// Case type for tag 0; it holds the FileNotFoundException passed to NewFileNotFound.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class FileNotFound : ParseFileCatalogError
      {
        /// <summary>
        /// Set once in the constructor and exposed through Item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly System.IO.FileNotFoundException item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseFileCatalogError))]
        [DebuggerNonUserCodeAttribute]
        internal FileNotFound(System.IO.FileNotFoundException item) : base(0) => this.item = item;
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCodeAttribute]
        public System.IO.FileNotFoundException Item { [DebuggerNonUserCodeAttribute] get { return this.item; } }
      }

      /// <summary>
      /// Case type for tag 2; it holds the name of the table the error refers to.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class MissingTable : ParseFileCatalogError
      {
        /// <summary>
        /// Readonly, so the table name cannot change after construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _tableName;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseFileCatalogError))]
        [DebuggerNonUserCodeAttribute]
        internal MissingTable(string _tableName) : base(2) => this._tableName = _tableName;
        /// <summary>
        /// Field index 2, 0 marks this as the first field of union case 2.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCodeAttribute]
        public string tableName { [DebuggerNonUserCodeAttribute] get { return this._tableName; } }
      }

      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public partial class TableMissingFieldsLine : ParseFileCatalogError
      {
        /// <summary>
        /// Readonly table name for case 3; it is set only by the constructor below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _tableName;
        /// <summary>
        /// Passes tag 3 to the base, so IsTableMissingFieldsLine and Tag identify this case.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseFileCatalogError))]
        [DebuggerNonUserCodeAttribute]
        internal TableMissingFieldsLine(string _tableName) : base(3) => this._tableName = _tableName;
      }
    }
  }
}
