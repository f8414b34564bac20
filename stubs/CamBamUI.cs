// Stand-in for the host CAD program's API: only the members that the plug-in calls.
// The host itself is not rebuilt here.
using System;
using System.Linq;
using System.Windows.Forms;
using CamBam.CAD;
namespace CamBam.UI
{
    /// <summary>
    /// The host's main UI, handed to the plug-in at start-up.
    /// </summary>
    public class CamBamUI
    {
        public static CamBamUI MainUI;
        public Menus Menus = new Menus();
        public ICADView ActiveView;
    }
    // ---------------------------------------------------
    // menus of the main window
    public class Menus
    {
        public ToolStripMenuItem mnuPlugins = new ToolStripMenuItem("Plugins");
    }
    // ---------------------------------------------------
    public interface ICADView
    {
        CADFile CADFile { get; }
        void RefreshView();
    }
    // ---------------------------------------------------
    // the drawing view; a refresh writes one line for each polyline in its drawing
    public class CADView : ICADView
    {
        public CADFile CADFile { get; } = new CADFile();
        //---------------------------------------------------------------------
        public void RefreshView()
        {
            foreach (Polyline p in CADFile.Entities)
            {
                Console.WriteLine("Polyline: {0} points, closed {1}, x {2} to {3}, y {4} to {5}",
                    p.Points.Count, p.Closed, p.Points.Min(q => q[0]), p.Points.Max(q => q[0]),
                    p.Points.Min(q => q[1]), p.Points.Max(q => q[1]));
            }
        }
    }
}
