/*
 * Helpers for image uploads: checking that a posted file is present, checking that both its
 * leading bytes and its extension name an accepted picture type, and writing a JPEG thumbnail of a
 * picture already on disk. HasFile is the cheap presence test, and IsAllowedExtension reads the
 * whole upload into memory to inspect it.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;


namespace Common
{
    public static class PublicClass
    {

        /// <summary>
        /// 文件验证
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool HasFile(this HttpPostedFileBase file)
        {
            return file != null && file.ContentLength > 0;
        }

        /// <summary>
        /// 文件格式验证
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool IsAllowedExtension(this HttpPostedFileBase file)
        {
            // Reads the whole upload into a buffer, then builds a key from the first two bytes
            // written as decimal numbers one after the other; bytes 7 and 12 give "712".
            int fileLen = file.ContentLength;
            byte[] imgArray = new byte[fileLen];
            file.InputStream.Read(imgArray, 0, fileLen);

            MemoryStream ms = new MemoryStream(imgArray);
            BinaryReader br = new BinaryReader(ms);
            string fileclass = "";
            try
            {
                fileclass = br.ReadByte().ToString();
                byte buffer = br.ReadByte();
                fileclass += buffer.ToString();
            }
            catch
            {
            }

            br.Close();
            ms.Close();
            string extension = Path.GetExtension(file.FileName).ToLower();
            // Both tests must pass: a listed key with an unlisted extension, or the reverse,
            // returns false. A one-byte or empty file leaves a short key that matches none of the
            // listed ones.
            if ((fileclass == "255216" || fileclass == "7173" || fileclass == "6677" || fileclass == "13780")
                && (extension == ".jpg" || extension == ".jpeg" || extension == ".gif" || extension == ".bmp" || extension == ".png"))
                return true;
            return false;

        }



        public static void GetSmaller(string pPath, string pSavedPath, int pWidth, int pHeight)
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(pPath))
            {
                // GetThumbnailImage requires this delegate; ThumbnailCallback returns false, so it
                // never asks to abort.
                System.Drawing.Image.GetThumbnailImageAbort dummyCallBack = new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);
                using (System.Drawing.Image thumbnailImage = image.GetThumbnailImage(pWidth, pHeight, dummyCallBack, System.IntPtr.Zero))
                {
                    // Saved as JPEG whatever extension pSavedPath has, scaled to exactly pWidth by
                    // pHeight.
                    thumbnailImage.Save(pSavedPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            }
        }
        public static bool ThumbnailCallback()
        {
            return false;
        }
    }
}
