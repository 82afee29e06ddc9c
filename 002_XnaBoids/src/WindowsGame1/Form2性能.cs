/*
 * Modal dialog with a header label and five masked boxes, 28 pixels apart, for a boid's 視角, 分離距離,
 * 整列距離, 角度 and 速度. It holds no logic: its public controls are filled and read by the code that
 * shows it.
 */
using System;
using System.Windows.Forms;

namespace WindowsGame1
{
    /// <summary>
    /// 性能ダイアログ: 選んだボイドの 視角・分離距離・整列距離・角度・速度
    /// </summary>
    public class Form2性能 : Form
    {
        public Form2性能()
        {
            InitializeComponent();
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.label2ボイド情報 = new Label();
            this.maskedTextBox1視角 = new MaskedTextBox();
            this.maskedTextBox2分離距離 = new MaskedTextBox();
            this.maskedTextBox3整列距離 = new MaskedTextBox();
            this.maskedTextBox4角度 = new MaskedTextBox();
            this.maskedTextBox5速度 = new MaskedTextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // label2ボイド情報
            this.label2ボイド情報.Location = new System.Drawing.Point(12, 12);
            this.label2ボイド情報.Size = new System.Drawing.Size(260, 20);
            // 視角・分離距離・整列距離・角度・速度
            string[] 項目 = { "視角 (度)", "分離距離", "整列距離", "角度 (度)", "速度" };
            MaskedTextBox[] 入力 = { this.maskedTextBox1視角, this.maskedTextBox2分離距離, this.maskedTextBox3整列距離, this.maskedTextBox4角度, this.maskedTextBox5速度 };
            for (int i = 0; i < 入力.Length; i++)
            {
                Label label = new Label();
                label.Location = new System.Drawing.Point(12, 45 + i * 28);
                label.Size = new System.Drawing.Size(110, 20);
                label.Text = 項目[i];
                入力[i].Location = new System.Drawing.Point(130, 42 + i * 28);
                入力[i].Size = new System.Drawing.Size(110, 20);
                this.Controls.Add(label);
                this.Controls.Add(入力[i]);
            }
            // buttonOK
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(12, 190);
            this.buttonOK.Size = new System.Drawing.Size(110, 24);
            this.buttonOK.Text = "OK";
            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(130, 190);
            this.buttonCancel.Size = new System.Drawing.Size(110, 24);
            this.buttonCancel.Text = "キャンセル";
            // Form2性能
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 226);
            this.Controls.AddRange(new Control[] { this.label2ボイド情報, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "性能";
            this.ResumeLayout(false);
        }

        #endregion

        public Label label2ボイド情報;
        public MaskedTextBox maskedTextBox1視角;
        public MaskedTextBox maskedTextBox2分離距離;
        public MaskedTextBox maskedTextBox3整列距離;
        public MaskedTextBox maskedTextBox4角度;
        public MaskedTextBox maskedTextBox5速度;
        private Button buttonOK;
        private Button buttonCancel;
    }
}
