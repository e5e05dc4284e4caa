// Stand-in for the Master Audio plug-in's namespace: TrailController imports it and uses nothing in it,
// so one empty type only makes the namespace exist.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
    }
}
