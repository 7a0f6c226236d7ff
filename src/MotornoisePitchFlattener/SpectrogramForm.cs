using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace MotornoisePitchFlattener
{
    /// <summary>
    /// Shows the spectrogram of a recording 1:1, with time across and frequency up, and draws
    /// lines and a cursor over it by inverting pixels.
    /// </summary>
    public class SpectrogramForm : Form
    {
        private const int FftSize = 1024;
        private const int Step = 128;
        private const double DynamicRangeDb = 80;

        private PictureBox pictureBox;
        private Bitmap bitmap;
        private uint sampleRate;
        private List<Point> xorPoints = new List<Point>();
        private DrawXorLine cursor = new DrawXorLine();

        /// <summary>
        /// Raised when the right button goes down on the image, with the position in image pixels.
        /// </summary>
        public event MouseEventHandler RightMouseDown;

        public Image Image
        {
            get { return pictureBox.Image; }
        }

        public Bitmap Bitmap
        {
            get { return bitmap; }
        }

        public SpectrogramForm()
        {
            Text = "Spectrogram";
            ClientSize = new Size(800, 540);
            AutoScroll = true;
            KeyPreview = true;
            pictureBox = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, AllowDrop = true };
            pictureBox.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && RightMouseDown != null)
                    RightMouseDown(this, e);
            };
            pictureBox.MouseMove += (s, e) =>
            {
                cursor.DrawVerticalLine(e.X);
                cursor.DrawHorizontalLine(e.Y);
            };
            pictureBox.MouseLeave += (s, e) =>
            {
                cursor.DeleteVerticalLine();
                cursor.DeleteHorizontalLine();
            };
            cursor.Update += (s, e) => RefreshPictureBox();
            // Drops on the image reach the form's handlers.
            pictureBox.DragEnter += (s, e) => OnDragEnter(e);
            pictureBox.DragDrop += (s, e) => OnDragDrop(e);
            Controls.Add(pictureBox);
            // Closing only hides the window, so it can be shown again.
            FormClosing += (s, e) =>
            {
                e.Cancel = true;
                Hide();
            };
        }

        /// <summary>
        /// Computes the spectrogram: one column per step of Step samples, one row per FFT bin with
        /// 0 Hz at the bottom, brightness from the magnitude in dB over the top DynamicRangeDb.
        /// </summary>
        public void Update(WaveModifier wave)
        {
            double[] samples = wave.GetMonoSamples();
            sampleRate = wave.Header.sampleRate;
            int height = FftSize / 2;
            int width = Math.Max(1, (samples.Length - FftSize) / Step + 1);
            double[] window = Window.Hann(FftSize);
            var db = new double[width, height];
            var buffer = new Complex[FftSize];
            for (int x = 0; x < width; x++)
            {
                for (int i = 0; i < FftSize; i++)
                {
                    int n = x * Step + i;
                    buffer[i] = n < samples.Length ? samples[n] * window[i] : 0;
                }
                Fourier.Forward(buffer, FourierOptions.Matlab);
                for (int k = 0; k < height; k++)
                    db[x, k] = 20 * Math.Log10(buffer[k].Magnitude + 1e-12);
            }
            double max = db.Cast<double>().Max();

            var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            var pixels = new int[width * height];
            for (int x = 0; x < width; x++)
                for (int k = 0; k < height; k++)
                {
                    int level = (int)Math.Round(Math.Max(0, 1 + (db[x, k] - max) / DynamicRangeDb) * 255);
                    pixels[(height - 1 - k) * width + x] = Color.FromArgb(level, level, level).ToArgb();
                }
            var data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(pixels, y * width, data.Scan0 + y * data.Stride, width);
            bmp.UnlockBits(data);

            bitmap = bmp;
            xorPoints = new List<Point>();
            cursor.Bitmap = bitmap;
            cursor.Reset();
            pictureBox.Image = bitmap;
        }

        /// <summary>
        /// Inverts the RGB of the given points, after inverting back those of the previous call.
        /// Points outside the image are skipped.
        /// </summary>
        public void DrawXorPoints(List<Point> points)
        {
            if (bitmap == null) return;
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            foreach (var p in xorPoints.Concat(points))
            {
                if (0 <= p.X && p.X < bitmap.Width && 0 <= p.Y && p.Y < bitmap.Height)
                {
                    int offset = p.Y * data.Stride + p.X * 4;
                    Marshal.WriteInt32(data.Scan0, offset, Marshal.ReadInt32(data.Scan0, offset) ^ 0x00FFFFFF);
                }
            }
            bitmap.UnlockBits(data);
            xorPoints = points;
        }

        public void RefreshPictureBox()
        {
            pictureBox.Refresh();
        }

        /// <summary>
        /// The row of a frequency: the top row is the Nyquist frequency and the bottom row 0 Hz.
        /// </summary>
        public double GetPositionY(double frequency)
        {
            return (bitmap.Height - 1) - frequency / (sampleRate / 2.0) * bitmap.Height;
        }
    }
}
