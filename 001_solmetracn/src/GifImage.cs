/*
 * An Image that turns on animation playback as soon as it is constructed.
 */
using System.Xml.Serialization;

namespace solmetra.cn;

public class GifImage : Microsoft.Maui.Controls.Image
{
    public GifImage():base()
    {
        this.IsAnimationPlaying = true;
    }
}
