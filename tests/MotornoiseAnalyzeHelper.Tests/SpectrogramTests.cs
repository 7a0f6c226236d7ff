/*
 * Checks SpectrogramForm as Form1 drives it. A one-second sine wave file is dropped on Form1,
 * which fills its private spectrogram window, and the tests read that bitmap pixel by pixel. They
 * cover where a tone lands, the XOR overlay, drawing and hiding profile lines, right-click picking
 * of gear frequencies and the exported SVG.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExtendedControls;
using MotornoisePitchFlattener;
using Xunit;

namespace MotornoiseAnalyzeHelper.Tests
{
    public class SpectrogramTests
    {
        static SpectrogramForm Shown(Form1 form, double tone = 1000)
        {
            // The file holds 8000 mono samples at 8000 Hz. The Nyquist frequency is therefore 4000
            // Hz, and each of the 512 rows spans 4000 / 512, about 7.8 Hz.
            Ui.Drop(form, Ui.Wave(Ui.TempFile("tone.wav"), 8000, 1, Ui.Tone(tone, 8000, 8000)));
            return Ui.Get<SpectrogramForm>(form, "spectrogram");
        }

        static int[] Pixels(Bitmap bitmap)
        {
            return Enumerable.Range(0, bitmap.Width * bitmap.Height)
                .Select(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb()).ToArray();
        }

        [Fact]
        public void PureToneIsBrightestAtItsRow()
        {
            var form = Ui.Start();
            var spectrogram = Shown(form, 1500);
            var bitmap = spectrogram.Bitmap;
            int x = bitmap.Width / 3;
            int brightest = Enumerable.Range(0, bitmap.Height).OrderByDescending(y => bitmap.GetPixel(x, y).R).First();
            // At 1500 Hz, GetPositionY gives 511 - 1500 / 4000 * 512 = 319. That is also the row
            // of FFT bin 1500 / 8000 * 1024 = 192, counted from the bottom.
            Assert.Equal((int)spectrogram.GetPositionY(1500), brightest);
            // A steady tone should look the same at a column and at its mirror across the image.
            Assert.Equal(bitmap.GetPixel(x, brightest), bitmap.GetPixel(bitmap.Width - 1 - x, brightest));
            form.Close();
        }

        [Fact]
        public void DrawXorPointsErasesTheLastPointsAndSkipsThoseOutside()
        {
            var form = Ui.Start();
            var spectrogram = Shown(form);
            var bitmap = spectrogram.Bitmap;
            var before = Pixels(bitmap);
            Color c = bitmap.GetPixel(1, 1);
            // (-1, 0) and (0, Height) lie outside the image and are skipped. Only (1, 1) is
            // inverted, and its alpha stays at 255.
            spectrogram.DrawXorPoints(new List<Point> { new Point(1, 1), new Point(-1, 0), new Point(0, bitmap.Height) });
            Assert.Equal(Color.FromArgb(255, 255 - c.R, 255 - c.G, 255 - c.B), bitmap.GetPixel(1, 1));
            // The next call first inverts (1, 1) back. An empty list then undoes the last points,
            // leaving the bitmap exactly as before.
            spectrogram.DrawXorPoints(new List<Point> { new Point(2, 2) });
            Assert.Equal(c, bitmap.GetPixel(1, 1));
            spectrogram.DrawXorPoints(new List<Point>());
            Assert.Equal(before, Pixels(bitmap));
            form.Close();
        }

        [Fact]
        public void ProfileLinesAreDrawnAndVanishWhenUnchecked()
        {
            var form = Ui.Start();
            var spectrogram = Shown(form);
            var before = Pixels(spectrogram.Bitmap);
            Ui.Drop(form, Ui.TempFile("p.txt", ProfileTests.Profile));
            var bitmap = spectrogram.Bitmap;
            int y = (int)spectrogram.GetPositionY(400);
            // Dropping a profile onto the open spectrogram draws its lines, and the test expects
            // the pixel at the left edge on the 400 Hz row to change.
            Assert.NotEqual(before[y * bitmap.Width], bitmap.GetPixel(0, y).ToArgb());
            foreach (var box in new[] { "enableMotorNoiseCheckBox", "enableGearNoiseCheckBox", "enableSyncMagnetoneCheckBox", "enableAsyncMagnetoneCheckBox" })
                Ui.Get<CheckBox>(form, box).Checked = false;
            Ui.Pump();
            // With every type switched off, all lines are inverted back, so every pixel matches
            // the bitmap from before the drop.
            Assert.Equal(before, Pixels(bitmap));
            form.Close();
        }

        [Fact]
        public void RightClickSetsBeginGearFrequencyOutsideAndEndInTheMiddle()
        {
            var form = Ui.Start();
            var spectrogram = Shown(form);
            var pictureBox = spectrogram.Controls.OfType<PictureBox>().Single();
            // 1000 Hz sits at row 511 - 128 = 383. Sixty-four rows lower is 64 * 7.8 = 500 Hz
            // less, so the second click lands near 500 Hz. Each range allows about one row either
            // way.
            int y = (int)spectrogram.GetPositionY(1000);
            // The first click is near the left edge and the second at the middle of the image;
            // these should set the begin and end gear frequencies.
            Ui.Call(pictureBox, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, y, 0));
            Ui.Call(pictureBox, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, spectrogram.Image.Width / 2, y + 64, 0));
            Assert.InRange(Ui.Get<SafeNumericUpDown>(form, "bgnGearFreqNud").Value, 992, 1008);
            Assert.InRange(Ui.Get<SafeNumericUpDown>(form, "endGearFreqNud").Value, 492, 508);
            form.Close();
        }

        [Fact]
        public void ExportedSvgLinesRunAQuarterWidthPastEachSide()
        {
            var form = Ui.Start();
            var spectrogram = Shown(form);
            Ui.Drop(form, Ui.TempFile("p.txt", "BeginGearnoiseFrequency\t400\nEndGearnoiseFrequency\t800\ngn\t1\t1\t0\tGear one\n"));
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // The culture is switched to one with a decimal comma to check that the SVG still
            // writes numbers with a point. Parsing the result checks that it is well-formed XML.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            Ui.Call(form, "exportSvgButton_Click", form, System.EventArgs.Empty);
            System.Globalization.CultureInfo.CurrentCulture = culture;
            string svg = Clipboard.GetText();
            System.Xml.Linq.XDocument.Parse(svg);
            int width = spectrogram.Bitmap.Width / 2;
            double b = spectrogram.GetPositionY(400), e = spectrogram.GetPositionY(800);
            // The background spans half the bitmap width, and the gear line is extended linearly a
            // quarter of that width past each end. For 400 and 800 Hz, b = 459.8 and e = 408.6, so
            // y runs from 472.6 to 395.8. The name Gear one becomes the id gear-one.
            Assert.Contains("<rect id=\"background\" x=\"0\" y=\"0\" width=\"" + width + "\"", svg);
            Assert.Contains(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<path id=\"gear-one\" d=\"M {0},{1} {2},{3}\"", -width / 4f, (float)(b - (e - b) / 4),
                width + width / 4f, (float)(e + (e - b) / 4)), svg);
            form.Close();
        }
    }
}
