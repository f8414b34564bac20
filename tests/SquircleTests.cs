/*
 * Drives the Squircle plug-in as a user would: through its Plugins menu item and its form's boxes
 * and buttons. It then checks the polyline added to the active view and the values that a later
 * form shows. Host, built once for the class, loads the plug-in and opens the first form. Each
 * test points the host at a fresh CADView and opens its own form, so entities never carry over.
 * Press closes the modal message boxes a button raises, and their titles show the errors and
 * warnings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CamBam.CAD;
using CamBam.UI;
using Xunit;
namespace SquirclePlugin.Tests
{
    /// <summary>
    /// The host's start-up, once for the run: InitPlugin, then the first form opened from the menu.
    /// </summary>
    public class Host
    {
        public CamBamUI ui = new CamBamUI();
        /// <summary>
        /// Stays open for the whole run so its defaults can be checked; Dispose spares it.
        /// </summary>
        public SquircleForm first;
        public Host()
        {
            ui.ActiveView = new CADView();
            CamBamUI.MainUI = ui;
            Squircle.InitPlugin(ui);
            first = SquircleTests.Open(ui);
        }
    }
    //---------------------------------------------------------------------
    public class SquircleTests : IClassFixture<Host>, IDisposable
    {
        static readonly string[] boxNames = { "powerTB", "radXTB", "radYTB", "origXTB", "origYTB", "accTB", "edgeTB" };
        Host host;
        /// <summary>
        /// xUnit builds a new test-class instance per test, so each test starts with an empty
        /// drawing.
        /// </summary>
        CADView view = new CADView();
        SquircleForm f;
        //---------------------------------------------------------------------
        public SquircleTests(Host host)
        {
            this.host = host;
            // Set before the form is opened; the tests read the made polyline back from view.
            host.ui.ActiveView = view;
            f = Open(host.ui);
        }
        public void Dispose()
        {
            // ToList takes a copy so OpenForms is not enumerated while forms are disposed; every
            // test's forms go, host.first never.
            foreach (Form open in Application.OpenForms.OfType<SquircleForm>().Where(o => o != host.first).ToList()) { open.Dispose(); }
        }
        //---------------------------------------------------------------------
        // click the menu item as a user would and give back the form it opened
        public static SquircleForm Open(CamBamUI ui)
        {
            // Takes the first Plugins item, which LoadAddsOneMenuItem checks is the only one.
            ui.Menus.mnuPlugins.DropDownItems[0].PerformClick();
            return Application.OpenForms.OfType<SquircleForm>().Last();
        }
        static T Get<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; a missing name throws IndexOutOfRangeException.
            return (T)form.Controls.Find(name, true)[0];
        }
        static string[] Boxes(Form form)
        {
            return boxNames.Select(n => Get<TextBox>(form, n).Text).ToArray();
        }
        // fills the boxes in the order of boxNames; the last argument picks Angle or Edge Length
        void Fill(string power, string dimX, string dimY, string origX, string origY, string acc, string edge, bool byAngle)
        {
            string[] values = { power, dimX, dimY, origX, origY, acc, edge };
            for (int i = 0; i < values.Length; i++) { Get<TextBox>(f, boxNames[i]).Text = values[i]; }
            Get<RadioButton>(f, byAngle ? "angRB" : "edgRB").Checked = true;
        }
        // presses a button and closes each message box that it opens, giving back their titles
        List<string> Press(string button)
        {
            List<string> titles = new List<string>();
            // A Windows Forms timer ticks on the UI thread, and a modal box runs its own message
            // loop, so ticks still fire while PerformClick is blocked inside it.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // Each modal form is closed in turn and its title kept, which may be empty.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(b => b.Modal).ToList())
                {
                    titles.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            Get<Button>(f, button).PerformClick();
            // With no modal box, PerformClick returns at once and the list stays empty.
            timer.Dispose();
            return titles;
        }
        //---------------------------------------------------------------------
        [Fact]
        public void LoadAddsOneMenuItem()
        {
            Assert.Equal("Squircle Constructor", Assert.Single(host.ui.Menus.mnuPlugins.DropDownItems.Cast<ToolStripItem>()).Text);
        }
        [Fact]
        public void FirstFormOpensModelessWithDefaults()
        {
            Assert.False(host.first.Modal);
            Assert.Equal(new Point(50, 50), host.first.DesktopLocation);
            // Order follows boxNames: power, X and Y dimensions, origin X and Y, accuracy, edge
            // length.
            Assert.Equal(new[] { "2", "100", "100", "0", "0", "1", "1" }, Boxes(host.first));
            Assert.True(Get<RadioButton>(host.first, "angRB").Checked);
        }
        [Fact]
        public void PlotByAngleFillsEdgeLengthAndPoints()
        {
            Fill("2", "100", "100", "0", "0", "1", "1", true);
            Assert.Empty(Press("plotButton"));
            Assert.Equal("0.87266", Get<TextBox>(f, "edgeTB").Text);
            // The point count is 360 divided by the accuracy here, as 7200 at 0.05 also shows.
            Assert.Equal("360", Get<TextBox>(f, "nPointsTB").Text);
        }
        [Fact]
        public void PlotByEdgeLengthFillsAccuracyAndPoints()
        {
            Fill("2", "100", "100", "0", "0", "1", "1", false);
            Assert.Empty(Press("plotButton"));
            Assert.Equal("1.14592", Get<TextBox>(f, "accTB").Text);
            Assert.Equal("312", Get<TextBox>(f, "nPointsTB").Text);
        }
        [Fact]
        public void MakePolylineAddsClosedOutlineAtOrigin()
        {
            // 80 by 40 are full widths: below, the half-axes are 40 and 20 about (10, 5), so x
            // runs from -30 to 50 and y from -15 to 25.
            Fill("4", "80", "40", "10", "5", "1", "1", true);
            Assert.Empty(Press("makeButton"));
            Polyline p = Assert.Single(view.CADFile.Entities);
            Assert.True(p.Closed);
            Assert.Equal(360, p.Points.Count);
            // The outline starts straight above the origin: (10, 5 + 20, 0).
            Assert.Equal(new[] { 10.0, 25.0, 0.0 }, p.Points[0]);
            Assert.All(p.Points, q => Assert.Equal(1, Math.Pow(Math.Abs((q[0] - 10) / 40), 4) + Math.Pow(Math.Abs((q[1] - 5) / 20), 4), 9));
            Assert.Equal(-30, p.Points.Min(q => q[0]), 9);
            Assert.Equal(50, p.Points.Max(q => q[0]), 9);
            Assert.Equal(-15, p.Points.Min(q => q[1]), 9);
            Assert.Equal(25, p.Points.Max(q => q[1]), 9);
        }
        [Theory]
        [InlineData("powerTB", "abc", "")]
        [InlineData("powerTB", "0", "")]
        [InlineData("radYTB", "-4", "")]
        [InlineData("accTB", "0", "")]
        [InlineData("accTB", "0.01", "Error...")]
        public void RejectedInputAddsAndStoresNothing(string box, string value, string title)
        {
            // A valid plot fills the derived boxes; stored is what a later form must still show.
            Fill("3", "60", "30", "1", "2", "2", "1", true);
            Press("plotButton");
            string[] stored = Boxes(f);
            Get<TextBox>(f, box).Text = value;
            // An empty title is expected for most rejections, "Error..." for accuracy 0.01.
            Assert.Contains(title, Press("makeButton"));
            Assert.Empty(view.CADFile.Entities);
            // A new form shows whether the rejected value was kept; it must not be.
            Assert.Equal(stored, Boxes(Open(host.ui)));
        }
        [Fact]
        public void ManyStepsWarnAndGoOn()
        {
            Fill("2", "100", "100", "0", "0", "0.05", "1", true);
            // 360 / 0.05 = 7200 points: one warning box, then the polyline is still made.
            Assert.Equal(new[] { "Warning..." }, Press("makeButton"));
            Assert.Equal(7200, Assert.Single(view.CADFile.Entities).Points.Count);
        }
        [Fact]
        public void NextFormShowsStoredValuesWhereCloseLeftIt()
        {
            Fill("3", "60", "30", "1", "2", "2", "1", false);
            Press("plotButton");
            string[] stored = Boxes(f);
            // Moved off the default (50, 50) so the next form's position proves it was remembered.
            f.Location = new Point(120, 90);
            Press("closeButton");
            SquircleForm next = Open(host.ui);
            Assert.Equal(new Point(120, 90), next.DesktopLocation);
            Assert.Equal(stored, Boxes(next));
            Assert.True(Get<RadioButton>(next, "edgRB").Checked);
        }
        [Fact]
        public void AboutOpensAboutDialog()
        {
            Assert.Equal(new[] { "About..." }, Press("aboutButton"));
        }
    }
}
