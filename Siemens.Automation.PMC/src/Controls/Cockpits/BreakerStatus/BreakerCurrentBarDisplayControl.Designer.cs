using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public partial class BreakerCurrentBarDisplayControl
    {
        private void InitializeComponent()
        {
            CBStatusValue cbstausvalue = new CBStatusValue();
            this.breakerCurrentBarControl1 = new Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.BreakerCurrentBarControl();
            this.timeforoverloadrelease = new Label();
            this.timefield = new TextBox();
            this.SuspendLayout();
            //
            // breakerCurrentBarControl1
            //
            this.breakerCurrentBarControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.breakerCurrentBarControl1.BackColor = System.Drawing.Color.White;
            this.breakerCurrentBarControl1.CBStatusValue = cbstausvalue;
            this.breakerCurrentBarControl1.Location = new System.Drawing.Point(1, 1);
            this.breakerCurrentBarControl1.Margin = new Padding(5, 4, 5, 4);
            this.breakerCurrentBarControl1.Name = "breakerCurrentBarControl1";
            this.breakerCurrentBarControl1.Size = new System.Drawing.Size(320, 314);
            this.breakerCurrentBarControl1.TabIndex = 0;
            this.breakerCurrentBarControl1.Text = "breakerCurrentBarControl1";
            //
            // timeforoverloadrelease
            //
            this.timeforoverloadrelease.AutoSize = true;
            this.timeforoverloadrelease.BackColor = System.Drawing.Color.White;
            this.timeforoverloadrelease.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timeforoverloadrelease.Location = new System.Drawing.Point(53, 3);
            this.timeforoverloadrelease.Name = "timeforoverloadrelease";
            this.timeforoverloadrelease.Size = new System.Drawing.Size(164, 14);
            this.timeforoverloadrelease.TabIndex = 1;
            this.timeforoverloadrelease.Text = "Time for overload trip(Ir):";
            this.timeforoverloadrelease.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.timeforoverloadrelease.Visible = false;
            //
            // timefield
            //
            this.timefield.AccessibleName = "timefield";
            this.timefield.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timefield.Location = new System.Drawing.Point(242, 0);
            this.timefield.Name = "timefield";
            this.timefield.Size = new System.Drawing.Size(79, 22);
            this.timefield.TabIndex = 2;
            this.timefield.Text = "0:00 ";
            this.timefield.TextAlign = HorizontalAlignment.Center;
            this.timefield.Visible = false;
            //
            // BreakerCurrentBarDisplayControl
            //
            this.AccessibleName = "AccBreakerCurrentBarDisplayControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.Controls.Add(this.timefield);
            this.Controls.Add(this.timeforoverloadrelease);
            this.Controls.Add(this.breakerCurrentBarControl1);
            this.Margin = new Padding(5, 4, 5, 4);
            this.Name = "BreakerCurrentBarDisplayControl";
            this.ShowTitle = false;
            this.Size = new System.Drawing.Size(321, 318);
            this.TitleHeight = 0;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Label timeforoverloadrelease { get; set; }

        public TextBox timefield { get; set; }
    }
}
