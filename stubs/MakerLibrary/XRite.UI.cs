// Stand-in for the maker's XRite.UI library: its scalable controls and dialogs as plain WinForms.
using System;
using System.Drawing;
using System.Windows.Forms;
using XRite.Help.UI;
using XRite.UI.Enums;

namespace XRite.UI
{
    public enum EFontSize { Small, Medium }

    public enum EFontStyle { Light }

    public enum EFontType { Localized }

    public class BtnLargeWidth : Button
    {
        public Image Icon { get; set; }
        public Point IconLocation { get; set; }
        public Size IconSize { get; set; }
        public bool InActive { get; set; }
        public bool Selected { get; set; }
        public bool TextCentered { get; set; }
        public int TextXOffset { get; set; }
        public Color TransparentColor { get; set; }
        public EFontSize XRiteFontSize { get; set; }
        public string XRiteFontSizeString { get; set; }
        public EFontStyle XRiteFontStyle { get; set; }
        public EFontType XRiteFontType { get; set; }
    }

    public class SplashScreenSettings
    {
        internal readonly string ProductName;

        public SplashScreenSettings(bool isBelrero, bool isCapricorn, bool isDensityOnly)
        {
            ProductName = isCapricorn ? "Capricorn" : isDensityOnly ? "ATS II Density" : "ATS II";
        }
    }

    public class DlgSplashScreen : Form
    {
        public void ShowSplashScreen(SplashScreenSettings settings)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 120);
            Controls.Add(new Label { Text = settings.ProductName, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 20) });
            Show();
            Refresh();
        }

        public void CloseSplashScreen()
        {
            Close();
        }
    }
}

namespace XRite.UI.Enums
{
    public enum EListBoxItemType { Normal }
}

namespace XRite.UI.Scalable.Control
{
    public class ScalableLabel : Label
    {
        public Color BorderColor { get; set; }
        public bool PaintBorder { get; set; }
        public EFontSize XRiteFontSize { get; set; }
        public string XRiteFontSizeString { get; set; }
        public EFontType XRiteFontType { get; set; }
    }

    public class ScalableGroupBox : GroupBox
    {
        public EFontSize XRiteFontSize { get; set; }
        public EFontType XRiteFontType { get; set; }
    }

    // A title over a list whose items are buttons: clicking one raises ListBoxItemSelected with it as sender.
    public class CtrlScalableListBox : UserControl
    {
        public delegate void ListBoxItemSelectedDelegate(object sender, EventArgs e);

        public event ListBoxItemSelectedDelegate ListBoxItemSelected;

        private readonly Label m_lblTitle = new Label { Dock = DockStyle.Top };
        private readonly FlowLayoutPanel m_pnlItems = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public CtrlScalableListBox()
        {
            Controls.Add(m_pnlItems);
            Controls.Add(m_lblTitle);
        }

        public string ListBoxTitle
        {
            get { return m_lblTitle.Text; }
            set { m_lblTitle.Text = value; }
        }

        public Image BackGroundImageSelected { get; set; }
        public Image BackGroundImageUnSelected { get; set; }
        public Point FindComponentsLocation { get; set; }
        public Point PageComponentsLocation { get; set; }
        public bool Selected { get; set; }
        public int VisibleItems { get; set; }

        public void AddItem(string text, EListBoxItemType itemType)
        {
            Button item = new Button { Text = text, Size = new Size(m_pnlItems.ClientSize.Width - 10, 30) };
            item.Click += delegate(object sender, EventArgs e)
            {
                if (ListBoxItemSelected != null)
                {
                    ListBoxItemSelected(sender, e);
                }
            };
            m_pnlItems.Controls.Add(item);
        }
    }
}

namespace XRite.UI.Scalable.Form
{
    // The maker's dialog template: a title (clicking it shows the about box), a Help button, Close and Cancel.
    public class DlgTemplate : System.Windows.Forms.Form
    {
        protected Button m_btnClose = new Button { Text = "Close", Size = new Size(80, 28) };
        protected Label m_lblClose = new Label { AutoSize = true };
        protected Button m_btnCancel = new Button { Text = "Cancel", Size = new Size(80, 28) };
        protected Label m_lblCancel = new Label { AutoSize = true };
        private readonly Label m_lblTitle = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button m_btnHelp = new Button { Text = "Help", Anchor = AnchorStyles.Top | AnchorStyles.Right, Visible = false };
        private System.Windows.Forms.Form m_aboutBox;

        public event OnHelpEvent eOnHelpEvent;

        public DlgTemplate()
        {
            m_lblTitle.Font = new Font(m_lblTitle.Font.FontFamily, 14, FontStyle.Bold);
            m_btnClose.Click += delegate { Close(); };
            m_btnCancel.Click += delegate { Close(); };
            m_btnHelp.Click += delegate
            {
                if (eOnHelpEvent != null)
                {
                    eOnHelpEvent();
                }
            };
            m_lblTitle.Click += delegate
            {
                if (m_aboutBox != null)
                {
                    m_aboutBox.ShowDialog(this);
                }
            };
            Controls.AddRange(new System.Windows.Forms.Control[] { m_btnHelp, m_lblTitle, m_btnClose, m_lblClose, m_btnCancel, m_lblCancel });
        }

        public string TitleText
        {
            get { return m_lblTitle.Text; }
            set { m_lblTitle.Text = Text = value; }
        }

        public bool ShowHelpButton
        {
            set { m_btnHelp.Visible = value; }
        }

        public Size SizeOfDialog { get; set; }

        public void AdjustFormToUsersResolution()
        {
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            Size = new Size(Math.Min(Width, workingArea.Width), Math.Min(Height, workingArea.Height));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_btnHelp.Location = new Point(ClientSize.Width - m_btnHelp.Width - 10, 8);

            // Mono stacks the child windows in the order they were made: raise them again in the controls' order.
            System.Windows.Forms.Control[] controls = new System.Windows.Forms.Control[Controls.Count];
            Controls.CopyTo(controls, 0);
            for (int i = controls.Length - 1; i >= 0; i--)
            {
                controls[i].BringToFront();
            }
        }

        public void SetAboutBox(System.Windows.Forms.Form aboutBox)
        {
            m_aboutBox = aboutBox;
        }
    }
}
