// Stands in for the UnityEngine.Networking, UnityEngine.Rendering and UnityEngine.SocialPlatforms namespaces, which game files import without using a member (one plain enum each keeps the namespace present).
namespace UnityEngine.Networking
{
    public enum NetworkError { Ok, WrongHost, WrongConnection, WrongChannel, NoResources, BadMessage, Timeout, MessageToLong, WrongOperation, VersionMismatch, CRCMismatch, DNSFailure, UsageError }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }
}
