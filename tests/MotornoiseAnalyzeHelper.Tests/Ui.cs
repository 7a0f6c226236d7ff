/*
 * Helpers that open Form1, reach its private fields and handlers by reflection, pump the message
 * loop, and write temporary profile and wave files. The assembly attribute runs tests one at a
 * time, since they share the clipboard, the current culture and real windows. Start shows the form
 * and pumps once; Drop pumps again before the tests read any results.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MotornoiseAnalyzeHelper.Tests
{
    /// <summary>
    /// Drives the real windows: private members by reflection, drops as the windows get them, and
    /// the message loop pumped until Form1's deferred refresh has run.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Public and non-public instance members, so private fields and protected handlers can be
        /// reached.
        /// </summary>
        public const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object target, string field)
        {
            // A missing field name makes GetField return null, and this line then throws.
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        public static void Pump(int milliseconds = 150)
        {
            // Application.DoEvents is called over and over for the whole span, so that WinForms
            // timers get to fire. The default wait is 150 ms.
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
                Application.DoEvents();
        }

        public static Form1 Start()
        {
            var form = new Form1();
            form.Show();
            Pump();
            return form;
        }

        /// <summary>
        /// Drops a file onto a window, through the handler that its DragDrop event calls.
        /// </summary>
        public static void Drop(Form1 form, string path)
        {
            var data = new DataObject(DataFormats.FileDrop, new[] { path });
            // The form is passed as sender, with Copy as both the allowed and the chosen effect.
            Call(form, "Form1_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Pump();
        }

        public static string TempFile(string name, string text = null)
        {
            // A fresh directory on each call lets tests reuse file names without clashing. With no
            // text, only the path is returned and writing the file is left to the caller.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            if (text != null) File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Writes a 16-bit PCM wave of the given interleaved samples.
        /// </summary>
        public static string Wave(string path, uint rate, ushort channels, short[] samples)
        {
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // This writes a 44-byte header. The RIFF size counts the 36 header bytes after it
                // plus the data, which is 36 + 16000 for 8000 mono samples.
                w.Write("RIFF".ToCharArray()); w.Write(36 + 2 * samples.Length);
                w.Write("WAVEfmt ".ToCharArray()); w.Write(16);
                w.Write((ushort)1); w.Write(channels); w.Write(rate); w.Write(rate * channels * 2u);
                w.Write((ushort)(channels * 2)); w.Write((ushort)16);
                w.Write("data".ToCharArray()); w.Write(2 * samples.Length);
                foreach (var s in samples) w.Write(s);
            }
            return path;
        }

        public static short[] Tone(double frequency, uint rate, int count)
        {
            var samples = new short[count];
            for (int i = 0; i < count; i++)
                samples[i] = (short)(16000 * Math.Sin(2 * Math.PI * frequency * i / rate));
            return samples;
        }
    }
}
