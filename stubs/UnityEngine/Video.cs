// Stand-in for the Unity engine (UnityEngine.Video): VideoPlayer, without decoding.
using System;

namespace UnityEngine.Video
{
    // A url prepares when it names a file of the stand-in download bucket (see WWW); the output
    // texture is then a blank placeholder.
    public class VideoPlayer : Behaviour
    {
        string m_Url;
        [NonSerialized] Texture2D output;
        [NonSerialized] bool playing;

        public string url
        {
            get => m_Url;
            set { m_Url = value; output = null; playing = false; }
        }

        public bool isPrepared => output != null;
        public Texture texture => output;
        public bool isPlaying => playing;

        public void Prepare()
        {
            if (output == null && WWW.BucketFile(url) != null) output = new Texture2D(0, 0);
        }

        public void Play()
        {
            Prepare();
            playing = isPrepared;
        }

        public void Pause() { playing = false; }
    }
}
