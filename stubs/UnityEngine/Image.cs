// Stands in for Unity's UnityEngine.UI.Image.
namespace UnityEngine.UI;

public class Image
{
    public Color color;
    public Sprite sprite;
}
