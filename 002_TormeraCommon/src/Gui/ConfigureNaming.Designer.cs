namespace Tormera.Common.Gui
{
    partial class ConfigureNaming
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureNaming));
            this.labelRootPath = new System.Windows.Forms.Label();
            this.textFolderWithBrowse = new TextFolderWithBrowse();
            this.doubleListNaming = new DoubleListView();
            this.labelSampleFileLabel = new System.Windows.Forms.Label();
            this.labelSampleFileName = new System.Windows.Forms.Label();
            this.groupBoxRenameOrOverwrite = new System.Windows.Forms.GroupBox();
            this.radioRename = new System.Windows.Forms.RadioButton();
            this.radioOverwrite = new System.Windows.Forms.RadioButton();
            this.labelAvailableNameComponents = new System.Windows.Forms.Label();
            this.labelSelectedNameComponents = new System.Windows.Forms.Label();
            this.groupBoxRenameOrOverwrite.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelRootPath
            // 
            resources.ApplyResources(this.labelRootPath, "labelRootPath");
            this.labelRootPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelRootPath.Name = "labelRootPath";
            // 
            // textFolderWithBrowse
            // 
            resources.ApplyResources(this.textFolderWithBrowse, "textFolderWithBrowse");
            this.textFolderWithBrowse.Name = "textFolderWithBrowse";
            this.textFolderWithBrowse.OnFolderChanged += new System.EventHandler(this.textFolderWithBrowse_OnFolderChanged);
            // 
            // doubleListNaming
            // 
            resources.ApplyResources(this.doubleListNaming, "doubleListNaming");
            this.doubleListNaming.Name = "doubleListNaming";
            // 
            // labelSampleFileLabel
            // 
            resources.ApplyResources(this.labelSampleFileLabel, "labelSampleFileLabel");
            this.labelSampleFileLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelSampleFileLabel.Name = "labelSampleFileLabel";
            // 
            // labelSampleFileName
            // 
            resources.ApplyResources(this.labelSampleFileName, "labelSampleFileName");
            this.labelSampleFileName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelSampleFileName.Name = "labelSampleFileName";
            // 
            // groupBoxRenameOrOverwrite
            // 
            resources.ApplyResources(this.groupBoxRenameOrOverwrite, "groupBoxRenameOrOverwrite");
            this.groupBoxRenameOrOverwrite.Controls.Add(this.radioRename);
            this.groupBoxRenameOrOverwrite.Controls.Add(this.radioOverwrite);
            this.groupBoxRenameOrOverwrite.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxRenameOrOverwrite.Name = "groupBoxRenameOrOverwrite";
            this.groupBoxRenameOrOverwrite.TabStop = false;
            // 
            // radioRename
            // 
            resources.ApplyResources(this.radioRename, "radioRename");
            this.radioRename.Name = "radioRename";
            this.radioRename.CheckedChanged += new System.EventHandler(this.NamingOptionCheckedChanged);
            // 
            // radioOverwrite
            // 
            resources.ApplyResources(this.radioOverwrite, "radioOverwrite");
            this.radioOverwrite.Name = "radioOverwrite";
            this.radioOverwrite.CheckedChanged += new System.EventHandler(this.NamingOptionCheckedChanged);
            // 
            // labelAvailableNameComponents
            // 
            resources.ApplyResources(this.labelAvailableNameComponents, "labelAvailableNameComponents");
            this.labelAvailableNameComponents.Name = "labelAvailableNameComponents";
            // 
            // labelSelectedNameComponents
            // 
            resources.ApplyResources(this.labelSelectedNameComponents, "labelSelectedNameComponents");
            this.labelSelectedNameComponents.Name = "labelSelectedNameComponents";
            // 
            // ConfigureNaming
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelSelectedNameComponents);
            this.Controls.Add(this.labelAvailableNameComponents);
            this.Controls.Add(this.labelRootPath);
            this.Controls.Add(this.textFolderWithBrowse);
            this.Controls.Add(this.doubleListNaming);
            this.Controls.Add(this.labelSampleFileLabel);
            this.Controls.Add(this.labelSampleFileName);
            this.Controls.Add(this.groupBoxRenameOrOverwrite);
            this.Name = "ConfigureNaming";
            this.groupBoxRenameOrOverwrite.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelRootPath;
        private TextFolderWithBrowse textFolderWithBrowse;
        private DoubleListView doubleListNaming;
        private System.Windows.Forms.Label labelSampleFileLabel;
        private System.Windows.Forms.Label labelSampleFileName;
        private System.Windows.Forms.GroupBox groupBoxRenameOrOverwrite;
        private System.Windows.Forms.RadioButton radioRename;
        private System.Windows.Forms.RadioButton radioOverwrite;
        private System.Windows.Forms.Label labelAvailableNameComponents;
        private System.Windows.Forms.Label labelSelectedNameComponents;
    }
}
