/*
 * Extends the model reader contract with a call that returns the mapping as an IMap.
 */
using MelteBex.UniqueMint.Contracts.ModelReaders;
using System;

namespace AlraNex.Connect.Common.Mapping.Converter
{
    public interface IMappingConverter : IModelReader
    {
        IMap GetMapping();
    }
}
