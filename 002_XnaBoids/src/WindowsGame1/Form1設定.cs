/*
 * Modal settings dialog bound to one Game1. 表示設定 copies the game's current values and the shared
 * F_Game.cBoids flags into the controls before the dialog is shown. The OK handler writes back
 * only the drawing flag, and most controls are public fields. The colour, layout and
 * reinitialisation buttons act on the game at once, whichever button later closes the dialog;
 * reinitialisation only raises bゲーム初期化.
 */
using System;
using System.Windows.Forms;

namespace WindowsGame1
{
    /// <summary>
    /// 設定ダイアログ: ワールド球半径・ゲーム・ログ・進化・描画・背景色・初期配置・ゲーム初期化
    /// </summary>
    public class Form1設定 : Form
    {
        Game1 m_game;
        public bool bゲーム初期化 = false;

        public Form1設定(Game1 game)
        {
            this.m_game = game;
            InitializeComponent();
        }

        /// <summary>
        /// ゲームの値をコントロールへ
        /// </summary>
        public void 表示設定()
        {
            // Formatted with the invariant culture, so a radius of 280.5 shows as "280.5" under
            // any locale.
            this.maskedTextBox1ワールド球半径.Text = m_game.m_ワールド線球半径.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            this.checkBox1bGame.Checked = m_game.D_bGame;
            this.maskedTextBox2iGameMax.Text = m_game.D_iGameMax.ToString();
            this.checkBox_bLog作成A.Checked = F_Game.cBoids.bLog作成A;
            this.checkBox_bLog作成B.Checked = F_Game.cBoids.bLog作成B;
            this.checkBox_b進化A.Checked = F_Game.cBoids.b進化A;
            this.checkBox_b進化B.Checked = F_Game.cBoids.b進化B;
        }

        /// <summary>
        /// Runs on OK only; Cancel has no handler, so a cancelled dialog leaves b描画 as it was.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_game.b描画 = this.checkBox2b描画.Checked;
        }

        private void button背景色_Click(object sender, EventArgs e)
        {
            // Seeds the picker with the current colour; alpha is dropped, and only R, G and B
            // travel in each direction.
            this.colorDialog1.Color = System.Drawing.Color.FromArgb(m_game.背景色.R, m_game.背景色.G, m_game.背景色.B);
            if (DialogResult.OK == this.colorDialog1.ShowDialog(this))
            {
                m_game.背景色 = new Microsoft.Xna.Framework.Graphics.Color(this.colorDialog1.Color.R, this.colorDialog1.Color.G, this.colorDialog1.Color.B);
                // The change takes effect here, not on OK, so cancelling the settings afterwards
                // keeps the new colour.
                m_game.D_背景色_軌跡設定();
            }
        }

        private void button円_Click(object sender, EventArgs e)
        {
            m_game.D_pos設定_円();
        }

        private void button乱数_Click(object sender, EventArgs e)
        {
            m_game.D_pos設定_乱数();
        }

