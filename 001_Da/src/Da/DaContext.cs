/*
 * Defines RevisionTargetProps, a closed set of seven cases, each a nested subclass that carries
 * one payload whose type is one of Fields1, Fields2, Fields4, Fields5 or Fields7. Callers build
 * values through the static New* factories, and each case's constructor fixes an integer tag in
 * the base class; the Is* properties and Tag read that tag back. Equality, hashing and ordering
 * check for null first, then compare tags, and only when the tags match do they pass both values
 * to UnionOps to compare the payloads. ToString and the debugger display format the value with
 * FSharp.Core's %A printing, and a proxy class for each case shows the payload in the debugger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Da;

namespace Da
{
    /// <summary>
    /// The SumType mapping marks this class as a union to FSharp.Core, so its reflection and
    /// printing treat the nested subclasses as cases. Because the constructor is internal, no code
    /// outside this assembly can add a case, and the seven tags 0 to 6 stay the whole range that
    /// comparisons and Is* checks must handle.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    public abstract class RevisionTargetProps : global::System.IEquatable<global::Da.RevisionTargetProps>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Da.RevisionTargetProps>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Case number, set once by the constructor of the concrete case and never changed. It is
        /// the single value the Is* properties, Tag, CompareTo and Equals read to tell cases apart.
        /// It is hidden from the debugger because Tag already shows it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Only the nested case classes call this constructor, each passing a fixed number
        /// (Activity 0 up to SchedulingOptions 6). The DynamicDependency attribute asks the trimmer
        /// to keep this type's fields, properties and nested types, so reflection-based printing
        /// and comparison still find them after trimming.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
        internal RevisionTargetProps(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Factory for case 0. The UnionCase index on this method matches the 0 that Activity
        /// passes to the base constructor, so reflection over the union and the Tag value agree.
        /// The Fields2 payload is stored as given, with no null check.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static global::Da.RevisionTargetProps NewActivity(Fields2<string, string> item)
        {
            return new global::Da.RevisionTargetProps.Activity(item);
        }


        /// <summary>
        /// True exactly when the value was built by NewActivity, since only Activity passes tag 0.
        /// It is hidden from the debugger's member list like the other Is* properties.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsActivity
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return Tag == 0;
            }
        }

        /// <summary>
        /// Factory for case 1, the only case with a seven-string payload. Its UnionCase index 1
        /// must stay equal to the tag ActivityWithExternal passes to its base, or ordering and the
        /// Is* checks would disagree with reflection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static global::Da.RevisionTargetProps NewActivityWithExternal(
          Fields7<string, string, string, string, string, string, string> item)
        {
            return new global::Da.RevisionTargetProps.ActivityWithExternal(item);
        }


        /// <summary>
        /// Reads the shared tag, so it costs the same as the other Is* checks and needs no type
        /// test.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsActivityWithExternal
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return Tag == 1;
            }
        }

        /// <summary>
        /// Factory for case 2, holding a five-string payload. Renumbering the cases would change
        /// the order CompareTo reports, because that order comes from the tags.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        public static global::Da.RevisionTargetProps NewRelationship(
          Fields5<string, string, string, string, string> item)
        {
            return new global::Da.RevisionTargetProps.Relationship(item);
        }


        /// <summary>
        /// True only for values made by NewRelationship, which is the one case that passes tag 2.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsRelationship
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return Tag == 2;
            }
        }

        /// <summary>
        /// Factory for case 3. WbsNode has the same payload type as Activity, so only the tag tells
        /// the two apart: NewWbsNode and NewActivity given equal payloads still compare unequal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        public static global::Da.RevisionTargetProps NewWbsNode(Fields2<string, string> item)
        {
            return new global::Da.RevisionTargetProps.WbsNode(item);
        }


        /// <summary>
        /// Checks for tag 3; a WbsNode and an Activity with equal payloads differ only here.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsWbsNode
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return Tag == 3;
            }
        }

        /// <summary>
        /// Factory for case 4. Calendar and SchedulingOptions share the one-string payload type, so
        /// as with Activity and WbsNode, the tag alone separates them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        public static global::Da.RevisionTargetProps NewCalendar(Fields1<string> item)
        {
            return new global::Da.RevisionTargetProps.Calendar(item);
        }


        /// <summary>
        /// True only for tag 4, which only Calendar sets.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsCalendar
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return Tag == 4;
            }
        }

        /// <summary>
        /// Factory for case 5. This is the one case whose payload holds integers instead of
        /// strings, so its payload comparison works on numbers rather than text.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
        public static global::Da.RevisionTargetProps NewStructureChange(
          Fields4<int, int, int, int> item)
        {
            return new global::Da.RevisionTargetProps.StructureChange(item);
        }


        /// <summary>
        /// True only for tag 5, set by StructureChange.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsStructureChange
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return Tag == 5;
            }
        }

        /// <summary>
        /// Factory for case 6, the highest tag. In CompareTo it sorts after every other case
        /// whatever the payloads are.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
        public static global::Da.RevisionTargetProps NewSchedulingOptions(Fields1<string> item)
        {
            return new global::Da.RevisionTargetProps.SchedulingOptions(item);
        }


        /// <summary>
        /// True only for tag 6, set by SchedulingOptions.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsSchedulingOptions
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return Tag == 6;
            }
        }

        /// <summary>
        /// Public read of the case number, from 0 to 6. A switch on Tag lets callers branch without
        /// a type test, and each Is* property is built on it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Target of the DebuggerDisplay attribute on the class and on each case, so the debugger
        /// shows the formatted union text instead of the type name. It uses a different format
        /// string from ToString and returns the text typed as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal object __DebugDisplay()
        {
            // Builds an FSharp.Core printf formatter from the format string and applies it to this
            // value, giving the formatted text for the debugger.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.RevisionTargetProps, string>>(
                new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.RevisionTargetProps, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(
               this);
        }

        /// <summary>
        /// Formats the value with FSharp.Core's %A structured printing, which looks at the concrete
        /// case and its Item payload through reflection; the DynamicDependency attributes keep
        /// those members available for that lookup after trimming.
        /// </summary>
        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.RevisionTargetProps, string>>(
                new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.RevisionTargetProps, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.RevisionTargetProps>("%+A")).Invoke(
               this);
        }

        /// <summary>
        /// Orders values first by case and then by payload. A null argument sorts below any value,
        /// so a non-null value compared with null returns 1.
        /// </summary>
        public int CompareTo(global::Da.RevisionTargetProps obj)
        {
            if (this is object)
            {
                if (obj is object)
                {
                    // The tags are read straight from the field rather than through Tag; either
                    // gives the same number.
                    int num = this._tag;
                    int num2 = obj._tag;
                    // For different cases the result is the difference of the tags, which lie
                    // between 0 and 6, so the subtraction cannot overflow. For example, Activity
                    // (0) against Calendar (4) gives 0 - 4 = -4. Only when the tags are equal are
                    // both values handed to UnionOps.Compare to compare their payloads.
                    return num == num2
                        ? UnionOps.Compare(this, obj, null)
                        : num - num2;
                }
                else
                    return 1;
            }
            else
            {
                // The branch for a null receiver returns 0 when the argument is also null and -1
                // otherwise, the mirror image of the argument checks above.
                return obj is object ? -1 : 0;
            }
        }

        /// <summary>
        /// The argument is cast directly, so an object of any other type throws
        /// InvalidCastException rather than returning a result, while null passes the cast and
        /// reaches the null handling in the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((global::Da.RevisionTargetProps)obj);
        }

        /// <summary>
        /// Comparison for IStructuralComparable: the same rule of tag first and payload second, but
        /// the payload comparison goes through the comparer the caller supplies.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // Same direct cast as the untyped CompareTo: a non-matching type throws, and null
            // continues as a null argument.
            var obj2 = (global::Da.RevisionTargetProps)obj;
            if (this is object)
            {
                if (obj2 is object)
                {
                    int num = this._tag;
                    int num2 = obj2._tag;
                    // As in the typed CompareTo, different tags give their difference, such as
                    // WbsNode (3) against Relationship (2) giving 1. Equal tags pass the supplied
                    // comparer, with both values, to UnionOps.CompareWith.
                    return num == num2
                        ? UnionOps.CompareWith(comp, this, obj2, null)
                        : num - num2;
                }
                else
                    return 1;
            }
            else
            {
                return obj2 is object ? -1 : 0;
            }
        }

        /// <summary>
        /// Hash for IStructuralEquatable. It passes the supplied equality comparer and this value
        /// to UnionOps.HashWith, so two values that Equals(obj, comp) reports as equal under the
        /// same comparer should hash alike.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            return this is object
                       ? UnionOps.HashWith(comp, this, null)
                       : 0;
        }

        /// <summary>
        /// Sealed so that no case class can override hashing apart from Equals. It uses
        /// FSharp.Core's GenericEqualityComparer, so the hash follows the same structural rules as
        /// the other members here rather than object identity.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality using the caller's comparer. Null equals only null, different cases
        /// are never equal, and equal cases are decided by UnionOps.EqualsWith over the payloads.
        /// </summary>
        public bool Equals(RevisionTargetProps obj, System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                if (obj is object)
                {
                    int num = this._tag;
                    int num2 = obj._tag;
                    // The tag test comes first, so two cases that share a payload type, such as
                    // Calendar and SchedulingOptions, are never treated as equal, and UnionOps is
                    // reached only for values of the same case.
                    if (num == num2)
                    {
                        return UnionOps.EqualsWith(this, obj, comp, null);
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
                // Reached only for a null receiver: equal exactly when the argument is also null.
                return !(obj is object);
            }
        }

        /// <summary>
        /// Untyped overload for IStructuralEquatable. It uses the as operator, so an object of any
        /// other type, or null, yields false instead of throwing, unlike the untyped CompareTo.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            global::Da.RevisionTargetProps objTyped;
            // The as cast and the null check share one expression; a successful cast goes on to
            // the typed overload with the same comparer.
            return (objTyped = (obj as global::Da.RevisionTargetProps)) is object
                       ? this.Equals(objTyped, comp)
                       : false;
        }

        /// <summary>
        /// Equality for IEquatable with no comparer argument. It follows the same null and tag
        /// rules as the comparer overload but decides equal tags with UnionOps.EqualsStrict.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(global::Da.RevisionTargetProps obj)
        {
            if (this is object)
            {
                if (obj is object)
                {
                    var num = this._tag;
                    var num2 = obj._tag;
                    // Different tags give false at once. For example, NewActivity and NewWbsNode
                    // built from the same Fields2 value are unequal here, because their tags are 0
                    // and 3.
                    return num == num2
                        ? UnionOps.EqualsStrict(this, obj, null)
                        : false;
                }
                else
                    return false;
            }
            else
            {
                return !(obj is object);
            }
        }

        /// <summary>
        /// Sealed alongside GetHashCode so that equality and hashing stay defined once, in the base
        /// class, for all seven cases.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            global::Da.RevisionTargetProps objTyped;
            // A non-RevisionTargetProps argument or null gives false; otherwise the typed Equals
            // decides.
            return (objTyped = (obj as global::Da.RevisionTargetProps)) is object
                       ? this.Equals(objTyped)
                       : false;
        }

        /// <summary>
        /// Case 0. Instances come from NewActivity, because the constructor is internal. The proxy
        /// attribute makes the debugger show ActivityProxy's Item in place of the hidden field.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Da.RevisionTargetProps.ActivityProxy))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class Activity : global::Da.RevisionTargetProps
        {
            /// <summary>
            /// Payload for this case, set once in the constructor. The base class's Equals,
            /// CompareTo and hashing hand the whole value to UnionOps, which compares or hashes
            /// this payload.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Fields2<string, string> item;
            /// <summary>
            /// Passing 0 to the base constructor is what makes IsActivity true; this number must
            /// match the UnionCase index on NewActivity.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            internal Activity(Fields2<string, string> item)
                : base(0)
            {
                this.item = item;
            }

            /// <summary>
            /// The Field mapping (case 0, field 0) tells FSharp.Core that this property is the
            /// case's only field, which %A printing and reflection over the union rely on.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields2<string, string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 1, the case with the largest payload, seven strings. It is built only through
        /// NewActivityWithExternal and passes tag 1 to the base.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Da.RevisionTargetProps.ActivityWithExternalProxy))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class ActivityWithExternal : global::Da.RevisionTargetProps
        {
            /// <summary>
            /// Seven-string payload, set once by the constructor and read through Item.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Fields7<string, string, string, string, string, string, string> item;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            internal ActivityWithExternal(
              Fields7<string, string, string, string, string, string, string> item):
                base(1)
            {
                this.item = item;
            }

            /// <summary>
            /// Mapped as field 0 of case 1, matching the UnionCase index on
            /// NewActivityWithExternal.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields7<string, string, string, string, string, string, string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 2, carrying five strings and passing tag 2 to the base. Built through
        /// NewRelationship.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Da.RevisionTargetProps.RelationshipProxy))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class Relationship : global::Da.RevisionTargetProps
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Fields5<string, string, string, string, string> item;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            internal Relationship(Fields5<string, string, string, string, string> item):

                base(2)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 2; the first number in the mapping has to match the case's tag.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields5<string, string, string, string, string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 3. Its payload type matches Activity's, so values of the two cases differ only in
        /// the tag 3 set here.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Da.RevisionTargetProps.WbsNodeProxy))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class WbsNode : global::Da.RevisionTargetProps
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Fields2<string, string> item;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            internal WbsNode(Fields2<string, string> item)
                : base(3)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 3, read by reflection-based printing and comparison.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields2<string, string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 4, a single-string payload under tag 4. It has the same payload type as
        /// SchedulingOptions, so the tag is what keeps them apart.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Da.RevisionTargetProps.CalendarProxy))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class Calendar : global::Da.RevisionTargetProps
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Fields1<string> item;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            internal Calendar(Fields1<string> item):

                base(4)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 4.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields1<string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 5, the one case whose payload is four integers. It passes tag 5 to the base and is
        /// built through NewStructureChange.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Da.RevisionTargetProps.StructureChangeProxy))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class StructureChange : global::Da.RevisionTargetProps
        {
            /// <summary>
            /// Four-integer payload, set once; comparisons of two StructureChange values work on
            /// these numbers.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Fields4<int, int, int, int> item;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            internal StructureChange(Fields4<int, int, int, int> item):

                base(5)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 5.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields4<int, int, int, int> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 6, the last tag, so any SchedulingOptions value sorts after all other cases in
        /// CompareTo. It is built through NewSchedulingOptions.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Da.RevisionTargetProps.SchedulingOptionsProxy))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class SchedulingOptions : global::Da.RevisionTargetProps
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Fields1<string> item;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            internal SchedulingOptions(Fields1<string> item):
                base(6)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 6.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields1<string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Activity, named by the DebuggerTypeProxy attribute on that class. It
        /// holds the inspected case and shows its payload as Item, since the field itself is hidden
        /// from the debugger.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class ActivityProxy
        {
            /// <summary>
            /// The value being inspected, passed in by the debugger through the constructor; it is
            /// hidden so that only Item shows.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.RevisionTargetProps.Activity _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            public ActivityProxy(global::Da.RevisionTargetProps.Activity obj) { this._obj = obj; }

            /// <summary>
            /// Reads the internal field directly rather than the public Item property; both return
            /// the same payload.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields2<string, string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ActivityWithExternal, showing the seven-string payload as Item.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class ActivityWithExternalProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.RevisionTargetProps.ActivityWithExternal _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            public ActivityWithExternalProxy(global::Da.RevisionTargetProps.ActivityWithExternal obj) { this._obj = obj; }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields7<string, string, string, string, string, string, string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    // Returns the inspected value's internal payload field.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Relationship, showing the five-string payload as Item.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class RelationshipProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.RevisionTargetProps.Relationship _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            public RelationshipProxy(global::Da.RevisionTargetProps.Relationship obj) { this._obj = obj; }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields5<string, string, string, string, string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for WbsNode. It has the same shape as ActivityProxy but wraps the case 3
        /// class.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class WbsNodeProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.RevisionTargetProps.WbsNode _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            public WbsNodeProxy(global::Da.RevisionTargetProps.WbsNode obj) { this._obj = obj; }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields2<string, string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Calendar, showing its one-string payload.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class CalendarProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.RevisionTargetProps.Calendar _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            public CalendarProxy(global::Da.RevisionTargetProps.Calendar obj) { this._obj = obj; }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields1<string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for StructureChange, showing its four integers as Item.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class StructureChangeProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.RevisionTargetProps.StructureChange _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            public StructureChangeProxy(global::Da.RevisionTargetProps.StructureChange obj) { this._obj = obj; }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields4<int, int, int, int> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for SchedulingOptions, the last of the seven proxies, one for each case.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class SchedulingOptionsProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.RevisionTargetProps.SchedulingOptions _obj;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.RevisionTargetProps))]
            public SchedulingOptionsProxy(global::Da.RevisionTargetProps.SchedulingOptions obj) { this._obj = obj; }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Fields1<string> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    // Like every proxy, this returns the stored payload unchanged, so viewing a
                    // value in the debugger does not change it.
                    return _obj.item;
                }
            }
        }
    }
}
