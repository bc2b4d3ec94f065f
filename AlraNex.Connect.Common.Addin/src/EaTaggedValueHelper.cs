/*
 * Reads and writes the connector's tagged values on package elements, using tag names taken from
 * EaConnectorTagName. AddOrUpdateTaggedValue either updates an existing tag or adds a new one. The
 * typed getters turn a found tag's text into a string, int, long or Direction and fall back to
 * defaults when the tag is missing. GetTaggedValue matches names ignoring case, while the
 * DoesPackageHave checks compare names exactly. SetLastSyncDate writes the last-sync tag through
 * the same add-or-update path, and ErrorHandlerResult is a plain carrier for an operation's
 * outcome and message.
 */
using System;
using System.Linq;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using Element = MelteBex.Components.EAAddinFramework.Contracts.Types.Element;

namespace AlraNex.Connect.Common.Addin
{
    public static class EaTaggedValueHelper
    {
        public static readonly string ConfigTagName = EaConnectorTagName.configuration;
        public static readonly string DirectionTagName = EaConnectorTagName.direction;
        public static readonly string LastSyncTagName = EaConnectorTagName.lastSync;
        public static readonly string ProjectTagName = EaConnectorTagName.projectId;
        public static readonly string DiagramObjectsName = EaConnectorTagName.diagramObjects;

        public static void AddOrUpdateTaggedValue(IExtendedRepository repository,
            MelteBex.Components.EAAddinFramework.Contracts.Types.Element element, string tvName, string tvValue)
        {
            // Writing the configuration tag first removes any exportDiagrams tag, and the element
            // is saved only when that removal succeeded.
            if (tvName == ConfigTagName)
            {
                var oldTv = GetTaggedValue(element, EaConnectorTagName.exportDiagrams);
                if (oldTv != null && element.TaggedValues.Remove(oldTv))
                {
                    repository.Update.Element(element);
                }
            }

            var tv = GetTaggedValue(element, tvName);

            var newValue = tvValue ?? "";
            string newNotes = null;
            // Values over 255 characters are stored as the "<memo>" marker with the full text in
            // the notes; e.g. a 300-character value gives Value "<memo>" and Notes holding all
            // 300. A null value becomes an empty string with no notes.
            if (tvValue != null && tvValue.Length > 255)
            {
                newValue = "<memo>";
                newNotes = tvValue;
            }

            if (tv != null)
            {
                repository.Update.TaggedValue(element, tvName, newValue, newNotes);
            }
            else
            {
                // New tags are always added with ObjectType.otPackage; value and notes are written
                // only when the add returned a non-empty tag.
                var newTv = repository.Add.TaggedValue(element.Guid, ObjectType.otPackage, tvName, newValue);
                if (!newTv.IsEmpty)
                {
                    repository.Update.TaggedValue(element, newTv, tvName, newValue, newNotes);
                }
            }
        }

        /// <summary>
        /// Returns the first tag whose non-empty name matches ignoring case, or null when the
        /// element has no tags or none match.
        /// </summary>
        public static TaggedValue? GetTaggedValue(ITaggedObject element, string nameOfTaggedValue)
        {
            TaggedValue? tv = null;
            if (element.TaggedValues != null && element.TaggedValues.Any())
            {
                tv = element.TaggedValues.FirstOrDefault(taggedValue =>
                    !string.IsNullOrEmpty(taggedValue.Name) && taggedValue.Name.Equals(nameOfTaggedValue, StringComparison.OrdinalIgnoreCase));
            }
    
            return tv;
        }

        public static string GetStringFromTaggedValue(TaggedValue? tv, string defaultValue = null)
        {
            string value = null;
            // Notes win over Value, so memo tags written by AddOrUpdateTaggedValue return their
            // full text; with empty notes and a null Value the default is returned.
            if (tv != null) value = !string.IsNullOrEmpty(tv.Notes) ? tv.Notes : tv.Value;
            return value ?? defaultValue;
        }

