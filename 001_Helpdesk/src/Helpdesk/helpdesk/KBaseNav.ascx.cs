/*
 * Builds the knowledge-base category menu as HTML during Page_Init and writes it into the lt_tree
 * literal. BuildTree loads every category ordered by Orderid. InitInfo then walks the root rows,
 * those with ParentId 0, and GetTreeNode recurses into their children to emit nested submenu
 * lists. The kid query value picks the current category, and that category's path string decides
 * which nodes render open and which one is highlighted.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class KBaseNav : System.Web.UI.UserControl
    {
        public string _sql = "";
        public int CurrentIndex = 0;
        public string _currentcatid = "0";
        public StringBuilder strHtml = new StringBuilder();
        private DataTable dtOrg = new DataTable();
        public string path = "";

        public string currentDocId= "0";

        /// <summary>
        /// Order matters here: currentDocId and path must be set before InitInfo runs, because each
        /// node's open state is worked out from them as its HTML is appended.
        /// </summary>
        protected void Page_Init(Object sender, EventArgs e)
        {
            // Support users get PlaceHolder1 shown; for anyone else it keeps the visibility given
            // in the markup.
            if (HelpdeskHelper.IsSupport)
            {
                PlaceHolder1.Visible = true;
            }
            if (string.IsNullOrEmpty(Request.QueryString["kid"]) == false)
            {
                currentDocId = Request.QueryString["kid"];
                // The scalar is appended to an empty string, so a null or DBNull result becomes an
                // empty path, which matches no node and leaves the tree collapsed.
                path = (DBHelper.Instance.ExeScalar( " select path from helpdesk_kbcategory where id="+int.Parse(currentDocId)) + "").ToString();
                
            }
            


            dtOrg = BuildTree();

            // The fixed entry link goes first, so the category nodes always follow it inside the
            // same ul, which is closed after InitInfo returns.
            strHtml.Append(" <ul id='slidenews'  class='nav nav-list'>  <li>  <a cnode=0   class='dropdown-toggle' href='kbase_list.aspx' >  ▉ 快速入口</a></li>  ");
            InitInfo();


            strHtml.Append("</ul>");
            lt_tree.Text = strHtml.ToString();


        }
         
        /// <summary>
        /// 当前页样式
        /// </summary>
        public string IsHover(int i)
        {


            // With the default CurrentIndex of 0, IsHover(0) returns current_left_nav and
            // IsHover(2) returns an empty class.
            if (i == CurrentIndex)
            {
                return "current_left_nav";
            }
            else
            {
                return "";
            }

        }
        public void InitInfo()
        {
            // When the table has no rows, an empty li is emitted instead, so the surrounding ul
            // still holds one item.
            if (dtOrg.Rows.Count > 0)
            {
                DataView dv = new DataView(dtOrg);
                dv.RowFilter = "ParentId=0";
                //递归输入节点
                foreach (DataRowView dr in dv)
                {

                    DataView _dv = new DataView(dtOrg);
                    _dv.RowFilter = "parentid=" + dr["id"];
                    // The child count only decides whether the link gets the dropdown-toggle class
                    // and caret; GetTreeNode renders the children themselves.
                    int _cou = _dv.Count;

                    string _idstr = dr["id"].ToString();

                    // Dots around the id prevent partial matches: with path ".3.17.", id 17 opens
                    // but id 7 does not. The node whose id equals kid also gets current_left_nav.
                    if (path.Contains("."+_idstr+"."))
                    {
                        if (_idstr == currentDocId)
                        {
                            strHtml.Append(" <li  class='active open current_left_nav' >");
                        }
                        else
                        {
                            strHtml.Append(" <li  class='active open' >");
                        }
                       
                    }
                    else
                    {
                        strHtml.Append(" <li>");
                    }



                    if (_cou > 0)
                    {
                        strHtml.Append("  <a cnode=" + _idstr + "   class='dropdown-toggle' href='kbase_list.aspx?kid=" + dr["id"].ToString() + "' >  ▶ " + dr["pagename"].ToString());
                        strHtml.Append("<span class='caret p_arrow'></span>");
                       
                    }
                    else
                    {
                        strHtml.Append("    <a cnode=" + _idstr + "  href='kbase_list.aspx?kid=" + dr["id"].ToString() + "' >  ▶ " + dr["pagename"].ToString());
                    }

              
                    strHtml.Append("</a>");

                    strHtml.Append(GetTreeNode(dr["id"].ToString(), dtOrg));


                    strHtml.Append("</li>");

                }

            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("</li>");

            }


        }
        /// <summary>
        /// Returns the nested markup for all descendants of parentID, or an empty string when there
        /// are none, so leaf nodes add no empty ul. It builds into a local StringBuilder that
        /// shadows the field and recurses once per child.
        /// </summary>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            StringBuilder strHtml = new StringBuilder();
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                strHtml.Append("<ul class='nav nav-list submenu' >");
                foreach (DataRowView dr in dv)
                {

                    DataView _dv = new DataView(dtOrg);
                    _dv.RowFilter = "parentid=" + dr["id"];
                    int _cou = _dv.Count;

                    string _idstr = dr["id"].ToString();
                    if (path.Contains("." + _idstr + "."))
                    {
                        if (_idstr == currentDocId)
                        {
                            strHtml.Append(" <li  class='active open current_left_nav' >");
                        }
                        else
                        {
                            strHtml.Append(" <li  class='active open' >");
                        }

                    }
                    else
                    {
                        strHtml.Append(" <li   >");
                    }


                    if (_cou > 0)
                    {
                        strHtml.Append("  <a cnode=" + _idstr + "   class='dropdown-toggle' href='kbase_list.aspx?kId=" + dr["id"].ToString() + "' >  ▶ " + dr["pagename"].ToString());

                        strHtml.Append("<span class='caret p_arrow'></span>");
                    }
                    else
                    {
                        strHtml.Append("   <a cnode=" + _idstr + "  href='kbase_list.aspx?kId=" + dr["id"].ToString() + "' >  ▶ " + dr["pagename"].ToString());
                    }


                    strHtml.Append("</a>");
                    strHtml.Append(GetTreeNode(dr["id"].ToString(), dtNode));

                    strHtml.Append("</li>");
                }


                strHtml.Append("</ul>");
            }
            return strHtml.ToString();
        }

      

        /// <summary>
        /// 加载栏目数据
        /// </summary>
        public DataTable BuildTree()
        {


            string sql = @" Select ID, CatName As PageName, ParentID, Orderid, Types from Helpdesk_KBCategory  Order by Orderid Asc     ";

            // A null result, including a cached object that is not a DataSet, makes this method
            // return null rather than an empty table.
            DataSet myds = Helper.GetCache("portal_pages", sql) as DataSet;
            if (myds != null)
            {
                return myds.Tables[0];
            }
            else
            {
                return null;
            }

        }




    }
}
