using System;
using System.Web;
using System.Web.Mvc;
using Common;

namespace Heart.Controllers
{
    public class PublicController : Controller
    {
        public int albumHeight = ConfigHelper.AlbumHeight();
        public int albumWidth = ConfigHelper.AlbumWidth();
        private static Random ran = new Random();

        /// <summary>
        /// 产品图片AJAX上传
        /// </summary>
        [HttpPost, ActionName("Upload")]
        public ActionResult Index()
        {  
            #region  [附件 /产品图片上传]

            string albumPath = "";
            string fileName = "";
            string val = "NoFile";
            string imgurl = "";

            foreach (string upload in Request.Files)
            {

                HttpPostedFileBase albumUpload = Request.Files[upload];

                if (!PublicClass.HasFile(albumUpload))
                {
                }
                else
                {
                    if (PublicClass.IsAllowedExtension(albumUpload))
                    {
                        string file_name;
                        lock (ran)
                        {
                            file_name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + ran.Next(1000, 9999);
                        }
                        fileName = file_name + System.IO.Path.GetExtension(albumUpload.FileName);
                        string dayPath = DateTime.Now.ToString("yyyyMM");
                        string _filereumbnails = Server.MapPath("~/upload/product/" + dayPath + "/");
                        string __savePath = Server.MapPath("~/upload/product/small/" + dayPath + "/");
                        if (!System.IO.Directory.Exists(_filereumbnails))
                        {
                            System.IO.Directory.CreateDirectory(_filereumbnails);
                        }
                        if (!System.IO.Directory.Exists(__savePath))
                        {
                            System.IO.Directory.CreateDirectory(__savePath);
                        }
                        albumPath = AppDomain.CurrentDomain.BaseDirectory + "/upload/product/";
                        string albumUrl = AppDomain.CurrentDomain.BaseDirectory + "/upload/product/small/";
                        val = "/upload/product/" + fileName;

                        imgurl = fileName;

                        string originalPath = AppDomain.CurrentDomain.BaseDirectory + val;
                        string _filereumbnails2 = System.IO.Path.Combine(albumUrl, fileName);
                        try
                        {
                            albumUpload.SaveAs(System.IO.Path.Combine(albumPath, fileName));
                            PublicClass.GetSmaller(originalPath, _filereumbnails2,albumWidth,albumHeight);
                        }
                        catch (Exception ex)
                        {
                            val = "Error";
                            imgurl = "";
                        }
                    }
                    else
                    {
                        val = "格式不正确！";
                    }
                }
            }
            if (imgurl == "")
            {
                Response.StatusCode = val == "Error" ? 500 : 400;
                return Content(val, "text/html");
            }
            return Content(imgurl, "text/html");

            #endregion

        }

        /// <summary>
        /// 产品图片AJAX删除
        /// </summary>
        public ActionResult Delete(string id)
        {
            string val = "Fail";
            string path = id;
            try
            {
                string basePath = System.IO.Path.GetFullPath(Server.MapPath("~/upload/product/"));
                if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += System.IO.Path.DirectorySeparatorChar;
                }
                string fullPath = System.IO.Path.GetFullPath(Server.MapPath(path));
                if (fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                {
                    System.IO.File.Delete(fullPath);
                    val = "Success";
                }
            }
            catch (Exception ex)
            {
                val = "Error";
            }
            return Content(val, "text/html");
        }
    }
}