        public static int GetIntFromTaggedValue(TaggedValue? tv, int defaultValue = 0)
        {
            string value = tv?.Value;
            // Convert.ToInt32 throws on non-numeric or out-of-range text; only a missing tag or an
            // empty value falls back to the default.
            if (!string.IsNullOrEmpty(value)) return Convert.ToInt32(value);
            return defaultValue;
        }

        public static long GetLongFromTaggedValue(TaggedValue tv, long defaultValue = 0)
        {
            string value = tv?.Value;
            if (!string.IsNullOrEmpty(value)) return Convert.ToInt64(value);
            return defaultValue;
        }

        public static bool TryGetDirectionFromTaggedValue(Element elementOfPackage, out Direction direction)
        {
            var tv = GetTaggedValue(elementOfPackage, EaConnectorTagName.direction);

            if (tv == null)
            {
                direction = Direction.Undefined;
                return false;
            }

            // Enum.TryParse is case-sensitive here and also accepts numeric strings; on failure it
            // returns false and leaves the enum's default value in direction.
            var success = Enum.TryParse(tv.Value, out Direction dir);
            direction = dir;
            return success;
        }

        public static Direction GetDirectionEffective(Element elementOfPackage)
        {
            // The success flag is ignored; any value other than Undefined is returned, so a
            // missing tag, which yields Undefined, falls back to FromEa.
            TryGetDirectionFromTaggedValue(elementOfPackage, out Direction direction);
            if (direction != Direction.Undefined)
            {
                return direction;
            }

            return Direction.FromEa;
        }

        /// <summary>
        /// These presence checks compare names exactly, ignore the tag's value, and return false
        /// for a null element or a null tag list.
        /// </summary>
        public static bool DoesPackageHaveDirection(Element elementOfPackage)
        {
            return elementOfPackage?.TaggedValues?.FirstOrDefault(taggedValue =>
                taggedValue.Name == EaConnectorTagName.direction) != null;
        }

        public static bool DoesPackageHaveProjectId(Element elementOfPackage)
        {
            return elementOfPackage?.TaggedValues?.FirstOrDefault(taggedValue =>
                taggedValue.Name == EaConnectorTagName.projectId) != null;
        }

        public static bool DoesPackageHaveCollectionKey(Element elementOfPackage)
        {
            return elementOfPackage?.TaggedValues?.FirstOrDefault(taggedValue =>
                taggedValue.Name == EaConnectorTagName.collection) != null;
        }

        public static bool DoesPackageHaveConfiguration(Element elementOfPackage)
        {
            return elementOfPackage?.TaggedValues?.FirstOrDefault(taggedValue =>
                taggedValue.Name == EaConnectorTagName.configuration) != null;
        }

        public static bool DoesPackageHaveTag(Element elementOfPackage, string tagName)
        {
            return elementOfPackage?.TaggedValues?.FirstOrDefault(taggedValue =>
                taggedValue.Name == tagName) != null;
        }

        /// <summary>
        /// Counts as set only when the tag exists and its Value is non-empty.
        /// </summary>
        public static bool LastSyncIsSet(Element elementOfPackage)
        {
            TaggedValue lastSyncTag = GetTaggedValue(elementOfPackage, LastSyncTagName);
            return !string.IsNullOrEmpty(lastSyncTag?.Value);
        }

        public static void SetLastSyncDate(IExtendedRepository repository, Element packageElement)
        {
            // Stores local time as a decimal count of ticks, which are 100-nanosecond intervals
            // since year 1.
            string currentTimeString = DateTime.Now.Ticks.ToString();
            AddOrUpdateTaggedValue(repository, packageElement, LastSyncTagName, currentTimeString);
        }
    }

    /// <summary>
    /// Defaults to success with an empty message and the header "EaAddin Error"; callers set the
    /// remaining properties afterwards.
    /// </summary>
    public class ErrorHandlerResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string ErrorHeader { get; set; } = "EaAddin Error";
        public bool EAOutputHandled { get; set; }
        public Uri InfoLink { get; set; }

        public ErrorHandlerResult(bool success = true, string message = "")
        {
            Success = success;
            Message = message;
        }
    }
}
