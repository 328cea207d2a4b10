/*
 * Process-wide static holder for a stored string, a licensed flag and a License object, each with
 * a plain getter and setter and no checks.
 */
using System.ComponentModel;

internal sealed class LicenseStore
{
    public LicenseStore()
    {
    }

    private static string storedValue = StringLookup.GetString(-1911969848);
    /// <summary>
    /// Starts false, and the license starts null, until a caller sets them; nothing here keeps the
    /// flag and the License object consistent.
    /// </summary>
    private static bool isLicensed = false;
    private static License license = null;

    public static string GetStoredValue()
    {
        return storedValue;
    }

    public static void SetStoredValue(string value)
    {
        storedValue = value;
    }

    public static bool GetIsLicensed()
    {
        return isLicensed;
    }

    public static void SetIsLicensed(bool value)
    {
        isLicensed = value;
    }

    public static License GetLicense()
    {
        return license;
    }

    public static void SetLicense(License value)
    {
        license = value;
    }
}
