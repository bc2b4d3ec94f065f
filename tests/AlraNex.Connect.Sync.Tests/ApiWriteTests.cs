/*
 * Builds one in-memory model in two revisions, then checks what a recording writer prepares when
 * it saves the diff between them: create, update, move, delete and unchanged tasks, the ordering
 * data, the confirmation callback, and how a sort service orders the items it is fed. The
 * constructor fills the shared repository, both revisions and the reader data that maps external
 * ids to model ids. xUnit makes a new instance for each test, so every test starts from the same
 * two revisions. A last test checks that setting a total count resets progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Sorting;
using AlraNex.Connect.Common.ApiConnector.Writer;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Settings;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using Moq;
using Xunit;

namespace AlraNex.Connect.Sync.Tests;

/// <summary>
/// 005: an API writer saves the changes between two revisions; the transaction coordinator turns their diff into create, update,
/// move and delete tasks, the writer groups and orders them, and the sorting service orders the unchanged items.
/// </summary>
public class ApiWriteTests
{
    // Model: R owns P1 (package), D1 (diagram), C2, C5, K1..K3 (classes), I1 (interface); P1 owns C1.
    private readonly IntermediateRepository _repository = new("MyUml");
    /// <summary>
    /// Revision with the first model, where C1 still links to C5.
    /// </summary>
    private readonly ObjectId _before;
    /// <summary>
    /// Revision after C1 is renamed from "a" to "b", its link emptied, C3 added under P1, C2
    /// deleted and C5 moved into P1.
    /// </summary>
    private readonly ObjectId _after;
    /// <summary>
    /// Reader data rooted at {R}; the constructor maps ids 1 to 10 into it.
    /// </summary>
    private readonly TestReaderData _readerData = new("{R}");

    public ApiWriteTests()
    {
        var view = _repository.GetView(_repository.EmptyModel);
        TestModel.Add(view, "{R}", "Package", "Root");
        // The Sort:: info tags feed the sort service: category, name and ordinal. P1 and D1 share
        // ordinal 5, so the DiagramAbovePackage option decides which of them comes first.
        TestModel.Add(view, "{P1}", "Package", "P1", "{R}", ("Sort::UmlType", "Package"), ("Sort::Name", "Zeta"), ("Sort::Ordinal", "5"));
        TestModel.Add(view, "{D1}", "ea_Diagram", "D1", "{R}", ("Sort::UmlType", "ea_Diagram"), ("Sort::Name", "Alpha"), ("Sort::Ordinal", "5"));
        // K1 and K2 share ordinal 1, so their names decide and Alpha (K2) comes before Beta (K1);
        // K3 with ordinal 0 comes before both.
        TestModel.Add(view, "{K1}", "Class", "Beta", "{R}", ("Sort::Name", "Beta"), ("Sort::Ordinal", "1"));
        TestModel.Add(view, "{K2}", "Class", "Alpha", "{R}", ("Sort::Name", "Alpha"), ("Sort::Ordinal", "1"));
        TestModel.Add(view, "{K3}", "Class", "Gamma", "{R}", ("Sort::Name", "Gamma"), ("Sort::Ordinal", "0"));
        TestModel.Add(view, "{I1}", "Interface", "Iota", "{R}", ("Sort::UmlType", "Interface"), ("Sort::Name", "Iota"), ("Sort::Ordinal", "0"));
        // C1, C2 and C5 have no Sort:: tags; they only take part in the diff.
        TestModel.Add(view, "{C1}", "Class", "a", "{P1}");
        TestModel.Add(view, "{C2}", "Class", "c2", "{R}");
        TestModel.Add(view, "{C5}", "Class", "c5", "{R}");
        view.AddReference("{C1}", "FieldReference_dep", "{C5}");
        _before = view.CurrentRevision;

        // The rename is made in the MyUml namespace, which is where the update task's property is
        // expected.
        view.AddObject(view.GetObject("{C1}").AddOrUpdateProperty("Name", "MyUml", "b"));
        view.DeleteReferences("{C1}", "FieldReference_dep");
        // Adding the reference again with an empty target keeps the link group but empties it; the
        // first test expects this to become the removal of C1's link to C5.
        view.AddReference("{C1}", "FieldReference_dep", Identifier.Empty);
        TestModel.Add(view, "{C3}", "Class", "c3", "{P1}");
        view.DeleteObject("{C2}");
        view.SetOwner("{C5}", "{P1}");
        _after = view.CurrentRevision;

        // External ids follow this order, so {R} is 1, {P1} is 2 and so on up to {C5} at 10; {C3}
        // has no id because it is new.
        var externalId = 1;
        foreach (var id in new[] { "{R}", "{P1}", "{D1}", "{K1}", "{K2}", "{K3}", "{I1}", "{C1}", "{C2}", "{C5}" })
        {
            _readerData.Map(externalId++, id);
        }
    }

    [Fact]
    public async Task Save_TurnsTheDiffIntoCreateUpdateMoveAndDeleteTasks()
    {
        // The writer keeps what it prepared and its ordering data, which the assertions below
        // read.
        var writer = new RecordingWriter(_readerData);

        await writer.SaveAsync(_repository, _before, _after, new SaveOptions());

        var prepared = writer.Prepared;
        // C3 is the only object added between the revisions, so there is exactly one create task.
        var create = Assert.Single(prepared.CreateTasks);
        Assert.Equal("{C3}", create.IntermediateObjectGuid.Id);
        Assert.Equal("{P1}", create.IntermediateObjectOwnerGuid.Id);
        Assert.Equal("c3", ((IElementWriteTask)create).IntermediateObject.GetPropertyValue("Name", "MyUml"));

        var delete = Assert.Single(prepared.DeleteTasks);
        Assert.Equal("{C2}", delete.IntermediateObjectGuid.Id);

        // C1 is updated for its rename and link, and C5 shows up as an update too, because a move
        // is an update that has a new owner and no properties.
        Assert.Equal(new[] { "{C1}", "{C5}" }, prepared.UpdateTasks.Select(t => t.IntermediateObjectGuid.Id).OrderBy(id => id));
        var update = prepared.UpdateTasks.Single(t => t.IntermediateObjectGuid.Id == "{C1}");
        Assert.IsAssignableFrom<IPropertyWriteTask>(update);
        Assert.Equal(new[] { IntermediateProperty.Create("Name", "MyUml", "b") }, update.GetIntermediateProperties());
        // The emptied link becomes the removal of the old one.
        Assert.Equal(new[] { new IntermediateReference("{C1}", "{C5}", ReferenceGroupName.MakeRemoveLink("FieldReference_dep")) }, update.IntermediateReferences);
        var move = prepared.UpdateTasks.Single(t => t.IntermediateObjectGuid.Id == "{C5}");
        Assert.Empty(move.GetIntermediateProperties());
        Assert.Equal("{P1}", move.IntermediateObjectOwnerGuid.Id);

        // R and P1 count as unchanged even though P1 gained C3 and C5, because only their own data
        // decides this.
        Assert.Equal(new[] { "{D1}", "{I1}", "{K1}", "{K2}", "{K3}", "{P1}", "{R}" }, prepared.UnchangedTasks.Select(t => t.IntermediateObjectGuid.Id).OrderBy(id => id));
        Assert.All(prepared.UnchangedTasks, t => Assert.Equal(TaskType.Unchanged, t.CommandType));

        // Ordering data of the current owner tree: the first owned element's subtree, children numbered in "Sort::Ordinal" order.
        var ordered = writer.OrderingData.GetOrderedWithPosition().ToList();
        Assert.Equal(new[] { "{P1}", "{C1}", "{C3}", "{C5}" }, ordered.Select(i => i.Id));
        // Skip(1) leaves out P1, the subtree's root, so only its three children's positions are
        // checked.
        Assert.Equal(new[] { 0, 1, 2 }, ordered.Skip(1).Select(i => i.Position));
    }

    [Fact]
    public async Task Save_CreatesOwnersBeforeWhatTheyOwnAndHandsChangesToTheConfirmation()
    {
        // Extends the _after revision, so this save only sees the three new objects.
        var view = _repository.GetView(_after);
        // N2 is added before its owner N1 exists, yet the create tasks come out N1, N2, N3.
        TestModel.Add(view, "{N2}", "Class", "n2", "{N1}");
        TestModel.Add(view, "{N1}", "Package", "n1", "{P1}");
        TestModel.Add(view, "{N3}", "Class", "n3", "{N2}");
        IEnumerable<IWriteTask> confirmed = null;
        // The callback receives the update, create and delete tasks; returning false stops the
        // sync, which ContinueSync reports.
        var writer = new RecordingWriter(_readerData, (update, create, delete) =>
        {
            confirmed = create.ToList();
            return false;
        });

        await writer.SaveAsync(_repository, _after, view.CurrentRevision, new SaveOptions());

        Assert.Equal(new[] { "{N1}", "{N2}", "{N3}" }, writer.Prepared.CreateTasks.Select(t => t.IntermediateObjectGuid.Id));
        Assert.Equal(writer.Prepared.CreateTasks, confirmed);
        Assert.False(writer.Prepared.ContinueSync);
    }

    /// <summary>
    /// Default: P1 before D1, ordinals within the classes, and the interface last.
    /// DiagramAbovePackage swaps P1 and D1. FreeSort lets I1 (ordinal 0, Iota) sit next to K3
    /// (ordinal 0, Gamma), ordered by name.
    /// </summary>
    [Theory]
    [InlineData(false, false, "{P1} {D1} {K3} {K2} {K1} {I1}")]
    [InlineData(false, true, "{D1} {P1} {K3} {K2} {K1} {I1}")]
    [InlineData(true, false, "{P1} {D1} {K3} {I1} {K2} {K1}")]
    public async Task SortingService_OrdersByCategoryPositionAndName(bool freeSort, bool diagramAbovePackage, string expected)
    {
        var writer = new RecordingWriter(_readerData);
        await writer.SaveAsync(_repository, _before, _after, new SaveOptions());
        var service = new TestSortService(new SortOptionConfiguration { FreeSort = freeSort, DiagramAbovePackage = diagramAbovePackage });

        // Parent id 1 is {R}'s external id; only R's six unchanged children are expected, since C2
        // is deleted and C5 moved.
        service.UpdateReaderData(1, _readerData, writer.Prepared);

        Assert.Equal(expected, string.Join(" ", service.GetSortedEAItemsByParentId(1).Select(i => i.ObjectGuid)));
    }

    [Fact]
    public async Task Progress_RestartsWithNothingDoneWhileScopesAreOpen()
    {
        var progress = new ConnectorProgress(null);
        progress.CreateScope("Load");
        progress.CreateScope("Write");

        // Setting the total count closes the open scopes and sets ItemsDone back to 0.
        await progress.SetTotalCountAsync(10);

        Assert.Equal(0u, progress.ItemsDone);
        Assert.Equal(10u, progress.TotalCount);
        Assert.Empty(progress.ProgressScopes);
    }

    /// <summary>
    /// SortPositionChanged does nothing, so sorting here writes nothing back.
    /// </summary>
    private sealed class TestItem(IWriteTask task, IReaderData<int> readerData) : ItemToSortBase<int>(task, readerData, -1)
    {
        public override void SortPositionChanged()
        {
        }
    }

    /// <summary>
    /// Sorts the items held for a parent and makes writing sort order and parents a completed
    /// no-op, so only the ordering logic is tested.
    /// </summary>
    private sealed class TestSortService(ISortOptionConfiguration configuration) : SortAndHierarchyServiceBase<int, TestItem>(configuration, "Sort::Pos", null)
    {
        public override List<TestItem> GetSortedEAItemsByParentId(int parentId) => SortItems(_allInternalItems.Values.Where(i => i.ParentId == parentId));

        protected override Task SetSortOrderAndParentsByItemIdAsync(int parentId, bool updateTarget, CancellationToken cancellationToken, AlraNex.Connect.Common.Connector.Contract.ConnectorProgressScope progressScope = null)
            => Task.CompletedTask;

        protected override TestItem CreateItemToSort(IWriteTask task, IReaderData<int> readerData) => new TestItem(task, readerData);
    }
}
