/*
 * Computes a superellipse (squircle) outline, previews it on a panel and adds it to the active
 * CamBam drawing as a closed polyline. getData parses and validates the text boxes and copies
 * accepted values back to Params. makePolyline calls getData, samples one quadrant and mirrors it
 * into lineX/lineY. For Plot, drawShape then scales the preview and gPanel_Paint draws it; for
 * Make, makeButton_Click turns the same lists into a Polyline. Point spacing is entered either as
 * an angle step or as an edge length, and each is derived from the other.
 */
using CamBam.UI;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using CamBam.Util;

using CamBam.CAD;
using System.Linq;

namespace SquirclePlugin
{
    /// <summary> Plugin for CamBam to construct squircle outlines integrated with CamBam.
    /// </summary>
    public class SquircleForm : System.Windows.Forms.Form
    
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox powerTB;
        private System.Windows.Forms.TextBox radXTB;
        private System.Windows.Forms.TextBox radYTB;
        private System.Windows.Forms.TextBox origXTB;
        private System.Windows.Forms.TextBox origYTB;
        /// <summary>
        /// Angle step in degrees between samples within a quadrant.
        /// </summary>
        private System.Windows.Forms.TextBox accTB;
        private System.Windows.Forms.Button plotButton;
        private System.Windows.Forms.Button makeButton;
        private Panel gPanel;
        private Button aboutButton;
        private Label label7;
        /// <summary>
        /// Display only, since it is disabled in the designer; shows four times the per-quadrant
        /// count.
        /// </summary>
        private TextBox nPointsTB;
        private Label label8;
        private Label label9;
        private TextBox edgeTB;
        private GroupBox groupBox1;
        /// <summary>
        /// Neither radio button has text: the Angle and Edge Length labels beside them tell them
        /// apart, and angRB selects angle mode.
        /// </summary>
        private RadioButton edgRB;
        private RadioButton angRB;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        //-----------------------------------------------------------------------------------------------------
        // Design generated code
        //-----------------------------------------------------------------------------------------------------
        #region Designer

