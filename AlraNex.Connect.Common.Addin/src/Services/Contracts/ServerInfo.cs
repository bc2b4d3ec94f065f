/*
 * Base record describing a server the add-in connects to. Its constructor parses the reported and
 * minimum server versions and, if the server is valid, asks the derived type whether that version
 * is supported; if not, it replaces the server message. The public constructor chains to it and
 * then sets the help-link and server-setting properties.
 */
using AlraNex.Connect.Common.Addin.Settings;

using System;
using System.Reflection;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

public abstract record ServerInfo : IServerInfo
{
    /// <summary>
    /// Major.minor version of the assembly containing this code, for example 3.2, which is then
    /// parsed into _currentAddinVersion.
    /// </summary>
    protected readonly string _addinVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(2);
	protected Version? _currentAddinVersion;
	protected Version? _serverMinVersion;
	protected ServerVersion _serverVersion;
	private readonly bool _isSupportedVersion;

	protected ServerInfo(string requiredMinServerVersion, string? serverVersion,
			   bool isValid, string? serverMessage)
    {
        // Null or empty text gives a version with no number; any other text must parse as a
        // Version, or the constructor throws.
        if (string.IsNullOrEmpty(serverVersion))
        {
            _serverVersion = new ServerVersion(null, "");
        }
        else
        {
            _serverVersion = new ServerVersion(new Version(serverVersion), "");
        }
        _currentAddinVersion = new Version(_addinVersion);
		_serverMinVersion = new Version(requiredMinServerVersion);
		ServerMessage = serverMessage;
		IsValid = isValid;
		// For an invalid server the check is skipped, so IsSupportedVersion stays false and the
		// given message is kept.
		if (IsValid)
		{
			// This runs during base construction, before any derived constructor body, so the
			// override can rely only on state set up to this point.
			_isSupportedVersion = IsServerVersionSupported();
			if (!IsSupportedVersion)
			{
				ServerMessage = "This server version '" + ServerVersion.ToUsableString() + "' is not supported.";
			}
		}
    }

    public ServerInfo(string? serverVersion, string requiredMinServerVersion, bool isValid, string? serverMessage, bool showHelpPageLink, string helpPageUri, bool overrideServerVersion, ServerSetting? serverSetting) : this(requiredMinServerVersion, serverVersion, isValid, serverMessage)
    {
		ShowHelpPageLink = showHelpPageLink;
		HelpPageUri = helpPageUri;
		UseOverridenVersion = overrideServerVersion;
        Server = serverSetting;
    }

    public bool IsSupportedVersion => _isSupportedVersion;

    public bool UseOverridenVersion { init; get; }

    public bool IsValid { init; get; }

    public string? ServerMessage { protected set; get; }

    public ServerVersion ServerVersion => _serverVersion;

    public bool ShowHelpPageLink { init; get; }

    public string? HelpPageUri { init; get; }

    public ServerSetting? Server { init; get; }

    protected abstract bool IsServerVersionSupported();
}
