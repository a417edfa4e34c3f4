/*
 * A fixed dialog that shows the program's name and version, closed by its OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SoftwareActivation
{
	public class AboutForm : Form
	{
		private Label label1;
		private Button btn_ok;

		public AboutForm()
		{
			InitializeComponent();
		}

		private void btn_ok_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			btn_ok = new Button();
			label1.AutoSize = true;
			label1.Location = new Point(12, 15);
			label1.Name = "label1";
			label1.Size = new Size(220, 13);
			label1.Text = "MergePst " + Application.ProductVersion;
			btn_ok.Location = new Point(132, 40);
			btn_ok.Name = "btn_ok";
			btn_ok.Size = new Size(100, 30);
			btn_ok.Text = "OK";
			btn_ok.Click += new EventHandler(btn_ok_Click);
			ClientSize = new Size(244, 82);
			Controls.Add(label1);
			Controls.Add(btn_ok);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AboutForm";
			Text = "About MergePst";
		}
	}
}
