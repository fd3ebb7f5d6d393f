using System.Windows.Forms;

namespace CheckControls
{
    /// <summary>
    /// A check box that knows which row of its list it belongs to.
    /// </summary>
    public class IndexedCheckBox : CheckBox
    {
        private int index;

        public int GetIndex()
        {
            return this.index;
        }

        public void SetIndex(int index)
        {
            this.index = index;
        }
    }
}
