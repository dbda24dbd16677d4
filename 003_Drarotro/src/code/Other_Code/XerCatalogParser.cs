/*
 * Defines the error cases that file-catalog parsing can report, an exception that wraps one of
 * those errors, a buffer that collects last-activity candidates, and a predecessor-link value
 * type. The error cases store a table name or a caught exception. ParseFileCatalogErrorException
 * bases its equality and hashing on the wrapped error alone. LastActCandidateStorage appends each
 * candidate's id and name bytes to one shared array and keeps only offsets until GetCandidates
 * decodes them. PredRelationship orders pairs by task id and then by predecessor id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Core;

namespace Drarotro
{
    public static partial class XerCatalogParser
    {
        public partial class ParseFileCatalogError : IEquatable<ParseFileCatalogError>, IStructuralEquatable
        {
            public partial class TableMissingFieldsLine : ParseFileCatalogError
            {
                public string tableName
                {
                    get
                    {
                        return _tableName;
                    }
                }
            }

            [Serializable]
            public class TableIsMissingFields : ParseFileCatalogError
            {
                internal readonly string _tableName;

                /// <summary>
                /// Each case here passes its own value to the base constructor (4, 5 and 6), which
                /// keeps the cases apart.
                /// </summary>
                internal TableIsMissingFields(string _tableName) : base(4)
                {
                    this._tableName = _tableName;
                }

                public string tableName
                {
                    get
                    {
                        return _tableName;
                    }
                }
            }

            [Serializable]
            public class FileOpenUnknown : ParseFileCatalogError
            {
                /// <summary>
                /// Keeps the caught exception so a caller can inspect what went wrong rather than
                /// receiving only the case.
                /// </summary>
                internal readonly Exception item;

                internal FileOpenUnknown(Exception item) : base(5)
                {
                    this.item = item;
                }

                public Exception Item
                {
                    get
                    {
                        return item;
                    }
                }
            }

            [Serializable]
            public class Unknown : ParseFileCatalogError
            {
                internal readonly Exception item;

                internal Unknown(Exception item) : base(6)
                {
                    this.item = item;
                }

                public Exception Item
                {
                    get
                    {
                        return item;
                    }
                }
            }
        }

        [Serializable]
        internal class ParseFileCatalogErrorException : Exception, IStructuralEquatable
        {
            /// <summary>
            /// The wrapped error is the only state that Equals and GetHashCode look at, so two
            /// exceptions with different messages or stack traces still compare equal when their
            /// errors match.
            /// </summary>
            internal readonly ParseFileCatalogError _data0;

            internal ParseFileCatalogError Data0
            {
                get
                {
                    return _data0;
                }
            }

            internal ParseFileCatalogErrorException(ParseFileCatalogError data0)
            {
                _data0 = data0;
            }

            /// <summary>
            /// Leaves _data0 null, so Data0 returns null for an exception built this way.
            /// </summary>
            internal ParseFileCatalogErrorException()
            {
            }

            /// <summary>
            /// Supports the runtime's serialization. This constructor does not assign _data0, so it
            /// stays null after deserializing.
            /// </summary>
            protected ParseFileCatalogErrorException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }

            public override string Message
            {
                get
                {
                    // Uses FSharp.Core's "%+A" structured printing on the whole exception, so the
                    // message shows the wrapped error's case and fields.
                    return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ParseFileCatalogErrorException, string>, Unit, string, string, ParseFileCatalogErrorException>("%+A")).Invoke(this);
                }
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Because hash starts at 0, both shifts add 0 and the result is -1640531527 plus
                // Data0's hash. For example, a Data0 hash of 10 gives -1640531517.
                hash = (-1640531527 + Data0.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                // Passes FSharp.Core's generic comparer so the wrapped error is hashed
                // structurally.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Returns true only when obj is also this exception type and the two wrapped errors
            /// are equal under comp. A null obj returns false.
            /// </summary>
            internal bool Equals(Exception obj, IEqualityComparer comp)
            {
                if (ReferenceEquals(obj, null))
                {
                    return false;
                }
                if (obj is ParseFileCatalogErrorException other)
                {
                    return Data0.Equals(other.Data0, comp);
                }
                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Returns false for null and for any object that is not an Exception.
                Exception exception = obj as Exception;
                if (!ReferenceEquals(exception, null))
                {
                    return Equals(exception, comp);
                }
                return false;
            }

            internal bool Equals(Exception obj)
            {
                if (ReferenceEquals(obj, null))
                {
                    return false;
                }
                if (obj is ParseFileCatalogErrorException other)
                {
                    return Data0.Equals(other.Data0);
                }
                return false;
            }

            public override bool Equals(object obj)
            {
                Exception exception = obj as Exception;
                if (!ReferenceEquals(exception, null))
                {
                    return Equals(exception);
                }
                return false;
            }
        }

        [Serializable]
        public class LastActCandidateStorage
        {
            /// <summary>
            /// Holds the id and name bytes of every candidate back to back. Only the first numBytes
            /// bytes are in use.
            /// </summary>
            internal byte[] bytesArray;
            internal int numBytes;
            /// <summary>
            /// Each tuple is (xerId, idStart, nameStart, nameLength). The id's length is not stored
            /// because it equals nameStart - idStart.
            /// </summary>
            internal List<(int, int, int, int)> candidates;

            /// <summary>
            /// bytesArray and candidates must be non-null before the first call.
            /// </summary>
            public void AddCandidate(int xerId, ReadOnlySpan<byte> idBytes, ReadOnlySpan<byte> nameBytes)
            {
                int needed = idBytes.Length + nameBytes.Length;
                // Doubles the capacity when the new bytes would not fit. For example, with 16
                // bytes of capacity, numBytes at 10 and 8 bytes needed, 18 > 16, so the array
                // grows to 32.
                if (numBytes + needed > bytesArray.Length)
                {
                    Array.Resize(ref bytesArray, 2 * bytesArray.Length);
                }
                // With numBytes 10, a 3-byte id and a 5-byte name, the id goes at 10, the name at
                // 13, and numBytes becomes 18.
                int idStart = numBytes;
                int nameStart = numBytes + idBytes.Length;
                Span<byte> span = bytesArray.AsSpan();
                idBytes.CopyTo(span.Slice(idStart));
                nameBytes.CopyTo(span.Slice(nameStart));
                numBytes += needed;
                candidates.Add((xerId, idStart, nameStart, nameBytes.Length));
            }

            /// <summary>
            /// Decodes the candidates in the order they were added and gives every one the same
            /// date. No candidates yields an empty array.
            /// </summary>
            public CatalogLastActivityInfo[] GetCandidates(DateTime date, Encoding encoding)
            {
                var list = new List<CatalogLastActivityInfo>();
                ReadOnlySpan<byte> span = bytesArray;
                foreach (var (xerId, idStart, nameStart, nameLength) in candidates)
                {
                    // The id slice length is nameStart - idStart. In the example above, that is 13
                    // - 10 = 3 bytes.
                    list.Add(new CatalogLastActivityInfo(xerId, encoding.GetString(span.Slice(idStart, nameStart - idStart)), encoding.GetString(span.Slice(nameStart, nameLength)), date));
                }
                return list.ToArray();
            }
        }

        [Serializable]
        public readonly struct PredRelationship : IEquatable<PredRelationship>, IStructuralEquatable, IComparable<PredRelationship>, IComparable, IStructuralComparable
        {
            internal readonly int _taskId;

            internal readonly int _predTaskId;

            public int taskId
            {
                get
                {
                    return _taskId;
                }
            }

            public int predTaskId
            {
                get
                {
                    return _predTaskId;
                }
            }

            public PredRelationship(int taskId, int predTaskId)
            {
                _taskId = taskId;
                _predTaskId = predTaskId;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PredRelationship, string>, Unit, string, string, PredRelationship>("%+A")).Invoke(this);
            }

            public int CompareTo(PredRelationship obj)
            {
                // (a > b) - (a < b) gives -1, 0 or 1 without the overflow that a subtraction could
                // cause. For example, comparing (5, 2) with (5, 7) ties on taskId and then gives
                // -1 from the predecessor ids.
                int num = (_taskId > obj._taskId ? 1 : 0) - (_taskId < obj._taskId ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                return (_predTaskId > obj._predTaskId ? 1 : 0) - (_predTaskId < obj._predTaskId ? 1 : 0);
            }

            public int CompareTo(object obj)
            {
                // Unboxing throws InvalidCastException for a non-PredRelationship and
                // NullReferenceException for null.
                return CompareTo((PredRelationship)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                // The comparer is ignored; ordering always uses the fields directly.
                return CompareTo((PredRelationship)obj);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                // Mixes predTaskId first and taskId second. For taskId 1 and predTaskId 2, the
                // first step gives -1640531525, which the second step shifts and adds with
                // wraparound.
                num = -1640531527 + (_predTaskId + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_taskId + ((num << 6) + (num >> 2)));
                return num;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only when both ids match. comp is not used.
            /// </summary>
            public bool Equals(PredRelationship obj, IEqualityComparer comp)
            {
                if (_taskId == obj._taskId)
                {
                    return _predTaskId == obj._predTaskId;
                }
                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Only a boxed PredRelationship can be equal. Null and other types give false.
                if (obj is PredRelationship)
                {
                    PredRelationship other = (PredRelationship)obj;
                    return Equals(other, comp);
                }
                return false;
            }

            public bool Equals(PredRelationship obj)
            {
                if (_taskId == obj._taskId)
                {
                    return _predTaskId == obj._predTaskId;
                }
                return false;
            }

            public override bool Equals(object obj)
            {
                if (obj is PredRelationship)
                {
                    return Equals((PredRelationship)obj);
                }
                return false;
            }
        }
    }
}
