/*
 * Shows servers in a tree grouped by server type and, once a server node is picked, its record and
 * disk rows. On first load it reads the disk-alert threshold and the alert recipients from text
 * files under app_data. It then loads all servers ordered by their numeric IP and adds one node
 * per non-blank type line, with matching servers beneath it; servers with isalert=1 are drawn in
 * red. Each server node's value packs "id$ip", which Bind splits to set id and to query both
 * tables by IP.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.IO;

namespace helpdesk.helpdesk
{
public partial class Svr_List : System.Web.UI.Page
{
    private DataSet dsdept = new DataSet();

    /// <summary>
    /// Stays "0" until Bind picks a server.
    /// </summary>
    public string id = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack == false)
        {
            // 显示前的提示信息
            string ip_intro_txt = Server.MapPath("~/app_data/diskalert.txt");
            if (File.Exists(ip_intro_txt))
            {
                ip_intro.Text = "当磁盘空间小于"+File.ReadAllText(ip_intro_txt)+"G时，左边树导航节点将显示红色。";
            }


            // The threshold box is left empty when the threshold file is missing.
            txt_size.Text = File.Exists(ip_intro_txt) ? File.ReadAllText(ip_intro_txt) : "";
            txt_email.Text = File.ReadAllText(Server.MapPath("~/app_data/diskalert_sendto.txt"));

            string[] list = File.ReadAllLines(Server.MapPath("~/app_data/svrtype.txt"));

            DataSet ds = DBHelper.Instance.ExeDataSet(@" select id,ip,friendname,svrtype ,isalert from helpdesk_svr order by ip10 asc ") ;

            foreach (string item in list)
            {
                if (item != "")
                {
                    TreeNode node = new TreeNode();
                    node.ImageUrl = "images/star.png";
                    node.Text = item;
                    node.Value = item;
                    // Each type gets its own view over the same table, filtered on the type text
                    // in single quotes.
                    DataView dv = new DataView(ds.Tables[0]);
                    dv.RowFilter = "svrtype='" + item + "'";
                    foreach (DataRowView item2 in dv)
                    {
                        TreeNode node2 = new TreeNode();

                        if (item2["isalert"].ToString() == "1")
                        {
                            // Name and IP are HTML-encoded; only the font wrapper is raw markup.
                            node2.Text = "<font color=red>" + HttpUtility.HtmlEncode(item2["friendname"] + "(" + item2["ip"] + ")") + "</font>";
                        }
                        else
                        {
                            node2.Text = HttpUtility.HtmlEncode(item2["friendname"] + "(" + item2["ip"] + ")");
                        }


                        node2.Value = item2["id"] + "$" + item2["ip"];
                        node.ChildNodes.Add(node2);
                    }

                    // Type nodes are added beneath the tree's first root node.
                    tv_dept.Nodes[0].ChildNodes.Add(node);
                }
            }

        }
    }

    protected void tv_dept_SelectedNodeChanged(object sender, EventArgs e)
    {
        this.Bind();
    }

    /// <summary>
    /// DBNull and empty values both give ""; anything else is parsed and shown to the second.
    /// </summary>
    public string GetDate(object o)
    {
        if (o.ToString() == "") { return ""; }
        return DateTime.Parse(o.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
    }
    public void Bind()
    {
        this.ph_detail.Visible = true;
        this.pl_edit.Visible = true;
        // Two queries in one batch, both keyed on the IP that replaces $$, so table 0 is the
        // server row and table 1 its disks.
        string strQuerySql = " select * from helpdesk_svr where ip='$$'; select diskname ,total ,used  ,free,isalert from helpdesk_svrdisk where ip='$$' ";
        // 如果不为空则
        if (this.tv_dept.SelectedValue != ""
            && this.tv_dept.SelectedValue.Contains('$')

            )
        {
            string curid = this.tv_dept.SelectedValue;
            string[] id_ip = curid.Split('$');
            this.id = id_ip[0];
            // Single quotes in the IP are doubled before it is placed inside the quoted SQL
            // literal.
            strQuerySql = strQuerySql.Replace("$$", id_ip[1].Replace("'", "''"));

            DataSet ds = DBHelper.Instance.ExeDataSet(strQuerySql);
            this.fv_detail.DataSource = ds.Tables[0];
            this.fv_detail.DataBind();

            this.gv_list.DataSource = ds.Tables[1];
            this.gv_list.DataBind();
        }
        else
        {
            this.fv_detail.DataSource = null;
            this.fv_detail.DataBind();
            this.gv_list.DataSource = null;
            this.gv_list.DataBind();
        }
    }
}
}
