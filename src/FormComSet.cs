/*
 * A modal dialog that copies the owner form's rate list and its current choice from the control
 * "cmbATS41_ex". On OK it writes the chosen index into the owner's pb_nInt and closes with OK.
 * Owner must be a Form1 that holds that control.
 */
using System;
using System.Windows.Forms;

namespace VX80App
{
	/// <summary>
	/// COMポートを開く通信速度を選ぶ。OK で選んだ項目の番号を Form1.pb_nInt に入れる（キャンセルは -1 のまま）
	/// </summary>
	public class FormComSet : Form
	{
		private Label lblRate;
		private ComboBox cmbRate;
		private Button btnOK;
		private Button btnCancel;

		public FormComSet()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblRate = new Label();
			this.cmbRate = new ComboBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.lblRate.AutoSize = true;
			this.lblRate.Location = new System.Drawing.Point(12, 16);
			this.lblRate.Name = "lblRate";
			this.lblRate.Text = "VX-80のシリアル通信速度を選択してください。";
			this.cmbRate.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbRate.Location = new System.Drawing.Point(14, 40);
			this.cmbRate.Name = "cmbRate";
			this.cmbRate.Size = new System.Drawing.Size(200, 20);
			this.btnOK.Location = new System.Drawing.Point(136, 76);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(217, 76);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.Text = "キャンセル";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(304, 113);
			this.Controls.Add(this.lblRate);
			this.Controls.Add(this.cmbRate);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormComSet";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "通信速度";
			this.Load += new EventHandler(this.FormComSet_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void FormComSet_Load(object sender, EventArgs e)
		{
			// Form1 の ATS41 の通信速度一覧と、その選択
			ComboBox cmbSrc = (ComboBox)Owner.Controls.Find("cmbATS41_ex", true)[0];
			foreach (object item in cmbSrc.Items)
			{
				cmbRate.Items.Add(item);
			}
			// With no source selection the last rate is used: 8 items and -1 give 7. An empty list
			// gives -1.
			cmbRate.SelectedIndex = (cmbSrc.SelectedIndex >= 0) ? cmbSrc.SelectedIndex : cmbRate.Items.Count - 1;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			((Form1)Owner).pb_nInt = cmbRate.SelectedIndex;
			this.DialogResult = DialogResult.OK;
		}
	}
}
