/*
 * Adds a squircle entry to CamBam's Plugins menu and keeps the dialog's settings in static Params
 * fields, so values outlive each form for the rest of the session. InitPlugin attaches the click
 * handler. Each click opens a new form at the stored position.
 */
using System;
using System.Windows.Forms;
using CamBam.UI;
using CamBam.Util;
namespace SquirclePlugin
{
    /// <summary>
    /// Squircle Plugin for CamBam
    /// </summary>
    public class Squircle
    {
        //---------------------------------------------------------------------
        public Squircle()
        {
        }
        /// <summary>
        /// Builds one menu item wired to SquirclePlugin_Click and appends it to the host's plugin
        /// menu; each call adds another item.
        /// </summary>
        public static void InitPlugin(CamBamUI ui)
        {
            // create tools menu, 
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = TextTranslation.Translate("Squircle Constructor"); // translate the display string
            item.Click += SquirclePlugin_Click;
            ui.Menus.mnuPlugins.DropDownItems.Add(item);
        }
        // called when tool menu is clicked
        public static void SquirclePlugin_Click(object source, EventArgs ev)
        {
            SquircleForm frm = new SquircleForm();
            // The form uses a manual start position, so it appears here; the close button writes
            // its last position back.
            frm.DesktopLocation = new System.Drawing.Point(Params.formXpos, Params.formYpos);
            frm.Show();
        }

    }
    // ---------------------------------------------------
    // store parameter and values of gui
    class Params
    {
        public static string version = "1.0.2"; // Version info

        // initial values
        public static double power = 2.0;
        /// <summary>
        /// Half of the X and Y dimensions: the form shows twice these values and halves what is
        /// typed.
        /// </summary>
        public static double ra = 50;
        public static double rb = 50;
        public static double ox = 0.0;
        public static double oy = 0.0;
        public static double acc = 1.0;
        public static double len = 1.0;
        public static bool byAngle = true;
        public static int formXpos = 50;
        public static int formYpos = 50;
    }
}
