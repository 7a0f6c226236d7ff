/*
 * Checks Form1's handling of profile files end to end. Each test opens a real window through Ui,
 * drops a tab-separated profile on it, then reads the list view and the private freqProfileList by
 * reflection. The shared Profile string sets the common parameters and four lines, one per noise
 * type, and the spectrogram tests reuse it. Further tests call the small shared helpers
 * CsvManager, SafeNumericUpDown and Bresenham.PlotLine directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLibraries;
using ExtendedControls;
using Xunit;

namespace MotornoiseAnalyzeHelper.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// Five parameter lines, then four noise lines. The tests expect the motor line's sideband
        /// field 2|1 to give five list rows, so the list has eight: gear at 0, motor at 1 to 5,
        /// sync at 6 and async at 7.
        /// </summary>
        public const string Profile = "SmallGearTeeth\t16\nBeginGearnoiseFrequency\t400\nEndGearnoiseFrequency\t800\n"
            + "Slip\t0.2\nMagnetoneFrequency\t1000\ngn\t1\t1\t0\tGear x{$mult}\nmn\t6\t1\t2|1\tMotor\n"
            + "sm\t1\t1\t0\tSync\nam\t1\t1\t0\tAsync\n";

        /// <summary>
        /// The window is left open, and each test closes it when done.
        /// </summary>
        public static Form1 Loaded(string profile = Profile)
        {
            var form = Ui.Start();
            Ui.Drop(form, Ui.TempFile("profile.txt", profile));
            return form;
        }

        static string[][] Rows(Form1 form)
        {
            return Ui.Get<ListView>(form, "listView").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        static List<FrequencyProfile> Profiles(Form1 form)
        {
            return Ui.Get<List<FrequencyProfile>>(form, "freqProfileList");
        }

        [Fact]
        public void DroppedProfileListsEachLineWithBeginAndEnd()
        {
            var form = Loaded();
            var rows = Rows(form);
            Assert.Equal(8, rows.Length);
            // Gear x{$mult} in the profile shows as Gear x1, with the multiplier filled in. The
            // gear begin and end are the 400 and 800 Hz given in the file.
            Assert.Equal(new[] { "Gear x1", "Gear", "400", "800", "1", "1", "0" }, rows[0]);
            Assert.Equal(new[] { "-2", "-1", "0", "1", "2" }, rows.Skip(1).Take(5).Select(r => r[6]));
            // Motor rows step by 25 Hz per sideband around 150 Hz at begin, and by 50 Hz around
            // 300 Hz at end.
            Assert.Equal(new[] { "100", "125", "150", "175", "200" }, rows.Skip(1).Take(5).Select(r => r[2]));
            Assert.Equal(new[] { "200", "250", "300", "350", "400" }, rows.Skip(1).Take(5).Select(r => r[3]));
            // The sync line's frequencies are read from the model as doubles rather than from the
            // row text.
            Assert.Equal(new double?[] { 31.25, 62.5 }, new[] { Profiles(form)[6].Begin, Profiles(form)[6].End });
            // Both async frequencies equal the profile's MagnetoneFrequency of 1000.
            Assert.Equal(new[] { "Async", "AsyncMagnet", "1000", "1000" }, rows[7].Take(4));
            form.Close();
        }

        [Fact]
        public void ChangingSmallGearTeethRefreshesTheList()
        {
            var form = Loaded();
            Ui.Get<SafeNumericUpDown>(form, "smallTeethNud").Value = 8;
            // The list is rebuilt after a delay, so the message loop must run before the rows are
            // read.
            Ui.Pump();
            var rows = Rows(form);
            // Halving SmallGearTeeth from 16 to 8 doubles the motor centre row (150/300 to
            // 300/600) and the sync line (31.25/62.5 to 62.5/125), while the gear row keeps
            // 400/800.
            Assert.Equal(new[] { "300", "600" }, rows[3].Skip(2).Take(2));
            Assert.Equal(new[] { "62.5", "125" }, rows[6].Skip(2).Take(2));
            Assert.Equal(new[] { "400", "800" }, rows[0].Skip(2).Take(2));
            form.Close();
        }

        [Fact]
        public void TypeAndItemCheckBoxesTurnLinesOff()
        {
            var form = Loaded();
            Ui.Get<CheckBox>(form, "enableMotorNoiseCheckBox").Checked = false;
            Ui.Pump();
            var listView = Ui.Get<ListView>(form, "listView");
            // Only the five motor rows go unchecked; gear, sync and async stay on.
            Assert.Equal(new[] { true, false, false, false, false, false, true, true },
                listView.Items.Cast<ListViewItem>().Select(i => i.Checked));
            Assert.Equal(5, Profiles(form).Count(p => !p.Enabled && p.Type == NoiseType.Motor));

            // An item unchecked by hand must stay unchecked, in both the view and the model, after
            // a teeth change recomputes the values.
            listView.Items[0].Checked = false;
            Ui.Pump();
            Ui.Get<SafeNumericUpDown>(form, "smallTeethNud").Value = 8;
            Ui.Pump();
            Assert.False(listView.Items[0].Checked);
            Assert.False(Profiles(form)[0].Enabled);
            form.Close();
        }

        [Fact]
        public void SyncJoinsBeginAndEndSlip()
        {
            var form = Ui.Start();
            var sync = Ui.Get<CheckBox>(form, "syncCheckBox");
            var begin = Ui.Get<SafeNumericUpDown>(form, "bgnSlipNud");
            var end = Ui.Get<SafeNumericUpDown>(form, "endSlipNud");
            // Sync is turned off first so the two slips can be set apart. Turning it back on sets
            // both to their mean, (0.02 + 0.04) / 2 = 0.03, and from then on a change to begin is
            // copied to end.
            sync.Checked = false;
            begin.Value = 0.02m;
            end.Value = 0.04m;
            sync.Checked = true;
            Assert.Equal(new[] { 0.03m, 0.03m }, new[] { begin.Value, end.Value });
            begin.Value = 0.1m;
            Assert.Equal(0.1m, end.Value);
            form.Close();
        }

        [Fact]
        public void CopiedCommonParametersLoadBack()
        {
            var form = Loaded();
            // Ctrl+C is expected to copy the common parameters as tab-separated lines ending in
            // CRLF, in this fixed order.
            Ui.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.C));
            string text = Clipboard.GetText();
            Assert.Equal("SmallGearTeeth\t16\r\nBeginGearnoiseFrequency\t400\r\nEndGearnoiseFrequency\t800\r\n"
                + "MagnetoneFrequency\t1000\r\nSlip\t0.2\r\n", text);
            form.Close();

            var other = Ui.Start();
            Ui.Drop(other, Ui.TempFile("common.txt", text));
            // On loading, the single MagnetoneFrequency fills both magnetone boxes and the single
            // Slip fills both slip boxes.
            Assert.Equal(new[] { 16m, 400m, 800m, 1000m, 1000m, 0.2m, 0.2m },
                new[] { "smallTeethNud", "bgnGearFreqNud", "endGearFreqNud", "bgnMagneFreqNud", "endMagneFreqNud", "bgnSlipNud", "endSlipNud" }
                    .Select(n => Ui.Get<SafeNumericUpDown>(other, n).Value));
            other.Close();
        }

        [Fact]
        public void ReloadReadsTheProfileAgain()
        {
            var form = Ui.Start();
            // A comma-separated file with spaces after the commas, which CsvManager trims.
            string path = Ui.TempFile("profile.csv", "gn, 1, 1, 0, Gear\n");
            Ui.Drop(form, path);
            File.WriteAllText(path, "gn, 2, 1, 0, Gear\ngn, 3, 1, 0, Gear\n");
            // F5 rereads the same path, so the rewritten two-line file replaces the single row.
            // Column 4 is the Multiplier.
            Ui.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.F5));
            Ui.Pump();
            Assert.Equal(new[] { "2", "3" }, Rows(form).Select(r => r[4]));
            form.Close();
        }

        [Fact]
        public void CsvManagerSplitsOnTabsAndCommasAndKeepsBlankLines()
        {
            // The line a\t b ,c splits on both separators into three trimmed cells. The blank
            // middle line stays as row 1, and the final newline adds no row, so MaxRow is 3.
            var csv = new MyFileIO.CsvManager(Ui.TempFile("t.csv", "a\t b ,c\n\n d\n"));
            Assert.Equal(3, csv.MaxRow);
            Assert.Equal(new[] { "a", "b", "c" }, csv.StringList[0]);
            Assert.Equal("", csv.ReadString(1, 0));
            Assert.Equal("d", csv.ReadString(2, 0));
        }

        [Fact]
        public void SafeNumericUpDownClampsToItsRange()
        {
            // A plain NumericUpDown throws on 500; this one clamps 500 to 100 and -3 to 1.
            var nud = new SafeNumericUpDown { Minimum = 1, Maximum = 100 };
            nud.Value = 500;
            Assert.Equal(100, nud.Value);
            nud.Value = -3;
            Assert.Equal(1, nud.Value);
        }

        [Fact]
        public void PlotLineGivesEveryPointBetweenBothEnds()
        {
            // The ends cover a shallow line, steep lines into two other quadrants and a vertical
            // one. Each must give max(|dx|, |dy|) + 1 points, for example 8 for (7, 2), and every
            // step moves one pixel in x, y or both.
            foreach (var end in new[] { new[] { 7, 2 }, new[] { -2, 9 }, new[] { -6, -3 }, new[] { 0, -5 } })
            {
                var points = Bresenham.PlotLine(0, 0, end[0], end[1]);
                Assert.Equal(new System.Drawing.Point(0, 0), points.First());
                Assert.Equal(new System.Drawing.Point(end[0], end[1]), points.Last());
                Assert.Equal(System.Math.Max(System.Math.Abs(end[0]), System.Math.Abs(end[1])) + 1, points.Count);
                Assert.All(points.Zip(points.Skip(1), (a, b) => System.Math.Max(System.Math.Abs(a.X - b.X), System.Math.Abs(a.Y - b.Y))),
                    step => Assert.Equal(1, step));
            }
        }
    }
}
