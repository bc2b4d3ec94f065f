namespace AlraNex.Connect.Common.Addin.Licensing;

/// <summary>Definition of LicensingConstants that contain version information</summary>
public static class LicensingConstants
{
    /// <summary>Constant for demo version</summary>
    public const string PRODUCT_VERSION_DEMO = "3.0";

    /// <summary>Constant to set product version</summary>
    public static readonly string PRODUCT_VERSION = "2026.11";

    /// <summary>Constant to set max demo days</summary>
    public const int MAX_DAYS_DEMO = 30;
}
