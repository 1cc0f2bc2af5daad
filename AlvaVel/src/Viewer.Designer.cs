using System.Windows.Forms;

namespace AlvaVel
{
    partial class Viewer
    {
        private System.ComponentModel.IContainer components = null;

        // <summary> 使用中のリソースをすべてクリーンアップします。</summary>
        // <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        // <summary>
        // デザイナ サポートに必要なメソッドです。このメソッドの内容を
        // コード エディタで変更しないでください。
        // </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            // The Viewer scales with its form, as on Windows; Mono scales a Font-mode control by its
            // own font alone, past the controls beside it.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "Viewer";
            this.Size = new System.Drawing.Size(223, 215);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(Viewer_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(Viewer_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(Viewer_MouseUp);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
