using System.Linq;
using System.Windows.Forms;
using CamBam.CAD;
using CamBam.UI;
using SquirclePlugin;
using Xunit;
namespace SquirclePlugin.Tests
{
    public class SquircleTests
    {
        CamBamUI ui = new CamBamUI();
        CADView view = new CADView();
        //---------------------------------------------------------------------
        public SquircleTests()
        {
            ui.ActiveView = view;
            CamBamUI.MainUI = ui;
            Squircle.InitPlugin(ui);
        }
        // click the menu item as a user would and give back the form it opened
        SquircleForm Open()
        {
            ui.Menus.mnuPlugins.DropDownItems[0].PerformClick();
            return Application.OpenForms.OfType<SquircleForm>().Last();
        }
        static void Click(Form f, string name)
        {
            ((Button)f.Controls.Find(name, true)[0]).PerformClick();
        }
        //---------------------------------------------------------------------
        [Fact]
        public void MakePolylineAddsClosedOutlineToDrawing()
        {
            SquircleForm f = Open();
            Click(f, "makeButton");
            f.Close();
            Polyline p = Assert.Single(view.CADFile.Entities);
            Assert.True(p.Closed);
            Assert.Equal(360, p.Points.Count);
            Assert.Equal(-50, p.Points.Min(q => q[0]), 6);
            Assert.Equal(50, p.Points.Max(q => q[0]), 6);
            Assert.Equal(-50, p.Points.Min(q => q[1]), 6);
            Assert.Equal(50, p.Points.Max(q => q[1]), 6);
        }
    }
}
