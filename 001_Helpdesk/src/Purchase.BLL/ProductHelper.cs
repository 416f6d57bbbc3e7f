/*
 * Static data access for the purchase module: products, requests with their detail lines, audit
 * state, and store-in and store-out records, with each method building one SQL statement and
 * running it through DBHelper.Instance. A request is a header row in purchase_session_lists, whose
 * new id AddSessionList returns. That id then keys its rows in purchase_sessiondetails and
 * purchase_storeindetails. Header status columns hold the integer values of ProcessStatus,
 * AuditStatus and ApplyingStatus, which the list and audit queries filter on. Product writes call
 * Helper.Refresh afterwards, and reads return DataTable or DataSet results.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Purchase.BLL
{
    /// <summary>
    /// 产品信息维护，申领，入库
    /// </summary>
    public class ProductHelper
    {
        /// <summary>
        /// 添加新产品（管理员）
        /// </summary>
        /// <param name="catid"></param>
        /// <param name="productname"></param>
        /// <param name="piece"></param>
        /// <param name="price"></param>
        /// <param name="orderid"></param>
        public static void AddProducts(int catid, string productname, string piece, string price, int orderid, string spec, int storein, string note)
        {
            // Values go in as SqlParameter objects, so a product name containing quotes needs no
            // escaping; piece and price are passed as strings.
            SqlParameter[] prams = {   new SqlParameter("@catid",catid),
                                       new SqlParameter("@productname",productname),
                                       new SqlParameter("@piece",piece),
                                       new SqlParameter("@price",price),
                                       new SqlParameter("@orderid",orderid),
                                       new SqlParameter("@spec",spec),
                                       new SqlParameter("@storein",storein),
                                       new SqlParameter("@note",note)
                                   };
            // The column list and the values line up one to one with the parameters above, with
            // storein and note last.
            string sql = @" insert into purchase_products(catid,productname,piece,price,orderid,spec,storein,note)values(@catid,@productname,@piece,@price,@orderid,@spec,@storein,@note) ";
            DBHelper.Instance.ExeNonquery(sql, prams);
            // This call runs after the insert has finished; the session and store methods in this
            // class make no such call.
            Helper.Refresh("products_");
        }

        /// <summary>
        /// 修改已有产品（管理员）
        /// </summary>
        /// <param name="catid"></param>
        /// <param name="productname"></param>
        /// <param name="piece"></param>
        /// <param name="price"></param>
        /// <param name="orderid"></param>
        public static void UpdateProducts(int catid, string productname, string piece, string price, int orderid, string spec, string note, int storein, int id)
        {
            // The argument order differs from AddProducts: note comes before storein, and id, the
            // row to change, is last, so positional callers must follow this order.
            SqlParameter[] prams = {   new SqlParameter("@catid",catid),
                                       new SqlParameter("@productname",productname),
                                       new SqlParameter("@piece",piece),
                                       new SqlParameter("@price",price),
                                       new SqlParameter("@orderid",orderid),
                                       new SqlParameter("@spec",spec),
                                       new SqlParameter("@storein",storein),
                                       new SqlParameter("@note",note),
                                       new SqlParameter("@id",id)
                                   };

            // Every editable column is overwritten, so a caller changing one field must pass the
            // current values of all the others; an id with no row updates nothing.
            string sql = @" update purchase_products set catid=@catid,productname=@productname,
piece=@piece,price=@price, orderid=@orderid ,spec=@spec,storein=@storein, note=@note where id=@id  ";
            DBHelper.Instance.ExeNonquery(sql, prams);
            Helper.Refresh("products_");
        }

        /// <summary>
        /// 根据产品ID读取产品信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataTable GetProductById(int id)
        {
            // The inner join drops a product whose catid has no row in purchase_categories, so
            // such an id yields an empty table; the category orderid is aliased to catorderid so
            // it does not clash with the product's own orderid column.
            string sql = "  select purchase_products.*,[types],catname,purchase_categories.orderid as catorderid from purchase_products inner join  purchase_categories on purchase_products.catid=purchase_categories.id where purchase_products.id=" + id;
            return DBHelper.Instance.ExeDataSet(sql).Tables[0];
        }


        /// <summary>
        /// 读取所有的产品记录
        /// </summary>
        /// <returns></returns>
        public static DataTable GetProducts()
        {
            // Uses the same join and extra columns as GetProductById, ordered by descending id.
            string sql = "  select purchase_products.*,[types],catname,purchase_categories.orderid as catorderid from purchase_products inner join  purchase_categories on purchase_products.catid=purchase_categories.id  order by id desc ";
            return DBHelper.Instance.ExeDataSet(sql).Tables[0];
        }


        /// <summary>
        /// 根据某个类别ID读取产品记录
        /// </summary>
        /// <param name="catid"></param>
        /// <returns></returns>
        public static DataTable GetProductsByCatid(int catid)
        {
            // Filters on purchase_categories.id, which the join makes equal to the product's
            // catid; a catid with no category or no products gives an empty table.
            string sql = "  select purchase_products.*,[types],catname,purchase_categories.orderid as catorderid from purchase_products inner join  purchase_categories on purchase_products.catid=purchase_categories.id  where purchase_categories.id=" + catid + " order by id desc ";
            return DBHelper.Instance.ExeDataSet(sql).Tables[0];
        }

        /// <summary>
        /// 添加新的申领记录（用户）
        /// </summary>
        /// <param name="appusername">申领人</param>
        /// <param name="appdept">部门</param>
        /// <param name="apptel">电话</param>
        /// <param name="appemail">邮件</param>
        /// <param name="useritname">使用人</param>
        /// <param name="useritemail">使用邮件</param>
        /// <param name="useritdept">使用部门</param>
        /// <param name="isthesame">是否同一人</param>
        /// <param name="reason">说明</param>
        /// <param name="uid">用户ID</param>
        /// <param name="username">用户名</param>
        /// <param name="processstatus">状态</param>
        /// <returns></returns>
        public static int AddSessionList(string appusername, string appdept, string apptel, string appemail,
                                                                               string useritname, string useritemail, string useritdept, int isthesame,
                                                                                string reason, int uid, string username, ProcessStatus processstatus, AuditStatus auditstatus)
        {
            // The insert and scope_identity() run as one batch, so the scalar is the identity
            // created by this insert in this scope, not one made by another connection or a
            // trigger.
            string sql = @"
insert into purchase_session_lists (appusername,appdept,apptel,appemail,useritname,useritemail,useritdept,isthesame,reason,uid,username,process,auditstatus)
values(@appusername,@appdept,@apptel,@appemail,@useritname,@useritemail,@useritdept,@isthesame,@reason,@uid,@username,@process,@auditstatus)
select  scope_identity();

";

            // ProcessStatus and AuditStatus are stored as their integer values, which
            // GetAuditSessionList and ProductAllGetOut later compare against.
            SqlParameter[] prams = {   new SqlParameter("@appusername",appusername),
                                       new SqlParameter("@appdept",appdept),
                                       new SqlParameter("@apptel",apptel),
                                       new SqlParameter("@appemail",appemail),
                                       new SqlParameter("@useritname",useritname),
                                       new SqlParameter("@useritemail",useritemail),
                                       new SqlParameter("@useritdept",useritdept),
                                       new SqlParameter("@isthesame",isthesame),
                                       new SqlParameter("@reason",reason),
                                       new SqlParameter("@uid",uid),
                                       new SqlParameter("@username",username),
                                       new SqlParameter("@process",(int)processstatus),
                                       new SqlParameter("@auditstatus",(int)auditstatus)
                                   };
            // ExeScalar hands back the first column of the first row, which here is the new
            // identity.
            object obj = DBHelper.Instance.ExeScalar(sql, prams);
            // A null or DBNull scalar means no identity came back and is reported as -1; check for
            // it before using the value as the sid for detail rows.
            if (obj == null || obj == DBNull.Value) return -1;
            // SCOPE_IDENTITY returns a decimal, so the value goes through its string form: an
            // identity of 42 prints as "42" and parses to 42.
            return int.Parse(obj.ToString());
        }


        /// <summary>
        /// 修改申领记录（用户）
        /// </summary>
        /// <param name="appusername">申请人</param>
        /// <param name="appdept">申请部门</param>
        /// <param name="apptel">申请电话</param>
        /// <param name="appemail">申请Email</param>
        /// <param name="useritname">使用人</param>
        /// <param name="useritemail">使用Email</param>
        /// <param name="useritdept">使用部门</param>
        /// <param name="isthesame">是否同一人</param>
        /// <param name="reason">说明</param>
        /// <param name="types">状态为修改</param>
        /// <param name="sid">申领ID号</param>
        public static void UpdateSessionList(string appusername, string appdept, string apptel, string appemail,
                                                                           string useritname, string useritemail, string useritdept, int isthesame,
                                                                            string reason, ProcessStatus processstatus, string types, AuditStatus auditstatus, int sid)
        {
            // Rewrites every editable header field plus process, types and auditstatus for request
            // sid; uid, username and the audit columns written by UpdateAuditStatus keep their
            // values.
            string sql = @"
update purchase_session_lists
set appusername=@appusername,
appdept=@appdept,
apptel=@apptel,
appemail=@appemail,
useritname=@useritname,
useritemail=@useritemail,
useritdept=@useritdept,
isthesame=@isthesame,
reason=@reason,
process=@process,
types=@types,
auditstatus=@auditstatus
where id=@sid



";

            // @sid is last and feeds the where clause; enum values are cast to int as in
            // AddSessionList.
            SqlParameter[] prams = {   new SqlParameter("@appusername",appusername),
                                       new SqlParameter("@appdept",appdept),
                                       new SqlParameter("@apptel",apptel),
                                       new SqlParameter("@appemail",appemail),
                                       new SqlParameter("@useritname",useritname),
                                       new SqlParameter("@useritemail",useritemail),
                                       new SqlParameter("@useritdept",useritdept),
                                       new SqlParameter("@isthesame",isthesame),
                                       new SqlParameter("@reason",reason),
                                       new SqlParameter("@process",(int)processstatus),
                                       new SqlParameter("@types",types),
                                       new SqlParameter("@auditstatus",(int)auditstatus),
                                       new SqlParameter("@sid",sid)
                                       
                                   };
            DBHelper.Instance.ExeNonquery(sql, prams);
        }

        /// <summary>
        /// 根据申领ID清空申领记录
        /// </summary>
        /// <param name="sid">申领ID</param>
        public static void DeleteSessionDetail(int sid)
        {
            // Deletes every detail row of request sid and leaves the header in
            // purchase_session_lists untouched; a sid with no details deletes nothing.
            DBHelper.Instance.ExeNonquery(" delete from purchase_sessiondetails where sid=" + sid);
        }

        /// <summary>
        /// 添加申领产品明细
        /// </summary>
        /// <param name="catname">类别名称</param>
        /// <param name="productname">产品名称</param>
        /// <param name="number">数量</param>
        /// <param name="intro">说明</param>
        /// <param name="sid">申领ID</param>
        /// <param name="appuid">申领人ID</param>
        /// <param name="appuname">申领人名字</param>
        public static void AddSessionDetail(string catname, string productname, int number, string intro, int sid, int appuid, string appuname)
        {
            string sql = @"

insert into purchase_sessiondetails(catname,productname,number,intro,sid,appuid,appuname)
values(@catname,@productname,@number,@intro,@sid,@appuid,@appuname)
";

            // appuid and appuname record who asked for this line and are stored on each detail
            // row, separately from the header's uid.
            SqlParameter[] prams = {   new SqlParameter("@catname",catname),
                                       new SqlParameter("@productname",productname),
                                       new SqlParameter("@number",number),
                                       new SqlParameter("@intro",intro),
                                       new SqlParameter("@sid",sid),
                                       new SqlParameter("@appuid",appuid),
                                       new SqlParameter("@appuname",appuname)
                                       
                                       
                                       
                                   };
            DBHelper.Instance.ExeNonquery(sql, prams);

        }

        /// <summary>
        /// 添加申领产品明细
        /// </summary>
        /// <param name="dt">产品明细列表DataTable</param>
        /// <param name="sid">申领ID</param>
        public static void AddSessionDetail(DataTable dt, int sid)
        {
            //准备初始参数
            string catname = "";
            string productname = "";
            int number = 0;
            string intro = "";
            string username = "";
            int userid = -1;

            // A null table, or one without rows, inserts nothing and raises no error.
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // Each row becomes its own insert through the parameter overload, so the table
                    // must carry the catname, productname, number, intro, appuid and appuname
                    // columns that PurchaseHelper.CreateDataTable defines.
                    foreach (DataRow dr in dt.Rows)
                    {
                        catname = dr["catname"].ToString();
                        productname = dr["productname"].ToString();
                        // number and appuid are read through ToString and int.Parse, so an empty
                        // or DBNull cell throws FormatException and stops the loop at that row.
                        number = int.Parse(dr["number"].ToString());
                        intro = dr["intro"].ToString();

                        userid = int.Parse(dr["appuid"].ToString());
                        username = dr["appuname"].ToString();
                        AddSessionDetail(catname, productname, number, intro, sid, userid, username);

                    }

                }
            }
        }

        /// <summary>
        /// 读取申领列表
        /// </summary>
        /// <param name="uid">用户ID为零则读取全部</param>
        /// <returns>数据集</returns>
        public static DataSet GetSessionList(int uid)
        {
            string sql = "";
            // A uid of zero or below returns every request; a positive uid returns only that
            // user's requests, newest first.
            if (uid <= 0)
            {
                sql = @" select * from purchase_session_lists order by id desc";
            }
            else
            {
                sql = @" select * from purchase_session_lists where uid=" + uid + " order by id desc";
            }
            return DBHelper.Instance.ExeDataSet(sql);
        }

        /// <summary>
        /// 根据ID读取申领记录，包括申领单表和明细表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataSet GetSessionListById(int id)
        {
            //查询两个表的数据合并返回
            string sql = @" select * from purchase_session_lists where id=" + id + "; ";
            // The two statements run as one batch, so the header result comes first and the detail
            // result second, giving Tables[0] and Tables[1] of the returned set when DBHelper
            // fills every result.
            sql += " select * from purchase_sessiondetails where sid=" + id;



            return DBHelper.Instance.ExeDataSet(sql);
        }

        /// <summary>
        /// 撤消申请（用户或管理员都可以撤消自己的申请单）
        /// </summary>
        /// <param name="sid">申领ID</param>
        public static void CancelSession(int sid, ApplyingStatus _as)
        {
            // Writes the integer of whichever ApplyingStatus is passed into process; nothing else
            // in the header changes and the detail rows stay.
            string sql = " update purchase_session_lists set process=" + (int)_as + " where id=" + sid + "";
            DBHelper.Instance.ExeNonquery(sql);
        }

        /// <summary>
        /// 根据条件读取审核列表
        /// </summary>
        /// <param name="uid">用户ID，为零则读取全部</param>
        /// <param name="auditstatus">审核状态</param>
        /// <returns></returns>
        public static DataSet GetAuditSessionList(int uid, AuditStatus auditstatus)
        {
            string sql = "";
            // Unlike GetSessionList, only exactly zero means all users; a negative uid is used as
            // a uid filter.
            if (uid == 0)
            {
                // Excludes process values 2 and 4, which PurchaseHelper.GetProcess shows as user
                // cancel and admin cancel, so cancelled requests do not enter the audit list.
                sql = " select * from purchase_session_lists where  auditstatus=" + (int)auditstatus + "  and process<>2 and process<>4 order by id desc ";
            }
            else
            {
                sql = " select * from purchase_session_lists where  auditstatus=" + (int)auditstatus + " and uid=" + uid + "  and process<>2 and process<>4 order by id desc ";
            }

            return DBHelper.Instance.ExeDataSet(sql);
        }

        /// <summary>
        /// 更新申领审核状态
        /// </summary>
        /// <param name="sid">申领ID</param>
        /// <param name="audituid">审核人ID</param>
        /// <param name="auditusername">审核人姓名</param>
        /// <param name="auditstatus">审核状态</param>
        public static void UpdateAuditStatus(int sid, int audituid, string auditusername, AuditStatus auditstatus)
        {
            // The status and audituid go into the text as numbers, the name goes in as a
            // parameter, and auditdate takes the database server's clock through getdate(), not
            // the web server's.
            string sql = " update purchase_session_lists set auditstatus=" + (int)auditstatus + ", audituid=" + audituid + ", auditusername=@auditusername , auditdate=getdate()  where id=" + sid + "";
            // A null name is stored as an empty string rather than sent as a null parameter.
            SqlParameter[] prams = { new SqlParameter("@auditusername", auditusername ?? "") };
            DBHelper.Instance.ExeNonquery(sql, prams);
        }
        #region 出库统计记录

        /// <summary>
        /// 读取所有出库明细
        /// </summary>
        public static DataSet GetAllStoreOut()
        {
            // The left join keeps detail rows whose sid has no header, with the header columns set
            // to NULL; the detail and header columns appear side by side in one result.
            string sql = @"

select purchase_sessiondetails.*, 
auditstatus,process,
appdept,types,useritname,appusername,isthesame,useritdept
from purchase_sessiondetails left   join purchase_session_lists on
purchase_sessiondetails.sid=purchase_session_lists.id

";
            return DBHelper.Instance.ExeDataSet(sql);
        }

        /// <summary>
        /// 产品申领产品出入库记录
        /// </summary>
        /// <param name="auditstatus">申请审核状态</param>
        /// <param name="applystatus">申请处理状态</param>
        /// <returns></returns>
        public static DataSet ProductAllGetOut(AuditStatus auditstatus, ApplyingStatus applystatus)
        {

            // Although written as a left join, the WHERE on auditstatus and process removes
            // details without a header, because a NULL status equals no value.
            string sql = @"

select purchase_sessiondetails.*, 
auditstatus,process,
appdept,types
from purchase_sessiondetails left   join purchase_session_lists on
purchase_sessiondetails.sid=purchase_session_lists.id 
where auditstatus=" + (int)auditstatus + " and process=" + (int)applystatus + @"
";
            return DBHelper.Instance.ExeDataSet(sql);
        }


        /// <summary>
        /// 保日常入库记录
        /// </summary>
        /// <param name="catid"></param>
        /// <param name="catname"></param>
        /// <param name="productid"></param>
        /// <param name="productname"></param>
        /// <param name="number"></param>
        /// <param name="spec"></param>
        /// <param name="piece"></param>
        /// <param name="intro"></param>
        /// <param name="sid"></param>
        /// <param name="appuid"></param>
        /// <param name="appuname"></param>
        /// <param name="totalprice"></param>
        public static void AddStoreinDetail(int catid, string catname, int productid, string productname, int number, string spec, string piece, string intro, int sid, int appuid, string appuname, float totalprice)
        {
            string sql = @"

insert into purchase_storeindetails(catid,catname,productid,productname,number,spec,piece,intro,sid,appuid,appuname,totalprice)
values(@catid,@catname,@productid,@productname,@number,@spec,@piece,@intro,@sid,@appuid,@appuname,@totalprice)
";

            // totalprice arrives already computed; the DataTable overload derives it as number
            // times price.
            SqlParameter[] prams = {   new SqlParameter("@catid",catid),
                                       new SqlParameter("@catname",catname),
                                       new SqlParameter("@productid",productid),
                                       new SqlParameter("@productname",productname),
                                       new SqlParameter("@number",number),
                                       new SqlParameter("@spec",spec),
                                       new SqlParameter("@piece",piece),
                                       new SqlParameter("@intro",intro),
                                       new SqlParameter("@sid",sid),
                                       new SqlParameter("@appuid",appuid),
                                       new SqlParameter("@appuname",appuname),
                                       new SqlParameter("@totalprice",totalprice)

                                   };
            DBHelper.Instance.ExeNonquery(sql, prams);
        }

        /// <summary>
        /// 添加产品入库记录
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sid"></param>
        public static void AddStoreinDetail(DataTable dt, int sid)
        {

            //准备初始参数
            int catid = 0;
            string catname = "";
            int productid = 0;
            string productname = "";
            string piece = "";
            string spec = "";
            int number = 0;
            string intro = "";
            float price = 0;
            float totalprice = 0;
            string username = "";
            int userid = -1;

            // A null or empty table inserts nothing.
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // Each row needs catid, productid, piece, spec and price as well as the detail
                    // columns; CreateDataTable has none of these five, so rows must come from a
                    // table built with them.
                    foreach (DataRow dr in dt.Rows)
                    {
                        catid = int.Parse(dr["catid"].ToString());
                        catname = dr["catname"].ToString();
                        productid = int.Parse(dr["productid"].ToString());
                        productname = dr["productname"].ToString();
                        piece = dr["piece"].ToString();
                        spec = dr["spec"].ToString();
                        number = int.Parse(dr["number"].ToString());
                        intro = dr["intro"].ToString();
                        // price is parsed as a float, so an empty cell throws FormatException.
                        price = float.Parse(dr["price"].ToString());
                        // The total is computed here, not read from the row: a number of 3 at a
                        // price of 2.5 stores a totalprice of 7.5.
                        totalprice = number * price;
                        userid = int.Parse(dr["appuid"].ToString());
                        username = dr["appuname"].ToString();
                        AddStoreinDetail(catid, catname, productid, productname, number, spec, piece, intro, sid, userid, username, totalprice);

                    }

                }
            }
        }
        /// <summary>
        /// 按申领ID读取入库记录
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        public static DataSet GetStoreinDetailBysid(int sid)
        {
            // Returns every store-in line of one request; a sid with none gives an empty table.
            string sql = @" select * from purchase_storeindetails where sid=" + sid;
            return DBHelper.Instance.ExeDataSet(sql);
        }

        /// <summary>
        /// 按照类别查询入库记录
        /// </summary>
        /// <param name="categoryid"></param>
        /// <returns></returns>
        public static DataSet GetStoreinDetailBycatid(int categoryid)
        {
            // The same lookup keyed on catid, with no date limit.
            string sql = @" select * from purchase_storeindetails where catid=" + categoryid;
            return DBHelper.Instance.ExeDataSet(sql);
        }


        /// <summary>
        /// 按照类别和时间段查询入库记录
        /// </summary>
        /// <param name="categoryid"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static DataSet GetStoreinDetailBycatid(int categoryid, string start, string end)
        {
            // Null bounds become empty strings and each single quote is doubled, so a'b becomes
            // a''b and the value stays inside its quoted literal.
            string safeStart = (start ?? "").Replace("'", "''");
            string safeEnd = (end ?? "").Replace("'", "''");
            // Both bounds are inclusive and compared against createdate; how the strings convert
            // to dates is left to SQL Server.
            string sql = @" select * from purchase_storeindetails where catid=" + categoryid + @" and (createdate>='" + safeStart + @"' and createdate<='" + safeEnd + @"')";
            return DBHelper.Instance.ExeDataSet(sql);
        }

        /// <summary>
        /// 根据申请单号（sessionid）读取出库详情记录
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        public static DataSet GetStoreOutDetailBysid(int sid)
        {
            // Reads the purchase_sessiondetails rows that AddSessionDetail wrote for this sid;
            // GetSessionListById also returns these rows as its second result.
            string sql = @" select * from purchase_sessiondetails where sid=" + sid;
            return DBHelper.Instance.ExeDataSet(sql);
        }
        #endregion
    }
}
