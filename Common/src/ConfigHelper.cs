/*
 * Reads the admin paging size, the thumbnail dimensions and the encryption key from appSettings.
 * Each call re-reads the setting, and the thumbnail sizes fall back to fixed defaults when the
 * setting can't be read.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;

namespace Common
{
    public class ConfigHelper
    {
        /// <summary>
        /// 获取admin后台分页数量
        /// </summary>
        /// <returns></returns>
        public static int PageSize()
        {
            // Convert.ToInt32 turns a missing key (null) into 0, while a non-numeric value throws
            // FormatException.
            return Convert.ToInt32(ConfigurationManager.AppSettings["PageSize"]);
        }

        /// <summary>
        /// 缩略图大小-宽度
        /// </summary>
        /// <returns></returns>
        public static int AlbumWidth()
        {
            try
            {
                return int.Parse(ConfigurationManager.AppSettings["AlbumWidth"]);
            }
            catch (Exception)
            {
                // Reached when the key is missing (int.Parse throws on null) or is not an integer.
                return 175;
            }
        }

        /// <summary>
        /// 缩略图大小-高度
        /// </summary>
        /// <returns></returns>
        public static int AlbumHeight()
        {
            try
            {
                return int.Parse(ConfigurationManager.AppSettings["AlbumHeight"]);
            }
            catch (Exception)
            {
                return 228;
            }
        }

        /// <summary>
        /// 获取加解密Key
        /// </summary>
        /// <returns></returns>
        public static string GetPwdKey()
        {
            // Null when the key is absent; HttpSecurity needs a key of at least 8 characters.
            return ConfigurationManager.AppSettings["PwdKey"];
        }
    }
}
