/*
 * Serves XML entities from resources embedded in the assembly that defines this resolver. The
 * resource is chosen by an exact match of the requested URI's original text in a
 * string-to-resource-name map. A URI that is not in the map, or whose resource is missing, falls
 * back to the standard XmlUrlResolver lookup.
 */
using System.Collections.Generic;
using System.Xml;

internal sealed class EmbeddedResourceResolver : XmlUrlResolver
{
    private Dictionary<string, string> resourceMap = new Dictionary<string, string>();

    public EmbeddedResourceResolver() : base() { }
    public EmbeddedResourceResolver(string uri, string resourceName)
    {
        resourceMap[uri] = resourceName;
    }

    public EmbeddedResourceResolver(Dictionary<string, string> map)
    {
        // Copies the given map, so later changes to the caller's dictionary do not reach this
        // resolver; SetResourceMap, by contrast, keeps the reference it is given.
        resourceMap = new Dictionary<string, string>(map);
    }

    public Dictionary<string, string> GetResourceMap() { return resourceMap; }
    public void SetResourceMap(Dictionary<string, string> value) { resourceMap = value; }

    public override object GetEntity(System.Uri absoluteUri, string role, System.Type ofObjectToReturn)
    {
        if (GetResourceMap().ContainsKey(absoluteUri.OriginalString))
        {
            string resourceName = GetResourceMap()[absoluteUri.OriginalString];
            System.IO.Stream stream = GetType().Assembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                return stream;
            }
        }
        return base.GetEntity(absoluteUri, role, ofObjectToReturn);
    }
}