        private void InitializeComponent()
        {
            this.closeButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.powerTB = new System.Windows.Forms.TextBox();
            this.radXTB = new System.Windows.Forms.TextBox();
            this.radYTB = new System.Windows.Forms.TextBox();
            this.origXTB = new System.Windows.Forms.TextBox();
            this.origYTB = new System.Windows.Forms.TextBox();
            this.accTB = new System.Windows.Forms.TextBox();
            this.plotButton = new System.Windows.Forms.Button();
            this.makeButton = new System.Windows.Forms.Button();
            this.gPanel = new System.Windows.Forms.Panel();
            this.aboutButton = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.nPointsTB = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.edgeTB = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edgRB = new System.Windows.Forms.RadioButton();
            this.angRB = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(241, 309);
            this.closeButton.Margin = new System.Windows.Forms.Padding(2);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(89, 25);
            this.closeButton.TabIndex = 0;
            this.closeButton.Tag = "t";
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 46);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 1;
            this.label1.Tag = "t";
            this.label1.Text = "Power";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 90);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 2;
            this.label2.Tag = "t";
            this.label2.Text = "Dim-X";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(190, 90);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 3;
            this.label3.Tag = "t";
            this.label3.Text = "Dim-Y";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 138);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 4;
            this.label4.Tag = "t";
            this.label4.Text = "Orig-X";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(191, 138);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 13);
            this.label5.TabIndex = 5;
            this.label5.Tag = "t";
            this.label5.Text = "Orig-Y";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(107, 169);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 6;
            this.label6.Tag = "t";
            this.label6.Text = "Accuracy";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // powerTB
            // 
            this.powerTB.Location = new System.Drawing.Point(103, 42);
            this.powerTB.Margin = new System.Windows.Forms.Padding(2);
            this.powerTB.Name = "powerTB";
            this.powerTB.Size = new System.Drawing.Size(68, 20);
            this.powerTB.TabIndex = 7;
            // 
            // radXTB
            // 
            this.radXTB.Location = new System.Drawing.Point(103, 86);
            this.radXTB.Margin = new System.Windows.Forms.Padding(2);
            this.radXTB.Name = "radXTB";
            this.radXTB.Size = new System.Drawing.Size(68, 20);
            this.radXTB.TabIndex = 8;
            // 
            // radYTB
            // 
            this.radYTB.Location = new System.Drawing.Point(264, 86);
            this.radYTB.Margin = new System.Windows.Forms.Padding(2);
            this.radYTB.Name = "radYTB";
            this.radYTB.Size = new System.Drawing.Size(68, 20);
            this.radYTB.TabIndex = 9;
            // 
            // origXTB
            // 
            this.origXTB.Location = new System.Drawing.Point(103, 135);
            this.origXTB.Margin = new System.Windows.Forms.Padding(2);
            this.origXTB.Name = "origXTB";
            this.origXTB.Size = new System.Drawing.Size(68, 20);
            this.origXTB.TabIndex = 10;
            // 
            // origYTB
            // 
            this.origYTB.Location = new System.Drawing.Point(264, 135);
            this.origYTB.Margin = new System.Windows.Forms.Padding(2);
            this.origYTB.Name = "origYTB";
            this.origYTB.Size = new System.Drawing.Size(68, 20);
            this.origYTB.TabIndex = 11;
            // 
            // accTB
            // 
            this.accTB.Location = new System.Drawing.Point(103, 184);
            this.accTB.Margin = new System.Windows.Forms.Padding(2);
            this.accTB.Name = "accTB";
            this.accTB.Size = new System.Drawing.Size(68, 20);
            this.accTB.TabIndex = 12;
            // 
            // plotButton
            // 
            this.plotButton.Location = new System.Drawing.Point(241, 252);
            this.plotButton.Margin = new System.Windows.Forms.Padding(2);
            this.plotButton.Name = "plotButton";
            this.plotButton.Size = new System.Drawing.Size(89, 27);
            this.plotButton.TabIndex = 13;
            this.plotButton.Tag = "t";
            this.plotButton.Text = "Plot";
            this.plotButton.UseVisualStyleBackColor = true;
            this.plotButton.Click += new System.EventHandler(this.plotButton_Click);
            // 
            // makeButton
            // 
            this.makeButton.Location = new System.Drawing.Point(81, 250);
            this.makeButton.Margin = new System.Windows.Forms.Padding(2);
            this.makeButton.Name = "makeButton";
            this.makeButton.Size = new System.Drawing.Size(89, 29);
            this.makeButton.TabIndex = 14;
            this.makeButton.Tag = "t";
            this.makeButton.Text = "Make Polyline";
            this.makeButton.UseVisualStyleBackColor = true;
            this.makeButton.Click += new System.EventHandler(this.makeButton_Click);
            // 
            // gPanel
            // 
            this.gPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gPanel.Location = new System.Drawing.Point(359, 17);
            this.gPanel.Margin = new System.Windows.Forms.Padding(2);
            this.gPanel.MaximumSize = new System.Drawing.Size(335, 326);
            this.gPanel.Name = "gPanel";
            this.gPanel.Size = new System.Drawing.Size(335, 326);
            this.gPanel.TabIndex = 15;
            this.gPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.gPanel_Paint);
            // 
            // aboutButton
            // 
            this.aboutButton.Location = new System.Drawing.Point(32, 309);
            this.aboutButton.Margin = new System.Windows.Forms.Padding(2);
            this.aboutButton.Name = "aboutButton";
            this.aboutButton.Size = new System.Drawing.Size(138, 25);
            this.aboutButton.TabIndex = 16;
            this.aboutButton.Tag = "t";
            this.aboutButton.Text = "About Squircle Plugin";
            this.aboutButton.UseMnemonic = false;
            this.aboutButton.UseVisualStyleBackColor = true;
            this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(261, 192);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 13);
            this.label7.TabIndex = 17;
            this.label7.Tag = "t";
            this.label7.Text = "No of Points";
            // 
            // nPointsTB
            // 
            this.nPointsTB.Enabled = false;
            this.nPointsTB.Location = new System.Drawing.Point(264, 208);
            this.nPointsTB.Margin = new System.Windows.Forms.Padding(2);
            this.nPointsTB.Name = "nPointsTB";
            this.nPointsTB.Size = new System.Drawing.Size(68, 20);
            this.nPointsTB.TabIndex = 18;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 212);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 13);
            this.label8.TabIndex = 19;
            this.label8.Tag = "t";
            this.label8.Text = "Edge Length";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 184);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(34, 13);
            this.label9.TabIndex = 20;
            this.label9.Tag = "t";
            this.label9.Text = "Angle";
            // 
            // edgeTB
            // 
            this.edgeTB.Location = new System.Drawing.Point(103, 208);
            this.edgeTB.Margin = new System.Windows.Forms.Padding(2);
            this.edgeTB.Name = "edgeTB";
            this.edgeTB.Size = new System.Drawing.Size(68, 20);
            this.edgeTB.TabIndex = 21;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edgRB);
            this.groupBox1.Controls.Add(this.angRB);
            this.groupBox1.Location = new System.Drawing.Point(174, 169);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(53, 60);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "t";
            this.groupBox1.Text = "Select";
            // 
            // edgRB
            // 
            this.edgRB.AutoSize = true;
            this.edgRB.Location = new System.Drawing.Point(19, 43);
            this.edgRB.Margin = new System.Windows.Forms.Padding(2);
            this.edgRB.Name = "edgRB";
            this.edgRB.Size = new System.Drawing.Size(14, 13);
            this.edgRB.TabIndex = 1;
            this.edgRB.TabStop = true;
            this.edgRB.UseVisualStyleBackColor = true;
            // 
            // angRB
            // 
            this.angRB.AutoSize = true;
            this.angRB.Location = new System.Drawing.Point(19, 17);
            this.angRB.Margin = new System.Windows.Forms.Padding(2);
            this.angRB.Name = "angRB";
            this.angRB.Size = new System.Drawing.Size(14, 13);
            this.angRB.TabIndex = 0;
            this.angRB.TabStop = true;
            this.angRB.UseVisualStyleBackColor = true;
            // 
            // SquircleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(710, 365);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.edgeTB);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nPointsTB);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.aboutButton);
            this.Controls.Add(this.gPanel);
            this.Controls.Add(this.makeButton);
            this.Controls.Add(this.plotButton);
            this.Controls.Add(this.accTB);
            this.Controls.Add(this.origYTB);
            this.Controls.Add(this.origXTB);
            this.Controls.Add(this.radYTB);
            this.Controls.Add(this.radXTB);
            this.Controls.Add(this.powerTB);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.closeButton);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SquircleForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Squircle Plugin for CamBam";
            this.Load += new System.EventHandler(this.SquircleForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
        private string Vers = Params.version;// Version info

        /// <summary>
        /// Working copies of the shared Params values, loaded when the form is created and replaced
        /// by getData on each Plot or Make.
        /// </summary>
        double power = Params.power;
        double ra = Params.ra;
        double rb = Params.rb;
        double ox = Params.ox;
        double oy = Params.oy;
        double acc = Params.acc;
        double len = Params.len;
        /// <summary>
        /// One quadrant of samples, indices 0 to numPts, filled by makePolyline.
        /// </summary>
        double[] x;
        double[] y;
        /// <summary>
        /// Samples per quadrant, 90 divided by the accuracy; a 1 degree step gives 90.
        /// </summary>
        int numPts = 90;
        /// <summary>
        /// The full outline, four quadrants in sequence, with the last point repeating the first.
        /// </summary>
        List<double> lineX = new List<double>();
        List<double> lineY = new List<double>();
        /// <summary>
        /// Drawing units per preview pixel before sf is applied; set by drawShape.
        /// </summary>
        double scale = 1;
        /// <summary>
        /// Fraction of the 400 pixel reference box the shape fills, so its larger span covers 300
        /// pixels.
        /// </summary>
        double sf = .75;
        double xmax = Double.MinValue;
        double xmin = Double.MaxValue;
        double ymin = Double.MaxValue;
        double ymax = Double.MinValue;
        /// <summary>
        /// Reference box for scaling; xoff and yoff give the pixel where the shape's origin lands.
        /// </summary>
        int xsize = 400;
        int ysize = 400;
        int xoff = 165;
        int yoff = 165;
        bool byAngle = Params.byAngle;
        /// <summary>
        /// Set by a Plot after computing; the paint handler draws the outline only while this is
        /// set.
        /// </summary>
        bool plotNow;

        /// <summary>
        /// Taken once in the constructor from the view active at that moment; Make adds to this
        /// file.
        /// </summary>
        ICADView view;
        CADFile file;
        //------------------------------------------------------------
        public SquircleForm()
        {

            InitializeComponent();
            TextTranslation.Translate(this); // All free text marked as "t" within the developer. 
            // Fills the boxes from the Params-based fields, so a reopened form shows the last
            // accepted values.
            setData();
            view = CamBamUI.MainUI.ActiveView;
            file = view.CADFile;
        }
        //------------------------------------------------------------

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Stores the position so the next form opens at the same place.
            Params.formXpos = this.Left;
            Params.formYpos = this.Top;
            Close();
        }
        //------------------------------------------------------------

        private void plotButton_Click(object sender, EventArgs e)
        {
            makePolyline(true);
        }
        //------------------------------------------------------------
        void setData()
        {
            powerTB.Text = power.ToString();
            // Shows the full dimension, twice the stored half-size.
            radXTB.Text = (ra * 2.0).ToString();
            radYTB.Text = (rb * 2.0).ToString();
            origXTB.Text = ox.ToString();
            origYTB.Text = oy.ToString();
            accTB.Text = acc.ToString();
            edgeTB.Text = len.ToString();
            // 220 × 0.75 truncates to 165 px, the panel point mapped to the shape's origin.
            xoff = (int)(220.0 * sf);
            yoff = (int)(220.0 * sf);
            // determine byAngle/Edge
            angRB.Checked =  byAngle;
            edgRB.Checked = !byAngle;
        }
        //------------------------------------------------------------
        bool getData()
        {
            // Each check below can clear this and show its own message, so one call may report
            // several problems.
            bool decision = true;
            // Holds the label and text of the field being parsed, so the error message names the
            // one that failed.
            string take = "";
            try
            {
                // Values
                take = TextTranslation.Translate("Power") + ": " + powerTB.Text;
                power = Double.Parse(powerTB.Text);
                take = TextTranslation.Translate("X-Rad") + ": " + radXTB.Text;
                // The box holds the full width, so ra is half of it; 100 gives 50.
                ra = Double.Parse(radXTB.Text) / 2.0;
                take = TextTranslation.Translate("Y-Rad") + ": " + radYTB.Text;
                rb = Double.Parse(radYTB.Text) / 2.0;
                take = TextTranslation.Translate("X-Orig") + ": " + origXTB.Text;
                ox = Double.Parse(origXTB.Text);
                take = TextTranslation.Translate("Y-Orig") + ": " + origYTB.Text;
                oy = Double.Parse(origYTB.Text);
                byAngle = angRB.Checked;
                if(angRB.Checked)
                {
                    take = TextTranslation.Translate("Accuracy") + ": " + accTB.Text;
                    acc = Double.Parse(accTB.Text);
                    // Arc length of an acc-degree step on the mean radius: acc 1 with ra = rb = 50
                    // gives 50 × π/180 ≈ 0.87266.
                    len = Math.Round(acc * (ra + rb) / 2.0 * Math.PI / 180.0, 5); // calculate edge len
                    edgeTB.Text = len.ToString();
                }
                else
                {
                    take = TextTranslation.Translate("Edge Length") + ": " + edgeTB.Text;
                    len = Double.Parse(edgeTB.Text);
                    // Inverse of the angle case: edge 0.87266 on ra = rb = 50 gives back about 1
                    // degree.
                    acc = Math.Round(len * 2.0 / (ra + rb) * 180.0 / Math.PI, 5);
                    accTB.Text = acc.ToString();
                }
            }
            catch (Exception)
            {
                // A parse failure reports the field held in take and returns before the point
                // count or Params change.
                System.Windows.Forms.MessageBox.Show(TextTranslation.Translate("Error in data field") + ":\n" + take);
                return false;
            }
            // calculate number of points
            numPts = (int)(90.0 / acc);
            // The cast truncates: acc 0.7 gives 90/0.7 = 128.57, so 128 per quadrant and 512
            // shown.
            nPointsTB.Text = (numPts*4).ToString();
            // Above 5000 per quadrant (a step under about 0.018 degrees) the input is rejected;
            // above 1000 only a warning is shown.
            if(numPts > 5000) 
            {
                System.Windows.Forms.MessageBox.Show(TextTranslation.Translate("This accuracy results in") + " " + numPts*4 + " " + TextTranslation.Translate("points"),TextTranslation.Translate("Error..."));
                decision = false;
            }
            else if (numPts > 1000)
            {
                System.Windows.Forms.MessageBox.Show(TextTranslation.Translate("This accuracy results in") + " " + numPts*4 + " " + TextTranslation.Translate("points."), TextTranslation.Translate("Warning..."));
            }

            // Check data for errors
            if (acc <= 0)
            {
                System.Windows.Forms.MessageBox.Show(TextTranslation.Translate("Accuracy must be > 0.0 "));
                decision = false;
            }
            else if (numPts < 1)
            {
                // The truncated quotient is 0 once acc exceeds 90.
                System.Windows.Forms.MessageBox.Show(TextTranslation.Translate("Accuracy must be <= 90.0 "));
                decision = false;
            }
            if (power <= 0)
            {
                System.Windows.Forms.MessageBox.Show(TextTranslation.Translate("Power value must be > 0.0 "));
                decision = false;
            }
            // ra and rb are the halves, so a zero or negative dimension in either box fails here.
            if (ra <= 0 || rb <= 0)
            {
                System.Windows.Forms.MessageBox.Show(TextTranslation.Translate("Dimensions must be > zero"));
                decision = false;
            }
            // Values are now stored so value doesn't get lost when closing form
            if (decision)
            {
                // Only fully valid input is written back, so Params keeps the last accepted set.
                Params.power = power;
                Params.ra = ra;
                Params.rb = rb;
                Params.ox = ox;
                Params.oy = oy;
                Params.acc = acc; 
                Params.len = len;
                Params.byAngle = byAngle;
            }
            return decision;
        }
        //.------------------------------------------------------------------------------------------
        // Do the math and build polyline
        void makePolyline(bool drawIt)
        {
            // Emptied before validation, so after rejected input the lists stay empty and
            // makeButton_Click stops.
            lineX = new List<double>();
            lineY = new List<double>();
            if (getData())  // ok?
            {
                this.x = new double[numPts + 1];
                this.y = new double[numPts + 1];
                double t;
                double x;
                double y;
                string st = "";
                for (int i = 0; i <= numPts; i++)
                {
                    // t is measured from the +Y axis, so i = 0 is the top point (0, rb), set
                    // directly where tan t is 0.
                    if (i > 0) // avoid overflow
                    {
                        // Steps t by π/2 / numPts, reaching π/2 at i = numPts.
                        t = Math.PI / 2.0 / numPts * i;
                        // Solves (x/ra)^p + (y/rb)^p = 1 with x = y·tan t, so res is x^p. With ra
                        // = rb = 50, p = 2 and t = 45°, res = 1/(1/2500 + 1/2500) = 1250, giving x
                        // = y ≈ 35.36.
                        double res = 1.0 / (1.0 / Math.Pow(rb * Math.Tan(t), power) + 1.0 / Math.Pow(ra, power));
                        x = Math.Pow(res, 1.0 / power);
                        y = x / Math.Tan(t);
                    }
                    else
                    {
                        x = 0.0;
                        y = rb;
                    }
                    st = st + "\n" + i + ": " + x + ", " + y;
                    this.x[i] = x;
                    this.y[i] = y;
                }
                // Write points to polyline
                for (int i = 0; i <= numPts; i++)
                {
                    // First quadrant runs from (0, rb) to about (ra, 0).
                    lineX.Add(this.x[i]);
                    lineY.Add(this.y[i]);
                    st = st + "\nQ1i=" + i;
                }
                // Mirrors in the x axis, runs backwards and skips i = numPts, already added; it
                // ends at (0, -rb).
                for (int i = numPts - 1; i >= 0; i--)
                {
                    lineX.Add(this.x[i]);
                    lineY.Add(-this.y[i]);
                    st = st + "\nQ2i=" + i;
                }
                // Mirrors through the origin, starting at i = 1 because (0, -rb) is already
                // present.
                for (int i = 1; i <= numPts; i++)
                {
                    lineX.Add(-this.x[i]);
                    lineY.Add(-this.y[i]);
                    st = st + "\nQ3i=" + i;
                }
                // Returns to (0, rb); with numPts = 90 the lists hold 4 × 90 + 1 = 361 points, the
                // last equal to the first.
                for (int i = numPts - 1; i >= 0; i--)
                {
                    lineX.Add(-this.x[i]);
                    lineY.Add(this.y[i]);
                    st = st + "\nQ4i=" + i;
                }
                plotNow = drawIt; // ready to draw
                if (drawIt) { drawShape(); } // just refresh panel
            }
        }
        //---------------------------------------------------------
        void getRange()     // used to determine plotting grid
        {
            // Reset to opposite extremes so the first point sets all four bounds.
            xmax = Double.MinValue;
            xmin = Double.MaxValue;
            ymin = Double.MaxValue;
            ymax = Double.MinValue;
            for (int i = 0; i < lineX.Count; i++)
            {
                if (lineX.ElementAt(i) < xmin) { xmin = lineX.ElementAt(i); }
                if (lineX.ElementAt(i) > xmax) { xmax = lineX.ElementAt(i); }
                if (lineY.ElementAt(i) < ymin) { ymin = lineY.ElementAt(i); }
                if (lineY.ElementAt(i) > ymax) { ymax = lineY.ElementAt(i); }
            }
        }

        //----------------------------------------------------------
        void drawShape() // build grid whenever new shape is made
        {
            getRange();
            // The larger span per 400 px governs, keeping the aspect ratio; a 100 by 50 outline
            // gives scale 0.25.
            double sx = (xmax - xmin) / xsize; // calculate possible scaling
            double sy = (ymax - ymin) / ysize;  // calculate possible scaling
            scale = sx;
            if (scale < sy)
            {
                scale = sy;
            }
            // Triggers gPanel_Paint, which uses the scale just set.
            gPanel.Refresh();
        }

        //------------------------------------------------------------------
        // refresh of panel, draw the lines only
        private void gPanel_Paint(object sender, PaintEventArgs e) // draw graphic on panel
        {
            Graphics g = gPanel.CreateGraphics();
            Brush bg = new SolidBrush(Color.White);
            // Clears a 400 by 400 box in white, larger than the 335 px panel.
            Rectangle r = new Rectangle(0, 0, xsize, ysize);
            // clear
            g.FillRectangle(bg, r);
            bg.Dispose();
            // With no pending plot, the panel is only blanked.
            if (!plotNow) { g.Dispose(); return; }
            // plot
            Pen p;
            p = new Pen(Color.Red, 1);
            for (int i = 0; i < lineX.Count - 1; i++)
            {
                // Pixel = offset + value × sf / scale; with ra = 50 and scale 0.25, x = 50 maps to
                // 165 + 150 = 315. Screen y grows downward, so the preview is mirrored about the x
                // axis, which for this symmetric outline gives the same figure.
                int x1 = xoff + (int)Math.Round(lineX.ElementAt(i) * sf / scale);
                int y1 = yoff + (int)Math.Round(lineY.ElementAt(i) * sf / scale);
                int x2 = xoff + (int)Math.Round(lineX.ElementAt(i + 1) * sf / scale);
                int y2 = yoff + (int)Math.Round(lineY.ElementAt(i + 1) * sf / scale);
                Point p1 = new Point(x1, y1);
                Point p2 = new Point(x2, y2);
                g.DrawLine(p, p1, p2);
            }
            p.Dispose();
            g.Dispose();
            // Cleared after one draw, so a repaint not started by Plot shows only the blank
            // background.
            plotNow = false;
        }

        private void aboutButton_Click(object sender, EventArgs e)
        {
            // Shows the version string copied from Params.
            System.Windows.Forms.MessageBox.Show(TextTranslation.Translate("Squircle Plugin for constructing rounded squares.\n" +
                "Copyright 2015, Alex B Sample, www.plugin-maker.example\n" +
                "Version: ") + Vers, TextTranslation.Translate("About..."));
        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void SquircleForm_Load(object sender, EventArgs e)
        {

        }

        private void makeButton_Click(object sender, EventArgs e)
        {
            // Recomputes without drawing; empty lists mean getData rejected the input.
            makePolyline(false);
            if (lineX.Count == 0) { return; }
            Polyline cadPoly = new Polyline();
            // Shifts each point by the origin fields with z = 0, dropping the last point because
            // it repeats the first and Closed joins the ends.
            for (int i = 0; i < lineX.Count-1; i++) // leave off last point (closed)
            {
                 cadPoly.Add(lineX.ElementAt(i) + ox, lineY.ElementAt(i) + oy, 0d);
            }
            cadPoly.Closed = true;
            // Adds the outline to the file captured when the form was built, then redraws that
            // view.
            file.Add(cadPoly);
            view.RefreshView();
        }
    }
}
