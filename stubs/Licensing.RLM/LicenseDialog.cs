// Stand-in for the licence library's dialog (WPF, code only): it shows the licence state and raises an event for each
// licence the user applies. Only the members the project calls; it has no controls of its own.
using System;
using System.Windows;
using MelteBex.Components.Licensing.RLM;

namespace MelteBex.Components.Licensing.RLM.UI
{
    /// <summary>The licence dialog.</summary>
    public class LicenseDialog : Window
    {
        public LicenseDialog() => Title = "License";

        public event EventHandler DemoLicenseApplied;

        public event EventHandler<LicenseAppliedEventArgs> PlainTextLicenseApplied;

        public event EventHandler<LicenseAppliedEventArgs> FileLicenseApplied;

        public event EventHandler<LicenseAppliedEventArgs> FloatingLicenseApplied;

        public event EventHandler<LicenseAppliedEventArgs> TestFloatingConnection;

        public event EventHandler ToggleRoaming;

        /// <summary>What the dialog shows.</summary>
        public LicenseViewInfo LicenseInfo { get; } = new();
    }

    /// <summary>The licence state the dialog shows.</summary>
    public class LicenseViewInfo
    {
        /// <summary>The dialog's main tabs.</summary>
        public enum MainTab
        {
            LicenseInfo,
            ApplyLicense,
        }

        public bool IsRoaming { get; set; }

        public string ProductName { get; set; }

        public string Type { get; set; }

        public string ValidUntil { get; set; }

        public MainTab SelectedMainTab { get; set; }

        public int SelectedLicenseTab { get; set; }

        public void UpdateLicenseInfo(LicenseResponse response) => Type = response.LicenseType;
    }
}
