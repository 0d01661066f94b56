// Namespaces of the protocol that the client imports but takes no type from (WebHandler.cs, the end-game,
// friend and world tour windows, LobbyManager).
namespace protocol.common.account { }
namespace protocol.common.error { }
namespace protocol.web.json.account { }
namespace protocol.web.json.error { }
namespace protocol.web.json.message { }
namespace protocol.web.json.stage { }
namespace protocol.w_c { }
namespace protocol.Battle { }
namespace protocol.Data.Web { }
namespace protocol.Game { }
namespace protocol.Net { }
namespace protocol.Target { }
namespace protocol.Web { }
namespace Proto.Serializer { }
namespace Protocol.Common { }
namespace common.protocol.m2g { }

// The serializer class is common.protocol.protocol_serializer; GameHandler.cs names it through an alias.
namespace protocol_serializer { }
