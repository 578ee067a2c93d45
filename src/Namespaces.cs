// Namespaces that GlobalSetup.cs and The.cs import; nothing of this program lives in them.
namespace ECS {}
namespace Shady {}
namespace MNet {}
