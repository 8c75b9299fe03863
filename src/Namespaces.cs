// Written for this project: the in-house namespaces that files import and nothing else declares.
namespace Heluo.Data { }
namespace Heluo.UI { }
namespace Heluo.Flow { }
namespace Heluo.Utility { }
namespace Framework.Utility { }
namespace Event_Util_Namespace { }
namespace AvatarSkillDataInfo { }
namespace Table { }
namespace Skill { }
namespace SGE { }
namespace ProtoCg { }
namespace Net { }
