// Stand-in for the UnityEngine.UI namespace (engine absent): two scripts import it but use none of its types, so the
// namespace only has to exist.
namespace UnityEngine.UI
{
	internal static class NamespaceMarker { }
}
