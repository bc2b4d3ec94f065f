/*
 * Connects the tracker server to the intermediate repository for import and export. LoadModelAsync
 * reads the tracker through Reader and ToUmlConverter into the server model view and keeps the
 * reader data and mapping in shared fields. TakeChangesFromAsync later builds a Writer from that
 * reader data, so loading must come first. GeneratePureChangeView cuts each imported object in the
 * current view down to what its ImportedValues info tag names, and records the resulting revision
 * as Revision0.
 */
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;
using AlraNex.Connect.Codebeamer.UniqueMint.Converter;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.Contracts.Extensions;
using System.Diagnostics;
using System.Net;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Adapter.ReadEaProfile;
using MelteBex.UniqueMint.Facade;
using MelteBex.DataModels.MyUml.Uml2.ICommonalities;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter;
using AlraNex.Connect.Common.Mapping;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Connector;

public class CodebeamerWrapper : ExternalWrapper<int>
{
	internal ObjectId Revision0 { get; private set; }
	internal ObjectId Revision1 { get; private set; }

	static CodebeamerWrapper()
	{
		// The OR adds TLS 1.2 without clearing protocols already enabled, and the static
		// constructor runs it once before the first instance.
		ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12; //needed for older OSs
	}

	public CodebeamerWrapper(CodebeamerApiConnector apiConnector, string mappingString, string eaTrackerPackageGuid, IExtendedProgressBarScope progressBar = null, CancellationToken cancellationToken = default)
		: base(eaTrackerPackageGuid, -1, apiConnector, mappingString, progressBar, cancellationToken)
	{ }

	protected override string GetLocationTagValue(IMyPackage contextPackage)
	{
		// Takes the first tagged value with the tracker id name and gives null when the package
		// has no such tag.
		var tagValue = contextPackage.GetTaggedValueByName(EaConnectorTagName.trackerId).FirstOrDefault()?.Value;
		return tagValue;
	}

