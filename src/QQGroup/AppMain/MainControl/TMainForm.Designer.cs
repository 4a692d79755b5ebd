using System.Windows.Forms;

namespace QQGroup.AppMain.MainControl
{
    partial class TMainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_KeyWord = new System.Windows.Forms.Label();
            this.txt_KeyWord = new System.Windows.Forms.TextBox();
            this.btn_Search = new System.Windows.Forms.Button();
            this.btn_GetQQ = new System.Windows.Forms.Button();
            this.btn_Stop = new System.Windows.Forms.Button();
            this.lst_Group = new System.Windows.Forms.ListView();
            this.col_GroupNum = new System.Windows.Forms.ColumnHeader();
            this.col_GroupName = new System.Windows.Forms.ColumnHeader();
            this.lst_QQ = new System.Windows.Forms.ListView();
            this.col_QQNum = new System.Windows.Forms.ColumnHeader();
            this.col_QQName = new System.Windows.Forms.ColumnHeader();
            this.prg_Progress = new System.Windows.Forms.ProgressBar();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_KeyWord
            // 
            this.lbl_KeyWord.Location = new System.Drawing.Point(12, 12);
            this.lbl_KeyWord.Name = "lbl_KeyWord";
            this.lbl_KeyWord.Size = new System.Drawing.Size(62, 21);
            this.lbl_KeyWord.Text = "关键词：";
            this.lbl_KeyWord.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_KeyWord
            // 
            this.txt_KeyWord.Location = new System.Drawing.Point(80, 12);
            this.txt_KeyWord.Name = "txt_KeyWord";
            this.txt_KeyWord.Size = new System.Drawing.Size(290, 21);
            this.txt_KeyWord.TabIndex = 0;
            // 
            // btn_Search
            // 
            this.btn_Search.Location = new System.Drawing.Point(380, 11);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(75, 23);
            this.btn_Search.TabIndex = 1;
            this.btn_Search.Text = "搜索群";
            this.btn_Search.UseVisualStyleBackColor = true;
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // btn_GetQQ
            // 
            this.btn_GetQQ.Location = new System.Drawing.Point(461, 11);
            this.btn_GetQQ.Name = "btn_GetQQ";
            this.btn_GetQQ.Size = new System.Drawing.Size(80, 23);
            this.btn_GetQQ.TabIndex = 2;
            this.btn_GetQQ.Text = "提取群成员";
            this.btn_GetQQ.UseVisualStyleBackColor = true;
            this.btn_GetQQ.Click += new System.EventHandler(this.btn_GetQQ_Click);
            // 
            // btn_Stop
            // 
            this.btn_Stop.Enabled = false;
            this.btn_Stop.Location = new System.Drawing.Point(547, 11);
            this.btn_Stop.Name = "btn_Stop";
            this.btn_Stop.Size = new System.Drawing.Size(75, 23);
            this.btn_Stop.TabIndex = 3;
            this.btn_Stop.Text = "停止";
            this.btn_Stop.UseVisualStyleBackColor = true;
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
            // 
            // lst_Group
            // 
            this.lst_Group.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.col_GroupNum, this.col_GroupName });
            this.lst_Group.FullRowSelect = true;
            this.lst_Group.Location = new System.Drawing.Point(12, 42);
            this.lst_Group.Name = "lst_Group";
            this.lst_Group.Size = new System.Drawing.Size(300, 300);
            this.lst_Group.TabIndex = 4;
            this.lst_Group.View = System.Windows.Forms.View.Details;
            this.col_GroupNum.Text = "群号码";
            this.col_GroupNum.Width = 100;
            this.col_GroupName.Text = "群名称";
            this.col_GroupName.Width = 180;
            // 
            // lst_QQ
            // 
            this.lst_QQ.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.col_QQNum, this.col_QQName });
            this.lst_QQ.FullRowSelect = true;
            this.lst_QQ.Location = new System.Drawing.Point(322, 42);
            this.lst_QQ.Name = "lst_QQ";
            this.lst_QQ.Size = new System.Drawing.Size(300, 300);
            this.lst_QQ.TabIndex = 5;
            this.lst_QQ.View = System.Windows.Forms.View.Details;
            this.col_QQNum.Text = "QQ号码";
            this.col_QQNum.Width = 100;
            this.col_QQName.Text = "昵称";
            this.col_QQName.Width = 180;
            // 
            // prg_Progress
            // 
            this.prg_Progress.Location = new System.Drawing.Point(12, 350);
            this.prg_Progress.Name = "prg_Progress";
            this.prg_Progress.Size = new System.Drawing.Size(610, 20);
            // 
            // lbl_Status
            // 
            this.lbl_Status.Location = new System.Drawing.Point(12, 376);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(610, 20);
            this.lbl_Status.Text = "就绪";
            // 
            // TMainForm
            // 
            this.AcceptButton = this.btn_Search;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 402);
            this.Controls.Add(this.lbl_KeyWord);
            this.Controls.Add(this.txt_KeyWord);
            this.Controls.Add(this.btn_Search);
            this.Controls.Add(this.btn_GetQQ);
            this.Controls.Add(this.btn_Stop);
            this.Controls.Add(this.lst_Group);
            this.Controls.Add(this.lst_QQ);
            this.Controls.Add(this.prg_Progress);
            this.Controls.Add(this.lbl_Status);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "TMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "百分百提取QQ群成员软件";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TMainForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lbl_KeyWord;
        private TextBox txt_KeyWord;
        private Button btn_Search;
        private Button btn_GetQQ;
        private Button btn_Stop;
        private ListView lst_Group;
        private ColumnHeader col_GroupNum;
        private ColumnHeader col_GroupName;
        private ListView lst_QQ;
        private ColumnHeader col_QQNum;
        private ColumnHeader col_QQName;
        private ProgressBar prg_Progress;
        private Label lbl_Status;
    }
}
