/*
 * Asks an update endpoint whether a newer connector build exists and caches the answer for each
 * instance. The static constructor fixes values for the whole process that are sent with every
 * request: the start time, a short random id and the installed version. CheckAsync returns the
 * cached response or calls GetUpdateResponse. That method picks the URL, sends a GET with those
 * values as query parameters, and passes the body stream to ReadUpdateInfo for XML deserialization
 * and version comparison.
 */
using Flurl;
using Flurl.Http;

using AlraNex.Connect.Common.Addin.Update;

using NLog;

using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace AlraNex.Connect.Common.Addin.Services;

public class UpdateCheckService
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    private static readonly XmlSerializer Serializer;
    private static readonly string Seed;
    private static readonly DateTime StartedTime;
    private static readonly Version Version;
    private readonly string _productName;
    private readonly UpdateConfiguration _updateConfiguration;
    /// <summary>
    /// Null until the first check completes; every later CheckAsync call returns it.
    /// </summary>
    private UpdateResponse _updateResponse;

#pragma warning disable CA1416 // This call site is reachable on all platforms. 'ConnectorVersion.Detailed' is unsupported on: 'ios', 'maccatalyst', 'tvos'
    static UpdateCheckService()
    {
        StartedTime = DateTime.Now;
        // The "N" format gives 32 hex digits with no hyphens; the first 10 act as an id for this
        // process.
        Seed = Guid.NewGuid().ToString("N")[..10];
        Serializer = new XmlSerializer(typeof(AvailableUpdateResponse));
        try
        {
            Version = ConnectorVersion.Detailed;
            var semVersion = ConnectorVersion.GetSemanticVersion();
            Logger.Info($"Updatecheck SemVer: {semVersion}");
        }
        catch (Exception e)
        {
            Logger.Error(e, "Could not determine current version, using 1.0.0 instead.");
            // The fallback keeps Version non-null, so requests and comparisons still work when
            // version detection throws.
            Version = new Version(1, 0, 0);
        }
    }
#pragma warning restore CA1416 // This call site is reachable on all platforms. 'ConnectorVersion.Detailed' is unsupported on: 'ios', 'maccatalyst', 'tvos'

    public UpdateCheckService(string productName)
    {
        _productName = productName;
        _updateConfiguration = new UpdateConfiguration(productName);
    }

    public async Task<UpdateResponse> CheckAsync()
    {
        try
        {
            // GetUpdateResponse catches its own errors and returns an empty UpdateResponse, which
            // is cached too, so this instance does not retry after a failure.
            if (_updateResponse is not null)
            {
                return _updateResponse;
            }

            _updateResponse = await GetUpdateResponse().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error getting update info.");
        }

        return _updateResponse;
    }

    /// <summary>
    /// Chooses the release or internal feed from the update configuration, depending on how the
    /// connector build is classified.
    /// </summary>
    public string UpdateUrl => ConnectorVersion.IsMasterOrRelease ? _updateConfiguration.Url.MasterOrRelease : _updateConfiguration.Url.Internal;

    private async Task<UpdateResponse> GetUpdateResponse()
    {
        try
        {
            Logger.Info("Updatecheck Url: " + UpdateUrl);
            // Time since the type was first used, sent as whole minutes: 90.7 minutes becomes 90.
            var duration = DateTime.Now - StartedTime;
            // Query parameters with a null value are dropped rather than sent empty.
            var updateInfoResult = await UpdateUrl!
                .SetQueryParam("Version", Version.ToString(), NullValueHandling.Remove)
                .SetQueryParam("Id", Seed, NullValueHandling.Remove)
                .SetQueryParam("Duration", Math.Floor(duration.TotalMinutes), NullValueHandling.Remove)
                .WithHeader("User-Agent", "AlraNex.Connect." + _productName + ".UpdateCheck")
                .WithHeader("Cache-Control", "no-cache")
                .GetStreamAsync(HttpCompletionOption.ResponseHeadersRead, CancellationToken.None)
            .ConfigureAwait(false);

            UpdateResponse result;
            // The request completes once the headers arrive, so the body is read here during
            // deserialization; disposing the stream afterwards ends the response.
            using (var updateInfoStream = updateInfoResult)
            {
                result = ReadUpdateInfo(updateInfoStream);
            }
            Logger.Info($"Updatecheck for installed version: {result.InstalledVersion}");
            Logger.Info($"Update available: {result.UpdateAvailable}");
            Logger.Info($"Available version: {result.AvailableVersion}");
            Logger.Info("Releasenotes Url: " + result.ReleaseNotesUrl);
            Logger.Info("Download Url: " + result.Url);
            return result;
        }
        catch (Exception ex)
        {
            // Failures are logged only at Debug level and become a response with default values.
            Logger.Debug(ex, "Error while checking for update");

            return new UpdateResponse();
        }
    }

    private static UpdateResponse ReadUpdateInfo(Stream availableUpdateInfo)
    {
        var updateResponse = new UpdateResponse();
        var info = (AvailableUpdateResponse)Serializer.Deserialize(availableUpdateInfo)!;
        updateResponse.ReleaseNotesUrl = info.Changelog;
        updateResponse.AvailableVersion = info.AvailableVersion;
        updateResponse.InstalledVersion = Version;
        // Compares the advertised version with the installed one: 2.1.0 against 2.0.5 gives true,
        // and equal versions give false.
        updateResponse.UpdateAvailable = info.AvailableVersion > Version;
        updateResponse.Url = info.Url;
        return updateResponse;
    }
}
