using System.Collections.Generic;
using Xunit;

namespace HelpdeskTests
{
    public class ServerTests
    {
        [Fact]
        public void Servers_AddListShowEditAndDelete()
        {
            Db.Ensure();
            Db.Scalar("delete from helpdesk_svr delete from helpdesk_svrdisk");
            Browser b = new Browser();
            b.Get("helpdesk/Svr_Add.aspx");
            Assert.Contains("数据库服务器", b.Html);
            b.Post("helpdesk/Svr_Add.aspx", new Dictionary<string, string> { { "txt_ip", "10.1.2.3" }, { "txt_friendname", "" }, { "ddl_svrtype", "数据库服务器" }, { "txt_note", "主库" }, { "btn_add", "添加" } });
            Assert.Contains("alert('操作成功，您可以继续添加')", b.Html);
            int id = System.Convert.ToInt32(Db.Scalar("select id from helpdesk_svr where ip='10.1.2.3'"));
            Assert.Equal("10.1.2.3", Db.Scalar("select friendname from helpdesk_svr where id=@p0", id));
            Assert.Equal(10 * 256 * 256 * 256 + 1 * 256 * 256 + 2 * 256 + 3, System.Convert.ToInt32(Db.Scalar("select ip10 from helpdesk_svr where id=@p0", id)));
            Db.Scalar("insert into helpdesk_svrdisk(ip,diskname,total,used,free,isalert) values('10.1.2.3','C:',100,90,10,1)");

            b.Get("helpdesk/Svr_List.aspx");
            Assert.Contains("当磁盘空间小于10G时", b.Html);
            Assert.Contains("10.1.2.3(10.1.2.3)", b.Html);
            b.Post("helpdesk/Svr_List.aspx", new Dictionary<string, string> { { "__EVENTTARGET", "tv_dept" }, { "__EVENTARGUMENT", "sel|0_1_0" } });
            Assert.Contains("数据库服务器 主库", b.Html);
            Assert.Contains("C:", b.Html);
            Assert.Contains("Svr_Add.aspx?id=" + id, b.Html);

            b.Get("helpdesk/Svr_Add.aspx?id=" + id);
            Assert.Contains("value=\"10.1.2.3\"", b.Html);
            b.Post("helpdesk/Svr_Add.aspx?id=" + id, new Dictionary<string, string> { { "txt_ip", "10.1.2.4" }, { "txt_friendname", "数据库" }, { "ddl_svrtype", "数据库服务器" }, { "txt_note", "" }, { "update", "更新" } });
            Assert.Equal("数据库", Db.Scalar("select friendname from helpdesk_svr where id=@p0", id));
            b.Get("helpdesk/Svr_Add.aspx?id=" + id);
            b.Post("helpdesk/Svr_Add.aspx?id=" + id, new Dictionary<string, string> { { "btn_del", "删除" } });
            Assert.Null(Db.Scalar("select id from helpdesk_svr where id=@p0", id));
        }

        [Fact]
        public void PcEndpoints_CheckDuplicatesNoteDetailsAndDelete()
        {
            Db.Ensure();
            Db.Scalar("delete from helpdesk_pc delete from helpdesk_pc_asset");
            Db.Scalar("insert into helpdesk_pc(pcname,assettag,ip,mac,cpu,note) values('PC-01','A001','10.0.0.5','AA:BB','i5','旧备注')");
            Db.Scalar("insert into helpdesk_pc(pcname,assettag,ip,mac) values('PC-02','','','')");
            int id = System.Convert.ToInt32(Db.Scalar("select id from helpdesk_pc where pcname='PC-01'"));
            Browser b = new Browser();
            Assert.Equal("name", b.Get("helpdesk/ajax/chk_asset.aspx?name=PC-01"));
            Assert.Equal("assetname", b.Get("helpdesk/ajax/chk_asset.aspx?assetname=A001"));
            Assert.Equal("ip", b.Get("helpdesk/ajax/chk_asset.aspx?ip=10.0.0.5").Substring(0, 2));
            Assert.Equal("", b.Get("helpdesk/ajax/chk_asset.aspx?name=PC-09"));
            Assert.Equal("", b.Get("helpdesk/ajax/chk_asset_edit.aspx?types=pc&id=" + id + "&name=PC-01"));
            Assert.Equal("name", b.Get("helpdesk/ajax/chk_asset_edit.aspx?types=pc&id=" + id + "&name=PC-02"));

            b.Get("helpdesk/ajax/pc_note.aspx?id=" + id + "&t=note");
            Assert.Contains("旧备注", b.Html);
            b.Post("helpdesk/ajax/pc_note.aspx?id=" + id + "&t=note", new Dictionary<string, string> { { "txt_note", "换了内存" }, { "btn_save", "保存" } });
            Assert.Equal("换了内存", Db.Scalar("select note from helpdesk_pc where id=@p0", id));

            Assert.Contains("\"pcname\":\"PC-01\",\"enduser\":null,\"display\":null,\"id\":" + id + ",\"ip\":\"10.0.0.5\",\"mac\":\"AA:BB\",\"cpu\":\"i5\"", b.Get("helpdesk/ajax/pc_detail.aspx"));
            b.Get("helpdesk/ajax/del_pc.aspx?ids=" + id + ",x");
            Assert.Null(Db.Scalar("select id from helpdesk_pc where id=@p0", id));
        }
    }
}
