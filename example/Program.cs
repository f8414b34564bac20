using System;
using System.Windows.Forms;
using CamBam.UI;
namespace SquirclePlugin
{
    /// <summary>
    /// Does the host's part at start-up: a main window with a Plugins menu, an active view on a
    /// new drawing, and the plug-in loaded into it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            CamBamUI ui = new CamBamUI();
            ui.ActiveView = new CADView();
            CamBamUI.MainUI = ui;
            Squircle.InitPlugin(ui);
            Form main = new Form();
            main.Text = "Host";
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(ui.Menus.mnuPlugins);
            main.MainMenuStrip = menu;
            main.Controls.Add(menu);
            Application.Run(main);
        }
    }
}
