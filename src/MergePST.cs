/*
 * Merges one or more PST files into a single output.pst. The form's Load handler starts a worker
 * thread, and that thread opens the destination store, then reads each source path and name from
 * listView. For each source it picks destinationRootFolder according to sOption and has CopyPst
 * walk the source folder tree through ExtractPstFolder, which rebuilds each folder path under that
 * root with CreateNestedFolder and copies the mail items. After all sources are done it can remove
 * duplicates from the whole destination and then logs off. The worker changes controls only
 * through Invoke, and the properties must be set before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Redemption;
using System.Threading;
using System.Linq;

namespace PSTMerge
{
    /// <summary>
    /// MergePST class
    /// Handles PST merging operations
    /// </summary>
    public class MergePST : Form
    {
        #region Fields

        private IContainer components;
        private Button btnCancel;
        private Label lblSourceCaption;
        private Label lblFolderCaption;
        private Label lblDestCaption;
        private GroupBox grpProgress;
        private ProgressBar prgmain;
        private Button btnHidden;
        private Label lblnitem;
        private Label lblItemCaption;
        private Label lblDestFile;
        private Label lblFolderPath;
        private Label lblMoveTo;
        private Label lblStatus;
        /// <summary>
        /// Holds a new session for each source; CopyPst replaces it on every call and logs it off
        /// before returning.
        /// </summary>
        private RDOSessionClass sourceSession;
        /// <summary>
        /// Opened once per run in CallToChildThread and logged off only after duplicate removal has
        /// finished.
        /// </summary>
        private RDOSessionClass destinationSession;
        private RDOPstStore sourceStore;
        private RDOPstStore destinationStore;
        /// <summary>
        /// Shared between CallToChildThread and ExtractPstFolder: it is reassigned before each
        /// CopyPst call, and every copied folder path is rebuilt beneath it.
        /// </summary>
        private RDOFolder destinationRootFolder;
        /// <summary>
        /// The single worker running CallToChildThread; Load, Cancel and FormClosed abort it when
        /// it is set.
        /// </summary>
        private Thread workerThread;
        private ThreadStart threadStart;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets/Sets ListView object
        /// </summary>
        public ListView listView { get; set; }

        /// <summary>
        /// Gets/Sets Output Path
        /// </summary>
        public string OutPath { get; set; }

        /// <summary>
        /// Gets/Sets foption
        /// </summary>
        public int sOption { get; set; }

        /// <summary>
        /// Gets/Sets dublicate
        /// </summary>
        public bool Dublicate { get; set; }

        /// <summary>
        /// Gets/Sets ignoreDeletedItems
        /// </summary>
        public bool IgnoreDeletedItems { get; set; }

        /// <summary>
        /// Gets/Sets password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets/Sets passwordType
        /// </summary>
        public bool PasswordType { get; set; }

        /// <summary>
        /// Gets/Sets softwaeType
        /// </summary>
        public string SoftwaeType { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Only builds the controls. The copy starts from the Load event, so listView, OutPath and
        /// the option properties have to be assigned before Show.
        /// </summary>
        public MergePST()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Control names, captions and the font family are looked up by index
        /// through TextResources.StringLookup, and the Load, FormClosed and Cancel click handlers
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergePST));
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblSourceCaption = new System.Windows.Forms.Label();
            this.lblFolderCaption = new System.Windows.Forms.Label();
            this.lblDestCaption = new System.Windows.Forms.Label();
            this.grpProgress = new System.Windows.Forms.GroupBox();
            this.lblnitem = new System.Windows.Forms.Label();
            this.lblItemCaption = new System.Windows.Forms.Label();
            this.lblDestFile = new System.Windows.Forms.Label();
            this.lblFolderPath = new System.Windows.Forms.Label();
            this.lblMoveTo = new System.Windows.Forms.Label();
            this.prgmain = new System.Windows.Forms.ProgressBar();
            this.btnHidden = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grpProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(179, 333);
            this.btnCancel.Name = TextResources.StringLookup.PPDNb8a77P(78);
            this.btnCancel.Size = new System.Drawing.Size(90, 31);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = TextResources.StringLookup.PPDNb8a77P(406);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblSourceCaption
            // 
            this.lblSourceCaption.AutoSize = true;
            this.lblSourceCaption.Font = new System.Drawing.Font(TextResources.StringLookup.PPDNb8a77P(5318), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSourceCaption.Location = new System.Drawing.Point(10, 24);
            this.lblSourceCaption.Name = TextResources.StringLookup.PPDNb8a77P(118);
            this.lblSourceCaption.Size = new System.Drawing.Size(160, 13);
            this.lblSourceCaption.TabIndex = 1;
            this.lblSourceCaption.Text = TextResources.StringLookup.PPDNb8a77P(6282);
            // 
            // lblFolderCaption
            // 
            this.lblFolderCaption.AutoSize = true;
            this.lblFolderCaption.Font = new System.Drawing.Font(TextResources.StringLookup.PPDNb8a77P(5318), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFolderCaption.Location = new System.Drawing.Point(11, 77);
            this.lblFolderCaption.Name = TextResources.StringLookup.PPDNb8a77P(460);
            this.lblFolderCaption.Size = new System.Drawing.Size(177, 13);
            this.lblFolderCaption.TabIndex = 2;
            this.lblFolderCaption.Text = TextResources.StringLookup.PPDNb8a77P(6340);
            // 
            // lblDestCaption
            // 
            this.lblDestCaption.AutoSize = true;
            this.lblDestCaption.Font = new System.Drawing.Font(TextResources.StringLookup.PPDNb8a77P(5318), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDestCaption.Location = new System.Drawing.Point(10, 133);
            this.lblDestCaption.Name = TextResources.StringLookup.PPDNb8a77P(902);
            this.lblDestCaption.Size = new System.Drawing.Size(144, 13);
            this.lblDestCaption.TabIndex = 3;
            this.lblDestCaption.Text = TextResources.StringLookup.PPDNb8a77P(6402);
            // 
            // grpProgress
            // 
            this.grpProgress.Controls.Add(this.lblnitem);
            this.grpProgress.Controls.Add(this.lblItemCaption);
            this.grpProgress.Controls.Add(this.lblDestFile);
            this.grpProgress.Controls.Add(this.lblFolderPath);
            this.grpProgress.Controls.Add(this.lblMoveTo);
            this.grpProgress.Controls.Add(this.lblSourceCaption);
            this.grpProgress.Controls.Add(this.lblDestCaption);
            this.grpProgress.Controls.Add(this.lblFolderCaption);
            this.grpProgress.Location = new System.Drawing.Point(3, 6);
            this.grpProgress.Name = TextResources.StringLookup.PPDNb8a77P(166);
            this.grpProgress.Size = new System.Drawing.Size(483, 222);
            this.grpProgress.TabIndex = 4;
            this.grpProgress.TabStop = false;
            // 
            // lblnitem
            // 
            this.lblnitem.AutoSize = true;
            this.lblnitem.Location = new System.Drawing.Point(81, 192);
            this.lblnitem.Name = TextResources.StringLookup.PPDNb8a77P(6452);
            this.lblnitem.Size = new System.Drawing.Size(16, 13);
            this.lblnitem.TabIndex = 8;
            this.lblnitem.Text = TextResources.StringLookup.PPDNb8a77P(6472);
            // 
            // lblItemCaption
            // 
            this.lblItemCaption.AutoSize = true;
            this.lblItemCaption.Font = new System.Drawing.Font(TextResources.StringLookup.PPDNb8a77P(5318), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblItemCaption.Location = new System.Drawing.Point(11, 191);
            this.lblItemCaption.Name = TextResources.StringLookup.PPDNb8a77P(950);
            this.lblItemCaption.Size = new System.Drawing.Size(59, 13);
            this.lblItemCaption.TabIndex = 7;
            this.lblItemCaption.Text = TextResources.StringLookup.PPDNb8a77P(6482);
            // 
            // lblDestFile
            // 
            this.lblDestFile.Location = new System.Drawing.Point(22, 155);
            this.lblDestFile.Name = TextResources.StringLookup.PPDNb8a77P(6504);
            this.lblDestFile.Size = new System.Drawing.Size(455, 23);
            this.lblDestFile.TabIndex = 6;
            this.lblDestFile.Text = TextResources.StringLookup.PPDNb8a77P(6518);
            // 
            // lblFolderPath
            // 
            this.lblFolderPath.Location = new System.Drawing.Point(22, 100);
            this.lblFolderPath.Name = TextResources.StringLookup.PPDNb8a77P(6530);
            this.lblFolderPath.Size = new System.Drawing.Size(455, 28);
            this.lblFolderPath.TabIndex = 5;
            this.lblFolderPath.Text = TextResources.StringLookup.PPDNb8a77P(6550);
            // 
            // lblMoveTo
            // 
            this.lblMoveTo.Location = new System.Drawing.Point(22, 46);
            this.lblMoveTo.Name = TextResources.StringLookup.PPDNb8a77P(6564);
            this.lblMoveTo.Size = new System.Drawing.Size(455, 29);
            this.lblMoveTo.TabIndex = 4;
            this.lblMoveTo.Text = TextResources.StringLookup.PPDNb8a77P(6580);
            // 
            // prgmain
            // 
            this.prgmain.Location = new System.Drawing.Point(3, 296);
            this.prgmain.Name = TextResources.StringLookup.PPDNb8a77P(6604);
            this.prgmain.Size = new System.Drawing.Size(480, 19);
            this.prgmain.TabIndex = 5;
            // 
            // btnHidden
            // 
            this.btnHidden.Location = new System.Drawing.Point(0, 0);
            this.btnHidden.Name = TextResources.StringLookup.PPDNb8a77P(294);
            this.btnHidden.Size = new System.Drawing.Size(75, 23);
            this.btnHidden.TabIndex = 8;
            this.btnHidden.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(3, 240);
            this.lblStatus.Name = TextResources.StringLookup.PPDNb8a77P(1004);
            this.lblStatus.Size = new System.Drawing.Size(483, 43);
            this.lblStatus.TabIndex = 7;
            // 
            // MergePST
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 376);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnHidden);
            this.Controls.Add(this.prgmain);
            this.Controls.Add(this.grpProgress);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(TextResources.StringLookup.PPDNb8a77P(476))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = TextResources.StringLookup.PPDNb8a77P(6632);
            this.Text = TextResources.StringLookup.PPDNb8a77P(6652);
            this.Load += new System.EventHandler(this.MergePST_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MergePST_FormClosed);
            this.grpProgress.ResumeLayout(false);
            this.grpProgress.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Cancel operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Stops a running copy before closing. Close then raises FormClosed, which runs the
            // same abort check.
            if (workerThread != null)
            {
                workerThread.Abort();
                threadStart = null;
            }

            this.Close();
        }

        /// <summary>
        /// However the window is closed, the worker is stopped as Cancel stops it, so it does not go
        /// on invoking on the closed window's controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MergePST_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (workerThread != null)
            {
                workerThread.Abort();
                threadStart = null;
            }
        }

        /// <summary>
        /// On Form Load start process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MergePST_Load(object sender, EventArgs e)
        {
            try
            {
                // Aborts any earlier worker before starting a new one, so that one thread at a
                // time uses the shared session and store fields.
                if (workerThread != null)
                {
                    workerThread.Abort();
                    threadStart = null;
                }

                // CallToChildThread runs off the UI thread, so each of its reads and writes of
                // controls goes through Invoke.
                threadStart = CallToChildThread;
                workerThread = new Thread(threadStart);
                workerThread.Start();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Perform background operation
        /// </summary>
        public void CallToChildThread()
        {
            var password = "";
            // The output file name is fixed and joined to OutPath with a backslash, so an OutPath
            // of C:\Out gives C:\Out\output.pst.
            string destinationPath = OutPath + "\\output.pst";
            try
            {
                destinationSession = new RDOSessionClass();
                // The password is applied only when PasswordType is true; otherwise the store is
                // opened with an empty one.
                if (PasswordType == true)
                {
                    password = Password;
                }
                else
                {
                    password = "";
                }
                // job create merge single pst
                destinationStore = destinationSession.LogonPstStore(destinationPath, 2, "pelvetix", password, 0);
                // With sOption 0 the IPM root is chosen once here and shared by every source;
                // options 1 and 2 choose it inside the loop.
                if (sOption == 0)
                {
                    destinationRootFolder = destinationStore.IPMRootFolder;
                }
            }
            catch (Exception ex)
            {
                // Without the output store nothing can be copied, so the run ends here.
                MessageBox.Show(ex.Message);
                return;
            }

            // The destination path is shown once, before any source is processed.
            lblDestFile.Invoke(new MethodInvoker(delegate
            {
                lblDestFile.Text = destinationPath;
            }));

            // Rows are read through listView.Invoke, which blocks until the delegate has run, so
            // the captured i is still the current row when it is read.
            for (var i = 0; i < listView.Items.Count; i++)
            {
                string sourcePath = "";
                listView.Invoke(new MethodInvoker(delegate
                {
                    // Access item.
                    sourcePath = listView.Items[i].Text;
                }));
                lblMoveTo.Invoke(new MethodInvoker(delegate
                {
                    lblMoveTo.Text = sourcePath;
                }));

                string pstName = "";
                listView.Invoke(new MethodInvoker(delegate
                {
                    // Access item.
                    pstName = listView.Items[i].SubItems[1].Text;
                }));
                // Removes every lowercase ".pst" and then appends the row index: "archive.pst" in
                // row 2 becomes "archive_2.pst", but "Mail.PST" in row 0 becomes "Mail.PST_0.pst".
                pstName = pstName.Replace(".pst", "");
                pstName = pstName + "_" + i.ToString() + ".pst";

                // Option 1 gives each source its own top-level folder named pstName. If Add
                // throws, that source is copied directly under the IPM root.
                if (sOption == 1)
                {
                    // for options radio button option merge multile pst
                    try
                    {
                        destinationRootFolder = destinationStore.IPMRootFolder.Folders.Add(pstName, 5);
                    }
                    catch (Exception ex)
                    {
                        destinationRootFolder = destinationStore.IPMRootFolder;
                    }
                }
                // Option 2 copies straight under the IPM root, and ExtractPstFolder then keeps
                // only IPM.Note folders.
                if (sOption == 2)
                {
                    // for options radio button option copy email in single pst folder
                    destinationRootFolder = destinationStore.IPMRootFolder;
                }

                // function for copy folder
                CopyPst(sourcePath, destinationPath);
            }

            // Duplicate removal runs once over the whole destination after every source has been
            // copied. Errors here are swallowed so the completion steps below still run.
            try
            {
                // for delete dublicate email
                if (Dublicate == true)
                {
                    ExtractPstFolder_DeleteDublicate(destinationStore.IPMRootFolder);
                }

                // for log off
                if (destinationSession.LoggedOn)
                {
                    destinationSession.Logoff();
                }
            }
            catch (Exception ex) { }

            // The MessageBox is raised on the worker thread and blocks it, so the progress bar is
            // reset only after the message is dismissed.
            btnCancel.Invoke(new MethodInvoker(delegate
            {
                btnCancel.Text = "Exit";
            }));
            lblStatus.Invoke(new MethodInvoker(delegate
            {
                lblStatus.Text = "Completed!!!";
            }));

            MessageBox.Show("Completed!!!");

            prgmain.Invoke(new MethodInvoker(delegate
            {
                prgmain.Value = 0;
            }));
        }

        /// <summary>
        /// function for copy folder
        /// </summary>
        private void CopyPst(string sourcePath, string destinationPath)
        {
            // for open source path
            try
            {
                // The same fields are reused for each source, so the previous store is dropped
                // first. If logon fails, sourceStore stays null and the error is shown.
                sourceStore = null;
                // Each source gets a fresh session and is opened with an empty password, unlike
                // the destination.
                sourceSession = new RDOSessionClass();
                sourceStore = sourceSession.LogonPstStore(sourcePath, 2, "pelvetix", "", 0);
            }
            catch (Exception ex) { }

            // When logon failed, the source is reported and skipped, and the caller's loop moves
            // on to the next row.
            if (sourceStore != null)
            {
                // The empty path makes ExtractPstFolder use the root folder's own name as the
                // first level, so a root "Top" with child "Inbox" lands in
                // destinationRootFolder\Top\Inbox.
                ExtractPstFolder(sourceStore.IPMRootFolder, "");
            }
            else
            {
                MessageBox.Show("Error in pst file,Please select right pst file");
            }

            // for log off
            try
            {
                // Log off has its own try so that a failure here does not stop the remaining
                // sources.
                if (sourceSession.LoggedOn)
                {
                    sourceSession.Logoff();
                }
            }
            catch (Exception ex) { }

        }


        /// <summary>
        /// Remove dublicate emails from folder and subfolders
        /// </summary>
        /// <param name="folder"></param>
        public void ExtractPstFolder_DeleteDublicate(RDOFolder folder)
        {
            // Null folders and search folders end the walk for that branch, so their subfolders
            // are not visited.
            if (folder == null)
                return;

            if (folder.FolderKind == rdoFolderKind.fkSearch)
                return;

            try
            {
                // Only folders with items are scanned. An exception while reading the name or the
                // items returns early, which also skips that folder's subfolders.
                if (folder.Name != null && folder.Items.Count > 0)
                {
                    try
                    {
                        DeleteDuplicateEmails(folder);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            catch (Exception ex) { return; }

            // Recurses into every subfolder with a non-empty name, so the whole tree under the
            // destination root is deduplicated folder by folder.
            foreach (RDOFolder f in folder.Folders)
            {
                if (f.Name != "")
                    ExtractPstFolder_DeleteDublicate(f);
            }

        }

        /// <summary>
        /// Exract outlook folder to local
        /// </summary>
        /// <param name="folder"></param>
        public void ExtractPstFolder(RDOFolder folder, string folderPath)
        {
            string path = "";
            // When true, this folder's items are not copied, but its subfolders are still walked
            // below.
            bool ignoreDeletedItems_Option = false;
            if (folder == null)
                return;

            if (folderPath == null)
                return;

            // Search folders are skipped together with their whole subtree.
            if (folder.FolderKind == rdoFolderKind.fkSearch)
                return;

            try
            {
                if (folder.Name != null)
                {
                    // Only the top call passes an empty path. Deeper calls receive the combined
                    // path built in the loop at the end.
                    if (folderPath == "")
                        folderPath = folderPath + folder.Name;

                    if (IgnoreDeletedItems == true)
                    {
                        // Matches only a folder named exactly "Deleted Items"; just its own items
                        // are skipped, and its subfolders are still copied.
                        if (folder.Name == "Deleted Items")
                        {
                            ignoreDeletedItems_Option = true;
                        }
                    }
                    // In mode 2, folders whose default message class is not IPM.Note are skipped
                    // and mail folders are copied. This overrides the Deleted Items choice made
                    // above.
                    if (sOption == 2)
                    {
                        if (folder.DefaultMessageClass == "IPM.Note")
                        {
                            ignoreDeletedItems_Option = false;
                        }
                        else
                        {
                            ignoreDeletedItems_Option = true;
                        }

                    }
                    lblFolderPath.Invoke(new MethodInvoker(delegate
                    {
                        lblFolderPath.Text = folderPath;
                    }));


                    // A folder with no items gets no destination folder here. If a deeper folder
                    // is copied later, CreateNestedFolder creates the missing levels using that
                    // child's folder type.
                    if (folder.Items.Count > 0 && ignoreDeletedItems_Option == false)
                    {
                        try
                        {
                            MethodInvoker m = null;
                            MethodInvoker m2 = null;
                            // The destination folder is created or found before any item is read,
                            // and one target folder serves all the items of this source folder.
                            var destinationFolder = CreateNestedFolder(destinationRootFolder, folderPath, folder.DefaultMessageClass.ToString());
                            // Takes a snapshot of the items that are RDOMail; other item types are
                            // left out of the copy.
                            var mailItemList = folder.Items.OfType<RDOMail>().ToList();

                            prgmain.Invoke(new MethodInvoker(delegate
                            {
                                // Setting Maximum to count + 1 keeps Value in range as i runs from
                                // 1 to count: three items give a Maximum of 4 and Values 1 to 3.
                                prgmain.Maximum = mailItemList.Count + 1;
                            }));

                            int i = 0;

                            foreach (var mailItem in mailItemList)
                            {
                                i++;

                                // i is raised before this check, so the evaluation version copies
                                // items 1 to 20 of each folder and stops on the 21st.
                                if (SoftwaeType == "Evalution Version" && i > 20)
                                {
                                    break;
                                }

                                // m and m2 are built once and reused. They capture i, so each
                                // Invoke shows the current count.
                                lblnitem.Invoke(m ?? (m = new MethodInvoker(delegate
                                {
                                    lblnitem.Text = i.ToString();
                                })));

                                prgmain.Invoke(m2 ?? (m2 = new MethodInvoker(delegate
                                {
                                    prgmain.Value = i;
                                })));

                                try
                                {
                                    // Creates an empty item of the same message class, copies the
                                    // source into it and saves it. A failure is shown and the loop
                                    // continues with the next item.
                                    RDOMail destinationEmail = destinationFolder.Items.Add(mailItem.MessageClass);

                                    mailItem.CopyTo(destinationEmail);

                                    destinationEmail.Save();

                                    try
                                    {
                                        // The subject is only displayed, and errors in reading or
                                        // showing it are ignored.
                                        String mess = mailItem.Subject;
                                        lblStatus.Invoke(new MethodInvoker(delegate
                                        {
                                            lblStatus.Text = mess;
                                        }));
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                }

                            }

                        }
                        catch (Exception ex) { }

                    }


                }
            }
            catch (Exception ex) { return; }

            // Child names pass through ToFileName before joining, so a "Q1/Q2" folder becomes the
            // single level "Q1-Q2" instead of splitting into two in CreateNestedFolder.
            foreach (RDOFolder f in folder.Folders)
            {
                if (f.Name != "")
                {
                    path = System.IO.Path.Combine(folderPath, ToFileName(f.Name));
                    ExtractPstFolder(f, path);
                }
            }
        }

        /// <summary>
        /// Delete duplicate emails
        /// </summary>
        /// <param name="fol"></param>
        public void DeleteDuplicateEmails(RDOFolder fol)
        {
            int i = 0;
            int lastindex = 0;
            try
            {
                // The item list is taken once; both the outer pass and the inner comparisons index
                // into this fixed snapshot.
                var mailItemList = fol.Items.OfType<RDOMail>().ToList();

                lblStatus.Invoke(new MethodInvoker(delegate
                {
                    lblStatus.Text = "Removing Dulicate items";
                }));
                prgmain.Invoke(new MethodInvoker(delegate
                {
                    prgmain.Maximum = mailItemList.Count + 1;
                }));

                var folderName = fol.Name;
                lblFolderPath.Invoke(new MethodInvoker(delegate
                {
                    lblFolderPath.Text = folderName;
                }));

                foreach (var mi in mailItemList)
                {
                    i++;
                    prgmain.Invoke(new MethodInvoker(delegate
                    {
                        prgmain.Value = i;
                    }));

                    lblnitem.Invoke(new MethodInvoker(delegate
                    {
                        lblnitem.Text = i.ToString();
                    }));

                    try
                    {
                        // After the increment, i is the index of the item after mi, so each item
                        // is compared only with later ones. With four items, index 0 is checked
                        // against 1 to 3, and the last item is checked against none.
                        lastindex = i;

                        for (; lastindex <= mailItemList.Count - 1; lastindex++)
                        {
                            try
                            {
                                var mi2 = mailItemList[lastindex];
                                // Only the later item of a matching pair is deleted, so the first
                                // occurrence is the one kept.
                                if (IsDuplicateEmail(mi, mi2) == true)
                                {
                                  try
                                      {
                                        mi2.Delete(0);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }
                    catch (Exception ex) { }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Check for duplicate email
        /// </summary>
        /// <param name="mi"></param>
        /// <param name="mi2"></param>
        /// <returns></returns>
        public bool IsDuplicateEmail(RDOMail mi, RDOMail mi2)
        {
            // Returns true only when Subject, SentOn, ReceivedTime, CC and SenderName all match.
            // The string comparisons are ordinal and case-sensitive, and body and To recipients
            // are not compared.
            var flag = false;
            var sentdate = DateTime.Equals(mi2.SentOn, mi.SentOn);
            var recevdate = DateTime.Equals(mi2.ReceivedTime, mi.ReceivedTime);
            if (mi2.Subject == mi.Subject)
                if (sentdate != false)
                    if (recevdate != false)
                        if (mi2.CC == mi.CC)
                            if (mi2.SenderName == mi.SenderName)
                                flag = true;
                            else
                                flag = false;

            return flag;
        }

        /// <summary>
        /// Create nested folder in MAPI
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private RDOFolder CreateNestedFolder(RDOFolder rootFolder, string path, string mclass)
        {
            // The path is split on backslashes and on Path.Combine's separator, so every level must
            // already be cleaned by ToFileName; one left inside a folder name would make an extra level.
            var folderList = path.Split(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });

            // Descends from rootFolder one level per path segment and returns the deepest folder
            // reached.
            RDOFolder folder = rootFolder;
            // Folder type (olDefaultFolders number) for the new folder, chosen from the source
            // folder's default message class. Any class not listed, including IPM.Note, falls back
            // to 5, a mail folder.
            int folderType = 5;
            // Matching is exact, so a class such as "IPM.Note.Custom" falls through to the default
            // type 5.
            if (mclass == "IPM.Contact")
            {
                folderType = 10;
            }
            else if (mclass == "IPM.Note")
            {
                folderType = 5;
            }

            else if (mclass == "IPM.Activity")
            {
                folderType = 11;
            }
            else if (mclass == "IPM.Appointment")
            {
                folderType = 9;
            }
            else if (mclass == "IPM.Task")
            {
                folderType = 13;
            }
            else if (mclass == "IPM.StickyNote")
            {
                folderType = 12;
            }
            else if (mclass == "IPM.Post")
            {
                folderType = 5;
            }
            else
            {
                folderType = 5;
            }
            // Empty segments are skipped, so leading or doubled separators add no level.
            foreach (string f in folderList)
            {
                if (f.Length > 0)
                    if (rootFolder.Session.LoggedOn)
                    {
                        try
                        {
                            // Adding is tried first. When Add throws, a child with exactly that
                            // name is searched for instead; if none is found, folder stays at the
                            // parent, so later levels and the copied items move up one level.
                            folder = folder.Folders.Add(f, folderType);
                        }
                        catch (Exception ex)
                        {
                            foreach (RDOFolder subf in folder.Folders)
                            { if (subf.Name.ToString() == f) { folder = subf; break; } }
                        }
                    }
            }

            return folder;
        }

        /// <summary>
        /// replace special char
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string ToFileName(string text)
        {
            // Null and empty input both return an empty string, which ExtractPstFolder then
            // combines into the path unchanged.
            if (String.IsNullOrEmpty(text))
                return "";
            var sb = new StringBuilder(text.Length);

            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                // Replaces each reserved character, and each control character below space, with
                // '-' one for one, so the length is kept: "Sales: Q1/Q2" becomes "Sales- Q1-Q2".
                if (c == '\\' || c == '/' || c == '*' || c == '?' || c == ':' || c == '"' || c == '<' || c == '>' || c == '|' || c < ' ')
                    sb.Append("-");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        #endregion Methods
    }
}
