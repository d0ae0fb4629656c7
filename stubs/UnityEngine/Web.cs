// The engine stand-in: a plain replacement of the Unity engine for running the scripts off-device.
// Downloads (WWW, WWWForm) and assets that hold data (Texture, Texture2D, Sprite, TextAsset, AudioClip).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    // Reads file:// URLs and sends HTTP GET (or POST with a form) on a background task.
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool finished;
        volatile float fraction;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Task.Run(() => Fetch(form));
        }

        public string url { get; }
        public bool isDone => finished;
        public float progress => finished ? 1f : fraction;
        public byte[] bytes => finished ? data : new byte[0];
        public string text => finished ? Encoding.UTF8.GetString(StripBom(data)) : "";
        public string error => finished ? failure : null;
        public Texture2D texture
        {
            get
            {
                if (!finished || failure != null) return null;
                var t = new Texture2D(0, 0);
                t.LoadImage(data);
                return t;
            }
        }

        public void Dispose() => cancel.Cancel();

        async Task Fetch(WWWForm form)
        {
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else failure = "Couldn't open file " + path;
                }
                else if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
                {
                    var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                    using (var response = await http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                    {
                        long? total = response.Content.Headers.ContentLength;
                        using (var stream = await response.Content.ReadAsStreamAsync(cancel.Token))
                        using (var buffer = new MemoryStream())
                        {
                            var chunk = new byte[81920];
                            int n;
                            while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, cancel.Token)) > 0)
                            {
                                buffer.Write(chunk, 0, n);
                                if (total > 0) fraction = Math.Min(0.99f, (float)buffer.Length / total.Value);
                            }
                            data = buffer.ToArray();
                        }
                        if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                else failure = "Unsupported URL: " + url;
            }
            catch (Exception ex)
            {
                failure = ex.Message;
            }
            finished = true;
        }

        static byte[] StripBom(byte[] b) =>
            b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? b.AsSpan(3).ToArray() : b;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Keeps the image bytes; the size is read from a PNG or JPEG header when there is one.
    public sealed class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        byte[] data = new byte[0];
        /// <summary>
        /// Gives back the file bytes exactly as loaded, whereas Unity returns the decoded pixel
        /// data.
        /// </summary>
        public byte[] GetRawTextureData() => data;

        public bool LoadImage(byte[] bytes)
        {
            data = bytes ?? new byte[0];
            if (ReadSize(data, out int w, out int h)) { width = w; height = h; return true; }
            return false;
        }

        static bool ReadSize(byte[] b, out int w, out int h)
        {
            w = h = 0;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return true;
            }
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    byte marker = b[i + 1];
                    if (marker == 0xFF) { i++; continue; }
                    int len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (b[i + 5] << 8) | b[i + 6];
                        w = (b[i + 7] << 8) | b[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] data) { bytes = data; }

        public byte[] bytes { get; }
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
    }
}
