// Replacement for the server side of the FCKeditor (FredCK.FCKeditorV2), which no registry here
// serves: only the upload page base that FCKEditorSimpleNet's MyImageUploadHandler derives from,
// written from that caller.
using System;
using System.Web;

namespace FredCK.FCKeditorV2.ImageUpload
{
    /// <summary>
    /// A page that hands the posted file (form field NewFile) to Save when it is requested.
    /// </summary>
    public abstract class Base : System.Web.UI.Page
    {
        protected HttpPostedFile PostFile { get; private set; }

        public abstract void Save();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PostFile = Request.Files["NewFile"];
            Save();
        }

        /// <summary>
        /// Writes the outcome for the editor's upload dialog: a script that hands it to the page
        /// that posted the file.
        /// </summary>
        protected void SendFileUploadResponse(bool success, string url, string message)
        {
            Response.Clear();
            Response.ContentType = "text/html";
            Response.Write(string.Format(
                "<script type=\"text/javascript\">window.parent.OnUploadCompleted({0}, \"{1}\", \"{2}\");</script>",
                success ? "true" : "false",
                HttpUtility.JavaScriptStringEncode(url),
                HttpUtility.JavaScriptStringEncode(message)));
            Response.End();
        }
    }
}
