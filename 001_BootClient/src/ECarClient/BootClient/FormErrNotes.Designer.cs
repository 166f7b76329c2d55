namespace Quaridor.EPu.Client
{
    partial class FormErrNotes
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormErrNotes));
            this.panelTop = new System.Windows.Forms.Panel();
            this.bCls = new System.Windows.Forms.Button();
            this.bDetail = new System.Windows.Forms.Button();
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.txtBoxDetail = new System.Windows.Forms.TextBox();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.bCls);
            this.panelTop.Controls.Add(this.bDetail);
            this.panelTop.Controls.Add(this.txtMsg);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(588, 138);
            this.panelTop.TabIndex = 4;
            // 
            // bCls
            // 
            this.bCls.Location = new System.Drawing.Point(494, 106);
            this.bCls.Name = "bCls";
            this.bCls.Size = new System.Drawing.Size(81, 25);
            this.bCls.TabIndex = 2;
            this.bCls.Text = "关闭";
            this.bCls.UseVisualStyleBackColor = true;
            this.bCls.Click += new System.EventHandler(this.bCls_Click);
            // 
            // bDetail
            // 
            this.bDetail.Location = new System.Drawing.Point(12, 104);
            this.bDetail.Name = "bDetail";
            this.bDetail.Size = new System.Drawing.Size(82, 28);
            this.bDetail.TabIndex = 1;
            this.bDetail.Text = "详细...";
            this.bDetail.UseVisualStyleBackColor = true;
            this.bDetail.Click += new System.EventHandler(this.bDetail_Click);
            // 
            // txtMsg
            // 
            this.txtMsg.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtMsg.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMsg.Location = new System.Drawing.Point(0, 0);
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.ReadOnly = true;
            this.txtMsg.Size = new System.Drawing.Size(588, 100);
            this.txtMsg.TabIndex = 1;
            // 
            // txtBoxDetail
            // 
            this.txtBoxDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBoxDetail.Location = new System.Drawing.Point(0, 138);
            this.txtBoxDetail.Multiline = true;
            this.txtBoxDetail.Name = "txtBoxDetail";
            this.txtBoxDetail.ReadOnly = true;
            this.txtBoxDetail.Size = new System.Drawing.Size(588, 0);
            this.txtBoxDetail.TabIndex = 6;
            // 
            // FormErrNotes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 135);
            this.Controls.Add(this.txtBoxDetail);
            this.Controls.Add(this.panelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormErrNotes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "信息提示";
            this.Load += new System.EventHandler(this.FormErrNotes_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Button bCls;
        private System.Windows.Forms.Button bDetail;
        private System.Windows.Forms.TextBox txtMsg;
        private System.Windows.Forms.TextBox txtBoxDetail;
    }
}
