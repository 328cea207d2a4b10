/*
 * Builds display strings from one fixed text and one looked-up format string, removing every " - "
 * separator from both. The value stored in LicenseStore fills the format string and also picks a
 * platform code.
 */
using System;
using System.Text;

static internal class BuildInfo
{
    static private String msInfo = "File : CALib.cs - Campus Module v2.70.0.0439 - Fri Oct 26 2012 - fenvotra";

    static private String msBuilt = StringLookup.GetString(-1911970870);

    static public String GetPlatformName()
    {
        return msInfo.Replace(" - ", string.Empty);
    }

    static public string GetFormattedName()
    {
        return string.Format( msBuilt, LicenseStore.GetStoredValue()).Replace(" - ", string.Empty);
    }

    static public string GetPlatformCode()
    {
        if (string.Equals(LicenseStore.GetStoredValue(), "NWS", System.StringComparison.CurrentCultureIgnoreCase))
        {
            return "TransmutePlus";
        }

        if (string.Equals(LicenseStore.GetStoredValue(), "MHG", System.StringComparison.CurrentCultureIgnoreCase))
        {
            return "WebVI";
        }

        // Any stored value other than the two codes, compared ignoring case, gives null.
        return null;
   }
}
