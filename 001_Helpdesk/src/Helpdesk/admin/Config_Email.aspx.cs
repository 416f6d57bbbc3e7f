/*
 * Admin page for SMTP mail settings kept in email.xml under app_data, plus the issendmail switch
 * in web.config. On first load the fields are filled by key from the file. Saving writes them back
 * by row position, so rows 0 to 7 of the first table must stay in the order username, password,
 * smtp, mail, friendlyname, port, isssl, organizer. Saving also sets isusenetsendmail to 1. The
 * test button saves first, so the test mail uses the settings just typed.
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

namespace Helpdesk.Admin
{
	public partial class Config_Email : AdmBase
	{
		//默认配置文件路径
		public string xmlpath = "~/app_data/email.xml";


		protected void Page_Load(object sender, EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				this.cb_issendmail.Checked = Helper.GetWebconfig("issendmail").ToString() == "1" ? true : false;
				this.Read();
			}
		}
		/// <summary>
		/// 读取配置文件
		/// </summary>
		public void Read()
		{
			DataTable dt = Helper.ReadConfigXml(xmlpath);
			txt_username.Text = Helper.ReadConfigValue(dt, "username").ToString();
			txt_pwd.Text = Helper.ReadConfigValue(dt, "password").ToString();
			this.txt_smtp.Text = Helper.ReadConfigValue(dt, "smtp").ToString();
			this.txt_mail.Text = Helper.ReadConfigValue(dt, "mail").ToString();
			this.txt_friendlyname.Text = Helper.ReadConfigValue(dt, "friendlyname").ToString();
			this.txt_port.Text = Helper.ReadConfigValue(dt, "port").ToString();
			this.cb_isssl.Checked = Helper.ReadConfigValue(dt, "isssl").ToString() == "1" ? true : false;
			this.txt_organizer.Text = Helper.ReadConfigValue(dt, "organizer").ToString();


		}
		/// <summary>
		/// 修改配置文件
		/// </summary>
		protected void Update()
		{

			// Rows are addressed by index, not by key, and column 1 holds the value; reordering
			// the XML would put values into the wrong settings.
			DataSet ds = Helper.Readxml(xmlpath);
			ds.Tables[0].Rows[0][1] = txt_username.Text;
			ds.Tables[0].Rows[1][1] = txt_pwd.Text;
			ds.Tables[0].Rows[2][1] = this.txt_smtp.Text;
			ds.Tables[0].Rows[3][1] = this.txt_mail.Text;
			ds.Tables[0].Rows[4][1] = this.txt_friendlyname.Text;
			ds.Tables[0].Rows[5][1] = this.txt_port.Text;
			ds.Tables[0].Rows[6][1] = this.cb_isssl.Checked ? "1" : "0";
			ds.Tables[0].Rows[7][1] = this.txt_organizer.Text;
			ds.WriteXml(Server.MapPath(xmlpath));
		}

		protected void save_Click(object sender, EventArgs e)
		{
			this.Update();
			Helper.UpdateWebconfig("issendmail", this.cb_issendmail.Checked ? "1" : "0");
			Helper.UpdateWebconfig("isusenetsendmail", "1");
			Helper.Result(this, "操作成功");
		}

		protected void test_Click(object sender, EventArgs e)
		{
			this.Update();
			Helper.SendmailViaNet(txt_testemail.Text, "预定测试邮件", "您收到此邮件说明邮件配置正确");
			Helper.Result(this, "系统已经发送邮件，请检测收件箱");
		}
	}
}
