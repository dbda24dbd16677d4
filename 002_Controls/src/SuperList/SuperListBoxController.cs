using System;
using System.Collections.Generic;
using System.Linq;

namespace Controls;

/// <summary>
/// What the application holds and drives for a SuperListBox. It keeps the rows (ids, parents, templates, data contexts,
/// collapsed, filtered-out and highlighted flags) and the selection itself, so that rows added while no list box is attached
/// are kept and handed to the list box that attaches (it sets <see cref="ListBox"/>), and so that its questions are answered
/// without a view. Every change is forwarded to the attached list box, and the events the list box signals are raised.
/// Row indices are the order in which rows were added, as in the list box.
/// </summary>
public class SuperListBoxController
{
    private readonly List<SuperListBoxItem> items=new List<SuperListBoxItem>();
    private readonly Dictionary<int,int> indexById=new Dictionary<int,int>();
    private int? selectedId;
    // NOTE: an object, read as a SuperListBox only inside the lambdas given to forward(): a method that reads a field of a
    // WPF type loads WPF, and the bookkeeping must run where there is none (the application's update code, the tests)
    private object listBox;

    public SuperListBox ListBox
    {
        get=>(SuperListBox)listBox;
        set
        {
            listBox=value;
            // NOTE: the list box that attaches is empty (it clears itself when it leaves a controller)
            if(value!=null&&items.Count>0)
            {
                value.AddRange(items);
                if(selectedId!=null)
                    value.Select(selectedId,SuperListBoxSelectionOffsetMode.NoViewportTracking,requestFocus:false);
            }
        }
    }

    /// <summary>The mouse buttons that select and highlight; the list box's own defaults when null.</summary>
    public SuperListBoxInteractionOptions InteractionOptions{get;set;}

    public event Action<SuperListBoxInteractionSource> SelectionChanged;
    public event Action<SuperListBoxInteractionSource> HighlightsChanged;
    public event Action<SuperListBoxItemExpandedOrCollapsedByUserArgs> ItemExpandedOrCollapsedByUser;

    public int Count=>items.Count;
    public int? SelectedId=>selectedId;
    public IReadOnlyList<int> HighlightedIds=>items.Where(item=>item.IsHighlighted).Select(item=>item.Id).ToList();

    public double ViewportTopY
    {
        get
        {
            var topY=0.0;
            forward(()=>topY=ListBox.ViewportTopY);
            return topY;
        }
    }

    public int GetIndex(int id)=>indexById[id];
    public int GetIdAt(int index)=>items[index].Id;
    public int GetParentId(int id)=>items[indexById[id]].ParentId;
    public int GetTemplateId(int id)=>items[indexById[id]].TemplateId;
    public bool IsExpanded(int id)=>!items[indexById[id]].IsCollapsed;
    public bool GetIsFilteredOut(int id)=>items[indexById[id]].IsFilteredOut;

    public bool HasCollapsedAncestor(int id)
    {
        for(var parentId=GetParentId(id);parentId>=0;parentId=GetParentId(parentId))
            if(!IsExpanded(parentId))
                return true;
        return false;
    }

    /// <summary>Whether the row is shown: neither filtered out nor inside a collapsed ancestor.</summary>
    public bool IsFullyVisible(int id)=>!GetIsFilteredOut(id)&&!HasCollapsedAncestor(id);

    public void CollectOrderedIds(List<int> output)
    {
        output.Clear();
        foreach(var item in items)
            output.Add(item.Id);
    }

    public void AddRange(IEnumerable<SuperListBoxItem> newItems)
    {
        var added=newItems.ToList();
        foreach(var item in added)
        {
            indexById.Add(item.Id,items.Count);
            items.Add(item);
        }
        forward(()=>ListBox.AddRange(added));
    }

    public void Clear()
    {
        items.Clear();
        indexById.Clear();
        selectedId=null;
        forward(()=>ListBox.Clear());
    }

    public void Select(int? id,SuperListBoxSelectionOffsetMode mode,bool requestFocus=false)
    {
        var hasChanged=selectedId!=id;
        selectedId=id;
        if(listBox!=null)
            forward(()=>ListBox.Select(id,mode,requestFocus)); // NOTE: the list box signals the change
        else if(hasChanged)
            SelectionChanged?.Invoke(SuperListBoxInteractionSource.API);
    }

    public void HighlightAll()=>setAllHighlights(true);
    public void RemoveHighlightFromAll()=>setAllHighlights(false);

