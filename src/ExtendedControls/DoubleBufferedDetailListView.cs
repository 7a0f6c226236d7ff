using System.Windows.Forms;

namespace ExtendedControls
{
    /// <summary>
    /// A double-buffered ListView in Details view with a check box on each item.
    /// </summary>
    public class DoubleBufferedDetailListView : ListView
    {
        public DoubleBufferedDetailListView()
        {
            DoubleBuffered = true;
            View = View.Details;
            CheckBoxes = true;
        }
    }
}
