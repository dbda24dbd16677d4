/*
 * Represents a change to an external relationship as one of three cases: added, removed, or
 * modified. The added and removed cases carry a single Types.ExternalRelationshipWithDrivingDate,
 * and the modified case carries an OldNew pair of them. Callers build values through the static
 * New* factories and test the case with the Is* properties or Tag. Ordering, equality and hashing
 * all first look at Tag and, only when the cases match, delegate to the payload. Because of that,
 * two values of different cases never compare equal, whatever they carry. Formatting goes through
 * F# printf-style %A formatting, and the nested proxy classes shape what a debugger shows for each
 * case.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Da
{
    /// <summary>
    /// Abstract base of a closed three-case union; the CompilationMapping SumType attribute lets F#
    /// code treat it as a discriminated union. The internal constructor means new cases can only be
    /// declared inside this assembly, and the sealed Equals and GetHashCode overrides keep every
    /// case on the same tag-then-payload equality.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class ExternalRelationshipChange : IEquatable<ExternalRelationshipChange>,
        System.Collections.IStructuralEquatable, IComparable<ExternalRelationshipChange>, IComparable,
        System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Internal, so outside code cannot subclass it and must use the New* factories. The
        /// DynamicDependency attribute tells the trimmer to keep this type's fields, properties and
        /// nested case types, which reflection-based %A formatting reads.
        /// </summary>
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields |
            DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicNestedTypes |
            DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
            DynamicallyAccessedMemberTypes.PublicProperties |
            DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(ExternalRelationshipChange))]
        [DebuggerNonUserCode]
        internal ExternalRelationshipChange()
        {
        }

        /// <summary>
        /// Factory for case 0; the CompilationMapping index 0 matches the value Tag returns for
        /// ExternalRelAdded.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static ExternalRelationshipChange
            NewExternalRelAdded(Types.ExternalRelationshipWithDrivingDate item)
        {
            return new Da.ExternalRelationshipChange.ExternalRelAdded(item);
        }

        /// <summary>
        /// Type test against the nested case class; it agrees with Tag == 0.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsExternalRelAdded
        {
            get => this is Da.ExternalRelationshipChange.ExternalRelAdded;
        }

        /// <summary>
        /// Factory for case 1; its index must stay in step with the ordering in Tag, since
        /// comparison sorts cases by that number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static ExternalRelationshipChange NewExternalRelRemoved(Types.ExternalRelationshipWithDrivingDate item)
        {
            return new Da.ExternalRelationshipChange.ExternalRelRemoved(item);
        }

        /// <summary>
        /// True exactly when Tag is 1.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsExternalRelRemoved
        {
            get => this is Da.ExternalRelationshipChange.ExternalRelRemoved;
        }

        /// <summary>
        /// Factory for case 2, which wraps both the old and the new relationship in one OldNew
        /// value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        public static ExternalRelationshipChange NewExternalRelModified(
            OldNew<Types.ExternalRelationshipWithDrivingDate,
                Types.ExternalRelationshipWithDrivingDate> item)
        {
            return new Da.ExternalRelationshipChange.ExternalRelModified(item);
        }

        /// <summary>
        /// True exactly when Tag is 2.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsExternalRelModified
        {
            get => this is Da.ExternalRelationshipChange.ExternalRelModified;
        }

        /// <summary>
        /// Derived from the runtime type rather than stored: Modified maps to 2, Removed to 1, and
        /// anything else falls through to 0. That fallthrough only stays correct while
        /// ExternalRelAdded is the only other subclass.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag => this is Da.ExternalRelationshipChange.ExternalRelModified ? 2 :
            this is Da.ExternalRelationshipChange.ExternalRelRemoved ? 1 : 0;

        /// <summary>
        /// Used by the DebuggerDisplay attributes on the base and on every case class. It formats
        /// the value with a different %A format string from ToString.
        /// </summary>
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ExternalRelationshipChange, string>, Unit, string, string, string>(
                    "%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses F# structured %A formatting, so the output shows the case name with its payload
        /// rather than the CLR type name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ExternalRelationshipChange, string>, Unit, string, string,
                    ExternalRelationshipChange>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by case and then by payload, using the F# generic comparer. A null argument
        /// sorts before any non-null value, so a non-null receiver returns 1.
        /// </summary>
        public int CompareTo(ExternalRelationshipChange objToCompare)
        {
            if (this != null)
            {
                if (objToCompare == null)
                    return 1;

                // Both tags are read once so that the final tag subtraction and the equal-case
                // check work on the same numbers.
                var i = this.Tag;
                var j = objToCompare.Tag;
                if (i == j)
                {
                    // Once the tags match, both sides are the same nested class, so the casts
                    // below cannot fail.
                    switch (this.Tag)
                    {
                        case 0:
                        {
                            var thisCase = (Da.ExternalRelationshipChange.ExternalRelAdded) this;
                            var otherCase = (Da.ExternalRelationshipChange.ExternalRelAdded) objToCompare;
                            // The payload provides its own structural CompareTo, which takes the
                            // comparer that nested values should use.
                            return thisCase.item.CompareTo(otherCase.item, Microsoft.FSharp.Core.LanguagePrimitives
                                .GenericComparer);
                        }

                        case 1:
                        {
                            var thisCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) this;
                            var otherCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) objToCompare;
                            return thisCase.item.CompareTo(otherCase.item, Microsoft.FSharp.Core.LanguagePrimitives
                                .GenericComparer);
                        }

                        default:
                        {
                            var thisCase = (Da.ExternalRelationshipChange.ExternalRelModified) this;
                            var otherCase = (Da.ExternalRelationshipChange.ExternalRelModified) objToCompare;
                            // The OldNew payload is compared through the F# generic comparison
                            // helper rather than through a direct method call; the generic
                            // comparer is still passed along.
                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare
                                .GenericComparisonWithComparerIntrinsic(
                                    Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer,
                                    thisCase.item, otherCase.item);
                        }
                    }
                }

                // Tags lie between 0 and 2, so the difference is between -2 and 2 and cannot
                // overflow. For example, Added (0) against Modified (2) gives -2, so added changes
                // sort before modified ones.
                return i - j;
            }

            // Reached only when the receiver is null. A null receiver sorts below a non-null
            // argument and ties with a null one.
            if (objToCompare != null)
                return -1;

            return 0;
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException when the argument is neither null nor an
        /// ExternalRelationshipChange. In this it differs from Equals(object), which returns false.
        /// </summary>
        public int CompareTo(object objToCompare)
        {
            return this.CompareTo((ExternalRelationshipChange)objToCompare);
        }

        /// <summary>
        /// IStructuralComparable form: the same tag-first algorithm as the typed CompareTo, except
        /// that the caller's comparer, not the F# generic comparer, is passed down to the payloads.
        /// </summary>
        public int CompareTo(object objToCompare, System.Collections.IComparer comp)
        {
            var other = (ExternalRelationshipChange)objToCompare;
            if (this != null)
            {
                // A null argument casts to null without throwing, so it is handled here before any
                // member of other is read.
                if ((ExternalRelationshipChange)objToCompare == null)
                    return 1;

                var i = this.Tag;
                var j = other.Tag;
                if (i == j)
                {
                    switch (this.Tag)
                    {
                        case 0:
                        {
                            var thisCase = (Da.ExternalRelationshipChange.ExternalRelAdded) this;
                            var otherCase = (Da.ExternalRelationshipChange.ExternalRelAdded) other;
                            return thisCase.item.CompareTo(otherCase.item, comp);
                        }

                        case 1:
                        {
                            var thisCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) this;
                            var otherCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) other;
                            return thisCase.item.CompareTo(otherCase.item, comp);
                        }

                        default:
                        {
                            var thisCase = (Da.ExternalRelationshipChange.ExternalRelModified) this;
                            var otherCase = (Da.ExternalRelationshipChange.ExternalRelModified) other;
                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare
                                .GenericComparisonWithComparerIntrinsic(comp,
                                    thisCase.item, otherCase.item);
                        }
                    }
                }

                return i - j;
            }

            if ((ExternalRelationshipChange)objToCompare != null)
                return -1;

            return 0;
        }

        /// <summary>
        /// Mixes the case index into the payload hash so that, for example, Added and Removed
        /// holding the same relationship usually hash differently. The payload is hashed with the
        /// supplied comparer, which keeps this consistent with Equals(ExternalRelationshipChange,
        /// IEqualityComparer).
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this == null)
                return 0;

            var tag = this.Tag;
            switch (tag)
            {
                case 0:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelAdded) this;
                    var num = 0;
                    // With num fixed at the case index, (num << 6) + (num >> 2) contributes 0 for
                    // Added, 64 for Removed (64 + 0) and 128 for Modified (128 + 0). The result is
                    // that payload hash plus the shared constant, so only the case offset
                    // separates cases with equal payloads.
                    return -1640531527 + (thisCase.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                }

                case 1:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) this;
                    var num = 1;
                    return -1640531527 + (thisCase.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                }

                default:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelModified) this;
                    var num = 2;
                    // The OldNew payload is hashed through the F# generic hash helper with the
                    // caller's comparer, matching how the Equals overloads compare it.
                    return -1640531527 +
                           (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(
                               comp, thisCase.item) +
                            ((num << 6) + (num >> 2)));
                }
            }
        }

        /// <summary>
        /// Sealed so that no case can change hashing. It routes through the F# generic equality
        /// comparer, so values that Equals treats as equal also hash equally.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality: a case mismatch is an immediate false, and only same-case payloads
        /// are compared, each with the supplied comparer.
        /// </summary>
        public bool Equals(ExternalRelationshipChange objToCompare, System.Collections.IEqualityComparer comp)
        {
            if (this == null)
                return objToCompare == null;

            if (objToCompare == null)
                return false;

            var i = this.Tag;
            var j = objToCompare.Tag;
            // Tags are checked before any cast, which is what makes the casts in the switch valid.
            if (i != j)
                return false;

            switch (this.Tag)
            {
                case 0:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelAdded) this;
                    var otherCase = (Da.ExternalRelationshipChange.ExternalRelAdded) objToCompare;
                    return thisCase.item.Equals(otherCase.item, comp);
                }

                case 1:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) this;
                    var otherCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) objToCompare;
                    return thisCase.item.Equals(otherCase.item, comp);
                }

                default:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelModified) this;
                    var otherCase = (Da.ExternalRelationshipChange.ExternalRelModified) objToCompare;
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(
                        comp, thisCase.item,
                        otherCase.item);
                }
            }
        }

        /// <summary>
        /// Any object that is not an ExternalRelationshipChange, null included, yields false rather
        /// than an exception.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            var objTemp = obj as ExternalRelationshipChange;
            if (objTemp == null)
                return false;
            else
                return this.Equals(objTemp, comp);
        }

        /// <summary>
        /// IEquatable form used by generic collections. It follows the same tag-then-payload path
        /// but without a comparer argument.
        /// </summary>
        public bool Equals(ExternalRelationshipChange objToCompare)
        {
            if (this == null)
                return objToCompare == null;

            if (objToCompare == null)
                return false;

            var i = this.Tag;
            var j = objToCompare.Tag;
            if (i != j)
                return false;

            switch (this.Tag)
            {
                case 0:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelAdded) this;
                    var otherCase = (Da.ExternalRelationshipChange.ExternalRelAdded) objToCompare;
                    return thisCase.item.Equals(otherCase.item);
                }

                case 1:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) this;
                    var otherCase = (Da.ExternalRelationshipChange.ExternalRelRemoved) objToCompare;
                    return thisCase.item.Equals(otherCase.item);
                }

                default:
                {
                    var thisCase = (Da.ExternalRelationshipChange.ExternalRelModified) this;
                    var otherCase = (Da.ExternalRelationshipChange.ExternalRelModified) objToCompare;
                    // The OldNew payload goes through the F# generic equality helper, since no
                    // comparer is available in this overload.
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                        thisCase.item, otherCase.item);
                }
            }
        }

        /// <summary>
        /// Sealed, and pattern-matched with as, so a value of another type or a null argument is
        /// simply not equal.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var objTemp = obj as ExternalRelationshipChange;
            if (objTemp == null)
                return false;
            else
                return this.Equals(objTemp);
        }

        /// <summary>
        /// Case 0 of the union. It holds one relationship, exposed through Item, and is created
        /// only through NewExternalRelAdded because its constructor is internal.
        /// </summary>
        [System.Serializable]
        [
            System.Diagnostics.DebuggerTypeProxy(
                typeof(Da.ExternalRelationshipChange._Da_ExternalRelAdded_DebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ExternalRelAdded : Da.ExternalRelationshipChange
        {
            /// <summary>
            /// Readonly, so a case value cannot change after construction; the hashing and ordering
            /// above rely on the payload staying put. Hidden in the debugger because the proxy
            /// shows it as Item.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Types.ExternalRelationshipWithDrivingDate item;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(Da.ExternalRelationshipChange))]
            [DebuggerNonUserCode]
            internal ExternalRelAdded(Types.ExternalRelationshipWithDrivingDate item)
            {
                this.item = item;
            }

            /// <summary>
            /// The field mapping (case 0, field 0) lets F# pattern matching and reflection find
            /// this payload.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Types.ExternalRelationshipWithDrivingDate Item => this.item;
        }

        /// <summary>
        /// Case 1, shaped the same way as ExternalRelAdded; only its type, and therefore its Tag,
        /// differs.
        /// </summary>
        [System.Serializable]
        [
            System.Diagnostics.DebuggerTypeProxy(
                typeof(Da.ExternalRelationshipChange._Da_ExternalRelRemoved_DebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ExternalRelRemoved : Da.ExternalRelationshipChange
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Types.ExternalRelationshipWithDrivingDate item;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(Da.ExternalRelationshipChange))]
            [DebuggerNonUserCode]
            internal ExternalRelRemoved(Types.ExternalRelationshipWithDrivingDate item)
            {
                this.item = item;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Types.ExternalRelationshipWithDrivingDate Item => this.item;
        }

        /// <summary>
        /// Case 2, the only case whose payload is an OldNew pair rather than a single relationship.
        /// </summary>
        [System.Serializable]
        [
            System.Diagnostics.DebuggerTypeProxy(
                typeof(Da.ExternalRelationshipChange._Da_ExternalRelModified_DebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ExternalRelModified : Da.ExternalRelationshipChange
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly OldNew<Types.ExternalRelationshipWithDrivingDate,
                Types.ExternalRelationshipWithDrivingDate> item;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(Da.ExternalRelationshipChange))]
            [DebuggerNonUserCode]
            internal ExternalRelModified(
                OldNew<Types.ExternalRelationshipWithDrivingDate,
                    Types.ExternalRelationshipWithDrivingDate> item)
            {
                this.item = item;
            }

            /// <summary>
            /// The mapping (case 2, field 0) marks this OldNew value as the single field of the
            /// modified case.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public OldNew<Types.ExternalRelationshipWithDrivingDate,
                Types.ExternalRelationshipWithDrivingDate> Item => this.item;
        }

        /// <summary>
        /// Named in the DebuggerTypeProxy attribute on ExternalRelAdded. It wraps the case so that
        /// the debugger lists only Item instead of the raw fields.
        /// </summary>
        internal class _Da_ExternalRelAdded_DebugTypeProxy
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Da.ExternalRelationshipChange.ExternalRelAdded _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(Da.ExternalRelationshipChange))]
            [DebuggerNonUserCode]
            public _Da_ExternalRelAdded_DebugTypeProxy(Da.ExternalRelationshipChange.ExternalRelAdded obj)
            {
                // Holds the inspected case so that Item can read its internal field directly.
                this._obj = obj;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Types.ExternalRelationshipWithDrivingDate Item => this._obj.item;
        }

        /// <summary>
        /// Debugger view for ExternalRelRemoved, showing its payload as Item.
        /// </summary>
        internal class _Da_ExternalRelRemoved_DebugTypeProxy
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Da.ExternalRelationshipChange.ExternalRelRemoved _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(Da.ExternalRelationshipChange))]
            [DebuggerNonUserCode]
            public _Da_ExternalRelRemoved_DebugTypeProxy(Da.ExternalRelationshipChange.ExternalRelRemoved obj)
            {
                this._obj = obj;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Types.ExternalRelationshipWithDrivingDate Item => this._obj.item;
        }

        /// <summary>
        /// Debugger view for ExternalRelModified; its Item shows the whole OldNew pair.
        /// </summary>
        internal class _Da_ExternalRelModified_DebugTypeProxy
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Da.ExternalRelationshipChange.ExternalRelModified _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(Da.ExternalRelationshipChange))]
            [DebuggerNonUserCode]
            public _Da_ExternalRelModified_DebugTypeProxy(Da.ExternalRelationshipChange.ExternalRelModified obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the OldNew payload exactly as stored, so the debugger can expand it to show
            /// the old and the new values.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public OldNew<Types.ExternalRelationshipWithDrivingDate,
                Types.ExternalRelationshipWithDrivingDate> Item => this._obj.item;
        }
    }
}
