/*
 * Integration tests for the PC inventory pages, driven both over HTTP with a Browser client and in
 * process through Site.Run with reflection helpers from TicketTests. Most tests seed helpdesk_pc
 * and related tables directly through Db.Scalar, then request a page and check its HTML, its
 * export headers or the rows written back. The in-process tests build a page, add private controls
 * to it, set their inputs and call handlers by name. The import test builds an xlsx workbook in
 * memory and uploads it. The column picker test changes a file under app_data and restores it in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    public class PcTests
    {
        private static int Pc(string name, string dept, string buydate)
        {
            Db.Scalar("insert into helpdesk_pc(pcname,dept,usetype,buydate,ip,cpu,lastupdatedate) values(@p0,@p1,N'台式机',@p2,'10.0.0.9','i5','2026-11-02 08:09:10')", name, dept, buydate);
            return Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_pc where pcname=@p0", name));
        }

        [Fact]
        public void PcList_FiltersByAgeAndDepartmentExportsAndStepsBetweenPcs()
        {
            Db.Ensure();
            // Both deletes run as one batch, so the list and the detail page's count of 2 only
            // ever see the two PCs inserted below.
            Db.Scalar("delete from helpdesk_pc delete from helpdesk_pc_details");
            int old = Pc("PC-OLD", "财务部", "2015-01-01");
            // Bought exactly one year ago, this PC falls in the under-three-years band, while the
            // other one is old enough for the over-five-years band; each filter below is expected
            // to show exactly one of them.
            int young = Pc("PC-NEW", "信息部", DateTime.Today.AddYears(-1).ToString("yyyy-MM-dd"));
            Db.Scalar("insert into helpdesk_pc_details(pcid,pname,pvalue,types) values(@p0,N'内存','8G','hardware')", young);
            Browser b = new Browser();
            b.Get("helpdesk/pc_dataman.aspx?p=" + Uri.EscapeDataString("year-3年以下"));
            Assert.Contains("PC-NEW", b.Html);
            // Detail rows are expected to render on the list as name:value; pairs, so the hardware
            // entry of the young PC appears next to it.
            Assert.Contains("内存:8G;", b.Html);
            Assert.DoesNotContain("PC-OLD", b.Html);
            Assert.DoesNotContain("PC-NEW", b.Get("helpdesk/pc_dataman.aspx?p=" + Uri.EscapeDataString("year-5年以上")));
            Assert.Contains("PC-OLD", b.Html);
            // The p parameter carries a filter kind and its value joined by a dash; this
            // department filter keeps only the old PC.
            Assert.DoesNotContain("PC-NEW", b.Get("helpdesk/pc_dataman.aspx?p=" + Uri.EscapeDataString("dept-财务部")));
            Assert.Contains("PC-OLD", b.Html);
            // The export post is preceded by a plain GET of the same page, the pattern every
            // export in these tests follows.
            b.Get("helpdesk/pc_dataman.aspx");
            b.Post("helpdesk/pc_dataman.aspx", new Dictionary<string, string> { { "Button1", "导出Excel" } });
            // The download is recognised by the file name in Content-Disposition; the export
            // carries both PCs because it is posted without a filter.
            Assert.Contains("pclist.xls", b.Last.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("PC-OLD", b.Html);
            Assert.Contains("PC-NEW", b.Html);

            b.Get("helpdesk/pc_detail.aspx?id=" + young);
            // The young PC's detail page links to the other PC as its neighbour and reports itself
            // as the first of two.
            Assert.Contains("href=\"/helpdesk/pc_detail.aspx?id=" + old + "\">PC-OLD</a>", b.Html);
            Assert.Contains("第 1 台, 共 2 台", b.Html);
        }

        [Fact]
        public void PcBulkChange_SetsTheFieldAndLogsOnlyWatchedFields()
        {
            Db.Ensure();
            int a = Pc("PC-A", "财务部", "2020-01-01"), c = Pc("PC-C", "财务部", "2020-01-01");
            Browser b = Browser.As("admin", "admin888");
            string url = "ajax/pclist_op.aspx?t=dept&ids=" + a + "," + c;
            // The GET of the dialog must already offer the target department among its options
            // before the post chooses it.
            Assert.Contains("信息部", b.Get(url));
            b.Post(url, new Dictionary<string, string> { { "ddl_oplist", "信息部" }, { "txt_comm", "调岗" }, { "btnsubmit", "确定" } });
            Assert.Contains("parent.rf()", b.Html);
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("select count(*) from helpdesk_pc where id in (@p0,@p1) and dept=N'信息部'", a, c)));
            // The log line for PC a records the old and the new department and the remark from
            // txt_comm, under the display name of the logged-in user.
            Assert.Contains("由财务部  变更为 信息部,备注调岗", (string)Db.Scalar("select contents from helpdesk_pc_logs where pcid=@p0 and opuser=N'管理员'", a));

            url = "ajax/pclist_op.aspx?t=usetype&ids=" + a;
            Assert.Contains("笔记本", b.Get(url));
            b.Post(url, new Dictionary<string, string> { { "ddl_oplist", "笔记本" }, { "txt_comm", "" }, { "btnsubmit", "确定" } });
            Assert.Equal("笔记本", Db.Scalar("select usetype from helpdesk_pc where id=@p0", a));
            // The usetype change must add no log entry, so PC a still has only the one log written
            // by the department change.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from helpdesk_pc_logs where pcid=@p0", a)));
        }

        [Fact]
        public void IpOverviewAndLoginScanListsWithTheirExports()
        {
            Db.Ensure();
            Db.Scalar("delete from helpdesk_pc delete from helpdesk_pc_details delete from helpdesk_pc_asset");
            int id = Pc("PC-SCAN", "信息部", "2024-01-01");
            Db.Scalar("insert into helpdesk_pc(pcname,ip) values('PC-FAR','10.0.1.9')");
            Db.Scalar("insert into helpdesk_pc_asset(assetname,ip,belongto) values('PRN-IP','10.0.0.20','总部')");
            Db.Scalar("insert into helpdesk_pc_details(pcid,pname,pvalue,types) values(@p0,'7-Zip','19.00','software')", id);
            Browser b = new Browser();
            // The intro text posted here is what Page_Load is expected to show in the ip_intro
            // label.
            b.Post("helpdesk/ajax/update_intro.aspx", new Dictionary<string, string> { { "t", "ip" }, { "txt", "10.0.0.x 为办公网" } });
            Site.Run(() =>
            {
                Site.Request("helpdesk/pc_ip.aspx", "", 1);
                helpdesk.helpdesk.pc_ip p = Site.Page<helpdesk.helpdesk.pc_ip>("~/helpdesk/Pc.Master");
                Site.Call(p, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("10.0.0.x 为办公网", ((Label)TicketTests.Field(p, "ip_intro")).Text);
                // The private controls are added to the page's Controls so that lookups by control
                // id from the page find them.
                foreach (string f in new[] { "ddl_types", "belongto", "txt_ip1", "txt_ip2" }) p.Controls.Add((System.Web.UI.Control)TicketTests.Field(p, f));
                ((DropDownList)TicketTests.Field(p, "ddl_types")).Items.Add("");
                TicketTests.Text(p, "txt_ip1").Text = p.convertIpTo10("10.0.0.1").ToString();
                TicketTests.Text(p, "txt_ip2").Text = p.convertIpTo10("10.0.0.255").ToString();
                SqlDataSource sds = (SqlDataSource)Site.Markup(p, "helpdesk/pc_ip.aspx", "sds");
                // Each call reruns the data source's select, so the result follows whatever the
                // text boxes hold at that moment.
                Func<string[]> names = () => ((System.Data.DataView)sds.Select(System.Web.UI.DataSourceSelectArguments.Empty)).Cast<System.Data.DataRowView>().Select(r => r["name"].ToString()).ToArray();
                Assert.Equal(new[] { "PC-SCAN", "PRN-IP" }, names());
                TicketTests.Text(p, "belongto").Text = "总部";
                // Setting belongto narrows the same range to the asset, as only the asset row
                // carries that organisation.
                Assert.Equal(new[] { "PRN-IP" }, names());
                Db.Scalar("insert into helpdesk_pc(pcname,ip) values('PC-LAN','192.168.0.5')");
                TicketTests.Text(p, "belongto").Text = "";
                TicketTests.Text(p, "txt_ip1").Text = p.convertIpTo10("192.168.0.1").ToString();
                TicketTests.Text(p, "txt_ip2").Text = p.convertIpTo10("192.168.0.255").ToString();
                // The row inserted after the first selects is found once the range moves to
                // 192.168.0.x, showing the data source reads the table afresh on each call.
                Assert.Equal(new[] { "PC-LAN" }, names());
            });

            // The fixed lastupdatedate set by Pc is expected on the scan page written as digits
            // only, without separators.
            Assert.Contains("20261102080910", b.Get("helpdesk/pc_login_scan.aspx"));
            b.Get("helpdesk/pc_login_scan_export.aspx");
            // The search text is a fragment of the PC name, and the export must carry only PCs
            // that match it.
            b.Post("helpdesk/pc_login_scan_export.aspx", new Dictionary<string, string> { { "txt_search", "SCAN" }, { "Button1", "导出Excel" } });
            Assert.Contains("pc_scan_hardware_list.xls", b.Last.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("2026-11-02 08:09:10", b.Html);
            Assert.DoesNotContain("PC-FAR", b.Html);
            Assert.Contains("7-Zip", b.Get("helpdesk/pc_login_scan_software.aspx"));
            b.Get("helpdesk/pc_login_scan_software_export.aspx");
            // The software export is searched by a lowercase fragment of the product name.
            b.Post("helpdesk/pc_login_scan_software_export.aspx", new Dictionary<string, string> { { "txt_search", "zip" }, { "Button1", "导出Excel" } });
            Assert.Contains("pc_scan_software_list.xls", b.Last.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("19.00", b.Html);
            Assert.Contains("helpdesk_pc_details", b.Get("helpdesk/pc_scaninf.aspx"));
        }

        [Fact]
        public void ImportData_BulkCopiesPcsFromXlsx()
        {
            Db.Ensure();
            // Removing id 9001 first lets the test run again, since the workbook supplies that
            // explicit ID.
            Db.Scalar("delete from helpdesk_pc where id=9001");
            // The header row has 31 columns; the data row fills only index 0 (ID), 1 (name), 6
            // (department), 17 (purchase date) and 22 (CPU), leaving every other column blank.
            string[] head = "ID,机器名,资产编号,机器型号,序列号,使用者,使用部门,机器用途,使用状态,操作系统,Office,所属组织,存放位置,IP地址,MAC地址,主板号,制造商,购买时间,保修到期日,预留字段1,预留字段2,显示器,CPU,内存,硬盘,鼠标,键盘,光驱,网卡,声卡,备注".Split(',');
            NPOI.XSSF.UserModel.XSSFWorkbook wb = new NPOI.XSSF.UserModel.XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = wb.CreateSheet("Sheet1");
            NPOI.SS.UserModel.IRow h = sheet.CreateRow(0), r = sheet.CreateRow(1);
            for (int i = 0; i < head.Length; i++) h.CreateCell(i).SetCellValue(head[i]);
            r.CreateCell(0).SetCellValue(9001);
            r.CreateCell(1).SetCellValue("PC-XLSX");
            r.CreateCell(6).SetCellValue("财务部");
            r.CreateCell(17).SetCellValue("2024-05-06");
            r.CreateCell(22).SetCellValue("i9");
            MemoryStream ms = new MemoryStream();
            wb.Write(ms);
            Browser b = new Browser();
            b.Get("helpdesk/Import_Data.aspx?types=pc");
            Assert.Contains("导入PC数据", b.Html);
            b.PostFile("helpdesk/Import_Data.aspx?types=pc", new Dictionary<string, string> { { "Button1", "导入" } }, "FileUpload1", "pcs.xlsx", ms.ToArray());
            Assert.Contains("操作成功", b.Html);
            System.Data.DataRow row = Db.Row("select * from helpdesk_pc where id=9001");
            Assert.Equal("PC-XLSX", row["pcname"]);
            Assert.Equal("i9", row["cpu"]);
            Assert.Equal(new DateTime(2024, 5, 6), Convert.ToDateTime(row["buydate"]));
            // The operating system column, index 9, is left blank in the row and is expected to be
            // stored as NULL.
            Assert.Equal(DBNull.Value, row["os"]);

            // a workbook named as a page is stored as a workbook
            Db.Scalar("delete from helpdesk_pc where id=9001");
            // The .aspx files under temp are listed before the upload so the list taken afterwards
            // can show that the upload added none.
            string[] pages = Directory.GetFiles(Path.Combine(Site.WebRoot, "temp"), "*.aspx");
            b.Get("helpdesk/Import_Data.aspx?types=pc");
            b.PostFile("helpdesk/Import_Data.aspx?types=pc", new Dictionary<string, string> { { "Button1", "导入" } }, "FileUpload1", "pcs.aspx", ms.ToArray());
            Assert.Contains("操作成功", b.Html);
            Assert.Equal(pages, Directory.GetFiles(Path.Combine(Site.WebRoot, "temp"), "*.aspx"));
        }

        [Fact]
        public void PcFields_TheChosenColumnsAreSaved()
        {
            Browser b = Browser.As("admin", "admin888");
            b.Get("helpdesk/pcmonitor.aspx");
            // An admin GET of this page is answered with a redirect to the same fixed location the
            // report pages use.
            Assert.Equal("http://www.vendor.example/", b.Location);
            string file = Path.Combine(Site.WebRoot, "app_data", "pcfield.txt");
            // The file is read here so the finally block can write back its exact contents
            // whatever the test does to it.
            string saved = File.ReadAllText(file);
            try
            {
                Site.Run(() =>
                {
                    Site.Request("helpdesk/pcmonitor.aspx", "", 1);
                    helpdesk.helpdesk.Pcmoniter p = Site.Page<helpdesk.helpdesk.Pcmoniter>("~/helpdesk/Pc.Master");
                    Site.Call(p, "Page_Load", null, EventArgs.Empty);
                    CheckBoxList cb = (CheckBoxList)TicketTests.Field(p, "cb_fileds");
                    Assert.True(cb.Items.FindByValue("dept").Selected);
                    Assert.False(cb.Items.FindByValue("ip").Selected);
                    Assert.Equal("IP地址(ip)", cb.Items.FindByValue("ip").Text);
                    // Fields missing from the list, such as cpu, are not offered for choosing at
                    // all.
                    Assert.Null(cb.Items.FindByValue("cpu"));
                    cb.Items.FindByValue("ip").Selected = true;
                    Site.Call(p, "btn_save_Click", null, EventArgs.Empty);
                });
                // The saved file is compared as a sorted set of semicolon-terminated names, so the
                // order of writing and any empty entries do not matter.
                Assert.Equal("dept;enduser;ip;usestatus;", string.Join("", File.ReadAllText(file).Split(';').Where(s => s != "").OrderBy(s => s).Select(s => s + ";")));
            }
            finally
            {
                File.WriteAllText(file, saved);
            }
        }
    }
}
