using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed class ClientResources
{
    // Fields
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    // Methods
    internal ClientResources()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
        {
            ResourceManager manager = new ResourceManager(StringLookup.GetString(-1911951389), typeof(ClientResources).Assembly);
            resourceMan = manager;
        }
        return resourceMan;
    }

    internal static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    internal static void SetCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }
}
