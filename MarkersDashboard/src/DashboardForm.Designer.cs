namespace MarkersDashboard
{
    partial class DashboardForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainSplit = new System.Windows.Forms.SplitContainer();
            this.label_title = new System.Windows.Forms.Label();
            this.button_start = new System.Windows.Forms.Button();
            this.button_left = new System.Windows.Forms.Button();
            this.button_right = new System.Windows.Forms.Button();
            this.button_end = new System.Windows.Forms.Button();
            this.label_count = new System.Windows.Forms.Label();
            this.Grid = new System.Windows.Forms.DataGridView();
            this.timer_refresh = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.MainSplit)).BeginInit();
            this.MainSplit.Panel1.SuspendLayout();
            this.MainSplit.Panel2.SuspendLayout();
            this.MainSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // MainSplit
            // 
            this.MainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainSplit.IsSplitterFixed = true;
            this.MainSplit.Location = new System.Drawing.Point(0, 0);
            this.MainSplit.Name = "MainSplit";
            this.MainSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.MainSplit.Size = new System.Drawing.Size(1000, 500);
            this.MainSplit.SplitterDistance = 50;
            // 
            // MainSplit.Panel1
            // 
            this.MainSplit.Panel1.Controls.Add(this.label_title);
            this.MainSplit.Panel1.Controls.Add(this.button_start);
            this.MainSplit.Panel1.Controls.Add(this.button_left);
            this.MainSplit.Panel1.Controls.Add(this.button_right);
            this.MainSplit.Panel1.Controls.Add(this.button_end);
            this.MainSplit.Panel1.Padding = new System.Windows.Forms.Padding(0, 12, 12, 12);
            // 
            // MainSplit.Panel2
            // 
            this.MainSplit.Panel2.Controls.Add(this.Grid);
            this.MainSplit.Panel2.Controls.Add(this.label_count);
            this.MainSplit.Panel2.Padding = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.MainSplit.TabIndex = 0;
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.Location = new System.Drawing.Point(12, 12);
            this.label_title.Name = "label_title";
            this.label_title.TabIndex = 0;
            // 
            // button_start
            // 
            this.button_start.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_start.Name = "button_start";
            this.button_start.Size = new System.Drawing.Size(50, 26);
            this.button_start.TabIndex = 1;
            this.button_start.Text = "|<";
            this.button_start.UseVisualStyleBackColor = true;
            this.button_start.Click += new System.EventHandler(this.button_start_Click);
            // 
            // button_left
            // 
            this.button_left.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_left.Name = "button_left";
            this.button_left.Size = new System.Drawing.Size(50, 26);
            this.button_left.TabIndex = 2;
            this.button_left.Text = "<";
            this.button_left.UseVisualStyleBackColor = true;
            this.button_left.Click += new System.EventHandler(this.button_left_Click);
            // 
            // button_right
            // 
            this.button_right.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_right.Name = "button_right";
            this.button_right.Size = new System.Drawing.Size(50, 26);
            this.button_right.TabIndex = 3;
            this.button_right.Text = ">";
            this.button_right.UseVisualStyleBackColor = true;
            this.button_right.Click += new System.EventHandler(this.button_right_Click);
            // 
            // button_end
            // 
            this.button_end.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_end.Name = "button_end";
            this.button_end.Size = new System.Drawing.Size(50, 26);
            this.button_end.TabIndex = 4;
            this.button_end.Text = ">|";
            this.button_end.UseVisualStyleBackColor = true;
            this.button_end.Click += new System.EventHandler(this.button_end_Click);
            // 
            // label_count
            // 
            this.label_count.AutoSize = true;
            this.label_count.Location = new System.Drawing.Point(450, 5);
            this.label_count.Name = "label_count";
            this.label_count.TabIndex = 0;
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersWidth = 150;
            this.Grid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid.TabIndex = 1;
            // 
            // timer_refresh
            // 
            this.timer_refresh.Tick += new System.EventHandler(this.timer_refresh_Tick);
            // 
            // DashboardForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1000, 500);
            this.Controls.Add(this.MainSplit);
            this.Name = "DashboardForm";
            this.Text = "Markers Dashboard";
            this.Load += new System.EventHandler(this.DashboardForm_Load);
            this.Resize += new System.EventHandler(this.DashboardForm_Resize);
            this.MainSplit.Panel1.ResumeLayout(false);
            this.MainSplit.Panel1.PerformLayout();
            this.MainSplit.Panel2.ResumeLayout(false);
            this.MainSplit.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainSplit)).EndInit();
            this.MainSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer MainSplit;
        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.Button button_start;
        private System.Windows.Forms.Button button_left;
        private System.Windows.Forms.Button button_right;
        private System.Windows.Forms.Button button_end;
        private System.Windows.Forms.Label label_count;
        private System.Windows.Forms.DataGridView Grid;
        private System.Windows.Forms.Timer timer_refresh;
    }
}
