// Stand-in for Windows Media Player's COM wrapper (WMPLib): plays the WAV file at URL through
// System.Media.SoundPlayer.
using System.Media;

namespace WMPLib
{
    public interface IWMPControls
    {
        void play();
    }

    public interface WindowsMediaPlayer
    {
        string URL { get; set; }
        IWMPControls controls { get; }
    }

    public class WindowsMediaPlayerClass : WindowsMediaPlayer, IWMPControls
    {
        public string URL { get; set; }
        public IWMPControls controls { get { return this; } }

        public void play()
        {
            using (SoundPlayer player = new SoundPlayer(URL))
                player.Play();
        }
    }
}
