/*
 * Exercises the main form through the Ui helpers, which start it, drop files on it, invoke its
 * private handlers and read its private fields, and also tests WaveModifier on its own. A dropped
 * wave is paired with a same-named .txt profile. Listening is captured by sending ALSA output to a
 * raw file. Building a loop appends the recording's reverse. A file that is not RIFF/WAVE raises
 * an error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MotornoisePitchFlattener;
using Xunit;

namespace MotornoiseAnalyzeHelper.Tests
{
    public class WaveTests
    {
        /// <summary>
        /// Reads the private data field as little-endian 16-bit samples, two bytes each, with the
        /// channels of a frame kept next to each other.
        /// </summary>
        static short[] Frames(WaveModifier wave)
        {
            var data = Ui.Get<byte[]>(wave, "data");
            return Enumerable.Range(0, data.Length / 2).Select(i => System.BitConverter.ToInt16(data, 2 * i)).ToArray();
        }

        [Fact]
        public void DroppedWaveLoadsItsLoopAndItsProfile()
        {
            var form = Ui.Start();
            string path = Ui.Wave(Ui.TempFile("motor.wav"), 8000, 1, Ui.Tone(1000, 8000, 8000));
            File.WriteAllText(Path.ChangeExtension(path, ".txt"), ProfileTests.Profile);
            Ui.Drop(form, path);
            Assert.Equal("Wave: motor.wav", Ui.Get<Label>(form, "wavFilenameLabel").Text);
            Assert.Equal("Profile: motor.txt", Ui.Get<Label>(form, "profileFilenameLabel").Text);
            Assert.Equal(8, Ui.Get<ListView>(form, "listView").Items.Count);
            var spectrogram = Ui.Get<SpectrogramForm>(form, "spectrogram");
            // The loop doubles the 8000-sample tone to 16000 samples; windows of 1024 stepping by
            // 128 give (16000 - 1024) / 128 = 117, plus one, so 118 columns.
            Assert.Equal((16000 - 1024) / 128 + 1, spectrogram.Bitmap.Width);
            form.Close();
        }

        [Fact]
        public void ListenPlaysTheLoopOverAndOverUntilPressedAgain()
        {
            string output = Ui.TempFile("out.raw");
            // The config pulls in the system defaults, then replaces the default device with a
            // file plugin that writes raw samples to output and discards the sound.
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", Ui.TempFile("asound.conf", "</usr/share/alsa/alsa.conf>\n"
                + "pcm.!default { type file slave.pcm \"null\" file \"" + output + "\" format \"raw\" }\n"));
            // A ramp from -24000 upward in steps of 3 has no repeated values, so any sample's
            // place in the loop can be told from its value.
            var samples = Enumerable.Range(0, 16000).Select(i => (short)(3 * i - 24000)).ToArray();
            var form = Ui.Start();
            Ui.Drop(form, Ui.Wave(Ui.TempFile("ramp.wav"), 8000, 1, samples));
            Ui.Call(form, "listenButton_Click", form, EventArgs.Empty);
            var watch = Stopwatch.StartNew();
            // Waits up to five seconds for 200000 bytes, or 100000 samples, which is more than
            // three passes of the 32000-sample loop.
            while ((!File.Exists(output) || new FileInfo(output).Length < 200000) && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(10);
            Ui.Call(form, "listenButton_Click", form, EventArgs.Empty);
            Thread.Sleep(100);
            var bytes = File.ReadAllBytes(output);
            Thread.Sleep(200);
            // The file must not grow during the 200 ms after the second click, which shows that
            // playback stopped.
            Assert.Equal(bytes.Length, new FileInfo(output).Length);

            var played = Enumerable.Range(0, bytes.Length / 2).Select(i => BitConverter.ToInt16(bytes, 2 * i)).ToArray();
            // Mono's SoundPlayer drops the last ALSA period of each pass, so a pass is checked up to
            // three quarters of the loop, and the next one is found where the recording starts again.
            Assert.Equal(samples.Concat(samples.Reverse()).Take(24000), played.Take(24000));
            // The second pass starts between sample 24000 and 32000, because the dropped period
            // makes each pass shorter than 32000.
            int next = Enumerable.Range(24000, 8001).First(i => played[i] == samples[0] && played[i + 1] == samples[1]);
            Assert.Equal(played.Take(24000), played.Skip(next).Take(24000));
            form.Close();
        }

        [Fact]
        public void LoopIsTheRecordingThenItsReverseInTheSameFormat()
        {
            var wave = new WaveModifier(Ui.Wave(Ui.TempFile("a.wav"), 44100, 1, new short[] { 1, 2, 3 }));
            var loop = wave.MakeLoop();
            Assert.Equal(new short[] { 1, 2, 3, 3, 2, 1 }, Frames(loop));
            Assert.Equal(44100u, loop.Header.sampleRate);
            Assert.Equal(1, loop.Header.channels);
            // Mono samples are the 16-bit values divided by 32768.
            Assert.Equal(new[] { 1 / 32768.0, 2 / 32768.0 }, loop.GetMonoSamples().Take(2));
        }

        [Fact]
        public void StereoLoopKeepsEachFramesChannelsTogether()
        {
            var wave = new WaveModifier(Ui.Wave(Ui.TempFile("s.wav"), 8000, 2, new short[] { 1, -1, 2, -2 }));
            Assert.Equal(new short[] { 1, -1, 2, -2, 2, -2, 1, -1 }, Frames(wave.MakeLoop()));
            // The opposite left and right values cancel, so each mono sample of the two-frame
            // recording is zero.
            Assert.Equal(new[] { 0.0, 0.0 }, wave.GetMonoSamples());
        }

        [Fact]
        public void NonWaveFileThrowsSayingWhy()
        {
            var error = Assert.Throws<InvalidDataException>(() => new WaveModifier(Ui.TempFile("text.wav", "just some text, no RIFF")));
            Assert.Contains("not a RIFF/WAVE file", error.Message);
        }
    }
}
