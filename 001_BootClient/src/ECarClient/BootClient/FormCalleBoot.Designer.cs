namespace Quaridor.EPu.Client
{
    partial class FormCalleBoot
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCalleBoot));
            this.lMessage = new System.Windows.Forms.Label();
            this.progressBarDown = new System.Windows.Forms.ProgressBar();
            this.picBox = new System.Windows.Forms.PictureBox();
            this.lBytes = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lMessage
            // 
            this.lMessage.AutoSize = true;
            this.lMessage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lMessage.ForeColor = System.Drawing.Color.White;
            this.lMessage.Location = new System.Drawing.Point(12, 246);
            this.lMessage.Name = "lMessage";
            this.lMessage.Size = new System.Drawing.Size(137, 17);
            this.lMessage.TabIndex = 1;
            this.lMessage.Text = "正在启动程序，请稍等...";
            // 
            // progressBarDown
            // 
            this.progressBarDown.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarDown.Location = new System.Drawing.Point(0, 267);
            this.progressBarDown.Name = "progressBarDown";
            this.progressBarDown.Size = new System.Drawing.Size(640, 10);
            this.progressBarDown.TabIndex = 2;
            // 
            // picBox
            // 
            this.picBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.picBox.Image = global::ECarClient.Properties.Resources.启动界面V3;
            this.picBox.Location = new System.Drawing.Point(0, 0);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(640, 243);
            this.picBox.TabIndex = 6;
            this.picBox.TabStop = false;
            this.picBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBox_MouseDown);
            // 
            // lBytes
            // 
            this.lBytes.AutoSize = true;
            this.lBytes.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lBytes.ForeColor = System.Drawing.Color.Blue;
            this.lBytes.Location = new System.Drawing.Point(507, 247);
            this.lBytes.Name = "lBytes";
            this.lBytes.Size = new System.Drawing.Size(28, 17);
            this.lBytes.TabIndex = 1;
            this.lBytes.Text = "0/0";
            // 
            // FormCalleBoot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(138)))), ((int)(((byte)(36)))));
            this.ClientSize = new System.Drawing.Size(640, 277);
            this.Controls.Add(this.progressBarDown);
            this.Controls.Add(this.lBytes);
            this.Controls.Add(this.lMessage);
            this.Controls.Add(this.picBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCalleBoot";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "正在启动，请稍等...";
            this.Load += new System.EventHandler(this.FormCalleBoot_Load);
            this.Shown += new System.EventHandler(this.FormCalleBoot_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lMessage;
        private System.Windows.Forms.ProgressBar progressBarDown;
        private System.Windows.Forms.PictureBox picBox;
        private System.Windows.Forms.Label lBytes;
    }
}
