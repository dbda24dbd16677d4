namespace Controls;

/// <summary>A column of a SuperGridBox: the id its cells are given under, its header, its alignment and its width.</summary>
public class SuperGridBoxColumn
{
    /// <param name="alignment">the alignment of the header and cells as a TextAlignment number: 0 left, 1 right, 2 centre</param>
    public SuperGridBoxColumn(object id,string header,int alignment,double width)
    {
        Id=id;
        Header=header;
        Alignment=alignment;
        Width=width;
    }

    public object Id{get;}
    public string Header{get;}
    public int Alignment{get;}
    public double Width{get;}
}
