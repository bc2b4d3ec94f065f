using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Mapping;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Facade;
using Xunit;

namespace AlraNex.Connect.Sync.Tests;

/// <summary>
/// 002: an export takes the EA model's changes into the server model (ExternalWrapper.TakeChangesFromAsync) and counts them in a
/// save that writes nothing.
/// </summary>
public class ExportJobTests
{
    [Fact]
    public async Task TakeChangesFrom_CopiesTheTrackerPackageAndCountsCreatedUpdatedAndDeletedElements()
    {
        // EA: M owns the tracker T and P2 (project 7, tracker 42) with X; T owns A (renamed), N (new) and A's connector to X.
        var eaRepository = new IntermediateRepository("MyUml");
        var ea = eaRepository.GetView(eaRepository.EmptyModel);
        TestModel.Add(ea, "{M}", "Package", "Model");
        TestModel.Add(ea, "{T}", "Package", "Tracker", "{M}");
        TestModel.Add(ea, "{P2}", "Package", "Other tracker", "{M}");
        ea.AddObject(ea.GetObject("{P2}").AddOrUpdateTag("projectId", "7").AddOrUpdateTag("trackerId", "42"));
        TestModel.Add(ea, "{X}", "Class", "X", "{P2}");
        TestModel.Add(ea, "{A}", "Class", "A new", "{T}");
        TestModel.Add(ea, "{N}", "Class", "N", "{T}");
        TestModel.Add(ea, "{AX}", "Dependency", "", "{A}");
        ea.AddReference("{AX}", "Source", "{A}");
        ea.AddReference("{AX}", "Target", "{X}");

        using var wrapper = new TestExternalWrapper(server =>
        {
            // The server as last synchronised: A and D came from EA, S exists only there.
            var fromEa = ("originatesFromEa", "true");
            TestModel.Add(server, "{T}", "Package", "Tracker");
            TestModel.Add(server, "{A}", "Class", "A old", "{T}", fromEa);
            TestModel.Add(server, "{S}", "Class", "S", "{T}");
            TestModel.Add(server, "{D}", "Class", "D", "{T}", fromEa);
        });
        await wrapper.LoadModelAsync(true, null);

        await wrapper.TakeChangesFromAsync(UniqueMintFacadeFactory.CreateFacade(ea), false);

        Assert.Equal(new[] { "{AX}", "{N}" }, wrapper.Changes.Created.OrderBy(id => id));
        Assert.Equal(new[] { "{A}" }, wrapper.Changes.Updated);
        Assert.Equal(new[] { "{D}" }, wrapper.Changes.Deleted);
        Assert.False(wrapper.Writer.Prepared.ContinueSync);

        var serverView = wrapper.Facade.ModelView;
        Assert.Equal("A new", serverView.GetObject("{A}").GetPropertyValue("Name", "MyUml"));
        // Owned elements are numbered by EA position, then name.
        Assert.Equal(new[] { "{A}", "{N}", "{S}" }, serverView.GetInReferences("{T}", "Owner").Select(r => r.Source.Id).OrderBy(id => serverView.GetObject(id).MetaInfo.GetInfoTag("Sort::Ordinal")));
        // The connector's end outside the tracker points at the element's external GUID.
        Assert.Equal("{X}>>7>>42", serverView.GetOutReferences("{AX}", "Target").Single().Target.Id);
    }

    private sealed class TestExternalWrapper(Action<IModelView> fillServerModel)
        : ExternalWrapper<int>("{T}", -1, RecordingWriter.CreateConnector(), "", null, CancellationToken.None)
    {
        public RecordingWriter Writer { get; private set; }

        public override Task LoadModelAsync(bool isExportMapping, IIntermediateRepository repository)
        {
            _mapping = new Map(new MappingOptions("<map />", "cb", "CbType", "cb_id", "CreatedByCb"), new Dictionary<string, Func<string, string>>());
            var readerData = new TestReaderData("{T}");
            foreach (var (externalId, id) in new[] { (1, "{T}"), (2, "{A}"), (3, "{S}"), (4, "{D}") })
            {
                readerData.Map(externalId, id);
            }

            _writeAdapter = Writer = new RecordingWriter(readerData, ConfirmChangesHandler);
            _modelView = Repository.GetView(Repository.EmptyModel);
            fillServerModel(_modelView);
            Changes.RevisionOfBaseline = _modelView.CurrentRevision;
            return Task.CompletedTask;
        }

        protected override void GeneratePureChangeView()
        {
        }

        protected override string GetLocationTagValue(IMyPackage contextPackage)
            => contextPackage.GetTaggedValueByName("trackerId").FirstOrDefault()?.Value;
    }
}
