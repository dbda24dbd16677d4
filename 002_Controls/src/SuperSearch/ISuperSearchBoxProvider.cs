using System.Collections.Generic;
using System.Threading.Tasks;

namespace Controls;

/// <summary>What a SuperSearchBox asks for the rows that match its text.</summary>
public interface ISuperSearchBoxProvider
{
    /// <summary>
    /// The handles of the rows that match <paramref name="searchText"/>, their number, what kind of handles they are, and
    /// the search text and operation id asked with, by which the box drops the answers to an older text.
    /// </summary>
    ValueTask<(IEnumerable<int>,int,SuperSearchProvidedHandleTypes,string,TOperationId)> GetFilteredInHandles<TOperationId>(string searchText,TOperationId operationId);
}
