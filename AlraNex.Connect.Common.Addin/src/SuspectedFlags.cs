/*
 * Walks an Enterprise Architect model downward from a package, diagram or element and strips the
 * "suspected" stereotype from the connectors it reaches. Packages hand off to their elements and
 * diagrams. Elements recurse into child elements, their diagrams and their connectors. Diagrams
 * pass each linked connector to the private overload. Items are fetched from the repository by
 * GUID or ID, and elements or diagram objects that cannot be resolved are skipped. Each removal is
 * reported in the output window that the constructor opens.
 */
using System;
using System.Linq;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Mapping;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using MelteBex.Components.EAAddinFramework.Contracts.Types;


namespace AlraNex.Connect.Common.Addin
{
    public class SuspectedFlags : ISuspectedFlagService
    {
        private readonly IExtendedRepository _repository;
        private readonly IEaOutputService _eaOutputService;
        private const string SUSPECTED_STRING = "suspected";


        public SuspectedFlags(IAppHelperService appHelperService, IEaOutputService eaOutputService)
        {
            this._repository = appHelperService.EaRepository;
            this._eaOutputService = eaOutputService;
            // Opening the window at construction makes it visible before any removal message is
            // written to it.
            this._eaOutputService.Show();
        }


        /// <summary>
        /// Recursive function call which removes stereotype "Suspected" for all elements in a package
        /// </summary>
        /// <param name="package"></param>
        public void RemoveSuspectedFlags(Package package)
        {
            // Elements
            foreach (GuidItem el in package.Elements?.Items ?? Enumerable.Empty<GuidItem>())
            {
                // Only the package's direct elements and diagrams are visited here; deeper levels
                // are reached through the element overload's recursion.
                Element element = _repository.GetElementByGuid(el.Guid, true);
                if (element == null)
                {
                    continue;
                }

                RemoveSuspectedFlags(element);
            }

            // Diagrams
            foreach (GuidItem d in package.Diagrams?.Items ?? Enumerable.Empty<GuidItem>())
            {
                // A diagram GUID is resolved through the general object lookup, and entries whose
                // object carries no Diagram are skipped.
                EAObject o = _repository.GetObjByGuid(d.Guid, true);
                if (o == null || o.Diagram == null)
                {
                    continue;
                }

                RemoveSuspectedFlags(o.Diagram);
            }
        }



        /// <summary>
        /// Recursive function call which removes stereotype "Suspected" for all elements in a diagram
        /// </summary>
        /// <param name="diagram"></param>
        public void RemoveSuspectedFlags(Diagram diagram)
        {
            if (diagram.DiagramLinks != null)
            {
                // Every connector on this diagram is reported in the output with this same origin
                // label.
                string from = $"Diagram: {diagram.Name} (ID:{diagram.Id})";
                // A connector may also be reached through an element, but a second visit finds the
                // stereotype already gone and writes nothing.
                foreach (int id in diagram.DiagramLinks)
                {
                    MelteBex.Components.EAAddinFramework.Contracts.Types.Connector con = _repository.GetConnectorById(id);
                    RemoveSuspectedFlags(con, from);
                }
            }
        }



        /// <summary>
        /// Recursive function call which removes stereotype "Suspected" for all connectors in an element and its children
        /// </summary>
        /// <param name="element"></param>
        public void RemoveSuspectedFlags(Element element)
        {
            // Elements
            foreach (GuidItem e in element.Elements?.Items ?? Enumerable.Empty<GuidItem>())
            {
                Element e2 = _repository.GetElementByGuid(e.Guid, true);
                if (e2 == null)
                {
                    continue;
                }

                // Depth-first: a child's whole subtree, including its diagrams and connectors, is
                // finished before the next sibling starts.
                RemoveSuspectedFlags(e2);
            }

            // Diagrams
            foreach (GuidItem d in element.Diagrams?.Items ?? Enumerable.Empty<GuidItem>())
            {
                EAObject o = _repository.GetObjByGuid(d.Guid, true);
                if (o == null || o.Diagram == null)
                {
                    continue;
                }

                RemoveSuspectedFlags(o.Diagram);
            }

            // Connectors
            string from = $"Element '{element.Name}' (ID:{element.Id})";
            foreach (GuidItem cs in element.Connectors?.Items ?? Enumerable.Empty<GuidItem>())
            {
                MelteBex.Components.EAAddinFramework.Contracts.Types.Connector con = _repository.GetConnectorByGuid(cs.Guid);
                if (con.SupplierID != element.Id)
                {
                    continue; // Only connectors whose supplier is the current element, otherwise a lot of connections will be triggered twice
                }

                RemoveSuspectedFlags(con, from);
            }
        }

        /// <summary>
        /// Output is written only when the stereotype was present and RemoveStereotype reports
        /// success, so connectors without it produce no message.
        /// </summary>
        private void RemoveSuspectedFlags(MelteBex.Components.EAAddinFramework.Contracts.Types.Connector con, string from)
        {
            var set = new ConnectorElement(con, _repository);
            if (set.HasStereotype(SUSPECTED_STRING))
            {
                if (set.RemoveStereotype(SUSPECTED_STRING))
                {
                    this._eaOutputService.WriteOutput(set.Id, $"{from}; removed suspected flag from connector: '{set.Name}' (Id:{set.Id})");
                }
            }
        }

    }
}
