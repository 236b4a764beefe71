// Stand-in for the GameJolt asset's namespaces, which the game imports and does not call.
namespace GameJolt.API
{
}

namespace GameJolt.API.Objects
{
}

namespace GameJolt.UI.Objects
{
}
