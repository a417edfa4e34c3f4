/*
 * Asks at start whether to activate or go on evaluating. Evaluation sets softType and closes,
 * while Activate shows ActivationForm centred on this window, then closes whatever that did and
 * leaves softType null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace PSTMerge
{
	public class StarterWindow : Form
	{
		public string softType;
		private Label label1;
		private Button btn_activate;
		private Button btn_evaluation;

		public StarterWindow()
		{
			InitializeComponent();
		}

		private void btn_activate_Click(object sender, EventArgs e)
		{
			ActivationForm FormActivationForm = new ActivationForm();
			FormActivationForm.StartPosition = FormStartPosition.CenterParent;
			FormActivationForm.ShowDialog(this);
			Close();
		}

		private void btn_evaluation_Click(object sender, EventArgs e)
		{
			softType = "Evalution Version";
			Close();
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			btn_activate = new Button();
			btn_evaluation = new Button();
			label1.Location = new Point(12, 12);
			label1.Name = "label1";
			label1.Size = new Size(300, 40);
			label1.Text = "MergePst is not activated. Activate it, or go on with the evaluation version.";
			btn_activate.Location = new Point(12, 60);
			btn_activate.Name = "btn_activate";
			btn_activate.Size = new Size(140, 30);
			btn_activate.Text = "Activate";
			btn_activate.Click += new EventHandler(btn_activate_Click);
			btn_evaluation.Location = new Point(172, 60);
			btn_evaluation.Name = "btn_evaluation";
			btn_evaluation.Size = new Size(140, 30);
			btn_evaluation.Text = "Continue Evaluation";
			btn_evaluation.Click += new EventHandler(btn_evaluation_Click);
			ClientSize = new Size(324, 102);
			Controls.Add(label1);
			Controls.Add(btn_activate);
			Controls.Add(btn_evaluation);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "StarterWindow";
			Text = "MergePst";
		}
	}
}
