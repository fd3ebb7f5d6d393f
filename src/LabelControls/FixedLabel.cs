using System.Windows.Forms;

namespace LabelControls
{
    /// <summary>
    /// A label that knows which row slot of its list it shows.
    /// </summary>
    public class FixedLabel : Label
    {
        private int slotIndex;

        public int GetSlotIndex()
        {
            return this.slotIndex;
        }

        public void SetSlotIndex(int index)
        {
            this.slotIndex = index;
        }
    }
}
