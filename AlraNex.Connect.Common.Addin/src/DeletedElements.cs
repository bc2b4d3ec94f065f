/*
 * Finds the items under a package that carry the "deleted" tag value and, once the user approves a
 * preview, either strips that tag or deletes the items. Both public methods follow the same path:
 * show a progress bar, walk the package tree on a background task, wrap each reached item in an
 * ItemCleanup, and keep only the tagged items that are not yet deleted. They then ask for approval
 * in a changes dialog, act on each item and report a count. Errors are logged and written to the
 * output, and focus is always handed back through SetForgroundWindowToEa.
 */
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.Addin.GUI.Views;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.EAAddinFramework.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using NLog;
using System.Runtime.InteropServices;

namespace AlraNex.Connect.Common.Addin
{
    public class DeletedElements : IDeletedElementService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IExtendedRepository eaRepository;
        private readonly ISettingsService settingsService;
        private readonly IDialogService dialogService;
        private readonly IAppHelperService appHelperService;
        private readonly IEaOutputService eaOutputService;

        /// <summary>
        /// Selects items in ReadItems and is the tag removed by unassignStereotype, so an item
        /// without it is never listed by either action.
        /// </summary>
        private const string TAG_VALUE_DELETED = "deleted";

        public DeletedElements(ISettingsService settingsService, IDialogService dialogService, IAppHelperService appHelperService, IEaOutputService eaOutputService)
        {
            // The repository is read once here, so every later lookup uses the repository the
            // helper held at construction time.
            eaRepository = appHelperService.EaRepository;
            this.settingsService = settingsService;
            this.appHelperService = appHelperService;
            this.dialogService = dialogService;
            this.eaOutputService = eaOutputService;
        }

        public async Task UnassignStereotypeAsync(Package package)
        {
            try
            {
                using IProgressBarScope progressScope = appHelperService.ShowProgressBar($"Read items from EA.");

                // Task.Run keeps the tree walk and the per-item work off the caller's thread.
                // Exceptions thrown inside come back through the await into the catch below.
                await Task.Run(async () =>
                                    {
                                        var selectedItems = ReadItems(package).ToList();

                                        progressScope.Hide();

                                        // The dialog sees only item names. A cancelled or closed
                                        // dialog leaves the model untouched and shows no message.
                                        var actionApproved = await ShowChangeListDialogAsync(ChangesViewModel.ActionType.UnassignStereotype, selectedItems.Select(x => x.Name).ToList());

                                        if (actionApproved)
                                        {
                                            int numberOfRemovedItems = unassignStereotype(selectedItems, progressScope);

                                            progressScope.Hide();
                                            // The count is only the items whose tag removal
                                            // returned true. For example, 5 listed with 1 failed
                                            // removal reports 4.
                                            string message = string.Format(Properties.Resources.MessageUnassignedDeletedStereotype, numberOfRemovedItems);
                                            await dialogService.MessageBox.ShowInfoAsync(message, "EaAddin Info");
                                        }
                                    });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                eaOutputService.WriteOutput($"Unassign stereotype exception: {ex.Message}");
            }
            finally
            {
                appHelperService.SetForgroundWindowToEa();
            }
        }

        private int unassignStereotype(IEnumerable<ItemCleanup> selectedItems, IProgressBarScope progressScope)
        {
            // Shown again because the caller hid the bar before opening the dialog.
            progressScope.Show();
            int numberOfRemovedItems = 0;
            foreach (var item in selectedItems)
            {
                progressScope.Update($"Unassign stereotype from {item.ObjectType} '{item.Name}'");

                if (item.RemoveMetadataValueForTag(TAG_VALUE_DELETED))
                {
                    numberOfRemovedItems++;

                    eaOutputService.WriteOutput(item.Id, $"{item.ObjectType} '{item.Name}' (Id:{item.Id}); removed deleted flag from item.");
                }
            }

            return numberOfRemovedItems;
        }


        public async Task RemoveItemAsync(Package package)
        {
            try
            {
                using IProgressBarScope progressScope = appHelperService.ShowProgressBar($"Read items from EA.");

                await Task.Run(async () =>
                                    {
                                        var selectedItems = ReadItems(package).ToList();

                                        progressScope.Hide();

                                        // Same flow as UnassignStereotypeAsync, but approval leads
                                        // to deleting the listed items instead of untagging them.
                                        var actionApproved = await ShowChangeListDialogAsync(ChangesViewModel.ActionType.DeleteElements, selectedItems.Select(x => x.Name).ToList());

                                        if (actionApproved)
                                        {
                                            int numberOfRemovedItems = removeItems(selectedItems, progressScope);

                                            progressScope.Hide();
                                            string message = string.Format(Properties.Resources.MessageRemovedItems, numberOfRemovedItems);
                                            await dialogService.MessageBox.ShowInfoAsync(message, "EaAddin Info");
                                        }
                                    });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                eaOutputService.WriteOutput($"Remove items exception: {ex.Message}");
            }
            finally
            {
                appHelperService.SetForgroundWindowToEa();
            }
        }

