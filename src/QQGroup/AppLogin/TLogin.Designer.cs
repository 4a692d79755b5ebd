using System;
using System.Drawing;
using System.Windows.Forms;


namespace QQGroup.AppLogin
{
    partial class TLogin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TLogin));
            this.grp_Login = new System.Windows.Forms.GroupBox();
            this.lbl_UpdatePassword = new System.Windows.Forms.LinkLabel();
            this.lbl_Reg = new System.Windows.Forms.LinkLabel();
            this.lbl_ForgetPassword = new System.Windows.Forms.LinkLabel();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.lbl_Username = new System.Windows.Forms.Label();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.txt_Username = new System.Windows.Forms.TextBox();
            this.btn_Try = new System.Windows.Forms.Button();
            this.btn_Login = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.img_Banners = new MyPicBox();
            this.grp_Login.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Banners)).BeginInit();
            this.SuspendLayout();
            // 
            // grp_Login
            // 
            this.grp_Login.Controls.Add(this.lbl_UpdatePassword);
            this.grp_Login.Controls.Add(this.lbl_Reg);
            this.grp_Login.Controls.Add(this.lbl_ForgetPassword);
            this.grp_Login.Controls.Add(this.lbl_Password);
            this.grp_Login.Controls.Add(this.lbl_Username);
            this.grp_Login.Controls.Add(this.txt_Password);
            this.grp_Login.Controls.Add(this.txt_Username);
            this.grp_Login.Location = new System.Drawing.Point(12, 79);
            this.grp_Login.Name = "grp_Login";
            this.grp_Login.Size = new System.Drawing.Size(326, 96);
            this.grp_Login.TabIndex = 13;
            this.grp_Login.TabStop = false;
            // 
            // lbl_UpdatePassword
            // 
            this.lbl_UpdatePassword.AutoSize = true;
            this.lbl_UpdatePassword.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbl_UpdatePassword.Location = new System.Drawing.Point(159, 73);
            this.lbl_UpdatePassword.Name = "lbl_UpdatePassword";
            this.lbl_UpdatePassword.Size = new System.Drawing.Size(53, 12);
            this.lbl_UpdatePassword.TabIndex = 4;
            this.lbl_UpdatePassword.TabStop = true;
            this.lbl_UpdatePassword.Tag = "";
            this.lbl_UpdatePassword.Text = "修改密码";
            this.lbl_UpdatePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_UpdatePassword_LinkClicked);
            // 
            // lbl_Reg
            // 
            this.lbl_Reg.AutoSize = true;
            this.lbl_Reg.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbl_Reg.Location = new System.Drawing.Point(90, 73);
            this.lbl_Reg.Name = "lbl_Reg";
            this.lbl_Reg.Size = new System.Drawing.Size(53, 12);
            this.lbl_Reg.TabIndex = 0;
            this.lbl_Reg.TabStop = true;
            this.lbl_Reg.Tag = "";
            this.lbl_Reg.Text = "注册账号";
            this.lbl_Reg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_Reg_LinkClicked);
            // 
            // lbl_ForgetPassword
            // 
            this.lbl_ForgetPassword.AutoSize = true;
            this.lbl_ForgetPassword.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbl_ForgetPassword.Location = new System.Drawing.Point(228, 73);
            this.lbl_ForgetPassword.Name = "lbl_ForgetPassword";
            this.lbl_ForgetPassword.Size = new System.Drawing.Size(53, 12);
            this.lbl_ForgetPassword.TabIndex = 0;
            this.lbl_ForgetPassword.TabStop = true;
            this.lbl_ForgetPassword.Tag = "";
            this.lbl_ForgetPassword.Text = "忘记密码";
            this.lbl_ForgetPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelForgetPassword_LinkClicked);
            // 
            // lbl_Password
            // 
            this.lbl_Password.Location = new System.Drawing.Point(6, 47);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(80, 20);
            this.lbl_Password.TabIndex = 3;
            this.lbl_Password.Text = "密  码：";
            this.lbl_Password.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_Username
            // 
            this.lbl_Username.Location = new System.Drawing.Point(6, 21);
            this.lbl_Username.Name = "lbl_Username";
            this.lbl_Username.Size = new System.Drawing.Size(80, 20);
            this.lbl_Username.TabIndex = 2;
            this.lbl_Username.Text = "用户名：";
            this.lbl_Username.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(92, 46);
            this.txt_Password.MaxLength = 0;
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Size = new System.Drawing.Size(190, 21);
            this.txt_Password.TabIndex = 1;
            // 
            // txt_Username
            // 
            this.txt_Username.Location = new System.Drawing.Point(92, 19);
            this.txt_Username.MaxLength = 0;
            this.txt_Username.Name = "txt_Username";
            this.txt_Username.Size = new System.Drawing.Size(190, 21);
            this.txt_Username.TabIndex = 0;
            // 
            // btn_Try
            // 
            this.btn_Try.Location = new System.Drawing.Point(12, 181);
            this.btn_Try.Name = "btn_Try";
            this.btn_Try.Size = new System.Drawing.Size(75, 23);
            this.btn_Try.TabIndex = 15;
            this.btn_Try.Text = "免费试用";
            this.btn_Try.UseVisualStyleBackColor = true;
            this.btn_Try.Click += new System.EventHandler(this.ButtonTry_Click);
            // 
            // btn_Login
            // 
            this.btn_Login.Location = new System.Drawing.Point(182, 181);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.Size = new System.Drawing.Size(75, 23);
            this.btn_Login.TabIndex = 14;
            this.btn_Login.Text = "登录";
            this.btn_Login.UseVisualStyleBackColor = true;
            this.btn_Login.Click += new System.EventHandler(this.ButtonLogin_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(263, 181);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 16;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // img_Banners
            // 
            this.img_Banners.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("img_Banners.BackgroundImage")));
            this.img_Banners.Font = new System.Drawing.Font("楷体", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.img_Banners.Location = new System.Drawing.Point(0, 0);
            this.img_Banners.Name = "img_Banners";
            this.img_Banners.Size = new System.Drawing.Size(350, 70);
            this.img_Banners.TabIndex = 4;
            this.img_Banners.TabStop = false;
            this.img_Banners.Text = "百分百提取QQ群成员软件件";
            this.img_Banners.TextColor = System.Drawing.Color.White;
            this.img_Banners.TextRectangle = new System.Drawing.Rectangle(0, 0, 300, 70);
            // 
            // TLogin
            // 
            this.AcceptButton = this.btn_Login;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(350, 207);
            this.Controls.Add(this.img_Banners);
            this.Controls.Add(this.grp_Login);
            this.Controls.Add(this.btn_Try);
            this.Controls.Add(this.btn_Login);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.Load += new System.EventHandler(this.TLogin_Load);
            this.Shown += new System.EventHandler(this.TLogin_Shown);
            this.grp_Login.ResumeLayout(false);
            this.grp_Login.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Banners)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox grp_Login;
        private Label lbl_Password;
        private Label lbl_Username;
        private TextBox txt_Password;
        private TextBox txt_Username;
        private Button btn_Try;
        private Button btn_Login;
        private Button btn_Cancel;
        private MyPicBox img_Banners;
        private LinkLabel lbl_ForgetPassword;
        private LinkLabel lbl_Reg;
        private LinkLabel lbl_UpdatePassword;
    }
}
