namespace Controls;

/// <summary>What the handles a search provider answers are: row ids (Int32).</summary>
public enum SuperSearchProvidedHandleTypes
{
    Int32,
}
