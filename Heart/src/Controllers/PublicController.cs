/*
 * Handles product picture uploads and deletions sent by AJAX. Upload walks every posted file and
 * saves each accepted image under ~/upload/product/ with a generated name. It also writes a
 * thumbnail within the configured album width and height. The response body is the last saved
 * name, or an error text with a status code. Delete removes a file only when its mapped path lies
 * inside ~/upload/product/.
 */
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
        /// <summary>
        /// One Random is shared by all requests, and every use takes a lock on it because Random is
        /// not thread-safe.
        /// </summary>
        private static Random random = new Random();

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

            // Every file field is handled in turn. A later file that fails to save clears the
            // name, while a rejected extension only changes val.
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
                        string baseName;
                        lock (random)
                        {
                            // The name is the time as yyyyMMddHHmmssfff followed by a number from
                            // 1000 to 9998, since the upper bound of Next is exclusive. The
                            // original extension is then added.
                            baseName = DateTime.Now.ToString("yyyyMMddHHmmssfff") + random.Next(1000, 9999);
                        }
                        fileName = baseName + System.IO.Path.GetExtension(albumUpload.FileName);
                        // Month folders named yyyyMM are created if missing under both roots, but
                        // the picture and thumbnail are written directly under upload/product/ and
                        // upload/product/small/.
                        string dayPath = DateTime.Now.ToString("yyyyMM");
                        string _albumDayPath = Server.MapPath("~/upload/product/" + dayPath + "/");
                        string _smallDayPath = Server.MapPath("~/upload/product/small/" + dayPath + "/");
                        if (!System.IO.Directory.Exists(_albumDayPath))
                        {
                            System.IO.Directory.CreateDirectory(_albumDayPath);
                        }
                        if (!System.IO.Directory.Exists(_smallDayPath))
                        {
                            System.IO.Directory.CreateDirectory(_smallDayPath);
                        }
                        albumPath = AppDomain.CurrentDomain.BaseDirectory + "/upload/product/";
                        string smallPath = AppDomain.CurrentDomain.BaseDirectory + "/upload/product/small/";
                        val = "/upload/product/" + fileName;

                        imgurl = fileName;

                        string originalPath = AppDomain.CurrentDomain.BaseDirectory + val;
                        string _smallFilePath = System.IO.Path.Combine(smallPath, fileName);
                        try
                        {
                            albumUpload.SaveAs(System.IO.Path.Combine(albumPath, fileName));
                            // GetSmaller reads the original just saved, so the save must come
                            // first.
                            PublicClass.GetSmaller(originalPath, _smallFilePath,albumWidth,albumHeight);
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
            // An empty imgurl means nothing was saved. The status is 500 when the last save threw
            // and 400 otherwise, and val is the body; it stays NoFile when no posted file passes
            // HasFile.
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
            try
            {
                // The trailing separator keeps a sibling folder such as upload/productX from
                // passing the prefix test.
                string basePath = System.IO.Path.GetFullPath(Server.MapPath("~/upload/product/"));
                if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += System.IO.Path.DirectorySeparatorChar;
                }
                // id is a virtual path that is mapped and normalised, so ".." segments are
                // resolved before the check. A path outside the folder leaves the file in place
                // and returns Fail, and any exception returns Error.
                string fullPath = System.IO.Path.GetFullPath(Server.MapPath(id));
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
