/*
 * Exposes desktop functions to script through COM: screenshots, opening windows, files, dialogs,
 * downloads, clipboard and updates. Most methods hand their UI work to the main form through
 * ExInvokeUi or ExBeginInvokeUi on HostObjects.MainView; when MainView is null, that work is
 * skipped but the method still reports success. The shared HostObjects state (MainView, ViewList,
 * ImageView) lets repeated calls reuse windows already open. Results go back to script as 1/0
 * ints, bools, byte arrays or JSON strings, and most exceptions are logged and turned into a
 * failure value.
 */
using Newtonsoft.Json;
using Sayaka.Common;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WelveRa.Constant;
using WelveRa.Model;
using WelveRa.Utils;
using Image = System.Drawing.Image;

namespace WelveRa.HostObject
{
    /// <summary>
    /// ComVisible with an AutoDual class interface makes every public method here callable from COM
    /// clients, so changing a signature changes what callers see.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SysHandler
    {
        /// <summary>
        /// 截图
        /// </summary>
        /// <returns></returns>
        public int PrScrn()
        {
          // Returns whatever Win32Helper.PrScrnEx returns, unchanged.
          return Win32Helper.PrScrnEx();
        }

        /// <summary>
        /// 调用登录
        /// </summary>
        /// <returns></returns>
        public int ShowLogin()
        {
            try
            {
                FrmBase frm = HostObjects.MainView;
                // The cast assumes MainView is an FrmMainView; any other form type throws
                // InvalidCastException.
                frm?.ExInvokeUi(() => ((FrmMainView)HostObjects.MainView).ShowLogin(true));
                return 1;
            }catch(Exception e)
            {
                NLogHelper.Error("ShowLogin Exception" + e);
                return 0;
            }
        }

        /// <summary>
        /// 或其他页面
        /// </summary>
        public void LoadView(string pageUrl, int frmType, int width, int height, bool model)
        {
            try
            {
                FrmBase frm = HostObjects.MainView;
                // Queued with ExBeginInvokeUi rather than ExInvokeUi, so window creation and
                // showing happen in the callback, not before this method returns.
                frm?.ExBeginInvokeUi(() =>
                {
                    FrmBase childFrm = null;
                    // Windows are keyed by frmType; with no ViewList or no entry for that key,
                    // childFrm stays null and a new window is built.
                    HostObjects.ViewList?.TryGetValue(frmType, out childFrm);
                    if (childFrm != null)
                    {
                        // A reused window is restored from minimized or maximized and navigated to
                        // the new pageUrl; width and height are used only when a new window is
                        // created.
                        childFrm.WindowState = FormWindowState.Normal;
                        ((FrmWebView)childFrm).LoadUrl(pageUrl);
                    }
                    else
                    {
                        childFrm = new FrmWebView(pageUrl, frmType, new Size(width, height));
                    }
                    if (model)
                    {
                        childFrm.BringToFront();
                        // ShowDialog blocks the queued callback until the dialog closes; Show
                        // returns immediately.
                        childFrm.ShowDialog();
                    }
                    else
                    {
                        childFrm.BringToFront();
                        childFrm.Show();
                    }
                });
            }catch(Exception e)
            {
                NLogHelper.Error("ShowLogin Exception" + e);
            }
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="url"></param>
        /// <param name="uriListStr"></param>
        public void LoadImage2(string url, string uriListStr)
        {
            FrmBase frm = HostObjects.MainView;
            frm?.ExBeginInvokeUi(() =>
            {
                // uriListStr must be a JSON array of strings, for example ["a.png","b.png"].
                IList<string> uriList = JsonConvert.DeserializeObject<IList<string>>(uriListStr);
                // A single image window is shared; a disposed one counts as absent, so closing it
                // makes the next call build a fresh FrmImageView.
                if (HostObjects.ImageView != null && !HostObjects.ImageView.IsDisposed)
                {
                    ((FrmImageView)HostObjects.ImageView).SetImage(url, uriList);
                    if (HostObjects.ImageView.WindowState == FormWindowState.Minimized)
                    {
                        HostObjects.ImageView.WindowState = FormWindowState.Normal;
                    }
                    HostObjects.ImageView.Show();
                }
                else
                {
                    HostObjects.ImageView = new FrmImageView();
                    ((FrmImageView)HostObjects.ImageView).SetImage(url, uriList);
                    HostObjects.ImageView.Show();
                }
            });
        }


        /// <summary>
        /// 打开文件（支持关联程序读取）
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool OpenFile(string fileName)
        {
            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = fileName;
                // With the .NET Framework default of shell execution, the file opens in whatever
                // program is associated with its extension.
                process.StartInfo.Verb = "Open";
                process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                process.Start();
                return true;
            }catch(Exception e)
            {
                NLogHelper.Error("OpenFile Exception" + e);
                return false;
            }
            
        }

        /// <summary>
        /// 通过URL下载文件
        /// </summary>
        /// <param name="fileUrl"></param>
        /// <returns></returns>
        public bool DownFile(string fileUrl, string fileName)
        {
            try
            {
                FrmBase frm = HostObjects.MainView;
                frm?.ExInvokeUi(() => {
                    // The save dialog runs inside the UI callback so it is owned by the main
                    // form's thread.
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Title = "选择要保存的目录";
                    saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    saveFileDialog1.FileName = fileName;
                    DialogResult dialogResult = saveFileDialog1.ShowDialog();
                    if (dialogResult == DialogResult.OK)
                    {
                        using (WebClient myWebClient = new WebClient())
                        {
                            string fileSaveLocaltion = saveFileDialog1.FileName;
                            myWebClient.Headers.Add("REFERER", "http://skin.example"); //添加Http头REFERER解决防盗链问题
                            // The download starts asynchronously, so the method returns before the
                            // file has been written.
                            myWebClient.DownloadFileAsync(new Uri(fileUrl), fileSaveLocaltion);
                        }
                    }
                });
                // True means only that no exception escaped this call; a cancelled dialog also
                // returns true.
                return true;
            }catch(Exception e)
            {
                NLogHelper.Error("DownFile Exception" + e);
                return false;
            }
            
        }

        /// <summary>
        /// 打开文件选择框
        /// </summary>
        /// <param name="multiselect">支持多选</param>
        /// <returns></returns>
        public string OpenFileDialog(bool multiselect, string filter)
        {
            // Filled inside the UI callback and serialized afterwards, so the JSON reflects
            // whatever the callback added before serialization.
            List<IDictionary<string, object>> mapList = new List<IDictionary<string, object>>();
            try
            {
                FrmBase frm = HostObjects.MainView;
                frm?.ExInvokeUi(() =>
                {
                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Title = "请选择文件";
                    ofd.RestoreDirectory = true;
                    // Without a filter the dialog keeps its default, which lists every file.
                    if (!string.IsNullOrEmpty(filter))
                    {
                        ofd.Filter = filter;
                    }
                    ofd.Multiselect = multiselect;
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        var fileNameList = ofd.FileNames.ToList();
                        if (fileNameList.Count > 0)
                        {
                            fileNameList.ForEach(item =>
                            {
                                IDictionary<string, object> map = new Dictionary<string, object>();
                                // Each selected file is read whole into memory; a 3-byte file
                                // yields size 3 and a 4-character base64 string.
                                var bytes = File.ReadAllBytes(item);
                                string strBase64 = Convert.ToBase64String(bytes);

                                map.Add("path", item);
                                map.Add("size", bytes.Length);
                                map.Add("base64", strBase64);
                                // The MIME type comes from the extension only, not from the file's
                                // contents.
                                map.Add("type", MimeTypeMapping.GetCustomMapping(Path.GetExtension(item)));
                                mapList.Add(map);
                            });
                        }
                    }
                });
            }
            catch (Exception e)
            {
                NLogHelper.Error("OpenFileDialog Exception" + e);
            }
            // If nothing was chosen or the dialog was cancelled, the result is the empty JSON
            // array "[]".
            return JsonConvert.SerializeObject(mapList);
        }

