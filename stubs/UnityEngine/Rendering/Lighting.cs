// Stand-in for Unity's UnityEngine.Light, ReflectionProbe and LightProbeProxyVolume (they hold what is set; nothing is lit).
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class ReflectionProbe : Behaviour
    {
        private static int s_nextRenderId;

        // Nothing is baked; each call hands back a new render id, as Unity does.
        public int RenderProbe()
        {
            return ++s_nextRenderId;
        }
    }

    public sealed class LightProbeProxyVolume : Behaviour
    {
    }
}
