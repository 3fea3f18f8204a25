// Stand-in for the Unity engine (UnityEngine): WWW, reading the stand-in download bucket under env PROMO_ROOT; nothing leaves the machine.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    // http(s)://HOST/PATH?QUERY reads the file PATH under PROMO_ROOT, whatever the host. The
    // download is over on the next frame: failed, with no bytes, without PROMO_ROOT or the file.
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url)
        {
            string file = BucketFile(url);
            if (file != null) bytes = File.ReadAllBytes(file);
        }

        readonly int frame = Engine.frame;
        public override bool keepWaiting => Engine.frame == frame;
        public byte[] bytes { get; } = Array.Empty<byte>();
        public int bytesDownloaded => bytes.Length;
        public string text => Encoding.UTF8.GetString(bytes);

        // Data that is no PNG gives Unity's 8 x 8 stand-in image.
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }

        internal static string BucketFile(string url)
        {
            string root = Environment.GetEnvironmentVariable("PROMO_ROOT");
            Match m = Regex.Match(url ?? "", "^https?://[^/?#]*/([^?#]*)", RegexOptions.IgnoreCase);
            if (string.IsNullOrEmpty(root) || !m.Success) return null;
            string file = Path.Combine(root, Uri.UnescapeDataString(m.Groups[1].Value));
            return File.Exists(file) ? file : null;
        }
    }
}
