/*
 * A window for lining up predicted noise frequencies against a spectrogram of a recording.
 * Dropping a profile table (.txt or .csv) or a WAV file loads it, plus the same-named partner file
 * if one exists; loadTable turns table rows into FrequencyProfile objects held in freqProfileList,
 * and dictionary ties each list row to its profile. Any change to a numeric control, checkbox or
 * row check goes through valueChanged to deferredAction, which runs updateListView to recompute
 * every profile's Begin and End and then updateLines to draw the enabled ones on the spectrogram
 * window. The common settings can be copied to the clipboard as table text, and the profile lines
 * as SVG.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLibraries;
using ExtendedControls;
using MotornoisePitchFlattener;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

namespace MotornoiseAnalyzeHelper
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every profile from the last loaded table, in row order; updateListView overwrites each
        /// Begin and End from the controls, and updateLines draws only the ones whose Enabled is
        /// set.
        /// </summary>
        private List<FrequencyProfile> freqProfileList;
        /// <summary>
        /// Maps each row currently shown in listView to its profile; it is cleared and refilled
        /// whenever the rows are rebuilt, so the row check states can be copied onto the profiles.
        /// </summary>
        private Dictionary<ListViewItem, FrequencyProfile> dictionary;
        /// <summary>
        /// Second window, created once here and kept for the form's lifetime; hiding it does not
        /// dispose it, so the show button can bring it back.
        /// </summary>
        private SpectrogramForm spectrogram;
        /// <summary>
        /// Null until the first WAV is loaded; its header's sampleRate sets the frequency scale for
        /// mouse picks and drawn lines.
        /// </summary>
        private WaveModifier waveModifier;
        /// <summary>
        /// Null until a profile has been loaded, in which case reload and F5 only redraw the lines.
        /// </summary>
        private string profilePath;
        private bool isPlaying;
        private List<Point> negativePointList;

        /// <summary>
        /// Runs the combined row and line refresh that DeferUpdatingView hands it, so the numeric
        /// controls never redraw inline.
        /// </summary>
        private DeferredAction deferredAction = new DeferredAction(20);

        public Form1()
        {
            // Must run first: every handler wired below refers to controls it creates.
            InitializeComponent();
            isPlaying = false;
            freqProfileList = new List<FrequencyProfile>();
            dictionary = new Dictionary<ListViewItem, FrequencyProfile>();
            negativePointList = new List<Point>();

            spectrogram = new SpectrogramForm();
            spectrogram.RightMouseDown += (sender, e) =>
            {
                var sgram = sender as SpectrogramForm;
                if (waveModifier != null && sgram != null)
                {
                    // Turns the clicked row into a frequency, top row near Nyquist and bottom row
                    // 0; with a 512-pixel image and 44100 Hz, y = 0 gives 511 / 512 * 22050, about
                    // 22007 Hz.
                    decimal val = ((decimal)sgram.Image.Height - e.Y - 1) / sgram.Image.Height * (waveModifier.Header.sampleRate / 2);
                    // The outer quarters of the image are where updateLines puts a line's begin
                    // frequency and the middle half is where it puts the end, so a click there
                    // sets the matching gear control; e.g. width 800: x < 200 or x >= 600 sets
                    // begin.
                    if (e.X < sgram.Image.Width / 4 || e.X >= sgram.Image.Width * 3 / 4)
                    {
                        // With Control held the value is not stored, but the refresh below still
                        // runs.
                        if (ModifierKeys != Keys.Control)
                            bgnGearFreqNud.Value = val;
                    }
                    else
                    {
                        if (ModifierKeys != Keys.Control)
                            endGearFreqNud.Value = val;
                    }
                    valueChanged(this, EventArgs.Empty);
                }
            };
            spectrogram.Show();

            spectrogram.AllowDrop = true;
            spectrogram.DragEnter += Form1_DragEnter;
            spectrogram.DragDrop += Form1_DragDrop;
            spectrogram.KeyDown += Form1_KeyDown;
            // Copies a group checkbox onto the rows of its type; these handlers run after the
            // designer-wired enabledCheckBox_CheckedChanged.
            enableMotorNoiseCheckBox.CheckedChanged += (s, e) =>
            {
                changeCheckStatus(s, NoiseType.Motor);
            };
            enableGearNoiseCheckBox.CheckedChanged += (s, e) =>
            {
                changeCheckStatus(s, NoiseType.Gear);
            };
            enableSyncMagnetoneCheckBox.CheckedChanged += (s, e) =>
            {
                changeCheckStatus(s, NoiseType.SyncMagnet);
            };

            // Starts with the spectrogram owned by this form; the two Activated handlers then swap
            // ownership so that whichever window was just activated becomes owned by the other.
            spectrogram.Owner = this;
            this.Activated += mainWindowActivated;
            spectrogram.Activated += subWindowActivated;
            // Resets any Cancel set by FormClosing handlers that ran before this one, so the
            // window always closes.
            this.FormClosing += (s, e) => { e.Cancel = false; };
            // A second pass per checkbox, this one covering async magnetone too, that checks the
            // rows and schedules a refresh.
            enableMotorNoiseCheckBox.CheckedChanged += (s, e) => { changeEnabledState(NoiseType.Motor, enableMotorNoiseCheckBox.Checked); };
            enableGearNoiseCheckBox.CheckedChanged += (s, e) => { changeEnabledState(NoiseType.Gear, enableGearNoiseCheckBox.Checked); };
            enableSyncMagnetoneCheckBox.CheckedChanged += (s, e) => { changeEnabledState(NoiseType.SyncMagnet, enableSyncMagnetoneCheckBox.Checked); };
            enableAsyncMagnetoneCheckBox.CheckedChanged += (s, e) => { changeEnabledState(NoiseType.AsyncMagnet, enableAsyncMagnetoneCheckBox.Checked); };
        }

        /// <summary>
        /// Makes this form owned by the spectrogram; the spectrogram's handler is detached during
        /// the swap and the old link is cleared first, so the two forms never own each other at
        /// once.
        /// </summary>
        private void mainWindowActivated(object sender, EventArgs e)
        {
            spectrogram.Activated -= subWindowActivated;
            spectrogram.Owner = null;
            this.Owner = spectrogram;
            spectrogram.Activated += subWindowActivated;
        }

        private void subWindowActivated(object sender, EventArgs e)
        {
            this.Activated -= mainWindowActivated;
            this.Owner = null;
            spectrogram.Owner = this;
            this.Activated += mainWindowActivated;
        }

        /// <summary>
        /// Each row check set here raises listView_ItemChecked while it is subscribed, which copies
        /// all row states onto their profiles.
        /// </summary>
        private void changeEnabledState(NoiseType type, bool check)
        {
            foreach (var v in dictionary)
            {
                if (v.Value.Type == type)
                    v.Key.Checked = check;
            }
            // Repaints the rows now rather than waiting for the deferred refresh.
            this.listView.Update();
            valueChanged(this, EventArgs.Empty);
        }

        private void listenButton_Click(object sender, EventArgs e)
        {
            // With no WAV loaded the first press does nothing and the flag stays false, so the
            // Stop branch is only reached after playback has started.
            if (!isPlaying)
            {
                if (waveModifier != null)
                {
                    waveModifier.PlayLooping();
                    isPlaying = true;
                }
            }
            else
            {
                waveModifier.Stop();
                isPlaying = false;
            }
        }

        /// <summary>
        /// Copies every row's check state, not only the changed one, onto its profile.
        /// </summary>
        private void listView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            foreach (var v in dictionary)
                v.Value.Enabled = v.Key.Checked;
            valueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds all rows from freqProfileList after recomputing each range from the controls;
        /// new rows take their check state from profile.Enabled.
        /// </summary>
        private void updateListView()
        {
            int smallGear = (int)smallTeethNud.Value;
            listView.BeginUpdate();
            listView.Items.Clear();
            dictionary.Clear();

            // Detached while rows are added so listView_ItemChecked never runs against a
            // half-filled dictionary; it is attached again at the end.
            listView.ItemChecked -= listView_ItemChecked;

            // Gear frequency divided by the small gear's tooth count, e.g. 1600 Hz / 16 teeth =
            // 100 Hz.
            double gearBegin = (double)bgnGearFreqNud.Value / smallGear;
            double gearEnd = (double)endGearFreqNud.Value / smallGear;
            // The same base divided by (1 - slip), e.g. 100 / (1 - 0.02) ≈ 102.04 Hz; a slip of
            // exactly 1 divides by zero, which yields infinity for double.
            double syncMagneBegin = ((double)bgnGearFreqNud.Value / smallGear) / (1 - (double)bgnSlipNud.Value);
            double syncMagneEnd = ((double)endGearFreqNud.Value / smallGear) / (1 - (double)endSlipNud.Value);
            foreach (var profile in freqProfileList)
            {
                double mMultiDivi = profile.Multiplier.Value / profile.Divisor.Value;
                switch (profile.Type)
                {
                    case NoiseType.Motor:
                        // Base times (multiplier / divisor + sideband), e.g. 100 * (2 / 1 + 0) =
                        // 200 Hz.
                        profile.Begin = gearBegin * (mMultiDivi + profile.Sideband);
                        profile.End = gearEnd * (mMultiDivi + profile.Sideband);
                        break;
                    case NoiseType.Gear:
                        // Here the sideband is counted in teeth of the small gear, e.g. 1600 * (1
                        // + 1 / 16) = 1700 Hz.
                        profile.Begin = (double)bgnGearFreqNud.Value * (mMultiDivi + (profile.Sideband / smallGear));
                        profile.End = (double)endGearFreqNud.Value * (mMultiDivi + (profile.Sideband / smallGear));
                        break;
                    case NoiseType.SyncMagnet:
                        profile.Begin = syncMagneBegin * (mMultiDivi + profile.Sideband);
                        profile.End = syncMagneEnd * (mMultiDivi + profile.Sideband);
                        break;
                    case NoiseType.AsyncMagnet:
                        // Async lines start from the magnetone controls and only the sideband
                        // offset uses the slip-corrected base, e.g. 1000 * 1 + 102.04 * 1 ≈ 1102
                        // Hz.
                        profile.Begin = (double)bgnMagneFreqNud.Value * mMultiDivi + (syncMagneBegin * profile.Sideband);
                        profile.End = (double)endMagneFreqNud.Value * mMultiDivi + (syncMagneEnd * profile.Sideband);
                        break;
                }

                ListViewItem item = new ListViewItem();
                item.Text = profile.Name;
                item.SubItems.Add(profile.Type.ToString());
                // Column order is name, type, begin, end, multiplier, divisor, sideband; "0.#"
                // keeps at most one decimal.
                item.SubItems.Add(profile.Begin.Value.ToString("0.#"));
                item.SubItems.Add(profile.End.Value.ToString("0.#"));
                item.SubItems.Add(profile.Multiplier.Value.ToString("0.#"));
                item.SubItems.Add(profile.Divisor.Value.ToString("0.#"));
                item.SubItems.Add(profile.Sideband.Value.ToString("0.#"));
                item.Checked = profile.Enabled;

                listView.Items.Add(item);
                dictionary.Add(item, profile);
            }
            listView.EndUpdate();
            listView.ItemChecked += listView_ItemChecked;
        }

        /// <summary>
        /// Draws each enabled profile twice on the spectrogram image: from begin at the left edge
        /// to end at the middle, then from end back to begin at the right edge.
        /// </summary>
        private void updateLines()
        {
            // Nothing is drawn until the spectrogram holds a bitmap.
            var img = spectrogram.Image as Bitmap;
            if (img == null) return;
            int width = img.Width;
            int height = img.Height;

            var plotList = new List<Point>();
            foreach (var profile in freqProfileList)
            {
                if (profile.Enabled)
                {
                    // Maps frequency to a row, 0 Hz at the bottom; with height 512 and 44100 Hz,
                    // 2205 Hz gives 511 - 0.1 * 512 = 459.8, truncated to 459.
                    double y0 = (height - 1) - profile.Begin.Value / (waveModifier.Header.sampleRate / 2u) * height;
                    double y1 = (height - 1) - profile.End.Value / (waveModifier.Header.sampleRate / 2u) * height;
                    plotList.AddRange(Bresenham.PlotLine(0, (int)y0, (width - 1) / 2, (int)y1));
                    plotList.AddRange(Bresenham.PlotLine((width + 1) / 2, (int)y1, width - 1, (int)y0));
                }
            }
            Console.WriteLine("UpdateLines");
            // Duplicates are removed so a pixel shared by two lines reaches DrawXorPoints only
            // once.
            plotList = plotList.Distinct().ToList();
            spectrogram.DrawXorPoints(plotList);
            spectrogram.RefreshPictureBox();
        }

        /// <summary>
        /// Reads a table in two passes: keyed settings that fill the numeric controls, then profile
        /// rows. It replaces freqProfileList and dictionary and returns the new rows.
        /// </summary>
        private List<ListViewItem> loadTable(string path)
        {
            var csv = new MyFileIO.CsvManager(path);
            var parameters = new List<ListViewItem>();

            decimal gearNoiseBegin;
            decimal gearNoiseEnd;
            decimal gearNoiseValue;
            decimal magneNoiseBegin;
            decimal magneNoiseEnd;
            decimal magneNoiseValue;
            decimal slipBegin;
            decimal slipEnd;
            decimal slipValue;
            gearNoiseBegin = gearNoiseEnd = gearNoiseValue = 0;
            magneNoiseBegin = magneNoiseEnd = magneNoiseValue = 0;
            slipBegin = slipEnd = slipValue = 0;
            // Keys in column 0 are matched case-insensitively with the value in column 1; a value
            // that fails to parse is skipped, leaving that setting at 0.
            for (var i = 0; i < csv.MaxRow; i++)
            {
                string p0 = csv.ReadString(i, 0).ToLower();
                if (p0 == "begingearnoisefrequency")
                {
                    try
                    {
                        gearNoiseBegin = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "endgearnoisefrequency")
                {
                    try
                    {
                        gearNoiseEnd = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "gearnoisefrequency")
                {
                    try
                    {
                        gearNoiseValue = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "beginmagnetonefrequency")
                {
                    try
                    {
                        magneNoiseBegin = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "endmagnetonefrequency")
                {
                    try
                    {
                        magneNoiseEnd = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "magnetonefrequency")
                {
                    try
                    {
                        magneNoiseValue = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "beginslip")
                {
                    try
                    {
                        slipBegin = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "endslip")
                {
                    try
                    {
                        slipEnd = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "slip")
                {
                    try
                    {
                        slipValue = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
                else if (p0 == "smallgearteeth")
                {
                    try
                    {
                        // Applied at once, so the tooth count is in place before addParam reads it
                        // below.
                        smallTeethNud.Value = decimal.Parse(csv.ReadString(i, 1));
                    }
                    catch { }
                }
            }
            // A begin/end pair wins when both are positive; otherwise a single non-zero value
            // fills both controls; otherwise the controls keep their current values.
            setLoadedValueToNud(gearNoiseBegin, gearNoiseEnd, gearNoiseValue, 400, bgnGearFreqNud, endGearFreqNud);
            setLoadedValueToNud(magneNoiseBegin, magneNoiseEnd, magneNoiseValue, 1000, bgnMagneFreqNud, endMagneFreqNud);
            setLoadedValueToNud(slipBegin, slipEnd, slipValue, 0, bgnSlipNud, endSlipNud);

            freqProfileList.Clear();
            dictionary.Clear();
            // Every row is scanned again; rows whose column 0 is not one of the eight type codes
            // (short or long form, any case), including the keyed settings above, are skipped.
            foreach (var v in csv.StringList)
            {
                var p = new FrequencyProfile();
                try
                {
                    var type = v[0].ToLower();
                    if (type == "mn" || type == "motornoise") p.Type = NoiseType.Motor;
                    else if (type == "gn" || type == "gearnoise") p.Type = NoiseType.Gear;
                    else if (type == "sm" || type == "syncmagnetone") p.Type = NoiseType.SyncMagnet;
                    else if (type == "am" || type == "asyncmagnetone") p.Type = NoiseType.AsyncMagnet; else continue;
                }
                catch { continue; }

                try
                {
                    // A missing or unparsable multiplier or divisor becomes 1.
                    p.Multiplier = double.Parse(v[1]);
                }
                catch { p.Multiplier = 1; }
                try
                {
                    p.Divisor = double.Parse(v[2]);
                }
                catch { p.Divisor = 1; }
                try
                {
                    // Column 4 is the name; {$mult} and {$div} are replaced with the parsed
                    // numbers, and a missing column gives an empty name.
                    var name = v[4];
                    name = name.Replace(@"{$mult}", p.Multiplier.ToString());
                    name = name.Replace(@"{$div}", p.Divisor.ToString());
                    p.Name = name;
                }
                catch { p.Name = ""; }

                try
                {
                    var r = v[3];
                    double begin = 0;
                    double end = 0;
                    double delta = 1;
                    // A plain number is a single sideband and gives one profile.
                    if (double.TryParse(r, out begin))
                    {
                        p.Sideband = begin;
                        parameters.Add(addParam(p));
                    }
                    else
                    {
                        // Otherwise "N|step" expands to sidebands from -|N| to |N|; e.g. "2|1"
                        // gives -2, -1, 0, 1, 2, five profiles sharing one name.
                        var rs = r.Split('|');
                        // If N fails to parse, begin and end stay 0 with step 1, giving one
                        // profile at sideband 0; if N parses but the step does not, the step
                        // becomes 0 and no profile is added.
                        if (double.TryParse(rs[0], out end) && double.TryParse(rs[1], out delta))
                        {
                            end = Math.Abs(end);
                            begin = -end;
                        }
                        // The delta > 0 test also stops a negative or zero step from looping
                        // without end.
                        for (double iii = begin; iii <= end && delta > 0; iii += delta)
                        {
                            var pp = new FrequencyProfile();
                            pp.Sideband = iii;
                            pp.Name = p.Name;
                            pp.Type = p.Type;
                            pp.Multiplier = p.Multiplier;
                            pp.Divisor = p.Divisor;
                            parameters.Add(addParam(pp));
                        }
                    }
                }
                catch
                {
                    // A missing column 3 lands here as a single profile with sideband 0.
                    p.Sideband = 0;
                    parameters.Add(addParam(p));
                }
            }
            return parameters;
        }

        /// <summary>
        /// Moves a loaded begin/end pair or a single value into two controls; see the call sites
        /// for the order of preference.
        /// </summary>
        private void setLoadedValueToNud(decimal bgn, decimal end, decimal value, decimal defaultValue, SafeNumericUpDown bgnNud, SafeNumericUpDown endNud)
        {
            if (bgn > 0 && end > 0)
            {
                bgnNud.Value = bgn;
                endNud.Value = end;
            }
            else
            {
                if (value != 0)
                {
                    bgnNud.Value = value;
                    endNud.Value = value;
                }
            }
        }

        /// <summary>
        /// Registers a profile in freqProfileList and dictionary and builds its row, checked by
        /// default.
        /// </summary>
        private ListViewItem addParam(FrequencyProfile p)
        {
            freqProfileList.Add(p);
            int smallGear = (int)smallTeethNud.Value;
            ListViewItem item = new ListViewItem();
            item.Text = p.Name;
            // A range already present is scaled by multiplier / divisor and by (teeth + sideband)
            // / teeth, e.g. 100 * 2 / 1 * 17 / 16 = 212.5; otherwise both ends are 0 until
            // updateListView fills them in.
            if (p.Begin.HasValue && p.End.HasValue && p.Divisor != 0)
            {
                p.Begin = (((p.Begin * p.Multiplier) / p.Divisor) * (smallGear + p.Sideband)) / smallGear;
                p.End = (((p.End * p.Multiplier) / p.Divisor) * (smallGear + p.Sideband)) / smallGear;
            }
            else
            {
                p.Begin = 0;
                p.End = 0;
            }
            item.SubItems.Add(p.Type.ToString());
            item.SubItems.Add(p.Begin.Value.ToString("0.#"));
            item.SubItems.Add(p.End.Value.ToString("0.#"));
            item.SubItems.Add(p.Multiplier.Value.ToString("0.#"));
            item.SubItems.Add(p.Divisor.Value.ToString("0.#"));
            item.SubItems.Add(p.Sideband.Value.ToString("0.#"));
            item.Checked = true;
            dictionary.Add(item, p);
            return item;
        }

        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, as a copy.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first of several dropped files is used.
            var path = ((string[])e.Data.GetData(DataFormats.FileDrop, false))[0];
            var type = Path.GetExtension(path).ToLower();

            // The partner file must share the name and folder; a dropped WAV loads .txt and then
            // .csv, so when both exist the .csv is the one kept.
            if (type.Contains(".txt") || type.Contains(".csv"))
            {
                LoadProfileFile(path);

                if (File.Exists(ChangeExtension(path, ".wav")))
                    LoadWaveFile(ChangeExtension(path, ".wav"));
            }
            else if (type.Contains(".wav"))
            {
                LoadWaveFile(path);
                if (File.Exists(ChangeExtension(path, ".txt")))
                    LoadProfileFile(ChangeExtension(path, ".txt"));
                if (File.Exists(ChangeExtension(path, ".csv")))
                    LoadProfileFile(ChangeExtension(path, ".csv"));
            }
        }

        /// <summary>
        /// Stops any playback and resets the play flag before replacing the sound, then redraws the
        /// spectrogram and lines.
        /// </summary>
        private void LoadWaveFile(string path)
        {
            if (waveModifier != null)
                waveModifier.Stop();
            isPlaying = false;
            waveModifier = loadWave(path);
            spectrogram.Update(waveModifier);
            updateLines();
            // Keeps the label's text up to its first colon as the caption, e.g. "WAV: a.wav"
            // becomes "WAV: b.wav".
            wavFilenameLabel.Text = wavFilenameLabel.Text.Split(':')[0] + ": " + Path.GetFileName(path);
        }

        private void LoadProfileFile(string path)
        {
            // Reached from reload or F5 before any profile was loaded; only the lines are redrawn.
            if (path == null)
            {
                updateLines();
                return;
            }
            listView.Items.Clear();

            // Detached so adding the checked rows does not copy states onto profiles midway.
            listView.ItemChecked -= listView_ItemChecked;
            listView.Items.AddRange(loadTable(path).ToArray());
            listView.ItemChecked += listView_ItemChecked;

            // Re-applies three of the group checkboxes to the new rows; with ItemChecked attached
            // again, each change copies the row states onto the profiles.
            changeCheckStatus(this.enableMotorNoiseCheckBox, NoiseType.Motor);
            changeCheckStatus(this.enableGearNoiseCheckBox, NoiseType.Gear);
            changeCheckStatus(this.enableSyncMagnetoneCheckBox, NoiseType.SyncMagnet);

            profileFilenameLabel.Text = profileFilenameLabel.Text.Split(':')[0] + ": " + Path.GetFileName(path);
            profilePath = path;
            // Then sets Enabled on every profile, async ones included, from its group checkbox,
            // overriding the row states.
            setProfileToEnabledValue();
            valueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same folder and name with a new extension, e.g. C:\a\x.csv becomes C:\a\x.wav.
        /// </summary>
        private static string ChangeExtension(string path, string extension)
        {
            return Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + extension);
        }

        private WaveModifier loadWave(string path)
        {
            // The looped object returned by MakeLoop is the one kept, not the freshly loaded one.
            var modifier = new WaveModifier(path);
            return modifier.MakeLoop();
        }

        /// <summary>
        /// While sync is checked, the two slip controls mirror each other; the other control's own
        /// handler writes the same value straight back.
        /// </summary>
        private void bgnSlipNud_ValueChanged(object sender, EventArgs e)
        {
            if (syncCheckBox.Checked)
                endSlipNud.Value = bgnSlipNud.Value;

            valueChanged(sender, e);
        }

        private void endSlipNud_ValueChanged(object sender, EventArgs e)
        {
            if (syncCheckBox.Checked)
                bgnSlipNud.Value = endSlipNud.Value;
            valueChanged(sender, e);
        }

        private void syncCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (syncCheckBox.Checked)
            {
                // Turning sync on sets both slips to their mean, e.g. 0.02 and 0.04 become 0.03.
                decimal av = (bgnSlipNud.Value + endSlipNud.Value) / 2;
                bgnSlipNud.Value = av;
                endSlipNud.Value = av;
            }
            valueChanged(sender, e);
        }

        /// <summary>
        /// Wired to every numeric control in the designer and called by most handlers here, so all
        /// refreshes go through one place.
        /// </summary>
        private void valueChanged(object sender, EventArgs e)
        {
            DeferUpdatingView();
        }

        private void DeferUpdatingView()
        {
            deferredAction.UpdateDeferredAction(() => { updateListView(); updateLines(); });
        }

        private void showSpectrogramButton_Click(object sender, EventArgs e)
        {
            spectrogram.Show();
        }

        private void reloadButton_Click(object sender, EventArgs e)
        {
            LoadProfileFile(profilePath);
        }

        /// <summary>
        /// Also subscribed to the spectrogram window's KeyDown, so F5 (reload) and Ctrl+C (copy
        /// settings) work from either window.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5) LoadProfileFile(profilePath);

            if (e.Control && e.KeyCode == Keys.C)
            {
                sendCommonProfileToClipboard();
            }
        }

        /// <summary>
        /// Takes focus back from a child control when the form's empty area is clicked.
        /// </summary>
        private void Form1_Click(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void copyCommonProfileButton_Click(object sender, EventArgs e)
        {
            sendCommonProfileToClipboard();
        }

        /// <summary>
        /// Writes tab-separated key/value lines whose keys are ones loadTable recognises, so the
        /// text can be pasted into a profile table.
        /// </summary>
        private void sendCommonProfileToClipboard()
        {
            string text = "";
            text += "SmallGearTeeth\t" + smallTeethNud.Value + "\r\n";
            text += GetParametersText("GearnoiseFrequency", bgnGearFreqNud, endGearFreqNud);
            text += GetParametersText("MagnetoneFrequency", bgnMagneFreqNud, endMagneFreqNud);
            text += GetParametersText("Slip", bgnSlipNud, endSlipNud);
            Clipboard.SetText(text);
        }

        private static string GetParametersText(string name, NumericUpDown begin, NumericUpDown end)
        {
            // A zero at either end omits the setting; equal ends give one key, e.g. "Slip\t0.02";
            // different ends give "BeginSlip" and "EndSlip" lines.
            if (begin.Value == 0 || end.Value == 0) return string.Empty;
            if (begin.Value == end.Value) return name + "\t" + begin.Value + "\r\n";
            return "Begin" + name + "\t" + begin.Value + "\r\n" + "End" + name + "\t" + end.Value + "\r\n";
        }

        /// <summary>
        /// Does nothing when the sender is not a CheckBox; otherwise sets every row of that type to
        /// its check state.
        /// </summary>
        private void changeCheckStatus(object sender, NoiseType type)
        {
            var c = sender as CheckBox;
            if (c != null)
            {
                foreach (var v in dictionary)
                {
                    if (v.Value.Type == type)
                        v.Key.Checked = c.Checked;
                }
            }
        }

        /// <summary>
        /// Designer-wired to all four group checkboxes.
        /// </summary>
        private void enabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            setProfileToEnabledValue();
            valueChanged(sender, e);
        }

        /// <summary>
        /// Sets Enabled on each profile from the group checkbox for its type; profiles of any other
        /// type are left unchanged.
        /// </summary>
        private void setProfileToEnabledValue()
        {
            foreach (var v in freqProfileList)
            {
                switch (v.Type)
                {
                    case NoiseType.Motor: v.Enabled = enableMotorNoiseCheckBox.Checked; break;
                    case NoiseType.Gear: v.Enabled = enableGearNoiseCheckBox.Checked; break;
                    case NoiseType.SyncMagnet: v.Enabled = enableSyncMagnetoneCheckBox.Checked; break;
                    case NoiseType.AsyncMagnet: v.Enabled = enableAsyncMagnetoneCheckBox.Checked; break;
                }
            }
        }

        /// <summary>
        /// Builds an SVG the size of half the spectrogram bitmap, with Spectrogram, Background and
        /// Shapes layers, and puts its text on the clipboard.
        /// </summary>
        private void exportSvgButton_Click(object sender, EventArgs e)
        {
            if (spectrogram.Bitmap == null || freqProfileList == null) return;
            int width = spectrogram.Bitmap.Width / 2;
            int height = spectrogram.Bitmap.Height;
            var svg = new Svg.Svg(new Size(width, height));
            var layer = new Svg.SvgLayer("Spectrogram");
            svg.Layers.Add(layer);

            layer = new Svg.SvgLayer("Background");
            var background = new Svg.SvgElement("rect");
            background.Attributes.Add("id", "background");
            background.Attributes.AddRectangle(new Rectangle(0, 0, width, height));
            background.Styles.Add("fill", ColorTranslator.ToHtml(Color.White));
            layer.SvgElements.Add(background);
            svg.Layers.Add(layer);

            // The ends sit a quarter width outside each side, so every path runs past the visible
            // area.
            float x0 = -width / 4f;
            float x1 = width + width / 4f;
            layer = new Svg.SvgLayer("Shapes");
            // Every profile with both ends set is exported, whether or not it is enabled.
            foreach (var profile in freqProfileList)
            {
                Color color = Color.Black;
                double strokeWidth = 3;
                if (profile.Begin.HasValue && profile.End.HasValue)
                {
                    double freqBegin = profile.Begin.Value;
                    double freqEnd = profile.End.Value;
                    double posiB = spectrogram.GetPositionY(freqBegin);
                    double posiE = spectrogram.GetPositionY(freqEnd);
                    double y0 = MathUtils.Lerp(x0, 0, posiB, width, posiE);
                    double y1 = MathUtils.Lerp(x1, 0, posiB, width, posiE);
                    PointF p0 = new PointF(x0, (float)y0);
                    PointF p1 = new PointF(x1, (float)y1);
                    var line = new Svg.SvgElement("path");
                    // The path id is the profile name in lower case with spaces turned into
                    // hyphens.
                    line.Attributes.Add("id", profile.Name.ToLower().Replace(" ", "-"));
                    line.Attributes.AddLinePath(p0, p1);
                    line.Styles.Add("stroke", ColorTranslator.ToHtml(color));
                    line.Styles.Add("stroke-width", strokeWidth.ToString());
                    layer.SvgElements.Add(line);
                }
            }
            svg.Layers.Add(layer);

            Clipboard.SetText(svg.ToString());
        }

        /// <summary>
        /// Only writes a trace to the console on each repaint.
        /// </summary>
        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            Console.Write("Paint");
        }
    }
}
