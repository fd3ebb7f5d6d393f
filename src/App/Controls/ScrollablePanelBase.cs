/*
 * Abstract panel holding scroll state for subclasses: a float factor that starts at 1 and integer
 * position and range that start at 0. Each subclass implements the increase and decrease steps,
 * with the flag choosing a small or large step.
 */
using System.Windows.Forms;

namespace App.Controls
{
    public abstract class ScrollablePanelBase : Panel
    {
        public ScrollablePanelBase() : base()
        {
            scrollFactor = 1f;
        }

        public abstract void ScrollIncrease(bool large);

        public abstract void ScrollDescrease(bool large);

        public float ScrollFactor
        {
            get
            {
                return scrollFactor;
            }
            set
            {
                scrollFactor = value;
            }
        }

        public int ScrollPosition
        {
            get
            {
                return scrollPosition;
            }
            set
            {
                scrollPosition = value;
            }
        }

        protected float scrollFactor;

        protected int scrollPosition = 0;

        /// <summary>
        /// No property exposes this, so only subclasses can read or set the range.
        /// </summary>
        protected int scrollRange = 0;
    }
}
