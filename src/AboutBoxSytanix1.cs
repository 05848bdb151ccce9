using System;
using System.Reflection;
using System.Windows.Forms;
using VX80App.Properties;

namespace VX80App
{
	/// <summary>
	/// バージョン情報
	/// </summary>
	public class AboutBoxSytanix1 : Form
	{
		private PictureBox pictureBoxLogo;
		private Label lblProduct;
		private Label lblVersion;
		private Label lblCopyright;
		private Button btnOK;

		public AboutBoxSytanix1()
		{
			// This has to run first, because the labels and picture box stay null until
			// InitializeComponent creates them.
			InitializeComponent();
			Assembly asm = Assembly.GetExecutingAssembly();
			this.lblProduct.Text = Application.ProductName;
			this.lblVersion.Text = "バージョン " + asm.GetName().Version.ToString();
			this.lblCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCopyrightAttribute))).Copyright;
			this.pictureBoxLogo.Image = Resources.aboutImg;
		}

		private void InitializeComponent()
		{
			this.pictureBoxLogo = new PictureBox();
			this.lblProduct = new Label();
			this.lblVersion = new Label();
			this.lblCopyright = new Label();
			this.btnOK = new Button();
			this.SuspendLayout();
			this.pictureBoxLogo.Location = new System.Drawing.Point(12, 12);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(96, 96);
			this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
			this.lblProduct.AutoSize = true;
			this.lblProduct.Location = new System.Drawing.Point(124, 16);
			this.lblProduct.Name = "lblProduct";
			this.lblVersion.AutoSize = true;
			this.lblVersion.Location = new System.Drawing.Point(124, 44);
			this.lblVersion.Name = "lblVersion";
			this.lblCopyright.AutoSize = true;
			this.lblCopyright.Location = new System.Drawing.Point(124, 72);
			this.lblCopyright.Name = "lblCopyright";
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(257, 116);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.AcceptButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(344, 153);
			this.Controls.Add(this.pictureBoxLogo);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBoxSytanix1";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
