// Namespaces that HSPMgr.cs and LobbyManager.cs import and take no type from.
namespace common.db { }
namespace common.db.model { }
namespace common.dto.log { }
namespace common.util.net { }
namespace common.msg.game.c2s { }
namespace RenneRa.Replay { }
