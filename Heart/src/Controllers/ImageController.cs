/*
 * Accepts one image posted as upImg and writes it under ~/upload/category/, keeping its bare name.
 * It answers in the raw response body: the file name on success, status 400 with a message for a
 * rejected extension, or status 500 with the exception message if the save fails.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Common;
using Services;
using EntityModel;
using System.IO;

namespace Heart.Controllers
{
    public class ImageController : Controller
    {
        //
        // POST: /Image/Upload

        [HttpPost]
        public void Upload(HttpPostedFileBase upImg)
        {
            string filename = Path.GetFileName(upImg.FileName);
            string _savePath = Server.MapPath("~/upload/category/" + filename);
            string val = "{}";
            if (!upImg.IsAllowedExtension())
            {
                HttpContext.Response.StatusCode = 400;
                HttpContext.Response.Write("格式不正确！");
                return;
            }
            try
            {
                upImg.SaveAs(_savePath);
                val = string.Format("{0}", filename);
            }
            catch (Exception ex)
            {
                HttpContext.Response.StatusCode = 500;
                val = ex.Message;
            }
            HttpContext.Response.Write(val);
        }
    }
}
