/*
 * Groups a WPF MediaPlayer with its CancellationTokenSource and a looping flag, so the three can
 * be stored and passed as one object.
 */
using System.Threading;
using System.Windows.Media;

namespace TormeLia
{
    public class MediaPlayerWrapper
    {
        public MediaPlayer mediaPlayer;
        public CancellationTokenSource mpToken;
        public bool looping;

        public MediaPlayerWrapper(MediaPlayer mediaPlayer, CancellationTokenSource mpToken, bool looping)
        {
            this.mediaPlayer = mediaPlayer;
            this.mpToken = mpToken;
            this.looping = looping;
        }
    }
}
