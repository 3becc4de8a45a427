/*
 * Shows a top-most progress dialog whose title and bar style are chosen by Stage (0 to 4) each
 * time it becomes visible. The dialog is centred over MainForm. The abort button sets Cancelled,
 * and in stage 0 it also calls DirectoryScanner.Cancel(). Stage and MainForm must be set before
 * showing.
 */
using System;
using System.Windows.Forms;
namespace PhotoInfo
{
    public class ProgressForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button abortButton;
        public System.Windows.Forms.Label statusLabel;
        public System.Windows.Forms.ProgressBar progressBar;

        public MainForm MainForm = null;
        /// <summary>
        /// Read both when showing and when aborting, so changing it while visible also changes what
        /// abort does.
        /// </summary>
        public int Stage;
        /// <summary>
        /// Reset to false on every show; the caller can read it to see whether abort was pressed.
        /// </summary>
        public bool Cancelled = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        //コントローラの初期化を行うメソッドです。
        private void InitializeComponent()
        {
            statusLabel = new System.Windows.Forms.Label();
            progressBar = new System.Windows.Forms.ProgressBar();
            abortButton = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label1
            // 
            statusLabel.AutoEllipsis = true;
            statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            statusLabel.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            statusLabel.Location = new System.Drawing.Point(4, 6);
            statusLabel.Name = "label1";
            statusLabel.Size = new System.Drawing.Size(387, 47);
            statusLabel.TabIndex = 0;
            statusLabel.Text = "AAAAAAAAAA";
            // 
            // progressBar1
            // 
            progressBar.Location = new System.Drawing.Point(4, 59);
            progressBar.Name = "progressBar1";
            progressBar.Size = new System.Drawing.Size(387, 16);
            progressBar.TabIndex = 1;
            // 
            // button1
            // 
            abortButton.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            abortButton.Location = new System.Drawing.Point(149, 80);
            abortButton.Name = "button1";
            abortButton.Size = new System.Drawing.Size(96, 33);
            abortButton.TabIndex = 2;
            abortButton.Text = "中止";
            abortButton.UseVisualStyleBackColor = true;
            abortButton.Click += new EventHandler(abortButton_Click);
            // 
            // ClassFormProgress
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(394, 118);
            ControlBox = false;
            Controls.Add(abortButton);
            Controls.Add(progressBar);
            Controls.Add(statusLabel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "ClassFormProgress";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "タイトル";
            TopMost = true;
            VisibleChanged += new EventHandler(ProgressForm_VisibleChanged);
            ResumeLayout(false);

        }

        //コンストラクタ
        public ProgressForm()
        {
            InitializeComponent();
        }

        //中止ボタンの処理
        private void abortButton_Click(object sender, EventArgs e)
        {
            // Only stage 0 calls DirectoryScanner.Cancel(); for the other stages, only the flag
            // below is set.
            if (Stage == 0)
            {
                //ファイル名の取得を中止
                DirectoryScanner.Cancel();
            }
            Cancelled = true;
        }

        //このフォームがVisibleになるときに実行されます。
        private void ProgressForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Cleared so an abort from a previous showing does not carry over. The form is
                // then centred on MainForm: for a width of 800 at X = 100 and a form width of 410,
                // the new X is (800 - 410) / 2 + 100 = 295.
                Cancelled = false;
                //オーナーフォームの中心に配置
                Location = new System.Drawing.Point(
                    (MainForm.Size.Width - Size.Width) / 2 + MainForm.Location.X,
                    (MainForm.Size.Height - Size.Height) / 2 + MainForm.Location.Y);

                statusLabel.Text = "";
                // A Stage outside 0 to 4 leaves the title and bar style as they were from the
                // previous showing.
                if (Stage == 0)
                {
                    // Marquee animates without a value, so the bar needs no total in this stage.
                    progressBar.Style = ProgressBarStyle.Marquee;
                    Text = "ファイル名取得中";
                }
                else if (Stage == 1)
                {
                    progressBar.Style = ProgressBarStyle.Continuous;
                    Text = "ファイル情報取得中";
                }
                else if (Stage == 2)
                {
                    progressBar.Style = ProgressBarStyle.Continuous;
                    Text = "画像情報取得中";
                }
                else if (Stage == 3)
                {
                    progressBar.Style = ProgressBarStyle.Continuous;
                    Text = "画像移動中";
                }
                else if (Stage == 4)
                {
                    progressBar.Style = ProgressBarStyle.Continuous;
                    Text = "画像コピー中";
                }
            }
        }

        }

}
