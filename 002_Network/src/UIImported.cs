// Namespaces the lobby windows and the client's lobby state import and take nothing from (a namespace needs a type to exist).
namespace RenneRa.Data
{
	/// <summary>
	/// Each empty class gives its namespace a type. A using directive for a namespace with no type
	/// in it fails to compile. The classes are internal and hold nothing, so each one only keeps
	/// its namespace in existence.
	/// </summary>
	static class WindowImports
	{
	}
}

namespace RenneRa.UI
{
	static class WindowImports
	{
	}
}

namespace RenneRa.Manager
{
	static class WindowImports
	{
	}
}

namespace RenneRa.Resource
{
	static class WindowImports
	{
	}
}

namespace RenneRa.ClientDefine
{
	static class WindowImports
	{
	}
}

namespace UI
{
	static class WindowImports
	{
	}
}

namespace MemberShip
{
	static class WindowImports
	{
	}
}

namespace Menu
{
	static class WindowImports
	{
	}
}

namespace Sound
{
	static class WindowImports
	{
	}
}

namespace Localize
{
	static class WindowImports
	{
	}
}

namespace Common
{
	static class WindowImports
	{
	}
}

namespace saveData
{
	static class WindowImports
	{
	}
}

namespace common.domain
{
	static class WindowImports
	{
	}
}

namespace common.net.endpoint
{
	static class WindowImports
	{
	}
}

namespace common.progress
{
	static class WindowImports
	{
	}
}

namespace common.progressuifx
{
	static class WindowImports
	{
	}
}

namespace common.api
{
	static class WindowImports
	{
	}
}

namespace common.param
{
	static class WindowImports
	{
	}
}

namespace common.define
{
	static class WindowImports
	{
	}
}

namespace common.dto.group.character
{
	static class WindowImports
	{
	}
}

namespace SaveDB
{
	static class WindowImports
	{
	}
}

namespace UI.Title.Loading
{
	static class WindowImports
	{
	}
}

namespace GlobalSystemMessageFuctionHelper
{
	static class WindowImports
	{
	}
}

namespace common.dto.web.definition
{
	static class WindowImports
	{
	}
}

namespace common.net.errorhandle
{
	static class WindowImports
	{
	}
}

namespace RenneRa.NGUI
{
	static class WindowImports
	{
	}
}

namespace Network.Game.Message
{
	static class WindowImports
	{
	}
}

namespace Network.Game.Client
{
	static class WindowImports
	{
	}
}

namespace Network.Game.Protocol.Feature
{
	static class WindowImports
	{
	}
}

namespace Singleton.Manager
{
	static class WindowImports
	{
	}
}

namespace related_sts.web
{
	static class WindowImports
	{
	}
}

namespace common.util.ext
{
	static class WindowImports
	{
	}
}
