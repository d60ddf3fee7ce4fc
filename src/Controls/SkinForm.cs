/*
 * Extends FlashForm with an overridable EndResize hook that does nothing.
 */
using System.Windows.Forms;

namespace TelveVik.Controls
{
    public class SkinForm : FlashForm
    {
        /// <summary>
        /// Empty here; subclasses override it to add behavior.
        /// </summary>
        public virtual void EndResize()
        {
        }
    }
}
