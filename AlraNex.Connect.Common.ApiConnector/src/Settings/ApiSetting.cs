using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NLog;
using AlraNex.Connect.Common.ApiConnector.Sorting;
using AlraNex.Connect.Common.Settings;

namespace AlraNex.Connect.Common.ApiConnector.Settings;

/// <summary>
/// Represents settings for the API connector, including configuration for EA database connectivity,
/// sorting, obsolescence handling, diagram image paths, and other runtime options.
/// </summary>
public abstract class ApiSetting : RateLimitSetting, IApiSetting
{
    /// <summary>
    /// Logger instance for the <see cref="ApiSetting"/> class.
    /// </summary>
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Default folder name of the obsolete folder in external repository
    /// </summary>
    private string _obsoleteItemsName = "Obsolete Items";

    /// <summary>
    /// Used only when deserializing in Clone; serialization there runs with the default settings.
    /// </summary>
    private JsonSerializerSettings _settings;
    /// <summary>
    /// Default extension for diagram image files.
    /// </summary>
    public const string DEFAULT_DIAGRAM_IMAGE_EXTENSION = "png";
    /// <summary>
    /// Default maximum width for diagram images in pixel.
    /// </summary>
    public const uint DEFAULT_DIAGRAM_MAX_WIDTH_PX = 750;

    /// <summary>
    /// Default folder/path for diagram images
    /// </summary>
    private string _pathToDiagramImages = string.Empty;

    /// <summary>
    /// Default extension for diagram image files.
    /// </summary>
    private string _diagramFileExtension = DEFAULT_DIAGRAM_IMAGE_EXTENSION; 

    /// <summary>
    /// Default maximum concurrent tasks.
    /// </summary>
    private int _maxConcurrentTasks = 8;

    /// <summary>
    /// Default order of non-EA items.
    /// </summary>
    private SortOrderNonEAItems _sortOrderOfNonEaItems = SortOrderNonEAItems.Start;

    private ISortOptionConfiguration _sortOptions;
    private bool _ignoreCreatingPlaceholders = false;
    private bool _useSuspectedFlagOnConnectors = true;
    private bool _useDeletedFlagOnConnectors = true;
    private bool _useDeletedFlagOnItems = true;

