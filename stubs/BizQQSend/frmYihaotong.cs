/*
 * Stand-in for the outside form BizQQSend.AppMain.SubForm.frmYihaotong (not the real one): a small
 * registration dialog whose link opens the URL in its Tag.
 */
using System.Windows.Forms;

namespace BizQQSend.AppMain.SubForm
{
    public class frmYihaotong : Form
    {
        public LinkLabel linkReg = new LinkLabel();

        public frmYihaotong()
        {
            Text = "注册账号";
            ClientSize = new System.Drawing.Size(300, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "该用户不存在，请先注册账号：", Location = new System.Drawing.Point(12, 12), AutoSize = true });
            linkReg.Text = "立即注册";
            linkReg.Location = new System.Drawing.Point(12, 40);
            linkReg.AutoSize = true;
            linkReg.LinkClicked += delegate { quaravel.NetWork.OpenLink(linkReg.Tag.ToString()); };
            Controls.Add(linkReg);
        }
    }
}
