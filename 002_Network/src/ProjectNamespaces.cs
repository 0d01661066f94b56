// Project namespaces that the in-game windows, the ranking and end-game files import and take no type from.
namespace common.mode.game { }
namespace common.flow { }
namespace common.mineplex { }
namespace CommonLogic { }
namespace Util.Animation { }
namespace Point { }
namespace Base.Global { }
namespace ScriptableObjectClass.task { }
namespace SPFefects { }
namespace DataSerialization { }
