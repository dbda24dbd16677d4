namespace Drarotro.Cs;

public sealed partial class ByteStringSet2
{
    /// <summary>Where the string at <paramref name="index"/> stands; read it back with the indexer.</summary>
    public ByteStringRef2 GetRef(int index) => strings.RefAt(index);
}

internal sealed partial class ByteStrings
{
    internal ByteStringRef2 RefAt(int index) => refs[index];
}
