namespace DrawInvolute
{
    partial class DrawInvoluteTake2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pControls = new System.Windows.Forms.Panel();
            this.lDiametralPitch = new System.Windows.Forms.Label();
            this.tbDiametralPitch = new System.Windows.Forms.TextBox();
            this.lTeeth = new System.Windows.Forms.Label();
            this.tbTeeth = new System.Windows.Forms.TextBox();
            this.lPinSize = new System.Windows.Forms.Label();
            this.tbPinSize = new System.Windows.Forms.TextBox();
            this.lToolWidth = new System.Windows.Forms.Label();
            this.tbToolWidth = new System.Windows.Forms.TextBox();
            this.lPressureAngle = new System.Windows.Forms.Label();
            this.tbPressureAngle = new System.Windows.Forms.TextBox();
            this.lBacklash = new System.Windows.Forms.Label();
            this.tbBacklash = new System.Windows.Forms.TextBox();
            this.lEllipse_a = new System.Windows.Forms.Label();
            this.tbEllipse_a = new System.Windows.Forms.TextBox();
            this.lEllipse_b = new System.Windows.Forms.Label();
            this.tbEllipse_b = new System.Windows.Forms.TextBox();
            this.lEllipse_n = new System.Windows.Forms.Label();
            this.tbEllipse_n = new System.Windows.Forms.TextBox();
            this.lNoRevolutions = new System.Windows.Forms.Label();
            this.tbNoRevolutions = new System.Windows.Forms.TextBox();
            this.lCenterOffset = new System.Windows.Forms.Label();
            this.tbCenterOffset = new System.Windows.Forms.TextBox();
            this.cbColor = new System.Windows.Forms.CheckBox();
            this.bHelp = new System.Windows.Forms.Button();
            this.bCalcPerfectInvolute = new System.Windows.Forms.Button();
            this.buCalcbestCenterDistance = new System.Windows.Forms.Button();
            this.rtbCalcBestCenter = new System.Windows.Forms.RichTextBox();
            this.pControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // pControls
            // 
            this.pControls.Controls.Add(this.lDiametralPitch);
            this.pControls.Controls.Add(this.tbDiametralPitch);
            this.pControls.Controls.Add(this.lTeeth);
            this.pControls.Controls.Add(this.tbTeeth);
            this.pControls.Controls.Add(this.lPinSize);
            this.pControls.Controls.Add(this.tbPinSize);
            this.pControls.Controls.Add(this.lToolWidth);
            this.pControls.Controls.Add(this.tbToolWidth);
            this.pControls.Controls.Add(this.lPressureAngle);
            this.pControls.Controls.Add(this.tbPressureAngle);
            this.pControls.Controls.Add(this.lBacklash);
            this.pControls.Controls.Add(this.tbBacklash);
            this.pControls.Controls.Add(this.lEllipse_a);
            this.pControls.Controls.Add(this.tbEllipse_a);
            this.pControls.Controls.Add(this.lEllipse_b);
            this.pControls.Controls.Add(this.tbEllipse_b);
            this.pControls.Controls.Add(this.lEllipse_n);
            this.pControls.Controls.Add(this.tbEllipse_n);
            this.pControls.Controls.Add(this.lNoRevolutions);
            this.pControls.Controls.Add(this.tbNoRevolutions);
            this.pControls.Controls.Add(this.lCenterOffset);
            this.pControls.Controls.Add(this.tbCenterOffset);
            this.pControls.Controls.Add(this.cbColor);
            this.pControls.Controls.Add(this.bHelp);
            this.pControls.Controls.Add(this.bCalcPerfectInvolute);
            this.pControls.Controls.Add(this.buCalcbestCenterDistance);
            this.pControls.Controls.Add(this.rtbCalcBestCenter);
            this.pControls.Dock = System.Windows.Forms.DockStyle.Right;
            this.pControls.Name = "pControls";
            this.pControls.Size = new System.Drawing.Size(230, 800);
            this.pControls.TabIndex = 0;
            // 
            // lDiametralPitch
            // 
            this.lDiametralPitch.Location = new System.Drawing.Point(8, 15);
            this.lDiametralPitch.Name = "lDiametralPitch";
            this.lDiametralPitch.Size = new System.Drawing.Size(110, 20);
            this.lDiametralPitch.TabIndex = 0;
            this.lDiametralPitch.Text = "Diametral pitch";
            // 
            // tbDiametralPitch
            // 
            this.tbDiametralPitch.Location = new System.Drawing.Point(120, 12);
            this.tbDiametralPitch.Name = "tbDiametralPitch";
            this.tbDiametralPitch.Size = new System.Drawing.Size(100, 20);
            this.tbDiametralPitch.TabIndex = 1;
            this.tbDiametralPitch.Text = "10";
            // 
            // lTeeth
            // 
            this.lTeeth.Location = new System.Drawing.Point(8, 43);
            this.lTeeth.Name = "lTeeth";
            this.lTeeth.Size = new System.Drawing.Size(110, 20);
            this.lTeeth.TabIndex = 2;
            this.lTeeth.Text = "Teeth";
            // 
            // tbTeeth
            // 
            this.tbTeeth.Location = new System.Drawing.Point(120, 40);
            this.tbTeeth.Name = "tbTeeth";
            this.tbTeeth.Size = new System.Drawing.Size(100, 20);
            this.tbTeeth.TabIndex = 3;
            this.tbTeeth.Text = "30";
            // 
            // lPinSize
            // 
            this.lPinSize.Location = new System.Drawing.Point(8, 71);
            this.lPinSize.Name = "lPinSize";
            this.lPinSize.Size = new System.Drawing.Size(110, 20);
            this.lPinSize.TabIndex = 4;
            this.lPinSize.Text = "Pin size";
            // 
            // tbPinSize
            // 
            this.tbPinSize.Location = new System.Drawing.Point(120, 68);
            this.tbPinSize.Name = "tbPinSize";
            this.tbPinSize.Size = new System.Drawing.Size(100, 20);
            this.tbPinSize.TabIndex = 5;
            this.tbPinSize.Text = "0";
            // 
            // lToolWidth
            // 
            this.lToolWidth.Location = new System.Drawing.Point(8, 99);
            this.lToolWidth.Name = "lToolWidth";
            this.lToolWidth.Size = new System.Drawing.Size(110, 20);
            this.lToolWidth.TabIndex = 6;
            this.lToolWidth.Text = "Tool width";
            // 
            // tbToolWidth
            // 
            this.tbToolWidth.Location = new System.Drawing.Point(120, 96);
            this.tbToolWidth.Name = "tbToolWidth";
            this.tbToolWidth.Size = new System.Drawing.Size(100, 20);
            this.tbToolWidth.TabIndex = 7;
            this.tbToolWidth.Text = "0.5";
            // 
            // lPressureAngle
            // 
            this.lPressureAngle.Location = new System.Drawing.Point(8, 127);
            this.lPressureAngle.Name = "lPressureAngle";
            this.lPressureAngle.Size = new System.Drawing.Size(110, 20);
            this.lPressureAngle.TabIndex = 8;
            this.lPressureAngle.Text = "Pressure angle";
            // 
            // tbPressureAngle
            // 
            this.tbPressureAngle.Location = new System.Drawing.Point(120, 124);
            this.tbPressureAngle.Name = "tbPressureAngle";
            this.tbPressureAngle.Size = new System.Drawing.Size(100, 20);
            this.tbPressureAngle.TabIndex = 9;
            this.tbPressureAngle.Text = "20";
            // 
            // lBacklash
            // 
            this.lBacklash.Location = new System.Drawing.Point(8, 155);
            this.lBacklash.Name = "lBacklash";
            this.lBacklash.Size = new System.Drawing.Size(110, 20);
            this.lBacklash.TabIndex = 10;
            this.lBacklash.Text = "Backlash";
            // 
            // tbBacklash
            // 
            this.tbBacklash.Location = new System.Drawing.Point(120, 152);
            this.tbBacklash.Name = "tbBacklash";
            this.tbBacklash.Size = new System.Drawing.Size(100, 20);
            this.tbBacklash.TabIndex = 11;
            this.tbBacklash.Text = "0";
            // 
            // lEllipse_a
            // 
            this.lEllipse_a.Location = new System.Drawing.Point(8, 183);
            this.lEllipse_a.Name = "lEllipse_a";
            this.lEllipse_a.Size = new System.Drawing.Size(110, 20);
            this.lEllipse_a.TabIndex = 12;
            this.lEllipse_a.Text = "Ellipse a";
            // 
            // tbEllipse_a
            // 
            this.tbEllipse_a.Location = new System.Drawing.Point(120, 180);
            this.tbEllipse_a.Name = "tbEllipse_a";
            this.tbEllipse_a.Size = new System.Drawing.Size(100, 20);
            this.tbEllipse_a.TabIndex = 13;
            this.tbEllipse_a.Text = "30";
            // 
            // lEllipse_b
            // 
            this.lEllipse_b.Location = new System.Drawing.Point(8, 211);
            this.lEllipse_b.Name = "lEllipse_b";
            this.lEllipse_b.Size = new System.Drawing.Size(110, 20);
            this.lEllipse_b.TabIndex = 14;
            this.lEllipse_b.Text = "Ellipse b";
            // 
            // tbEllipse_b
            // 
            this.tbEllipse_b.Location = new System.Drawing.Point(120, 208);
            this.tbEllipse_b.Name = "tbEllipse_b";
            this.tbEllipse_b.Size = new System.Drawing.Size(100, 20);
            this.tbEllipse_b.TabIndex = 15;
            this.tbEllipse_b.Text = "20";
            // 
            // lEllipse_n
            // 
            this.lEllipse_n.Location = new System.Drawing.Point(8, 239);
            this.lEllipse_n.Name = "lEllipse_n";
            this.lEllipse_n.Size = new System.Drawing.Size(110, 20);
            this.lEllipse_n.TabIndex = 16;
            this.lEllipse_n.Text = "Ellipse n";
            // 
            // tbEllipse_n
            // 
            this.tbEllipse_n.Location = new System.Drawing.Point(120, 236);
            this.tbEllipse_n.Name = "tbEllipse_n";
            this.tbEllipse_n.Size = new System.Drawing.Size(100, 20);
            this.tbEllipse_n.TabIndex = 17;
            this.tbEllipse_n.Text = "2";
            // 
            // lNoRevolutions
            // 
            this.lNoRevolutions.Location = new System.Drawing.Point(8, 267);
            this.lNoRevolutions.Name = "lNoRevolutions";
            this.lNoRevolutions.Size = new System.Drawing.Size(110, 20);
            this.lNoRevolutions.TabIndex = 18;
            this.lNoRevolutions.Text = "Revolutions";
            // 
            // tbNoRevolutions
            // 
            this.tbNoRevolutions.Location = new System.Drawing.Point(120, 264);
            this.tbNoRevolutions.Name = "tbNoRevolutions";
            this.tbNoRevolutions.Size = new System.Drawing.Size(100, 20);
            this.tbNoRevolutions.TabIndex = 19;
            this.tbNoRevolutions.Text = "1";
            // 
            // lCenterOffset
            // 
            this.lCenterOffset.Location = new System.Drawing.Point(8, 295);
            this.lCenterOffset.Name = "lCenterOffset";
            this.lCenterOffset.Size = new System.Drawing.Size(110, 20);
            this.lCenterOffset.TabIndex = 20;
            this.lCenterOffset.Text = "Center offset";
            // 
            // tbCenterOffset
            // 
            this.tbCenterOffset.Location = new System.Drawing.Point(120, 292);
            this.tbCenterOffset.Name = "tbCenterOffset";
            this.tbCenterOffset.Size = new System.Drawing.Size(100, 20);
            this.tbCenterOffset.TabIndex = 21;
            this.tbCenterOffset.Text = "0";
            // 
            // cbColor
            // 
            this.cbColor.Location = new System.Drawing.Point(8, 320);
            this.cbColor.Name = "cbColor";
            this.cbColor.Size = new System.Drawing.Size(212, 24);
            this.cbColor.TabIndex = 22;
            this.cbColor.Text = "Black and white off";
            // 
            // bHelp
            // 
            this.bHelp.Location = new System.Drawing.Point(8, 352);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(212, 28);
            this.bHelp.TabIndex = 23;
            this.bHelp.Text = "Cutting simulation";
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // bCalcPerfectInvolute
            // 
            this.bCalcPerfectInvolute.Location = new System.Drawing.Point(8, 386);
            this.bCalcPerfectInvolute.Name = "bCalcPerfectInvolute";
            this.bCalcPerfectInvolute.Size = new System.Drawing.Size(212, 28);
            this.bCalcPerfectInvolute.TabIndex = 24;
            this.bCalcPerfectInvolute.Text = "Perfect gear";
            this.bCalcPerfectInvolute.Click += new System.EventHandler(this.bCalcPerfectInvolute_Click);
            // 
            // buCalcbestCenterDistance
            // 
            this.buCalcbestCenterDistance.Location = new System.Drawing.Point(8, 420);
            this.buCalcbestCenterDistance.Name = "buCalcbestCenterDistance";
            this.buCalcbestCenterDistance.Size = new System.Drawing.Size(212, 28);
            this.buCalcbestCenterDistance.TabIndex = 25;
            this.buCalcbestCenterDistance.Text = "Best center distance";
            this.buCalcbestCenterDistance.Click += new System.EventHandler(this.buCalcbestCenterDistance_Click);
            // 
            // rtbCalcBestCenter
            // 
            this.rtbCalcBestCenter.Location = new System.Drawing.Point(8, 454);
            this.rtbCalcBestCenter.Name = "rtbCalcBestCenter";
            this.rtbCalcBestCenter.Size = new System.Drawing.Size(212, 336);
            this.rtbCalcBestCenter.TabIndex = 26;
            this.rtbCalcBestCenter.Text = "";
            // 
            // DrawInvoluteTake2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.pControls);
            this.KeyPreview = true;
            this.Name = "DrawInvoluteTake2";
            this.Text = "Draw Involute";
            this.Load += new System.EventHandler(this.DrawInvoluteTake2_Resize);
            this.Resize += new System.EventHandler(this.DrawInvoluteTake2_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DrawInvoluteTake2_KeyDown);
            this.pControls.ResumeLayout(false);
            this.pControls.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pControls;
        private System.Windows.Forms.Label lDiametralPitch;
        private System.Windows.Forms.TextBox tbDiametralPitch;
        private System.Windows.Forms.Label lTeeth;
        private System.Windows.Forms.TextBox tbTeeth;
        private System.Windows.Forms.Label lPinSize;
        private System.Windows.Forms.TextBox tbPinSize;
        private System.Windows.Forms.Label lToolWidth;
        private System.Windows.Forms.TextBox tbToolWidth;
        private System.Windows.Forms.Label lPressureAngle;
        private System.Windows.Forms.TextBox tbPressureAngle;
        private System.Windows.Forms.Label lBacklash;
        private System.Windows.Forms.TextBox tbBacklash;
        private System.Windows.Forms.Label lEllipse_a;
        private System.Windows.Forms.TextBox tbEllipse_a;
        private System.Windows.Forms.Label lEllipse_b;
        private System.Windows.Forms.TextBox tbEllipse_b;
        private System.Windows.Forms.Label lEllipse_n;
        private System.Windows.Forms.TextBox tbEllipse_n;
        private System.Windows.Forms.Label lNoRevolutions;
        private System.Windows.Forms.TextBox tbNoRevolutions;
        private System.Windows.Forms.Label lCenterOffset;
        private System.Windows.Forms.TextBox tbCenterOffset;
        private System.Windows.Forms.CheckBox cbColor;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.Button bCalcPerfectInvolute;
        private System.Windows.Forms.Button buCalcbestCenterDistance;
        private System.Windows.Forms.RichTextBox rtbCalcBestCenter;
    }
}
