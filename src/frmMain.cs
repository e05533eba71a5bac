/*
 * Main window for picking two automaton files, multiplying them and saving the product. Each file
 * box validates its path on every text change with Automat.OverAutomat and, when the file is
 * valid, loads it into automat1 or automat2; the multiply button is enabled only while both are
 * loaded. Multiplying stores the result in vysledek and sets neulozeno, which saving clears and
 * closing checks. Browse buttons and drag-and-drop only set the box text, so all loading goes
 * through the two TextChanged handlers.
 */
using System;
using System.Windows.Forms;
using TI.Properties;
using System.Drawing;


namespace TI
{
    public class frmMain : Form
    {
        private System.ComponentModel.IContainer components;
        private StatusStrip statusBar;
        private OpenFileDialog loadFile;
        private TextBox tbSoubor1;
        private TextBox tbSoubor2;
        private Button btnProchazet1;
        private Button btnProchazet2;
        private PictureBox pbSoubor1;
        private PictureBox pbSoubor2;
        private ImageList imageList;
        private Label lblSoubor1;
        private Label lblSoubor2;
        private Button btnNasobit;
        private ToolStripStatusLabel StatusLabel;
        private Button btnUlozit;
        private SaveFileDialog saveFile;
        private ToolStripDropDownButton tsMenu;
        private ToolStripMenuItem mnuNapoveda;
        private ToolStripMenuItem mnuOProgramu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuKonec;
        private ToolStripMenuItem mnuNastroje;
        private ToolStripMenuItem mnuOptimalizator;
        private ToolStripMenuItem mnuValidator;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// automat1 and automat2 are null whenever their box does not name a valid file; vysledek
        /// holds the last product.
        /// </summary>
        Automat automat1, automat2, vysledek;

        /// <summary>
        /// True from a successful multiplication until the product is saved; checked when the
        /// window closes.
        /// </summary>
        bool neulozeno = false;

        public frmMain()
        {
            InitializeComponent();
            // set application Icon
            Icon = Resources.Icon;

            automat1 = null;
            automat2 = null;
        }