    /// <summary>
    /// Gets a value indicating whether obsolete items are enabled.
    /// </summary>
    public abstract bool IsObsoleteItemsEnabled { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ApiSetting"/> class with specified sorting and EA options.
    /// </summary>
    /// <param name="readEaSorting">Whether to read sorting from EA.</param>
    /// <param name="is32bitEA">Whether EA is 32-bit.</param>
    public ApiSetting(bool readEaSorting, bool is32bitEA)
    {
        // The accessor resolver lets Clone write back properties whose setters are not public,
        // such as PathToDiagramImages, which has a protected setter.
        _settings = new JsonSerializerSettings()
        {
            ContractResolver = new AccessorContractResolver()
        };
        // Chooses the sort source once at construction; SortOptions stays settable, so a caller
        // may still replace it afterwards.
        SortOptions = readEaSorting ? new EaSortOptionConfiguration(is32bitEA) : new SortOptionConfiguration();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ApiSetting"/> class with a diagram path and EA options.
    /// </summary>
    /// <param name="diagramImagesPath">Path to diagram images.</param>
    /// <param name="readEaSorting">Whether to read sorting from EA.</param>
    /// <param name="is32bitEA">Whether EA is 32-bit.</param>
    public ApiSetting(string diagramImagesPath, bool readEaSorting, bool is32bitEA) : this(readEaSorting, is32bitEA)
    {
        // Runs after the chained constructor, so the sort options already exist when the path is
        // set; no null or empty check applies here, unlike SetDiagramImagePath.
        PathToDiagramImages = diagramImagesPath;
    }

    /// <inheritdoc />
    public string ExternalId { get; set; }

    /// <inheritdoc />
    public string EaConnectionString { get; set; }

    /// <inheritdoc />
    public bool ExportFullEaDbConnectionString { get; set; } = false;

    /// <inheritdoc />
    public string ObsoleteItemsName
    {
        get => _obsoleteItemsName;
        set => _obsoleteItemsName = value;
    }

    /// <inheritdoc />
    public string PathToDiagramImages
    {
        get => _pathToDiagramImages;
        protected set => _pathToDiagramImages = value;
    }

    /// <inheritdoc />
    public string DiagramFileExtension
    {
        get => _diagramFileExtension;
        set => _diagramFileExtension = value;
    }

    /// <inheritdoc />
    public int MaxConcurrentTasks
    {
        get => _maxConcurrentTasks;
        set => _maxConcurrentTasks = value;
    }

    /// <inheritdoc />
    public SortOrderNonEAItems SortOrderOfNonEaItems
    {
        get => _sortOrderOfNonEaItems;
        set => _sortOrderOfNonEaItems = value;
    }

    /// <inheritdoc />
    public ISortOptionConfiguration SortOptions
    {
        get => _sortOptions;
        set => _sortOptions = value;
    }
    /// <inheritdoc />
    public bool IgnoreCreatingPlaceholders
    {
        get => _ignoreCreatingPlaceholders;
        set => _ignoreCreatingPlaceholders = value;
    }
    /// <inheritdoc />
    public bool UseSuspectedFlagOnConnectors
    {
        get => _useSuspectedFlagOnConnectors;
        set => _useSuspectedFlagOnConnectors = value;
    }
    /// <inheritdoc />
    public bool UseDeletedFlagOnConnectors
    {
        get => _useDeletedFlagOnConnectors;
        set => _useDeletedFlagOnConnectors = value;
    }
    /// <inheritdoc />
    public bool UseDeletedFlagOnItems
    {
        get => _useDeletedFlagOnItems;
        set => _useDeletedFlagOnItems = value;
    }

    /// <summary>
    /// Creates a deep copy of the current settings object using JSON serialization.
    /// </summary>
    /// <typeparam name="T">The type of the object to clone. Must be a reference type with a parameterless constructor.</typeparam>
    /// <returns>A new instance of type <typeparamref name="T"/> that is a deep copy of the current settings object.</returns>
    public T Clone<T>() where T : class, new()
    {
        // Round-trips through JSON, so only members the serializer sees are copied; T must be able
        // to take the serialized shape, and it does not have to be the runtime type of this
        // instance.
        return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(this), _settings);
    }

    /// <summary>
    /// Updates the path where diagram images are stored.
    /// </summary>
    /// <param name="diagramImagesPath">An absolute or relative path to the directory containing diagram images.</param>
    /// <exception cref="ArgumentException">Thrown when <paramref name="diagramImagesPath"/> is null or empty.</exception>
    public void SetDiagramImagePath(string diagramImagesPath)
    {
        // Rejects null and empty, so after this call PathToDiagramImages always holds a non-empty
        // value.
        ArgumentException.ThrowIfNullOrEmpty(diagramImagesPath, nameof(diagramImagesPath));
        PathToDiagramImages = diagramImagesPath;
    }

    /// <summary>
    /// Writes the current settings to the log.
    /// </summary>
    public virtual void WriteSettingsToLog()
    {
        // Logs ExternalId and the sort settings but not EaConnectionString, so connection details
        // stay out of the log.
        _logger.Info("* Server Settings * ");

        _logger.Info($"ExternalId: {ExternalId}");
        _logger.Info($"PathToDiagramImages: {PathToDiagramImages}");
        _logger.Info($"DiagramFileExtension: {DiagramFileExtension}");
        _logger.Info($"{nameof(SortOptions)}: {SortOptions}");
        _logger.Info($"{nameof(SortOrderOfNonEaItems)}: {SortOrderOfNonEaItems}");
        // IsObsoleteItemsEnabled is abstract, so this line reports the derived type's value.
        _logger.Info($"{nameof(IsObsoleteItemsEnabled)}: {IsObsoleteItemsEnabled}");
        _logger.Info($"ObsoleteItemsName: {ObsoleteItemsName}");
        _logger.Info($"{nameof(MaxConcurrentTasks)}: {MaxConcurrentTasks}");
        _logger.Info($"{nameof(RateLimitPerMinute)}: {RateLimitPerMinute}");
        _logger.Info($"{nameof(RateLimitPerSecond)}: {RateLimitPerSecond}");
        _logger.Info($"{nameof(IgnoreCreatingPlaceholders)}: {IgnoreCreatingPlaceholders}");
        _logger.Info($"{nameof(ExportFullEaDbConnectionString)}: {ExportFullEaDbConnectionString}");
        _logger.Info($"{nameof(UseSuspectedFlagOnConnectors)}: {UseSuspectedFlagOnConnectors}");
        _logger.Info($"{nameof(UseDeletedFlagOnConnectors)}: {UseDeletedFlagOnConnectors}");
        _logger.Info($"{nameof(UseDeletedFlagOnItems)}: {UseDeletedFlagOnItems}");
    }
}
/// <summary>
/// Sets Readable and Writable from whether a getter or setter exists at all, whatever its access
/// level, so the deserializer can also set non-public setters.
/// </summary>
internal class AccessorContractResolver : DefaultContractResolver
{
    protected override JsonProperty CreateProperty(MemberInfo memberInfo, MemberSerialization memberSerialization)
    {
        JsonProperty property = base.CreateProperty(memberInfo, memberSerialization);
 
        if (memberInfo is PropertyInfo getter)
        {
            // GetMethod and SetMethod include non-public accessors; a property without a setter
            // stays read-only.
            property.Readable = getter.GetMethod != null;
            property.Writable = getter.SetMethod != null;
        }
 
        return property;
    }
}
