// Stand-in for ImageCircle.Forms.Plugin (not served by this registry): without a renderer to clip
// it round, the circle image is a plain image.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
    }
}