	public override async Task LoadModelAsync(bool isExportMapping, IIntermediateRepository repository)
	{
		_logger.Info("LoadModelAsync() - entering...");
		var stopwatch = Stopwatch.StartNew();
		try
		{
			// A null repository keeps the current one.
			if (repository != null)
			{
				ReplaceRepository(repository);
			}
			// Profiles go into the store of the current Repository, so this has to follow any
			// replacement above.
			var profileReader = new EaProfileReader(Repository.UmlProfileStore);
			await profileReader.LoadProfilesIntoStoreAsync();
			(Repository as MelteBex.UniqueMint.IntermediateRepository)?.InitializeTechnologyViews();

			// The server model: the tracker read through the connector and converted to UML by the mapping. Run as a task so exceptions are caught here.
			await Task.Run(() =>
			{
				var reader = new Reader(_apiConnector, _trackerPackageGuid, _cancellationToken);
				// The reader data is kept in a field because TakeChangesFromAsync passes it to the
				// Writer.
				_readerData = reader.GetReaderData();
				_mapping = new Map(new CodebeamerMappingOptions(_mappingString), ToUmlConverter.GetValueConverters());
				var converter = new ToUmlConverter(reader, _mappingString, isExportMapping, _usedMatchingRules, _apiConnector.EALinkGenerator, cancellationToken: _cancellationToken);
				// The revision read from the converter becomes the server model view, and its
				// revision is recorded as the baseline for change tracking.
				_modelView = Repository.GetView(Repository.Read(converter, new ReadOptions { CancellationToken = _cancellationToken }));
				Changes.RevisionOfBaseline = _modelView.CurrentRevision;
			}); //await for the task, so exceptions are caught here
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "LoadModelAsync() - error happened.");
			// Rethrown after logging so callers still see the failure, while the finally block
			// logs the elapsed time either way.
			throw;
		}
		finally
		{
			_logger.Info($"LoadModelAsync() - exit ({stopwatch.Elapsed.TotalSeconds:0.00}s).");
		}
	}

	/// <summary>
	/// The writer saves changes back through the connector; it is made here, when the export says whether it writes the
	/// diagrams only.
	/// </summary>
	public override Task TakeChangesFromAsync(IUniqueMintFacade eaFacade, bool diagramsOnly, IExtendedProgressBarScope progressBarScope = null)
	{
		// GetConverterAndRun is handed over as the factory that turns a model view into a
		// FromUmlConverter.
		_writeAdapter = new Writer(_apiConnector, GetConverterAndRun, _readerData, diagramsOnly, ConfirmChangesHandler, _cancellationToken);
		return base.TakeChangesFromAsync(eaFacade, diagramsOnly, progressBarScope);
	}

	protected override void GeneratePureChangeView()
	{
		var currentModelView = Repository.GetView(Facade.ModelView.CurrentRevision);
		ClearChangedView(currentModelView);
		Revision0 = currentModelView.CurrentRevision;
	}

	/// <summary>
	/// Looks up each identifier under the tracker package in the server model view, not in
	/// changedView, and replaces only the objects that carry ImportedValues.
	/// </summary>
	private void ClearChangedView(IModelView changedView)
	{
		// get all identifiers from current model view
		var allIdentifierOfCurrent = changedView.GetAllIdentifiers(_trackerPackageGuid);

		//extract tagValues that have been written on import
		foreach (var id in allIdentifierOfCurrent)
		{
			var obj = _modelView.GetObject(id);
			var tagValue = obj?.MetaInfo.GetInfoTag("ImportedValues");
			// The tag holds a comma list in which "T:" marks tag names and every other entry is a
			// property name; for example, "Name,T:Status" gives properties [Name] and tags
			// [Status].
			string[] tagValues = tagValue?.Split(',');
			if (tagValues != null) //not all elements have been imported
			{
				var importedPropertyNames = tagValues.Where(a => !a.StartsWith("T:")).ToList();
				var importedTagNames = tagValues.Where(a => a.StartsWith("T:")).Select(a => a.Substring(2)).ToList();
				// recreate identifiers, remove all else than name value that have been imported
				bool IsModelPropertyPredecessor(IntermediateProperty a) => IsImportedItem(a, importedPropertyNames);
				bool IsModelTagPredecessor(IIntermediateTag a) => IsImportedItemSpecial(a, importedTagNames);
				// The rebuilt object keeps the server object's meta info and identifier, and tag
				// values of "Unset" become empty strings.
				var intermediateObject = new IntermediateObjectBuilder(
					obj.MetaInfo.ToBuilder(),
					obj.Identifier,
					obj.PropertyBag.Where(IsModelPropertyPredecessor),
					obj.Tags.Where(IsModelTagPredecessor).Select(ReplaceUnsetTag))
					.ToIntermediateObject();
				changedView.AddObject(intermediateObject);
			}
		}
	}

	/// <summary>
	/// A tag is kept if it is imported, unless its simple name is "Uri". A tag that was not
	/// imported is still kept unless it belongs to one of the two metadata profiles. A null tag is
	/// dropped.
	/// </summary>
	private static bool IsImportedItemSpecial(IIntermediateTag modelTag, List<string> importedTagNames)
	{
		if (modelTag == null) return false;
		if (importedTagNames.Contains(modelTag.Name))
		{
			return !string.Equals(modelTag.SimpleName, "Uri");
		}

		if (string.Equals(modelTag.ProfileName, "Element Metadata 1.0"))
			return false;
		if (string.Equals(modelTag.ProfileName, "EA Specifics 1.0"))
			return false;
		return true;
	}

	/// <summary>
	/// Drops unnamed properties, and keeps a property that was imported or that lies in the MyUml
	/// namespace.
	/// </summary>
	private static bool IsImportedItem(IntermediateProperty modelProperty, List<string> importedPropertyNames)
	{
		if (string.IsNullOrEmpty(modelProperty.Name))
		{
			return false;
		}

		if (importedPropertyNames.Contains(modelProperty.Name))
		{
			return true;
		}

		return modelProperty.Namespace == "MyUml";
	}

	private static IIntermediateTag ReplaceUnsetTag(IIntermediateTag tag)
	{
		// The comparison is case-sensitive, and the new tag keeps the name but takes an empty
		// value.
		if (string.Equals(tag.Value, "Unset"))
		{
			return IntermediateTag.Create(tag.Name, string.Empty);
		}

		return tag;
	}

	/// <summary>
	/// Numbers the elements from 1 and writes each number into the Pos tag of that element's object
	/// in the view. Connections are skipped without using a number. Elements with no object in the
	/// view still use one.
	/// </summary>
	private void MapReservedKeywords(IModelView modelViewToModify, List<IMyNamedElement> elements)
	{
		int i = 1;
		// For A with ordinal 2, B with ordinal 1 and a connection C, B gets Pos 1 and A gets Pos
		// 2.
		var orderedElements = elements.OrderBy(a => GetOrdinalOfElement(modelViewToModify, a, true)).ThenBy(a => a.Name);
		foreach (var element in orderedElements)
		{
			//Connection<>, Association<>, AssociationClass<>, InformationFlow<>, interactionfragment are Connections too
			if (element is IConnection)
				continue;

			var alreadyImportedElement = modelViewToModify.GetObject(element.Identifier);
			var newElement = alreadyImportedElement?.AddOrUpdateTag("EA Specifics 1.0::Pos", i.ToInvariantString());
			if (newElement != null)
			{
				modelViewToModify.AddObject(newElement);
			}

			i++;
		}
	}

	private void SetFilteredOrder(IModelView modelViewToModify, List<IMyNamedElement> elements)
	{
		int i = 1;
		// Unlike MapReservedKeywords there is no tie-break by name, so because OrderBy is stable,
		// equal ordinals keep the list order.
		var orderedElements = elements.OrderBy(a => GetOrdinalOfElement(modelViewToModify, a, false));
		foreach (var element in orderedElements)
		{
			//Connection<>, Association<>, AssociationClass<>, InformationFlow<>, interactionfragment are Connections too
			if (element is IConnection)
				continue;

			var alreadyImportedElement = modelViewToModify.GetObject(element.Identifier);
			var newElement = alreadyImportedElement?.AddOrUpdateTag("EA Specifics 1.0::Pos", i.ToInvariantString());
			if (newElement != null)
			{
				modelViewToModify.AddObject(newElement);
			}

			i++;
		}
	}

	private IModelReader GetConverterAndRun(IModelReader baseView)
	{
		// Uses the same mapping string and link generator as the import side.
		return new FromUmlConverter(baseView, _mappingString, _apiConnector.EALinkGenerator);
	}
}
