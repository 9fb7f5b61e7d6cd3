/*
 * Lets the user pick one of five system diagram styles from a list and shows a preview image of
 * the chosen style scaled to the picture box. The public diagram field carries the chosen name in
 * and out: on load it picks the matching list entry, and every selection or resize rebuilds the
 * preview through GetUserData and BuildImage. The form's size is read from the user settings file
 * on load and written back on close under a key built from the class name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace RMEOutput
{
    public class SystemDiagramStyleForm : WelviVio.Controls.HYBaseForm
    {
        //系统图的名称:可供外部修改和引用
        public string diagram = "";

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the scaled preview bitmap; GetUserData replaces it and disposes the previous one.
        /// </summary>
        private System.Windows.Forms.PictureBox picBatchOut;
        /// <summary>
        /// Each entry's text is also the base name of the preview image file under the image
        /// resource folder.
        /// </summary>
        private System.Windows.Forms.ListBox lstImages;
        private System.Windows.Forms.SplitContainer splitContainer1;

        /// <summary>
        /// ctor
        /// </summary>
        public SystemDiagramStyleForm()
        {
            InitializeComponent();
            diagram = "";
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLoaded(object sender, EventArgs e)
        {
            InitializeData();
            WelviVio.Controls.XMLUserSetting xml = new WelviVio.Controls.XMLUserSetting();
            // The settings node is named FormSize_ followed by the runtime class name, so a
            // subclass gets its own entry; the same key is written in Form_FormClosed.
            Dictionary<string, string> posDic = XmlDataHelper.GetFormSizeSetting("FormSize_" + this.GetType().Name);
            // 500 and 366 are passed to GetValueFromDic as fallbacks; the Width and Height setters
            // then apply the saved size, which raises SizeChanged and rebuilds the preview.
            int width = Convert.ToInt32(xml.GetValueFromDic("width", "500", posDic));
            int height = Convert.ToInt32(xml.GetValueFromDic("Height", "366", posDic));
            this.Width = width;
            this.Height = height;
            //根据当前选中的系统图显示图像
            this.GetUserData();
        }

        /// <summary>
        /// 控件初始化
        /// </summary>
        public void InitializeData()
        {
            // Selecting the caller's style, else index 1, fires SelectedIndexChanged, so the
            // preview is built here before the saved size is applied.
            int index = this.lstImages.Items.IndexOf(diagram);
            // An unknown or empty name selects the second entry (index 1), not the first.
            this.lstImages.SelectedIndex = index < 0 ? 1 : index;
            // Reading the text back normalises diagram to the exact list entry that was selected.
            diagram = this.lstImages.Text;
        }
        /// <summary>
        /// 获取用户资料
        /// </summary>
        public void GetUserData()
        {
            // An empty name falls back to the first list entry.
            if (diagram == "")
            {
                diagram = "二进制出线";
            }

            // The old bitmap is disposed only after the new one is in place, so the picture box
            // never holds a disposed image.
            Image oldImage = this.picBatchOut.Image;
            this.picBatchOut.Image = BuildImage(diagram);
            oldImage?.Dispose();
        }


        /// <summary>
        /// 将对应系统图的资料图片resize到picBatchOut
        /// </summary>
        /// <param name="diagramName">系统图名称</param>
        /// <returns></returns>
        private Bitmap BuildImage(string diagramName)
        {
            // Loads the .jpg named after the diagram from the Image folder under the resource
            // location; the using block releases the source image once it has been copied.
            using (Image original = Image.FromFile(Path.Combine(Path.Combine(WelviVio.LIB.Product.ResLocation, @"Image"), diagramName + ".jpg")))
            {
                // The bitmap matches the picture box's current size, so resizing the form means
                // rebuilding it; the caller owns the returned bitmap.
                Bitmap tmp = new Bitmap(picBatchOut.Width, picBatchOut.Height);

                using (Graphics g = Graphics.FromImage(tmp))
                {
                    g.DrawImage(original, new Rectangle(0, 0, tmp.Width, tmp.Height), new Rectangle(0, 0, original.Width, original.Height), GraphicsUnit.Pixel);
                }

                return tmp;
            }
        }


        private void Form_SizeChanged(object sender, EventArgs e)
        {
            // Rebuilds the preview at the new picture box size after each resize.
            GetUserData();
        }


        /// <summary>
        /// 系统图列表选中项改变事件
        /// </summary>
        /// <param name="sender">击发事件的支持该类的对象或者装饰者对象</param>
        /// <param name="e">传递的事件参数</param>
        private void lstImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.diagram = this.lstImages.Text;
            GetUserData();
        }



        /// <summary>
        /// 窗体关闭时事件
        /// </summary>
        /// <param name="sender">击发事件的支持该类的对象或者装饰者对象</param>
        /// <param name="e">传递的FormClosedEventArgs的参数</param>
        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            WelviVio.Controls.XMLUserSetting xml = new WelviVio.Controls.XMLUserSetting();
            Dictionary<string, string> newPosDic = new Dictionary<string, string>();
            // The keys "width" and "Height" must keep this exact casing to match what FormLoaded
            // reads.
            newPosDic.Add("width", this.Width.ToString());
            newPosDic.Add("Height", this.Height.ToString());
            xml.WriteFormLocationSetting("FormSize_" + this.GetType().Name, newPosDic);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the style list in the left split panel and the docked preview in the right one,
        /// fills the list with the five style names, and wires the Load, SizeChanged, FormClosed
        /// and list selection handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.picBatchOut = new System.Windows.Forms.PictureBox();
            this.lstImages = new System.Windows.Forms.ListBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.picBatchOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picBatchOut
            // 
            this.picBatchOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBatchOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBatchOut.Location = new System.Drawing.Point(0, 0);
            this.picBatchOut.MinimumSize = new System.Drawing.Size(331, 339);
            this.picBatchOut.Name = "picBatchOut";
            this.picBatchOut.Size = new System.Drawing.Size(340, 348);
            this.picBatchOut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBatchOut.TabIndex = 1;
            this.picBatchOut.TabStop = false;
            // 
            // lstImages
            // 
            this.lstImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstImages.FormattingEnabled = true;
            this.lstImages.IntegralHeight = false;
            this.lstImages.ItemHeight = 12;
            this.lstImages.Items.AddRange(new object[] {
            "二进制出线",
            "系统图样式二",
            "系统图样式三",
            "系统图样式四",
            "系统图样式五"});
            this.lstImages.Location = new System.Drawing.Point(0, 0);
            this.lstImages.Name = "lstImages";
            this.lstImages.Size = new System.Drawing.Size(171, 348);
            this.lstImages.TabIndex = 2;
            this.lstImages.SelectedIndexChanged += new System.EventHandler(this.lstImages_SelectedIndexChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(12, 12);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.lstImages);
            this.splitContainer1.Panel2.Controls.Add(this.picBatchOut);
            this.splitContainer1.Size = new System.Drawing.Size(515, 348);
            this.splitContainer1.SplitterDistance = 171;
            this.splitContainer1.TabIndex = 3;
            // 
            // SystemDiagramStyleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(533, 367);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(541, 403);
            this.Name = "SystemDiagramStyleForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统图样式";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_FormClosed);
            this.Load += new System.EventHandler(this.FormLoaded);
            this.SizeChanged += new System.EventHandler(this.Form_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.picBatchOut)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }


}
