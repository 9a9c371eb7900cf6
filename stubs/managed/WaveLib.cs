// Stand-in for WaveLib.AudioMixer, the wrapper of Windows' wave mixers: one recording line whose
// VolumeMax is 65535 and whose Volume is "mic=" in STUBS_STATE/volume.
using System.Collections.Generic;
using Stubs;

namespace WaveLib.AudioMixer
{
    public class MixerDetail
    {
        public int DeviceId { get; set; }
        public string MixerName { get; set; }
        public bool SupportWaveIn { get; set; }
    }

    public class MixerLine
    {
        public int VolumeMax { get { return 65535; } }

        public int Volume
        {
            get { int v; return int.TryParse(StubState.Get("volume", "mic"), out v) ? v : VolumeMax; }
            set { StubState.Set("volume", "mic", value.ToString()); }
        }
    }

    public class MixerLines : List<MixerLine> { }

    public class Mixer
    {
        public int DeviceId { get; set; }
        public MixerLines UserLines { get { return new MixerLines { new MixerLine() }; } }
    }

    public class Mixers
    {
        readonly Mixer recording = new Mixer();
        public Mixer Recording { get { return recording; } }
    }
}