        /// <summary>
        /// components owns imageList, which was created with it, so disposing it also releases the
        /// icons.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both text boxes share the DragEnter and DragDrop handlers, the multiply and save buttons
        /// start disabled, and imageList indices 2 and 3 are the valid and invalid icons used by
        /// the TextChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            statusBar = new StatusStrip();
            tsMenu = new ToolStripDropDownButton();
            mnuNastroje = new ToolStripMenuItem();
            mnuOptimalizator = new ToolStripMenuItem();
            mnuValidator = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            mnuOProgramu = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            mnuNapoveda = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            mnuKonec = new ToolStripMenuItem();
            StatusLabel = new ToolStripStatusLabel();
            loadFile = new OpenFileDialog();
            tbSoubor1 = new TextBox();
            tbSoubor2 = new TextBox();
            btnProchazet1 = new Button();
            btnProchazet2 = new Button();
            pbSoubor1 = new PictureBox();
            pbSoubor2 = new PictureBox();
            imageList = new ImageList(components);
            lblSoubor1 = new Label();
            lblSoubor2 = new Label();
            btnNasobit = new Button();
            btnUlozit = new Button();
            saveFile = new SaveFileDialog();
            statusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbSoubor1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbSoubor2).BeginInit();
            SuspendLayout();
            // 
            // statusBar
            // 
            statusBar.Items.AddRange(new ToolStripItem[] {
                tsMenu,
                StatusLabel});
            statusBar.Location = new Point(0, 92);
            statusBar.Name = "statusBar";
            statusBar.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            statusBar.ShowItemToolTips = true;
            statusBar.Size = new Size(492, 22);
            statusBar.SizingGrip = false;
            statusBar.TabIndex = 1;
            // 
            // tsMenu
            // 
            tsMenu.DropDownItems.AddRange(new ToolStripItem[] {
                mnuNastroje,
                toolStripSeparator3,
                mnuOProgramu,
                toolStripSeparator2,
                mnuNapoveda,
                toolStripSeparator1,
                mnuKonec});
            tsMenu.Image = Resources.Menu;
            tsMenu.ImageAlign = ContentAlignment.MiddleLeft;
            tsMenu.ImageScaling = ToolStripItemImageScaling.None;
            tsMenu.ImageTransparentColor = Color.White;
            tsMenu.Name = "tsMenu";
            tsMenu.ShowDropDownArrow = false;
            tsMenu.Size = new Size(58, 20);
            tsMenu.Text = "Menu";
            // 
            // mnuNastroje
            // 
            mnuNastroje.DropDownItems.AddRange(new ToolStripItem[] {
                mnuOptimalizator,
                mnuValidator});
            mnuNastroje.Image = Resources.Utils;
            mnuNastroje.ImageScaling = ToolStripItemImageScaling.None;
            mnuNastroje.Name = "mnuNastroje";
            mnuNastroje.Size = new Size(139, 22);
            mnuNastroje.Text = "Nástroje";
            // 
            // mnuOptimalizator
            // 
            mnuOptimalizator.ImageScaling = ToolStripItemImageScaling.None;
            mnuOptimalizator.Name = "mnuOptimalizator";
            mnuOptimalizator.Size = new Size(206, 22);
            mnuOptimalizator.Text = "Optimalizátor TI souborů";
            mnuOptimalizator.Click += new EventHandler(mnuOptimalizator_Click);
            // 
            // mnuValidator
            // 
            mnuValidator.ImageScaling = ToolStripItemImageScaling.None;
            mnuValidator.Name = "mnuValidator";
            mnuValidator.Size = new Size(206, 22);
            mnuValidator.Text = "Validátor TI souborů";
            mnuValidator.Click += new EventHandler(mnuValidator_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(136, 6);
            // 
            // mnuOProgramu
            // 
            mnuOProgramu.Image = Resources.Info;
            mnuOProgramu.ImageScaling = ToolStripItemImageScaling.None;
            mnuOProgramu.Name = "mnuOProgramu";
            mnuOProgramu.Size = new Size(139, 22);
            mnuOProgramu.Text = "&O programu";
            mnuOProgramu.Click += new EventHandler(mnuOProgramu_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(136, 6);
            // 
            // mnuNapoveda
            // 
            mnuNapoveda.Image = Resources.Help;
            mnuNapoveda.ImageScaling = ToolStripItemImageScaling.None;
            mnuNapoveda.Name = "mnuNapoveda";
            mnuNapoveda.Size = new Size(139, 22);
            mnuNapoveda.Text = "&Nápověda";
            mnuNapoveda.Click += new EventHandler(mnuNapoveda_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(136, 6);
            // 
            // mnuKonec
            // 
            mnuKonec.Name = "mnuKonec";
            mnuKonec.Size = new Size(139, 22);
            mnuKonec.Text = "&Konec";
            mnuKonec.Click += new EventHandler(mnuKonec_Click);
            // 
            // StatusLabel
            // 
            StatusLabel.Name = "StatusLabel";
            StatusLabel.Padding = new Padding(0, 0, 10, 0);
            StatusLabel.Size = new Size(133, 17);
            StatusLabel.Text = "Nástroj TI je připraven";
            // 
            // loadFile
            // 
            loadFile.DefaultExt = "ti";
            loadFile.Filter = "Soubory TI (*.ti)|*.ti|Všechny soubory (*.*)|*.*";
            loadFile.FilterIndex = 0;
            // 
            // tbSoubor1
            // 
            tbSoubor1.AllowDrop = true;
            tbSoubor1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbSoubor1.AutoCompleteMode = AutoCompleteMode.Suggest;
            tbSoubor1.AutoCompleteSource = AutoCompleteSource.FileSystem;
            tbSoubor1.Location = new Point(74, 9);
            tbSoubor1.Name = "tbSoubor1";
            tbSoubor1.Size = new Size(295, 20);
            tbSoubor1.TabIndex = 0;
            tbSoubor1.Tag = "1";
            tbSoubor1.TextChanged += new EventHandler(tbSoubor1_TextChanged);
            tbSoubor1.DragDrop += new DragEventHandler(tbSoubor_DragDrop);
            tbSoubor1.DragEnter += new DragEventHandler(tbSoubor_DragEnter);
            // 
            // tbSoubor2
            // 
            tbSoubor2.AllowDrop = true;
            tbSoubor2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbSoubor2.AutoCompleteMode = AutoCompleteMode.Suggest;
            tbSoubor2.AutoCompleteSource = AutoCompleteSource.FileSystem;
            tbSoubor2.Location = new Point(74, 40);
            tbSoubor2.Name = "tbSoubor2";
            tbSoubor2.Size = new Size(295, 20);
            tbSoubor2.TabIndex = 2;
            tbSoubor2.Tag = "2";
            tbSoubor2.TextChanged += new EventHandler(tbSoubor2_TextChanged);
            tbSoubor2.DragDrop += new DragEventHandler(tbSoubor_DragDrop);
            tbSoubor2.DragEnter += new DragEventHandler(tbSoubor_DragEnter);
            // 
            // btnProchazet1
            // 
            btnProchazet1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnProchazet1.Location = new Point(375, 9);
            btnProchazet1.Name = "btnProchazet1";
            btnProchazet1.Size = new Size(75, 23);
            btnProchazet1.TabIndex = 1;
            btnProchazet1.Tag = "1";
            btnProchazet1.Text = "Procházet...";
            btnProchazet1.UseVisualStyleBackColor = true;
            btnProchazet1.Click += new EventHandler(btnProchazet1_Click);
            // 
            // btnProchazet2
            // 
            btnProchazet2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnProchazet2.Location = new Point(375, 37);
            btnProchazet2.Name = "btnProchazet2";
            btnProchazet2.Size = new Size(75, 23);
            btnProchazet2.TabIndex = 3;
            btnProchazet2.Tag = "2";
            btnProchazet2.Text = "Procházet...";
            btnProchazet2.UseVisualStyleBackColor = true;
            btnProchazet2.Click += new EventHandler(btnProchazet2_Click);
            // 
            // pbSoubor1
            // 
            pbSoubor1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pbSoubor1.Location = new Point(456, 8);
            pbSoubor1.Name = "pbSoubor1";
            pbSoubor1.Size = new Size(24, 24);
            pbSoubor1.SizeMode = PictureBoxSizeMode.CenterImage;
            pbSoubor1.TabIndex = 6;
            pbSoubor1.TabStop = false;
            pbSoubor1.Tag = "1";
            // 
            // pbSoubor2
            // 
            pbSoubor2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pbSoubor2.Location = new Point(456, 36);
            pbSoubor2.Name = "pbSoubor2";
            pbSoubor2.Size = new Size(24, 24);
            pbSoubor2.SizeMode = PictureBoxSizeMode.CenterImage;
            pbSoubor2.TabIndex = 7;
            pbSoubor2.TabStop = false;
            pbSoubor2.Tag = "2";
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "Yes.png");
            imageList.Images.SetKeyName(1, "No.png");
            imageList.Images.SetKeyName(2, "Yes2.png");
            imageList.Images.SetKeyName(3, "No2.png");
            imageList.Images.SetKeyName(4, "Empty.png");
            // 
            // lblSoubor1
            // 
            lblSoubor1.Location = new Point(12, 9);
            lblSoubor1.Name = "lblSoubor1";
            lblSoubor1.Size = new Size(56, 20);
            lblSoubor1.TabIndex = 8;
            lblSoubor1.Text = "Soubor 1:";
            // 
            // lblSoubor2
            // 
            lblSoubor2.Location = new Point(12, 40);
            lblSoubor2.Name = "lblSoubor2";
            lblSoubor2.Size = new Size(56, 20);
            lblSoubor2.TabIndex = 9;
            lblSoubor2.Text = "Soubor 2:";
            // 
            // btnNasobit
            // 
            btnNasobit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnNasobit.Enabled = false;
            btnNasobit.Location = new Point(15, 66);
            btnNasobit.Name = "btnNasobit";
            btnNasobit.Size = new Size(75, 23);
            btnNasobit.TabIndex = 4;
            btnNasobit.Text = "&Násobit!";
            btnNasobit.UseVisualStyleBackColor = true;
            btnNasobit.Click += new EventHandler(btnNasobit_Click);
            // 
            // btnUlozit
            // 
            btnUlozit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnUlozit.Enabled = false;
            btnUlozit.Location = new Point(96, 66);
            btnUlozit.Name = "btnUlozit";
            btnUlozit.Size = new Size(75, 23);
            btnUlozit.TabIndex = 10;
            btnUlozit.Text = "&Uložit jako...";
            btnUlozit.UseVisualStyleBackColor = true;
            btnUlozit.Click += new EventHandler(btnUlozit_Click);
            // 
            // saveFile
            // 
            saveFile.DefaultExt = "ti";
            saveFile.Filter = "Soubory TI (*.ti)|*.ti|Všechny soubory (*.*)|*.*";
            saveFile.FilterIndex = 0;
            // 
            // frmMain
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(492, 114);
            Controls.Add(btnUlozit);
            Controls.Add(btnNasobit);
            Controls.Add(lblSoubor2);
            Controls.Add(lblSoubor1);
            Controls.Add(pbSoubor2);
            Controls.Add(pbSoubor1);
            Controls.Add(btnProchazet2);
            Controls.Add(btnProchazet1);
            Controls.Add(tbSoubor2);
            Controls.Add(tbSoubor1);
            Controls.Add(statusBar);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "frmMain";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Nástroj TI";
            FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            statusBar.ResumeLayout(false);
            statusBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbSoubor1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbSoubor2).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }


