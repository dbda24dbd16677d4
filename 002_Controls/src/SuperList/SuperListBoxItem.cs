namespace Controls;

/// <summary>
/// One row handed to a SuperListBox or its controller: its id, the data context its template shows, its parent's id
/// (-1 at the root), the template it is shown with (resource ItemTemplate{templateId}) and its flags.
/// </summary>
public readonly struct SuperListBoxItem
{
    public SuperListBoxItem(int id,object dataContext,int parentId,int templateId,bool isSelectable,bool isCollapsed,bool isFilteredOut,bool isHighlightable,bool isHighlighted)
    {
        Id=id;
        DataContext=dataContext;
        ParentId=parentId;
        TemplateId=templateId;
        IsSelectable=isSelectable;
        IsCollapsed=isCollapsed;
        IsFilteredOut=isFilteredOut;
        IsHighlightable=isHighlightable;
        IsHighlighted=isHighlighted;
        IsValid=true;
    }

    public int Id{get;}
    public object DataContext{get;init;}
    public int ParentId{get;}
    public int TemplateId{get;init;}
    public bool IsSelectable{get;}
    public bool IsCollapsed{get;init;}
    public bool IsFilteredOut{get;init;}
    public bool IsHighlightable{get;}
    public bool IsHighlighted{get;init;}
    /// <summary>False for default(SuperListBoxItem), which the list box refuses.</summary>
    public bool IsValid{get;}
}
