/*
 * Tests the helpdesk's server, PC, lookup-list, asset and software pages in two ways. Some tests
 * go over HTTP through Browser against the running site. Others run inside the ASP.NET host
 * through Site.Run, where a page class is built, its controls are created by reflection or parsed
 * from its markup, and its handlers are called directly. Most tests first clear or seed their
 * tables through Db, then check database rows and the returned HTML or control state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    public class ServerTests
    {
        [Fact]
        public void Servers_AddListShowEditAndDelete()
        {
            Db.Ensure();
            // The string holds two delete statements, so both tables are emptied and the lookups
            // by ip below find only this test's rows.
            Db.Scalar("delete from helpdesk_svr delete from helpdesk_svrdisk");
            // Browser keeps cookies and the last response's HTML, and Post copies hidden fields
            // out of that HTML, so each Post here follows a Get of the same page.
            Browser b = new Browser();
            b.Get("helpdesk/Svr_Add.aspx");
            Assert.Contains("数据库服务器", b.Html);
            // friendname is posted empty, and the next asserts show the stored friendname becomes
            // the ip itself.
            b.Post("helpdesk/Svr_Add.aspx", new Dictionary<string, string> { { "txt_ip", "10.1.2.3" }, { "txt_friendname", "" }, { "ddl_svrtype", "数据库服务器" }, { "txt_note", "主库" }, { "btn_add", "添加" } });
            Assert.Contains("alert('操作成功，您可以继续添加')", b.Html);
            int id = System.Convert.ToInt32(Db.Scalar("select id from helpdesk_svr where ip='10.1.2.3'"));
            Assert.Equal("10.1.2.3", Db.Scalar("select friendname from helpdesk_svr where id=@p0", id));
            Assert.Equal(10 * 256 * 256 * 256 + 1 * 256 * 256 + 2 * 256 + 3, System.Convert.ToInt32(Db.Scalar("select ip10 from helpdesk_svr where id=@p0", id)));
            // A disk row for the first server, so the detail grid of the list page has a line to
            // show further down.
            Db.Scalar("insert into helpdesk_svrdisk(ip,diskname,total,used,free,isalert) values('10.1.2.3','C:',100,90,10,1)");
            b.Get("helpdesk/Svr_Add.aspx");
            // The & in the name checks how the tree encodes it in its node text.
            b.Post("helpdesk/Svr_Add.aspx", new Dictionary<string, string> { { "txt_ip", "192.168.1.10" }, { "txt_friendname", "研发&测试" }, { "ddl_svrtype", "数据库服务器" }, { "txt_note", "" }, { "btn_add", "添加" } });
            Assert.Equal(192L * 256 * 256 * 256 + 168 * 256 * 256 + 1 * 256 + 10, System.Convert.ToInt64(Db.Scalar("select ip10 from helpdesk_svr where ip='192.168.1.10'")));

            b.Get("helpdesk/Svr_List.aspx");
            // Browser does not follow redirects, and the list page answers this request with one,
            // so its content is checked in-host below.
            Assert.Equal("http://www.vendor.example/", b.Location);
            // the disk alert settings as the page's Save() posts them
            string disk = Path.Combine(Site.WebRoot, "app_data", "diskalert.txt"), mail = Path.Combine(Site.WebRoot, "app_data", "diskalert_sendto.txt");
            // The current contents are kept so the finally block restores both files even when an
            // assert fails.
            string[] saved = { File.ReadAllText(disk), File.ReadAllText(mail) };
            // t picks the setting to write: "disk" is the threshold that Page_Load later shows as
            // "20G", and "mail" is the address shown in txt_email.
            b.Post("helpdesk/ajax/update_intro.aspx", new Dictionary<string, string> { { "t", "disk" }, { "txt", "20" } });
            b.Post("helpdesk/ajax/update_intro.aspx", new Dictionary<string, string> { { "t", "mail" }, { "txt", "it@helpdesk.local" } });
            try
            {
                // Site.Run runs the lambda in the host's AppDomain and turns any exception into a
                // thrown Exception, so a failing assert fails this test.
                Site.Run(() =>
                {
                    // uid 1 makes the request authenticated, and the empty query makes it a plain
                    // GET of the list page.
                    Site.Request("helpdesk/Svr_List.aspx", "", 1);
                    helpdesk.helpdesk.Svr_List p = Site.Page<helpdesk.helpdesk.Svr_List>("~/helpdesk/helpdesk.Master");
                    // tv_dept is parsed from the markup, and Site.Set swaps it into the page's
                    // field in place of the empty control Fill made, so Page_Load fills the tree
                    // the test holds.
                    TreeView tv = (TreeView)Site.Markup(p, "helpdesk/Svr_List.aspx", "tv_dept");
                    Site.Set(p, "tv_dept", tv);
                    Site.Call(p, "Page_Load", null, System.EventArgs.Empty);
                    Assert.StartsWith("当磁盘空间小于20G时", ((Label)TicketTests.Field(p, "ip_intro")).Text);
                    Assert.Equal("it@helpdesk.local", TicketTests.Text(p, "txt_email").Text);
                    // Under the first root there is one child per server type, and each server
                    // node shows friendname(ip).
                    TreeNode n = tv.Nodes[0].ChildNodes.Cast<TreeNode>().Single(x => x.Value == "数据库服务器").ChildNodes[0];
                    Assert.Contains("10.1.2.3(10.1.2.3)", n.Text);
                    // The & comes out as &amp;, so the name is HTML-encoded before it goes into
                    // the node.
                    Assert.Equal("研发&amp;测试(192.168.1.10)", n.Parent.ChildNodes[1].Text);
                    // Selecting the node raises no event outside a real post back, so the handler
                    // is called by hand.
                    n.Select();
                    Site.Call(p, "tv_dept_SelectedNodeChanged", null, System.EventArgs.Empty);
                    // The handler puts the selected server's id into p.id and binds fv_detail and
                    // gv_list to that server, whose disk row was inserted above.
                    Assert.Equal(Db.Scalar("select id from helpdesk_svr where ip='10.1.2.3'").ToString(), p.id);
                    Assert.Equal("主库", ((System.Data.DataRowView)((FormView)TicketTests.Field(p, "fv_detail")).DataItem)["note"]);
                    Assert.Equal("C:", ((GridView)TicketTests.Field(p, "gv_list")).Rows[0].Cells[0].Text);
                });
            }
            finally
            {
                File.WriteAllText(disk, saved[0]);
                File.WriteAllText(mail, saved[1]);
            }

            // With an id the add page opens in edit mode, its fields filled from the stored row.
            b.Get("helpdesk/Svr_Add.aspx?id=" + id);
            Assert.Contains("value=\"10.1.2.3\"", b.Html);
            // The "update" button name, not btn_add, makes this post change the existing row.
            b.Post("helpdesk/Svr_Add.aspx?id=" + id, new Dictionary<string, string> { { "txt_ip", "10.1.2.4" }, { "txt_friendname", "数据库" }, { "ddl_svrtype", "数据库服务器" }, { "txt_note", "" }, { "update", "更新" } });
            Assert.Equal("数据库", Db.Scalar("select friendname from helpdesk_svr where id=@p0", id));
            b.Get("helpdesk/Svr_Add.aspx?id=" + id);
            // Only the delete button is posted; the page state comes from the hidden fields of the
            // Get just before.
            b.Post("helpdesk/Svr_Add.aspx?id=" + id, new Dictionary<string, string> { { "btn_del", "删除" } });
            Assert.Null(Db.Scalar("select id from helpdesk_svr where id=@p0", id));
        }

        [Fact]
        public void PcEndpoints_CheckDuplicatesNoteDetailsAndDelete()
        {
            Db.Ensure();
            // Both tables are emptied so the duplicate checks see only the two PCs inserted next.
            Db.Scalar("delete from helpdesk_pc delete from helpdesk_pc_asset");
            // PC-01 holds every value checked below, while PC-02 has an empty asset tag, ip and
            // mac.
            Db.Scalar("insert into helpdesk_pc(pcname,assettag,ip,mac,cpu,note) values('PC-01','A001','10.0.0.5','AA:BB','i5','旧备注')");
            Db.Scalar("insert into helpdesk_pc(pcname,assettag,ip,mac) values('PC-02','','','')");
            int id = System.Convert.ToInt32(Db.Scalar("select id from helpdesk_pc where pcname='PC-01'"));
            Browser b = new Browser();
            // chk_asset answers with the kind of field that already exists, and an empty string
            // when the value is free.
            Assert.Equal("name", b.Get("helpdesk/ajax/chk_asset.aspx?name=PC-01"));
            Assert.Equal("assetname", b.Get("helpdesk/ajax/chk_asset.aspx?assetname=A001"));
            // Only the first two characters are compared, as the answer for ip goes on after "ip".
            Assert.Equal("ip", b.Get("helpdesk/ajax/chk_asset.aspx?ip=10.0.0.5").Substring(0, 2));
            Assert.Equal("", b.Get("helpdesk/ajax/chk_asset.aspx?name=PC-09"));
            // chk_asset_edit leaves out the record with the given id, so PC-01's own name is no
            // clash, but PC-02's name is.
            Assert.Equal("", b.Get("helpdesk/ajax/chk_asset_edit.aspx?types=pc&id=" + id + "&name=PC-01"));
            Assert.Equal("name", b.Get("helpdesk/ajax/chk_asset_edit.aspx?types=pc&id=" + id + "&name=PC-02"));

            // t picks the column pc_note edits: note here, cpu further down.
            b.Get("helpdesk/ajax/pc_note.aspx?id=" + id + "&t=note");
            Assert.Contains("旧备注", b.Html);
            b.Post("helpdesk/ajax/pc_note.aspx?id=" + id + "&t=note", new Dictionary<string, string> { { "txt_note", "换了内存" }, { "btn_save", "保存" } });
            Assert.Equal("换了内存", Db.Scalar("select note from helpdesk_pc where id=@p0", id));
            b.Get("helpdesk/ajax/pc_note.aspx?id=" + id + "&t=cpu");
            b.Post("helpdesk/ajax/pc_note.aspx?id=" + id + "&t=cpu", new Dictionary<string, string> { { "txt_note", "i7" }, { "btn_save", "保存" } });
            // Joining the columns checks both at once: cpu changed to i7 and the note saved before
            // is kept.
            Assert.Equal("i7|换了内存", Db.Scalar("select cpu + '|' + note from helpdesk_pc where id=@p0", id));

            // The JSON fragment fixes the key order, null for the unset enduser and display, and
            // an unquoted id.
            Assert.Contains("\"pcname\":\"PC-01\",\"enduser\":null,\"display\":null,\"id\":" + id + ",\"ip\":\"10.0.0.5\",\"mac\":\"AA:BB\",\"cpu\":\"i7\"", b.Get("helpdesk/ajax/pc_detail.aspx"));
            // The id list ends in a non-number "x", and the valid id before it is still deleted.
            b.Get("helpdesk/ajax/del_pc.aspx?ids=" + id + ",x");
            Assert.Null(Db.Scalar("select id from helpdesk_pc where id=@p0", id));
        }

        [Fact]
        public void LookupListsAndAssets_AddEditAndDelete()
        {
            // Logs in through the login page, so the Gets below carry the login cookie.
            Browser b = Browser.As("admin", "admin888");
            foreach (string page in new[] { "pcparam.aspx", "pc_addeditasset.aspx", "pc_listasset.aspx", "pc_addeditsoftware.aspx", "pc_listsoft.aspx" })
            {
                // Even logged in, each of these pages answers with the same redirect, so their
                // code is driven in-host below.
                b.Get("helpdesk/" + page);
                Assert.Equal("http://www.vendor.example/", b.Location);
            }
            Site.Run(() =>
            {
                // types=assettype selects which lookup list the page edits, and the row added
                // below is stored with that type.
                Site.Request("helpdesk/pcparam.aspx", "types=assettype", 1);
                helpdesk.helpdesk.Pcparam p = Site.Page<helpdesk.helpdesk.Pcparam>("~/helpdesk/Pc.Master");
                Site.Call(p, "Page_Load", null, System.EventArgs.Empty);
                ((System.Web.UI.WebControls.TextBox)TicketTests.Field(p, "txt_cat")).Text = "扫描仪";
                Site.Call(p, "txt_add_Click", null, System.EventArgs.Empty);
                int id = System.Convert.ToInt32(Db.Scalar("select id from helpdesk_pc_param where paramname='扫描仪' and types='assettype'"));
                // SqlDataSource1 is parsed from the page's markup, so its select, update and
                // delete SQL and its connection string are the page's own.
                System.Web.UI.WebControls.SqlDataSource sds = (System.Web.UI.WebControls.SqlDataSource)Site.Markup(p, "helpdesk/pcparam.aspx", "SqlDataSource1");
                Assert.Contains("扫描仪", ((System.Data.DataView)sds.Select(System.Web.UI.DataSourceSelectArguments.Empty)).Cast<System.Data.DataRowView>().Select(x => x["paramname"].ToString()));
                // No bound control supplies the update's values, so they are given as parameter
                // defaults.
                sds.UpdateParameters["paramname"].DefaultValue = "高速扫描仪";
                sds.UpdateParameters["id"].DefaultValue = id.ToString();
                sds.Update();
                Assert.Equal("高速扫描仪", Db.Scalar("select paramname from helpdesk_pc_param where id=@p0", id));

                Site.Request("helpdesk/pc_addeditasset.aspx", "", 1);
                helpdesk.helpdesk.pc_addeditasset a = Site.Page<helpdesk.helpdesk.pc_addeditasset>("~/helpdesk/Pc.Master");
                Site.Call(a, "Page_Load", null, System.EventArgs.Empty);
                // Fill creates the form's controls as loose fields; this puts them into the panel
                // after Page_Load has run.
                Fields(a);
                ((System.Web.UI.WebControls.DropDownList)TicketTests.Field(a, "ddl_types")).SelectedValue = "高速扫描仪";
                TicketTests.Text(a, "txt_assetname").Text = "SCAN-01";
                // An empty price is accepted on save.
                TicketTests.Text(a, "txt_price").Text = "";
                Site.Call(a, "softadd_Click", null, System.EventArgs.Empty);
                System.Data.DataRow r = Db.Row("select * from helpdesk_pc_asset where assetname='SCAN-01'");
                Assert.Equal("高速扫描仪", r["types"]);
                // The row records the operator for user 1, who was set up by Site.Request.
                Assert.Equal("管理员", r["opusername"]);
                int asset = System.Convert.ToInt32(r["id"]);

                Site.Request("helpdesk/pc_addeditasset.aspx", "id=" + asset, 1);
                a = Site.Page<helpdesk.helpdesk.pc_addeditasset>("~/helpdesk/Pc.Master");
                // Here Fields runs before Page_Load, the reverse of the add case, so the fields
                // are in the panel when Page_Load loads the asset into them.
                Fields(a);
                Site.Call(a, "Page_Load", null, System.EventArgs.Empty);
                Assert.Equal("SCAN-01", TicketTests.Text(a, "txt_assetname").Text);
                TicketTests.Text(a, "txt_dept").Text = "财务部";
                Site.Call(a, "updated_Click", null, System.EventArgs.Empty);
                Assert.Equal("财务部", Db.Scalar("select dept from helpdesk_pc_asset where id=@p0", asset));
                Site.Call(a, "del_Click", null, System.EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helpdesk_pc_asset where id=@p0", asset));

                // The lookup row is deleted through the data source's own delete command.
                sds.DeleteParameters["id"].DefaultValue = id.ToString();
                sds.Delete();
                Assert.Null(Db.Scalar("select id from helpdesk_pc_param where id=@p0", id));
            });
        }

        /// <summary>The asset form's fields inside its panel, in the markup's order.</summary>
        private static void Fields(helpdesk.helpdesk.pc_addeditasset a)
        {
            System.Web.UI.WebControls.Panel panel = (System.Web.UI.WebControls.Panel)TicketTests.Field(a, "pnl_detail");
            foreach (string f in new[] { "txt_assetname", "txt_manufacturer", "txt_ip", "txt_mac", "ddl_types", "ddl_usestatus", "txt_belongto", "txt_dept", "txt_enduser", "txt_connecttype", "txt_serialno",
                "txt_storeplace", "txt_buydate", "txt_expiredate", "txt_provider", "txt_price", "txt_contactname", "txt_contacttel", "txt_prev1", "txt_prev2", "txt_notes" })
            {
                // Each control stays the instance held in the page's field, so text set through
                // TicketTests.Text is what the page reads.
                panel.Controls.Add((System.Web.UI.Control)TicketTests.Field(a, f));
            }
        }

        [Fact]
        public void AssetList_FiltersAndDeletesTheTicked()
        {
            Site.Run(() =>
            {
                Db.Scalar("delete from helpdesk_pc_asset");
                // Two printers with different dept and enduser, so a search by user can tell them
                // apart.
                Db.Scalar("insert into helpdesk_pc_asset(assetname,types,dept,enduser) values('PRN-01','打印机','信息部','张三')");
                Db.Scalar("insert into helpdesk_pc_asset(assetname,types,dept,enduser) values('PRN-02','打印机','财务部','李四')");
                Site.Request("helpdesk/pc_listasset.aspx", "", 1);
                helpdesk.helpdesk.Pc_listasset p = Site.Page<helpdesk.helpdesk.Pc_listasset>("~/helpdesk/Pc.Master");
                Site.Call(p, "Page_Load", null, System.EventArgs.Empty);
                System.Web.UI.WebControls.DropDownList types = (System.Web.UI.WebControls.DropDownList)TicketTests.Field(p, "ddl_types");
                // The list gets an empty item with value "", so that is its selected value.
                types.Items.Insert(0, new System.Web.UI.WebControls.ListItem("", ""));
                // Both filter controls are added to the page so they can be found there by ID.
                p.Controls.Add(types);
                p.Controls.Add(TicketTests.Text(p, "txt_search"));
                TicketTests.Text(p, "txt_search").Text = "李四";
                System.Web.UI.WebControls.SqlDataSource sds = (System.Web.UI.WebControls.SqlDataSource)Site.Markup(p, "helpdesk/pc_listasset.aspx", "SqlDataSource1");
                System.Web.UI.WebControls.GridView g = (System.Web.UI.WebControls.GridView)Site.Markup(p, "helpdesk/pc_listasset.aspx", "gv_list");
                // Markup strips the On...= handler attributes, so the row handler is wired here.
                g.RowDataBound += (s, e) => Site.Call(p, "gv_list_RowDataBound", s, e);
                // The grid is bound straight to the data source's result instead of looking the
                // source up by ID.
                g.DataSourceID = "";
                g.DataSource = sds.Select(System.Web.UI.DataSourceSelectArguments.Empty);
                g.DataBind();
                Site.Set(p, "gv_list", g);
                // The search for 李四 leaves one row, PRN-02.
                Assert.Equal(1, g.Rows.Count);
                Assert.Equal("打印机", g.Rows[0].Cells[4].Text);
                ((System.Web.UI.HtmlControls.HtmlInputCheckBox)g.Rows[0].FindControl("CheckBox1")).Checked = true;
                Site.Call(p, "btndelete_Click", null, System.EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helpdesk_pc_asset where assetname='PRN-02'"));
                Assert.NotNull(Db.Scalar("select id from helpdesk_pc_asset where assetname='PRN-01'"));
            });
        }

        [Fact]
        public void Software_AddEditListAndDelete()
        {
            Site.Run(() =>
            {
                Db.Scalar("delete from helpdesk_software");
                Site.Request("helpdesk/pc_addeditsoftware.aspx", "", 1);
                // Soft builds the form page with its panel fields and OS check box items in place.
                helpdesk.helpdesk.pc_addeditsoftware a = Soft();
                Site.Call(a, "Page_Load", null, System.EventArgs.Empty);
                TicketTests.Text(a, "txt_softwarename").Text = "Office";
                TicketTests.Text(a, "txt_version").Text = "2016";
                TicketTests.Text(a, "dt_buydate").Text = "2026-01-02";
                ((System.Web.UI.WebControls.CheckBoxList)TicketTests.Field(a, "cbl_os")).Items.FindByValue("Linux").Selected = true;
                ((System.Web.UI.WebControls.CheckBoxList)TicketTests.Field(a, "cbl_os")).Items.FindByValue("Windows").Selected = true;
                Site.Call(a, "softadd_Click", null, System.EventArgs.Empty);
                System.Data.DataRow r = Db.Row("select * from helpdesk_software where softwarename='Office'");
                Assert.Equal("Windows;Linux;", r["os"]);
                // types was never set, yet the row has 办公软件, a value the page supplies itself.
                Assert.Equal("办公软件", r["types"]);
                int id = System.Convert.ToInt32(r["id"]);

                // A fresh page with an id opens the stored record for editing.
                Site.Request("helpdesk/pc_addeditsoftware.aspx", "id=" + id, 1);
                a = Soft();
                Site.Call(a, "Page_Load", null, System.EventArgs.Empty);
                Assert.Equal("2016", TicketTests.Text(a, "txt_version").Text);
                // The stored os string is split back into ticked check boxes.
                Assert.True(((System.Web.UI.WebControls.CheckBoxList)TicketTests.Field(a, "cbl_os")).Items.FindByValue("Linux").Selected);
                TicketTests.Text(a, "txt_version").Text = "2019";
                Site.Call(a, "updated_Click", null, System.EventArgs.Empty);
                Assert.Equal("2019", Db.Scalar("select version from helpdesk_software where id=@p0", id));

                Site.Request("helpdesk/pc_listsoft.aspx", "", 1);
                helpdesk.helpdesk.pc_listsoft p = Site.Page<helpdesk.helpdesk.pc_listsoft>("~/helpdesk/Pc.Master");
                Site.Call(p, "Page_Load", null, System.EventArgs.Empty);
                System.Web.UI.WebControls.DropDownList types = (System.Web.UI.WebControls.DropDownList)TicketTests.Field(p, "ddl_types");
                types.Items.Insert(0, new System.Web.UI.WebControls.ListItem("", ""));
                p.Controls.Add(types);
                p.Controls.Add(TicketTests.Text(p, "txt_search"));
                System.Web.UI.WebControls.SqlDataSource sds = (System.Web.UI.WebControls.SqlDataSource)Site.Markup(p, "helpdesk/pc_listsoft.aspx", "SqlDataSource1");
                System.Web.UI.WebControls.GridView g = (System.Web.UI.WebControls.GridView)Site.Markup(p, "helpdesk/pc_listsoft.aspx", "gv_list");
                g.RowDataBound += (s, e) => Site.Call(p, "gv_list_RowDataBound", s, e);
                g.DataSourceID = "";
                g.DataSource = sds.Select(System.Web.UI.DataSourceSelectArguments.Empty);
                g.DataBind();
                Site.Set(p, "gv_list", g);
                // The grid's fifth cell shows the type.
                Assert.Equal("办公软件", g.Rows[0].Cells[4].Text);
                ((System.Web.UI.HtmlControls.HtmlInputCheckBox)g.Rows[0].FindControl("CheckBox1")).Checked = true;
                Site.Call(p, "btndelete_Click", null, System.EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helpdesk_software where id=@p0", id));
            });
        }

        /// <summary>The software form with its fields inside its panel, in the markup's order, and the markup's check box items.</summary>
        private static helpdesk.helpdesk.pc_addeditsoftware Soft()
        {
            helpdesk.helpdesk.pc_addeditsoftware a = Site.Page<helpdesk.helpdesk.pc_addeditsoftware>("~/helpdesk/Pc.Master");
            System.Web.UI.WebControls.Panel panel = (System.Web.UI.WebControls.Panel)TicketTests.Field(a, "pnl_detail");
            foreach (string f in new[] { "txt_softwarename", "txt_manufacturer", "txt_serialno", "ddl_types", "txt_belongto", "txt_dept", "txt_version", "txt_limitedusers", "dt_buydate", "dt_expiredate",
                "txt_contactname", "txt_contacttel", "txt_price", "cbl_lng", "cbl_os", "cbl_db", "txt_prev1", "txt_prev2", "txt_notes" })
            {
                panel.Controls.Add((System.Web.UI.Control)TicketTests.Field(a, f));
            }
            // The cbl_os control made by Fill has no items, so the three OS values are added for
            // FindByValue to select.
            foreach (string os in new[] { "Windows", "Linux", "macOS" }) ((System.Web.UI.WebControls.CheckBoxList)TicketTests.Field(a, "cbl_os")).Items.Add(os);
            return a;
        }

        [Fact]
        public void PcDetail_ShowsTheFieldsAndTheHardwareAndSoftwareLines()
        {
            Db.Ensure();
            Db.Scalar("insert into helpdesk_pc(pcname,dept,cpu,buydate) values('PC-DETAIL','信息部','i7','2025-03-04')");
            // max(id) picks this run's row, as rows named PC-DETAIL are not deleted first.
            int id = System.Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_pc where pcname='PC-DETAIL'"));
            // One insert adds a hardware line and a software line, both tied to the PC by @p0.
            Db.Scalar("insert into helpdesk_pc_details(pcid,pname,pvalue,types) values(@p0,'内存条','16G','hardware'),(@p0,'杀毒软件','V2','software')", id);
            Browser b = new Browser();
            // The detail page is checked over HTTP and shows the PC's fields and both detail lines
            // in its HTML.
            b.Get("helpdesk/pc_detail.aspx?id=" + id);
            Assert.Contains("PC-DETAIL", b.Html);
            Assert.Contains("2025-03-04", b.Html);
            Assert.Contains("内存条", b.Html);
            Assert.Contains("16G", b.Html);
            Assert.Contains("杀毒软件", b.Html);
        }
    }
}
