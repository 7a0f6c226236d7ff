/*
 * Checks Form1 right after it opens: the spectrogram window is visible, the layout is sound, and
 * the two windows take turns as owner so that the active one stays in front.
 */
using System.Linq;
using System.Windows.Forms;
using MotornoisePitchFlattener;
using Xunit;

namespace MotornoiseAnalyzeHelper.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowLaysOutItsControlsAndShowsTheSpectrogram()
        {
            var form = Ui.Start();
            Assert.True(Ui.Get<SpectrogramForm>(form, "spectrogram").Visible);
            // In the form and in both group boxes, every child must fit inside its parent, carry a
            // caption unless it is a number box or list, and overlap no sibling.
            foreach (Control parent in new Control[] { form, Ui.Get<GroupBox>(form, "groupBox1"), Ui.Get<GroupBox>(form, "lineGroupBox") })
            {
                var controls = parent.Controls.Cast<Control>().ToList();
                Assert.All(controls, c => Assert.True(parent.ClientRectangle.Contains(c.Bounds), c.Name));
                Assert.All(controls, c => Assert.True(c is NumericUpDown || c is ListView || c.Text != "", c.Name));
                Assert.Empty(from a in controls from b in controls where a != b && a.Bounds.IntersectsWith(b.Bounds) select a.Name);
            }
            var columns = Ui.Get<ListView>(form, "listView").Columns.Cast<ColumnHeader>();
            Assert.Equal(new[] { "Name", "Type", "Begin", "End", "Multiplier", "Divisor", "Sideband" }, columns.Select(c => c.Text));
            Assert.All(columns, c => Assert.True(c.Width > 0));
            form.Close();
        }

        [Fact]
        public void ActivatedWindowSitsAboveTheOther()
        {
            var form = Ui.Start();
            var spectrogram = Ui.Get<SpectrogramForm>(form, "spectrogram");
            // Activating the spectrogram makes Form1 its owner, and activating Form1 reverses
            // this. An owned window is kept above its owner.
            Ui.Call(spectrogram, "OnActivated", System.EventArgs.Empty);
            Assert.Equal(new Form[] { null, form }, new[] { form.Owner, spectrogram.Owner });
            Ui.Call(form, "OnActivated", System.EventArgs.Empty);
            Assert.Equal(new Form[] { spectrogram, null }, new[] { form.Owner, spectrogram.Owner });
            form.Close();
        }
    }
}
