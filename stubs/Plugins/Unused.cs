// Stands in for the namespaces of outside libraries the code imports and never uses (HOTween, DOTween, Spine, Soomla, Integration, Multimedia).
namespace Holoville.HOTween
{
	internal static class Imported
	{
	}
}

namespace Holoville.HOTween.Plugins
{
	internal static class Imported
	{
	}
}

namespace Holoville.HOTween.Tools
{
	internal static class Imported
	{
	}
}

namespace DG.Tweening
{
	internal static class Imported
	{
	}
}

namespace Spine
{
	internal static class Imported
	{
	}
}

namespace Spine.Unity
{
	internal static class Imported
	{
	}
}

namespace Soomla.Store
{
	internal static class Imported
	{
	}
}

namespace Integration
{
	internal static class Imported
	{
	}
}

namespace Multimedia
{
	internal static class Imported
	{
	}
}
