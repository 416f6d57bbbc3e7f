/*
 * Collects helpers for the helpdesk web pages: feature switches read from tool.xml, working-day
 * counting, HTML image rewriting, template-based HTML fragments, a login check, logging, date
 * display, role checks and an in-memory join of two DataTables. Several methods read the current
 * HttpContext, so they work only inside a web request. GetWorkDate loads special days once and
 * hands that table to isWorkDay for each day checked. GetHtmlImageUrlList downloads images through
 * GetResponseStream, and ProcessTable fills each row's template using GetProcess. The two shorter
 * Join overloads wrap their key columns into arrays for the array version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;

namespace Helpdesk.BLL
{
    /// <summary>
    /// 客户系统的一些模板
    /// </summary>
    public class HelpdeskHelper
    {
        #region 其他方法
        /// <summary>
        /// 获得是否允许删除
        /// </summary>
        public static bool canDeleteTicket()
        {
            String filepath = "~/app_data/tool.xml";
            DataTable dt = Helper.ReadConfigXml(filepath);
            // Only the exact value 0 turns deletion off; any other value, including an empty one,
            // allows it.
            string isdel = Helper.ReadConfigValue(dt, "enableUserDeleteTicket").ToString();

            if (isdel == "0")
            {
                return false;
            }
            return true;
            
        }
        /// <summary>
        /// 是否允许在线管理文件(tool.xml的enableWebMgrFile为1)
        /// </summary>
        public static bool EnableWebMgrFile()
        {
            // Only the exact value 1 enables this; anything else, including an empty value,
            // disables it.
            return Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/tool.xml"), "enableWebMgrFile").ToString() == "1";
        }
        /// <summary>
        /// 是否允许在线管理数据库(tool.xml的enableWebMgrDatabase为1)
        /// </summary>
        public static bool EnableWebMgrDatabase()
        {
            // As with file management, only the exact value 1 enables it.
            return Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/tool.xml"), "enableWebMgrDatabase").ToString() == "1";
        }
        /// <summary>
        /// Counts working days from dt1 up to dt2, with dt2's own day excluded. Only whole days
        /// count because the span is truncated: dt1 at midnight on a Monday and dt2 at noon the
        /// next Monday give 7 days to check, Monday to Sunday, which is 5 working days if no
        /// special days apply.
        /// </summary>
        public static int GetWorkDate(DateTime dt1, DateTime dt2)
        {
            // Special-day rows are loaded for every year from dt1's year to dt2's, so each day
            // checked can find its override in one in-memory table.
            string sql = @" select * from helpdesk_sday where" + @"   YEAR(sdate)>=" + dt1.Year + " and YEAR(sdate)<=" + dt2.Year;
            DataTable dtall = DBHelper.Instance.ExeDataSet(sql).Tables[0];

            // An empty or reversed range yields 0.
            if (dt1 >= dt2)
            {
                return 0;
            }

            TimeSpan ts = dt2 - dt1;


            int daycount = (int)ts.TotalDays;

            DateTime currentdate = dt1;
            int totalworkdaycount = 0;

            for (int i = 0; i < daycount; i++)
            {
                //取得日期
                currentdate = dt1.AddDays(i);
                // Each day checked is dt1 plus i days, so dt1's time of day is kept; isWorkDay
                // uses only the date part for its lookup.
                bool isworkday = isWorkDay(currentdate, dtall);

                if (isworkday)
                { totalworkdaycount++; }

            }

            return totalworkdaycount;
        }

        /// <summary>
        /// 判断是否工作日
        /// </summary>
        public static bool isWorkDay(DateTime dt, DataTable table)
        {
            bool result = false;
            DataView dv = table.DefaultView;
            // Setting RowFilter on the table's DefaultView replaces any earlier filter on that
            // shared view, including the one from the previous call. The #date# literal is
            // midnight, so only sdate values stored without a time part match.
            dv.RowFilter = " sdate=#" + dt.ToString("yyyy-MM-dd") + "#";

            // A special-day row overrides the weekday rule: isworkday 1 makes the day a working
            // day, and any other value makes it a day off, even on a weekend.
            if (dv.Count > 0)
            {
                result = (dv[0]["isworkday"].ToString() == "1" ? true : false);
                return result;
            }

            // With no special-day row, Saturday and Sunday are days off and every other day is a
            // working day.
            if (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 得到列名
        /// </summary>
        public static DataSet GetTableColumn(string table)
        {
            // Reads column names from SQL Server's sys.columns for the object with this name.
            // Quotes in the name are doubled by SqlEscape.
            string sql = @" SELECT c.name FROM sys.columns c   WHERE    OBJECT_NAME(c.object_id) ='" + SqlEscape(table) + "'";

            return DBHelper.Instance.ExeDataSet(sql);
        }
        /// <summary>
        /// 处理图片字符串
        /// </summary>
        public static string GetHtmlImageUrlList(string sHtmlText, bool autoupload)
        {
            // With autoupload off, the HTML comes back unchanged.
            if (!autoupload)
            {
                return sHtmlText;
            }

            // The pattern ignores case and captures the src value of each img tag, quoted or not,
            // into the imgUrl group.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            string htmlstr = sHtmlText;
            string  fileName = "";
            string sVirtualPath = "";

            System.DateTime now = DateTime.Now;
            string name = now.ToString("yyyyMMddHHmss");


            System.Text.RegularExpressions.MatchCollection matches = regex.Matches(sHtmlText);

            string imgurl = "";
            int index = 0;

            // The array is sized to the match count. Slots for skipped URLs stay null and are
            // passed over below.
            string[] sUrlList = new String[matches.Count];

            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                imgurl = match.Groups["imgUrl"].Value;
                if (imgurl != "" && imgurl.StartsWith("http://"))
                {
                    sUrlList[index++] = imgurl;
                }
            }
            // Files go to a folder per year and month under ../uploads, created on demand. MapPath
            // resolves this relative path against the current request's path.
            sVirtualPath = "../uploads/" + DateTime.Now.Year + "_" + DateTime.Now.Month + "/";

            if (!System.IO.Directory.Exists(System.Web.HttpContext.Current.Server.MapPath(sVirtualPath)))
            {

                System.IO.Directory.CreateDirectory(System.Web.HttpContext.Current.Server.MapPath(sVirtualPath));
            }
            

            int uploadcount = 0;
            foreach (string sUrl in sUrlList)
            {
                if (!string.IsNullOrEmpty(sUrl))
                {
                    try
                    {

                        // Each file name is the request timestamp plus a running counter, so
                        // several images in one call get distinct names.
                        fileName = name + uploadcount + ".jpg";

                        using (System.IO.Stream st = GetResponseStream(sUrl))
                        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(st))
                        {
                            // A failed download or an image that cannot be decoded throws into the
                            // empty catch, so that URL stays as it was in the HTML.
                            bitmap.Save(System.Web.HttpContext.Current.Server.MapPath(sVirtualPath + fileName));
                        }
                        // Replace swaps every occurrence of the URL in the HTML, not only the img
                        // src. If a URL is listed twice, all its occurrences are replaced on the
                        // first pass, and the second download finds nothing left to replace.
                        htmlstr = htmlstr.Replace(sUrl, sVirtualPath+  fileName);
                    }
                    catch
                    {
                    }
                    // The counter advances even after a failure, so file numbers follow each URL's
                    // position among the collected ones.
                    uploadcount++;
                }
            }
            return htmlstr;

        }
        public static System.IO.Stream GetResponseStream(string url)
        {
            System.IO.Stream result = null;
            // GetResponse throws WebException for failed requests and error status codes. The cast
            // to HttpWebResponse holds for http URLs, which are the only ones GetHtmlImageUrlList
            // passes.
            System.Net.WebRequest request = System.Net.WebRequest.Create(url);
            request.UseDefaultCredentials = false;

            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
            // GetHtmlImageUrlList disposes the returned stream through its using block.
            result = response.GetResponseStream();
            return result;
        }
        /// <summary>
        /// 处理数据表
        /// </summary>
        public static string ProcessTable(DataTable dt)
        {

            string result = "";
            string templateStr;
            // Each row appends one copy of table1.txt, with $Value$ replaced by the Value column
            // and $Process$ by the progress markup for the Process column. An empty table gives an
            // empty string.
            foreach (DataRow dr in dt.Rows)
            {
                // The template is read from disk again for every row.
                templateStr = System.IO.File.ReadAllText(System.Web.HttpContext.Current.Server.MapPath("../template/table1.txt"));
                templateStr = templateStr.Replace("$Value$", dr["Value"].ToString());
                templateStr = templateStr.Replace("$Process$", GetProcess(dr["Process"].ToString()));

                result += templateStr;
            }

            return result;
        }
        /// <summary>
        /// 得到进度条
        /// </summary>
        public static string GetProcess(string per)
        {
            string process = "";
            // An empty percentage is treated as 0.
            if (per == "")
            {
                per = "0";

            }
            // The value picks the file name directly: 45 reads ../template/p45.txt, and a value
            // with no matching file throws.
            process = System.IO.File.ReadAllText(System.Web.HttpContext.Current.Server.MapPath("../template/p" + per + ".txt"));
            return process;

        }
        /// <summary>
        /// 检查是否登录了
        /// </summary>
        public static void CheckLogin()
        {
            // Any user id of zero or less counts as not logged in. Response.Redirect called with
            // only a URL also ends the current response.
            if (UserHelper.GetUserId <= 0)
            {
                System.Web.HttpContext.Current.Response.Redirect(AppHelper.GetAppPath() + "login.aspx");
            }
        }
        /// <summary>
        /// 得到全路径
        /// </summary>
        public static string GetFullUrl(string url)
        {
            if (System.Web.HttpContext.Current.Request.Url.IsDefaultPort)
            {
                return System.Web.HttpContext.Current.Request.Url.Scheme + "://" + System.Web.HttpContext.Current.Request.Url.Host + AppHelper.GetAppPath() + url;
            }
            else
            {
                return System.Web.HttpContext.Current.Request.Url.Scheme + "://" + System.Web.HttpContext.Current.Request.Url.Host + ":" + System.Web.HttpContext.Current.Request.Url.Port + AppHelper.GetAppPath() + url;
            }
        }
        /// <summary>
        /// 插入日志
        /// </summary>
        public static void InsertLog(string types, string title, string contents)
        {
            // Values go in as N-prefixed Unicode literals, and each passes through SqlEscape so
            // embedded quotes are doubled.
            string sql = " insert into helpdesk_logs (types,title,contents)values(N'"
                + SqlEscape(types) + "',N'" + SqlEscape(title) + "',N'" + SqlEscape(contents) + "' )";
            DBHelper.Instance.ExeNonquery(sql);
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Null becomes an empty string, and it's becomes it''s.
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// 判断日期是否在两天之内
        /// </summary>
        public static bool IsNew(object i)
        {
            // A null argument throws on ToString, and text that DateTime.Parse cannot read throws
            // FormatException.
            string t = i.ToString();
            // True when the date is no more than 48 hours before now; future dates also count as
            // new.
            if ((DateTime.Now.AddDays(-2) <= DateTime.Parse(t)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 日期格式化
        /// </summary>
        public static string FormatDate(object dt)
        {
            string d;
            try
            {
                // A null argument and unparseable text both end in the catch and give an empty
                // string.
                d= DateTime.Parse(dt.ToString()).ToString("yyyy-MM-dd HH:mm");
            }
            catch
            {
                return "";
            }
            return d;
        }
        #endregion

        #region 角色判定
        /// <summary>
        /// 判定是否有权限
        /// </summary>
        public static bool IsPowerUser
        {
            get
            {
                // Power users are exactly those who pass IsSupport.
                return IsSupport;
            }
        }
        /// <summary>
        /// 判定是否有权限
        /// </summary>
        public static bool IsAudit
        {
            get
            {
                bool result = false;
                // Each role string in HelpdeskConst contains every role of the stricter string
                // before it, so Audit's list is the widest and Admin's the narrowest.
                if (UserHelper.IsInAnyRoles(HelpdeskConst.Audit))
                {
                    result = true;
                }
                return result;
            }
        }
        /// <summary>
        /// 判定是否有权限
        /// </summary>
        public static bool IsSupport
        {
            get
            {
                bool result = false;
                if (UserHelper.IsInAnyRoles(HelpdeskConst.Supporter))
                {
                    result = true;
                }
                return result;
            }
        }
        /// <summary>
        /// 判定是否有权限
        /// </summary>
        public static bool IsSuper
        {
            get
            {
                bool result = false;
                if (UserHelper.IsInAnyRoles(HelpdeskConst.Supervisor))
                {
                    result = true;
                }
                return result;
            }
        }
        /// <summary>
        /// 判定是否有权限
        /// </summary>
        public static bool IsMgr
        {
            get
            {
                bool result = false;
                if (UserHelper.IsInAnyRoles(HelpdeskConst.Manage))
                {
                    result = true;
                }
                return result;
            }
        }
        /// <summary>
        /// 判定是否有权限
        /// </summary>
        public static bool IsAdmin
        {
            get
            {
                bool result = false;
                if (UserHelper.IsInAnyRoles(HelpdeskConst.Admin))
                {
                    result = true;
                }
                return result;
            }
        }

        #endregion

        #region 两个数据表的结合
        /// <summary>
        /// 以DataSet方式实现两个数据表的Join结果
        /// </summary>
        /// <param name="First">第一个要join的数据表</param>
        /// <param name="Second">第二个要join的数据表</param>
        /// <param name="FJC">第一表的关联列</param>
        /// <param name="SJC">第二表的关联列</param>
        public static DataTable Join(DataTable First, DataTable Second, DataColumn[] FJC, DataColumn[] SJC)
        {
            //创建返回的数据表
            DataTable Table = new DataTable("Join");
            //DataSet数据集，用于处理数据表关系
            using (DataSet ds = new DataSet())
            {
                // Copies are added so the relation can be built without changing the caller's
                // tables or moving them into this DataSet. Key columns are then looked up by name
                // in these copies.
                ds.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });

                DataColumn[] parentcolumns = new DataColumn[FJC.Length];

                for (int i = 0; i < parentcolumns.Length; i++)
                {
                    parentcolumns[i] = ds.Tables[0].Columns[FJC[i].ColumnName];
                }

                DataColumn[] childcolumns = new DataColumn[SJC.Length];
                for (int i = 0; i < childcolumns.Length; i++)
                {
                    childcolumns[i] = ds.Tables[1].Columns[SJC[i].ColumnName];
                }


                // createConstraints is false, so parent key values need not be unique and child
                // rows without a parent are allowed.
                DataRelation r = new DataRelation(string.Empty, parentcolumns, childcolumns, false);//创建一个表关系


                ds.Relations.Add(r);//添加一个表关系

                for (int i = 0; i < First.Columns.Count; i++)
                {
                    Table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }
                for (int i = 0; i < Second.Columns.Count; i++)
                {
                    // A clashing name from the second table gets _Second appended: if both tables
                    // have id, the result has id and id_Second. Add throws if the suffixed name is
                    // also taken.
                    if (!Table.Columns.Contains(Second.Columns[i].ColumnName))
                    {
                        Table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
                    }
                    else
                    {
                        Table.Columns.Add(Second.Columns[i].ColumnName + "_Second", Second.Columns[i].DataType);
                    }
                }
                //载入关联的行
                Table.BeginLoadData();
                foreach (DataRow parentRow in ds.Tables[0].Rows)
                {
                    // Only parent rows with matching child rows produce output, one row per match,
                    // so unmatched rows on either side are dropped, as in an inner join.
                    DataRow[] childRows = parentRow.GetChildRows(r);
                    if (childRows != null && childRows.Length > 0)
                    {
                        object[] parentArr = parentRow.ItemArray;
                        foreach (DataRow childRow in childRows)
                        {
                            object[] childArr = childRow.ItemArray;
                            // Values are laid out with First's columns followed by Second's,
                            // matching the column order built above.
                            object[] joinArr = new object[parentArr.Length + childArr.Length];
                            Array.Copy(parentArr, 0, joinArr, 0, parentArr.Length);
                            Array.Copy(childArr, 0, joinArr, parentArr.Length, childArr.Length);
                            // LoadDataRow with true adds each row in the Unchanged state.
                            Table.LoadDataRow(joinArr, true);
                        }
                    }
                }
                Table.EndLoadData();
            }
            //销毁DataSet数据集
            return Table;
        }
        /// <summary>
        /// 两个DataTable的Join
        /// </summary>
        /// <param name="First">第一个DataTable</param>
        /// <param name="Second">第二个DataTable</param>
        /// <param name="FJC">第一个DataTable的关联列</param>
        /// <param name="SJC">第二个DataTable的关联列</param>
        public static DataTable Join(DataTable First, DataTable Second, DataColumn FJC, DataColumn SJC)
        {
            //---------------Set up the DataColumns-------------------
            DataColumn[] keyColumn1 = new DataColumn[1];
            // The array overload uses only the column names, so these columns may come from any
            // table that has those names.
            keyColumn1[0] = FJC;
            DataColumn[] keyColumn2 = new DataColumn[1];
            keyColumn2[0] = SJC;

            return HelpdeskHelper.Join(First, Second, keyColumn1, keyColumn2);
        }

        public static DataTable Join(DataTable First, DataTable Second, string FJC, string SJC)
        {
            //---------------Set up the DataColumns-------------------
            DataColumn[] keyColumn1 = new DataColumn[1];
            // A name missing from its table gives null here, which makes the array overload throw
            // when it reads ColumnName.
            keyColumn1[0] = First.Columns[FJC];
            DataColumn[] keyColumn2 = new DataColumn[1];
            keyColumn2[0] = Second.Columns[SJC];

            return HelpdeskHelper.Join(First, Second, keyColumn1, keyColumn2);
        } 
        #endregion
    }
}
