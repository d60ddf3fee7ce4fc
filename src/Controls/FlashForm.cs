/*
 * Defines a form that adds nothing to the inherited AnimateForm behaviour.
 */
namespace TelveVik.Controls
{
    public class FlashForm : SingleSurvey.Controls.AnimateForm { }
}
