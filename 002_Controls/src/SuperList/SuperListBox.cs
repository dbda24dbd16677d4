/*
 * Implements a virtualized tree list panel. Rows live in parallel lists indexed by a data index,
 * alongside a separate depth-first display order and a visibility table. The visibility table
 * holds the rows that are neither filtered out nor under a collapsed ancestor, each with its
 * cumulative top Y. Adding, inserting, removing and reordering edit those lists, then rebuild the
 * visibility table and invalidate layout. MeasureOverride sizes the scroll bar and calls
 * updateViewport, which rents pooled per-template controls for rows overlapping the viewport and
 * returns the rest. Selection, highlight, collapse and filter state are kept by data index, copied
 * onto live controls, and published through events, SelectedId and the optional controller.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.IO;

using System.Collections.Immutable;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using System.Diagnostics;
using System.Numerics;
using System.Collections.Specialized;

namespace Controls;

public partial class SuperListBox:Panel
{
    /// <summary>
    /// Every row control's root is one of these Borders, and its layout overrides defer to Border.
    /// Pooled controls keep their template id in Tag, which returnItemControl reads back to find
    /// the pool. The measurement control starts with a null Tag until setItemTemplate sets it.
    /// </summary>
    private class DebugBorder:Border
    {
        protected override Size MeasureOverride(Size constraint)
        {
            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            return base.ArrangeOverride(finalSize);
        }
    }

    /// <summary>
    /// Shows one row's data context through its template and exposes the row's state as dependency
    /// properties so the template can bind to it. The list box writes these properties when it
    /// activates the control and whenever the stored state changes.
    /// </summary>
    public class SuperListBoxItemContentPresenter:ContentPresenter,ISuperListBoxItem
    {
        private readonly SuperListBox listBox;

        /// <summary>
        /// Only the list box sets this. It is Selected for the selected row,
        /// LowestVisibleAncestorOfSelected for the nearest visible ancestor of a hidden selected
        /// row, and NoSelection otherwise, including while the control sits in a pool.
        /// </summary>
        public readonly static DependencyPropertyKey selectionStatePropertyKey=DependencyProperty.RegisterReadOnly(nameof(SelectionState),typeof(SuperListBoxItemSelectionState),typeof(SuperListBoxItemContentPresenter),new FrameworkPropertyMetadata(defaultValue:SuperListBoxItemSelectionState.NoSelection));
        public readonly static DependencyProperty selectionStateProperty=selectionStatePropertyKey.DependencyProperty;
        public SuperListBoxItemSelectionState SelectionState
        {
            get=>(SuperListBoxItemSelectionState)GetValue(SuperListBoxItemContentPresenter.selectionStateProperty);
            internal set=>SetValue(SuperListBoxItemContentPresenter.selectionStatePropertyKey,value);
        }

        public readonly static DependencyPropertyKey isHighlightedPropertyKey=DependencyProperty.RegisterReadOnly(nameof(IsHighlighted),typeof(bool),typeof(SuperListBoxItemContentPresenter),new FrameworkPropertyMetadata(defaultValue:false));
        public readonly static DependencyProperty isHighlightedProperty=isHighlightedPropertyKey.DependencyProperty;
        public bool IsHighlighted
        {
            get=>(bool)GetValue(SuperListBoxItemContentPresenter.isHighlightedProperty);
            internal set=>SetValue(SuperListBoxItemContentPresenter.isHighlightedPropertyKey,value);
        }

        /// <summary>
        /// Unlike the other row properties this one is writable, so a binding inside the row
        /// template can change it. The change callback forwards writes that bypass the CLR setter
        /// to the list box as a user toggle of this row.
        /// </summary>
        public readonly static DependencyProperty isCollapsedProperty=DependencyProperty.Register(nameof(IsCollapsed),typeof(bool),typeof(SuperListBoxItemContentPresenter),new FrameworkPropertyMetadata(defaultValue:false,propertyChangedCallback:SuperListBoxItemContentPresenter.onIsCollapsedChanged));
        public bool IsCollapsed
        {
            get=>(bool)GetValue(SuperListBoxItemContentPresenter.isCollapsedProperty);
            // The list box pushes stored state onto a control through this CLR setter. Turning
            // reporting off around SetValue keeps that push from being forwarded back into
            // ExpandOrCollapse. A binding writes the dependency property directly without this
            // setter, so its writes stay reported.
            set
            {
                reportIsCollapsedChanged=false;
                try
                {
                    SetValue(SuperListBoxItemContentPresenter.isCollapsedProperty,value);
                }
                finally
                {
                    reportIsCollapsedChanged=true;
                }
            }
        }

        /// <summary>
        /// True except while the CLR setter runs; while true, a change of IsCollapsed counts as a
        /// user toggle of this row.
        /// </summary>
        private bool reportIsCollapsedChanged;

        private static void onIsCollapsedChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
        {
            var presenter=(SuperListBoxItemContentPresenter)sender;
            if(presenter.reportIsCollapsedChanged)
                presenter.listBox.ExpandOrCollapse(presenter,(bool)args.NewValue,target:SuperListBoxExpandCollapseTargets.ItemOnly,numDescendentLevels:0);
            // Fires for both programmatic and forwarded changes, so listeners see every change of
            // the property value.
            presenter.IsCollapsedChanged?.Invoke();
        }

        public event Action IsCollapsedChanged;

        /// <summary>
        /// Number of direct children of the row, copied from the list box's numChildren when the
        /// control is activated.
        /// </summary>
        public readonly static DependencyPropertyKey numChildrenPropertyKey=DependencyProperty.RegisterReadOnly(nameof(NumChildren),typeof(int),typeof(SuperListBoxItemContentPresenter),new FrameworkPropertyMetadata(defaultValue:0,propertyChangedCallback:onNumChildrenChanged));
        public readonly static DependencyProperty numChildrenProperty=numChildrenPropertyKey.DependencyProperty;
        public int NumChildren
        {
            get=>(int)GetValue(SuperListBoxItemContentPresenter.numChildrenProperty);
            internal set=>SetValue(SuperListBoxItemContentPresenter.numChildrenPropertyKey,value);
        }

        private static void onNumChildrenChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
        {
            ((SuperListBoxItemContentPresenter)sender).NumChildrenChanged?.Invoke();
        }
        public event Action NumChildrenChanged;

        public readonly static DependencyPropertyKey depthPropertyKey=DependencyProperty.RegisterReadOnly(nameof(Depth),typeof(int),typeof(SuperListBoxItemContentPresenter),new FrameworkPropertyMetadata(defaultValue:0,propertyChangedCallback:onDepthChanged));
        public readonly static DependencyProperty depthProperty=depthPropertyKey.DependencyProperty;
        /// <summary>
        /// Row depth as the list box computes it, where a filtered-out parent adds no level. It is
        /// written on activation and again when FilterIn or FilterOut recompute depths.
        /// </summary>
        public int Depth
        {
            get=>(int)GetValue(SuperListBoxItemContentPresenter.depthProperty);
            set=>SetValue(SuperListBoxItemContentPresenter.depthPropertyKey,value);
        }

        private static void onDepthChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
        {
            ((SuperListBoxItemContentPresenter)sender).DepthChanged?.Invoke();
        }
        public event Action DepthChanged;

        /// <summary>
        /// The presenter keeps its owning list box so that collapse toggles and the Expand and
        /// Collapse calls can be routed back to it; reporting starts enabled.
        /// </summary>
        public SuperListBoxItemContentPresenter(SuperListBox listBox)
        {
            this.listBox=listBox;
            reportIsCollapsedChanged=true;
        }

        /// <summary>
        /// Expand and Collapse find their row by matching this presenter among live controls. On a
        /// pooled control they match no row, so no flag changes and no user event is raised.
        /// </summary>
        public void Expand(SuperListBoxExpandCollapseTargets target=SuperListBoxExpandCollapseTargets.ItemOnly,int numDescendentLevels=0)
        {
            listBox.ExpandOrCollapse(this,collapse:false,target:target,numDescendentLevels:numDescendentLevels);
        }

        public void Collapse(SuperListBoxExpandCollapseTargets target=SuperListBoxExpandCollapseTargets.ItemOnly,int numDescendentLevels=0)
        {
            listBox.ExpandOrCollapse(this,collapse:true,target:target,numDescendentLevels:numDescendentLevels);
        }
    }

    /// <summary>
    /// Assigning a controller links it back through its ListBox property. Replacing a controller
    /// unlinks the old one and clears all rows.
    /// </summary>
    public readonly static DependencyProperty controllerProperty=DependencyProperty.Register(nameof(Controller),typeof(SuperListBoxController),typeof(SuperListBox),new FrameworkPropertyMetadata(null,onControllerChanged));
    public SuperListBoxController Controller
    {
        get=>(SuperListBoxController)GetValue(controllerProperty);
        set=>SetValue(controllerProperty,value);
    }
    private static void onControllerChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        ((SuperListBox)sender).onControllerChanged(args.OldValue as SuperListBoxController);
    }
    /// <summary>
    /// When there was a previous controller, it is unlinked and the list emptied before the new one
    /// is linked, so the new controller starts from an empty list. A first assignment keeps any
    /// existing rows.
    /// </summary>
    private void onControllerChanged(SuperListBoxController oldController)
    {
        if(oldController!=null)
        {
            oldController.ListBox=null;
            Clear();
        }
        if(Controller is SuperListBoxController controller)
            controller.ListBox=this;
    }

    /// <summary>
    /// Accepts either SuperListBoxItem rows, taken as they are, or arbitrary objects wrapped as
    /// flat root rows. The getter is private, so outside code can only assign it.
    /// </summary>
    public readonly static DependencyProperty itemsSourceProperty=DependencyProperty.Register(nameof(ItemsSource),typeof(IEnumerable),typeof(SuperListBox),new FrameworkPropertyMetadata(null,onItemsSourceChanged));
    public IEnumerable ItemsSource
    {
        private get=>(IEnumerable)GetValue(itemsSourceProperty);
        set=>SetValue(itemsSourceProperty,value);
    }
    private static void onItemsSourceChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        ((SuperListBox)sender).onItemsSourceChanged(args.OldValue);
    }

    /// <summary>
    /// processItemsSource subscribes only to plain sources, so only those are unsubscribed here.
    /// Before Loaded, processing is deferred; the flag merely records that a source is pending, so
    /// only the latest one is processed.
    /// </summary>
    private void onItemsSourceChanged(object oldItemsSource)
    {
        if(oldItemsSource is not IEnumerable<SuperListBoxItem>)
            if(oldItemsSource is INotifyCollectionChanged observableOld)
                observableOld.CollectionChanged-=ItemsSourceCollectionChanged;
        if(IsLoaded)
            processItemsSource();
        else
            isItemsSourcePending=true;
    }

    /// <summary>
    /// Runs once the control is loaded and processes whichever source was assigned before then.
    /// </summary>
    private void SuperListBox_Loaded(object sender,RoutedEventArgs e)
    {
        if(isItemsSourcePending)
            processItemsSource();
        isItemsSourcePending=false;
    }
    /// <summary>
    /// Plain objects become root rows whose ids equal their source position, with template 0,
    /// selectable and expanded. itemsSourceNextId continues after them so later additions get fresh
    /// ids even after removals. For example, three objects get ids 0, 1 and 2, and the next one
    /// added gets 3. Only plain sources implementing INotifyCollectionChanged are followed; a
    /// source of SuperListBoxItem rows is loaded once.
    /// </summary>
    private void processItemsSource()
    {
        Clear();
        itemsSourceNextId=0;
        if(ItemsSource!=null)
        {
            if(ItemsSource is IEnumerable<SuperListBoxItem> listBoxItems)
                AddRange(listBoxItems);
            else
            {
                AddRange(ItemsSource.Cast<object>().Select((dc,idx)=>new SuperListBoxItem(id:idx,dataContext:dc,parentId:-1,templateId:0,isSelectable:true,isCollapsed:false,isFilteredOut:false,isHighlightable:false,isHighlighted:false)));
                itemsSourceNextId=ids.Count;
                if(ItemsSource is INotifyCollectionChanged observableNew)
                    observableNew.CollectionChanged+=ItemsSourceCollectionChanged;
            }
        }
    }
    /// <summary>
    /// Translates collection notifications into row edits. In this mode every row is a root, so a
    /// source position equals an order index, which is how the Remove and Replace cases find the
    /// affected ids.
    /// </summary>
    private void ItemsSourceCollectionChanged(object sender,NotifyCollectionChangedEventArgs e)
    {
        switch(e.Action)
        {
        case NotifyCollectionChangedAction.Add:
            if(e.NewItems!=null)
            {
                // New objects are numbered from itemsSourceNextId and inserted at the notified
                // position with an exact length hint. For example, with next id 5, adding two
                // objects at position 1 creates ids 5 and 6 at order positions 1 and 2.
                InsertAtOrdered(e.NewItems.Cast<object>().Select((dc,idx)=>new SuperListBoxItem(id:itemsSourceNextId+idx,dataContext:dc,parentId:-1,templateId:0,isSelectable:true,isCollapsed:false,isFilteredOut:false,isHighlightable:false,isHighlighted:false)),orderIndex:e.NewStartingIndex,itemsLengthHint:e.NewItems.Count);
                itemsSourceNextId+=e.NewItems.Count;
            }
            break;
        case NotifyCollectionChangedAction.Remove:
            if(e.OldItems!=null)
                Remove(orderedIndices.Skip(e.OldStartingIndex).Take(e.OldItems.Count).Select(idx=>ids[idx]));
            break;
        case NotifyCollectionChangedAction.Replace:
            // Only data contexts change. Ids, order and heights stay, so a replaced object keeps
            // the row's cached template height.
            if(e.NewItems!=null)
                UpdateDataContext(e.NewItems.Cast<object>().Select((dc,idx)=>(ids[orderedIndices[e.NewStartingIndex+idx]],dc)));
            break;
        case NotifyCollectionChangedAction.Move:
            if(Debugger.IsAttached)
                Debugger.Break();
            if(e.OldItems!=null&&e.NewItems!=null)
            {
                if(e.OldItems.Count>1||e.NewItems.Count>1)
                    throw new NotImplementedException("range moves not supported");
                // A single-item move keeps the row's id: the row is removed and reinserted at the
                // new position with default flags. Its collapse and highlight state are not
                // carried over, and a selection on it passes to a neighbour during the removal.
                var id=ids[orderedIndices[e.OldStartingIndex]];
                Remove(Enumerable.Repeat(id,count:1));
                InsertAtOrdered(Enumerable.Repeat(new SuperListBoxItem(id:id,dataContext:e.NewItems[0],parentId:-1,templateId:0,isSelectable:true,isCollapsed:false,isFilteredOut:false,isHighlightable:false,isHighlighted:false),count:1),orderIndex:e.NewStartingIndex,itemsLengthHint:1);
            }
            break;
        case NotifyCollectionChangedAction.Reset:
            if(Debugger.IsAttached)
                Debugger.Break();
            Clear();
            // Rebuilds from the whole source with ids restarting at 0, the same numbering
            // processItemsSource uses.
            AddRange(ItemsSource.Cast<object>().Select((dc,idx)=>new SuperListBoxItem(id:idx,dataContext:dc,parentId:-1,templateId:0,isSelectable:true,isCollapsed:false,isFilteredOut:false,isHighlightable:false,isHighlighted:false)));
            itemsSourceNextId=ids.Count;
            break;
        default: throw new InvalidEnumArgumentException();
        }
    }

    /// <summary>
    /// Setting this from outside selects that row without scrolling. The list writes it back
    /// whenever its selection changes, and processSelectedIdChanged keeps that write-back from
    /// selecting again.
    /// </summary>
    public readonly static DependencyProperty selectedIdProperty=DependencyProperty.Register(nameof(SelectedId),typeof(int?),typeof(SuperListBox),new FrameworkPropertyMetadata(null,onSelectedIdChanged));
    public int? SelectedId
    {
        get=>(int?)GetValue(selectedIdProperty);
        set=>SetValue(selectedIdProperty,value);
    }
    private static void onSelectedIdChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        ((SuperListBox)sender).onSelectedIdChanged(args.OldValue as int?);
    }
    private bool processSelectedIdChanged=true;

    /// <summary>
    /// The four brush properties paint the root Border of the selected row and of the lowest
    /// visible ancestor of a hidden selected row. OnGotFocus and OnLostFocus switch between the
    /// focused and unfocused variants.
    /// </summary>
    public readonly static DependencyProperty selectionBrushProperty=DependencyProperty.Register(nameof(SelectionBrush),typeof(Brush),typeof(SuperListBox),new FrameworkPropertyMetadata(Brushes.Transparent,onSelectionBrushChanged));
    public Brush SelectionBrush
    {
        get=>(Brush)GetValue(selectionBrushProperty);
        set=>SetValue(selectionBrushProperty,value);
    }
    private static void onSelectionBrushChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        ((SuperListBox)sender).onSelectionBrushChanged();
    }
    /// <summary>
    /// Repaints only when the selected row has a live control and the list has focus, since the
    /// unfocused brush applies otherwise. Rows without a control get the right brush when they are
    /// activated.
    /// </summary>
    private void onSelectionBrushChanged()
    {
        if(selectedIndex is int idx&&IsFocused&&liveControlsByIndex.TryGetValue(idx,out var control))
            control.Root.Background=SelectionBrush;
    }

    public readonly static DependencyProperty unfocusedSelectionBrushProperty=DependencyProperty.Register(nameof(UnfocusedSelectionBrush),typeof(Brush),typeof(SuperListBox),new FrameworkPropertyMetadata(Brushes.LightGray,onUnfocusedSelectionBrushChanged));
    public Brush UnfocusedSelectionBrush
    {
        get=>(Brush)GetValue(unfocusedSelectionBrushProperty);
        set=>SetValue(unfocusedSelectionBrushProperty,value);
    }
    private static void onUnfocusedSelectionBrushChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        ((SuperListBox)sender).onUnfocusedSelectionBrushChanged();
    }
    /// <summary>
    /// Same as the focused handler, but only acts while the list lacks focus.
    /// </summary>
    private void onUnfocusedSelectionBrushChanged()
    {
        if(selectedIndex is int idx&&!IsFocused&&liveControlsByIndex.TryGetValue(idx,out var control))
            control.Root.Background=UnfocusedSelectionBrush;
    }

    public readonly static DependencyProperty descendentSelectionBrushProperty=DependencyProperty.Register(nameof(DescendentSelectionBrush),typeof(Brush),typeof(SuperListBox),new FrameworkPropertyMetadata(Brushes.Transparent,onDescendentSelectionBrushChanged));
    public Brush DescendentSelectionBrush
    {
        get=>(Brush)GetValue(descendentSelectionBrushProperty);
        set=>SetValue(descendentSelectionBrushProperty,value);
    }
    private static void onDescendentSelectionBrushChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        ((SuperListBox)sender).onDescendentSelectionBrushChanged();
    }
    /// <summary>
    /// Targets the marked ancestor rather than the selected row, so it only acts while the selected
    /// row is hidden and one of its ancestors is visible.
    /// </summary>
    private void onDescendentSelectionBrushChanged()
    {
        if(lowestVisibleAncestorOfSelectedItemIndex is int idx&&IsFocused&&liveControlsByIndex.TryGetValue(idx,out var control))
            control.Root.Background=DescendentSelectionBrush;
    }

    public readonly static DependencyProperty unfocusedDescendentSelectionBrushProperty=DependencyProperty.Register(nameof(UnfocusedDescendentSelectionBrush),typeof(Brush),typeof(SuperListBox),new FrameworkPropertyMetadata(Brushes.Transparent,onUnfocusedDescendentSelectionBrushChanged));
    public Brush UnfocusedDescendentSelectionBrush
    {
        get=>(Brush)GetValue(unfocusedDescendentSelectionBrushProperty);
        set=>SetValue(unfocusedDescendentSelectionBrushProperty,value);
    }
    private static void onUnfocusedDescendentSelectionBrushChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        ((SuperListBox)sender).onUnfocusedDescendentSelectionBrushChanged();
    }
    private void onUnfocusedDescendentSelectionBrushChanged()
    {
        if(lowestVisibleAncestorOfSelectedItemIndex is int idx&&!IsFocused&&liveControlsByIndex.TryGetValue(idx,out var control))
            control.Root.Background=UnfocusedDescendentSelectionBrush;
    }

    /// <summary>
    /// MeasureOverride sets this to mirror whether the internal scroll bar is shown, so outside
    /// code can read or bind to it. Assigning it does not show or hide the bar.
    /// </summary>
    public readonly static DependencyProperty isScrollBarVisibleProperty=DependencyProperty.Register(nameof(IsScrollBarVisible),typeof(bool),typeof(SuperListBox),new FrameworkPropertyMetadata(defaultValue:false));
    public bool IsScrollBarVisible
    {
        get=>(bool)GetValue(isScrollBarVisibleProperty);
        set=>SetValue(isScrollBarVisibleProperty,value);
    }

    /// <summary>
    /// When on, MouseOverRowId follows the pointer through the enter and move handlers. Turning it
    /// on samples the current pointer position at once, and turning it off clears the id.
    /// </summary>
    public readonly static DependencyProperty trackMouseOverRowIdProperty=DependencyProperty.Register(nameof(TrackMouseOverRowId),typeof(bool),typeof(SuperListBox),new FrameworkPropertyMetadata(defaultValue:false,propertyChangedCallback:onTrackMouseOverRowIdChanged));
    public bool TrackMouseOverRowId
    {
        get=>(bool)GetValue(trackMouseOverRowIdProperty);
        set=>SetValue(trackMouseOverRowIdProperty,value);
    }
    private static void onTrackMouseOverRowIdChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        var box=(SuperListBox)sender;
        if((args.NewValue as bool?)==true)
            box.updateMouseOverRowId(Mouse.GetPosition(box));
        else
            box.MouseOverRowId=null;
    }

    internal static readonly DependencyPropertyKey mouseOverRowIdKey=DependencyProperty.RegisterReadOnly(name:nameof(MouseOverRowId),propertyType:typeof(int?),ownerType:typeof(SuperListBox),typeMetadata:new UIPropertyMetadata(null));
    public static readonly DependencyProperty mouseOverRowIdProperty=SuperListBox.mouseOverRowIdKey.DependencyProperty;
    public int? MouseOverRowId
    {
        get=>(int?)GetValue(SuperListBox.mouseOverRowIdProperty);
        private set=>SetValue(SuperListBox.mouseOverRowIdKey,value);
    }

    /// <summary>
    /// Carries the new selected id, null when nothing is selected, and whether the change came from
    /// the API or a user click.
    /// </summary>
    public event Action<int?,SuperListBoxInteractionSource> SelectionChanged;
    /// <summary>
    /// RowsActivated receives the ids of rows that just received a control, and
    /// InternalRowsDeactivated receives the ids whose control was returned. The lists passed are
    /// shared static scratch buffers that are cleared on the next operation, so a handler that
    /// keeps one must copy it.
    /// </summary>
    public event Action<IReadOnlyList<int>> RowsActivated;
    public event Action<IReadOnlyList<(int id,SuperListBoxItemContentPresenter presenter)>> InternalRowsActivated;
    public event Action<IReadOnlyList<int>> InternalRowsDeactivated;
    /// <summary>
    /// Raised after the viewport's top moves, and by Clear with 0 when the list was scrolled.
    /// </summary>
    public event Action<double> ViewportTopYChanged;
    /// <summary>
    /// Raised only for toggles routed through a row presenter. The id-based Expand and Collapse
    /// methods do not raise it.
    /// </summary>
    public event Action<SuperListBoxItemExpandedOrCollapsedByUserArgs> ItemExpandedOrCollapsedByUser;
    /// <summary>
    /// Bumped by adding, inserting, removing, clearing and data context updates, each followed by
    /// ItemSetChanged. Reordering, filtering, collapsing and template changes leave it unchanged.
    /// </summary>
    public long ItemSetId{get;private set;}
    public event Action<long> ItemSetChanged;

    /// <summary>
    /// Builds the fixed visual tree: the item panel, moved by the translate transform, next to a
    /// vertical scroll bar. The measurement control is created here as a hidden child of the item
    /// panel and is reused for every first measurement of a template height.
    /// </summary>
    public SuperListBox()
    {
        ids=new List<int>();
        indexById=new Dictionary<int,int>();
        orderedIndices=new List<int>();
        indexToOrderIndex=new List<int>();
        dataContexts=new List<object>();
        templateIds=new List<int>();
        heights=new List<double>();
        parentIndices=new List<int>();
        depths=new List<int>();
        numChildren=new List<int>();
        isCollapsed=new List<bool>();
        isFilteredOut=new List<bool>();
        isSelectable=new List<bool>();
        isHighlightable=new List<bool>();
        indexToVisibilityTableIndex=new List<int>();
        visibilityTableTopYs=new List<double>();
        visibilityTableIndices=new List<int>();

        controlStorageByTemplateId=new Dictionary<int,(DataTemplate template,Queue<ItemControl> storage)>();
        templateHeightByTemplateId=new Dictionary<int,double>();
        liveControlsByIndex=new Dictionary<int,ItemControl>();
        internalRowsActivatedBuf=new List<(int id,SuperListBoxItemContentPresenter presenter)>();

        highlightedIndicesSet=new HashSet<int>();

        localInteractionOptions=new SuperListBoxInteractionOptions();

        translation=new TranslateTransform();
        scrollBar=new ScrollBar{Orientation=Orientation.Vertical};
        itemPanel=new SuperListBoxItemPanel(this){RenderTransform=translation};
        Children.Add(itemPanel);
        Children.Add(scrollBar);
        // NOTE: to notice mouse events we need a background otherwise it doesnt trigger mouse events
        Background=Brushes.Transparent;
        // Rows are translated above and below the visible area, and clipping keeps them from
        // drawing outside the list.
        ClipToBounds=true;

        templateMeasurementControl=createItemControl();

        // Scroll bar movement drives updateViewport, which activates and releases row controls.
        scrollBar.ValueChanged+=this.onScrollBarValueChanged;
        scrollBar.IsVisibleChanged+=this.onScrollBarIsVisibleChanged;

        // Focusable so a click can take focus, which switches row brushes to the focused variants;
        // the default focus rectangle is turned off.
        Focusable=true;
        FocusVisualStyle=null;

        Loaded+=SuperListBox_Loaded;
    }

    /// <summary>
    /// Counts every row, including hidden ones; NumVisible counts only the rows in the visibility
    /// table.
    /// </summary>
    public int Count=>ids.Count;
    public int NumVisible=>visibilityTableIndices.Count;

    /// <summary>
    /// Inserts rows at an order position. New data indices are appended to the parallel lists, so
    /// only orderedIndices shifts. Each item's parent must be the row just before it or an open
    /// ancestor of that row, and the row after the segment must still fit the hierarchy. A missing
    /// hint is filled from an ICollection count; without any hint each item costs a List.Insert.
    /// </summary>
    public void InsertAtOrdered(IEnumerable<SuperListBoxItem> items,int orderIndex,int? itemsLengthHint)
    {
        if(itemsLengthHint==null&&items is ICollection<SuperListBoxItem> collection)
            itemsLengthHint=collection.Count;
        // Collects the row before the insertion point and its ancestors, then pushes them
        // root-first on top of -1, the virtual root. The stack then lists every parent a first new
        // item may attach to. For example, a preceding row C under B under A gives the stack -1,
        // A, B, C.
        scratchIntList.Clear();
        var prevOrderIndex=orderIndex==0||orderedIndices.Count==0?-1:orderedIndices[orderIndex-1];
        while(prevOrderIndex>=0)
        {
            scratchIntList.Add(prevOrderIndex);
            prevOrderIndex=parentIndices[prevOrderIndex];
        }
        scratchIntStack.Clear();
        scratchIntStack.Push(-1);
        for(var jdx=scratchIntList.Count-1;jdx>=0;jdx--)
            scratchIntStack.Push(scratchIntList[jdx]);
        var hasAnyHighlighted=false;
        if(itemsLengthHint is int lengthHintV)
        {
            // NOTE: expand list so that we know that a significant amount of the cost of inserting items is just doing all the insertions into the index lists which we know exactly how many will be inserted, so by making sure that the index lists are long enough already we significnantly reduce the number of O(n) insertions needed because we can just position them directly
            for(var jdx=1;jdx<=lengthHintV;jdx++)
                orderedIndices.Add(-1);
            // Shifts the tail right by the hint to open a gap. For example, orderedIndices [a,b,c]
            // with orderIndex 1 and hint 2 become [a,b,c,-1,-1], then the copy loop gives
            // [a,b,c,b,c]. The new rows then overwrite positions 1 and 2, giving [a,x,y,b,c].
            for(var jdx=orderedIndices.Count-1;jdx>=orderIndex+lengthHintV;jdx-=1)
                orderedIndices[jdx]=orderedIndices[jdx-lengthHintV];
        }
        var count=0;
        var orderIndexInc=orderIndex;
        foreach(var item in items)
        {
            if(!item.IsValid)
                throw new InvalidOperationException("error when adding invalid item: make sure you are not calling the default constructor of SuperListBoxItem");
            // Ids must be unique across the whole list, and this includes items earlier in the
            // same batch.
            if(indexById.ContainsKey(item.Id))
                throw new InvalidOperationException($"error when adding item {item.Id}: an item with id {item.Id} is already present");
            count++;
            var idx=ids.Count;
            indexById.Add(item.Id,idx);
            ids.Add(item.Id);

            // NOTE: we can avoid using an O(n) insertion instead of an O(1) array put by first reserving sufficient space via the lengthhint (expanding the list up front removes the need for O(n) expansions during insertion of individual items), and then switching to this behavior
            if(!itemsLengthHint.HasValue)
                orderedIndices.Insert(orderIndexInc,idx);
            else
                orderedIndices[orderIndexInc]=idx;
            indexToOrderIndex.Add(orderIndexInc);
            orderIndexInc++;

            dataContexts.Add(item.DataContext);
            // Height is measured once per template id, using the data context of the first row
            // seen with that template. The cached value is reused for every later row with the
            // same template, including rows added in later calls.
            if(!templateHeightByTemplateId.TryGetValue(item.TemplateId,out var height))
            {
                // Measuring with a zero size before the unbounded measure means the unbounded
                // measure always runs with a changed constraint after the template and content are
                // swapped.
                templateMeasurementControl.Root.Measure(new Size(width:0,height:0));
                setItemTemplate(templateMeasurementControl,item.TemplateId);
                templateMeasurementControl.Presenter.Content=item.DataContext;
                templateMeasurementControl.Root.Measure(new Size(width:double.PositiveInfinity,height:double.PositiveInfinity));
                templateHeightByTemplateId[item.TemplateId]=templateMeasurementControl.Root.DesiredSize.Height;
                height=templateMeasurementControl.Root.DesiredSize.Height;
            }
            templateIds.Add(item.TemplateId);
            heights.Add(height);

            var parentIndex=-1;
            // A negative ParentId makes a root row. A non-negative one must already be present,
            // which includes items added earlier in this batch.
            if(item.ParentId>=0&&!indexById.TryGetValue(item.ParentId,out parentIndex))
                throw new InvalidOperationException($"error when adding item {item.Id}: invalid ParentId - there is no item with id {item.ParentId} present");
            // Pops until the parent is on top. Running out of entries means the parent's subtree
            // already ended before this position in the order.
            while(scratchIntStack.Count>0&&scratchIntStack.Peek()!=parentIndex)
                scratchIntStack.Pop();
            if(scratchIntStack.Count==0)
                throw new InvalidOperationException($"error when adding item {item.Id}: invalid ParentId - the item with id {item.ParentId} is already closed to new children at this point in the item ordering");
            // Pushing the new row lets the items that follow become its children.
            scratchIntStack.Push(idx);
            parentIndices.Add(parentIndex);
            if(parentIndex>=0)
            {
                // A child sits one level below its parent unless the parent is filtered out, in
                // which case it shares the parent's depth. For example, a parent at depth 2 gives
                // a child depth 3, or depth 2 when the parent is filtered out.
                depths.Add(depths[parentIndex]+(isFilteredOut[parentIndex]?0:1));
                numChildren[parentIndex]++;
            }
            else
                depths.Add(0);
            numChildren.Add(0);
            isCollapsed.Add(item.IsCollapsed);
            isFilteredOut.Add(item.IsFilteredOut);
            isSelectable.Add(item.IsSelectable);
            isHighlightable.Add(item.IsHighlightable);
            indexToVisibilityTableIndex.Add(-1); // NOTE: the row will be added to the visibility table by updateVisibilityTable() later, so this is just a placeholder

            // A freshly appended index is never already in the set, so a highlighted item always
            // marks the batch as changed.
            if(item.IsHighlighted)
                hasAnyHighlighted|=highlightedIndicesSet.Add(idx);
        }
        // The hint also sized the gap opened above, so any other count would leave -1 entries or
        // overwrite rows.
        if(itemsLengthHint.HasValue&&itemsLengthHint.Value!=count)
            throw new InvalidOperationException("the itemsLengthHint did not match the actual number of inserted items");
        // Rows after the inserted segment moved by count positions, so their reverse mapping is
        // rewritten from there to the end.
        for(var jdx=orderIndex+count;jdx<orderedIndices.Count;jdx++)
            indexToOrderIndex[orderedIndices[jdx]]=jdx;
        // The row now following the segment must have its parent among the rows still open on the
        // stack. If that parent was popped, the insertion would split its block; a root row always
        // passes.
        if(orderIndex+count<orderedIndices.Count)
        {
            var firstOldParentIdx=parentIndices[orderedIndices[orderIndex+count]];
            if(firstOldParentIdx>=0)
            {
                while(scratchIntStack.Count>0&&scratchIntStack.Peek()!=firstOldParentIdx)
                    scratchIntStack.Pop();
                if(scratchIntStack.Count==0)
                    throw new InvalidOperationException("inserting the items breaks the hierarchy after the inserted segment");
            }
        }
        // Depths were already set item by item above, so only visibility, top Y values and content
        // height are rebuilt.
        updateVisibilityTable(updateItemDepths:false);
        InvalidateMeasure();
        ItemSetId++;
        ItemSetChanged?.Invoke(ItemSetId);
        if(hasAnyHighlighted)
        {
            cachedHighlightedIds=null;
            Controller?.SignalHighlightsChanged(SuperListBoxInteractionSource.API);
        }
    }
    /// <summary>
    /// Appends rows at the end of the display order, with the same validation as InsertAtOrdered.
    /// The stack starts with the last row's ancestor chain. Each item's parent must be a root, a
    /// row of that chain, or a row added earlier in this batch that is still open.
    /// </summary>
    public void AddRange(IEnumerable<SuperListBoxItem> items)
    {
        scratchIntList.Clear();
        var prevIdx=orderedIndices.Count==0?-1:orderedIndices[^1];
        while(prevIdx>=0)
        {
            scratchIntList.Add(prevIdx);
            prevIdx=parentIndices[prevIdx];
        }
        scratchIntStack.Clear();
        scratchIntStack.Push(-1);
        for(var jdx=scratchIntList.Count-1;jdx>=0;jdx--)
            scratchIntStack.Push(scratchIntList[jdx]);
        var hasAnyHighlighted=false;
        foreach(var item in items)
        {
            if(!item.IsValid)
                throw new InvalidOperationException("error when adding invalid item: make sure you are not calling the default constructor of SuperListBoxItem");
            if(indexById.ContainsKey(item.Id))
                throw new InvalidOperationException($"error when adding item {item.Id}: an item with id {item.Id} is already present");
            var idx=ids.Count;
            indexById.Add(item.Id,idx);
            ids.Add(item.Id);
            // Appending keeps orderedIndices as long as ids, so the new row's order position
            // equals its data index.
            orderedIndices.Add(idx);
            indexToOrderIndex.Add(idx);
            dataContexts.Add(item.DataContext);
            if(!templateHeightByTemplateId.TryGetValue(item.TemplateId,out var height))
            {
                templateMeasurementControl.Root.Measure(new Size(width:0,height:0));
                setItemTemplate(templateMeasurementControl,item.TemplateId);
                templateMeasurementControl.Presenter.Content=item.DataContext;
                templateMeasurementControl.Root.Measure(new Size(width:double.PositiveInfinity,height:double.PositiveInfinity));
                templateHeightByTemplateId[item.TemplateId]=templateMeasurementControl.Root.DesiredSize.Height;
                height=templateMeasurementControl.Root.DesiredSize.Height;
            }
            templateIds.Add(item.TemplateId);
            heights.Add(height);

            var parentIndex=-1;
            if(item.ParentId>=0&&!indexById.TryGetValue(item.ParentId,out parentIndex))
                throw new InvalidOperationException($"error when adding item {item.Id}: invalid ParentId - there is no item with id {item.ParentId} present");
            // For example, with rows A, B (a child of A) and C (a root), appending D under A pops
            // C and then -1 and throws, because D would have to appear inside A's block.
            while(scratchIntStack.Count>0&&scratchIntStack.Peek()!=parentIndex)
                scratchIntStack.Pop();
            if(scratchIntStack.Count==0)
                throw new InvalidOperationException($"error when adding item {item.Id}: invalid ParentId - the item with id {item.ParentId} is already closed to new children at this point in the item ordering");
            scratchIntStack.Push(idx);
            parentIndices.Add(parentIndex);
            if(parentIndex>=0)
            {
                depths.Add(depths[parentIndex]+(isFilteredOut[parentIndex]?0:1));
                numChildren[parentIndex]++;
            }
            else
                depths.Add(0);
            numChildren.Add(0);
            isCollapsed.Add(item.IsCollapsed);
            isFilteredOut.Add(item.IsFilteredOut);
            isSelectable.Add(item.IsSelectable);
            isHighlightable.Add(item.IsHighlightable);
            indexToVisibilityTableIndex.Add(-1); // NOTE: the row will be added to the visibility table by updateVisibilityTable() later, so this is just a placeholder

            if(item.IsHighlighted)
                hasAnyHighlighted|=highlightedIndicesSet.Add(idx);
        }
        updateVisibilityTable(updateItemDepths:false);
        InvalidateMeasure();
        ItemSetId++;
        ItemSetChanged?.Invoke(ItemSetId);
        if(hasAnyHighlighted)
        {
            cachedHighlightedIds=null;
            Controller?.SignalHighlightsChanged(SuperListBoxInteractionSource.API);
        }
    }
    /// <summary>
    /// Removes rows by id and compacts every parallel list so data indices stay dense. All live
    /// controls are returned first because liveControlsByIndex is keyed by data indices that are
    /// about to shift; rows get new controls at the next measure. Unknown ids fail in the
    /// dictionary lookup, and removing a row requires removing all its children as well.
    /// </summary>
    public void Remove(IEnumerable<int> ids)
    {
        scratchIntList.Clear();
        foreach(var (idx,control) in liveControlsByIndex)
        {
            scratchIntList.Add(this.ids[idx]);
            returnItemControl(control);
        }
        liveControlsByIndex.Clear();
        if(scratchIntList.Count>0)
            InternalRowsDeactivated?.Invoke(scratchIntList);

        var hasAnyHighlighted=false;
        // scratchIntSet now holds the data indices to delete. Their highlights are dropped here,
        // so the remaining set maps cleanly later.
        scratchIntSet.Clear();
        foreach(var id in ids)
        {
            var idx=indexById[id];
            scratchIntSet.Add(idx);
            hasAnyHighlighted|=highlightedIndicesSet.Remove(idx);
        }

        // NOTE: remove cached selection if something is removed
        var hasSelectedItemChanged=false;
        int? idToSelectAfterRemove=null;
        // When the selected row is removed, the replacement is the nearest kept row before it in
        // display order, else the nearest kept row after it, else nothing. Its id is recorded now
        // because indices change below.
        if(selectedIndex.HasValue&&scratchIntSet.Contains(selectedIndex.Value))
        {
            hasSelectedItemChanged=true;
            var selOrderIdx=indexToOrderIndex[selectedIndex.Value];
            // NOTE: looking back
            for(var jdx=selOrderIdx-1;jdx>=0;jdx--)
                if(!scratchIntSet.Contains(orderedIndices[jdx]))
                {
                    idToSelectAfterRemove=this.ids[orderedIndices[jdx]];
                    break;
                }
            // NOTE: looking forward, if not found
            if(idToSelectAfterRemove==null)
                for(var jdx=selOrderIdx+1;jdx<orderedIndices.Count;jdx++)
                    if(!scratchIntSet.Contains(orderedIndices[jdx]))
                    {
                        idToSelectAfterRemove=this.ids[orderedIndices[jdx]];
                        break;
                    }
        }


        // Moves kept rows to the front in data-index order, while scratchIntList becomes an
        // old-to-new index map. For example, with five rows and rows 1 and 3 removed, the map is
        // 0→0, 2→1, 4→2, and indexById is rebuilt with the new indices. Entries for removed rows
        // are never written and must not be read.
        indexById.Clear();
        var nextIdx=0;
        while(scratchIntList.Count<this.ids.Count)
            scratchIntList.Add(0);
        for(var idx=0;idx<this.ids.Count;idx++)
            if(!scratchIntSet.Contains(idx))
            {
                scratchIntList[idx]=nextIdx;
                var id=this.ids[idx];
                indexById.Add(id,nextIdx);

                this.ids[nextIdx]=id;
                dataContexts[nextIdx]=dataContexts[idx];
                templateIds[nextIdx]=templateIds[idx];
                heights[nextIdx]=heights[idx];
                parentIndices[nextIdx]=parentIndices[idx];
                depths[nextIdx]=depths[idx];
                numChildren[nextIdx]=numChildren[idx];
                isCollapsed[nextIdx]=isCollapsed[idx];
                isFilteredOut[nextIdx]=isFilteredOut[idx];
                isSelectable[nextIdx]=isSelectable[idx];
                isHighlightable[nextIdx]=isHighlightable[idx];
                nextIdx++;
            }

        // After compaction, the last lengthAfterCompress slots of every list are stale copies and
        // are cut off.
        var lengthAfterCompress=this.ids.Count-nextIdx;
        this.ids.RemoveRange(nextIdx,lengthAfterCompress);
        dataContexts.RemoveRange(nextIdx,lengthAfterCompress);
        templateIds.RemoveRange(nextIdx,lengthAfterCompress);
        heights.RemoveRange(nextIdx,lengthAfterCompress);
        parentIndices.RemoveRange(nextIdx,lengthAfterCompress);
        depths.RemoveRange(nextIdx,lengthAfterCompress);
        numChildren.RemoveRange(nextIdx,lengthAfterCompress);
        isCollapsed.RemoveRange(nextIdx,lengthAfterCompress);
        isFilteredOut.RemoveRange(nextIdx,lengthAfterCompress);
        isSelectable.RemoveRange(nextIdx,lengthAfterCompress);
        isHighlightable.RemoveRange(nextIdx,lengthAfterCompress);

        // Rebuilds display order by dropping removed rows and renumbering the rest, keeping their
        // relative order.
        nextIdx=0;
        for(var jdx=0;jdx<orderedIndices.Count;jdx++)
        {
            var idx=orderedIndices[jdx];
            if(!scratchIntSet.Contains(idx))
            {
                var newIdx=scratchIntList[idx];
                orderedIndices[nextIdx]=newIdx;
                indexToOrderIndex[newIdx]=nextIdx;
                nextIdx++;
            }
        }
        indexToOrderIndex.RemoveRange(nextIdx,lengthAfterCompress);
        orderedIndices.RemoveRange(nextIdx,lengthAfterCompress);
        // Only the length matters here; updateVisibilityTable rewrites every value below.
        indexToVisibilityTableIndex.RemoveRange(nextIdx,lengthAfterCompress);
        // Child counts are recounted from scratch while parent links are remapped.
        CollectionsMarshal.AsSpan(numChildren).Clear();
        for(var idx=0;idx<parentIndices.Count;idx++)
        {
            var parentIdx=parentIndices[idx];
            if(parentIdx>=0)
            {
                if(scratchIntSet.Contains(parentIdx))
                    throw new InvalidOperationException($"You cannot remove an item without removing all its children. In this case, child {this.ids[idx]} was left orphaned.");
                parentIdx=scratchIntList[parentIdx];
                parentIndices[idx]=parentIdx;
                numChildren[parentIdx]++;
            }
        }
        if(highlightedIndicesSet.Count>0)
        {
            var keptHighlightedIndices=highlightedIndicesSet.ToArray();
            highlightedIndicesSet.Clear();
            foreach(var oldIdx in keptHighlightedIndices)
                highlightedIndicesSet.Add(scratchIntList[oldIdx]);
        }
        // A surviving selection and its marked ancestor are renumbered. A removed selection is
        // handled by select() after the table rebuild, because select consults visibility.
        if(!hasSelectedItemChanged&&selectedIndex is int keptSelectedIdx)
        {
            selectedIndex=scratchIntList[keptSelectedIdx];
            if(lowestVisibleAncestorOfSelectedItemIndex is int keptAncestorIdx)
                lowestVisibleAncestorOfSelectedItemIndex=scratchIntList[keptAncestorIdx];
        }


        updateVisibilityTable(updateItemDepths:false);
        // NOTE: actually restore cached selection if previous selection was removed
        if(hasSelectedItemChanged)
            select(idToSelectAfterRemove==null?null:indexById[idToSelectAfterRemove.Value],requestFocus:false);
        if(hasAnyHighlighted)
            cachedHighlightedIds=null;
        InvalidateMeasure();
        ItemSetId++;
        ItemSetChanged?.Invoke(ItemSetId);
        // Selection is published after ItemSetChanged, so handlers of both see the compacted list.
        if(hasSelectedItemChanged)
            publishSelectedIdChange(SuperListBoxInteractionSource.API);
        if(hasAnyHighlighted)
            Controller?.SignalHighlightsChanged(SuperListBoxInteractionSource.API);
    }

    /// <summary>
    /// Returns every live control to its pool, empties all row data, selection and highlight state,
    /// and scrolls back to the top. Control pools and cached template heights are kept.
    /// </summary>
    public void Clear()
    {
        scratchIntList.Clear();
        foreach(var (idx,control) in liveControlsByIndex)
        {
            scratchIntList.Add(ids[idx]);
            returnItemControl(control);
        }
        liveControlsByIndex.Clear();
        if(scratchIntList.Count>0)
            InternalRowsDeactivated?.Invoke(scratchIntList);

        ids.Clear();
        indexById.Clear();
        orderedIndices.Clear();
        indexToOrderIndex.Clear();
        dataContexts.Clear();
        templateIds.Clear();
        heights.Clear();
        parentIndices.Clear();
        depths.Clear();
        numChildren.Clear();
        isCollapsed.Clear();
        isFilteredOut.Clear();
        isSelectable.Clear();
        isHighlightable.Clear();
        indexToVisibilityTableIndex.Clear();
        visibilityTableTopYs.Clear();
        visibilityTableIndices.Clear();

        firstSelectableVisibleIndex=null;
        lastSelectableVisibleIndex=null;
        selectedIndex=null;
        lowestVisibleAncestorOfSelectedItemIndex=null;
        highlightedIndicesSet.Clear();
        cachedHighlightedIds=null;
        // Listeners hear about the jump to 0 only when the list was scrolled.
        if(currentViewport.TopY!=0)
            ViewportTopYChanged?.Invoke(0);
        translation.Y=0;
        contentInterval=default;
        currentViewport=default;
        currentLiveport=default;
        scrollBar.Value=0;
        ItemSetId++;
        ItemSetChanged?.Invoke(ItemSetId);
    }

    /// <summary>
    /// Replaces display order, parent links, depths, child counts and filter flags in one pass from
    /// an encoded depth-first sequence, and builds the visibility table in the same pass. A
    /// non-negative entry is a leaf. A negative entry is the bitwise complement of an opening row,
    /// which becomes the current parent, unless the complement equals the current parent's data
    /// index, which closes it. Low 30 bits hold the row id, and bit 30 set means the row is
    /// filtered in.
    /// </summary>
    public void UpdateOrderAndFilter(ReadOnlySpan<int> encoding)
    {
        double visIdx=0;
        visibilityTableTopYs.Clear();
        visibilityTableIndices.Clear();
        firstSelectableVisibleIndex=null;
        lastSelectableVisibleIndex=null;
        var parentIdx=-1;
        var parentDepth=0;
        var parentChildCount=0;
        depthFirstStack.Clear();
        var isAncestorCollapsed=false;
        var ancestorMaximumDepth=int.MinValue;
        var outputIndex=00;
        // For example, take a kept root R at data index 0 with a kept leaf C, encoded as
        // ~(idR|0x40000000), idC|0x40000000, ~0. The first entry opens R at depth 0, C becomes its
        // child at depth 1, and ~0 closes R, setting its child count to 1.
        foreach(var id in encoding)
        {
            if(id<0)
            {
                var sanitizedInstruction=~id;
                // Closing restores the enclosing parent, its children's depth and its running
                // child count from the stack. If the closed row began the collapsed region, rows
                // after it are visible again.
                if(sanitizedInstruction==parentIdx)
                {
                    if(parentIdx==ancestorMaximumDepth)
                    {
                        isAncestorCollapsed=false;
                        ancestorMaximumDepth=int.MinValue;
                    }
                    numChildren[parentIdx]=parentChildCount;
                    (parentIdx,parentDepth,parentChildCount)=depthFirstStack.Pop();
                }
                else
                {
                    var idx=indexById[sanitizedInstruction&0x3FFFFFFF];
                    var orderIndex=outputIndex++;
                    // orderedIndices is overwritten by position, so every row must appear exactly
                    // once, as checked after the loop.
                    orderedIndices[orderIndex]=idx;
                    indexToOrderIndex[idx]=orderIndex;

                    var isFilteredOut=(sanitizedInstruction&0x40000000)==0;
                    this.isFilteredOut[idx]=isFilteredOut;
                    parentIndices[idx]=parentIdx;
                    depths[idx]=parentDepth;
                    parentChildCount++;

                    if(isAncestorCollapsed||isFilteredOut)
                        indexToVisibilityTableIndex[idx]=-1;
                    else
                    {
                        indexToVisibilityTableIndex[idx]=visibilityTableIndices.Count;
                        visibilityTableTopYs.Add(visIdx);
                        visibilityTableIndices.Add(idx);
                        if(isSelectable[idx])
                        {
                            if(firstSelectableVisibleIndex==null)
                                firstSelectableVisibleIndex=idx;
                            lastSelectableVisibleIndex=idx;
                        }

                        visIdx+=heights[idx];
                    }

                    depthFirstStack.Push(new DepthFirstStackEntry(parentIdx,parentDepth,parentChildCount));
                    parentIdx=idx;
                    // Children of a filtered-out row keep that row's depth.
                    parentDepth=parentDepth+(!isFilteredOut?1:0);
                    parentChildCount=0;

                    // The first collapsed row met outside a collapsed region starts one. The row
                    // itself already got its visible slot above; only the rows inside it are
                    // hidden.
                    if(!isAncestorCollapsed)
                        if(isCollapsed[idx])
                        {
                            isAncestorCollapsed=true;
                            ancestorMaximumDepth=idx;
                        }
                }
            }
            else
            {
                var idx=indexById[id&0x3FFFFFFF];
                var orderIndex=outputIndex++;
                orderedIndices[orderIndex]=idx;
                indexToOrderIndex[idx]=orderIndex;

                var isFilteredOut=(id&0x40000000)==0;
                this.isFilteredOut[idx]=isFilteredOut;
                parentIndices[idx]=parentIdx;
                depths[idx]=parentDepth;
                numChildren[idx]=0; // NOTE: this works be cause any nodes with children will always call Push() immediately after
                parentChildCount++;

                if(isAncestorCollapsed||isFilteredOut)
                    indexToVisibilityTableIndex[idx]=-1;
                else
                {
                    indexToVisibilityTableIndex[idx]=visibilityTableIndices.Count;
                    visibilityTableTopYs.Add(visIdx);
                    visibilityTableIndices.Add(idx);
                    if(isSelectable[idx])
                    {
                        if(firstSelectableVisibleIndex==null)
                            firstSelectableVisibleIndex=idx;
                        lastSelectableVisibleIndex=idx;
                    }
                    visIdx+=heights[idx];
                }
            }
        }
        // NOTE: check invariants
        if(outputIndex!=ids.Count)
            throw new InvalidOperationException("the encoding included either too many or too few rows");
        // Every opened row must have been closed, leaving the walk back at the virtual root.
        if(depthFirstStack.Count>0||parentIdx!=-1||parentDepth!=0)
            throw new InvalidOperationException("the encoding is not correct with respect to the tree structure; some parents were not popped");



        // Content spans from 0 to the summed height of the visible rows, and scroll range and hit
        // testing use this span.
        var newContentIntervalY=Interval.Create(0,visIdx);
        if(contentInterval.TopY!=newContentIntervalY.TopY||contentInterval.Height!=newContentIntervalY.Height)
            contentInterval=newContentIntervalY;

        // NOTE: flush visible item controls because visible items may have changed but they will be re-activated lazily later when updateViewport() is run etc
        scratchIntList.Clear();
        foreach(var (idx,control) in liveControlsByIndex)
        {
            scratchIntList.Add(ids[idx]);
            returnItemControl(control);
        }
        liveControlsByIndex.Clear();
        if(scratchIntList.Count>0)
            InternalRowsDeactivated?.Invoke(scratchIntList);

        InvalidateMeasure();
    }

    /// <summary>
    /// Reorders the direct children of a parent, or of the root when parentId is null. Each child
    /// moves together with its whole descendant block, and the result is written back in place
    /// right after the parent. orderedChildIds must list every direct child exactly once.
    /// </summary>
    public void ReorderChildren(int? parentId,IEnumerable<int> orderedChildIds)
    {
        scratchIntDict.Clear();
        var parentIdx=parentId is int id?indexById[id]:-1;
        var parentOrderIdx=parentIdx==-1?-1:indexToOrderIndex[parentIdx];
        // Scans forward from the parent, recording each direct child with block size 1. A run of
        // deeper rows lasts until a row whose parent sits at or before the reordered parent. Its
        // length plus one is stored on the row just before the run, the direct child that owns it.
        // The scan stops at the first row whose parent lies before the parent, which is outside
        // its subtree.
        var i=parentOrderIdx+1;
        while(i<orderedIndices.Count)
        {
            var childIdx=orderedIndices[i];
            var parentOrderIdx1=parentIndices[childIdx];
            var parentOrderIdx2=parentOrderIdx1==-1?-1:indexToOrderIndex[parentOrderIdx1];
            if(parentOrderIdx2<parentOrderIdx)
                break;
            if(parentOrderIdx1==parentIdx)
            {
                scratchIntDict.Add(childIdx,1);
                i++;
            }
            else
            {
                var j=i+1;
                while(j<orderedIndices.Count)
                {
                    var parentOrderIdx3=parentIndices[orderedIndices[j]];
                    var parentOrderIdx4=parentOrderIdx3==-1?-1:indexToOrderIndex[parentOrderIdx3];
                    if(parentOrderIdx4<=parentOrderIdx)
                        break;
                    j+=1;
                }
                scratchIntDict[orderedIndices[i-1]]=j-i+1;
                i=j;
            }
        }
        // For example, for parent P followed by A, A1 (a child of A) and B, the scan records A
        // with size 2 and B with size 1. Passing [B, A] then writes B, A, A1 into the three
        // positions after P.
        var startOrderIndex=parentOrderIdx+1;
        scratchIntList.Clear();
        var count=0;
        foreach(var child in orderedChildIds)
        {
            count+=1;
            var idx=indexById[child];
            if(!scratchIntDict.Remove(idx,out var size))
                throw new InvalidOperationException($"either row with id {child} is not a direct child of row {parentId}, or it was passed twice");
            scratchIntList.Add(idx);
            // Descendant positions are read from orderedIndices before anything is written back,
            // so the old block layout is still intact here.
            if(size>1)
            {
                var ordIdx=indexToOrderIndex[idx];
                for(var descIdx=ordIdx+1;descIdx<ordIdx+size;descIdx+=1)
                    scratchIntList.Add(orderedIndices[descIdx]);
            }
        }
        if(scratchIntDict.Count>0)
            throw new InvalidOperationException($"there are {count+scratchIntDict.Count} children of row with id {parentId}, but only {count} children were passed");
        for(var idx=0;idx<scratchIntList.Count;idx++)
        {
            var value=scratchIntList[idx];
            var advanced=startOrderIndex+idx;
            orderedIndices[advanced]=value;
            indexToOrderIndex[value]=advanced;
        }
        // Parents and depths are unchanged, so only the visibility table and layout are refreshed.
        // Live controls keep their rows and are arranged at their new top Y values.
        updateVisibilityTable(updateItemDepths:false);
        InvalidateMeasure();
        itemPanel.InvalidateMeasure();
    }

    internal int GetIndex(int id) // GetDataIndex
    {
        return indexById[id];
    }
    internal int GetIdAt(int index) // GetIdByDataIndex
    {
        return ids[index];
    }

    /// <summary>
    /// Clears the output first and lists every row, hidden ones included, in display order.
    /// </summary>
    public void CollectOrderedIds(List<int> output)
    {
        output.Clear();
        foreach(var idx in orderedIndices)
            output.Add(ids[idx]);
    }
    /// <summary>
    /// visibleIndex is a slot in the visibility table, from 0 to NumVisible-1.
    /// </summary>
    public int GetIdByVisibleIndex(int visibleIndex)
    {
        return ids[visibilityTableIndices[visibleIndex]];
    }
    public int GetIdByOrderIndex(int orderIndex)
    {
        return ids[orderedIndices[orderIndex]];
    }
    public int GetOrderIndex(int id)
    {
        return indexToOrderIndex[indexById[id]];
    }
    /// <summary>
    /// Null for rows that are filtered out or under a collapsed ancestor.
    /// </summary>
    public int? GetVisibleIndex(int id)
    {
        var visibleIndex=indexToVisibilityTableIndex[indexById[id]];
        if(visibleIndex>=0)
            return visibleIndex;
        return null;
    }
    public int GetDepth(int id)
    {
        return depths[indexById[id]];
    }
    public int GetTemplateId(int id)
    {
        return templateIds[indexById[id]];
    }
    public int GetParentId(int id)
    {
        var parentIdx=parentIndices[indexById[id]];
        if(parentIdx>=0)
            return ids[parentIdx];
        return -1;
    }
    public object GetDataContext(int id)
    {
        return dataContexts[indexById[id]];
    }
    public bool GetIsCollapsed(int id)
    {
        return isCollapsed[indexById[id]];
    }

    /// <summary>
    /// A row hidden but not filtered out can only be hidden by a collapsed ancestor, since these
    /// are the only two reasons a row is left out of the visibility table.
    /// </summary>
    public bool HasCollapsedAncestor(int id)
    {
        var idx=indexById[id];
        return indexToVisibilityTableIndex[idx]==-1&&!isFilteredOut[idx];
    }
    public bool GetIsFilteredOut(int id)
    {
        return isFilteredOut[indexById[id]];
    }
    public bool GetIsVisible(int id)
    {
        return indexToVisibilityTableIndex[indexById[id]]>=0;
    }
    public IReadOnlyList<int> GetAllCollapsedRowIds()
    {
        var output=new List<int>();
        for(var idx=0;idx<isCollapsed.Count;idx++)
            if(isCollapsed[idx])
                output.Add(ids[idx]);
        return output;
    }


    /// <summary>
    /// Lazily yields the ids of visible rows above the given row, nearest first, reading the tables
    /// as they are when each item is pulled. If the given row is hidden, the walk starts at the
    /// nearest visible row before it in display order, and that row is included.
    /// </summary>
    public IEnumerable<int> GetItemIdsUpwardBefore(int id,SuperListBoxTreeMode treeMode,SuperListBoxSelectableMode selectableMode)
    {
        var idx=indexById[id];
        int visibilityIndex;
        if(indexToVisibilityTableIndex[idx]>=0)
            visibilityIndex=indexToVisibilityTableIndex[idx]-1;
        else
        {
            var orderIndex=indexToOrderIndex[idx]-1;
            while(orderIndex>=0&&indexToVisibilityTableIndex[orderedIndices[orderIndex]]==-1)
                orderIndex--;
            visibilityIndex=orderIndex<0?-1:indexToVisibilityTableIndex[orderedIndices[orderIndex]];
        }
        var skipUnselectable=selectableMode==SuperListBoxSelectableMode.SkipUnselectableItems;
        switch(treeMode)
        {
        case SuperListBoxTreeMode.IncludeAll:
            while(visibilityIndex>=0)
            {
                var rowIdx=visibilityTableIndices[visibilityIndex];
                if(!skipUnselectable||isSelectable[rowIdx])
                    yield return ids[rowIdx];
                visibilityIndex--;
            }
            break;
        // A row is left out when the next visible row descends from it. The walk climbs from that
        // row's parent while ancestors come after this row in display order, and lands on this row
        // exactly when it is an ancestor. For example, with visible A, A1 (a child of A) and B, A
        // is skipped and A1 and B are yielded.
        case SuperListBoxTreeMode.SkipParentsWithVisibleChildren:
            while(visibilityIndex>=0)
            {
                var rowIdx=visibilityTableIndices[visibilityIndex];

                // NOTE check if row index is a parent of the next row in ordered sequence because if it is, don't include it...

                var isParent=false;
                if(visibilityIndex+1<visibilityTableIndices.Count)
                {
                    var nextIdx=parentIndices[visibilityTableIndices[visibilityIndex+1]];
                    while(nextIdx>=0&&indexToOrderIndex[nextIdx]>indexToOrderIndex[rowIdx])
                        nextIdx=parentIndices[nextIdx];
                    isParent=nextIdx==rowIdx;
                }

                if(!isParent)
                    if(!skipUnselectable||isSelectable[rowIdx])
                        yield return ids[rowIdx];

                visibilityIndex--;
            }
            break;
        // Any other tree mode yields nothing.
        default: yield break;
        }
    }
    /// <summary>
    /// Mirror of the upward walk: yields visible rows below the given one, nearest first. When the
    /// given row is hidden, it starts at the nearest visible row after it, and uses the same
    /// next-row test to skip parents.
    /// </summary>
    public IEnumerable<int> GetItemIdsDownwardAfter(int id,SuperListBoxTreeMode treeMode,SuperListBoxSelectableMode selectableMode)
    {
        var idx=indexById[id];
        int visibilityIndex;
        if(indexToVisibilityTableIndex[idx]>=0)
            visibilityIndex=indexToVisibilityTableIndex[idx]+1;
        else
        {
            var orderIndex=indexToOrderIndex[idx]+1;
            while(orderIndex<orderedIndices.Count&&indexToVisibilityTableIndex[orderedIndices[orderIndex]]==-1)
                orderIndex++;
            visibilityIndex=orderIndex>=orderedIndices.Count?visibilityTableIndices.Count:indexToVisibilityTableIndex[orderedIndices[orderIndex]];
        }
        var skipUnselectable=selectableMode==SuperListBoxSelectableMode.SkipUnselectableItems;
        switch(treeMode)
        {
        case SuperListBoxTreeMode.IncludeAll:
            while(visibilityIndex<visibilityTableIndices.Count)
            {
                var rowIdx=visibilityTableIndices[visibilityIndex];
                if(!skipUnselectable||isSelectable[rowIdx])
                    yield return ids[rowIdx];
                visibilityIndex++;
            }
            break;
        case SuperListBoxTreeMode.SkipParentsWithVisibleChildren:
            while(visibilityIndex<visibilityTableIndices.Count)
            {
                var rowIdx=visibilityTableIndices[visibilityIndex];

                // NOTE check if row index is a parent of the next row in ordered sequence because if it is, don't include it...

                var isParent=false;
                if(visibilityIndex+1<visibilityTableIndices.Count)
                {
                    var nextIdx=parentIndices[visibilityTableIndices[visibilityIndex+1]];
                    while(nextIdx>=0&&indexToOrderIndex[nextIdx]>indexToOrderIndex[rowIdx])
                        nextIdx=parentIndices[nextIdx];
                    isParent=nextIdx==rowIdx;
                }

                if(!isParent)
                    if(!skipUnselectable||isSelectable[rowIdx])
                        yield return ids[rowIdx];

                visibilityIndex++;
            }
            break;
        default: yield break;
        }
    }

    /// <summary>
    /// Both bounds index the visibility table and are inclusive. Ids are appended without clearing
    /// the buffer, and a bound at or past NumVisible throws. For example, bounds 2 and 4 append the
    /// ids of the third to fifth visible rows.
    /// </summary>
    public void AddVisibleIdsToBuffer(List<int> buffer,int minOrderIndex,int maxOrderIndex)
    {
        if(minOrderIndex>maxOrderIndex)
            throw new ArgumentException("minOrderIndex cannot be greater than maxOrderIndex");
        if(minOrderIndex>=visibilityTableIndices.Count)
            throw new ArgumentOutOfRangeException("minOrderIndex");
        if(maxOrderIndex>=visibilityTableIndices.Count)
            throw new ArgumentOutOfRangeException("maxOrderIndex");
        var count=Math.Min(visibilityTableIndices.Count,maxOrderIndex+1);
        for(var jdx=minOrderIndex;jdx<count;jdx++)
            buffer.Add(ids[visibilityTableIndices[jdx]]);
    }

    /// <summary>
    /// Records how far below the viewport top the selected row currently sits, or its lowest
    /// visible ancestor when the row is collapsed away. UseStoredOffset later puts a new selection
    /// at that same screen offset. The value is null when no such row is visible or the selection
    /// is filtered out; for example, row top 340 with viewport top 300 stores 40.
    /// </summary>
    public void StoreCurrentSelectionOffset()
    {
        var currentSelectedOrLowestVisibleAncestor=getCurrentSelectionIndex();
        var currentSelectionIndex=currentSelectedOrLowestVisibleAncestor is int idx?indexToVisibilityTableIndex[idx]:(int?)null;
        storedCurrentSelectionOffset=currentSelectionIndex is int idx1?visibilityTableTopYs[idx1]-currentViewport.TopY:null;
    }
    /// <summary>
    /// Selects by id, with null clearing the selection, then positions the viewport according to
    /// mode. The first switch runs only when the selection actually changed, and then publishes it.
    /// The second switch, for the Track modes, runs every time, so repeating the same selection
    /// still re-centres.
    /// </summary>
    public void Select(int? id,SuperListBoxSelectionOffsetMode mode,bool requestFocus)
    {
        // For SeekCenter, the previous on-screen anchor is captured before the selection changes.
        // When there was no anchor, SeekCenter leaves the viewport alone.
        var currentSelectedOrLowestVisibleAncestor=mode!=SuperListBoxSelectionOffsetMode.SeekCenter?null:getCurrentSelectionIndex();
        var index=id is int id1?indexById[id1]:(int?)null;
        if(select(index,requestFocus))
        {
            switch(mode)
            {
            case SuperListBoxSelectionOffsetMode.UseStoredOffset:
                // NOTE: use storedCurrentSelectionOffset instead of just the selection offset so that when you select an item before deleting the old one completely, then still get the benefit of 'indirect' selection offset because storedCurrentSelectionOffset is able to store the last known good value of that offset derived from the previous item which may have been deleted
                if(selectedIndex is int selIdx&&storedCurrentSelectionOffset is double offset)
                {
                    // NOTE: using the current item if it's visible makes navigation more stable; it keeps the current item as much as possible it's original position - although it might seem (at first - as it did to me) that you might want to use the lowest visible ancestor if the current item is not visible (collapsed / filtered out) it seems better to move that item into view rather than move the viewport (which could even move the wrong direction) so that you can know whether the item you actually selected is where you already knew it to be

                    var currentVisibleIndex=indexToVisibilityTableIndex[selIdx];
                    var lowestVisibleAncestorIndex=lowestVisibleAncestorOfSelectedItemIndex==null?-1:indexToVisibilityTableIndex[lowestVisibleAncestorOfSelectedItemIndex.Value];
                    // The new row, or its visible ancestor, is placed so its top sits at the
                    // stored offset below the viewport top. For example, a stored offset of 40
                    // with a row starting at 500 sets the scroll value to 460.
                    if((currentVisibleIndex<0?lowestVisibleAncestorIndex<0?(double?)null:visibilityTableTopYs[lowestVisibleAncestorIndex]:visibilityTableTopYs[currentVisibleIndex]) is double topY)
                        scrollBar.Value=topY-offset;
                }
                break;
            case SuperListBoxSelectionOffsetMode.SeekCenter:
                if(selectedIndex is int selectionIndex&&currentSelectedOrLowestVisibleAncestor is int currentIdx)
                {
                    var currentVisibleIndex=indexToVisibilityTableIndex[selectionIndex];
                    var lowestVisibleAncestorIndex=lowestVisibleAncestorOfSelectedItemIndex==null?-1:indexToVisibilityTableIndex[lowestVisibleAncestorOfSelectedItemIndex.Value];
                    var targetTopY=currentVisibleIndex<0?lowestVisibleAncestorIndex<0?(double?)null:visibilityTableTopYs[lowestVisibleAncestorIndex]:visibilityTableTopYs[currentVisibleIndex];
                    if(targetTopY is double targetTopYV)
                    {
                        var targetHeight=currentVisibleIndex<0?lowestVisibleAncestorOfSelectedItemIndex is int idx?heights[idx]:(double?)null:heights[selectionIndex];
                        var previousIndex=indexToVisibilityTableIndex[currentIdx];
                        // A hidden previous anchor gets double.MinValue. Neither follow branch
                        // then applies, and only the clamping below can move the view.
                        var previousTopY=previousIndex<0?double.MinValue:visibilityTableTopYs[previousIndex];
                        if(targetHeight is double targetHeightV)
                        {
                            var desiredPositionY=currentViewport.TopY;
                            // Near the ends the view snaps. The first selectable visible row
                            // within the top half of the viewport scrolls to 0. The last
                            // selectable visible row within half a viewport of the content end
                            // scrolls to the end.
                            if(index==firstSelectableVisibleIndex&&targetTopYV<=0.5*currentViewport.Height)
                                desiredPositionY=0;
                            else if(index==lastSelectableVisibleIndex&&(contentInterval.BottomY-targetTopYV)<=0.5*currentViewport.Height)
                                desiredPositionY=contentInterval.BottomY-currentViewport.Height;
                            // NOTE: only do stuff in the center zone
                            else if(targetTopYV<previousTopY)
                            {
                                // Moving up from an anchor in the upper half keeps the anchor's
                                // screen offset for the target. For example, viewport top 200,
                                // previous top 230 and target top 150 give desired position 120;
                                // the downward case mirrors this for anchors reaching below the
                                // centre.
                                if(previousTopY<=currentViewport.CenterY) // but only follow if the previous click was within the center zone
                                    desiredPositionY=targetTopYV-(previousTopY-currentViewport.TopY);
                            }
                            else if(previousTopY+heights[currentIdx]>currentViewport.CenterY) // but only follow if the previous click was within the center zone
                                desiredPositionY=targetTopYV-(previousTopY-currentViewport.TopY);
                            // The chosen position is then corrected so the whole target row is on
                            // screen. For example, with viewport height 100 at 200, a target at
                            // 320 with height 20 ends at 340, past 300, so the value becomes 240.
                            if(targetTopYV<desiredPositionY)
                                scrollBar.Value=targetTopYV;
                            else if((targetTopYV+targetHeightV)>(desiredPositionY+currentViewport.Height))
                                scrollBar.Value=(targetTopYV+targetHeightV)-currentViewport.Height;
                            else
                                scrollBar.Value=desiredPositionY;
                        }
                    }
                }
                break;
            case SuperListBoxSelectionOffsetMode.NoViewportTracking:
                break;
            case SuperListBoxSelectionOffsetMode.TrackCenter:
                break;
            case SuperListBoxSelectionOffsetMode.TrackCenterSubtree:
                break;
            default: throw new InvalidEnumArgumentException();
            }
            publishSelectedIdChange(SuperListBoxInteractionSource.API);
        }

        // NOTE: TrackCenter must be consistent for every scenario (all scrolling is viewport tracked) so it's not corrected by NoViewportTracking
        switch(mode)
        {
        // Centres the selected row, or its lowest visible ancestor when the row is hidden. For
        // example, row top 200, height 20 and viewport height 100 give centre 210 and scroll value
        // 160. The scroll bar's range keeps the value within its limits near the ends.
        case SuperListBoxSelectionOffsetMode.TrackCenter:
            if(selectedIndex is int selIdx1)
            {
                var idx1=lowestVisibleAncestorOfSelectedItemIndex??selIdx1;
                var visIdx1=indexToVisibilityTableIndex[idx1];
                if(visIdx1>=0)
                {
                    var visY=visibilityTableTopYs[visIdx1];
                    var height=heights[idx1];
                    var visCenter=visY+0.5*height;
                    scrollBar.Value=visCenter-0.5*currentViewport.Height;
                }
            }
            break;
        // For a hidden selection, the visible ancestor is centred. Otherwise the span from the
        // row's top to the bottom of its last visible descendant is centred when it fits, and the
        // row is aligned to the top when it does not. For example, top 100, descendant bottom 180
        // and viewport height 200 give centre 140 and value 40.
        case SuperListBoxSelectionOffsetMode.TrackCenterSubtree:
            if(selectedIndex is int selIdx2)
            {
                if(lowestVisibleAncestorOfSelectedItemIndex is int idx2)
                {
                    var visIdx2=indexToVisibilityTableIndex[idx2];
                    var visY=visibilityTableTopYs[visIdx2];
                    var height=heights[idx2];
                    var visCenter=visY+0.5*height;
                    scrollBar.Value=visCenter-0.5*currentViewport.Height;
                }
                else
                {
                    var targetedOrderIdx=indexToOrderIndex[selIdx2];
                    var idx3=selIdx2;
                    // Descendants follow the row contiguously in display order, so the scan stops
                    // at the first root row or the first row whose parent lies before the selected
                    // row.
                    for(var jdx=targetedOrderIdx+1;jdx<orderedIndices.Count;jdx++)
                    {
                        var nextIdx=orderedIndices[jdx];
                        var parentIdx2=parentIndices[nextIdx];
                        if(parentIdx2<0||indexToOrderIndex[parentIdx2]<targetedOrderIdx)
                            break;
                        if(indexToVisibilityTableIndex[nextIdx]>=0)
                            idx3=nextIdx;
                    }
                    var visIdx3=indexToVisibilityTableIndex[selIdx2];
                    var visIdx4=indexToVisibilityTableIndex[idx3];
                    var visY=visibilityTableTopYs[visIdx3];
                    var visBottom=visibilityTableTopYs[visIdx4]+heights[idx3];
                    if((visBottom-visY)<=currentViewport.Height)
                    {
                        var visCenter=0.5*(visY+visBottom);
                        scrollBar.Value=visCenter-0.5*currentViewport.Height;
                    }
                    else
                        scrollBar.Value=visY;
                }
            }
            break;
        }
    }

    /// <summary>
    /// Runs for outside writes to SelectedId. The list's own write-back is filtered out by
    /// processSelectedIdChanged.
    /// </summary>
    void onSelectedIdChanged(int? oldValue)
    {
        if(processSelectedIdChanged)
            Select(SelectedId,SuperListBoxSelectionOffsetMode.NoViewportTracking,false);
    }

    /// <summary>
    /// Changes the selected index and repaints only the affected live controls; other rows get
    /// their look when activated. Returns false without any change when the index is already
    /// selected, though focus is still requested first. Ends by recomputing the lowest visible
    /// ancestor marker.
    /// </summary>
    private bool select(int? index,bool requestFocus)
    {
        if(requestFocus)
            Focus();
        if(selectedIndex==index)
            return false;
        if(selectedIndex is int selectedIndex1)
            if(liveControlsByIndex.TryGetValue(selectedIndex1,out var previousItemControl))
            {
                previousItemControl.Root.Background=Brushes.Transparent;
                previousItemControl.Presenter.SelectionState=SuperListBoxItemSelectionState.NoSelection;
            }
        selectedIndex=index;
        if(index is int selectedIndex2)
            if(liveControlsByIndex.TryGetValue(selectedIndex2,out var currentItemControl))
            {
                currentItemControl.Root.Background=IsFocused?SelectionBrush:UnfocusedSelectionBrush;
                currentItemControl.Presenter.SelectionState=SuperListBoxItemSelectionState.Selected;
            }
        updateLowestAncestorOfSelectedItem();
        return true;
    }
    /// <summary>
    /// SelectedId is written with processSelectedIdChanged off so its callback does not call Select
    /// again. Then the controller and SelectionChanged are notified, in that order.
    /// </summary>
    private void publishSelectedIdChange(SuperListBoxInteractionSource source)
    {
        var id=selectedIndex is int idx?ids[idx]:(int?)null;
        processSelectedIdChanged=false;
        try
        {
            SelectedId=id;
        }
        finally
        {
            processSelectedIdChanged=true;
        }
        Controller?.SignalSelectionChanged(source);
        SelectionChanged?.Invoke(id,source);
    }
    /// <summary>
    /// Keeps the ancestor marker in step with visibility. When the selected row is hidden, the
    /// nearest visible ancestor found by climbing parent links gets the descendant brushes. When
    /// there is none, or the selected row is visible again, the old marker's control is reset and
    /// the field cleared. Must run after the visibility table is rebuilt.
    /// </summary>
    private void updateLowestAncestorOfSelectedItem()
    {
        if(selectedIndex is int selIdx&&indexToVisibilityTableIndex[selIdx]<0)
        {
            var parentIndex=parentIndices[selIdx];
            while(parentIndex>=0&&indexToVisibilityTableIndex[parentIndex]<0)
                parentIndex=parentIndices[parentIndex];
            if(parentIndex<0)
            {
                if(lowestVisibleAncestorOfSelectedItemIndex is int lowestVisibleIdx)
                {
                    if(liveControlsByIndex.TryGetValue(lowestVisibleIdx,out var lastAncestorItemControl))
                    {
                        lastAncestorItemControl.Root.Background=Brushes.Transparent;
                        lastAncestorItemControl.Presenter.SelectionState=SuperListBoxItemSelectionState.NoSelection;
                    }
                    lowestVisibleAncestorOfSelectedItemIndex=null;
                }
            }
            else
            {
                if(parentIndex!=lowestVisibleAncestorOfSelectedItemIndex)
                {
                    if(lowestVisibleAncestorOfSelectedItemIndex is int lowestVisibleIdx)
                        if(liveControlsByIndex.TryGetValue(lowestVisibleIdx,out var lastAncestorItemControl))
                        {
                            lastAncestorItemControl.Root.Background=Brushes.Transparent;
                            lastAncestorItemControl.Presenter.SelectionState=SuperListBoxItemSelectionState.NoSelection;
                        }
                    lowestVisibleAncestorOfSelectedItemIndex=parentIndex;
                    if(liveControlsByIndex.TryGetValue(parentIndex,out var currentAncestorItemControl))
                    {
                        currentAncestorItemControl.Root.Background=IsFocused?DescendentSelectionBrush:UnfocusedDescendentSelectionBrush;
                        currentAncestorItemControl.Presenter.SelectionState=SuperListBoxItemSelectionState.LowestVisibleAncestorOfSelected;
                    }
                }
            }
        }
        else if(lowestVisibleAncestorOfSelectedItemIndex is int lowestVisibleIdx&&lowestVisibleIdx!=selectedIndex)
        {
            if(liveControlsByIndex.TryGetValue(lowestVisibleIdx,out var lastAncestorItemControl))
            {
                lastAncestorItemControl.Root.Background=Brushes.Transparent;
                lastAncestorItemControl.Presenter.SelectionState=SuperListBoxItemSelectionState.NoSelection;
            }
            lowestVisibleAncestorOfSelectedItemIndex=null;
        }
    }

    /// <summary>
    /// Returns the row that stands for the selection on screen: the selected row if it is visible,
    /// or its lowest visible ancestor if it is collapsed away. It is null when nothing is selected
    /// or the selected row is filtered out.
    /// </summary>
    private int? getCurrentSelectionIndex()
    {
        if(selectedIndex is int idx)
            if(isFilteredOut[idx])
                return null;
            else
            {
                var visTableIndex=indexToVisibilityTableIndex[idx];
                if(visTableIndex<0)
                    return lowestVisibleAncestorOfSelectedItemIndex;
                return selectedIndex;
            }
        else
            return null;
    }

    /// <summary>
    /// A hidden scroll bar means the content fits, so there is nothing to scroll. Maximum comes
    /// from MeasureOverride as content height minus viewport height.
    /// </summary>
    public void ScrollToTop()
    {
        if(scrollBar.IsVisible)
            scrollBar.Value=0;
    }
    public void ScrollToBottom()
    {
        if(scrollBar.IsVisible)
            scrollBar.Value=scrollBar.Maximum;
    }

    /// <summary>
    /// Adds the given rows to the highlighted set and updates their live controls. With
    /// removeHighlightFromOtherIds, rows not in the list lose their highlight. The controller is
    /// signalled only when the set actually changed.
    /// </summary>
    public void Highlight(IEnumerable<int> ids,bool removeHighlightFromOtherIds)
    {
        var hasAnythingChanged=false;
        scratchIntSet.Clear();
        foreach(var id in ids)
        {
            var idx=indexById[id];
            hasAnythingChanged|=highlightedIndicesSet.Add(idx);
            scratchIntSet.Add(idx);
            if(liveControlsByIndex.TryGetValue(idx,out var control))
                control.Presenter.IsHighlighted=true;
        }
        if(removeHighlightFromOtherIds)
            foreach(var id in highlightedIndicesSet)
                if(!scratchIntSet.Contains(id))
                {
                    hasAnythingChanged|=highlightedIndicesSet.Remove(id);
                    if(liveControlsByIndex.TryGetValue(id,out var control))
                        control.Presenter.IsHighlighted=false;
                }
        if(hasAnythingChanged)
        {
            cachedHighlightedIds=null;
            Controller?.SignalHighlightsChanged(SuperListBoxInteractionSource.API);
        }
    }
    /// <summary>
    /// With highlightOtherIds, the set becomes every row except the given ones. A change is
    /// detected when the size differs or a currently highlighted row is now excluded. For example,
    /// with 5 rows highlighted {0,1,2,3} and row 4 excluded, the size 4 equals 5-1 and nothing is
    /// excluded, so no signal is sent.
    /// </summary>
    public void RemoveHighlight(IEnumerable<int> ids,bool highlightOtherIds)
    {
        var hasAnythingChanged=false;
        if(highlightOtherIds)
        {
            scratchIntSet.Clear();
            foreach(var id in ids)
                scratchIntSet.Add(indexById[id]);
            hasAnythingChanged=highlightedIndicesSet.Count!=Count-scratchIntSet.Count;
            foreach(var id in highlightedIndicesSet)
                hasAnythingChanged|=scratchIntSet.Contains(id);
            highlightedIndicesSet.Clear();
            for(var idx=0;idx<Count;idx++)
                if(!scratchIntSet.Contains(idx))
                    highlightedIndicesSet.Add(idx);
            foreach(var (id,control) in liveControlsByIndex)
                control.Presenter.IsHighlighted=!scratchIntSet.Contains(id);
        }
        else
        {
            foreach(var id in ids)
            {
                var idx=indexById[id];
                hasAnythingChanged|=highlightedIndicesSet.Remove(idx);
                if(liveControlsByIndex.TryGetValue(idx,out var control))
                    control.Presenter.IsHighlighted=false;
            }
        }
        if(hasAnythingChanged)
        {
            cachedHighlightedIds=null;
            Controller?.SignalHighlightsChanged(SuperListBoxInteractionSource.API);
        }
    }
    /// <summary>
    /// Marks rows filtered out. They leave the visibility table, while their children stay visible
    /// one level shallower. Depths are recomputed only when one of the rows has children or all
    /// flags were reset, since only a filtered parent changes depths below it. With
    /// filterInOtherIds every row is made visible first.
    /// </summary>
    public void FilterOut(IEnumerable<int> ids,bool filterInOtherIds)
    {
        if(filterInOtherIds)
            CollectionsMarshal.AsSpan(isFilteredOut).Fill(false);
        var hasAnyChildren=filterInOtherIds;
        foreach(var id in ids)
        {
            var idx=indexById[id];
            isFilteredOut[idx]=true;
            hasAnyChildren|=numChildren[idx]>0;
        }
        updateVisibilityTable(updateItemDepths:hasAnyChildren);
        itemPanel.InvalidateArrange();
        InvalidateMeasure();
        updateLowestAncestorOfSelectedItem(); // NOTE: in case that selected item's node got filtered out
    }
    /// <summary>
    /// Counterpart of FilterOut; with filterOutOtherIds every row is filtered out first. Depths are
    /// recomputed when one of the given rows has children.
    /// </summary>
    public void FilterIn(IEnumerable<int> ids,bool filterOutOtherIds)
    {
        if(filterOutOtherIds)
            CollectionsMarshal.AsSpan(isFilteredOut).Fill(true);
        var hasAnyChildren=false;
        foreach(var id in ids)
        {
            var idx=indexById[id];
            isFilteredOut[idx]=false;
            hasAnyChildren|=numChildren[idx]>0;
        }
        updateVisibilityTable(updateItemDepths:hasAnyChildren);
        itemPanel.InvalidateArrange();
        InvalidateMeasure();
        updateLowestAncestorOfSelectedItem(); // NOTE: in case that selected item's node got filtered back in
    }
    /// <summary>
    /// Clears the collapsed flag of the given rows, after collapsing every row when
    /// collapseOtherIds is set. The flags are pushed onto live controls through the CLR setter,
    /// which keeps the user-toggle path from running.
    /// </summary>
    public void Expand(IEnumerable<int> ids,bool collapseOtherIds)
    {
        if(collapseOtherIds)
            CollectionsMarshal.AsSpan(isCollapsed).Fill(true);
        foreach(var id in ids)
        {
            var idx=indexById[id];
            isCollapsed[idx]=false;
        }
        foreach(var (id,control) in liveControlsByIndex)
            control.Presenter.IsCollapsed=isCollapsed[id];
        updateVisibilityTable(updateItemDepths:false);
        itemPanel.InvalidateArrange();
        InvalidateMeasure();
        updateLowestAncestorOfSelectedItem(); // NOTE: in case that selected item's node got reopened
    }
    /// <summary>
    /// Mirror of Expand: sets the flag on the given rows, after expanding every row when
    /// expandOtherIds is set.
    /// </summary>
    public void Collapse(IEnumerable<int> ids,bool expandOtherIds)
    {
        if(expandOtherIds)
            CollectionsMarshal.AsSpan(isCollapsed).Fill(false);
        foreach(var id in ids)
        {
            var idx=indexById[id];
            isCollapsed[idx]=true;
        }
        foreach(var (id,control) in liveControlsByIndex)
            control.Presenter.IsCollapsed=isCollapsed[id];
        updateVisibilityTable(updateItemDepths:false);
        itemPanel.InvalidateArrange();
        InvalidateMeasure();
        updateLowestAncestorOfSelectedItem(); // NOTE: in case that selected item's node got closed
    }
    /// <summary>
    /// Handles a toggle coming from a row control. The row is found by matching the presenter among
    /// live controls. The flag is applied to rows in the chosen scope whose depth lies between the
    /// row's depth and that depth plus numDescendentLevels. The viewport is then shifted so the
    /// toggled row keeps its screen position, and the user event and controller receive the
    /// affected rows.
    /// </summary>
    internal void ExpandOrCollapse(ContentPresenter presenter,bool collapse,SuperListBoxExpandCollapseTargets target,int numDescendentLevels)
    {
        // Applies the flag inside the subtree of rootIndex, or the whole list for -1, walking rows
        // in display order. The first row whose parent is not on the stack of open ancestors has
        // left the subtree and ends the walk. Changed rows are collected in scratchIntSet. For
        // example, ItemOnly with one level on a depth-1 row changes it and its depth-2 children,
        // not grandchildren.
        void setIsCollapsedAtLevels(bool isCollapsed,int rootIndex,int minDepth,int maxDepth)
        {
            if(rootIndex>=0&&minDepth<=depths[rootIndex]&&depths[rootIndex]<=maxDepth)
            {
                this.isCollapsed[rootIndex]=isCollapsed;
                scratchIntSet.Add(rootIndex);
            }
            scratchIntStack.Clear();
            scratchIntStack.Push(rootIndex);
            for(var orderIdx=rootIndex<0?0:indexToOrderIndex[rootIndex]+1;orderIdx<orderedIndices.Count;orderIdx++)
            {
                var idx=orderedIndices[orderIdx];
                var parentIdx=parentIndices[idx];
                while(scratchIntStack.Count>0&&scratchIntStack.Peek()!=parentIdx)
                    scratchIntStack.Pop();
                if(scratchIntStack.Count==0)
                    break;
                var depth=depths[idx];
                if(minDepth<=depth&&depth<=maxDepth)
                {
                    this.isCollapsed[idx]=isCollapsed;
                    scratchIntSet.Add(idx);
                }
                scratchIntStack.Push(idx);
            }
        }

        // NOTE: store the index of an open tree item control to be used to adjust viewport after the affected subtree is rebuilt
        scratchIntSet.Clear();
        int? affectedIdx=null;
        double? affectedVisIdx=null;
        foreach(var (idx,control) in liveControlsByIndex)
            if(ReferenceEquals(control.Presenter,presenter))
            {
                affectedIdx=idx;
                var currentDepth=depths[idx];
                // ItemAndSiblings roots the walk at the parent, which is outside the depth range,
                // so siblings at the row's depth are reached. ItemLevel walks the whole list,
                // changing every row at that depth and below within the level count.
                var rootIndex=target switch
                {
                    SuperListBoxExpandCollapseTargets.ItemOnly=>idx,
                    SuperListBoxExpandCollapseTargets.ItemAndSiblings=>parentIndices[idx],
                    SuperListBoxExpandCollapseTargets.ItemLevel=>-1,
                    _=>throw new InvalidEnumArgumentException()
                };
                var minDepth=currentDepth;
                var maxDepth=currentDepth+numDescendentLevels;
                maxDepth=maxDepth<0?int.MaxValue:maxDepth; // wrap overflow to positive infinity
                setIsCollapsedAtLevels(isCollapsed:collapse,rootIndex:rootIndex,minDepth:minDepth,maxDepth:maxDepth);
            }
        // The toggled row's offset from the viewport top is saved while the old table is still in
        // place, and is null when the row is hidden. For example, row top 300 with viewport top
        // 250 saves 50; if the row then starts at 180, the scroll value becomes 130.
        affectedVisIdx=affectedIdx is int affectedIdx1?indexToVisibilityTableIndex[affectedIdx1]!=-1?visibilityTableTopYs[indexToVisibilityTableIndex[affectedIdx1]]-currentViewport.TopY:(double?)null:null;
        // The CLR setter is used here too, so updating the affected controls does not re-enter
        // this method.
        foreach(var (rowIdx,control) in liveControlsByIndex)
            if(scratchIntSet.Contains(rowIdx))
                control.Presenter.IsCollapsed=collapse;
        updateVisibilityTable(updateItemDepths:false);
        itemPanel.InvalidateArrange();
        InvalidateMeasure();
        updateLowestAncestorOfSelectedItem(); // NOTE: in case that selected item's node got toggled (or its ancestor node's)
        if(affectedIdx is int affectedIdx2&&affectedVisIdx is double affectedVisIdx2)
            scrollBar.Value=visibilityTableTopYs[indexToVisibilityTableIndex[affectedIdx2]]-affectedVisIdx2;
        if(affectedIdx is int row)
        {
            // affectedRows receives the shared scratch set, which holds data indices rather than
            // ids.
            var args=new SuperListBoxItemExpandedOrCollapsedByUserArgs(id:ids[row],collapse:collapse,target:target,numDescendentLevels:numDescendentLevels,affectedRows:scratchIntSet);
            ItemExpandedOrCollapsedByUser?.Invoke(args);
            Controller?.SignalItemExpandedOrCollapsedByUser(args);
        }
    }

    /// <summary>
    /// Switches rows to other templates, measuring a template's height on first use with that row's
    /// data context. A live control of a switched row is returned to its old template's pool, found
    /// through its Tag, and a fresh control is rented at the next measure.
    /// </summary>
    public void UpdateTemplateIds(IEnumerable<(int,int)> updates)
    {
        scratchIntList.Clear();
        foreach(var (id,templateId) in updates)
        {
            var idx=indexById[id];
            if(!templateHeightByTemplateId.TryGetValue(templateId,out var height))
            {
                templateMeasurementControl.Root.Measure(new Size(width:0,height:0));
                setItemTemplate(templateMeasurementControl,templateId);
                templateMeasurementControl.Presenter.Content=dataContexts[idx];
                templateMeasurementControl.Root.Measure(new Size(width:double.PositiveInfinity,height:double.PositiveInfinity));
                templateHeightByTemplateId[templateId]=templateMeasurementControl.Root.DesiredSize.Height;
                height=templateMeasurementControl.Root.DesiredSize.Height;
            }
            templateIds[idx]=templateId;
            heights[idx]=height;
            if(liveControlsByIndex.TryGetValue(idx,out var control))
            {
                liveControlsByIndex.Remove(idx);
                returnItemControl(control);
                scratchIntList.Add(ids[idx]);
            }
        }
        if(scratchIntList.Count>0)
            InternalRowsDeactivated?.Invoke(scratchIntList);
        updateVisibilityTable(updateItemDepths:false);
        itemPanel.InvalidateArrange();
        InvalidateMeasure();
    }
    /// <summary>
    /// Replaces data contexts in place, and live controls show the new object at once. Heights are
    /// not remeasured because they come from the per-template cache.
    /// </summary>
    public void UpdateDataContext(IEnumerable<(int,object)> updates)
    {
        foreach(var (id,dataContext) in updates)
        {
            var idx=indexById[id];
            dataContexts[idx]=dataContext;
            if(liveControlsByIndex.TryGetValue(idx,out var control))
                control.Presenter.Content=dataContext;
        }
        ItemSetId++;
        ItemSetChanged?.Invoke(ItemSetId);
    }
    /// <summary>
    /// Affects only later highlight clicks; current highlights stay even on rows that become
    /// non-highlightable.
    /// </summary>
    public void UpdateIsHighlightable(IEnumerable<(int,bool)> updates)
    {
        foreach(var (id,value) in updates)
        {
            var idx=indexById[id];
            isHighlightable[idx]=value;
        }
    }

    public double ViewportTopY=>currentViewport.TopY;
    /// <summary>
    /// Only acts while the scroll bar is shown. The bar's range coerces the value, and its
    /// ValueChanged handler moves the viewport.
    /// </summary>
    public void SetViewportTopY(double viewportTopY)
    {
        if(scrollBar.IsVisible)
            scrollBar.Value=viewportTopY;
    }
    /// <summary>
    /// Horizontal scrolling is just a render offset on the item panel and does not change which
    /// rows are live.
    /// </summary>
    public void SetViewportTranslationX(double viewportLeftX)
    {
        translation.X=-viewportLeftX;
    }

    /// <summary>
    /// The brush-change handlers check IsFocused, so calling them here repaints the selected row
    /// and the marked ancestor with the focused brushes; OnLostFocus does the same with the
    /// unfocused ones.
    /// </summary>
    protected override void OnGotFocus(RoutedEventArgs e)
    {
        base.OnGotFocus(e);
        onSelectionBrushChanged();
        onDescendentSelectionBrushChanged();
    }
    protected override void OnLostFocus(RoutedEventArgs e)
    {
        base.OnLostFocus(e);
        onUnfocusedSelectionBrushChanged();
        onUnfocusedDescendentSelectionBrushChanged();
    }
    /// <summary>
    /// Any button press focuses the list and is marked handled, even outside rows. Selection needs
    /// the configured button with exactly the configured modifiers, and only selectable rows
    /// qualify. The highlight gesture toggles a highlightable row. Options come from the controller
    /// when it provides them, else from local defaults.
    /// </summary>
    protected override void OnMouseDown(MouseButtonEventArgs e)
    {
        base.OnMouseDown(e);
        Focus();
        e.Handled=true;
        if(getIndexAtPoint(e.GetPosition(this)) is not int idx)
            return;
        var options=Controller?.InteractionOptions??localInteractionOptions;
        var isSelection=e.ChangedButton==options.SelectionButton&&options.SelectionModifiers==Keyboard.Modifiers;
        var isHighlight=e.ChangedButton==options.HighlightButton&&options.HighlightModifiers==Keyboard.Modifiers;
        if(isSelection&&isSelectable[idx])
            if(select(idx,requestFocus:false))
                publishSelectedIdChange(SuperListBoxInteractionSource.User);
        if(isHighlight&&isHighlightable[idx])
        {
            if(highlightedIndicesSet.Contains(idx))
                highlightedIndicesSet.Remove(idx);
            else
                highlightedIndicesSet.Add(idx);
            cachedHighlightedIds=null;
            if(liveControlsByIndex.TryGetValue(idx,out var control))
                control.Presenter.IsHighlighted=highlightedIndicesSet.Contains(idx);
            Controller?.SignalHighlightsChanged(SuperListBoxInteractionSource.User);
        }
    }

    /// <summary>
    /// Sets the id of the row under the pointer, or null over empty space.
    /// </summary>
    private void updateMouseOverRowId(Point mousePoint)
    {
        MouseOverRowId=getIndexAtPoint(mousePoint) is int idx?ids[idx]:null;
    }
    protected override void OnMouseEnter(MouseEventArgs e)
    {
        if(TrackMouseOverRowId)
            updateMouseOverRowId(e.GetPosition(this));
    }
    protected override void OnMouseMove(MouseEventArgs e)
    {
        if(TrackMouseOverRowId)
            updateMouseOverRowId(e.GetPosition(this));
    }
    /// <summary>
    /// Clears the id even when tracking is off.
    /// </summary>
    protected override void OnMouseLeave(MouseEventArgs e)
    {
        MouseOverRowId=null;
    }
    /// <summary>
    /// Each wheel event scrolls by the cached template height of data index 0, whatever the Delta
    /// magnitude; a negative Delta scrolls down. The event is marked handled only when the viewport
    /// actually moved, so at either end it keeps bubbling to parent elements.
    /// </summary>
    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
        base.OnMouseWheel(e);
        if(scrollBar.Visibility==Visibility.Visible&&templateIds.Count>0)
        {
            var originalTopY=currentViewport.TopY;
            scrollBar.Value+=e.Delta<0?templateHeightByTemplateId[templateIds[0]]:-templateHeightByTemplateId[templateIds[0]];
            if(originalTopY!=currentViewport.TopY)
                e.Handled=true;
        }
    }

    /// <summary>
    /// Converts a point in list coordinates to content coordinates by undoing the translation, then
    /// finds the row that contains it. For example, a pointer at 30 with the view scrolled to 100
    /// (translation -100) looks up y 130. Returns null past the last visible row.
    /// </summary>
    private int? getIndexAtPoint(Point point)
    {
        var y=point.Y-translation.Y;
        var visIdx=findVisibleIdxOfFirstVisibleItemNotCompletelyBefore(y);
        if(visIdx<0)
            return null;
        while(visIdx<visibilityTableIndices.Count)
        {
            var idx=visibilityTableIndices[visIdx];
            var rowInterval=Interval.Create(visibilityTableTopYs[visIdx],heights[idx]);
            if(rowInterval.TopY>y)
                return null;
            else if(rowInterval.Contains(y))
                return idx;
            else
                visIdx++;
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the visibility table from the current order, parents and filter and collapse flags.
    /// Rows are visited in display order, and each row not filtered out and not inside a collapsed
    /// region gets the next slot, with a top Y equal to the summed heights before it. For example,
    /// heights 20, 20 and 30 give tops 0, 20, 40 and content height 70. With updateItemDepths,
    /// depths are recomputed too.
    /// </summary>
    private void updateVisibilityTable(bool updateItemDepths)
    {
        double visIdx=0;
        visibilityTableTopYs.Clear();
        visibilityTableIndices.Clear();
        firstSelectableVisibleIndex=null;
        lastSelectableVisibleIndex=null;
        depthFirstStack.Clear();
        var parentIdx=-1;
        int parentDepth=0;
        var isAncestorCollapsed=false;
        var ancestorMaximumDepth=int.MaxValue;
        for(var orderIdx=0;orderIdx<orderedIndices.Count;orderIdx++)
        {
            var idx=orderedIndices[orderIdx];
            var parentIdx1=parentIndices[idx];
            // Pops back until the current parent is this row's parent. ancestorMaximumDepth holds
            // the data index of the row that started the collapsed region, and popping that row
            // ends the region.
            while(parentIdx!=parentIdx1)
            {
                if(parentIdx==ancestorMaximumDepth)
                {
                    isAncestorCollapsed=false;
                    ancestorMaximumDepth=int.MinValue;
                }
                (parentIdx,parentDepth,_)=depthFirstStack.Pop();
            }
            if(updateItemDepths)
                depths[idx]=parentDepth;
            var isFilteredOut=this.isFilteredOut[idx];
            if(isAncestorCollapsed||isFilteredOut)
                indexToVisibilityTableIndex[idx]=-1;
            else
            {
                indexToVisibilityTableIndex[idx]=visibilityTableIndices.Count;
                visibilityTableTopYs.Add(visIdx);
                visibilityTableIndices.Add(idx);
                if(isSelectable[idx])
                {
                    if(firstSelectableVisibleIndex==null)
                        firstSelectableVisibleIndex=idx;
                    lastSelectableVisibleIndex=idx;
                }

                visIdx+=heights[idx];
            }
            // Every row is pushed as a possible parent, since the next row may be its child.
            depthFirstStack.Push(new DepthFirstStackEntry(parentIdx,parentDepth,0));
            parentIdx=idx;
            parentDepth=parentDepth+(!isFilteredOut?1:0);
            // The first collapsed row met outside a collapsed region starts one. The row keeps its
            // own slot, assigned above, and only its descendants are hidden.
            if(!isAncestorCollapsed)
                if(isCollapsed[idx])
                {
                    isAncestorCollapsed=true;
                    ancestorMaximumDepth=idx;
                }
        }
        var newContentIntervalY=Interval.Create(0,visIdx);
        if(contentInterval.TopY!=newContentIntervalY.TopY||contentInterval.Height!=newContentIntervalY.Height)
            contentInterval=newContentIntervalY;
        // NOTE: reupdate the depth rendered for this node in case it was changed
        if(updateItemDepths)
            foreach(var (idx,control) in liveControlsByIndex)
                control.Presenter.Depth=depths[idx];
    }

    /// <summary>
    /// The viewport spans from the scroll value over the bar's ViewportSize, which MeasureOverride
    /// set to the available height.
    /// </summary>
    private void onScrollBarValueChanged(object sender,RoutedPropertyChangedEventArgs<double> e)
    {
        if(scrollBar.IsVisible)
            updateViewport(Interval.Create(scrollBar.Value,scrollBar.ViewportSize));
    }

    private void onScrollBarIsVisibleChanged(object sender,DependencyPropertyChangedEventArgs e)
    {
    }

    private void updateViewport(in Interval viewport)
    {
        var triggerScrolledInOutEvent=viewport.TopY!=currentViewport.TopY;

        // The liveport is the viewport widened by ViewportToLiveportBuffer and cut to the content.
        // Controls whose row is hidden or outside it are returned, in two passes because the
        // dictionary cannot change while it is enumerated.
        var liveport=viewport.Expand(ViewportToLiveportBuffer).Intersect(contentInterval);
        scratchIntList.Clear();
        foreach(var (idx,control) in liveControlsByIndex)
        {
            var visIdx=indexToVisibilityTableIndex[idx];
            if(visIdx<0||!liveport.Intersects(Interval.Create(visibilityTableTopYs[visIdx],heights[idx])))
            {
                scratchIntList.Add(idx);
                returnItemControl(control);
            }
        }
        foreach(var x in scratchIntList)
            liveControlsByIndex.Remove(x);
        if(scratchIntList.Count>0)
        {
            // The list of data indices is turned into ids in place, because the event reports ids.
            for(var jdx=0;jdx<scratchIntList.Count;jdx++)
                scratchIntList[jdx]=ids[scratchIntList[jdx]];
            InternalRowsDeactivated?.Invoke(scratchIntList);
        }

        var activated=activateControlsInInterval(liveport);
        // Live controls are arranged in content coordinates, so shifting the panel up by the
        // viewport top puts that row at the list's top edge.
        translation.Y=-viewport.TopY;
        if(activated>0)
            itemPanel.InvalidateArrange();
        currentLiveport=liveport;
        // NOTE: important that this comes after the rest of the function, since it runs event handlers which might modify the tree and lead to major inconsistencies if we havent updated the viewport data yet, while still having already read the old state
        currentViewport=viewport;
        if(triggerScrolledInOutEvent)
            ViewportTopYChanged?.Invoke(viewport.TopY);
    }

    /// <summary>
    /// Rents a control for each visible row overlapping the interval that has none yet, fills it
    /// from the stored row state and selection markers, and shows it. Scanning starts at the first
    /// row not entirely above the interval and stops at the first row starting at or after its
    /// bottom. Returns how many rows were activated, and the events fire once with all of them.
    /// </summary>
    private int activateControlsInInterval(in Interval interval)
    {
        // An empty interval, such as the intersection with empty content, activates nothing.
        if(interval.Height==0)
            return 0;
        var visIdx=findVisibleIdxOfFirstVisibleItemNotCompletelyBefore(interval.TopY);
        var activatedRows=0;
        scratchIntList.Clear();
        internalRowsActivatedBuf.Clear();
        if(visIdx>=0)
            for(var jdx=visIdx;jdx<visibilityTableIndices.Count;jdx++)
            {
                var idx=visibilityTableIndices[jdx];
                if(visibilityTableTopYs[jdx]>=interval.BottomY)
                    break;
                if(!liveControlsByIndex.ContainsKey(idx))
                {
                    var control=rentItemControl(templateIds[idx]);
                    var presenter=control.Presenter;
                    var id=ids[idx];
                    activatedRows++;
                    scratchIntList.Add(id);
                    internalRowsActivatedBuf.Add((id,presenter));

                    presenter.Content=dataContexts[idx];
                    presenter.Depth=depths[idx];
                    presenter.NumChildren=numChildren[idx];
                    presenter.IsHighlighted=highlightedIndicesSet.Contains(idx);
                    presenter.IsCollapsed=isCollapsed[idx];

                    if(idx==selectedIndex)
                    {
                        control.Root.Background=IsFocused?SelectionBrush:UnfocusedSelectionBrush;
                        control.Presenter.SelectionState=SuperListBoxItemSelectionState.Selected;
                    }
                    else if(idx==lowestVisibleAncestorOfSelectedItemIndex)
                    {
                        control.Root.Background=IsFocused?DescendentSelectionBrush:UnfocusedDescendentSelectionBrush;
                        control.Presenter.SelectionState=SuperListBoxItemSelectionState.LowestVisibleAncestorOfSelected;
                    }
                    else
                    {
                        control.Root.Background=Brushes.Transparent;
                        control.Presenter.SelectionState=SuperListBoxItemSelectionState.NoSelection;
                    }

                    control.Root.Visibility=Visibility.Visible;
                    liveControlsByIndex[idx]=control;
                }
            }
        if(activatedRows>0)
        {
            RowsActivated?.Invoke(scratchIntList);
            InternalRowsActivated?.Invoke(internalRowsActivatedBuf);
        }
        return activatedRows;
    }

    /// <summary>
    /// Binary search over the visibility table, returning -1 when there are no rows or y is at or
    /// past the content height. For example, with tops 0, 20, 40 and heights 20, 20, 30, y 25 tests
    /// slot 1 (20 to 40) and returns 1.
    /// </summary>
    private int findVisibleIdxOfFirstVisibleItemNotCompletelyBefore(double y)
    {
        // NOTE: binary search for rows in interval to handle offsets with quantifiable efficiency where possible
        if(visibilityTableTopYs.Count==0||y>=contentInterval.Height) // NOTE: if the point is not within the content interval then we will not find any rows
        {
            return -1;
        }
        else
        {
            var lowerLimitInclusive=0;
            // The last slot is never tested inside the loop. When the search passes every tested
            // row, it returns that slot, which then holds y because y is below the content height;
            // for example, y 65 returns slot 2.
            var upperLimitExclusive=visibilityTableTopYs.Count-1;
            while(lowerLimitInclusive<upperLimitExclusive)
            {
                var middle=lowerLimitInclusive+(upperLimitExclusive-lowerLimitInclusive)/2;
                var middleRowTopY=visibilityTableTopYs[middle];
                var middleRowBottomY=middleRowTopY+heights[visibilityTableIndices[middle]];
                if(middleRowTopY>y)
                    upperLimitExclusive=middle;
                else
                    // NOTE: this row is entirely before y if its bottom Y is not after y
                    if(middleRowBottomY>y)
                    {
                        return middle;
                    }
                    else
                        lowerLimitInclusive=middle+1;
            }
            return upperLimitExclusive;
        }
    }

    /// <summary>
    /// Controls are pooled per template id. The template is the resource named ItemTemplate
    /// followed by the id, found with TryFindResource from this element, or a visible error
    /// template when missing. A new control is added to the item panel hidden and tagged with its
    /// template id; activation makes it visible.
    /// </summary>
    private ItemControl rentItemControl(int templateId)
    {
        DataTemplate dataTemplate;
        Queue<ItemControl> storage;
        // NOTE: look up storage by template id else create it
        if(controlStorageByTemplateId.TryGetValue(templateId,out var result1))
            (dataTemplate,storage)=result1;
        else
        {
            var resource=$"ItemTemplate{templateId}";
            dataTemplate=TryFindResource(resource) is DataTemplate r?r:getDummyTemplate(resource);
            storage=new Queue<ItemControl>();
            controlStorageByTemplateId.Add(templateId,(dataTemplate,storage));
        }
        // NOTE: rent control from storage or create it
        if(storage.Count==0)
        {
            var presenter=new SuperListBoxItemContentPresenter(this){ContentTemplate=dataTemplate};
            var root=new DebugBorder{Child=presenter,Visibility=Visibility.Hidden,Tag=templateId};
            itemPanel.Children.Add(root);
            return new ItemControl(root:root,presenter:presenter);
        }
        else
            return storage.Dequeue();
    }
    /// <summary>
    /// A pooled control stays in the item panel and is only hidden and reset; content, depth and
    /// other row state are overwritten at the next activation. The pool is found through the
    /// template id in Root.Tag, so the control must have been rented from that pool first.
    /// </summary>
    private void returnItemControl(ItemControl control)
    {
        // NOTE: reset state of local control to safely store until next rent
        control.Root.Background=Brushes.Transparent;
        control.Root.Visibility=Visibility.Hidden;
        control.Presenter.SelectionState=SuperListBoxItemSelectionState.NoSelection;

        // NOTE: store control to templateId-level storage
        var templateId=(int)control.Root.Tag;
        controlStorageByTemplateId[templateId].storage.Enqueue(control);
    }
    /// <summary>
    /// Builds the control used only for measuring template heights, with no template and a null Tag
    /// until setItemTemplate assigns one.
    /// </summary>
    private ItemControl createItemControl()
    {
        var presenter=new SuperListBoxItemContentPresenter(this);
        var root=new DebugBorder{Child=presenter,Visibility=Visibility.Hidden,Tag=null};
        itemPanel.Children.Add(root);
        return new ItemControl(root:root,presenter:presenter);
    }
    /// <summary>
    /// Pairs a row's root Border with its presenter; both references stay fixed for the control's
    /// lifetime, whether live or pooled.
    /// </summary>
    private readonly struct ItemControl
    {
        private readonly DebugBorder root;
        private readonly SuperListBoxItemContentPresenter presenter;

        public ItemControl(DebugBorder root,SuperListBoxItemContentPresenter presenter)
        {
            this.root=root;
            this.presenter=presenter;
        }

        public DebugBorder Root=>root;
        public SuperListBoxItemContentPresenter Presenter=>presenter;
    }
    /// <summary>
    /// Reuses the template stored with that id's pool when one exists, else looks it up the way
    /// rentItemControl does, without creating a pool.
    /// </summary>
    private void setItemTemplate(ItemControl control,int templateId)
    {
        control.Root.Tag=templateId;
        DataTemplate dataTemplate;
        if(controlStorageByTemplateId.TryGetValue(templateId,out var result))
            dataTemplate=result.template;
        else
        {
            var resource=$"ItemTemplate{templateId}";
            dataTemplate=TryFindResource(resource) is DataTemplate r?r:getDummyTemplate(resource);
        }
        control.Presenter.ContentTemplate=dataTemplate;
    }
    /// <summary>
    /// Builds a template showing the missing key in bold red, so a missing resource shows up in the
    /// list itself.
    /// </summary>
    private DataTemplate getDummyTemplate(string missingTemplateKey)
    {
        var textBlockFactory=new FrameworkElementFactory(typeof(TextBlock));
        textBlockFactory.SetValue(TextBlock.TextProperty,$"Cannot find template with key '{missingTemplateKey}'!");
        textBlockFactory.SetValue(TextBlock.FontWeightProperty,FontWeights.Bold);
        textBlockFactory.SetValue(TextBlock.ForegroundProperty,Brushes.Red);
        var gridFactory=new FrameworkElementFactory(typeof(Grid));
        gridFactory.AppendChild(textBlockFactory);
        return new DataTemplate(){VisualTree=gridFactory};
    }

    /// <summary>
    /// Shows the scroll bar only when the visible content is taller than the available height. For
    /// example, content 500 and height 200 give Maximum 300 and ViewportSize 200, with small and
    /// large change set to data index 0's template height. Then it refreshes the viewport, measures
    /// the item panel beside the bar, and reports the full width unless infinite, with height
    /// capped at the content.
    /// </summary>
    protected override Size MeasureOverride(Size availableSize)
    {
        var shouldShowScrollBar=contentInterval.Height>availableSize.Height;
        if(shouldShowScrollBar)
        {
            // NOTE: make sure scroll bar changes don't break behavior w.r.t. the ViewportTopY value
            var max=contentInterval.Height-availableSize.Height;
            var smallChange=templateIds.Count>0?templateHeightByTemplateId[templateIds[0]]:0.0;
            if(scrollBar.Maximum!=max)
                scrollBar.Maximum=max;
            if(scrollBar.ViewportSize!=availableSize.Height)
                scrollBar.ViewportSize=availableSize.Height;
            if(scrollBar.Visibility!=Visibility.Visible)
            {
                IsScrollBarVisible=true;
                scrollBar.Visibility=Visibility.Visible;
            }
            if(scrollBar.SmallChange!=smallChange)
                scrollBar.SmallChange=smallChange;
            if(scrollBar.LargeChange!=smallChange)
                scrollBar.LargeChange=smallChange;
            scrollBar.Measure(availableSize);
        }
        else
        {
            if(scrollBar.Visibility!=Visibility.Hidden)
            {
                IsScrollBarVisible=false;
                scrollBar.Visibility=Visibility.Hidden;
            }
        }
        // Without a scroll bar, the whole content counts as the viewport, so every visible row
        // gets a control.
        var presenterViewport=scrollBar.Visibility==Visibility.Visible?Interval.Create(scrollBar.Value,scrollBar.ViewportSize):contentInterval;
        updateViewport(presenterViewport);
        var itemPanelWidth=shouldShowScrollBar?Math.Max(0,availableSize.Width-scrollBar.DesiredSize.Width):availableSize.Width;
        itemPanel.Measure(new Size(width:itemPanelWidth,height:availableSize.Height));
        var measuredWidth=shouldShowScrollBar?itemPanel.DesiredSize.Width+scrollBar.DesiredSize.Width:itemPanel.DesiredSize.Width;
        return new Size(width:double.IsPositiveInfinity(availableSize.Width)?measuredWidth:availableSize.Width,height:Math.Min(contentInterval.Height,availableSize.Height));
    }

    /// <summary>
    /// The item panel takes the width left beside the scroll bar, and the bar is placed at its
    /// right edge over the full height.
    /// </summary>
    protected override Size ArrangeOverride(Size finalSize)
    {
        var localItemPanelWidth=scrollBar.Visibility==Visibility.Visible?finalSize.Width-scrollBar.DesiredSize.Width:finalSize.Width;
        itemPanel.Arrange(new Rect(x:0,y:0,width:localItemPanelWidth,height:finalSize.Height));
        scrollBar.Arrange(new Rect(x:localItemPanelWidth,y:0,width:scrollBar.DesiredSize.Width,height:finalSize.Height));
        return finalSize;
    }
    /// <summary>
    /// Hosts every row control, pooled ones included, and positions live controls by their rows'
    /// content Y.
    /// </summary>
    private class SuperListBoxItemPanel:Panel
    {
        public SuperListBoxItemPanel(SuperListBox listBox)
        {
            this.listBox=listBox;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var measureSize=new Size(width:availableSize.Width,height:double.PositiveInfinity); // needed to disable heigth restrictions otherwise they are inadvertently applied to the size of the item control's root border
            var measuredWidth=0.0;
            foreach(UIElement control in InternalChildren)
            {
                control.Measure(measureSize);
                measuredWidth=Math.Max(measuredWidth,control.DesiredSize.Width);
            }
            // Reports zero height; the outer MeasureOverride derives the list's height from the
            // content interval.
            return new Size(width:double.IsPositiveInfinity(measuredWidth)?0:measuredWidth,height:0);
        }
        /// <summary>
        /// Places each live control at its row's top Y with the full width and the row's stored
        /// height; the translate transform then applies the scroll offset. It needs every live
        /// control to belong to a visible row, which updateViewport ensures during measure by
        /// returning controls of hidden rows.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var visIdcsByIdx=listBox.indexToVisibilityTableIndex;
            var topYByVisIdx=listBox.visibilityTableTopYs;
            var heightByIdx=listBox.heights;
            foreach(var (idx,control) in listBox.liveControlsByIndex)
            {
                var visIdx=visIdcsByIdx[idx];
                var topY=topYByVisIdx[visIdx];
                var height=heightByIdx[idx];
                control.Root.Arrange(new Rect(x:0,y:topY,width:finalSize.Width,height:height));
            }
            return finalSize;
        }

        private readonly SuperListBox listBox;
    }
    /// <summary>
    /// Extra height around the viewport whose rows also get controls; at 0, only rows overlapping
    /// the viewport are live.
    /// </summary>
    private const double ViewportToLiveportBuffer=0.0;
    /// <summary>
    /// Saved state of an enclosing parent during depth-first walks: its data index, the depth its
    /// children get, and its running child count, which only UpdateOrderAndFilter uses.
    /// </summary>
    private readonly record struct DepthFirstStackEntry(int index,int childrenDepth,int numChildren);
    /// <summary>
    /// These scratch collections are static, so all SuperListBox instances share them. Each method
    /// clears them before use, and some are handed to event handlers directly.
    /// </summary>
    private readonly static Stack<DepthFirstStackEntry> depthFirstStack=new Stack<DepthFirstStackEntry>();
    private readonly static Dictionary<int,int> scratchIntDict=new Dictionary<int,int>();
    private readonly static Stack<int> scratchIntStack=new Stack<int>();
    private readonly static List<int> scratchIntList=new List<int>();
    private readonly static HashSet<int> scratchIntSet=new HashSet<int>();

    /// <summary>
    /// Row storage is a set of parallel lists indexed by data index, the slot a row got when added.
    /// Remove compacts the lists and renumbers indices, so data indices are never valid across a
    /// removal. ids and indexById map between data index and caller id.
    /// </summary>
    private readonly List<int> ids;
    private readonly Dictionary<int,int> indexById;
    /// <summary>
    /// Display order is a depth-first sequence in which each row is followed by its whole subtree.
    /// This list maps an order position to a data index, and indexToOrderIndex is its inverse.
    /// </summary>
    private readonly List<int> orderedIndices;
    private readonly List<int> indexToOrderIndex;
    private readonly List<object> dataContexts;
    private readonly List<int> templateIds;
    private readonly List<double> heights;
    /// <summary>
    /// parentIndices holds -1 for root rows. depths follow the rule that a filtered-out parent adds
    /// no level, and numChildren counts direct children only.
    /// </summary>
    private readonly List<int> parentIndices;
    private readonly List<int> depths;
    private readonly List<int> numChildren;
    private readonly List<bool> isCollapsed;
    private readonly List<bool> isFilteredOut;
    private readonly List<bool> isSelectable;
    private readonly List<bool> isHighlightable;
    /// <summary>
    /// indexToVisibilityTableIndex gives each row's slot in the visibility table, or -1 when it is
    /// filtered out or under a collapsed ancestor. visibilityTableIndices and visibilityTableTopYs
    /// list the visible rows in display order with their top Y.
    /// </summary>
    private readonly List<int> indexToVisibilityTableIndex;
    private readonly List<double> visibilityTableTopYs;
    private readonly List<int> visibilityTableIndices;

    /// <summary>
    /// Data indices of the first and last selectable visible rows, which SeekCenter uses to snap to
    /// the content ends.
    /// </summary>
    private int? firstSelectableVisibleIndex;
    private int? lastSelectableVisibleIndex;

    /// <summary>
    /// For each template id, the template found for it and the queue of idle controls built from
    /// it.
    /// </summary>
    private readonly Dictionary<int,(DataTemplate template,Queue<ItemControl> storage)> controlStorageByTemplateId;
    /// <summary>
    /// Heights are cached per template id and survive Clear.
    /// </summary>
    private readonly Dictionary<int,double> templateHeightByTemplateId;
    /// <summary>
    /// Keyed by data index, and holds exactly the rows that currently show a control.
    /// </summary>
    private readonly Dictionary<int,ItemControl> liveControlsByIndex;
    private readonly List<(int,SuperListBoxItemContentPresenter)> internalRowsActivatedBuf;
    private readonly ItemControl templateMeasurementControl;

    private readonly TranslateTransform translation;
    private readonly ScrollBar scrollBar;
    private readonly SuperListBoxItemPanel itemPanel;
    /// <summary>
    /// Highlighted rows by data index, renumbered whenever Remove compacts the lists.
    /// </summary>
    private readonly HashSet<int> highlightedIndicesSet;
    private ImmutableArray<int>? cachedHighlightedIds;
    /// <summary>
    /// Selected row and the marker for its nearest visible ancestor, both stored as data indices.
    /// </summary>
    private int? selectedIndex;
    private int? lowestVisibleAncestorOfSelectedItemIndex;

    private double? storedCurrentSelectionOffset;

    private readonly SuperListBoxInteractionOptions localInteractionOptions;

    /// <summary>
    /// Spans from 0 to the total height of the visible rows; currentViewport is the scrolled window
    /// in the same coordinates, and currentLiveport is the part of the content that has live
    /// controls.
    /// </summary>
    private Interval contentInterval;

    private Interval currentViewport;

    private Interval currentLiveport;

    /// <summary>
    /// Set when ItemsSource changes before Loaded, so the Loaded handler processes the source.
    /// </summary>
    private bool isItemsSourcePending;
    /// <summary>
    /// Next id to give a plain-source object, so ids stay unique as the source grows.
    /// </summary>
    private int itemsSourceNextId;
}
