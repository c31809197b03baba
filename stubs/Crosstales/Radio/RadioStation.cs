// Stand-in for Crosstales Radio's Crosstales.Radio.Model.RadioStation and Crosstales.Radio.Model.Enum.AudioFormat.
using Crosstales.Radio.Model.Enum;

namespace Crosstales.Radio.Model
{
    public class RadioStation
    {
        public RadioStation(string name, string url, AudioFormat format, int bufferSize = 48)
        {
            Name = name;
            Url = url;
            Format = format;
            BufferSize = bufferSize;
        }

        public string Name { get; set; }

        public string Url { get; set; }

        public AudioFormat Format { get; set; }

        public int BufferSize { get; set; }
    }
}

namespace Crosstales.Radio.Model.Enum
{
    public enum AudioFormat
    {
        MP3,
        OGG
    }
}
