/*
 * Checks that a LicenseController built with a license path and a null second argument turns down
 * every request: checks, demo and offline floating calls report invalid licenses, applying a file
 * or key fails, and the connection test returns false.
 */
using MelteBex.Components.Licensing.RLM;
using Xunit;

namespace AlraNex.Connect.Tests;

public class LicensingTests
{
    [Fact]
    public void LicenseServerStandInRefusesEveryLicense()
    {
        var controller = new LicenseController(new LicenseControllerSettings { LicensePath = "Licenses" }, null);

        Assert.All(new[] { controller.CheckLicense(), controller.StartDemo(), controller.RequestOfflineFloating(), controller.ReturnOfflineFloating() },
                   response => Assert.False(response.IsLicenseValid));
        Assert.False(controller.ApplyLicenseFile("Licenses/demo.lic").Success);
        Assert.False(controller.ApplyLicenseKey("LICENSE KEY").Success);
        Assert.False(controller.ApplyFloatingLicense("5053@licenseserver").IsValid);
        Assert.False(controller.TestConnection("5053@licenseserver"));
    }
}
