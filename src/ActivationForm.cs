/*
 * Takes an e-mail and a serial and, on Activate, stores both unchecked as MAIL and SERIAL under a
 * current-user registry key, then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace PSTMerge
{
	public class ActivationForm : Form
	{
		private Label label1;
		private Label label2;
		private TextBox txt_Email;
		private TextBox txt_Serial;
		private Button btn_activate;

		public ActivationForm()
		{
			InitializeComponent();
		}

		private void btn_activate_Click(object sender, EventArgs e)
		{
			// CreateSubKey also opens an existing key, so activating again overwrites both values.
			var rootKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Merge Pst");
			rootKey.SetValue("MAIL", txt_Email.Text);
			rootKey.SetValue("SERIAL", txt_Serial.Text);
			rootKey.Close();
			Close();
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			label2 = new Label();
			txt_Email = new TextBox();
			txt_Serial = new TextBox();
			btn_activate = new Button();
			label1.AutoSize = true;
			label1.Location = new Point(12, 15);
			label1.Name = "label1";
			label1.Size = new Size(60, 13);
			label1.Text = "E-mail";
			label2.AutoSize = true;
			label2.Location = new Point(12, 45);
			label2.Name = "label2";
			label2.Size = new Size(60, 13);
			label2.Text = "Serial";
			txt_Email.Location = new Point(78, 12);
			txt_Email.Name = "txt_Email";
			txt_Email.Size = new Size(234, 20);
			txt_Serial.Location = new Point(78, 42);
			txt_Serial.Name = "txt_Serial";
			txt_Serial.Size = new Size(234, 20);
			btn_activate.Location = new Point(212, 72);
			btn_activate.Name = "btn_activate";
			btn_activate.Size = new Size(100, 30);
			btn_activate.Text = "Activate";
			btn_activate.Click += new EventHandler(btn_activate_Click);
			ClientSize = new Size(324, 114);
			Controls.Add(label1);
			Controls.Add(label2);
			Controls.Add(txt_Email);
			Controls.Add(txt_Serial);
			Controls.Add(btn_activate);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ActivationForm";
			Text = "Activate MergePst";
		}
	}
}
