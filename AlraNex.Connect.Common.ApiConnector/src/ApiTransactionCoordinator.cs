/*
 * Coordinates a write of model changes through an API writer. The constructor converts a
 * last-state view and a current view with one converter factory, and the base coordinator compares
 * the two. WriteAsync prepares write tasks from that comparison and passes them to the writer. The
 * overrides shape the comparison: owner references are redirected to converted ancestors, no
 * element is ever matched as identical, emptied references become remove-links, and dropped
 * properties are reset to null. Ordering data built from the current owner references is stored on
 * the writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.ModelViews;

namespace AlraNex.Connect.Common.ApiConnector
{
    public class ApiTransactionCoordinator : TransactionCoordinatorBase
    {
        private readonly IApiConnectorWriter _converter;
        private readonly ReadOnlySelectiveView _currentViewCore;
        private readonly ReadOnlySelectiveView _lastStateViewCore;

        /// <summary>
        /// The fromSourceView is the last written state and the toSourceView is the current state;
        /// both go through the same converterFactory before reaching the base, and the raw views
        /// are kept for owner lookups in PostConversionCorrection.
        /// </summary>
        public ApiTransactionCoordinator(ReadOnlySelectiveView fromSourceView, ReadOnlySelectiveView toSourceView,
            Func<IModelReader, IModelReader> converterFactory, IApiConnectorWriter writer)
            : base(converterFactory(fromSourceView), converterFactory(toSourceView))
        {
            _converter = writer;
            _lastStateViewCore = fromSourceView;
            _currentViewCore = toSourceView;
        }

        /// <summary>
        /// The synchronous path always throws, so callers must go through WriteAsync.
        /// </summary>
        [Obsolete]
        public override ISet<Identifier> Write(IEnumerable<Identifier> identifiers, SaveOptions saveOptions)
        {
            throw new NotSupportedException();
        }
        
        public async Task<ISet<Identifier>> WriteAsync(IEnumerable<Identifier> identifiers)
        {
            DoTransactionDemoSupport(identifiers);
            // Identifiers whose Id starts with this exact prefix (ordinal comparison) are dropped
            // before Prepare, so no write tasks are built for them.
            var writeStatementContainer = Prepare(identifiers.Where(x => !x.Id.StartsWith("{EA Specifics 1.0::", StringComparison.Ordinal)).ToList(), out _);

            await _converter.ExecuteTaskAsync(writeStatementContainer.AllTasks).ConfigureAwait(false);
            return new HashSet<Identifier>(); // all missing elements result in an error.
        }

        #region overridden conversion methods
        protected override void FixWriteTaskReferences(List<IntermediateReference> writeTaskReferences, HashSet<IntermediateReference> currentStateReferences)
        {
            // Write tasks carry non-owner references only as a whole: once any non-owner reference
            // is present, every current non-owner reference not already in the list is appended.
            // Owner references are never added here, and Except keeps the appended ones free of
            // duplicates.
            if (writeTaskReferences.Any(a => a.GroupName != ReferenceGroupName.Owner))
            {
                writeTaskReferences.AddRange(currentStateReferences
                    .Where(c => c.GroupName != ReferenceGroupName.Owner)
                    .Except(writeTaskReferences));
            }
        }
        protected override IEnumerable<IIntermediateObject> DetectIdenticalElements(List<KeyValuePair<string, IIntermediateElement>> newElementsCandidates, List<KeyValuePair<string, IIntermediateElement>> deletedElementsCandidates)
        {
            // identical elements cannot be detected, so every element is marked _new_
            return Enumerable.Empty<IIntermediateObject>();
        }
        protected override IEnumerable<IIntermediateElement> PostConversionCorrection(bool currentModel, IEnumerable<IIntermediateElement> convertedElements)
        {
            // The view must match the model being corrected, because owner chains are looked up in
            // that view, not in the converted elements.
            var modelViewCore = currentModel ? _currentViewCore : _lastStateViewCore;
            var allElements = convertedElements.ToList();
            // ToDictionary throws if two converted objects share an Identifier, so identifiers
            // must be unique per conversion.
            var objects = allElements.OfType<IIntermediateObject>().ToDictionary(i => i.Identifier, i => i);
            var allReferences = allElements.OfType<IntermediateReference>().ToList();
            // Non-owner references, owner references without a target, and all objects pass
            // through unchanged; only owner references with a target are checked below.
            var correctedElements = new List<IIntermediateElement>(allReferences.Where(s => s.GroupName != ReferenceGroupName.Owner || s.Target == null)
                .Concat(objects.Values.OfType<IIntermediateElement>()));
            foreach (var reference in allReferences.Where(r => r.GroupName == ReferenceGroupName.Owner && r.Target != null))
            {
                var ident = reference.Target;                          
                if (objects.ContainsKey(ident))
                {
                    correctedElements.Add(reference);                    
                    continue;
                }

               // Walks up the owner chain in the view until it reaches an owner that was
               // converted. For example, if A is owned by B (not converted) and B by C
               // (converted), the reference A→B becomes A→C.
               do
               {
                  ident = modelViewCore.GetOwner(ident);
               } while (ident != null && !objects.ContainsKey(ident));
                if (ident != null)
                {
                    correctedElements.Add(new IntermediateReference(reference.Source, ident, ReferenceGroupName.Owner));
                    continue;
                }
                // Reached when the chain ends at null before any converted owner is found.
                throw new ApplicationException($"Could not determine owner of the element {reference.Source}, {objects[reference.Source]?.MetaInfo}");
            }
            return correctedElements;
        }

        protected override IEnumerable<IWriteTask> GetUpdateTasks(IIntermediateObject updatedObject, IEnumerable<IntermediateProperty> modifiedProperties, List<IntermediateReference> references, Identifier ownerOfUpdatedObject, HashSet<IntermediateReference> currentReferences, IIntermediateObject oldObject, HashSet<IntermediateReference> oldReferences, Identifier ownerOfOldObject)
        {
            // Nothing changed (no properties, no references, same owner) and the object is not
            // forced to be written, so only the unchanged task is produced.
            if (!modifiedProperties.Any() && !references.Any() && ownerOfOldObject == ownerOfUpdatedObject && !IsAlwaysWritten(updatedObject))  
            {
                return GetUnchangedTask(updatedObject, references, ownerOfUpdatedObject);
            }

            // A reference whose Target is Identifier.Empty means the link was cleared.
            var emptiedReferences = references.Where(r => r.Target == Identifier.Empty).ToList();

            // For each cleared reference, the old reference with the same source and group becomes
            // a remove-link. For example, old X–G→Y with new X–G→Empty yields a reference X→Y in
            // group MakeRemoveLink(G); the cleared reference itself is dropped.
            references = oldReferences
                .Where(s => emptiedReferences.Exists(o => o.GroupName == s.GroupName && o.Source == s.Source)) // emptied references remove the old link
                .Select(s => new IntermediateReference(s.Source, s.Target, ReferenceGroupName.MakeRemoveLink(s.GroupName)))
                .Concat(references.Except(emptiedReferences))
                .ToList();

            return base.GetUpdateTasks(updatedObject, modifiedProperties, references, ownerOfUpdatedObject, currentReferences, oldObject,
                oldReferences, ownerOfOldObject);
        }
        protected override void GenerateOrderingData(HashSet<IIntermediateElement> elementsBeforeLastWrite, HashSet<IIntermediateElement> elementsCurrent,
            HashSet<Identifier> lostAndFounds)
        {

            // Statistics runs leave the writer's OrderingData untouched.
            if (_converter.IsStatisticsRun)
            {
                return;
            }
            
            // We do need to save the ordering data in this mode
            var data = new Sorting.OrderingData();
            var currentObjects = elementsCurrent.OfType<IIntermediateObject>().ToDictionary(a => a.Identifier, a => a);
            
            foreach (
                var reference in
                elementsCurrent.OfType<IntermediateReference>().Where(a => a.GroupName == ReferenceGroupName.Owner && a.Target != null).DistinctBy(r => r.Source)
            )
            {
                // The ordinal comes from the object's Sort::Ordinal tag and falls back to 0 when
                // it is missing or not an integer.
                var ordinal = int.TryParse(currentObjects[reference.Source].MetaInfo.GetInfoTag("Sort::Ordinal"), out var n) ? n : 0;
                data.Add(reference.Source.Id, reference.Target.Id, ordinal);
            }
            _converter.OrderingData = data;
        }

        protected override IEnumerable<IntermediateProperty> GetModifiedProperties(IEnumerable<IntermediateProperty> updatedObjectProperties, IEnumerable<IntermediateProperty> oldObjectProperties)
        {
            //Remove all Properties of the new Object which already exist on the old Object since all remaining need to be updated
            var newProperty = updatedObjectProperties.Except(oldObjectProperties);
            //Remove all other Propertys on the old Object since the need to be emptyed/reset
            var oldProperty = oldObjectProperties.Where(a=> !updatedObjectProperties.Any(b => b.Name == a.Name && b.Namespace == a.Namespace));
            //Build new Propertys for Identification in the next step
            var oldPropertyAsNew = oldProperty.Select(a=>IntermediateProperty.Create(a.Name, a.Namespace, null));

            // Example: old {a=1, b=2} and new {a=1, c=3} give c=3 plus b=null; Union removes
            // duplicates.
            return newProperty.Union(oldPropertyAsNew);
        }

        void DoTransactionDemoSupport(IEnumerable<Identifier> identifiers)
        {

        }
        
        #endregion

    }
}
