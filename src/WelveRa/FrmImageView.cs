/*
 * Shows a chat image in a PictureBox centered in a panel, and lets the user zoom, drag, rotate,
 * step through a list of images and save the current one. SetImage loads the first image from the
 * bytes ImageUtils.QueryImage returns and records the list and the matching position; previous and
 * next then wrap around that index. The four begin-position fields are shared by the mouse
 * handlers wired in OnFormLoad: MouseDown records them and MouseMove offsets the picture from
 * them. Each time an image is replaced, the old one is disposed after the new one is assigned, and
 * the last one is disposed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelveRa.Utils;

namespace WelveRa
{
    /// <summary>
    /// 聊天图片查看器
    /// </summary>
    public partial class FrmImageView : FrmBase
    {
        /// <summary>
        /// 窗口移动开始位置
        /// </summary>
        private int beginMovePointX;

        /// <summary>
        /// 窗口移动开始位置
        /// </summary>
        private int beginMovePointY;

        /// <summary>
        /// 图片移动开始位置
        /// </summary>
        private int beginPictureMovePointX;

        /// <summary>
        /// 图片移动开始位置
        /// </summary>
        private int beginPictureMovePointY;

        /// <summary>
        /// 图片url地址
        /// </summary>
        private IList<string> urlList;

        /// <summary>
        /// 图片位置
        /// </summary>
        private int index;

        /// <summary>
        /// 构造窗口
        /// </summary>
        public FrmImageView()
        {
            // InitializeComponent must run first, because both reset methods read the Parent size
            // of ptpPicture and pnlbtn; centering is repeated in OnFormLoad and on every resize.
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
            ResetPictureLocation();
            ResetButtonLocation();
            Closed += OnFormClosed;
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosed(object sender, EventArgs e)
        {
            // The PictureBox does not own images assigned to it, so the current one is released
            // here.
            if (this.ptpPicture.Image != null)
            {
                this.ptpPicture.Image.Dispose();
            }
        }

        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="url"></param>
        /// <param name="urlList"></param>
        public void SetImage(string url, IList<string> urlList)
        {
            try
            {
                // The old image is held and disposed only after the new one is assigned, so the
                // control never paints a disposed image; if QueryImage or decoding throws, the old
                // image stays and urlList is left unchanged.
                Image shown = this.ptpPicture.Image;
                this.ptpPicture.Image = Image.FromStream(new MemoryStream(ImageUtils.QueryImage(url)));
                shown?.Dispose();
                this.urlList = urlList;
                if (this.urlList == null)
                {
                    return;
                }
                // Contains is a substring match and the loop has no break, so with several
                // matching entries the last one wins; with no match, index keeps its previous
                // value, which is 0 on a new form.
                for (int index = 0; index < this.urlList.Count; index++)
                {
                    if (this.urlList[index].Contains(url))
                    {
                        this.index = index;
                    }
                }
            }
            catch (Exception ex)
            {
                NLogHelper.Error("聊天图片查看器加载出错：" + ex);
            }
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormLoad(object sender, EventArgs e)
        {
            // Once these are attached, each resize recenters both the picture and the button
            // strip.
            this.ptpPicture.MouseWheel += OnMouseWheel;
            this.ptpPicture.MouseDown += OnMouseDown;
            this.ptpPicture.MouseMove += OnMouseMove;
            this.SizeChanged += OnFormSizeChanged;
            ResetPictureLocation();
            ResetButtonLocation();
        }

        /// <summary>
        /// 窗口大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormSizeChanged(object sender, EventArgs e)
        {
            ResetPictureLocation();
            ResetButtonLocation();
        }

        /// <summary>
        /// 拖动图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Both points are in screen coordinates, so the picture moving under the cursor does
            // not skew the delta: mouse down at (500,300) with the picture at (80,41), then cursor
            // at (520,310) gives left 100 and top 51.
            int top = Cursor.Position.Y - beginMovePointY + beginPictureMovePointY; // 移动后图片位置
            int left = Cursor.Position.X - beginMovePointX + beginPictureMovePointX;
            if (e.Button == MouseButtons.Left)
            {
                this.ptpPicture.Top = top;
                this.ptpPicture.Left = left;
            }
        }

        /// <summary>
        /// 记录拖动开始位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Captures the anchor for the drag; OnMouseMove gives meaningful positions only after
            // this has run for the current press.
            beginMovePointX = Cursor.Position.X;   // 鼠标位置
            beginMovePointY = Cursor.Position.Y;
            beginPictureMovePointX = this.ptpPicture.Left;     // 图片位置
            beginPictureMovePointY = this.ptpPicture.Top;
        }

        /// <summary>
        /// 滚轮放大缩小图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Each notch scales by 0.9 or 1.1 and truncates, so 859x535 becomes 773x481 when
            // shrinking or 944x588 when growing; a Delta of zero counts as enlarging.
            if (e.Delta < 0) // 缩小        
            {
                this.ptpPicture.Width = (int)(this.ptpPicture.Width * 0.9);// *事件中delta为正数时放大,为负数时缩小      
                this.ptpPicture.Height = (int)(this.ptpPicture.Height * 0.9);

            }
            else  // 放大               
            {
                this.ptpPicture.Width = (int)(this.ptpPicture.Width * 1.1);
                this.ptpPicture.Height = (int)(this.ptpPicture.Height * 1.1);
            }
            // Recentering after a zoom discards any offset the user dragged in.
            ResetPictureLocation();
            ResetButtonLocation();
        }

        /// <summary>
        /// 重置图片位置/居中
        /// </summary>
        private void ResetPictureLocation()
        {
            // Integer halving of the spare space; when the picture is larger than the panel the
            // offset goes negative, e.g. 1134 wide in 1031 gives x = -51.
            this.ptpPicture.Location = new Point((this.ptpPicture.Parent.Size.Width - this.ptpPicture.Size.Width) / 2,
                (this.ptpPicture.Parent.Size.Height - this.ptpPicture.Size.Height) / 2);
        }

        /// <summary>
        /// 重置按钮位置/居中
        /// </summary>
        private void ResetButtonLocation()
        {
            // Centers the fixed 280x54 button strip inside the bottom panel on both axes.
            this.pnlbtn.Location = new Point((this.pnlbtn.Parent.Size.Width - this.pnlbtn.Size.Width) / 2,
                (this.pnlbtn.Parent.Size.Height - this.pnlbtn.Size.Height) / 2);
        }

        /// <summary>
        /// btn放大图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnBigger_Click(object sender, EventArgs e)
        {
            // Truncation means zooming is not exactly reversible: 859 shrinks to 773 and grows
            // back only to 850. Unlike the wheel, the buttons leave the button strip where it is.
            this.ptpPicture.Width = (int)(this.ptpPicture.Width * 1.1);
            this.ptpPicture.Height = (int)(this.ptpPicture.Height * 1.1);
            ResetPictureLocation();
        }

        /// <summary>
        /// btn缩小图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnSmaller_Click(object sender, EventArgs e)
        {
            this.ptpPicture.Width = (int)(this.ptpPicture.Width * 0.9);
            this.ptpPicture.Height = (int)(this.ptpPicture.Height * 0.9);
            ResetPictureLocation();
        }

        /// <summary>
        /// 切换上一张图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnPrevious_Click(object sender, EventArgs e)
        {
            // With no list there is nothing to step through, so the current image stays.
            if (urlList == null || urlList.Count == 0)
            {
                return;
            }
            index = index - 1;
            if (index < 0)
            {
                // Wraps from the first entry to the last, e.g. index 0 in a 3-entry list becomes
                // 2.
                index = urlList.Count - 1;
            }
            Image shown = this.ptpPicture.Image;
            if(urlList[index].StartsWith("http://") || urlList[index].StartsWith("https://"))
            {
                this.ptpPicture.Image = Image.FromStream(new MemoryStream(ImageUtils.QueryImage(urlList[index])));
            }
            else
                this.ptpPicture.Image = Image.FromFile(urlList[index]);
            shown?.Dispose();
        }

        /// <summary>
        /// 切换下一张图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnNext_Click(object sender, EventArgs e)
        {
            if (urlList == null || urlList.Count == 0)
            {
                return;
            }
            index = index + 1;
            if (index > urlList.Count - 1)
            {
                // Wraps from the last entry back to the first, e.g. index 2 in a 3-entry list
                // becomes 0.
                index = 0;
            }
            Image shown = this.ptpPicture.Image;
            if (urlList[index].StartsWith("http://") || urlList[index].StartsWith("https://"))
            {
                this.ptpPicture.Image = Image.FromStream(new MemoryStream(ImageUtils.QueryImage(urlList[index])));
            }
            else
                this.ptpPicture.Image = Image.FromFile(urlList[index]);
            shown?.Dispose();
        }

        /// <summary>
        /// 图片向右旋转90度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnRotateR_Click(object sender, EventArgs e)
        {
            // RotateFlip changes the bitmap in place; assigning the same object back makes the
            // PictureBox repaint it. The control keeps its size, so Zoom mode fits the turned
            // image inside it, and with no image nothing happens.
            Bitmap bmp = (Bitmap)ptpPicture.Image;
            bmp?.RotateFlip(RotateFlipType.Rotate90FlipNone);
            ptpPicture.Image = bmp;
        }

        /// <summary>
        /// 图片向左旋转90度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnRotateL_Click(object sender, EventArgs e)
        {
            Bitmap bmp = (Bitmap)ptpPicture.Image;
            // A 270-degree clockwise turn is the same as a 90-degree turn to the left.
            bmp?.RotateFlip(RotateFlipType.Rotate270FlipNone);
            ptpPicture.Image = bmp;
        }

        /// <summary>
        /// 下载图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnDown_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "JPG图片(*.jpg)|*.jpg|BMP图片(*.bmp)|*.bmp|png图片(*.png)|*.png|Gif图片(*.gif)|*.gif";
            // The default name is the current time down to fractions of a second, with trailing
            // zero fraction digits dropped by FFF.
            saveFileDialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmssFFF");
            saveFileDialog.DefaultExt = ".jpg";
            saveFileDialog.RestoreDirectory = true;

            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK && this.ptpPicture.Image != null)
            {
                // Written in the format of the chosen filter. Nothing is saved when no image is
                // loaded.
                ImageFormat[] formats = { ImageFormat.Jpeg, ImageFormat.Bmp, ImageFormat.Png, ImageFormat.Gif };
                // FilterIndex counts from 1, so choosing the third filter (png) selects
                // formats[2], Png; the array order must match the order of the Filter string.
                this.ptpPicture.Image.Save(saveFileDialog.FileName, formats[saveFileDialog.FilterIndex - 1]);
            }
        }
    }
}
