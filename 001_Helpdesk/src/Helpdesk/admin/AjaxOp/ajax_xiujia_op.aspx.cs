/*
 * Handles an AJAX request that sets or clears one date in helpdesk_sday, always for calendar id 1.
 * With t equal to "xj" and isxiujia "1" the date is stored as a non-workday. With any other t and
 * isxiujia "1" it is stored as a workday. In both branches any other isxiujia value deletes the
 * date's row. Nothing is written to the response.
 */
using System;
using System.Data.SqlClient;

public partial class ajax_xiujia_op : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string sdate = Server.UrlDecode( Request["dt"]);
        string isxiujia = Request["isxiujia"];
        // The calendar id is fixed, so every write from this handler touches calendar 1 only.
        string calid = "1";
        SqlParameter[] prams ={new SqlParameter("@dt",sdate),new SqlParameter("@calid",calid)};
        string t = Request["t"];
        string sql = "";
        if (t == "xj")//设置休假
        {
            if (isxiujia == "1")//休假
            {
                // Updates the existing row for this date and calendar or inserts one, so repeating
                // the call doesn't add a second row.
                sql = @"if(exists( select * from helpdesk_sday where calid=@calid and sdate=@dt))
begin
update helpdesk_sday set isworkday=0 where sdate=@dt and calid=@calid
end
else
begin
insert into helpdesk_sday(sdate,isworkday,calid) values(@dt,0,@calid)
end";
                DBHelper.Instance.ExeNonquery(sql, prams);
            }
            else//上班
            {
                sql=" delete from helpdesk_sday where sdate=@dt and calid=@calid";
                DBHelper.Instance.ExeNonquery(sql, prams);
            }
        }
        else//还原
        {
            if (isxiujia == "1")//休假
            {
                sql = @"if(exists( select * from helpdesk_sday where sdate=@dt and calid=@calid))
begin
update helpdesk_sday set isworkday=1 where sdate=@dt and calid=@calid
end
else
begin
insert into helpdesk_sday(sdate,isworkday,calid) values(@dt,1,@calid)
end";
                DBHelper.Instance.ExeNonquery(sql, prams);

            }
            else//上班
            {
                sql = " delete from helpdesk_sday where sdate=@dt and calid=@calid";

                DBHelper.Instance.ExeNonquery(sql,prams);

            }
            
        }
    }
}
