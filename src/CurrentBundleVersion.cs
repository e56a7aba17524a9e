/*
 * Holds the product name, bundle identifier, version string and version code as fixed static
 * read-only values.
 */
using UnityEngine;

public static class CurrentBundleVersion
{    
    public static readonly string productName = "ghosthunterpaid";
    public static readonly string bundleIdentifier = "com.wellelor.ghosthunterpaid";
    public static readonly string bundleVersion = "1.2.3";
    public static readonly string bundleVersionCode = "23";
}
