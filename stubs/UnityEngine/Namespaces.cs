// Stands in for Unity namespaces that the project imports but takes nothing from (a namespace needs a type to exist).
namespace UnityEngine.UI.Extensions
{
	static class Marker
	{
	}
}

namespace UnityEngine.Rendering
{
	static class Marker
	{
	}
}

namespace UnityEditor
{
	static class Marker
	{
	}
}
