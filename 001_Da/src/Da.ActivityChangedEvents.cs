/*
 * Defines three read-only record types. Each holds one activity's id with values from before and
 * after a change: an actual finish (also tagged with a source project), a remaining duration
 * paired with a progress value, and suspend and resume values. Each is filled through its
 * constructor and read through getter-only properties. Equality and comparison walk the fields in
 * declaration order and stop at the first difference, while the hash folds them from last to
 * first. Optional values use FSharpValueOption<int>, where ValueNone marks an absent value, and
 * the types share no state and need no call order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Da;

/// Definindo os tipos de dados que representam as situações a que o gestor pode ser notificado,
/// a que chamamos de eventos de materialização e de eventos de negócio.
///
/// Eventos de materialização são aqueles em não há perda de informação
/// alguma se tais eventos não forem persistidos. Esses são tipos que podem
/// ser derivados a partir do estado do sistema do momento em que requisitado o relatório.
///
/// Já os eventos de negócio são aqueles em que se perde informação nas default das atualizações
/// dos dados, os quais precisam ser persistidos para processamento futuro.
///
/// Eventos de negócio seriam apropriadamente nomeados como eventos do passado, por exemplo, data
/// de encerramento depois alterada; progresso (ou duração realizada) depois alterados(etc).
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ActualFinishImproperlyChangedEvent : IEquatable<ActualFinishImproperlyChangedEvent>, IComparable<ActualFinishImproperlyChangedEvent>, IComparable, IStructuralEquatable, IStructuralComparable{
/// <summary>
/// Identifies the project the activity came from; it is the first field checked by both comparison
/// and equality, ahead of actId.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int _sourceProject;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int _actId;
/// <summary>
/// Actual finish before and after the change; either side can be ValueNone when there is no value
/// on that side.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal FSharpValueOption<int> _beforeActualFinish;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal FSharpValueOption<int> _afterActualFinish;
/// <summary>
/// Properties only read the backing fields and the type exposes no setters, so an instance keeps
/// its constructor values when used as a dictionary key or in a sorted set.
/// </summary>
[CompilationMapping(SourceConstructFlags.Field, 0)]
public int sourceProject {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._sourceProject);
}
}
[CompilationMapping(SourceConstructFlags.Field, 1)]
public int actId {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._actId);
}
}
[CompilationMapping(SourceConstructFlags.Field, 2)]
public FSharpValueOption<int> beforeActualFinish {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._beforeActualFinish);
}
}
[CompilationMapping(SourceConstructFlags.Field, 3)]
public FSharpValueOption<int> afterActualFinish {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._afterActualFinish);
}
}
/// <summary>
/// Copies the arguments straight into the fields with no validation, so any int and ValueNone on
/// either option are accepted. DynamicDependency keeps public properties and constructors from
/// being trimmed away, so reflection, such as the %+A printing in ToString, can still find them.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties|global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors, typeof(global::Da.ActualFinishImproperlyChangedEvent))]public ActualFinishImproperlyChangedEvent(int sourceProject, int actId, FSharpValueOption<int> beforeActualFinish, FSharpValueOption<int> afterActualFinish){
this._sourceProject = sourceProject;
this._actId = actId;
this._beforeActualFinish = beforeActualFinish;
this._afterActualFinish = afterActualFinish;
}
/// <summary>
/// Formats with FSharp.Core's "%+A" structured printer, which lists each record field by name with
/// its value; the exact layout comes from FSharp.Core.
/// </summary>
public override string ToString(){
return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ActualFinishImproperlyChangedEvent, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ActualFinishImproperlyChangedEvent, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.ActualFinishImproperlyChangedEvent>("%+A")).Invoke(this);
}
/// <summary>
/// Lexicographic comparison where the first differing field pair decides. Example: sourceProject 1
/// vs 1 ties, then actId 4 vs 9 gives -1, and the option fields are never examined. The comparer is
/// passed to the option comparisons so IStructuralComparable callers can supply their own.
/// </summary>
int CompareFields(ActualFinishImproperlyChangedEvent other, global::System.Collections.IComparer comp){
int num = this._sourceProject.CompareTo(other._sourceProject);
if(num != 0) {
return num;
}
num = this._actId.CompareTo(other._actId);
if(num != 0) {
return num;
}
// For value options, ValueNone sorts before any ValueSome, and two ValueSome values compare by
// their ints.
num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(comp, this._beforeActualFinish, other._beforeActualFinish);
if(num != 0) {
return num;
}
return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(comp, this._afterActualFinish, other._afterActualFinish);
}
/// <summary>
/// A null argument sorts before any instance, so x.CompareTo(null) is 1; otherwise fields are
/// compared with FSharp.Core's generic comparer.
/// </summary>
public int CompareTo(ActualFinishImproperlyChangedEvent obj){
if((object)(this) != null) {
if((object)(obj) != null) {
return this.CompareFields(obj, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
}
 else {
return 1;
}
}
 else {
if((object)(obj) != null) {
return -1;
}
 else {
return 0;
}
}
}
/// <summary>
/// The cast throws InvalidCastException when obj is another type; null passes the cast and yields 1
/// from the typed overload.
/// </summary>
public int CompareTo(object obj){
return this.CompareTo(((global::Da.ActualFinishImproperlyChangedEvent)(obj)));
}
/// <summary>
/// Same null rules as the typed CompareTo, but the caller's comparer is used for the option fields;
/// an object of another type throws at the cast.
/// </summary>
public int CompareTo(object obj, global::System.Collections.IComparer comp){
global::Da.ActualFinishImproperlyChangedEvent obj2 = ((global::Da.ActualFinishImproperlyChangedEvent)(obj));
if((object)(this) != null) {
if((object)(obj2) != null) {
return this.CompareFields(obj2, comp);
}
 else {
return 1;
}
}
 else {
if(((object)(((global::Da.ActualFinishImproperlyChangedEvent)(obj)))) != null) {
return -1;
}
 else {
return 0;
}
}
}
/// <summary>
/// Folds fields from last to first into an accumulator starting at 0. Each step adds a fixed
/// constant, the field's hash, and the accumulator shifted left 6 plus shifted right 2. Equal field
/// values give equal hashes, matching Equals; option hashes go through comp.
/// </summary>
public int GetHashCode(global::System.Collections.IEqualityComparer comp){
if((object)(this) != null) {
int num = 0;
// Worked step: with num at 0 both shift terms are 0, so num becomes the constant plus the hash of
// afterActualFinish; later steps mix in the previous num through the shifts.
num = (int)-1640531527 + ((global::Microsoft.FSharp.Core.FSharpValueOption<int>)this._afterActualFinish).GetHashCode(comp) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + ((global::Microsoft.FSharp.Core.FSharpValueOption<int>)this._beforeActualFinish).GetHashCode(comp) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + (this._actId) + (((int)num <<(int)(6))+((int)num >> (int)2));
// sourceProject is mixed in last; int fields contribute their raw value rather than a computed
// hash.
num = (int)-1640531527 + (this._sourceProject) + (((int)num <<(int)(6))+((int)num >> (int)2));
return num;
}
 else {
return 0;
}
}
/// <summary>
/// Uses FSharp.Core's generic equality comparer so that the parameterless hash agrees with
/// Equals(object).
/// </summary>
public sealed override int GetHashCode(){
return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// Compares fields in declaration order and stops at the first mismatch; option fields use comp
/// through their structural Equals. A null argument is never equal.
/// </summary>
public bool Equals(ActualFinishImproperlyChangedEvent obj, global::System.Collections.IEqualityComparer comp){
if((object)(this) != null) {
if((object)(obj) != null) {
if(this._sourceProject == obj._sourceProject) {
if(this._actId == obj._actId) {
if(this._beforeActualFinish.Equals((object)obj._beforeActualFinish, comp)) {
return this._afterActualFinish.Equals((object)obj._afterActualFinish, comp);
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return true && obj is null;
}
}
/// <summary>
/// Uses as rather than a cast, so null or an object of another type gives false instead of
/// throwing.
/// </summary>
public bool Equals(object obj, global::System.Collections.IEqualityComparer comp){
global::Da.ActualFinishImproperlyChangedEvent other = (obj as global::Da.ActualFinishImproperlyChangedEvent);
if((object)(other) != null) {
return this.Equals(other, comp);
}
 else {
return false;
}
}
/// <summary>
/// Same field-by-field test as the comparer overload, but option fields use FSharp.Core's generic
/// equality; for int payloads this gives the same answer.
/// </summary>
public bool Equals(ActualFinishImproperlyChangedEvent obj){
if((object)(this) != null) {
if((object)(obj) != null) {
if(this._sourceProject == obj._sourceProject) {
if(this._actId == obj._actId) {
if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(this._beforeActualFinish, obj._beforeActualFinish)) {
return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(this._afterActualFinish, obj._afterActualFinish);
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return true && obj is null;
}
}
/// <summary>
/// Overrides object equality so two events with equal fields count as equal in dictionaries and
/// sets, not only when they are the same reference.
/// </summary>
public sealed override bool Equals(object obj){
global::Da.ActualFinishImproperlyChangedEvent other = (obj as global::Da.ActualFinishImproperlyChangedEvent);
if((object)(other) != null) {
return this.Equals(other);
}
 else {
return false;
}
}
}
/// <summary>
/// Records an activity's remaining duration before and after a change, along with a progress value;
/// all four fields are plain ints with no absent state.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ForecastDurationChangedEvent : IEquatable<ForecastDurationChangedEvent>, IComparable<ForecastDurationChangedEvent>, IComparable, IStructuralEquatable, IStructuralComparable{
/// <summary>
/// actId is the leading sort and equality key, followed by availableProgress, beforeRemDur and
/// afterRemDur in that order.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int _actId;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int _availableProgress;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int _beforeRemDur;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int _afterRemDur;
[CompilationMapping(SourceConstructFlags.Field, 0)]
public int actId {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._actId);
}
}
[CompilationMapping(SourceConstructFlags.Field, 1)]
public int availableProgress {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._availableProgress);
}
}
[CompilationMapping(SourceConstructFlags.Field, 2)]
public int beforeRemDur {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._beforeRemDur);
}
}
[CompilationMapping(SourceConstructFlags.Field, 3)]
public int afterRemDur {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._afterRemDur);
}
}
/// <summary>
/// Stores the four ints as given; nothing checks that durations are non-negative or that before and
/// after differ.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties|global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors, typeof(global::Da.ForecastDurationChangedEvent))]public ForecastDurationChangedEvent(int actId, int availableProgress, int beforeRemDur, int afterRemDur){
this._actId = actId;
this._availableProgress = availableProgress;
this._beforeRemDur = beforeRemDur;
this._afterRemDur = afterRemDur;
}
public override string ToString(){
return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ForecastDurationChangedEvent, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ForecastDurationChangedEvent, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.ForecastDurationChangedEvent>("%+A")).Invoke(this);
}
/// <summary>
/// Compares the four ints in declaration order with int.CompareTo and returns at the first
/// difference. Example: actId 2 vs 2 ties, then availableProgress 50 vs 30 gives 1 without reaching
/// the durations. No comparer is needed because no field is an option.
/// </summary>
int CompareFields(ForecastDurationChangedEvent other){
int num = this._actId.CompareTo(other._actId);
if(num != 0) {
return num;
}
num = this._availableProgress.CompareTo(other._availableProgress);
if(num != 0) {
return num;
}
num = this._beforeRemDur.CompareTo(other._beforeRemDur);
if(num != 0) {
return num;
}
return this._afterRemDur.CompareTo(other._afterRemDur);
}
/// <summary>
/// A null argument sorts first, so CompareTo(null) returns 1.
/// </summary>
public int CompareTo(ForecastDurationChangedEvent obj){
if((object)(this) != null) {
if((object)(obj) != null) {
return this.CompareFields(obj);
}
 else {
return 1;
}
}
 else {
if((object)(obj) != null) {
return -1;
}
 else {
return 0;
}
}
}
public int CompareTo(object obj){
return this.CompareTo(((global::Da.ForecastDurationChangedEvent)(obj)));
}
/// <summary>
/// The comparer argument is not used because every field is an int; only the cast and null handling
/// differ from the typed overload.
/// </summary>
public int CompareTo(object obj, global::System.Collections.IComparer comp){
global::Da.ForecastDurationChangedEvent obj2 = ((global::Da.ForecastDurationChangedEvent)(obj));
if((object)(this) != null) {
if((object)(((global::Da.ForecastDurationChangedEvent)(obj))) != null) {
return this.CompareFields(obj2);
}
 else {
return 1;
}
}
 else {
if(((object)(((global::Da.ForecastDurationChangedEvent)(obj)))) != null) {
return -1;
}
 else {
return 0;
}
}
}
/// <summary>
/// Same fold as the other events, last field first. comp goes unused because the int fields are
/// added directly. Example: if afterRemDur is 0, the first step leaves num equal to the constant.
/// </summary>
public int GetHashCode(global::System.Collections.IEqualityComparer comp){
if((object)(this) != null) {
int num = 0;
num = (int)-1640531527 + (this._afterRemDur) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + (this._beforeRemDur) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + (this._availableProgress) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + (this._actId) + (((int)num <<(int)(6))+((int)num >> (int)2));
return num;
}
 else {
return 0;
}
}
public sealed override int GetHashCode(){
return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// All four ints must match; comp is not consulted.
/// </summary>
public bool Equals(ForecastDurationChangedEvent obj, global::System.Collections.IEqualityComparer comp){
if((object)(this) != null) {
if((object)(obj) != null) {
if(this._actId == obj._actId) {
if(this._availableProgress == obj._availableProgress) {
if(this._beforeRemDur == obj._beforeRemDur) {
return this._afterRemDur == obj._afterRemDur;
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return true && obj is null;
}
}
/// <summary>
/// Null or an object of another type yields false.
/// </summary>
public bool Equals(object obj, global::System.Collections.IEqualityComparer comp){
global::Da.ForecastDurationChangedEvent self = this;
global::Da.ForecastDurationChangedEvent other = (obj as global::Da.ForecastDurationChangedEvent);
if((object)(other) != null) {
return self.Equals(other, comp);
}
 else {
return false;
}
}
/// <summary>
/// Signed change in remaining duration, negative when it shrank. Example: beforeRemDur 10 and
/// afterRemDur 4 give -6, while 3 to 8 gives 5. It takes no part in equality, comparison or
/// hashing, since both of its inputs already do.
/// </summary>
public int Delta {
get{
return this._afterRemDur - this._beforeRemDur;
}
}
/// <summary>
/// Same test as the comparer overload; this is the overload reached through IEquatable, for example
/// by generic collections.
/// </summary>
public bool Equals(ForecastDurationChangedEvent obj){
if((object)(this) != null) {
if((object)(obj) != null) {
if(this._actId == obj._actId) {
if(this._availableProgress == obj._availableProgress) {
if(this._beforeRemDur == obj._beforeRemDur) {
return this._afterRemDur == obj._afterRemDur;
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return true && obj is null;
}
}
/// <summary>
/// Returns false for null or another type and otherwise delegates to the typed Equals.
/// </summary>
public sealed override bool Equals(object obj){
global::Da.ForecastDurationChangedEvent other = (obj as global::Da.ForecastDurationChangedEvent);
if((object)(other) != null) {
return this.Equals(other);
}
 else {
return false;
}
}
}
/// <summary>
/// Records the suspend and resume values of one activity before and after a change; each of the
/// four is optional, so a missing suspend or resume is ValueNone.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SuspendResumeChangedEvent : IEquatable<SuspendResumeChangedEvent>, IComparable<SuspendResumeChangedEvent>, IComparable, IStructuralEquatable, IStructuralComparable{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int _actId;
/// <summary>
/// The before pair and after pair are kept side by side; comparison order is beforeSuspend,
/// beforeResume, afterSuspend, afterResume.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal FSharpValueOption<int> _beforeSuspend;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal FSharpValueOption<int> _beforeResume;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal FSharpValueOption<int> _afterSuspend;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal FSharpValueOption<int> _afterResume;
[CompilationMapping(SourceConstructFlags.Field, 0)]
public int actId {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._actId);
}
}
[CompilationMapping(SourceConstructFlags.Field, 1)]
public FSharpValueOption<int> beforeSuspend {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._beforeSuspend);
}
}
[CompilationMapping(SourceConstructFlags.Field, 2)]
public FSharpValueOption<int> beforeResume {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._beforeResume);
}
}
[CompilationMapping(SourceConstructFlags.Field, 3)]
public FSharpValueOption<int> afterSuspend {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._afterSuspend);
}
}
[CompilationMapping(SourceConstructFlags.Field, 4)]
public FSharpValueOption<int> afterResume {
[global::System.Diagnostics.DebuggerNonUserCode]get{
return (this._afterResume);
}
}
/// <summary>
/// Stores all five values without checks; nothing requires a resume to accompany a suspend or to
/// come after it.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties|global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors, typeof(global::Da.SuspendResumeChangedEvent))]public SuspendResumeChangedEvent(int actId, FSharpValueOption<int> beforeSuspend, FSharpValueOption<int> beforeResume, FSharpValueOption<int> afterSuspend, FSharpValueOption<int> afterResume){
this._actId = actId;
this._beforeSuspend = beforeSuspend;
this._beforeResume = beforeResume;
this._afterSuspend = afterSuspend;
this._afterResume = afterResume;
}
public override string ToString(){
return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<SuspendResumeChangedEvent, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<SuspendResumeChangedEvent, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.SuspendResumeChangedEvent>("%+A")).Invoke(this);
}
/// <summary>
/// Compares only the four option fields, in order, with the given comparer, and returns at the
/// first non-zero result. Callers compare actId first and reach this only on a tie.
/// </summary>
int CompareOptionFields(SuspendResumeChangedEvent other, global::System.Collections.IComparer comp){
int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(comp, this._beforeSuspend, other._beforeSuspend);
if(num != 0) {
return num;
}
num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(comp, this._beforeResume, other._beforeResume);
if(num != 0) {
return num;
}
num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(comp, this._afterSuspend, other._afterSuspend);
if(num != 0) {
return num;
}
return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(comp, this._afterResume, other._afterResume);
}
/// <summary>
/// A null argument sorts first (returns 1); otherwise actId decides, and only equal actIds fall
/// through to the option fields.
/// </summary>
public int CompareTo(SuspendResumeChangedEvent obj){
if((object)(this) != null) {
if((object)(obj) != null) {
// Yields -1, 0 or 1 without subtracting, so it cannot overflow. Example: actId 7 vs 3 gives 1 - 0
// = 1, 3 vs 7 gives 0 - 1 = -1, and equal ids give 0.
int num = (this._actId > obj._actId ? 1 : 0) - (this._actId < obj._actId ? 1 : 0);
if(num < 0) {
return num;
}
 else {
if(num > 0) {
return num;
}
 else {
// On a tie in actId the option fields decide, using FSharp.Core's generic comparer.
return this.CompareOptionFields(obj, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
}
}
}
 else {
return 1;
}
}
 else {
if((object)(obj) != null) {
return -1;
}
 else {
return 0;
}
}
}
public int CompareTo(object obj){
return this.CompareTo(((global::Da.SuspendResumeChangedEvent)(obj)));
}
/// <summary>
/// Same as the typed CompareTo but passes the caller's comparer to the option fields; an object of
/// another type throws at the cast.
/// </summary>
public int CompareTo(object obj, global::System.Collections.IComparer comp){
global::Da.SuspendResumeChangedEvent obj2 = ((global::Da.SuspendResumeChangedEvent)(obj));
if((object)(this) != null) {
if((object)(((global::Da.SuspendResumeChangedEvent)(obj))) != null) {
int num = (this._actId > obj2._actId ? 1 : 0) - (this._actId < obj2._actId ? 1 : 0);
if(num < 0) {
return num;
}
 else {
if(num > 0) {
return num;
}
 else {
return this.CompareOptionFields(obj2, comp);
}
}
}
 else {
return 1;
}
}
 else {
if(((object)(((global::Da.SuspendResumeChangedEvent)(obj)))) != null) {
return -1;
}
 else {
return 0;
}
}
}
/// <summary>
/// Folds afterResume, afterSuspend, beforeResume, beforeSuspend and finally actId. Each step adds
/// the constant, the value's hash and the shifted accumulator, and option hashes go through comp.
/// </summary>
public int GetHashCode(global::System.Collections.IEqualityComparer comp){
if((object)(this) != null) {
int num = 0;
num = (int)-1640531527 + ((global::Microsoft.FSharp.Core.FSharpValueOption<int>)this._afterResume).GetHashCode(comp) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + ((global::Microsoft.FSharp.Core.FSharpValueOption<int>)this._afterSuspend).GetHashCode(comp) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + ((global::Microsoft.FSharp.Core.FSharpValueOption<int>)this._beforeResume).GetHashCode(comp) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + ((global::Microsoft.FSharp.Core.FSharpValueOption<int>)this._beforeSuspend).GetHashCode(comp) + (((int)num <<(int)(6))+((int)num >> (int)2));
num = (int)-1640531527 + (this._actId) + (((int)num <<(int)(6))+((int)num >> (int)2));
return num;
}
 else {
return 0;
}
}
public sealed override int GetHashCode(){
return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// Checks actId, then each option field through its structural Equals with comp, stopping at the
/// first mismatch; a null argument gives false.
/// </summary>
public bool Equals(SuspendResumeChangedEvent obj, global::System.Collections.IEqualityComparer comp){
if((object)(this) != null) {
if((object)(obj) != null) {
if(this._actId == obj._actId) {
if(this._beforeSuspend.Equals((object)obj._beforeSuspend, comp)) {
if(this._beforeResume.Equals((object)obj._beforeResume, comp)) {
if(this._afterSuspend.Equals((object)obj._afterSuspend, comp)) {
return this._afterResume.Equals((object)obj._afterResume, comp);
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return true && obj is null;
}
}
/// <summary>
/// Null or another type gives false rather than an exception.
/// </summary>
public bool Equals(object obj, global::System.Collections.IEqualityComparer comp){
global::Da.SuspendResumeChangedEvent other = (obj as global::Da.SuspendResumeChangedEvent);
if((object)(other) != null) {
return this.Equals(other, comp);
}
 else {
return false;
}
}
/// <summary>
/// Uses FSharp.Core generic equality for the options; for these int payloads it agrees with the
/// comparer-based overload.
/// </summary>
public bool Equals(SuspendResumeChangedEvent obj){
if((object)(this) != null) {
if((object)(obj) != null) {
if(this._actId == obj._actId) {
if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(this._beforeSuspend, obj._beforeSuspend)) {
if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(this._beforeResume, obj._beforeResume)) {
if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(this._afterSuspend, obj._afterSuspend)) {
return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<int>>(this._afterResume, obj._afterResume);
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return false;
}
}
 else {
return true && obj is null;
}
}
/// <summary>
/// Delegates to the typed Equals after an as-cast, so instances with equal field values are equal
/// in hashed collections.
/// </summary>
public sealed override bool Equals(object obj){
global::Da.SuspendResumeChangedEvent other = (obj as global::Da.SuspendResumeChangedEvent);
if((object)(other) != null) {
return this.Equals(other);
}
 else {
return false;
}
}
}
