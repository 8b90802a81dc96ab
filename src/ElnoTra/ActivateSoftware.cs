/*
 * Shows product, edition and licence details in a fixed dialog and sends a typed serial number for
 * activation. setProduct, setLicense and setSoftware must be called before the form loads, since
 * the Load handler reads pd and lc directly and a null one throws. Activate passes the product
 * title and the serial to LicenseServer.ActivationServer.Activate and shows a message only on
 * failure; success leaves the dialog open and silent.
 */
using System;
using System.Windows.Forms;

namespace ElnoTra
{
    /// <summary>
    /// Shows the product, the edition and the licence that the program read, and sends a serial
    /// number to the licence server for activation.
    /// </summary>
    public class ActivateSoftware : Form
    {
        public Product pd;
        public Lisense lc;
        private string softwareAs = "";

        private Label infoLabel;
        private Label serialLabel;
        private TextBox serialTextBox;
        private Button activateButton;
        private Button closeButton;

        public ActivateSoftware()
        {
            InitializeComponent();
        }

        public void setProduct(Product product)
        {
            pd = product;
        }

        public void setLicense(Lisense license)
        {
            lc = license;
        }

        public void setSoftware(string software)
        {
            softwareAs = software;
        }

        private void InitializeComponent()
        {
            this.infoLabel = new Label();
            this.serialLabel = new Label();
            this.serialTextBox = new TextBox();
            this.activateButton = new Button();
            this.closeButton = new Button();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new System.Drawing.Point(12, 12);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(400, 130);
            // 
            // serialLabel
            // 
            this.serialLabel.AutoSize = true;
            this.serialLabel.Location = new System.Drawing.Point(12, 150);
            this.serialLabel.Name = "serialLabel";
            this.serialLabel.Text = "Serial Number:";
            // 
            // serialTextBox
            // 
            this.serialTextBox.Location = new System.Drawing.Point(110, 147);
            this.serialTextBox.Name = "serialTextBox";
            this.serialTextBox.Size = new System.Drawing.Size(302, 20);
            this.serialTextBox.TabIndex = 0;
            // 
            // activateButton
            // 
            this.activateButton.Location = new System.Drawing.Point(256, 180);
            this.activateButton.Name = "activateButton";
            this.activateButton.Size = new System.Drawing.Size(75, 23);
            this.activateButton.TabIndex = 1;
            this.activateButton.Text = "Activate";
            this.activateButton.Click += new EventHandler(this.ActivateButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(337, 180);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // ActivateSoftware
            // 
            this.ClientSize = new System.Drawing.Size(424, 215);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.serialLabel);
            this.Controls.Add(this.serialTextBox);
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateSoftware";
            this.Text = "Software Activation";
            this.Load += new EventHandler(this.ActivateSoftware_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void ActivateSoftware_Load(object sender, EventArgs e)
        {
            // Fields are joined with \n, so the label shows one per line; a null field shows as
            // empty text.
            infoLabel.Text = "Product: " + pd.pd_title + " v" + pd.pd_version
                + "\nEdition: " + softwareAs
                + "\nSerial Number: " + lc.serial_no
                + "\nPlan: " + lc.Plan
                + "\nStatus: " + lc.STATUS
                + "\nExpires: " + lc.expire_date
                + "\nSales: " + pd.pd_sales
                + "\nSupport: " + pd.pd_support;
        }

        private void ActivateButton_Click(object sender, EventArgs e)
        {
            string reason;
            if (!LicenseServer.ActivationServer.Activate(pd.pd_title, serialTextBox.Text, out reason))
            {
                MessageBox.Show("Activation failed: " + reason, pd.pd_title);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
