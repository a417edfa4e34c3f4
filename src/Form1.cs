/*
 * Main window of a mail-file merge tool. It gathers input file paths into listView1 (path, name
 * and size columns) from a file dialog, a folder scan for .pst files, or a search dialog, and each
 * route goes through DuplicateCheck before adding a row. Radio buttons and check boxes store the
 * export option and flags in fields, and StartProcess hands these, the list and the output folder
 * to a modal MergePST window. A registry-based activation check sets the full or evaluation title
 * and menu state on load and again after the activation dialog closes. Every child window disables
 * this form while open and re-enables it from its FormClosed handler, and the field that holds it
 * keeps a second copy from opening.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace PSTMerge
{
	public class Form1 : Form
	{
		private ListView listView1;
		/// <summary>
		/// Export option: 0, 1 or 2, set by rd1, rd2 and rd3. It starts at 0, which matches rd1
		/// being checked in the designer.
		/// </summary>
		private int sOption;
		private bool boolDublicate;
		private bool IgnoreDeletedItems;
		private bool boolPasswordType;
		private IContainer components;
		private PictureBox pictureBox1;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem selectMenuFiles;
		private ToolStripMenuItem selectMenuFolder;
		private ToolStripMenuItem startToolStripMenuItem;
		private ToolStripMenuItem exitMenu;
		private ToolStripMenuItem toolStripMenuItem2;
		private StatusStrip statusStrip1;
		private ListView SearchListView;
		private Button button1;
		private Button button2;
		private Button button3;
		private GroupBox groupBox1;
		private ColumnHeader fileColumnHeader;
		private ColumnHeader nameColumnHeader;
		private ColumnHeader sizeColumnHeader;
		private RadioButton rd2;
		private RadioButton rd1;
		private RadioButton rd3;
		private GroupBox groupBox2;
		private TextBox t_outpath;
		private Label outputFolderLabel;
		private Button b_browse;
		private Label t_no_of_files;
		private Label label1;
		private Button button4;
		private Button button5;
		private CheckBox CBdublicate;
		private CheckBox CbIgnoreDeletedItems;
		private Button button6;
		private CheckBox CBboolPasswordType;
		private TextBox txt_Password;
		private ToolStripMenuItem downloadResidenzeToolStripMenuItem;
		private ToolStripMenuItem activateMenu;
		private GroupBox groupBox3;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripMenuItem buyFullVersionMenu;
		/// <summary>
		/// Child-window references stay non-null only while that window is open; each FormClosed
		/// handler sets its own back to null.
		/// </summary>
		private MergePST FormPstMerge;
		/// <summary>
		/// Holds "Full Version" or "Evalution Version". StartProcess compares it literally, so the
		/// spelling must stay the same in every assignment.
		/// </summary>
		private string softType;
		private ActivationForm FormActivationForm;
		private Search FormSearch;
		private StarterWindow FormStarterWindow;

		public Form1()
		{
			InitializeComponent();
			softType = "";
		}

		private void label2_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The file's size is read through FileInfo before the duplicate check, and SafeFileName
		/// supplies the name column without the directory.
		/// </summary>
		private void clklbladd(object sender, EventArgs e)
		{
			string filename;
			OpenFileDialog openFD = new OpenFileDialog();
			openFD.Filter = "(*.PST, *.MBOX, *.MSG, *.EML)|*.PST; *.MSG; *.EML; *.MBOX|All files (*.*)|*.*";
			DialogResult result = openFD.ShowDialog();
			if (result == DialogResult.OK)
			{
				filename = openFD.FileName;
				FileInfo fi = new FileInfo(filename);
				long size = fi.Length;
				bool founditem = DuplicateCheck(filename);
				if (!founditem)
				{
					ListViewItem item = new ListViewItem(filename);
					item.SubItems.Add(openFD.SafeFileName);
					item.SubItems.Add(size.ToString());
					listView1.Items.Add(item);
				}
				return;
			}
		}

		/// <summary>
		/// Sets softType, the title and the activation menu items from a fresh registry check.
		/// FormMain_Load calls it, and so does the activation dialog's close handler.
		/// </summary>
		private void load_status()
		{
			if (validate_software_activation())
			{
				try
				{
					activateMenu.Text = "Full Version";
					activateMenu.Enabled = false;
					buyFullVersionMenu.Enabled = false;
					softType = "Full Version";
					this.Text = "MergePst";
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
			else
			{
				try
				{
					softType = "Evalution Version";
					this.Text = "MergePst - Evalution Version";
				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.Message);
				}
			}
		}

		/// <summary>
		/// Linear scan that compares the full path in column 0 with a case-sensitive ordinal match,
		/// so "C:\a.pst" and "c:\A.pst" count as different entries.
		/// </summary>
		private bool DuplicateCheck(string fileName)
		{
			int LTcnt = listView1.Items.Count;
			for (int i = 0; i < LTcnt; i++)
			{
				string currentText = listView1.Items[i].Text;
				if (currentText == fileName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Scans only the top level of sDir. The extension test ignores case, so "X.PST" is added,
		/// while MBOX, MSG and EML files are skipped even though the single-file dialog accepts
		/// them.
		/// </summary>
		private void AddFiles(string sDir)
		{
			int cnt = 0;
			DirectoryInfo d = new DirectoryInfo(sDir);
			int totalfiles = d.GetFiles().Length;
			foreach (FileInfo fi in d.GetFiles())
			{
				cnt++;
				var strExt = fi.Extension;
				if (string.Equals(strExt, ".pst", StringComparison.OrdinalIgnoreCase))
				{
					FileInfo fi2 = new FileInfo(fi.FullName);
					long size = fi2.Length;
					bool founditem = DuplicateCheck(fi.FullName);
					if (!founditem)
					{
						ListViewItem item = new ListViewItem(fi.FullName);
						item.SubItems.Add(fi.Name);
						item.SubItems.Add(size.ToString());
						listView1.Items.Add(item);
					}
				}
			}
		}

		private void clklbladdfolder(object sender, EventArgs e)
		{
			string foldername;
			var folderDlg = new FolderBrowserDialog();
			DialogResult result = folderDlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				foldername = folderDlg.SelectedPath;
				AddFiles(foldername);
			}
		}

		private void clklblrem(object sender, EventArgs e)
		{
			foreach (ListViewItem s in listView1.SelectedItems)
			{
				s.Remove();
			}
		}

		private void b_browse_Click(object sender, EventArgs e)
		{
			string out_path;
			var OutFolderDlg = new FolderBrowserDialog();
			DialogResult result = OutFolderDlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				out_path = OutFolderDlg.SelectedPath;
				t_outpath.Text = out_path;
			}
		}

		private void t_outpath_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// On an unactivated install it shows the starter window modally first. load_status then
		/// runs after ShowDialog returns, so it can see an activation made in that window.
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Normal;

			if (!validate_software_activation())
			{
				softType = "Evalution Version";
				this.Text = "MergePst - Evalution Version";
				if (FormStarterWindow == null)
				{
					this.Enabled = false;

					FormStarterWindow = new StarterWindow();
					FormStarterWindow.Owner = this;
					FormStarterWindow.StartPosition = FormStartPosition.CenterParent;

					// The softType this handler sets is recomputed from the registry by
					// load_status once ShowDialog returns.
					FormStarterWindow.FormClosed += delegate(object sender2, FormClosedEventArgs args)
						{
							if (FormStarterWindow != null)
							{
								if (FormStarterWindow.softType == null)
								{
									if (validate_software_activation())
									{
										softType = "Full Version";
									}
								}
								else
								{
									softType = "Evalution Version";
								}
							}
							FormStarterWindow = null;
							this.Enabled = true;
						};

					FormStarterWindow.ShowDialog();
				}
			}
			load_status();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void StartProcess(object sender, EventArgs e)
		{
			// At least two entries must be listed before a merge can start. With one file or none,
			// only the message is shown.
			if (listView1.Items.Count <= 1)
			{
				MessageBox.Show("Please first select input other than source folder");
			}
			else if (t_outpath.Text == "")
			{
				MessageBox.Show("Please first selct output folder");
			}
			else if (boolPasswordType && txt_Password.Text == "")
			{
				MessageBox.Show("Please first Enter password");
			}
			else
			{
				if (softType == "Evalution Version")
				{
					MessageBox.Show("Please Activate to merge mails");
				}
				if (FormPstMerge == null)
				{
					this.Enabled = false;

					FormPstMerge = new MergePST();
					FormPstMerge.Owner = this;
					// The ListView control itself is passed, together with a snapshot of each
					// option field as it is at this moment.
					FormPstMerge.listView = listView1;
					FormPstMerge.sOption = sOption;
					FormPstMerge.OutPath = t_outpath.Text;
					FormPstMerge.Dublicate = boolDublicate;
					FormPstMerge.PasswordType = boolPasswordType;
					FormPstMerge.Password = txt_Password.Text;
					FormPstMerge.IgnoreDeletedItems = IgnoreDeletedItems;
					FormPstMerge.SoftwaeType = softType;
					FormPstMerge.StartPosition = FormStartPosition.CenterParent;

					// Clearing FormPstMerge here lets a later Start open a new merge window.
					FormPstMerge.FormClosed += delegate
						{
							FormPstMerge = null;
							this.Enabled = true;
						};

					FormPstMerge.ShowDialog();
				}
			}
		}

		private void rd1_CheckedChanged(object sender, EventArgs e)
		{
			sOption = 0;
		}

		private void rd2_CheckedChanged(object sender, EventArgs e)
		{
			sOption = 1;
		}

		private void rd3_CheckedChanged(object sender, EventArgs e)
		{
			sOption = 2;
		}

		private void CheckDublicate(object sender, EventArgs e)
		{
			if (CBdublicate.Checked)
			{
				boolDublicate = true;
			}
			else
			{
				boolDublicate = false;
			}
		}

		private void CheckIgnoreDeletedItems(object sender, EventArgs e)
		{
			if (CbIgnoreDeletedItems.Checked)
			{
				IgnoreDeletedItems = true;
			}
			else
			{
				IgnoreDeletedItems = false;
			}
		}

		/// <summary>
		/// SearchListView is reset first so results from an earlier search are not added again.
		/// ShowDialog blocks, and the close handler copies the dialog's list before the reference
		/// is cleared. Each selected result is then added on its own, inside its own try, so one
		/// unreadable path shows a message and the rest are still processed.
		/// </summary>
		private void clklblsearch(object sender, EventArgs e)
		{
			SearchListView = null;
			if (FormSearch == null)
			{
				this.Enabled = false;

				FormSearch = new Search();
				FormSearch.Owner = this;
				FormSearch.StartPosition = FormStartPosition.CenterScreen;

				FormSearch.FormClosed += delegate
					{
						if (FormSearch != null)
						{
							SearchListView = FormSearch.SearchListView;
						}
						FormSearch = null;
						this.Enabled = true;
					};

				FormSearch.ShowDialog();
			}

			if (SearchListView != null)
			{
				if (SearchListView.SelectedItems.Count != 0)
				{
					foreach (ListViewItem item in SearchListView.SelectedItems)
					{
						try
						{
							string filename = item.Text;
							FileInfo fi = new FileInfo(filename);
							long size = fi.Length;
							bool founditem = DuplicateCheck(filename);
							if (!founditem)
							{
								ListViewItem itemInner = new ListViewItem(filename);
								itemInner.SubItems.Add(fi.Name);
								itemInner.SubItems.Add(size.ToString());
								listView1.Items.Add(itemInner);
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);
						}
					}
				}
			}
		}

		/// <summary>
		/// Menu items reuse the button handlers and pass null sender and args, which those handlers
		/// never read.
		/// </summary>
		private void selectMenuFiles_Click(object sender, EventArgs e)
		{
			clklbladd(null, null);
		}

		private void selectMenuFolder_Click(object sender, EventArgs e)
		{
			clklbladdfolder(null, null);
		}

		private void startToolStripMenuItem_Click(object sender, EventArgs e)
		{
			StartProcess(null, null);
		}

		private void exitMenu_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Keeps the password box's enabled state and boolPasswordType in step. StartProcess
		/// demands a password only when the flag is set.
		/// </summary>
		private void CheckboxPasswordType(object sender, EventArgs e)
		{
			if (CBboolPasswordType.Checked)
			{
				txt_Password.Enabled = true;
				boolPasswordType = true;
			}
			else
			{
				txt_Password.Enabled = false;
				boolPasswordType = false;
			}
		}

		/// <summary>
		/// Reads MAIL and SERIAL under HKCU\SOFTWARE\Merge Pst. A missing key, or either value
		/// empty, gives false. Otherwise a fixed suffix is appended to the email, getMd5HashGen
		/// hashes the result, and the uppercased 32-character hex string must equal SERIAL exactly,
		/// so a serial stored in lowercase fails.
		/// </summary>
		public bool validate_software_activation()
		{
			string Reg_Email = "";
			string Reg_SERIAL = "";
			var rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Merge Pst");
			if (rootKey == null)
			{
				return false;
			}
			string[] ValueNames = rootKey.GetValueNames();
			foreach (var ValueName in ValueNames)
			{
				var value = rootKey.GetValue(ValueName);
				if (ValueName == "MAIL")
				{
					Reg_Email = value.ToString();
				}
				else if (ValueName == "SERIAL")
				{
					Reg_SERIAL = value.ToString();
				}
			}
			if (Reg_Email != "" && Reg_SERIAL != "")
			{
				Reg_Email += "ACTIVATION_SALT_PLACEHOLDER";
				string VKey_str = getMd5HashGen(Reg_Email).ToUpper();

				if (VKey_str == Reg_SERIAL)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// MD5 yields 16 bytes, and each byte becomes two lowercase hex digits, for 32 characters;
		/// for example, byte 0x0A becomes "0a". The input bytes come from Encoding.Default, so the
		/// hash of non-ASCII text depends on what that encoding is on the runtime.
		/// </summary>
		public string getMd5HashGen(string input)
		{
			System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create();
			byte[] data = md5Hash.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
			System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				sBuilder.Append(data[i].ToString("x2"));
			}
			return sBuilder.ToString();
		}

		/// <summary>
		/// Does nothing once activated. Otherwise it opens the activation dialog, and load_status
		/// refreshes the title and menus when that dialog closes.
		/// </summary>
		private void activateMenu_Click(object sender, EventArgs e)
		{
			if (!(validate_software_activation()))
			{
				if (FormActivationForm == null)
				{
					this.Enabled = false;

					FormActivationForm = new ActivationForm();
					FormActivationForm.Owner = this;
					FormActivationForm.StartPosition = FormStartPosition.CenterScreen;

					FormActivationForm.FormClosed += delegate
						{
							FormActivationForm = null;
							this.Enabled = true;
							load_status();
						};

					FormActivationForm.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Runs for every close, including Close() from the Exit button and the Exit menu item.
		/// Answering No cancels the close.
		/// </summary>
		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (MessageBox.Show("Are you sure you want to exit AnyPstMerge?", "AnyPstMerge",
				MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The designer wires the "Buy Full Version" menu item to this handler.
		/// </summary>
		private void fbLogo_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("https://social.example/mergetool");
		}

		/// <summary>
		/// abForm is a local variable, so nothing prevents a second copy. The modal ShowDialog and
		/// the disabled owner keep a second copy from being opened meanwhile.
		/// </summary>
		private void downloadResidenzeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SoftwareActivation.AboutForm abForm;

			this.Enabled = false;

			abForm = new SoftwareActivation.AboutForm();
			abForm.Owner = this;
			abForm.StartPosition = FormStartPosition.CenterScreen;

			abForm.FormClosed += delegate
				{
					abForm = null;
					this.Enabled = true;
				};

			abForm.ShowDialog();
		}

		/// <summary>
		/// Any exception from Process.Start, such as no registered browser, is swallowed without a
		/// message.
		/// </summary>
		private void BuyOurFacebbok(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("https://shop.example/mergetool");
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// components is disposed only on an explicit Dispose; base.Dispose always runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds and lays out the controls and wires their events. rd1 starts checked, which
		/// agrees with sOption's default of 0. t_outpath is disabled, so only b_browse can set the
		/// output path. The Help menu's items go to the about, activation and two link handlers.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			menuStrip1 = new MenuStrip();
			toolStripMenuItem1 = new ToolStripMenuItem();
			selectMenuFiles = new ToolStripMenuItem();
			selectMenuFolder = new ToolStripMenuItem();
			startToolStripMenuItem = new ToolStripMenuItem();
			exitMenu = new ToolStripMenuItem();
			toolStripMenuItem2 = new ToolStripMenuItem();
			downloadResidenzeToolStripMenuItem = new ToolStripMenuItem();
			activateMenu = new ToolStripMenuItem();
			buyFullVersionMenu = new ToolStripMenuItem();
			statusStrip1 = new StatusStrip();
			listView1 = new ListView();
			fileColumnHeader = new ColumnHeader();
			nameColumnHeader = new ColumnHeader();
			sizeColumnHeader = new ColumnHeader();
			button1 = new Button();
			button2 = new Button();
			button3 = new Button();
			groupBox1 = new GroupBox();
			CbIgnoreDeletedItems = new CheckBox();
			CBdublicate = new CheckBox();
			rd3 = new RadioButton();
			rd2 = new RadioButton();
			rd1 = new RadioButton();
			groupBox2 = new GroupBox();
			b_browse = new Button();
			t_outpath = new TextBox();
			outputFolderLabel = new Label();
			t_no_of_files = new Label();
			label1 = new Label();
			button4 = new Button();
			button5 = new Button();
			button6 = new Button();
			CBboolPasswordType = new CheckBox();
			txt_Password = new TextBox();
			groupBox3 = new GroupBox();
			pictureBox1 = new PictureBox();
			toolStripMenuItem3 = new ToolStripMenuItem();
			menuStrip1.SuspendLayout();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
			this.SuspendLayout();
			menuStrip1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			menuStrip1.AutoSize = false;
			menuStrip1.BackColor = Color.LightSkyBlue;
			menuStrip1.Dock = DockStyle.None;
			menuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1, toolStripMenuItem2 });
			menuStrip1.Location = new Point(0, 0);
			menuStrip1.Name = "menuStrip1";
			menuStrip1.RenderMode = ToolStripRenderMode.Professional;
			menuStrip1.Size = new Size(679, 24);
			menuStrip1.TabIndex = 1;
			menuStrip1.Text = "menuStrip1";
			toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { selectMenuFiles, selectMenuFolder, startToolStripMenuItem, exitMenu });
			toolStripMenuItem1.Name = "toolStripMenuItem1";
			toolStripMenuItem1.Size = new Size(37, 20);
			toolStripMenuItem1.Text = "File";
			selectMenuFiles.Name = "selectMenuFiles";
			selectMenuFiles.Size = new Size(160, 22);
			selectMenuFiles.Text = "Files";
			selectMenuFiles.Click += new EventHandler(selectMenuFiles_Click);
			selectMenuFolder.Name = "selectMenuFolder";
			selectMenuFolder.Size = new Size(160, 22);
			selectMenuFolder.Text = "Folder";
			selectMenuFolder.Click += new EventHandler(selectMenuFolder_Click);
			startToolStripMenuItem.Name = "startToolStripMenuItem";
			startToolStripMenuItem.Size = new Size(160, 22);
			startToolStripMenuItem.Text = "Start";
			startToolStripMenuItem.Click += new EventHandler(startToolStripMenuItem_Click);
			exitMenu.Name = "exitMenu";
			exitMenu.Size = new Size(160, 22);
			exitMenu.Text = "Exit";
			exitMenu.Click += new EventHandler(exitMenu_Click);
			toolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] { downloadResidenzeToolStripMenuItem, activateMenu, buyFullVersionMenu, toolStripMenuItem3 });
			toolStripMenuItem2.Name = "toolStripMenuItem2";
			toolStripMenuItem2.Size = new Size(44, 20);
			toolStripMenuItem2.Text = "Help";
			downloadResidenzeToolStripMenuItem.Name = "downloadResidenzeToolStripMenuItem";
			downloadResidenzeToolStripMenuItem.Size = new Size(182, 22);
			downloadResidenzeToolStripMenuItem.Text = "Download Residenze";
			downloadResidenzeToolStripMenuItem.Click += new EventHandler(downloadResidenzeToolStripMenuItem_Click);
			activateMenu.Name = "activateMenu";
			activateMenu.Size = new Size(182, 22);
			activateMenu.Text = "Activate";
			activateMenu.Click += new EventHandler(activateMenu_Click);
			buyFullVersionMenu.Name = "aboutToolStripMenuItem";
			buyFullVersionMenu.Size = new Size(182, 22);
			buyFullVersionMenu.Text = "Buy Full Version";
			buyFullVersionMenu.Click += new EventHandler(fbLogo_Click);
			statusStrip1.Location = new Point(0, 616);
			statusStrip1.Name = "statusStrip1";
			statusStrip1.Size = new Size(678, 22);
			statusStrip1.TabIndex = 2;
			statusStrip1.Text = "statusStrip1";
			listView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			listView1.BorderStyle = BorderStyle.FixedSingle;
			listView1.Columns.AddRange(new ColumnHeader[] { fileColumnHeader, nameColumnHeader, sizeColumnHeader });
			listView1.FullRowSelect = true;
			listView1.GridLines = true;
			listView1.Location = new Point(7, 144);
			listView1.Name = "listView1";
			listView1.Size = new Size(665, 139);
			listView1.TabIndex = 3;
			listView1.UseCompatibleStateImageBehavior = false;
			listView1.View = View.Details;
			fileColumnHeader.Text = "File";
			fileColumnHeader.Width = 357;
			nameColumnHeader.Text = "Name";
			nameColumnHeader.Width = 162;
			sizeColumnHeader.Text = "Size";
			button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button1.Location = new Point(298, 287);
			button1.Name = "btn_add";
			button1.Size = new Size(87, 30);
			button1.TabIndex = 4;
			button1.Text = "+ Add";
			button1.UseVisualStyleBackColor = true;
			button1.Click += new EventHandler(clklbladd);
			button2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button2.Location = new Point(390, 287);
			button2.Name = "btn_folder";
			button2.Size = new Size(77, 30);
			button2.TabIndex = 5;
			button2.Text = "Add Folder";
			button2.UseVisualStyleBackColor = true;
			button2.Click += new EventHandler(clklbladdfolder);
			button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button3.Location = new Point(564, 287);
			button3.Name = "btn_remove";
			button3.Size = new Size(107, 30);
			button3.TabIndex = 6;
			button3.Text = "Remove";
			button3.UseVisualStyleBackColor = true;
			button3.Click += new EventHandler(clklblrem);
			groupBox1.Controls.Add(CbIgnoreDeletedItems);
			groupBox1.Controls.Add(CBdublicate);
			groupBox1.Controls.Add(rd3);
			groupBox1.Controls.Add(rd2);
			groupBox1.Controls.Add(rd1);
			groupBox1.Location = new Point(5, 339);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(661, 105);
			groupBox1.TabIndex = 7;
			groupBox1.TabStop = false;
			CbIgnoreDeletedItems.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			CbIgnoreDeletedItems.AutoSize = true;
			CbIgnoreDeletedItems.Location = new Point(435, 58);
			CbIgnoreDeletedItems.Name = "CbIgnoreDeletedItems";
			CbIgnoreDeletedItems.Size = new Size(132, 17);
			CbIgnoreDeletedItems.TabIndex = 4;
			CbIgnoreDeletedItems.Text = "Ignore Deleted Items";
			CbIgnoreDeletedItems.UseVisualStyleBackColor = true;
			CbIgnoreDeletedItems.CheckedChanged += new EventHandler(CheckIgnoreDeletedItems);
			CBdublicate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			CBdublicate.AutoSize = true;
			CBdublicate.Location = new Point(433, 29);
			CBdublicate.Name = "CBdublicate";
			CBdublicate.Size = new Size(142, 17);
			CBdublicate.TabIndex = 3;
			CBdublicate.Text = "Remove Duplicate Mails";
			CBdublicate.UseVisualStyleBackColor = true;
			CBdublicate.CheckedChanged += new EventHandler(CheckDublicate);
			rd3.AutoSize = true;
			rd3.Location = new Point(19, 75);
			rd3.Name = "rd3";
			rd3.Size = new Size(357, 17);
			rd3.TabIndex = 2;
			rd3.Text = "Export to\n2. MBOX, EML, MSG, NSF, TXT, TEXT, HTML,PDF, CSV";
			rd3.UseVisualStyleBackColor = true;
			rd3.CheckedChanged += new EventHandler(rd3_CheckedChanged);
			rd2.AutoSize = true;
			rd2.Location = new Point(19, 45);
			rd2.Name = "rd2";
			rd2.Size = new Size(344, 17);
			rd2.TabIndex = 1;
			rd2.Text = "Export to \n3.Merged PST (Microsoft Outlook and Windows Live Mail)";
			rd2.UseVisualStyleBackColor = true;
			rd2.CheckedChanged += new EventHandler(rd2_CheckedChanged);
			rd1.AutoSize = true;
			rd1.Checked = true;
			rd1.Location = new Point(19, 19);
			rd1.Name = "rd1";
			rd1.Size = new Size(267, 17);
			rd1.TabIndex = 0;
			rd1.TabStop = true;
			rd1.Text = "Export to \n1.Single PST (Microsoft Outlook)";
			rd1.UseVisualStyleBackColor = true;
			rd1.CheckedChanged += new EventHandler(rd1_CheckedChanged);
			groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBox2.Controls.Add(b_browse);
			groupBox2.Controls.Add(t_outpath);
			groupBox2.Location = new Point(5, 501);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(666, 59);
			groupBox2.TabIndex = 8;
			groupBox2.TabStop = false;
			groupBox2.Text = "Select Output folder";
			b_browse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			b_browse.Location = new Point(586, 23);
			b_browse.Name = "b_browse";
			b_browse.Size = new Size(68, 22);
			b_browse.TabIndex = 1;
			b_browse.Text = "Browse";
			b_browse.UseVisualStyleBackColor = true;
			b_browse.Click += new EventHandler(b_browse_Click);
			t_outpath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			t_outpath.Enabled = false;
			t_outpath.Location = new Point(13, 25);
			t_outpath.Name = "t_outpath";
			t_outpath.Size = new Size(566, 20);
			t_outpath.TabIndex = 0;
			t_outpath.TextChanged += new EventHandler(t_outpath_TextChanged);
			outputFolderLabel.AutoSize = true;
			outputFolderLabel.Location = new Point(502, 466);
			outputFolderLabel.Name = "textBox1";
			outputFolderLabel.Size = new Size(91, 13);
			outputFolderLabel.TabIndex = 9;
			outputFolderLabel.Text = "Select Output folder";
			outputFolderLabel.Visible = false;
			t_no_of_files.AutoSize = true;
			t_no_of_files.Location = new Point(4, 116);
			t_no_of_files.Name = "t_no_of_files";
			t_no_of_files.Size = new Size(90, 13);
			t_no_of_files.TabIndex = 10;
			t_no_of_files.Text = "List of Input Files";
			label1.AutoSize = true;
			label1.Location = new Point(6, 326);
			label1.Name = "label1";
			label1.Size = new Size(99, 13);
			label1.TabIndex = 11;
			label1.Text = "Select Export Option";
			button4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button4.Location = new Point(248, 12);
			button4.Name = "button4";
			button4.Size = new Size(186, 35);
			button4.TabIndex = 12;
			button4.Text = "Start";
			button4.UseVisualStyleBackColor = true;
			button4.Click += new EventHandler(StartProcess);
			button5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button5.Location = new Point(11, 12);
			button5.Name = "button5";
			button5.Size = new Size(80, 35);
			button5.TabIndex = 13;
			button5.Text = "Exit";
			button5.UseVisualStyleBackColor = true;
			button5.Click += new EventHandler(exitToolStripMenuItem_Click);
			button6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button6.Location = new Point(473, 287);
			button6.Name = "btn_search";
			button6.Size = new Size(85, 30);
			button6.TabIndex = 14;
			button6.Text = "Search";
			button6.UseVisualStyleBackColor = true;
			button6.Click += new EventHandler(clklblsearch);
			CBboolPasswordType.AutoSize = true;
			CBboolPasswordType.Location = new Point(9, 462);
			CBboolPasswordType.Name = "CBboolPasswordType";
			CBboolPasswordType.Size = new Size(153, 17);
			CBboolPasswordType.TabIndex = 15;
			CBboolPasswordType.Text = "Input Files are protected";
			CBboolPasswordType.UseVisualStyleBackColor = true;
			CBboolPasswordType.CheckedChanged += new EventHandler(CheckboxPasswordType);
			txt_Password.Enabled = false;
			txt_Password.Location = new Point(169, 461);
			txt_Password.Name = "txt_Password";
			txt_Password.Size = new Size(243, 20);
			txt_Password.TabIndex = 16;
			txt_Password.UseSystemPasswordChar = true;
			groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBox3.Controls.Add(button4);
			groupBox3.Controls.Add(button5);
			groupBox3.Location = new Point(7, 560);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new Size(665, 53);
			groupBox3.TabIndex = 17;
			groupBox3.TabStop = false;
			pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			pictureBox1.BorderStyle = BorderStyle.FixedSingle;
			pictureBox1.Image = Properties.Resources.LoadAlternateBitmap();
			pictureBox1.Location = new Point(-1, 25);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(679, 82);
			pictureBox1.TabIndex = 0;
			pictureBox1.TabStop = false;
			toolStripMenuItem3.Name = "toolStripMenuItem3";
			toolStripMenuItem3.Size = new Size(182, 22);
			toolStripMenuItem3.Text = "Buy Our Facebook";
			toolStripMenuItem3.Click += new EventHandler(BuyOurFacebbok);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoValidate = AutoValidate.EnablePreventFocusChange;
			ClientSize = new Size(678, 638);
			Controls.Add(groupBox3);
			Controls.Add(txt_Password);
			Controls.Add(CBboolPasswordType);
			Controls.Add(button6);
			Controls.Add(label1);
			Controls.Add(t_no_of_files);
			Controls.Add(outputFolderLabel);
			Controls.Add(groupBox2);
			Controls.Add(groupBox1);
			Controls.Add(button3);
			Controls.Add(button2);
			Controls.Add(button1);
			Controls.Add(listView1);
			Controls.Add(statusStrip1);
			Controls.Add(pictureBox1);
			Controls.Add(menuStrip1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpButton = true;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MainMenuStrip = menuStrip1;
			Name = "MainFrm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "MergePST";
			Load += new EventHandler(FormMain_Load);
			FormClosing += new FormClosingEventHandler(FormMain_FormClosing);
			menuStrip1.ResumeLayout(false);
			menuStrip1.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
