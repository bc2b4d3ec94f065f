/*
 * Describes one page of child item references, with its page number, page size and total count.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
namespace MelteBex.Components.Codebeamer.OpenApi.Model.Extension;

public interface IChildrenResult
{
    Itemref[] Children { get; set; }

    int page { get; set; }

    int pageSize { get; set; }

    int total { get; set; }
}
