/*
 * Adds, edits or deletes one row of helpdesk_svr. On first load it fills the server-type list from
 * a text file, one type per line, after a placeholder item with an empty value. With an id in the
 * query string it switches to edit mode, shows the update and delete buttons and loads that row.
 * Add and update both store the address a second time as a number from convertIpTo10, and fall
 * back to the IP when the friendly name is blank.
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
using System.IO;

namespace helpdesk.helpdesk
{
public partial class Svr_Add : System.Web.UI.Page
{
    

    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack == false)
        {
            // Every line becomes an item, blank lines included.
            string[] list = File.ReadAllLines(Server.MapPath("~/app_data/svrtype.txt"));
            ddl_svrtype.Items.Add(new ListItem("=请选择服务器类型=", ""));
            foreach (string item in list)
            {
                ddl_svrtype.Items.Add(item);
            }

            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                btn_add.Visible=false;
                btn_del.Visible = true;
                update.Visible = true;
                // An id of "0" is rejected with a message before any query runs.
                if (Request.QueryString["id"] == "0") { Helper.Result(this, "请选择服务器"); return; }
                int svrId;
                // A non-numeric id leaves svrId at 0, so the lookup finds a row only if one has id
                // 0.
                int.TryParse(Request.QueryString["id"], out svrId);
                DataSet ds_info = DBHelper.Instance.ExeDataSet(" select * from helpdesk_svr where id=" + svrId);
                if (ds_info.Tables[0].Rows.Count == 0) { Helper.Result(this, "请选择服务器"); return; }

                DataRow dr = ds_info.Tables[0].Rows[0];

                txt_ip.Text = dr["ip"].ToString();
                txt_friendname.Text = dr["friendname"].ToString();

                txt_note.Text = dr["note"].ToString();

                ddl_svrtype.Text = dr["svrtype"].ToString();


            }
        }
    }
    protected void btn_add_Click(object sender, EventArgs e)
    {
        // The IP is also written back into the name box, so the form shows what was saved.
        if (txt_friendname.Text == "")
        { txt_friendname.Text = txt_ip.Text; }
        string strSql = " insert into helpdesk_svr(ip,friendname,ip10,svrtype,note) values(@ip,@friendname,@ip10,@svrtype,@note) ";
        SqlParameter[] paras = new SqlParameter[]
        {
            new SqlParameter("@ip",txt_ip.Text),
            new SqlParameter("@friendname",txt_friendname.Text),
            new SqlParameter("@ip10",convertIpTo10(txt_ip.Text)),
            new SqlParameter("@svrtype",ddl_svrtype.SelectedItem.Value),
            new SqlParameter("@note",txt_note.Text)
        };
        DBHelper.Instance.ExeNonquery(strSql, paras);
        Helper.Result(this, "操作成功，您可以继续添加", "Svr_Add.aspx");


    }

    public long convertIpTo10(string ip)
    {
        // An empty string gives 0 without splitting.
        if (ip == "") { return 0; }
        string[] ar = ip.Split('.');
        int[] parts = new int[4];
        // At most four parts are read; missing or unparsable parts stay 0, so "10.1" gives
        // 10*16777216 + 1*65536.
        for (int i = 0; i < 4 && i < ar.Length; i++) { int.TryParse(ar[i].Trim(), out parts[i]); }
        // The first factor is long, so large first parts don't overflow int arithmetic.
        long result = parts[0]*(256L*256*256)+parts[1] * (256*256) + parts[2] * 256 + parts[3] ;
        return result;
        
    }
    protected void btn_del_Click(object sender, EventArgs e)
    {
        // Deletes by the raw query-string id, passed as a parameter.
        DBHelper.Instance.ExeNonquery(" delete from helpdesk_svr where id=@id", new SqlParameter[] { new SqlParameter("@id", Request.QueryString["id"]) });
        Helper.Result(this, "操作成功");
    }
    protected void btn_update_Click(object sender, EventArgs e)
    {
        if (txt_friendname.Text == "")
        { txt_friendname.Text = txt_ip.Text; }
        // Same field handling as adding, but keyed by the query-string id.
        string strSql = " update helpdesk_svr set ip=@ip,friendname=@friendname,ip10=@ip10,svrtype=@svrtype,note=@note where id=@id";
        SqlParameter[] paras = new SqlParameter[]
        {
            new SqlParameter("@ip",txt_ip.Text),
            new SqlParameter("@friendname",txt_friendname.Text),
             new SqlParameter("@ip10",convertIpTo10(txt_ip.Text)),
           new SqlParameter("@svrtype",ddl_svrtype.SelectedItem.Value),
            new SqlParameter("@note",txt_note.Text),
            new SqlParameter("@id",Request.QueryString["id"])
        };
        DBHelper.Instance.ExeNonquery(strSql, paras);
        Helper.Result(this, "操作成功");
    }
}
}