        /// <summary>
        /// 获取系统信息
        /// </summary>
        /// <returns></returns>
        public string GetSysInfo()
        {
           return Utils.VersionHelper.GetSysVersion();
        }

        /// <summary>
        /// 检查系统更新
        /// </summary>
        /// <returns></returns>
        public bool CheckUpdate()
        {
            return Utils.VersionHelper.CheckUpdate();
        }

        /// <summary>
        /// 启动更新
        /// </summary>
        /// <returns></returns>
        public bool StartUpdate()
        {
            try
            {
                // UPDATE_EXE is already rooted at the base directory, so Path.Combine returns it
                // unchanged.
                string updateExePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileConstants.UPDATE_EXE);
                System.Diagnostics.Process.Start(updateExePath);
                return true;
            }catch(Exception e)
            {
                NLogHelper.Error("StartUpdate Exception" + e);
                return false;
            }
        }
        
        /// <summary>
        /// 读取文件字节
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public byte[] File2Blob(string filePath)
        {
            // A missing file or a null path gives an empty array, not an exception.
            if (File.Exists(filePath))
            {
                return File.ReadAllBytes(filePath);
            }
            return new byte[0];
        }

        /// <summary>
        /// 复制文本或图片
        /// </summary>
        /// <param name="text"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public int VueCopy(string text, int dataType)
        {
            try
            {
                FrmBase frm = HostObjects.MainView;
                frm?.ExInvokeUi(() =>
                {
                    // Any dataType other than 1 or 2 does nothing, yet the method still returns 1.
                    switch (dataType)
                    {
                        case 1: //text
                            Clipboard.SetText(text);
                            break;
                        case 2: //图片
                            // For type 2, text must be base64 of image bytes; bad base64 or
                            // unreadable image data throws here.
                            byte[] bytes = Convert.FromBase64String(text);
                            using (MemoryStream ms = new MemoryStream(bytes))
                            {
                                Image image = Image.FromStream(ms);
                                Clipboard.SetImage(image);
                            }
                            break;
                    }
                });
                return 1;
            }catch(Exception e)
            {
                NLogHelper.Error("VueCopy Exception" + e);
                return 0;
            }
            
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        /// <returns></returns>
        public string VuePaste()
        {
            try
            {
                // Later checks overwrite earlier ones, so the final precedence is text, then a
                // dropped image file, then a bitmap.
                Dictionary<string, object> data = new Dictionary<string, object>();

                FrmBase frm = HostObjects.MainView;
                frm?.ExInvokeUi(() =>
                {
                    IDataObject iData = Clipboard.GetDataObject();
                    if (iData == null)
                    {
                        NLogHelper.Info("剪贴板无任何数据");
                    }
                    
                    // Add is safe here only because this is the first write; the later steps use
                    // the indexer, since Add on an existing key would throw.
                    if (iData != null && iData.GetDataPresent(DataFormats.Bitmap))
                    {
                        Bitmap bpm = (Bitmap)iData.GetData(DataFormats.Bitmap);
                        using (MemoryStream stream = new MemoryStream())
                        {
                            bpm.Save(stream, ImageFormat.Bmp);
                            byte[] bytes = stream.ToArray();

                            data.Add("type", DataFormats.Bitmap);
                            data.Add("file", Convert.ToBase64String(bytes));//转为base64
                        }
                    }
                    
                    StringCollection filePathName = Clipboard.GetFileDropList();
                    if (filePathName != null && filePathName.Count > 0)
                    {
                        // Only the first dropped file is considered.
                        string filePath = filePathName[0];
                        string extension = Path.GetExtension(filePath);
                        string[] imgs = { ".jpg", ".jpeg", ".png", ".gif" };
                        // The extension match is exact, so ".PNG" or ".JPG" does not count as an
                        // image here.
                        if (imgs.Contains(extension))
                        {
                            byte[] bytes = File.ReadAllBytes(filePath);
                            data["type"] = DataFormats.Bitmap;
                            // The dropped file's raw bytes are sent as-is, though the type still
                            // reads as Bitmap.
                            data["file"] = Convert.ToBase64String(bytes);
                        }
                    }
                    
                    if (iData != null && iData.GetDataPresent(DataFormats.Text))
                    {
                        data["type"] = DataFormats.Text;
                        data["file"] = Clipboard.GetText();
                    }

                    // Reading consumes the clipboard: it is cleared whether or not anything was
                    // found.
                    Clipboard.Clear();
                });

                // With nothing usable on the clipboard, this still returns ok with an empty
                // dictionary.
                DataResult<Dictionary<string, object>> dataResult = DataResult<Dictionary<string, object>>.ok(data);
                return dataResult.toString();
            }
            catch(Exception e)
            {
                // Failures are reported through DataResult.fail with the exception message, not
                // logged.
                return DataResult<string>.fail("剪贴板数据获取失败:" + e.Message).toString();
            }
        }

    }
}
