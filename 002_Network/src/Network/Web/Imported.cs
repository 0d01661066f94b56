// Namespaces the web client's files import and take nothing from (a namespace needs a type to exist).
namespace Proto
{
	/// <summary>
	/// Each of these static classes is empty and used nowhere. Removing one breaks every file that
	/// imports its namespace.
	/// </summary>
	static class WebImports
	{
	}
}

namespace Proto.Serializer
{
	static class WebImports
	{
	}
}

namespace VBLocalText
{
	static class WebImports
	{
	}
}

namespace Protocol.Common
{
	static class WebImports
	{
	}
}

namespace protocol.common
{
	/// <summary>
	/// C# names are case-sensitive, so this is a different namespace from Protocol.Common and needs
	/// its own class.
	/// </summary>
	static class WebImports
	{
	}
}

namespace protocol.common.account
{
	static class WebImports
	{
	}
}

namespace protocol.common.error
{
	static class WebImports
	{
	}
}

namespace protocol.web
{
	static class WebImports
	{
	}
}

namespace protocol.web.json
{
	static class WebImports
	{
	}
}

namespace protocol.web.json.account
{
	static class WebImports
	{
	}
}

namespace protocol.web.json.error
{
	static class WebImports
	{
	}
}

namespace protocol.web.json.message
{
	static class WebImports
	{
	}
}

namespace protocol.web.json.stage
{
	static class WebImports
	{
	}
}

namespace common.game
{
	static class WebImports
	{
	}
}
