using System;
using System.Windows.Forms;

namespace ExtendedControls
{
    /// <summary>
    /// A NumericUpDown whose Value clamps to Minimum..Maximum instead of throwing.
    /// </summary>
    public class SafeNumericUpDown : NumericUpDown
    {
        public new decimal Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }
    }
}
