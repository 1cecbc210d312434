/*
 * Static helpers for ASP.NET pages: typed readers for the current request's form and query-string
 * values that fall back to a default instead of throwing, an appSettings lookup, a timestamp-based
 * file name generator, HTML escaping, and password encryption that goes through HttpSecurity with
 * the configured key. Every reader uses HttpContext.Current, so it only works on a thread that is
 * serving a request. The two static fields are shared by all callers for the life of the
 * application domain.
 */
using System;
using System.Web;

namespace Common
{
    public class WebBase
    {
        public WebBase()
        {}

        /// <summary>
        /// Captured once when the type initializes, so later calls don't re-read configuration;
        /// Encode and Decode both use it.
        /// </summary>
        private static string pwdKey = ConfigHelper.GetPwdKey();
        /// <summary>
        /// One shared Random, so names generated in quick succession don't start from the same
        /// seed; GetFileName locks it because Random is not thread-safe.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// 获取表单传递的整型数据3
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static int GetFormInt(string valueName, int defaultValue)
        {
            int valueTemp = 0;
            // A missing field and one that Convert.ToInt32 rejects (empty, non-numeric or outside
            // the Int32 range) both yield defaultValue; for example, "12" gives 12 and "abc" gives
            // the default.
            if (HttpContext.Current.Request.Form[valueName] != null)
            {
                try
                {
                    valueTemp = Convert.ToInt32(HttpContext.Current.Request.Form[valueName]);
                }
                catch
                {
                    valueTemp = defaultValue;
                }
            }
            else
            {
                valueTemp = defaultValue;
            }
            return valueTemp;
        }

        /// <summary>
        /// 获取表单传递的整型数据2
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <returns></returns>
        public static int GetFormInt(string valueName)
        {
            // Works like the overload above, with 0 as the default.
            int valueTemp = 0;
            if (HttpContext.Current.Request.Form[valueName] != null)
            {
                try
                {
                    valueTemp = Convert.ToInt32(HttpContext.Current.Request.Form[valueName]);
                }
                catch
                {
                    valueTemp = 0;
                }
            }
            return valueTemp;
        }

        /// <summary>
        /// 获取表单传递的decimal数据
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <returns></returns>
        public static decimal GetFormDecimal(string valueName)
        {
            decimal valueTemp = 0;
            if (HttpContext.Current.Request.Form[valueName] != null)
            {
                try
                {
                    // Parsed with the current thread culture, so the decimal separator follows the
                    // server's culture settings; unparsable text yields 0.
                    valueTemp = Convert.ToDecimal(HttpContext.Current.Request.Form[valueName]);
                }
                catch
                {
                    valueTemp = 0;
                }
            }
            return valueTemp;
        }
        /// <summary>
        /// 获取表单传递的日期数据
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <returns></returns>
        public static DateTime GetFormDateTime(string valueName)
        {
            // A missing or unparsable date falls back to the current local time rather than a
            // sentinel, so callers cannot tell a default from a real value.
            DateTime valueTemp = DateTime.Now;
            if (HttpContext.Current.Request.Form[valueName] != null)
            {
                try
                {
                    valueTemp = Convert.ToDateTime(HttpContext.Current.Request.Form[valueName]);
                }
                catch
                {
                    valueTemp = DateTime.Now;
                }
            }
            return valueTemp;
        }

        /// <summary>
        /// 获取表单传递的字符串数据 
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static string GetForm(string valueName, string defaultValue)
        {
            // Returns the raw submitted text without trimming or encoding; an empty field returns
            // "" rather than defaultValue, since only a missing key is null.
            return HttpContext.Current.Request.Form[valueName] != null ? HttpContext.Current.Request.Form[valueName] : defaultValue;
        }

        /// <summary>
        /// 获取表单传递的字符串数据
        /// </summary>
        /// <param name="valueName">数据名称</param>
        /// <returns></returns>
        public static string GetForm(string valueName)
        {
            return HttpContext.Current.Request.Form[valueName] != null ? HttpContext.Current.Request.Form[valueName] : "";
        }

