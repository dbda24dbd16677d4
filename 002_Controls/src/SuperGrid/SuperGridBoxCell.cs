namespace Controls;

/// <summary>The text a data source gives for a row in the column with the id <see cref="ColumnId"/>.</summary>
public readonly struct SuperGridBoxCell
{
    public SuperGridBoxCell(object columnId,string text)
    {
        ColumnId=columnId;
        Text=text;
    }

    public object ColumnId{get;}
    public string Text{get;}
}
