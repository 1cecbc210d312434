/*
 * Receives images from the editor's image upload and stores them under ~/upload/product/desc/,
 * creating the folder if it is missing. Save checks four things in order: a file object is
 * present, it has data, it fits the size limit, and its content type is a listed image type. Each
 * failure is answered through SendFileUploadResponse with a message. On success the handler
 * returns the public URL of the stored file.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Common;

namespace FCKEditorSimpleNet.Web.MyImageUploadHandler
{
    public class Default : FredCK.FCKeditorV2.ImageUpload.Base
    {
        //单个文件允许最大KB数 1KB = 1024 B

        private const int FILE_MAX = 2024;

        public override void Save()
        {
            if (PostFile != null)
            {
                if (PostFile.ContentLength > 0)
                {
                    if (PostFile.ContentLength <= FILE_MAX * 1024)
                    {
                        // The test compares the content type sent with the upload, not the file's
                        // bytes. The failure message appends the rejected type after the list of
                        // supported formats.
                        if (PostFile.ContentType == "image/pjpeg"
                            || PostFile.ContentType == "image/jpeg"
                            || PostFile.ContentType == "image/gif"
                            || PostFile.ContentType == "image/bmp"
                            || PostFile.ContentType == "image/png"
                            || PostFile.ContentType == "image/x-png"
                            || PostFile.ContentType == "image/jpg")
                        {
                            //生成文件名

                            string _fileName = WebBase.GetFileName() + ".jpg";

                            //保持路径定义

                            string _savePath = Server.MapPath("~/upload/product/desc/");

                            //服务端文件对象

                            DirectoryInfo _dirInfo = new DirectoryInfo(_savePath);

                            //如果保存路径不存在则创建

                            if (!_dirInfo.Exists) { _dirInfo.Create(); }

                            //保存为文件

                            PostFile.SaveAs(_savePath + _fileName);

                            // Whatever the image type, the stored name ends in .jpg; the reply
                            // carries the site-relative path, /upload/product/desc/ followed by
                            // that name.
                            SendFileUploadResponse(true, "/upload/product/desc/" + _fileName, "图片上传成功！");
                        }
                        else
                        {
                            SendFileUploadResponse(false, "", "图片格式不正确！目前支持JPG、GIF、BMP与PNG格式" + PostFile.ContentType);
                        }
                    }
                    else
                    {
                        SendFileUploadResponse(false, "", "图处大小不能超过" + FILE_MAX.ToString() + "KB！");
                    }
                }
                else
                {
                    SendFileUploadResponse(false, "", "未获取图片数据！");
                }
            }
            else
            {
                SendFileUploadResponse(false, "", "未获取图片对象！");
            }

        }
    }
}
