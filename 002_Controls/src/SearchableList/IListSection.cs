using System.Collections;

namespace Controls;

/// <summary>A section of a searchable list: the item shown as its heading (null for none) and its elements.</summary>
public interface IListSection
{
    object SectionItem{get;}
    IList Elements{get;}
}
