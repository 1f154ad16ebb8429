/*
 * Maximizes a form by passing it through Normal first, and restores a normal window with a sizable
 * border; entering leaves the border unchanged.
 */
using System.Windows.Forms;

namespace DrawInvolute
{
    class FullScreen
    {
        public static void EnterFullScreenMode(Form targetForm)
        {
            targetForm.WindowState = FormWindowState.Normal;
            targetForm.WindowState = FormWindowState.Maximized;
        }

        public static void LeaveFullScreenMode(Form targetForm)
        {
            targetForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            targetForm.WindowState = FormWindowState.Normal;
        }
    }
}
