// Stand-in for Unity's social platform namespaces: Game.cs imports them and uses nothing in them, so
// one empty type each only makes the namespace exist.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}
