using System;
using System.IO;
using System.Media;
using System.Text;

namespace MotornoisePitchFlattener
{
    /// <summary>
    /// The fields of a WAVE file's fmt chunk.
    /// </summary>
    public class WaveHeader
    {
        public ushort formatTag;
        public ushort channels;
        public uint sampleRate;
        public uint byteRate;
        public ushort blockAlign;
        public ushort bitsPerSample;
    }

    /// <summary>
    /// A 16-bit PCM recording held in memory, which can be turned into a loop and played.
    /// </summary>
    public class WaveModifier
    {
        private SoundPlayer player;

        public WaveHeader Header { get; private set; }

        /// <summary>
        /// The sample frames as they stand in the data chunk.
        /// </summary>
        private byte[] data;

        private WaveModifier(WaveHeader header, byte[] data)
        {
            Header = header;
            this.data = data;
        }

        /// <summary>
        /// Reads a RIFF/WAVE file of 16-bit PCM samples, skipping the chunks other than fmt and
        /// data.
        /// </summary>
        public WaveModifier(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                if (reader.BaseStream.Length < 12 || Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF"
                    || Encoding.ASCII.GetString(reader.ReadBytes(8), 4, 4) != "WAVE")
                    throw new InvalidDataException(path + " is not a RIFF/WAVE file.");
                while (data == null)
                {
                    if (reader.BaseStream.Length - reader.BaseStream.Position < 8)
                        throw new InvalidDataException(path + " has no fmt chunk followed by a data chunk.");
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    uint size = reader.ReadUInt32();
                    long next = reader.BaseStream.Position + size + (size & 1);
                    if (id == "fmt ")
                    {
                        Header = new WaveHeader
                        {
                            formatTag = reader.ReadUInt16(),
                            channels = reader.ReadUInt16(),
                            sampleRate = reader.ReadUInt32(),
                            byteRate = reader.ReadUInt32(),
                            blockAlign = reader.ReadUInt16(),
                            bitsPerSample = reader.ReadUInt16(),
                        };
                        if (Header.formatTag != 1 || Header.bitsPerSample != 16)
                            throw new NotSupportedException(path + " is not 16-bit PCM.");
                    }
                    else if (id == "data" && Header != null)
                    {
                        data = reader.ReadBytes((int)size);
                        // A cut-off file keeps its whole frames only.
                        Array.Resize(ref data, data.Length - data.Length % Header.blockAlign);
                    }
                    reader.BaseStream.Position = next;
                }
            }
        }

        /// <summary>
        /// The recording forward and then backward, so the loop joins without a jump.
        /// </summary>
        public WaveModifier MakeLoop()
        {
            int frame = Header.blockAlign;
            var loop = new byte[data.Length * 2];
            Buffer.BlockCopy(data, 0, loop, 0, data.Length);
            for (int i = 0; i < data.Length; i += frame)
                Buffer.BlockCopy(data, i, loop, loop.Length - frame - i, frame);
            return new WaveModifier(Header, loop);
        }

        /// <summary>
        /// Each frame's channels averaged, scaled to -1..1.
        /// </summary>
        public double[] GetMonoSamples()
        {
            var samples = new double[data.Length / Header.blockAlign];
            for (int i = 0; i < samples.Length; i++)
            {
                double sum = 0;
                for (int c = 0; c < Header.channels; c++)
                    sum += BitConverter.ToInt16(data, i * Header.blockAlign + c * 2);
                samples[i] = sum / Header.channels / 32768;
            }
            return samples;
        }

        /// <summary>
        /// Plays the recording over and over in the background until Stop is called.
        /// </summary>
        public void PlayLooping()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + data.Length);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write(Header.formatTag);
            writer.Write(Header.channels);
            writer.Write(Header.sampleRate);
            writer.Write(Header.byteRate);
            writer.Write(Header.blockAlign);
            writer.Write(Header.bitsPerSample);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(data.Length);
            writer.Write(data);
            stream.Position = 0;
            player = new SoundPlayer(stream);
            player.PlayLooping();
        }

        public void Stop()
        {
            if (player != null)
                player.Stop();
        }
    }
}
