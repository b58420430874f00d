/*
 * Modal dialog showing the product, version, licensee, node identifier and the state of one named
 * license condition. UpdateLicenseDetails recomputes all of this from the license manager. It runs
 * before the dialog opens, again on Load, and after a license is imported. The copy button only
 * raises CopyLicenseRequested and leaves clipboard handling to a subscriber.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Tormera.Common.Services;
using Tormera.Core;

namespace Tormera.Common.Licensing
{
	public class LicenseManagementView : Form, ILicenseManagementView
	{
		ILicenseManager _licenseManager;

		private Label labelNodeId;
		private Button buttonCancel;
		private Button buttonOK;
		private Label labelApplicationDetails;
		private Label labelLicensee;
		private Button buttonCopyLicense;
		private Label labeLicenseInstallationDetails;
		private Label labelProblem;

		public string Product { get; set; }
		public Version Version { get; set; }

		public ILicenseManager LicenseManager
		{
			get { return _licenseManager; }
			set { _licenseManager = value; }
		}

		#region ILicenseManagementView Members

		public string ProceedConditionName { get; set; }

		public event EventHandler CopyLicenseRequested;

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// Designer component container, disposed only when it was created.
		/// </summary>
		private IContainer components = null;

		public LicenseManagementView()
		{
			InitializeComponent();
			// Replaces the designer's placeholder text with the formatted node identifier.
			labelNodeId.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.NodeID, NodeLockFactory.GetNodeIdentifier());
		}

		private void PrepareForm(object sender, EventArgs e)
		{
			UpdateLicenseDetails();
		}

		public void UpdateLicenseDetails()
		{
			string title = string.Format(CultureInfo.CurrentCulture, Properties.Resources.License, Product);
			Text = title;

			labelApplicationDetails.Text = string.Format(CultureInfo.CurrentCulture, "{0} V{1}", Product, Version);
			labelLicensee.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LicensedTo, GetStringPropertyFromLicenseOrUseDefault("Organization", "Unknown"));

			labelProblem.Text = string.Empty;
			// Without a manager or a condition name, the enabled state of OK is left unchanged.
			if (_licenseManager != null && !string.IsNullOrEmpty(ProceedConditionName))
			{
				var proceedCondition = _licenseManager.GetLicenseCondition(ProceedConditionName);
				// A missing condition disables OK. LicenseManager returns NotFoundCondition rather
				// than null, and the null check covers other ILicenseManager implementations.
				if (proceedCondition == null || proceedCondition is Conditions.NotFoundCondition)
				{
					buttonOK.Enabled = false;
					labelProblem.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LicenseConditionMissing, ProceedConditionName);
				}
				else
				{
					buttonOK.Enabled = proceedCondition.Value;
					DateTime expirationTime = _licenseManager.GetExpirationForCondition(ProceedConditionName);
					// DateTime.MaxValue means no expiry. Otherwise the label shows the expired
					// text or the remaining span; an expiry two days ahead shows a verbose two-day
					// span.
					if (expirationTime != DateTime.MaxValue)
					{
						labelProblem.Text = expirationTime < DateTime.Now
						                    	? Properties.Resources.LicenseManagementView__EvaluationExpired
						                    	: string.Format(CultureInfo.CurrentCulture, Properties.Resources.LicenseManagementView_EvaluationExpiresIn, expirationTime.Subtract(DateTime.Now).ToVerboseString());
					}
					// For a false condition that can validate itself, each reported failure
					// overwrites the label, so the last message stays visible.
					if (!proceedCondition.Value)
					{
						(proceedCondition as ICanValidate)?.PerformValidation((s, f) =>
						                                  	{
						                                  		labelProblem.Text = f.Message;
						                                  		return false;
						                                  	}, null);
					}
				}
			}
		}

		public void ShowLicenseError(string message)
		{
			labelProblem.Text = message;
		}


		private string GetStringPropertyFromLicenseOrUseDefault(string propertyName, string defaultValue)
		{
			// Only a missing or wrong-typed property falls back to the default, because
			// GetLicenseProperty signals that with InvalidLicenseException.
			string licenseeName = defaultValue;
			try
			{
				licenseeName = _licenseManager.GetLicenseProperty<StringProperty>(propertyName).Value;
			}
			catch (InvalidLicenseException)
			{
				//using the default, the license didn't define this property.
			}
			return licenseeName;
		}

		internal void RequestCopyLicense(object sender, EventArgs e)
		{
			// Raised with this form as the sender. Nothing happens when there are no subscribers.
			if (CopyLicenseRequested != null)
			{
				CopyLicenseRequested(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Designer layout: OK starts disabled until UpdateLicenseDetails enables it, the copy
		/// button calls RequestCopyLicense, and Load calls PrepareForm.
		/// </summary>
		private void InitializeComponent()
		{
			labelNodeId = new Label();
			buttonCancel = new Button();
			buttonOK = new Button();
			labelApplicationDetails = new Label();
			labelLicensee = new Label();
			buttonCopyLicense = new Button();
			labeLicenseInstallationDetails = new Label();
			labelProblem = new Label();
			SuspendLayout();
			// 
			// labelNodeId
			// 
			labelNodeId.Location = new Point(1, 46);
			labelNodeId.Name = "labelNodeId";
			labelNodeId.Size = new Size(430, 23);
			labelNodeId.TabIndex = 0;
			labelNodeId.Text = Properties.Resources.NodeID;
			labelNodeId.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// buttonCancel
			// 
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(356, 218);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.TabIndex = 1;
			buttonCancel.Text = Properties.Resources.Cancel;
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Enabled = false;
			buttonOK.Location = new Point(275, 218);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new Size(75, 23);
			buttonOK.TabIndex = 2;
			buttonOK.Text = "&OK";
			buttonOK.UseVisualStyleBackColor = true;
			// 
			// labelApplicationDetails
			// 
			labelApplicationDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelApplicationDetails.Location = new Point(4, 4);
			labelApplicationDetails.Name = "labelApplicationDetails";
			labelApplicationDetails.Size = new Size(427, 21);
			labelApplicationDetails.TabIndex = 3;
			labelApplicationDetails.Text = "[Product] [Version]";
			labelApplicationDetails.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelLicensee
			// 
			labelLicensee.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelLicensee.Location = new Point(4, 25);
			labelLicensee.Name = "labelLicensee";
			labelLicensee.Size = new Size(427, 21);
			labelLicensee.TabIndex = 4;
			labelLicensee.Text = "Licensed to [Licensee]";
			labelLicensee.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// buttonCopyLicense
			// 
			buttonCopyLicense.Location = new Point(7, 182);
			buttonCopyLicense.Name = "buttonCopyLicense";
			buttonCopyLicense.Size = new Size(424, 23);
			buttonCopyLicense.TabIndex = 5;
			buttonCopyLicense.Text = Properties.Resources.CopyLicense;
			buttonCopyLicense.UseVisualStyleBackColor = true;
			buttonCopyLicense.Click += RequestCopyLicense;
			// 
			// labeLicenseInstallationDetails
			// 
			labeLicenseInstallationDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labeLicenseInstallationDetails.Location = new Point(7, 125);
			labeLicenseInstallationDetails.Name = "labeLicenseInstallationDetails";
			labeLicenseInstallationDetails.Size = new Size(423, 47);
			labeLicenseInstallationDetails.TabIndex = 6;
			labeLicenseInstallationDetails.Text = Properties.Resources.LicenseEmailMsg;
			labeLicenseInstallationDetails.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelProblem
			// 
			labelProblem.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelProblem.ForeColor = Color.Red;
			labelProblem.Location = new Point(4, 83);
			labelProblem.Name = "labelProblem";
			labelProblem.Size = new Size(426, 42);
			labelProblem.TabIndex = 7;
			labelProblem.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// LicenseManagementView
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(433, 243);
			Controls.Add(labelProblem);
			Controls.Add(labeLicenseInstallationDetails);
			Controls.Add(buttonCopyLicense);
			Controls.Add(labelLicensee);
			Controls.Add(labelApplicationDetails);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			Controls.Add(labelNodeId);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LicenseManagementView";
			StartPosition = FormStartPosition.CenterParent;
			Text = "License Management";
			TopMost = true;
			Load += PrepareForm;
			ResumeLayout(false);
		}
	}
}
