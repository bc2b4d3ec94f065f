/*
 * Reads EA's tree sort options for the current user from the Windows registry once, at
 * construction, and maps them onto the inherited FreeSort and DiagramAbovePackage flags. The
 * constructor picks the registry source. SetConfigurationFromEaSettings then resets both flags to
 * false, gets the 32- or 64-bit key path from GetEaRegistryKeyPath and reads two integer values.
 * Unknown values and non-Windows hosts leave the flags false, and a failed read leaves them as set
 * so far.
 */
using System;
using AlraNex.Connect.Common.Registry;
using NLog;

namespace AlraNex.Connect.Common.ApiConnector.Sorting
{
    public class EaSortOptionConfiguration : SortOptionConfiguration
    {
        #region Private Constants

        /// <summary>
        /// The bitness flag chooses between these two keys. Both sit under the current user hive,
        /// so the settings are per Windows user.
        /// </summary>
        private const string x64RegKeyPath = @"HKEY_CURRENT_USER\Software\Sparx Systems\EA64\EA\OPTIONS";
        private const string x32RegKeyPath = @"HKEY_CURRENT_USER\Software\Sparx Systems\EA400\EA\OPTIONS";
        private const int TREE_SORT_FREESORT = 0;
        private const int TREE_SORT_ALPHA = 1;
        private const int LEGACY_TREESORT_OFF = 0;
        private const int LEGACY_DGM_TREESORT_ON = 1;
        private const string tree_sort = "TREE_SORT";
        private const string legacy_dgm_treesort = "LEGACY_DGM_TREESORT";

        #endregion

        #region Private Fields

        private bool _is32bit;
        private IRegistry _registry;

        #endregion

        #region constructor

        /// <summary>
        /// A null registry falls back to WindowsRegistry, and passing another IRegistry replaces
        /// the lookup. Settings are read only here, so later registry changes are not seen by this
        /// instance.
        /// </summary>
        public EaSortOptionConfiguration(bool is32bitEA, IRegistry? registry = null)
        {
            _is32bit = is32bitEA;
            _registry = registry ?? new WindowsRegistry();
            SetConfigurationFromEaSettings();
        }

        #endregion

        #region Private Methods

        private void SetConfigurationFromEaSettings()
        {
            // Both flags are reset first, so the early return, an unknown value or an exception
            // below all leave a defined false state.
            FreeSort = false;
            DiagramAbovePackage = false;

            // since that can only be read from Windows, don't do anything on linux
            if (!OperatingSystem.IsWindows())
            {
                return;
            }

            string registryKeyPath = GetEaRegistryKeyPath();
            _logger.Info($"TreeSort registry key: {registryKeyPath} (32bit: {_is32bit})");

            try
            {
                // 0 is passed as the fallback value, and a result that is not an int is ignored
                // and keeps FreeSort false. Example: a stored 1 sets FreeSort to true, while a
                // stored 7 is logged and leaves it false.
                var sortOption = _registry.GetValue(registryKeyPath, tree_sort, TREE_SORT_FREESORT);
                if (sortOption is int treeSortFreesort)
                {
                    switch (treeSortFreesort)
                    {
                        case TREE_SORT_FREESORT:
                            break;
                        case TREE_SORT_ALPHA:
                            FreeSort = true;
                            break;
                        default:
                            _logger.Error($"Unknown EA '{tree_sort}' registry key option '{sortOption}'. Use default sorting mode.");
                            break;
                    }
                }

                // This is read separately after TREE_SORT, so an exception here keeps any FreeSort
                // value already set. A stored 1 sets DiagramAbovePackage.
                var diagramAbovePackageSortOption = _registry.GetValue(registryKeyPath, legacy_dgm_treesort, LEGACY_TREESORT_OFF);
                if (diagramAbovePackageSortOption is int dgmTreeSortOption)
                {
                    switch (dgmTreeSortOption)
                    {
                        case LEGACY_TREESORT_OFF:
                            break;
                        case LEGACY_DGM_TREESORT_ON:
                            DiagramAbovePackage = true;
                            break;
                        default:
                            _logger.Error($"Unknown EA '{legacy_dgm_treesort}' registry key option '{diagramAbovePackageSortOption}'.");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Registry errors are logged and swallowed, so they do not escape the constructor.
                _logger.Error(ex, "Error reading EA sort registry settings");
            }
        }

        private string GetEaRegistryKeyPath()
        {
            return _is32bit
                ? x32RegKeyPath
                : x64RegKeyPath;
        }

        #endregion
    }
}
