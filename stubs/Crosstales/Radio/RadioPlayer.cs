// Stand-in for Crosstales Radio's Crosstales.Radio.RadioPlayer (holds its station; plays nothing, there is no network).
using Crosstales.Radio.Model;
using UnityEngine;

namespace Crosstales.Radio
{
    public class RadioPlayer : MonoBehaviour
    {
        public RadioStation CurrentStation { get; set; }

        public bool IsEnabled { get; set; }

        public bool isAudioPlaying
        {
            get { return false; }
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
