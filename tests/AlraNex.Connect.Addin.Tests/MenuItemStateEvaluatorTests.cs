/*
 * Checks which menu items the state evaluator enables for a selected object in the sample
 * database. Each State call selects the object in the project browser and builds a new evaluator
 * over that selection, with "cb_id" as the tag name. It then asks the evaluator about an item
 * whose name and index are both the given index string. The tagged values added near the end
 * change the answers, so the assertions depend on their order.
 */
using AlraNex.Connect.Common.Addin.Base;
using MelteBex.Components.EAAddinFramework.Addin.Menu;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using Xunit;

namespace AlraNex.Connect.Addin.Tests
{
    public class MenuItemStateEvaluatorTests
    {
        [Fact]
        public void MenuItemsAreEnabledByTheSelectionAndTheTagsOfItsPackage()
        {
            using var database = new EaDatabase();
            var repository = database.Repository;
            var menu = new EAMenuItem(new TestAddin(), "Menu", MenuLocation.MainMenu);
            MenuStates State(string selected, string itemIndex, bool useSuspectedFlag = false)
            {
                repository.ShowInProjectView(selected);
                // The selection is read here, after ShowInProjectView, and handed to a new
                // evaluator on each call.
                return new MenuItemStateEvaluator(repository.GetTreeSelectedObject(), repository, useSuspectedFlag, "cb_id", "Codebeamer")
                    .SetMenuItemState(new EAMenuItem(menu, itemIndex, MenuLocation.MainMenu) { ItemIndex = itemIndex });
            }

            // The Requirements package is tagged direction FromEa but carries no mapping configuration.
            Assert.Equal(MenuStates.Enabled, State(EaDatabase.RequirementsPackage, "002"));
            Assert.Equal(MenuStates.Disabled, State(EaDatabase.RequirementsPackage, "001"));
            Assert.Equal(MenuStates.Disabled, State(EaDatabase.RequirementsPackage, "032"));
            Assert.Equal(MenuStates.Enabled, State(EaDatabase.RequirementsPackage, "022"));
            // Item 002 depends on the selection: it is enabled on the requirements package but
            // disabled on the model package and on Login.
            Assert.Equal(MenuStates.Disabled, State(EaDatabase.ModelPackage, "002"));
            Assert.Equal(MenuStates.Disabled, State(EaDatabase.Login, "002"));
            Assert.Equal(MenuStates.Disabled, State(EaDatabase.Login, "031"));
            // On the diagram, item 021 is enabled only when the suspected flag is set.
            Assert.Equal(MenuStates.Enabled, State(EaDatabase.RequirementsDiagram, "021", useSuspectedFlag: true));
            Assert.Equal(MenuStates.Disabled, State(EaDatabase.RequirementsDiagram, "021"));

            // Giving the requirements package a mapping configuration turns on 002 for Login and
            // 032 for the package, both disabled before.
            repository.Add.TaggedValue(EaDatabase.RequirementsPackage, ObjectType.otPackage, "configuration", "<mapping/>");
            Assert.Equal(MenuStates.Enabled, State(EaDatabase.Login, "002"));
            Assert.Equal(MenuStates.Enabled, State(EaDatabase.RequirementsPackage, "032"));
            // Tagging the audit log element with "cb_id", the tag name the evaluator was given,
            // enables 031 for it; 031 stayed disabled for the untagged Login.
            repository.Add.TaggedValue(EaDatabase.AuditLog, ObjectType.otElement, "cb_id", "1001");
            Assert.Equal(MenuStates.Enabled, State(EaDatabase.AuditLog, "031"));
        }
    }
}
