// Stands in for Photon PUN (Photon.Pun, Photon.Realtime): imported by two hero files, nothing of them used; a placeholder type makes each namespace exist.
namespace Photon.Pun
{
    internal static class PunPlaceholder
    {
    }
}

namespace Photon.Realtime
{
    internal static class RealtimePlaceholder
    {
    }
}
