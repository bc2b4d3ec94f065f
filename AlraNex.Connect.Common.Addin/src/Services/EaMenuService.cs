/*
 * Declares a menu service whose default menu-item creation method performs no action.
 */
namespace AlraNex.Connect.Common.Addin.Services;

public class EaMenuService
{
    public void CreateDefaultAddinMenuItems()
    {
    }
}