        /// <summary>
        /// 获取地址传递的查询参数2
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static int GetQueryInt(string valueName, int defaultValue)
        {
            int valueTemp = 0;
            // Mirrors GetFormInt but reads the URL query string; a missing or invalid value gives
            // defaultValue.
            if (HttpContext.Current.Request.QueryString[valueName] != null)
            {
                try
                {
                    valueTemp = Convert.ToInt32(HttpContext.Current.Request.QueryString[valueName]);
                }
                catch
                {
                    valueTemp = defaultValue;
                }
            }
            else
            {
                valueTemp = defaultValue;
            }
            return valueTemp;
        }

        /// <summary>
        /// 获取地址传递的查询参数1
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <returns></returns>
        public static int GetQueryInt(string valueName)
        {
            int valueTemp = 0;
            if (HttpContext.Current.Request.QueryString[valueName] != null)
            {
                try
                {
                    valueTemp = Convert.ToInt32(HttpContext.Current.Request.QueryString[valueName]);
                }
                catch
                {
                    valueTemp = 0;
                }
            }
            return valueTemp;
        }

        /// <summary>
        /// 获取地址传递的查询参数2
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static string GetQuery(string valueName, string defaultValue)
        {
            return HttpContext.Current.Request.QueryString[valueName] != null ? HttpContext.Current.Request.QueryString[valueName] : defaultValue;
        }

        /// <summary>
        /// 获取地址传递的查询参数1
        /// </summary>
        /// <param name="valueName">参数名称</param>
        /// <returns></returns>
        public static string GetQuery(string valueName)
        {
            // Returns "" for a missing parameter, so callers need no null check.
            return HttpContext.Current.Request.QueryString[valueName] != null ? HttpContext.Current.Request.QueryString[valueName] : "";
        }

        /// <summary>
        /// 获取WEB.CONFIG中指定KEY的值
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public static string GetSetConfigValueStr(string paramName)
        {
            // Throws NullReferenceException when the key is absent, because ToString is called on
            // the null setting.
            return System.Configuration.ConfigurationManager.AppSettings[paramName].ToString();
        }

        /// <summary>
        /// 根据时间获取一个文件名
        /// </summary>
        /// <returns>文件名</returns>
        public static string GetFileName()
        {
            lock (random)
            {
                // Joins the year, then the zero-padded month, day, hour, minute and second (14
                // digits), with an unpadded random number from 1 to 9998, since the upper bound of
                // Next is exclusive; the result is 15 to 18 digits long.
                return System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString().PadLeft(2, '0') + System.DateTime.Now.Day.ToString().PadLeft(2, '0') + System.DateTime.Now.Hour.ToString().PadLeft(2, '0') + System.DateTime.Now.Minute.ToString().PadLeft(2, '0') + System.DateTime.Now.Second.ToString().PadLeft(2, '0') + random.Next(1, 9999).ToString();
            }
        }


        /// <summary>
        ///  替换文章中的HTML标签
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RepleaseContentStr(string str)
        {
            string temp = str;
            // Escapes <, > and double quotes so the text displays literally; for example,
            // <b>"x"</b> becomes &lt;b&gt;&quot;x&quot;&lt;/b&gt;. A null str throws.
            temp = temp.Replace("<", "&lt;");
            temp = temp.Replace(">", "&gt;");
            temp = temp.Replace("\"", "&quot;");
            return temp;
        }


        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string Encode(string pwd)
        {
            // Encrypts with the key cached in pwdKey, producing hex text that Decode below
            // reverses.
            return HttpSecurity.Encode(pwd, pwdKey);
        }


        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string Decode(string pwd)
        {
            // Reverses Encode; the input must be hex text produced with the same PwdKey.
            return HttpSecurity.Decode(pwd, pwdKey);
        }
    }
}