    private void setAllHighlights(bool isHighlighted)
    {
        var hasChanged=false;
        // NOTE: only highlightable rows take a highlight, as with the mouse; every row can lose one
        for(var idx=0;idx<items.Count;idx++)
            if(items[idx].IsHighlighted!=isHighlighted&&(items[idx].IsHighlightable||!isHighlighted))
            {
                items[idx]=items[idx] with{IsHighlighted=isHighlighted};
                hasChanged=true;
            }
        var ids=items.Where(item=>item.IsHighlightable||!isHighlighted).Select(item=>item.Id).ToList();
        if(listBox!=null) // NOTE: the list box signals the change
            forward(()=>
            {
                if(isHighlighted)
                    ListBox.Highlight(ids,removeHighlightFromOtherIds:false);
                else
                    ListBox.RemoveHighlight(ids,highlightOtherIds:false);
            });
        else if(hasChanged)
            HighlightsChanged?.Invoke(SuperListBoxInteractionSource.API);
    }

    // NOTE: with onlyValidScope the given rows get the new state and all others the opposite one
    public void Expand(IEnumerable<int> ids,bool onlyValidScope=false)
    {
        var idList=setFlag(ids,onlyValidScope,(item,value)=>item with{IsCollapsed=!value});
        forward(()=>ListBox.Expand(idList,collapseOtherIds:onlyValidScope));
    }
    public void Collapse(IEnumerable<int> ids,bool onlyValidScope=false)
    {
        var idList=setFlag(ids,onlyValidScope,(item,value)=>item with{IsCollapsed=value});
        forward(()=>ListBox.Collapse(idList,expandOtherIds:onlyValidScope));
    }
    public void FilterIn(IEnumerable<int> ids,bool onlyValidScope=false)
    {
        var idList=setFlag(ids,onlyValidScope,(item,value)=>item with{IsFilteredOut=!value});
        forward(()=>ListBox.FilterIn(idList,filterOutOtherIds:onlyValidScope));
    }
    public void FilterOut(IEnumerable<int> ids,bool onlyValidScope=false)
    {
        var idList=setFlag(ids,onlyValidScope,(item,value)=>item with{IsFilteredOut=value});
        forward(()=>ListBox.FilterOut(idList,filterInOtherIds:onlyValidScope));
    }

    private List<int> setFlag(IEnumerable<int> ids,bool onlyValidScope,Func<SuperListBoxItem,bool,SuperListBoxItem> set)
    {
        var idList=ids.ToList();
        if(onlyValidScope)
            for(var idx=0;idx<items.Count;idx++)
                items[idx]=set(items[idx],false);
        foreach(var id in idList)
        {
            var idx=indexById[id];
            items[idx]=set(items[idx],true);
        }
        return idList;
    }

    public void UpdateTemplateIds(IEnumerable<(int,int)> updates)
    {
        var updateList=updates.ToList(); // NOTE: once, the updates may be computed from this controller's state
        foreach(var (id,templateId) in updateList)
            items[indexById[id]]=items[indexById[id]] with{TemplateId=templateId};
        forward(()=>ListBox.UpdateTemplateIds(updateList));
    }

    public void UpdateDataContext(IEnumerable<(int,object)> updates)
    {
        var updateList=updates.ToList();
        foreach(var (id,dataContext) in updateList)
            items[indexById[id]]=items[indexById[id]] with{DataContext=dataContext};
        forward(()=>ListBox.UpdateDataContext(updateList));
    }

    public void ScrollToTop()=>forward(()=>ListBox.ScrollToTop());
    public void ScrollToBottom()=>forward(()=>ListBox.ScrollToBottom());
    public void StoreCurrentSelectionOffset()=>forward(()=>ListBox.StoreCurrentSelectionOffset());

    public void SignalSelectionChanged(SuperListBoxInteractionSource source)
    {
        forward(()=>selectedId=ListBox.SelectedId);
        SelectionChanged?.Invoke(source);
    }

    public void SignalHighlightsChanged(SuperListBoxInteractionSource source)
    {
        forward(()=>
        {
            var highlighted=new HashSet<int>(ListBox.HighlightedIds);
            for(var idx=0;idx<items.Count;idx++)
                items[idx]=items[idx] with{IsHighlighted=highlighted.Contains(items[idx].Id)};
        });
        HighlightsChanged?.Invoke(source);
    }

    public void SignalItemExpandedOrCollapsedByUser(SuperListBoxItemExpandedOrCollapsedByUserArgs args)
    {
        forward(()=>
        {
            foreach(var row in args.AffectedRows)
            {
                var idx=indexById[ListBox.GetIdAt(row)];
                items[idx]=items[idx] with{IsCollapsed=args.Collapse};
            }
        });
        ItemExpandedOrCollapsedByUser?.Invoke(args);
    }

    private void forward(Action toListBox)
    {
        if(listBox!=null)
            toListBox();
    }
}