        /// <summary>
        /// Status is reset first so a cancelled dialog still leaves a message; assigning Text fires
        /// tbSoubor1_TextChanged, which validates and loads.
        /// </summary>
        private void btnProchazet1_Click(object sender, EventArgs e)
        {
            // reset informational panel
            StatusLabel.Text = "Nebyl zvolen žádný soubor";

            // when you click Cancel
            if (loadFile.ShowDialog() == DialogResult.Cancel)
                return;
            tbSoubor1.Text = loadFile.FileName;
        }

        /// <summary>
        /// Clears automat1 and the icon before checking, so any edit, even a half-typed path, drops
        /// the earlier automaton. A path that does not exist leaves no icon and the status
        /// unchanged; OverAutomat is called only for existing files because it throws for missing
        /// ones.
        /// </summary>
        private void tbSoubor1_TextChanged(object sender, EventArgs e)
        {
            automat1 = null;

            pbSoubor1.Image = null;

            if (System.IO.File.Exists(tbSoubor1.Text))
            {
                if (Automat.OverAutomat(tbSoubor1.Text))
                {
                    // obrazek pozitivni
                    pbSoubor1.Image = imageList.Images[2];

                    // vypis informaci o validnosti souboru
                    StatusLabel.Text = "Soubor " + System.IO.Path.GetFileName(tbSoubor1.Text) + " obsahuje validní formát TI";

                    // zalozit instanci automatu
                    automat1 = new Automat(tbSoubor1.Text);
                }
                else
                {
                    // obrazek negativni
                    pbSoubor1.Image = imageList.Images[3];

                    // vypis informaci o validnosti souboru
                    StatusLabel.Text = "Soubor " + System.IO.Path.GetFileName(tbSoubor1.Text) + " neobsahuje validní formát TI";

                    automat1 = null;
                }
            }

            // Recomputed after each change, so the button reflects both boxes, not just this one.
            if (automat1 != null && automat2 != null)
                btnNasobit.Enabled = true;
            else
                btnNasobit.Enabled = false;
        }

