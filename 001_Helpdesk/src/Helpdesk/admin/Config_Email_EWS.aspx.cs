/*
 * Admin page for Exchange Web Services mail settings, sharing email.xml with the SMTP settings
 * page. Fields are read by key but written by row position, rows 7 to 13 of the first table. Row 7
 * (organizer) is also edited by the SMTP page. Saving sets isusenetsendmail to 0, the value the
 * SMTP page sets to 1. The test button saves before it sends.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace Appform.Admin
{
	public partial class Config_Email_EWS : AdmBase
	{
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
			this.txt_ews_username.Text = Helper.ReadConfigValue(dt, "ews_username").ToString();
			this.txt_ews_password.Text = Helper.ReadConfigValue(dt, "ews_password").ToString();
			this.txt_ews_domain.Text = Helper.ReadConfigValue(dt, "ews_domain").ToString();
			this.txt_ews_mail.Text = Helper.ReadConfigValue(dt, "ews_mail").ToString();

			this.txt_ews_exchangewebservice.Text = Helper.ReadConfigValue(dt, "ews_exchangewebservice").ToString();

			this.txt_organizer.Text = Helper.ReadConfigValue(dt, "organizer").ToString();


			// If the stored version is not in the list, FindByValue returns null; the exception is
			// swallowed and the list keeps its default selection.
			try
			{
				string ewsv = Helper.ReadConfigValue(dt, "ews_exchangeversion").ToString();
				this.ddl_ews_exchangeversion.Items.FindByValue(ewsv).Selected = true;
			}
			catch
			{ }



		}
		/// <summary>
		/// 更新配置
		/// </summary>
		public void update()
		{

			DataSet ds = Helper.Readxml(xmlpath);
			// The row order differs from Read's field order: row 11 is the web service address, 12
			// the version and 13 the mail address.
			ds.Tables[0].Rows[7][1] = this.txt_organizer.Text;
			ds.Tables[0].Rows[8][1] = this.txt_ews_username.Text;
			ds.Tables[0].Rows[9][1] = this.txt_ews_password.Text;
			ds.Tables[0].Rows[10][1] = txt_ews_domain.Text;
			ds.Tables[0].Rows[11][1] = this.txt_ews_exchangewebservice.Text;
			ds.Tables[0].Rows[12][1] = this.ddl_ews_exchangeversion.SelectedItem.Value;
			ds.Tables[0].Rows[13][1] = this.txt_ews_mail.Text;
			ds.WriteXml(Server.MapPath(xmlpath));
		}
		protected void Button1_Click(object sender, EventArgs e)
		{
			Helper.UpdateWebconfig("issendmail", this.cb_issendmail.Checked ? "1" : "0");
			Helper.UpdateWebconfig("isusenetsendmail", "0");
			update();
			Helper.Result(this, "保存成功");
		}

		protected void btn_test_Click(object sender, EventArgs e)
		{

			update();
			Helper.SendmailViaEWS(txt_text.Text, "test email", "你能收到此封邮件说明邮件配置正确。");
			Helper.Result(this, "请检查邮箱");
		}
	}
}
