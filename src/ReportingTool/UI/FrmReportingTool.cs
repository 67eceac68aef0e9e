/*
 * A reports dialog built on DlgTemplate that shows a list of report names, a database-name label
 * and a change-database button. The caller fills the list through InitReports and sets the label
 * through DatabaseConnectionName. Picking a report is passed on to subscribers of
 * eListBoxItemSelectedDelegate. A button click runs the handlers registered through
 * AddChangeDatabaseEventHandler. The constructor builds the controls first, then applies localized
 * text, form scaling and the help hook, and the later settings depend on the controls already
 * existing.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using XRite.UI.Scalable.Form;
using XRite.UI.Scalable.Control;
using XRite.UI;
using XRite.UI.Enums;
using XRite.Utility;
using XRite.Localization;
using ATSIICore.Help;
using XRite.Help.UI;

namespace ReportingTool.UI
{
	/// <summary>
	/// Dialog listing the available reports.
	/// </summary>
    public class FrmReportingTool : DlgTemplate
	{
        #region delegates
        public delegate void ListBoxItemSelectedDelegate(object sender, System.EventArgs e);
        #endregion

        #region events
        /// <summary>
        /// Event raised when a report is selected in the list box.
        /// </summary>
        public event ListBoxItemSelectedDelegate eListBoxItemSelectedDelegate;

        /// <summary>
        /// Event handler for Change Database button.
        /// </summary>
        private event GenericEventHandler eChangeDatabase;
        #endregion

        #region instance variables
        /// <summary>
        /// Change database button.
        /// </summary>
        XRite.UI.BtnLargeWidth m_btnChangeDatabase;

        /// <summary>
        /// Database name label.
        /// </summary>
        ScalableLabel m_lblDatabaseName;

        /// <summary>
        /// Group box.
        /// </summary>
        ScalableGroupBox scalableGroupBox1;

        /// <summary>
        /// Reports list box.
        /// </summary>
        CtrlScalableListBox m_lbxReports;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public FrmReportingTool()
        {
            InitializeComponent();

            // These run after InitializeComponent so the localized strings replace the title and
            // the literal "Reports" list title that it assigns.
            TitleText = ResourceBundleReportingTool.GetResourceBundleReportingTool().GetString("REPORTING TOOL");
            m_lbxReports.ListBoxTitle = ResourceBundleReportingTool.GetResourceBundleReportingTool().GetString("REPORTS");

            //	Change size and resolution of form based on user desires
            AdjustFormToUsersResolution();

            //Assign help callback function
            HelpEvent h = HelpHelper.CreateHelpEvent(this.GetType(), this, "RT.htm");
            // Help requests on this form open the "RT.htm" help topic through the handler built
            // above.
            this.eOnHelpEvent += new OnHelpEvent(h.DisplayHelpDialog);
        }

        #region initialization
        /// <summary>
        /// Fill the reports list box.
        /// </summary>
        /// <param name="strArrReports">Report names.</param>
        public virtual void InitReports(ArrayList strArrReports)
        {
            // A null list is rejected up front. Without this check, the foreach below would throw
            // NullReferenceException instead.
            if (strArrReports == null)
            {
                throw new ArgumentNullException("strArrReports");
            }
            // Each element is cast to string, so a non-string entry throws InvalidCastException
            // partway through, after earlier items were already added. An empty list adds nothing.
            // The list is not cleared here, so a second call appends after the existing items.
            foreach (string strReport in strArrReports)
            {
                m_lbxReports.AddItem(strReport, EListBoxItemType.Normal);
            }
        }
        #endregion

        #region accessors
        /// <summary>
        /// Select change database button.
        /// </summary>
        public virtual bool SelectChangeDatabaseButton{ set { m_btnChangeDatabase.Selected = value; } }
        #endregion

        #region event handling
        /// <summary>
        /// Execute event handlers with listbox item selected delegate.
        /// </summary>
        private void OnListBoxItemSelectedDelegate(Object sender, System.EventArgs e)
        {
            // With no subscribers the event field is null, and invoking it would throw.
            if(eListBoxItemSelectedDelegate != null)
            {
                eListBoxItemSelectedDelegate(sender, e);
            }
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Handle listbox item selected event.
        /// </summary>
        private void ListBoxItemSelected(System.Object sender, EventArgs e)
        {
            // The list box's ListBoxItemSelected event is wired to this method in
            // InitializeComponent. The sender is passed on unchanged, so subscribers receive the
            // list box, not this form.
            OnListBoxItemSelectedDelegate(sender, e);
        }
        #endregion
        #region implementation
        #region overrides
        /// <summary>
        /// Bring the dialog to the foreground when opened.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // This runs after base.OnLoad, so the Load event handlers have already run before the
            // dialog is brought forward.
            Activate();	//	This keeps the dialog in the foreground
        }
        #endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmReportingTool));
            this.m_lbxReports = new XRite.UI.Scalable.Control.CtrlScalableListBox();
            this.m_btnChangeDatabase = new XRite.UI.BtnLargeWidth();
            this.m_lblDatabaseName = new XRite.UI.Scalable.Control.ScalableLabel();
            this.scalableGroupBox1 = new XRite.UI.Scalable.Control.ScalableGroupBox();
            this.SuspendLayout();
            // 
            // m_lblClose
            // 
            this.m_lblClose.Location = ((System.Drawing.Point)(resources.GetObject("m_lblClose.Location")));
            this.m_lblClose.Name = "m_lblClose";
            // 
            // m_btnClose
            // 
            this.m_btnClose.Location = ((System.Drawing.Point)(resources.GetObject("m_btnClose.Location")));
            this.m_btnClose.Name = "m_btnClose";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("m_btnCancel.Location")));
            this.m_btnCancel.Name = "m_btnCancel";
            // 
            // m_lblCancel
            // 
            this.m_lblCancel.Location = ((System.Drawing.Point)(resources.GetObject("m_lblCancel.Location")));
            this.m_lblCancel.Name = "m_lblCancel";
            // 
            // m_lbxReports
            // 
            this.m_lbxReports.AccessibleDescription = resources.GetString("m_lbxReports.AccessibleDescription");
            this.m_lbxReports.AccessibleName = resources.GetString("m_lbxReports.AccessibleName");
            this.m_lbxReports.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lbxReports.Anchor")));
            this.m_lbxReports.AutoScroll = ((bool)(resources.GetObject("m_lbxReports.AutoScroll")));
            this.m_lbxReports.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_lbxReports.AutoScrollMargin")));
            this.m_lbxReports.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_lbxReports.AutoScrollMinSize")));
            this.m_lbxReports.BackColor = System.Drawing.Color.Transparent;
            this.m_lbxReports.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_lbxReports.BackgroundImage")));
            this.m_lbxReports.BackGroundImageSelected = null;
            this.m_lbxReports.BackGroundImageUnSelected = null;
            this.m_lbxReports.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lbxReports.Dock")));
            this.m_lbxReports.Enabled = ((bool)(resources.GetObject("m_lbxReports.Enabled")));
            this.m_lbxReports.FindComponentsLocation = new System.Drawing.Point(352, 34);
            this.m_lbxReports.Font = ((System.Drawing.Font)(resources.GetObject("m_lbxReports.Font")));
            this.m_lbxReports.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lbxReports.ImeMode")));
            this.m_lbxReports.ListBoxTitle = "Reports";
            this.m_lbxReports.Location = ((System.Drawing.Point)(resources.GetObject("m_lbxReports.Location")));
            this.m_lbxReports.Name = "m_lbxReports";
            this.m_lbxReports.PageComponentsLocation = new System.Drawing.Point(352, 144);
            this.m_lbxReports.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lbxReports.RightToLeft")));
            this.m_lbxReports.Selected = false;
            this.m_lbxReports.Size = ((System.Drawing.Size)(resources.GetObject("m_lbxReports.Size")));
            this.m_lbxReports.TabIndex = ((int)(resources.GetObject("m_lbxReports.TabIndex")));
            this.m_lbxReports.Visible = ((bool)(resources.GetObject("m_lbxReports.Visible")));
            this.m_lbxReports.VisibleItems = 6;
            this.m_lbxReports.ListBoxItemSelected += new XRite.UI.Scalable.Control.CtrlScalableListBox.ListBoxItemSelectedDelegate(this.ListBoxItemSelected);
            // 
            // m_btnChangeDatabase
            // 

            this.m_btnChangeDatabase.AccessibleDescription = resources.GetString("m_btnChangeDatabase.AccessibleDescription");
            this.m_btnChangeDatabase.AccessibleName = resources.GetString("m_btnChangeDatabase.AccessibleName");
            this.m_btnChangeDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnChangeDatabase.Anchor")));
            this.m_btnChangeDatabase.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
            this.m_btnChangeDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnChangeDatabase.BackgroundImage")));
            this.m_btnChangeDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnChangeDatabase.Dock")));
            this.m_btnChangeDatabase.Enabled = ((bool)(resources.GetObject("m_btnChangeDatabase.Enabled")));
            this.m_btnChangeDatabase.Font = ((System.Drawing.Font)(resources.GetObject("m_btnChangeDatabase.Font")));
            this.m_btnChangeDatabase.Icon = null;
            this.m_btnChangeDatabase.IconLocation = new System.Drawing.Point(0, 0);
            this.m_btnChangeDatabase.IconSize = new System.Drawing.Size(0, 0);
            this.m_btnChangeDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnChangeDatabase.ImeMode")));
            this.m_btnChangeDatabase.InActive = false;
            this.m_btnChangeDatabase.Location = ((System.Drawing.Point)(resources.GetObject("m_btnChangeDatabase.Location")));
            this.m_btnChangeDatabase.Name = "m_btnChangeDatabase";
            this.m_btnChangeDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnChangeDatabase.RightToLeft")));
            this.m_btnChangeDatabase.Selected = false;
            this.m_btnChangeDatabase.Size = ((System.Drawing.Size)(resources.GetObject("m_btnChangeDatabase.Size")));
            this.m_btnChangeDatabase.TabIndex = ((int)(resources.GetObject("m_btnChangeDatabase.TabIndex")));
            this.m_btnChangeDatabase.Text = resources.GetString("m_btnChangeDatabase.Text");
            this.m_btnChangeDatabase.TextCentered = ((bool)(resources.GetObject("m_btnChangeDatabase.TextCentered")));
            this.m_btnChangeDatabase.TextXOffset = ((int)(resources.GetObject("m_btnChangeDatabase.TextXOffset")));
            this.m_btnChangeDatabase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.m_btnChangeDatabase.Visible = ((bool)(resources.GetObject("m_btnChangeDatabase.Visible")));
            this.m_btnChangeDatabase.XRiteFontSize = XRite.UI.EFontSize.Small;
            this.m_btnChangeDatabase.XRiteFontSizeString = resources.GetString("m_btnChangeDatabase.XRiteFontSizeString");
            this.m_btnChangeDatabase.XRiteFontStyle = XRite.UI.EFontStyle.Light;
            this.m_btnChangeDatabase.XRiteFontType = XRite.UI.EFontType.Localized;
            this.m_btnChangeDatabase.Click += new System.EventHandler(this.m_btnChangeDatabase_Click);
            // 
            // m_lblDatabaseName
            // 
            this.m_lblDatabaseName.AccessibleDescription = resources.GetString("m_lblDatabaseName.AccessibleDescription");
            this.m_lblDatabaseName.AccessibleName = resources.GetString("m_lblDatabaseName.AccessibleName");
            this.m_lblDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblDatabaseName.Anchor")));
            this.m_lblDatabaseName.AutoSize = ((bool)(resources.GetObject("m_lblDatabaseName.AutoSize")));
            this.m_lblDatabaseName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(205)), ((System.Byte)(205)));
            this.m_lblDatabaseName.BorderColor = System.Drawing.Color.Red;
            this.m_lblDatabaseName.CausesValidation = false;
            this.m_lblDatabaseName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblDatabaseName.Dock")));
            this.m_lblDatabaseName.Enabled = ((bool)(resources.GetObject("m_lblDatabaseName.Enabled")));
            this.m_lblDatabaseName.Font = ((System.Drawing.Font)(resources.GetObject("m_lblDatabaseName.Font")));
            this.m_lblDatabaseName.ForeColor = System.Drawing.Color.Black;
            this.m_lblDatabaseName.Image = ((System.Drawing.Image)(resources.GetObject("m_lblDatabaseName.Image")));
            this.m_lblDatabaseName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblDatabaseName.ImageAlign")));
            this.m_lblDatabaseName.ImageIndex = ((int)(resources.GetObject("m_lblDatabaseName.ImageIndex")));
            this.m_lblDatabaseName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblDatabaseName.ImeMode")));
            this.m_lblDatabaseName.Location = ((System.Drawing.Point)(resources.GetObject("m_lblDatabaseName.Location")));
            this.m_lblDatabaseName.Name = "m_lblDatabaseName";
            this.m_lblDatabaseName.PaintBorder = false;
            this.m_lblDatabaseName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblDatabaseName.RightToLeft")));
            this.m_lblDatabaseName.Size = ((System.Drawing.Size)(resources.GetObject("m_lblDatabaseName.Size")));
            this.m_lblDatabaseName.TabIndex = ((int)(resources.GetObject("m_lblDatabaseName.TabIndex")));
            this.m_lblDatabaseName.Text = resources.GetString("m_lblDatabaseName.Text");
            this.m_lblDatabaseName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblDatabaseName.TextAlign")));
            this.m_lblDatabaseName.Visible = ((bool)(resources.GetObject("m_lblDatabaseName.Visible")));
            this.m_lblDatabaseName.XRiteFontSize = XRite.UI.EFontSize.Medium;
            this.m_lblDatabaseName.XRiteFontSizeString = resources.GetString("m_lblDatabaseName.XRiteFontSizeString");
            this.m_lblDatabaseName.XRiteFontType = XRite.UI.EFontType.Localized;
            // 
            // scalableGroupBox1
            // 
            this.scalableGroupBox1.AccessibleDescription = resources.GetString("scalableGroupBox1.AccessibleDescription");
            this.scalableGroupBox1.AccessibleName = resources.GetString("scalableGroupBox1.AccessibleName");
            this.scalableGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scalableGroupBox1.Anchor")));
            this.scalableGroupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scalableGroupBox1.BackgroundImage")));
            this.scalableGroupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scalableGroupBox1.Dock")));
            this.scalableGroupBox1.Enabled = ((bool)(resources.GetObject("scalableGroupBox1.Enabled")));
            this.scalableGroupBox1.Font = ((System.Drawing.Font)(resources.GetObject("scalableGroupBox1.Font")));
            this.scalableGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.scalableGroupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scalableGroupBox1.ImeMode")));
            this.scalableGroupBox1.Location = ((System.Drawing.Point)(resources.GetObject("scalableGroupBox1.Location")));
            this.scalableGroupBox1.Name = "scalableGroupBox1";
            this.scalableGroupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scalableGroupBox1.RightToLeft")));
            this.scalableGroupBox1.Size = ((System.Drawing.Size)(resources.GetObject("scalableGroupBox1.Size")));
            this.scalableGroupBox1.TabIndex = ((int)(resources.GetObject("scalableGroupBox1.TabIndex")));
            this.scalableGroupBox1.TabStop = false;
            this.scalableGroupBox1.Text = resources.GetString("scalableGroupBox1.Text");
            this.scalableGroupBox1.Visible = ((bool)(resources.GetObject("scalableGroupBox1.Visible")));
            this.scalableGroupBox1.XRiteFontSize = XRite.UI.EFontSize.Small;
            this.scalableGroupBox1.XRiteFontType = XRite.UI.EFontType.Localized;
            // 
            // FrmReportingTool
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.m_lblDatabaseName);
            this.Controls.Add(this.m_btnChangeDatabase);
            this.Controls.Add(this.m_lbxReports);
            this.Controls.Add(this.scalableGroupBox1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FrmReportingTool";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowHelpButton = true;
            this.ShowInTaskbar = true;
            this.SizeOfDialog = new System.Drawing.Size(700, 800);
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TitleText = resources.GetString("$this.TitleText");
            this.Controls.SetChildIndex(this.scalableGroupBox1, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.m_lblCancel, 0);
            this.Controls.SetChildIndex(this.m_btnClose, 0);
            this.Controls.SetChildIndex(this.m_lblClose, 0);
            this.Controls.SetChildIndex(this.m_lbxReports, 0);
            this.Controls.SetChildIndex(this.m_btnChangeDatabase, 0);
            this.Controls.SetChildIndex(this.m_lblDatabaseName, 0);
            this.ResumeLayout(false);

		}
		#endregion
        #endregion

        #region add/remove event handlers
        /// <summary>
        /// Add change database event handler.
        /// </summary>
        /// <param name="eHandler">Change database event handler.</param>
        public void AddChangeDatabaseEventHandler(GenericEventHandler eHandler)
        {
            // eChangeDatabase is private, so this is the only way for outside code to subscribe. A
            // handler added twice runs twice per click.
            eChangeDatabase += eHandler;
        }
        #endregion

        #region event handlers.
        private void m_btnChangeDatabase_Click(object sender, System.EventArgs e)
        {
            // Clicking with no handlers registered does nothing.
            if (eChangeDatabase != null)
            {
                // The handlers get no arguments, so the click's sender and EventArgs are not
                // passed on.
                eChangeDatabase();
            }
        }

        /// <summary>
        /// Set the displayed database connection name.
        /// </summary>
        public string DatabaseConnectionName
        {
            // The property is write-only, and the value goes straight to the label's text.
            set
            {
                m_lblDatabaseName.Text = value;
            }
        }
        #endregion
    }
}
