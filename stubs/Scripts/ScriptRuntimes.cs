// Stand-in for Unity's Boo and UnityScript runtimes, which no registry serves: scripts import these
// namespaces and use nothing in them.
namespace Boo.Lang.Runtime
{
}

namespace UnityScript
{
}
