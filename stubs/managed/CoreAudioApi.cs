// Stand-in for the CoreAudioApi wrapper of Windows' audio endpoints: the default speaker's master
// level is "speaker=" in STUBS_STATE/volume; OnVolumeNotification fires whenever the stored level
// changes, in this process or another.
using System;
using System.Threading;
using Stubs;

namespace CoreAudioApi
{
    public enum EDataFlow { eRender, eCapture, eAll }
    public enum ERole { eConsole, eMultimedia, eCommunications }

    public class AudioVolumeNotificationData
    {
        public AudioVolumeNotificationData(float masterVolume) { MasterVolume = masterVolume; }
        public float MasterVolume { get; private set; }
    }

    public delegate void AudioEndpointVolumeNotificationDelegate(AudioVolumeNotificationData data);

    public class AudioEndpointVolume
    {
        const string File = "volume", Key = "speaker";
        AudioEndpointVolumeNotificationDelegate notify;
        Timer watch;
        float seen;

        public float MasterVolumeLevelScalar
        {
            get { return StubState.GetFloat(File, Key, 1f); }
            set { StubState.SetFloat(File, Key, Math.Max(0f, Math.Min(1f, value))); }
        }

        public event AudioEndpointVolumeNotificationDelegate OnVolumeNotification
        {
            add
            {
                notify += value;
                if (watch == null)
                {
                    seen = MasterVolumeLevelScalar;
                    watch = new Timer(Poll, null, 100, 100);
                }
            }
            remove { notify -= value; }
        }

        void Poll(object state)
        {
            float now = MasterVolumeLevelScalar;
            if (now == seen) return;
            seen = now;
            AudioEndpointVolumeNotificationDelegate handler = notify;
            if (handler != null) handler(new AudioVolumeNotificationData(now));
        }
    }

    public class MMDevice
    {
        readonly AudioEndpointVolume volume = new AudioEndpointVolume();
        public AudioEndpointVolume AudioEndpointVolume { get { return volume; } }
    }

    public class MMDeviceEnumerator
    {
        /// <summary>
        /// dataFlow and role are ignored here: each call gives a new device over the same stored
        /// speaker level, even when a capture endpoint is asked for.
        /// </summary>
        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role) { return new MMDevice(); }
    }
}
