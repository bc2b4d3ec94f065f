// Stand-in for the licence library's controller (an RLM licence server client, which cannot be had here). It ALWAYS
// REFUSES: every check, licence file, key, floating licence, demo, roaming request or return and connection test fails
// with a plain error message. No key, file or setting lets a licence pass. Only the members the project calls.
using System;
using Microsoft.Extensions.Logging;

namespace MelteBex.Components.Licensing.RLM
{
    /// <summary>Where the licence files and the licence log are kept.</summary>
    public class LicenseControllerSettings
    {
        public string LicensePath { get; set; }

        public string LogFilePathRLM { get; set; }
    }

    /// <summary>Result of a licence check.</summary>
    public class LicenseResponse
    {
        public bool IsLicenseValid { get; set; }

        public string LastErrorMessage { get; set; }

        public string LicenseType { get; set; }

        public bool IsRequestOfflineAvailable { get; set; }

        public bool IsReturnOfflineAvailable { get; set; }
    }

    /// <summary>Result of applying a licence file or key.</summary>
    public class StatusMessage
    {
        public bool Success { get; set; }

        public string Message { get; set; }
    }

    /// <summary>Result of applying a floating licence.</summary>
    public class FloatingLicenseResponse
    {
        public bool IsValid { get; set; }

        public StatusMessage InternalStatus { get; set; }
    }

    /// <summary>The licence data the user entered in the dialog: a file path, a key or a floating server.</summary>
    public class LicenseAppliedEventArgs : EventArgs
    {
        public LicenseAppliedEventArgs(string licenseData) => LicenseData = licenseData;

        public string LicenseData { get; }
    }

    /// <summary>Checks and applies licences; here every one is refused.</summary>
    public class LicenseController
    {
        private const string Refused = "No license server is available: the license could not be validated.";

        private readonly ILogger _logger;

        public LicenseController(LicenseControllerSettings settings, ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory?.CreateLogger<LicenseController>();
            LicenseResponse = Refuse(nameof(CheckLicense));
        }

        /// <summary>The response of the last check.</summary>
        public LicenseResponse LicenseResponse { get; private set; }

        public LicenseResponse CheckLicense() => LicenseResponse = Refuse(nameof(CheckLicense));

        public LicenseResponse StartDemo() => Refuse(nameof(StartDemo));

        public LicenseResponse RequestOfflineFloating() => Refuse(nameof(RequestOfflineFloating));

        public LicenseResponse ReturnOfflineFloating() => Refuse(nameof(ReturnOfflineFloating));

        public bool TestConnection(string licenseData) => Refuse(nameof(TestConnection)).IsLicenseValid;

        public StatusMessage ApplyLicenseFile(string licenseData) => Status(nameof(ApplyLicenseFile));

        public StatusMessage ApplyLicenseKey(string licenseData) => Status(nameof(ApplyLicenseKey));

        public FloatingLicenseResponse ApplyFloatingLicense(string licenseData) =>
            new() { IsValid = false, InternalStatus = Status(nameof(ApplyFloatingLicense)) };

        private StatusMessage Status(string action) => new() { Success = false, Message = Refuse(action).LastErrorMessage };

        private LicenseResponse Refuse(string action)
        {
            _logger?.LogWarning("{Action}: {Message}", action, Refused);
            return new LicenseResponse { IsLicenseValid = false, LastErrorMessage = Refused };
        }
    }
}
