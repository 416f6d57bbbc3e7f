/*
 * Public knowledge-base browser. Without kid it lists the top-level categories from the cached
 * category table. With kid it shows a breadcrumb built from the category's path, the category
 * name, and the category's articles, newest first, paged through pg1 and dl_lists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace helpdesk.helpdesk
{
    public partial class Kbase_list : System.Web.UI.Page
    {
        public void BuildLevelNav()
        {
            //根据路径的id来反序列化
            string kid = Request.QueryString["kid"];

            // int.Parse throws if kid is not numeric.
            string sql = " select path from helpdesk_kbcategory where id=" + int.Parse(kid);

            // Convert.ToString turns a null or DBNull result into "", so an unknown category
            // simply gets no breadcrumb.
            string path = Convert.ToString(DBHelper.Instance.ExeScalar(sql));

            if (path != "")
            {
                // Example: ".3.7." becomes ",3,7," before FormatIds, and the resulting ids fill
                // the IN list below.
                path = path.Replace(".", ",");
                path = Helper.FormatIds(path);//去掉前后的.

                sql = " select id, catname from helpdesk_kbcategory where id in (" + path + ") ";

                DataSet ds = DBHelper.Instance.ExeDataSet(sql);

                string str = "";
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Produces one link per ancestor plus the category itself, in the order the
                    // query returns them.
                    str += "<li><a href=kbase_list.aspx?kid=" + dr["id"].ToString() + "> "+HttpUtility.HtmlEncode(dr["catname"].ToString())+" </a></li>";
                }


                breadcss.Text = str;

            }

        }


        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                
                // An empty kid is treated the same as a missing one.
                if (string.IsNullOrEmpty(Request.QueryString["kid"]))
                {
                    
                    rpt_cat.Visible = true;
                    rpt_cat.DataSource = GetSubCat(0);
                    rpt_cat.DataBind();
                }

                else
                {
                    BuildLevelNav();
                    rpt_cat.DataSource = null;
                    rpt_cat.DataBind();
                    rpt_cat.Visible = false;
                   
                    string sql = " declare @kid int   set @kid=" + int.Parse(Request.QueryString["kid"]);
                    // One batch returns two result sets: table 0 holds the articles and table 1
                    // the category name. lbl_cat stays blank when no category has that id.
                    sql += " select id ,title ,kcatid from helpdesk_kbase where kcatid=@kid  order by id desc ; select catname from helpdesk_kbcategory where id =@kid ";
                    DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                    lbl_cat.Text = ds.Tables[1].Rows.Count > 0 ? HttpUtility.HtmlEncode(ds.Tables[1].Rows[0][0].ToString()) : "";
                    Helper.PagedList(pg1, dl_lists, ds);
                }
                              
              

            }
         
        
        }
        /// <summary>
        /// The filter is applied to a new DataView, so the cached table itself stays unfiltered for
        /// other callers.
        /// </summary>
        public DataView GetSubCat(object id)
        {
            DataSet ds = GetCat();
            DataView dv = new DataView(ds.Tables[0]);
            dv.RowFilter = "parentid=" + id;
            return dv;
        }
        public DataSet GetCat()
        {
            string sql = " select * from helpdesk_kbcategory ";
            // "kbase_cat" is the same key that Kbase_category clears on save and delete, so
            // category edits show up here on the next load.
            DataSet ds = Helper.GetCache("kbase_cat", sql) as DataSet;
            return ds;
        }
    }
}