        private void btnProchazet2_Click(object sender, EventArgs e)
        {
            // reset informational panel
            StatusLabel.Text = "Nebyl zvolen žádný soubor";

            // when you click Cancel
            if (loadFile.ShowDialog() == DialogResult.Cancel)
                return;
            tbSoubor2.Text = loadFile.FileName;
        }

        /// <summary>
        /// Same steps as tbSoubor1_TextChanged, applied to the second box and automat2.
        /// </summary>
        private void tbSoubor2_TextChanged(object sender, EventArgs e)
        {
            automat2 = null;

            pbSoubor2.Image = null;

            if (System.IO.File.Exists(tbSoubor2.Text))
            {
                if (Automat.OverAutomat(tbSoubor2.Text))
                {
                    // obrazek pozitivni
                    pbSoubor2.Image = imageList.Images[2];

                    // vypis informaci o validnosti souboru
                    StatusLabel.Text = "Soubor " + System.IO.Path.GetFileName(tbSoubor2.Text) + " obsahuje validní formát TI";

                    // zalozit instanci automatu
                    automat2 = new Automat(tbSoubor2.Text);
                }
                else
                {
                    // obrazek negativni
                    pbSoubor2.Image = imageList.Images[3];

                    // vypis informaci o validnosti souboru
                    StatusLabel.Text = "Soubor " + System.IO.Path.GetFileName(tbSoubor2.Text) + " neobsahuje validní formát TI";

                    automat2 = null;
                }
            }

            if (automat1 != null && automat2 != null)
                btnNasobit.Enabled = true;
            else
                btnNasobit.Enabled = false;
        }

        /// <summary>
        /// vysledek is cleared before the call, so if NasobAutomat throws, no earlier product
        /// remains; the elapsed time is the difference of two DateTime.Now readings around the
        /// call.
        /// </summary>
        private void btnNasobit_Click(object sender, EventArgs e)
        {
            DateTime dt1 = DateTime.Now;

            vysledek = null;
            vysledek = Automat.NasobAutomat(automat1, automat2);

            if (vysledek != null)
            {
                btnUlozit.Enabled = true;
                // Marks the new product unsaved until btnUlozit_Click writes it.
                neulozeno = true;

                DateTime dt2 = DateTime.Now;
                TimeSpan diff = dt2 - dt1;

                StatusLabel.Text = "Násobení proběhlo v pořádku (operace trvala " + diff.TotalMilliseconds + " milisekund)";
            }
            else
                StatusLabel.Text = "Funkce násobení vrátila NULL";
        }

