// Stands in for Unity's WWW: fetches http, https and file urls in the background.
using System.Text;
using StbImageSharp;

namespace UnityEngine;

public class WWW : CustomYieldInstruction
{
    private static readonly HttpClient client = new HttpClient();
    private readonly Task fetch;
    private byte[] bytes;

    public WWW(string url)
    {
        fetch = Task.Run(async () =>
        {
            try
            {
                Uri uri = new Uri(url);
                bytes = uri.IsFile ? await File.ReadAllBytesAsync(uri.LocalPath) : await client.GetByteArrayAsync(uri);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        });
    }

    public bool isDone => fetch.IsCompleted;
    public string error { get; private set; }
    public string text => Encoding.UTF8.GetString(bytes);

    /// <summary>
    /// This texture carries only the decoded width and height and no pixels, unlike Unity's, which
    /// holds the image.
    /// </summary>
    public Texture2D texture
    {
        get
        {
            ImageResult image = ImageResult.FromMemory(bytes);
            return new Texture2D(image.Width, image.Height);
        }
    }

    public override bool keepWaiting => !isDone;
}
