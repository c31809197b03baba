// Stand-in for Unity's post-processing stack v1 (UnityEngine.PostProcessing): the behaviour holds its profile; no effect is applied.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject
    {
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
