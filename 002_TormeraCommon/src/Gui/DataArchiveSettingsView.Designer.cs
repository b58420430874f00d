namespace Tormera.Common.Gui
{
    partial class DataArchiveSettingsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelArchiveFilesBefore;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private ConfigureNaming configureNaming;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelArchiveFilesBefore = new System.Windows.Forms.Label();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.configureNaming = new Tormera.Common.Gui.ConfigureNaming();
            this.SuspendLayout();
            // 
            // labelArchiveFilesBefore
            // 
            this.labelArchiveFilesBefore.Location = new System.Drawing.Point(3, 4);
            this.labelArchiveFilesBefore.Name = "labelArchiveFilesBefore";
            this.labelArchiveFilesBefore.Size = new System.Drawing.Size(264, 20);
            this.labelArchiveFilesBefore.TabIndex = 0;
            this.labelArchiveFilesBefore.Text = "When triggered, archive data files older than";
            this.labelArchiveFilesBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePicker.Location = new System.Drawing.Point(273, 4);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(200, 20);
            this.dateTimePicker.TabIndex = 1;
            // 
            // configureNaming
            // 
            this.configureNaming.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.configureNaming.Location = new System.Drawing.Point(3, 30);
            this.configureNaming.Name = "configureNaming";
            this.configureNaming.Size = new System.Drawing.Size(467, 471);
            this.configureNaming.TabIndex = 2;
            // 
            // DataArchiveSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.configureNaming);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.labelArchiveFilesBefore);
            this.Name = "DataArchiveSettingsView";
            this.Size = new System.Drawing.Size(476, 502);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
