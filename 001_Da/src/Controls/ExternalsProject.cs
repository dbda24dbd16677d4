/*
 * Writes one lineage of pool projects onto an Excel worksheet as a detail report, with one block
 * per project in list order. It also records where each project's link cell lands in
 * linkTrackingInfo, so that links can be followed across lineage sheets. Each block has a snapshot
 * header row, then for each relationship a stub row, a match or no-match row, and a stub/match row
 * pair for each entry of its relationship lookup. Activity and relationship dates are compared
 * against the last value recorded for the same activity index or relationship identity, and shifts
 * are flagged beside the date. Column widths are set once, after all blocks are drawn.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using OfficeOpenXml;
using Drarotro;
using UtilFs.Collections;
namespace Da;
public static partial class ExternalsProject
{
 /// <summary>
 /// Row and column cursors are FSharpRef cells, so the local helpers and headerCell, which receive
 /// the refs, all move the same cursor. Most writes read the cell at the cursor and post-increment
 /// col. linkTrackingInfo is mutated here: entries keyed by poolProjCurrLink are created or
 /// updated.
 /// </summary>
 public static void exportLineageDetail (
  System .Text .Encoding encoding ,
  Dictionary < int , LinkedPoolProjectTrackingInfo >
   linkTrackingInfo ,
  ActivityStringLookup actStrings ,
  TypedIndexArray < PoolProject > poolLookup ,
  int lineageIdx ,
  List < PoolProject > lineage ,
  ExcelWorksheet ws )
 {
  // Drawing starts at row 2, column 2, and lineageTitleCard may move both before the project
  // blocks begin.
  var row = new FSharpRef < int > ( 2 ) ;
  var col = new FSharpRef < int > ( 2 ) ;
  // Each colour has a paler _offObs counterpart that is picked per project below, so
  // off-observation blocks look greyed out but keep the same layout.
  var grey =
   System .Drawing .Color.FromArgb (
    224 ,
    224 ,
    224 ) ;
  var colHdrBlue =
   System .Drawing .Color.FromArgb (
    189 ,
    215 ,
    238 ) ;
  var colHdrGreen =
   System .Drawing .Color.FromArgb (
    198 ,
    224 ,
    180 ) ;
  var colHdrRed =
   System .Drawing .Color.FromArgb (
    208 ,
    156 ,
    152 ) ;
  var black =
   System .Drawing .Color.FromArgb (
    0 ,
    0 ,
    0 ) ;
  var mismatchColor =
   System .Drawing .Color.FromArgb (
    191 ,
    143 ,
    0 ) ;
  var grey_offObs =
   System .Drawing .Color.FromArgb (
    242 ,
    242 ,
    242 ) ;
  var colHdrBlue_offObs =
   System .Drawing .Color.FromArgb (
    221 ,
    235 ,
    247 ) ;
  var colHdrGreened_offObs =
   System .Drawing .Color.FromArgb (
    226 ,
    239 ,
    218 ) ;
  var colHdrRed_offObs =
   System .Drawing .Color.FromArgb (
    213 ,
    196 ,
    194 ) ;
  var black_offObs =
   System .Drawing .Color.FromArgb (
    117 ,
    117 ,
    117 ) ;
  // lineageTitleCard takes plain ref ints, so the cursor values are copied out and written back
  // after the call. Skipping the write-back would discard any movement the title card made.
  var titleRow = row .Value ;
  var titleCol = col .Value ;
  lineageTitleCard (
   lineageIdx ,
   lineage ,
   ref titleRow ,
   ref titleCol ,
   7 ,
   2 ,
   ws  ) ;
  row .Value = titleRow ;
  col .Value = titleCol ;
  // Keyed by activity index alone, not by project, so dates recorded for one project become the
  // baseline for any later call that mentions the same index.
  Dictionary < int , ActXerDates >
   actMaterializedDates =
    new Dictionary < int ,
                     ActXerDates
                   > ( ) ;
  // Same scheme for relationships: the last recorded predecessor-side and successor-side
  // relationship dates per RelationshipIdentity.
  Dictionary <
   RelationshipIdentity ,
   RelXerDates
  >
   relMaterializedDates =
    new Dictionary <
     RelationshipIdentity ,
     RelXerDates
    > ( ) ;

  string actCodeOf ( int actIdx ) =>
   encoding .GetString (
    actStrings .GetActId ( actIdx ) ) ;

  string actNameOf ( int nameIdx ) =>
   encoding .GetString (
    actStrings .GetActName ( nameIdx ) ) ;

  // FS and FF read the predecessor's finish, and any other type reads its start. succUsesFinish
  // does the same for the successor side with FF and SF. The result picks which half of
  // ActXerDates is read and written.
  bool predUsesFinish ( RelationshipType relType ) =>
   relType == RelationshipType .FS ||
   relType == RelationshipType .FF ;

  bool succUsesFinish ( RelationshipType relType ) =>
   relType == RelationshipType .FF ||
   relType == RelationshipType .SF ;

  // int.MinValue is the no-date sentinel. Any other value is a minute offset from the project's
  // BaseDate; for example, 1440 gives BaseDate plus one day.
  FSharpValueOption < DateTime > minutesToDate ( PoolProject proj , int minutes )
  {
   if ( minutes == int .MinValue )
   {
    return FSharpValueOption < DateTime > .ValueNone ;
   }
   return FSharpValueOption < DateTime > .NewValueSome (
    proj .proj .BaseDate .AddMinutes ( minutes ) ) ;
  }

  // Returns the date recorded before this call, not the one passed in, so callers can compare the
  // current value against it. The first sighting of an index returns ValueNone, which leaves the
  // shift markers empty.
  FSharpValueOption < DateTime > materializeActDate (
   PoolProject proj ,
   int actIdx ,
   int minutes ,
   bool useFinish )
  {
   // An existing entry means an earlier call, possibly for the same project, already saw this
   // index.
   if ( actMaterializedDates .TryGetValue ( actIdx , out var existing ) )
   {
    var previous =
     useFinish ?
      existing .remFinish :
      existing .remStart ;
    // Off-observation projects read the baseline but never replace it. A sentinel minutes value
    // gives ValueNone, so the recorded date is left in place.
    if ( ! proj .isOffObs )
    {
     var date = minutesToDate ( proj , minutes ) ;
     if ( date .IsSome )
     {
      if ( useFinish )
      {
       existing .remFinish = date ;
      }
      else
      {
       existing .remStart = date ;
      }
     }
    }
    return previous ;
   }
   // A new entry fills only the requested half. The other half stays ValueNone until a call with
   // the opposite useFinish for the same index supplies it, and that call itself still returns
   // ValueNone.
   if ( ! proj .isOffObs && minutes != int .MinValue )
   {
    actMaterializedDates .Add (
     actIdx ,
     useFinish ?
      new ActXerDates (
       FSharpValueOption < DateTime > .ValueNone ,
       minutesToDate ( proj , minutes ) ) :
      new ActXerDates (
       minutesToDate ( proj , minutes ) ,
       FSharpValueOption < DateTime > .ValueNone ) ) ;
   }
   return FSharpValueOption < DateTime > .ValueNone ;
  }

  ( FSharpValueOption < DateTime > pred , FSharpValueOption < DateTime > succ )
   materializeRelDates (
    PoolProject proj ,
    RelationshipIdentity relId ,
    ExternalRelationshipInfo relInfo )
  {
   // Works like materializeActDate for relationship dates: it returns the pair recorded before
   // this call. For non-off-observation projects it then replaces each side, but only when the
   // incoming side is present.
   if ( relMaterializedDates .TryGetValue ( relId , out var existing ) )
   {
    var previousPred = existing .matRelPredDate_opt ;
    var previousSucc = existing .matRelSuccDate_opt ;
    if ( ! proj .isOffObs )
    {
     if ( relInfo .predRelDate_opt .IsSome )
     {
      existing .matRelPredDate_opt = relInfo .predRelDate_opt ;
     }
     if ( relInfo .succRelDate_opt .IsSome )
     {
      existing .matRelSuccDate_opt = relInfo .succRelDate_opt ;
     }
    }
    return ( previousPred , previousSucc ) ;
   }
   // An entry is created only when at least one side has a date. A relationship with neither date
   // never gets an entry and keeps returning a pair of ValueNone.
   if ( ! proj .isOffObs &&
        ( relInfo .predRelDate_opt .IsSome ||
          relInfo .succRelDate_opt .IsSome ) )
   {
    relMaterializedDates .Add (
     relId ,
     new RelXerDates (
      relInfo .predRelDate_opt ,
      relInfo .succRelDate_opt ) ) ;
   }
   return ( FSharpValueOption < DateTime > .ValueNone ,
            FSharpValueOption < DateTime > .ValueNone ) ;
  }

  // Writes a three-column group at the cursor: a left marker cell, the date, and a right marker
  // cell. Every branch advances col by exactly three, so later columns stay aligned.
  void writeDateGroup (
   FSharpValueOption < DateTime > shownDate ,
   FSharpValueOption < DateTime > materializedDate )
  {
   if ( shownDate .IsSome )
   {
    var date = shownDate .Value ;
    // A date earlier than the baseline is flagged in the left cell with markDateShift(true, …),
    // and a later one in the right cell with markDateShift(false, …). An equal date or a missing
    // baseline leaves both markers blank. For example, baseline day 10 and shown day 5 marks the
    // left cell.
    if ( materializedDate .IsSome &&
         DateTime .Compare ( date , materializedDate .Value ) < 0 )
    {
     markDateShift ( true , ws .Cells [ row .Value , col .Value ++ ] ) ;
    }
    else
    {
     col .Value ++ ;
    }
    var dateCell = ws .Cells [ row .Value , col .Value ++ ] ;
    dateCell .Value = date ;
    dateCell .Style .Numberformat .Format = "d-mmm-yy" ;
    if ( materializedDate .IsSome &&
         DateTime .Compare ( date , materializedDate .Value ) > 0 )
    {
     markDateShift ( false , ws .Cells [ row .Value , col .Value ++ ] ) ;
    }
    else
    {
     col .Value ++ ;
    }
   }
   else
   {
    // No date gives a blank cell, "[missing]" in the middle cell, and another blank, which is
    // still three columns.
    col .Value ++ ;
    ws .Cells [ row .Value , col .Value ++ ] .Value = "[missing]" ;
    col .Value ++ ;
   }
  }

  var enumerator =
   lineage .GetEnumerator ( ) ;
  // The enumerator with try/finally behaves like a foreach, so Dispose runs even if a cell write
  // throws.
  try
  {
   while ( enumerator .MoveNext (
            ) )
   {
    var thisPoolProject =
     enumerator .Current ;
    System
     .Drawing
     .Color
     gridColor ;
    // Five colours are chosen per project from isOffObs and used for the styles of that project's
    // block.
    if ( thisPoolProject .isOffObs )
    {
     gridColor =
      grey_offObs ;
    }
    else
    {
     gridColor =
      grey ;
    }
    var gridColor_1 =
     gridColor ;
    System
     .Drawing
     .Color
     headerColor ;
    if ( thisPoolProject .isOffObs )
    {
     headerColor =
      colHdrBlue_offObs ;
    }
    else
    {
     headerColor =
      colHdrBlue ;
    }
    var headerColor_1 =
     headerColor ;
    System
     .Drawing
     .Color
     succColor ;
    if ( thisPoolProject .isOffObs )
    {
     succColor =
      colHdrGreened_offObs ;
    }
    else
    {
     succColor =
      colHdrGreen ;
    }
    var succColor_1 =
     succColor ;
    System
     .Drawing
     .Color
     predColor ;
    if ( thisPoolProject .isOffObs )
    {
     predColor =
      colHdrRed_offObs ;
    }
    else
    {
     predColor =
      colHdrRed ;
    }
    var predColor_1 =
     predColor ;
    System
     .Drawing
     .Color
     headerFontColor ;
    if ( thisPoolProject .isOffObs )
    {
     headerFontColor =
      black_offObs ;
    }
    else
    {
     headerFontColor =
      black ;
    }
    var headerFontColor_1 =
     headerFontColor ;
    // startCol anchors the block. lastCol, four columns to the right, is where the rows for
    // relLookup entries start. The stub and match rows start at startCol + 2.
    var startCol = col .Value ;
    var lastCol = startCol + 4 ;
    ws .Cells [
     row .Value ,
     col .Value ]
     .Value =
     "snapshot" ;
    // The "snapshot" label is merged across three cells, from startCol to startCol + 2.
    var curr =
     ws .Cells [
      row .Value ,
      col .Value ,
      row .Value ,
      col .Value + 2 ] ;
    curr .Style .Fill .PatternType =
     OfficeOpenXml .Style .ExcelFillStyle
      .Solid ;
    curr .Style .Fill .BackgroundColor
     .SetColor ( gridColor_1 ) ;
    curr .Style .HorizontalAlignment =
     OfficeOpenXml .Style .ExcelHorizontalAlignment
      .Center ;
    curr .Style .VerticalAlignment =
     OfficeOpenXml .Style .ExcelVerticalAlignment
      .Center ;
    curr .Style .Font .Size = 10f ;
    curr .Style .Font .Color .SetColor (
     headerFontColor_1 ) ;
    curr .Merge = true ;
    col .Value += 3 ;
    // For off-observation projects, sixteen cells of this row (col to col + 15) get the pale font
    // colour before their values are written. The values written into them then take that colour.
    if ( thisPoolProject .isOffObs )
    {
     ws .Cells [
      row .Value ,
      col .Value ,
      row .Value ,
      col .Value + 15 ]
      .Style .Font .Color .SetColor (
       headerFontColor_1 ) ;
    }
    // The link cell's position is recorded as this project's destination. Match rows below add
    // their own link cells to the sources of the project they point at.
    var linkCol = col .Value ++ ;
    var curr_1 = ws .Cells [
     row .Value ,
     linkCol ] ;
    curr_1 .Value =
     thisPoolProject .poolProjCurrLink ;
    curr_1 .Style .Font .UnderLine =
     true ;
    if ( linkTrackingInfo .TryGetValue (
          thisPoolProject .poolProjCurrLink ,
          out var trackingInfo ) )
    {
     trackingInfo .destination =
      FSharpValueOption <
       LineageWorksheetRef
      >
       .NewValueSome (
        new LineageWorksheetRef (
         lineageIdx ,
         row .Value ,
         linkCol ) ) ;
    }
    else
    {
     // First sighting of this link: create an entry holding the destination and an empty sources
     // list.
     var key =
      thisPoolProject .poolProjCurrLink ;
     var value =
      new LinkedPoolProjectTrackingInfo (
       FSharpValueOption <
        LineageWorksheetRef
       >
        .NewValueSome (
         new LineageWorksheetRef (
          lineageIdx ,
          row .Value ,
          linkCol ) ) ,
       new List <
        LineageWorksheetRef
       > ( ) ) ;
     linkTrackingInfo [
      key ] =
      value ;
    }
    var currFinDate =
     thisPoolProject .FinishDate ;
    var curr_2 =
     ws .Cells [
      row .Value ,
      col .Value ++ ] ;
    curr_2 .Value = currFinDate ;
    curr_2 .Style .Numberformat .Format =
     "d-mmm-yy" ;
    ws .Cells [
     row .Value ,
     col .Value ++ ]
     .Value =
     thisPoolProject .proj .ProjectId ;
    // An absent ProjectName writes an empty string here, but stub and match rows write "[missing]"
    // instead.
    ws .Cells [
     row .Value ,
     col .Value ++ ]
     .Value =
     UtilFs .ValueOption .getOrElse < string >
      ( "" ,
        thisPoolProject .proj
         .ProjectName  ) ;
    row .Value ++ ;
    // A project with no relationships gets only its header row and the spacer row after the block.
    if ( thisPoolProject
          .poolProjRels .Length > 0 )
    {
     var firstRelRow = row .Value ;
     // The row++ at the top leaves an empty row above each stub row, and the row++ at the end of
     // the body leaves another below the relationship's block.
     foreach ( var rel in thisPoolProject .poolProjRels )
     {
      row .Value ++ ;
      // Stub and match rows start at startCol + 2, under the last cell of the merged snapshot
      // label.
      col .Value = startCol + 2 ;
      headerCell < string > ( ws , row , col , "stub" , headerFontColor_1 , headerColor_1 ) ;
      col .Value ++ ;
      if ( thisPoolProject .isOffObs )
      {
       ws .Cells [
        row .Value ,
        col .Value ,
        row .Value ,
        col .Value + 15 ]
        .Style .Font .Color .SetColor (
         headerFontColor_1 ) ;
      }
      var cell =
       ws .Cells [
        row .Value ,
        col .Value ++ ] ;
      // The stub row shows the data date of the relationship's own project. A valid date is
      // formatted, an error value shows "error" in red, and anything else is left blank.
      var dataDate =
       rel .xerProj .DataDate ;
      object dataDateValue ;
      if ( dataDate .HasValidDateTime )
      {
       cell .Style .Numberformat .Format =
        "d-mmm-yy" ;
       dataDateValue = dataDate .DateTime ;
      }
      else if ( dataDate .HasError )
      {
       cell .Style .Font .Color .SetColor (
        System .Drawing .Color .Red ) ;
       dataDateValue = "error" ;
      }
      else
      {
       dataDateValue = "" ;
      }
      cell .Value = dataDateValue ;
      ws .Cells [
       row .Value ,
       col .Value ++ ]
       .Value =
       rel .xerProj
        .ProjectId ;
      ws .Cells [
       row .Value ,
       col .Value ++ ]
       .Value =
       UtilFs .ValueOption .getOrElse < string >
        ( "[missing]" ,
          rel .xerProj
           .ProjectName  ) ;
      row .Value ++ ;
      col .Value = startCol + 2 ;
      // An explicit matchedPoolIdx takes priority. Otherwise the first candidate's Item1 is used,
      // and only an empty candidate list gives no match.
      FSharpValueOption < int > matchIdx ;
      if ( rel .matchedPoolIdx .IsSome )
      {
       matchIdx =
        FSharpValueOption < int >
         .NewValueSome (
          rel .matchedPoolIdx .Value ) ;
      }
      else if ( rel .candidates .Count == 0 )
      {
       matchIdx =
        FSharpValueOption < int >
         .ValueNone ;
      }
      else
      {
       matchIdx =
        FSharpValueOption < int >
         .NewValueSome (
          rel .candidates [ 0 ] .Item1 ) ;
      }
      if ( matchIdx .IsSome )
      {
       var matchingThing =
        poolLookup .rawArrayUnsafe [
         matchIdx .Value ] ;
       headerCell < string > ( ws , row , col , "match" , headerFontColor_1 , succColor_1 ) ;
       if ( thisPoolProject .isOffObs )
       {
        ws .Cells [
         row .Value ,
         col .Value ,
         row .Value ,
         col .Value + 15 ]
         .Style .Font .Color .SetColor (
          headerFontColor_1 ) ;
       }
       var matchCol = col .Value ++ ;
       ws .Cells [
        row .Value ,
        matchCol ]
        .Value =
        matchingThing .poolProjCurrLink ;
       // The matched project's link cell is appended to that link's sources. If the link has no
       // entry yet, one is created with no destination; the snapshot branch above fills it in if
       // that project's header row is written later.
       if ( linkTrackingInfo .TryGetValue (
             matchingThing .poolProjCurrLink ,
             out var lp_dirVal ) )
       {
        lp_dirVal .sources .Add (
         new LineageWorksheetRef (
          lineageIdx ,
          row .Value ,
          matchCol ) ) ;
       }
       else
       {
        Dictionary <
         int ,
         LinkedPoolProjectTrackingInfo
        >
         this1 = linkTrackingInfo ;
        var key =
         matchingThing .poolProjCurrLink ;
        var who =
         new List <
          LineageWorksheetRef
         > ( ) ;
        who .Add ( new LineageWorksheetRef ( lineageIdx , row .Value , matchCol ) ) ;
        this1 [
         key ] =
         new LinkedPoolProjectTrackingInfo (
          FSharpValueOption <
           LineageWorksheetRef
          >
           .ValueNone ,
          who ) ;
       }
       var sucFinDate =
        matchingThing .FinishDate ;
       var sucFinCell =
        ws .Cells [
         row .Value ,
         col .Value ++ ] ;
       sucFinCell .Value = sucFinDate ;
       sucFinCell .Style .Numberformat .Format =
        "d-mmm-yy" ;
       ws .Cells [
        row .Value ,
        col .Value ++ ]
        .Value =
        matchingThing .proj
         .ProjectId ;
       var cursor2 =
        ws .Cells [
         row .Value ,
         col .Value ++ ] ;
       cursor2 .Value =
        UtilFs .ValueOption .getOrElse < string >
         ( "[missing]" ,
           matchingThing .proj
            .ProjectName  ) ;
       // The names are compared with F# generic equality on the two ValueOptions, so two absent
       // names count as equal. Any difference paints the matched name in mismatchColor.
       var FSharpOption_3 =
        rel .xerProj
         .ProjectName ;
       var projName =
        matchingThing .proj
         .ProjectName ;
       if ( ! ( FSharpOption_3 .Equals ( projName ,
                                         LanguagePrimitives
                                          .GenericEqualityComparer ) ) )
       {
        cursor2 .Style .Font
         .Color .SetColor (
          mismatchColor ) ;
       }
       row .Value ++ ;
       // The two passes over relLookup write entries flagged isExternalPredRel first and all
       // others second, whatever the dictionary order. The flags only decide whether a spacer row
       // separates the two groups.
       var haveRelWithPredType =
        false ;
       var haveRelWithOtherType =
        false ;
       foreach ( var relEntry in rel .relLookup )
       {
        var key_1 =
         relEntry .Key ;
        var value_1 =
         relEntry .Value ;
        if ( key_1 .isExternalPredRel )
        {
         haveRelWithPredType =
          true ;
         row .Value ++ ;
         col .Value = lastCol ;
         headerCell < string > ( ws , row , col , "pred stub" , headerFontColor_1 , headerColor_1 ) ;
         if ( thisPoolProject .isOffObs )
         {
          ws .Cells [
           row .Value ,
           col .Value ,
           row .Value ,
           col .Value + 15 ]
           .Style .Font .Color .SetColor (
            headerFontColor_1 ) ;
         }
         // doc and ees are kept so the pred match row can repeat the code and compare the matched
         // activity's name against ees.
         var doc =
          actCodeOf ( key_1 .predActIdIndex ) ;
         var ees =
          actNameOf ( value_1 .predNameIdx ) ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value = doc ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value = ees ;
         // All three materialize calls run before any date is written, and each one records this
         // row's values. An index or relationship met again later, even within the same project,
         // is compared against these dates.
         var maybePredActDate =
          materializeActDate (
           thisPoolProject ,
           key_1 .predActIdIndex ,
           value_1 .predActDate_minutes ,
           predUsesFinish ( key_1 .relType ) ) ;
         var maybeSuccActDate =
          materializeActDate (
           thisPoolProject ,
           key_1 .succActIdIndex ,
           value_1 .succActDate_minutes ,
           succUsesFinish ( key_1 .relType ) ) ;
         var relDates =
          materializeRelDates (
           thisPoolProject ,
           key_1 ,
           value_1 ) ;
         // Cells after the header: pred code and name, pred activity date group, pred relationship
         // date group, type abbreviation, succ relationship date group, succ activity date group,
         // then succ code and name. That is 2 + 3 + 3 + 1 + 3 + 3 + 2 = 17 cells.
         writeDateGroup (
          minutesToDate ( thisPoolProject , value_1 .predActDate_minutes ) ,
          maybePredActDate ) ;
         writeDateGroup (
          value_1 .predRelDate_opt ,
          relDates .pred ) ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value =
          Helpers .printRelTypeAbbrev ( key_1 .relType ) ;
         writeDateGroup (
          value_1 .succRelDate_opt ,
          relDates .succ ) ;
         writeDateGroup (
          minutesToDate ( thisPoolProject , value_1 .succActDate_minutes ) ,
          maybeSuccActDate ) ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value =
          actCodeOf ( key_1 .succActIdIndex ) ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value =
          actNameOf ( value_1 .succNameIdx ) ;
         row .Value ++ ;
         col .Value = lastCol ;
         // The match row starts again at lastCol and repeats the stub's code. It then shows the
         // name that the matched project's actLookup gives for the same predecessor index.
         headerCell < string > ( ws , row , col , "pred match" , headerFontColor_1 , succColor_1 ) ;
         if ( thisPoolProject .isOffObs )
         {
          ws .Cells [
           row .Value ,
           col .Value ,
           row .Value ,
           col .Value + 15 ]
           .Style .Font .Color .SetColor (
            headerFontColor_1 ) ;
         }
         var matchedAct =
          matchingThing .actLookup [
           key_1 .predActIdIndex ] ;
         var phx =
          actNameOf ( matchedAct .nameIdx ) ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value = doc ;
         var curr_8 =
          ws .Cells [
           row .Value ,
           col .Value ++ ] ;
         curr_8 .Value = phx ;
         // string.Equals is an ordinal comparison, so any difference, including case, colours the
         // matched name.
         if ( ! string .Equals (
                 ees ,
                 phx ) )
         {
          curr_8 .Style .Font
           .Color .SetColor (
            mismatchColor ) ;
         }
        }
        else
        {
         haveRelWithOtherType =
          true ;
        }
       }
       // The spacer row is added only when both groups have rows.
       if ( haveRelWithPredType && haveRelWithOtherType )
       {
        row .Value ++ ;
       }
       foreach ( var relEntry in rel .relLookup )
       {
        var key_1 =
         relEntry .Key ;
        var value_1 =
         relEntry .Value ;
        // Same cell layout as the first pass, but the successor activity is the one re-checked in
        // the match row.
        if ( ! key_1 .isExternalPredRel )
        {
         row .Value ++ ;
         col .Value = lastCol ;
         headerCell < string > ( ws , row , col , "succ stub" , headerFontColor_1 , headerColor_1 ) ;
         if ( thisPoolProject .isOffObs )
         {
          ws .Cells [
           row .Value ,
           col .Value ,
           row .Value ,
           col .Value + 15 ]
           .Style .Font .Color .SetColor (
            headerFontColor_1 ) ;
         }
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value =
          actCodeOf ( key_1 .predActIdIndex ) ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value =
          actNameOf ( value_1 .predNameIdx ) ;
         var maybePredActDate =
          materializeActDate (
           thisPoolProject ,
           key_1 .predActIdIndex ,
           value_1 .predActDate_minutes ,
           predUsesFinish ( key_1 .relType ) ) ;
         var maybeSuccActDate =
          materializeActDate (
           thisPoolProject ,
           key_1 .succActIdIndex ,
           value_1 .succActDate_minutes ,
           succUsesFinish ( key_1 .relType ) ) ;
         var relDates =
          materializeRelDates (
           thisPoolProject ,
           key_1 ,
           value_1 ) ;
         writeDateGroup (
          minutesToDate ( thisPoolProject , value_1 .predActDate_minutes ) ,
          maybePredActDate ) ;
         writeDateGroup (
          value_1 .predRelDate_opt ,
          relDates .pred ) ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value =
          Helpers .printRelTypeAbbrev ( key_1 .relType ) ;
         writeDateGroup (
          value_1 .succRelDate_opt ,
          relDates .succ ) ;
         writeDateGroup (
          minutesToDate ( thisPoolProject , value_1 .succActDate_minutes ) ,
          maybeSuccActDate ) ;
         var doc_1 =
          actCodeOf ( key_1 .succActIdIndex ) ;
         var ees_1 =
          actNameOf ( value_1 .succNameIdx ) ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value = doc_1 ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value = ees_1 ;
         row .Value ++ ;
         col .Value = lastCol ;
         headerCell < string > ( ws , row , col , "succ match" , headerFontColor_1 , succColor_1 ) ;
         if ( thisPoolProject .isOffObs )
         {
          ws .Cells [
           row .Value ,
           col .Value ,
           row .Value ,
           col .Value + 15 ]
           .Style .Font .Color .SetColor (
            headerFontColor_1 ) ;
         }
         var matchedAct =
          matchingThing .actLookup [
           key_1 .succActIdIndex ] ;
         var phx =
          actNameOf ( matchedAct .nameIdx ) ;
         // Skips the 15 cells that hold pred code and name, four date groups and the type (2 + 3 +
         // 3 + 1 + 3 + 3). The succ code and matched name then sit under the stub's succ columns.
         col .Value += 15 ;
         ws .Cells [
          row .Value ,
          col .Value ++ ]
          .Value = doc_1 ;
         var curr_20 =
          ws .Cells [
           row .Value ,
           col .Value ++ ] ;
         curr_20 .Value = phx ;
         if ( ! string .Equals (
                 ees_1 ,
                 phx ) )
         {
          curr_20 .Style .Font
           .Color .SetColor (
            mismatchColor ) ;
         }
        }
       }
      }
      else
      {
       // No match: the header uses the red colour, and four centred ❌ cells (idx 1 to 4) are
       // written to its right.
       headerCell < string > ( ws , row , col , "no match" , headerFontColor_1 , predColor_1 ) ;
       for ( var idx = 1 ; idx < 5 ; ++ idx )
       {
        var cursor_3 =
         ws .Cells [
         row .Value ,
         col .Value ++ ] ;
        cursor_3 .Value = "❌" ;
        cursor_3 .Style .Font .Color .SetColor (
         predColor_1 ) ;
        cursor_3 .Style .HorizontalAlignment =
         OfficeOpenXml .Style .ExcelHorizontalAlignment
          .Center ;
        cursor_3 .Style .VerticalAlignment =
         OfficeOpenXml .Style .ExcelVerticalAlignment
          .Center ;
       }
      }
      row .Value ++ ;
     }
     // Fills column startCol with the grid colour from the first relationship row down to the last
     // row written, drawing a bar beside the block.
     var cellRng =
      ws .Cells [
       firstRelRow ,
       startCol ,
       row .Value - 1 ,
       startCol  ] ;
     cellRng .Style .Fill .PatternType =
      OfficeOpenXml .Style .ExcelFillStyle
       .Solid ;
     cellRng .Style .Fill .BackgroundColor
      .SetColor ( gridColor_1 ) ;
    }
    // Adds a blank row between project blocks and returns col to startCol for the next snapshot.
    row .Value ++ ;
    col .Value = startCol ;
   }
  }
  finally
  {
   enumerator .Dispose (
    ) ;
  }
  int col_1;
  // Widths are set by absolute column number starting at 1, independent of startCol. A change to
  // the cell layout above needs a matching change to this sequence.
  col .Value = 1;
  ws
   .Column (
    col .Value ++ )
   .Width = 3.0;
  ws
   .Column (
    col .Value ++ )
   .Width = 3.0;
  ws
   .Column (
    col .Value ++ )
   .Width = 3.0;
  ws
   .Column (
    col .Value ++ )
   .Width = 10.0;
  col_1 = col .Value ++ ;
  ws
   .Column (
    col_1 )
   .Width = 7.5;
  ws .Column (
      col_1 )
   .Style .HorizontalAlignment =
   OfficeOpenXml .Style .ExcelHorizontalAlignment
    .Center ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 11.5;
  ws .Column (
      col_1 )
   .Style .HorizontalAlignment =
   OfficeOpenXml .Style .ExcelHorizontalAlignment
    .Center ;
  // These two columns size to their content.
  ws
   .Column (
    col .Value ++ )
   .AutoFit (
    ) ;
  ws
   .Column (
    col .Value ++ )
   .AutoFit (
    ) ;
  // From here on, groups of 3.3, 11 and 3.3 width mirror writeDateGroup's marker, date and marker
  // cells. The marker columns get white borders on the side facing the date. The 7.5-wide centred
  // column between the second and third groups lines up with the type abbreviation.
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 3.3;
  ws .Column (
      col_1 )
   .Style .Border .Right .Style =
   OfficeOpenXml .Style .ExcelBorderStyle
    .Thin ;
  ws .Column (
      col_1 )
   .Style .Border .Right .Color .SetColor (
    System .Drawing .Color .White ) ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 11.0;
  ws .Column (
      col_1 )
   .Style .HorizontalAlignment =
   OfficeOpenXml .Style .ExcelHorizontalAlignment
    .Center ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 3.3;
  ws .Column (
      col_1 )
   .Style .Border .Left .Style =
   OfficeOpenXml .Style .ExcelBorderStyle
    .Thin ;
  ws .Column (
      col_1 )
   .Style .Border .Left .Color .SetColor (
    System .Drawing .Color .White ) ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 3.3;
  ws .Column (
      col_1 )
   .Style .Border .Right .Style =
   OfficeOpenXml .Style .ExcelBorderStyle
    .Thin ;
  ws .Column (
      col_1 )
   .Style .Border .Right .Color .SetColor (
    System .Drawing .Color .White ) ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 11.0;
  ws .Column (
      col_1 )
   .Style .HorizontalAlignment =
   OfficeOpenXml .Style .ExcelHorizontalAlignment
    .Center ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 3.3;
  ws .Column (
      col_1 )
   .Style .Border .Left .Style =
   OfficeOpenXml .Style .ExcelBorderStyle
    .Thin ;
  ws .Column (
      col_1 )
   .Style .Border .Left .Color .SetColor (
    System .Drawing .Color .White ) ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 7.5;
  ws .Column (
      col_1 )
   .Style .HorizontalAlignment =
   OfficeOpenXml .Style .ExcelHorizontalAlignment
    .Center ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 3.3;
  ws .Column (
      col_1 )
   .Style .Border .Right .Style =
   OfficeOpenXml .Style .ExcelBorderStyle
    .Thin ;
  ws .Column (
      col_1 )
   .Style .Border .Right .Color .SetColor (
    System .Drawing .Color .White ) ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 11.0;
  ws .Column (
      col_1 )
   .Style .HorizontalAlignment =
   OfficeOpenXml .Style .ExcelHorizontalAlignment
    .Center ;
  col_1 = col .Value ++ ;
  ws .Column (
      col_1 )
   .Width = 3.3;
  ws .Column (
      col_1 )
   .Style .Border .Left .Style =
   OfficeOpenXml .Style .ExcelBorderStyle
    .Thin ;
  ws .Column (
      col_1 )
   .Style .Border .Left .Color .SetColor (
    System .Drawing .Color .White ) ;
  // The two columns after the fourth date group size to their content.
  ws
   .Column (
    col .Value ++ )
   .AutoFit (
    ) ;
  ws
   .Column (
    col .Value ++ )
   .AutoFit (
    ) ;
 }
}
