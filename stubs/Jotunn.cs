// Stand-in for the Jotunn library, not the library itself: only what the plug-in names. The
// server version check that NetworkCompatibility asks for is not made here.
using System;

namespace Jotunn
{
    public class Main
    {
        public const string ModGuid = "com.jotunn.jotunn";
    }
}

namespace Jotunn.Utils
{
    public enum CompatibilityLevel
    {
        VersionCheckOnly,
    }

    public enum VersionStrictness
    {
        Minor,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class NetworkCompatibilityAttribute : Attribute
    {
        public NetworkCompatibilityAttribute(CompatibilityLevel level, VersionStrictness strictness)
        {
        }
    }
}

/// <summary>Read by the configuration manager; an admin only entry is taken from the server.</summary>
public class ConfigurationManagerAttributes
{
    public bool? IsAdminOnly;
}
