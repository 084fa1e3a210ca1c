// Stand-in for Xam.Plugins.Forms.ImageCircle's CircleImage (no registry here serves it): an Image;
// clipping it to a circle is a renderer's work and does not run here.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
    }
}
