namespace WorkTimeMangement
{
	partial class Form1
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.btnStart = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.cbProjects = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cBSections = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblTimeEslapse = new System.Windows.Forms.Label();
			this.button3 = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.nIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.btnHide = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(310, 3);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(72, 72);
			this.btnStart.TabIndex = 0;
			this.btnStart.Text = "Start";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			this.btnStop.Enabled = false;
			this.btnStop.Location = new System.Drawing.Point(388, 3);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(72, 72);
			this.btnStop.TabIndex = 1;
			this.btnStop.Text = "Stop";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// cbProjects
			// 
			this.cbProjects.FormattingEnabled = true;
			this.cbProjects.Location = new System.Drawing.Point(69, 5);
			this.cbProjects.Name = "cbProjects";
			this.cbProjects.Size = new System.Drawing.Size(235, 21);
			this.cbProjects.TabIndex = 2;
			this.cbProjects.SelectedValueChanged += new System.EventHandler(this.cbProjects_SelectedValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Project";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 35);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(43, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Section";
			// 
			// cBSections
			// 
			this.cBSections.FormattingEnabled = true;
			this.cBSections.Location = new System.Drawing.Point(69, 32);
			this.cBSections.Name = "cBSections";
			this.cBSections.Size = new System.Drawing.Size(235, 21);
			this.cBSections.TabIndex = 6;
			this.cBSections.SelectedValueChanged += new System.EventHandler(this.cBSections_SelectedValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 58);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Time";
			// 
			// lblTimeEslapse
			// 
			this.lblTimeEslapse.AutoSize = true;
			this.lblTimeEslapse.Location = new System.Drawing.Point(69, 60);
			this.lblTimeEslapse.Name = "lblTimeEslapse";
			this.lblTimeEslapse.Size = new System.Drawing.Size(49, 13);
			this.lblTimeEslapse.TabIndex = 8;
			this.lblTimeEslapse.Text = "00:00:00";
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(466, 3);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(72, 72);
			this.button3.TabIndex = 9;
			this.button3.Text = "Create";
			this.button3.UseVisualStyleBackColor = true;
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// nIcon
			// 
			this.nIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("nIcon.Icon")));
			this.nIcon.Text = "Working Time Management";
			this.nIcon.DoubleClick += new System.EventHandler(this.nIcon_DoubleClick);
			// 
			// btnHide
			// 
			this.btnHide.Location = new System.Drawing.Point(544, 3);
			this.btnHide.Name = "btnHide";
			this.btnHide.Size = new System.Drawing.Size(72, 72);
			this.btnHide.TabIndex = 10;
			this.btnHide.Text = "Hide";
			this.btnHide.UseVisualStyleBackColor = true;
			this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(623, 80);
			this.Controls.Add(this.btnHide);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.lblTimeEslapse);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cBSections);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbProjects);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnStart);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Work Time Management";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.ComboBox cbProjects;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cBSections;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblTimeEslapse;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.NotifyIcon nIcon;
		private System.Windows.Forms.Button btnHide;
	}
}
