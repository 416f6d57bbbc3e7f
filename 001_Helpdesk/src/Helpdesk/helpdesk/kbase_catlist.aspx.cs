/*
 * Shows every knowledge-base category as a TreeView on the first load, and each node links to
 * kbase_category.aspx with its id. The whole table is read once, and the recursive builder filters
 * it in memory for each parent, starting at parentid 0.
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
    public partial class Kbase_catlist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            ContentPlaceHolder cph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");

            //以下语句的作用是点亮相应的超级链接，这样做的效果比js的效果更好
            KBaseNav nav = cph.FindControl("Kbase1") as KBaseNav;
            nav.CurrentIndex = 4;

            if (!this.Page.IsPostBack)
            {

                DataTable dt = DBHelper.Instance.ExeDataSet(" select * from helpdesk_kbcategory ").Tables[0];
                // Starting at 0 means only categories whose parent chain reaches 0 appear in the
                // tree.
                CreateTreeViewRecursive(this.TreeView1, dt, 0, "kbase_category.aspx");


            }
        }

        public static void CreateTreeViewRecursive(TreeView tv, DataTable dataSource, int parentid, string url)
        {
            CreateTreeViewRecursive(tv.Nodes, dataSource, parentid, url);
        }

        /// <summary>
        /// For each row under parentid, adds a node and immediately recurses into its children, so
        /// nodes appear depth first in table order. The text is HTML-encoded, and a non-empty note
        /// is shown after the name inside 【】. A DBNull catname makes the string cast throw.
        /// </summary>
        private static void CreateTreeViewRecursive(TreeNodeCollection nodes, DataTable dataSource, int parentid, string url)
        {
            string filter = "";
            string note = "";
            filter = string.Format("parentid={0}", parentid);//这里一定要根据你表中的父子节点层级用字符串格式的ParentNodeID，       
            DataRow[] rows = dataSource.Select(filter);
            foreach (DataRow row in rows)
            {
                TreeNode tn = new TreeNode();
                note = row["note"].ToString();
                if (string.IsNullOrEmpty(note))
                {

                    tn.Text = HttpUtility.HtmlEncode((string)row["catname"]);
                }
                else
                {
                    tn.Text = HttpUtility.HtmlEncode((string)row["catname"] + " 【" + note + "】");
                }
                
                tn.Value = row["id"].ToString();
                if (url != "")
                {
                    // When url is empty, the nodes are added without links.
                    tn.NavigateUrl = url + "?id=" + row["id"].ToString();
                }
                nodes.Add(tn);
                //递归调用CreateTreeViewRecursive生成树     这里是重点，实现递归加载。
                CreateTreeViewRecursive(tn.ChildNodes, dataSource, int.Parse(tn.Value), url);
            }
        }
    }
}