        private void buttonゲーム初期化_Click(object sender, EventArgs e)
        {
            this.bゲーム初期化 = true;
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.maskedTextBox1ワールド球半径 = new MaskedTextBox();
            this.checkBox1bGame = new CheckBox();
            this.label2 = new Label();
            this.maskedTextBox2iGameMax = new MaskedTextBox();
            this.checkBox_bLog作成A = new CheckBox();
            this.checkBox_bLog作成B = new CheckBox();
            this.checkBox_b進化A = new CheckBox();
            this.checkBox_b進化B = new CheckBox();
            this.checkBox2b描画 = new CheckBox();
            this.button背景色 = new Button();
            this.button円 = new Button();
            this.button乱数 = new Button();
            this.buttonゲーム初期化 = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.colorDialog1 = new ColorDialog();
            this.SuspendLayout();
            // label1
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(110, 20);
            this.label1.Text = "ワールド球半径";
            // maskedTextBox1ワールド球半径
            this.maskedTextBox1ワールド球半径.Location = new System.Drawing.Point(130, 12);
            this.maskedTextBox1ワールド球半径.Size = new System.Drawing.Size(80, 20);
            // checkBox1bGame
            this.checkBox1bGame.Location = new System.Drawing.Point(12, 42);
            this.checkBox1bGame.Size = new System.Drawing.Size(110, 20);
            this.checkBox1bGame.Text = "ゲーム";
            // label2
            this.label2.Location = new System.Drawing.Point(12, 71);
            this.label2.Size = new System.Drawing.Size(110, 20);
            this.label2.Text = "ゲーム長さ";
            // maskedTextBox2iGameMax
            this.maskedTextBox2iGameMax.Location = new System.Drawing.Point(130, 68);
            this.maskedTextBox2iGameMax.Size = new System.Drawing.Size(80, 20);
            // checkBox_bLog作成A
            this.checkBox_bLog作成A.Location = new System.Drawing.Point(12, 98);
            this.checkBox_bLog作成A.Size = new System.Drawing.Size(110, 20);
            this.checkBox_bLog作成A.Text = "ログ作成 A";
            // checkBox_bLog作成B
            this.checkBox_bLog作成B.Location = new System.Drawing.Point(130, 98);
            this.checkBox_bLog作成B.Size = new System.Drawing.Size(110, 20);
            this.checkBox_bLog作成B.Text = "ログ作成 B";
            // checkBox_b進化A
            this.checkBox_b進化A.Location = new System.Drawing.Point(12, 124);
            this.checkBox_b進化A.Size = new System.Drawing.Size(110, 20);
            this.checkBox_b進化A.Text = "進化 A";
            // checkBox_b進化B
            this.checkBox_b進化B.Location = new System.Drawing.Point(130, 124);
            this.checkBox_b進化B.Size = new System.Drawing.Size(110, 20);
            this.checkBox_b進化B.Text = "進化 B";
            // checkBox2b描画
            this.checkBox2b描画.Location = new System.Drawing.Point(12, 150);
            this.checkBox2b描画.Size = new System.Drawing.Size(110, 20);
            this.checkBox2b描画.Text = "描画";
            // button背景色
            this.button背景色.Location = new System.Drawing.Point(130, 148);
            this.button背景色.Size = new System.Drawing.Size(110, 24);
            this.button背景色.Text = "背景色...";
            this.button背景色.Click += new EventHandler(this.button背景色_Click);
            // button円
            this.button円.Location = new System.Drawing.Point(12, 180);
            this.button円.Size = new System.Drawing.Size(110, 24);
            this.button円.Text = "円配置";
            this.button円.Click += new EventHandler(this.button円_Click);
            // button乱数
            this.button乱数.Location = new System.Drawing.Point(130, 180);
            this.button乱数.Size = new System.Drawing.Size(110, 24);
            this.button乱数.Text = "乱数配置";
            this.button乱数.Click += new EventHandler(this.button乱数_Click);
            // buttonゲーム初期化
            this.buttonゲーム初期化.Location = new System.Drawing.Point(12, 210);
            this.buttonゲーム初期化.Size = new System.Drawing.Size(228, 24);
            this.buttonゲーム初期化.Text = "ゲーム初期化";
            this.buttonゲーム初期化.Click += new EventHandler(this.buttonゲーム初期化_Click);
            // buttonOK
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(12, 246);
            this.buttonOK.Size = new System.Drawing.Size(110, 24);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(130, 246);
            this.buttonCancel.Size = new System.Drawing.Size(110, 24);
            this.buttonCancel.Text = "キャンセル";
            // Form1設定
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(254, 282);
            this.Controls.AddRange(new Control[] {
                this.label1, this.maskedTextBox1ワールド球半径, this.checkBox1bGame, this.label2, this.maskedTextBox2iGameMax,
                this.checkBox_bLog作成A, this.checkBox_bLog作成B, this.checkBox_b進化A, this.checkBox_b進化B, this.checkBox2b描画,
                this.button背景色, this.button円, this.button乱数, this.buttonゲーム初期化, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "設定";
            this.ResumeLayout(false);
        }

        #endregion

        private Label label1;
        public MaskedTextBox maskedTextBox1ワールド球半径;
        public CheckBox checkBox1bGame;
        private Label label2;
        public MaskedTextBox maskedTextBox2iGameMax;
        public CheckBox checkBox_bLog作成A;
        public CheckBox checkBox_bLog作成B;
        public CheckBox checkBox_b進化A;
        public CheckBox checkBox_b進化B;
        public CheckBox checkBox2b描画;
        private Button button背景色;
        private Button button円;
        private Button button乱数;
        private Button buttonゲーム初期化;
        private Button buttonOK;
        private Button buttonCancel;
        private ColorDialog colorDialog1;
    }
}