        private void btnUlozit_Click(object sender, EventArgs e)
        {
            // reset informational panel
            StatusLabel.Text = "Nebyl zvolen výstupní soubor";

            // when you click Cancel
            if (saveFile.ShowDialog() == DialogResult.Cancel)
                return;

            // neulozeno is cleared only after UlozAutomat returns, so a failed write keeps the
            // closing prompt.
            Automat.UlozAutomat(vysledek, saveFile.FileName);
            neulozeno = false;

            StatusLabel.Text = "Soubor " + System.IO.Path.GetFileName(saveFile.FileName) + " byl uložen";
        }

        private void mnuKonec_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing, so the unsaved-product prompt still applies.
            Application.Exit();
        }

        private void mnuOProgramu_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }

        /// <summary>
        /// Only checks the chosen file with OverAutomat; nothing is loaded or kept.
        /// </summary>
        private void mnuValidator_Click(object sender, EventArgs e)
        {
            // reset informational panel
            StatusLabel.Text = "Nebyl zvolen žádný soubor pro validaci";

            // when you click Cancel
            if (loadFile.ShowDialog() == DialogResult.Cancel)
                return;

            string file = loadFile.FileName;

            // over automate to correct kind of format
            if (Automat.OverAutomat(file))
            {
                // vypis informaci o validnosti souboru
                StatusLabel.Text = "TI soubor je validní";

                MessageBox.Show("Tento soubor automatu obsahuje správný formát.", "Validátor TI souborů",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
            else
            {
                // vypis informaci o validnosti souboru
                StatusLabel.Text = "TI soubor není validní";

                MessageBox.Show("Tento soubor automatu neobsahuje správný formát.", "Validátor TI souborů",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads a valid file and saves it again through UlozAutomat, so the output takes the
        /// layout that method writes. The save dialog appears only after validation, and cancelling
        /// it returns before anything is loaded.
        /// </summary>
        private void mnuOptimalizator_Click(object sender, EventArgs e)
        {
            // reset informational panel
            StatusLabel.Text = "Nebyl zvolen žádný soubor pro optimalizaci";

            // when you click Cancel
            if (loadFile.ShowDialog() == DialogResult.Cancel)
                return;

            string file = loadFile.FileName;

            // over automate to correct kind of format
            if (Automat.OverAutomat(file))
            {
                // reset informational panel
                StatusLabel.Text = "Nebyl zvolen výstupní soubor";

                // when you click Cancel
                if (saveFile.ShowDialog() == DialogResult.Cancel)
                    return;

                // create of instance a load correct file
                Automat automat_optim = new Automat(file);

                Automat.UlozAutomat(automat_optim, saveFile.FileName);

                StatusLabel.Text = "Optimalizovaný soubor " + System.IO.Path.GetFileName(saveFile.FileName) + " byl uložen";
            }
            else
            {
                // vypis informaci o validnosti souboru
                StatusLabel.Text = "TI soubor není validní";

                MessageBox.Show("Tento soubor automatu neobsahuje správný formát.", "Validátor TI souborů",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        private void mnuNapoveda_Click(object sender, EventArgs e)
        {
            string rozhrani = "Rychlá nápověda pro Nástroj TI:\n1. vyberte požadované automaty zapsané v souboru s příponou TI\n2. pokud jsou vybrané automaty ve správném formátu, zpřístupní se tlačítko Násobit!\n3. po stisknutí tlačítka se automaty vynásobí a výsledný automat zůstane v paměti počítače\n4. tlačítkem Uložit jako... jej lze uložit do TI souboru";

            MessageBox.Show(rozhrani, "Nápověda",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Asks only while a product is unsaved; No is the default button, so pressing Enter keeps
        /// the program open.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (neulozeno)
            {
                if (MessageBox.Show("V paměti počítače je výsledek násobení, který není uložen.\nOpravdu chcete ukončit program?", "Zavřít", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    e.Cancel = true;
            }

        }

        /// <summary>
        /// Accepts a drop only when the data holds files, shown with the link effect.
        /// </summary>
        private void tbSoubor_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
                e.Effect = DragDropEffects.Link;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Only the first of several dropped files is used; setting Text on the sender box runs
        /// that box's TextChanged handler.
        /// </summary>
        private void tbSoubor_DragDrop(object sender, DragEventArgs e)
        {
            string[] soubory = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            // is present format FileDrop?
            (sender as TextBox).Text = soubory[0];
        }
    }
}