        private int removeItems(IEnumerable<ItemCleanup> selectedItems, IProgressBarScope progressScope)
        {
            int numberOfRemovedItems = 0;
            foreach (var item in selectedItems)
            {
                progressScope.Update($"Remove {item.ObjectType} '{item.Name}'");

                // An item already deleted is only logged, not deleted again, yet the counter below
                // still counts it.
                if (item.IsDeleted)
                {
                    eaOutputService.WriteOutput(item.Id, $"{item.ObjectType} '{item.Name}' '{item.Guid}' was already deleted.");
                }
                else
                {
                    // The switch only builds the log message. The deletion after it runs for every
                    // item not yet deleted, including types that match no case.
                    switch (item)
                    {
                        case ItemCleanup_dgrm dgrm:
                            eaOutputService.WriteOutput(item.Id, $"Removed {item.ObjectType} '{item.Name}'.");
                            break;
                        case ItemCleanup_elem elem:
                            {
                                var package = eaRepository.GetPackageById(elem.EaItem.ParentID);
                                eaOutputService.WriteOutput(item.Id, $"Removed {item.ObjectType} '{item.Name}' from package {package?.Name}.");
                            }
                            break;
                        case ItemCleanup_cncr conn:
                            {
                                // A positive ParentID is looked up as the owning element;
                                // otherwise the connector's PackageID is used. A failed lookup
                                // leaves the name blank through the null-conditional.
                                if (conn.EaItem.ParentID > 0)
                                {
                                    var element = eaRepository.GetElementById(conn.EaItem.ParentID);
                                    eaOutputService.WriteOutput(item.Id, $"Removed {item.ObjectType} '{item.Name}' from element {element?.Name}.");
                                }
                                else
                                {
                                    var package = eaRepository.GetPackageById(conn.EaItem.PackageID);
                                    eaOutputService.WriteOutput(item.Id, $"Removed {item.ObjectType} '{item.Name}' from package {package?.Name}.");
                                }
                            }
                            break;
                    }

                    item.DeleteItemFromDb();
                }

                // Counts every processed item, so the message reports 3 when 3 are listed even if
                // 1 was already deleted.
                numberOfRemovedItems++;
            }

            return numberOfRemovedItems;
        }

        private async Task<bool> ShowChangeListDialogAsync(ChangesViewModel.ActionType actionType, List<string> allItems)
        {
            ChangesViewModel changesViewModel = new(settingsService, actionType, allItems);
            var dialogResult = await dialogService.ShowStatisticsToUserAsync<ChangesWindow>(changesViewModel);
            // A null dialog result, such as closing the window without choosing, counts as not
            // approved.
            return dialogResult.HasValue && dialogResult.Value;
        }

        /// <summary>
        /// Walks the tree depth-first with an explicit stack and yields lazily. Each item is
        /// yielded after its children are pushed. Because children are pushed in list order, the
        /// last child is popped first. Packages expand to packages, elements and diagrams; elements
        /// expand to nested elements and connectors.
        /// </summary>
        private IEnumerable<GuidItem> Flatten(GuidItem root)
        {
            Stack<GuidItem> todo = new Stack<GuidItem>();
            todo.Push(root);

            while (todo.Any())
            {
                var current = todo.Pop();
                // Any other object type keeps this empty list, so nothing is pushed for it and it
                // ends the branch.
                IEnumerable<GuidItem> kids = new List<GuidItem>();
                if (current.ObjType == ObjectType.otPackage)
                {
                    Package childPkg = eaRepository.GetPackageByGuid(current.Guid, true);
                    // Union also drops duplicates between the child lists; only packages and
                    // elements go on deeper, so connectors and diagrams are reached as leaves.
                    kids = childPkg.Packages.Items
                            .Union(childPkg.Elements.Items)
                            .Union(childPkg.Diagrams.Items);
                }
                else if (current.ObjType == ObjectType.otElement)
                {
                    Element childElem = eaRepository.GetElementFor(current, true);
                    kids = childElem.Elements.Items
                            .Union(childElem.Connectors.Items);
                }

                if (kids.Any())
                {
                    foreach (var child in kids)
                    {
                        todo.Push(child);
                    }
                }

                // Because of yield, the caller's Select and Where run between steps of the walk
                // rather than after it ends.
                yield return current;
            }
        }

        private ItemCleanup CreateItemCleanup(GuidItem item)
        {
            // ReadItems drops null results, so a null return here simply leaves the item out.
            return ItemCleanup.Create(item, eaRepository);
        }

        private List<ItemCleanup> ReadItems(Package package)
        {
            // Distinct removes items the walk reached more than once, using GuidItem's own
            // equality. The root package itself is also a candidate and is kept if it carries the
            // tag.
            return Flatten(package.ToGuidItem())
                    .Distinct()
                    .Select(CreateItemCleanup)
                    .Where(x => x != null && !x.IsDeleted && x.HasMetadataValueForTag(TAG_VALUE_DELETED))
                    .ToList();
        }
    }
}
