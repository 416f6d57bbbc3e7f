/*
 * Data-access and page helpers for PC inventory: the main helpdesk_pc rows, their free-form detail
 * values, change logs, standalone assets and software records. InitTable renders the parameter
 * names of one template type, fetched through GetPcParam and filtered by GetPcParamByPara, as
 * pairs of labels and text boxes. InsertDB later reads that same table layout back and writes one
 * helpdesk_pc_details row per filled box. GetPcById returns a PC together with its hardware and
 * software detail rows, and DeletePCParam clears those rows. All writes go through
 * DBHelper.Instance with named SqlParameters, and the Add methods return the new identity from
 * scope_identity().
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;

namespace Helpdesk.BLL
{
    public class PCHelper
    {
        /// <summary>
        /// Wraps each of the four recognised status values in a font tag of its own colour (green,
        /// blue, orange, red) for direct HTML output; any other value comes back as plain text.
        /// status must not be null, because ToString is called on it straight away.
        /// </summary>
        public static string GetUseStatus(object status)
        {
            string sta = status.ToString();
            if (sta.ToString() == "在用")
            {
                return "<font color=green>" + status + "</font>";
            }
            else if (sta.ToString() == "在库")
            {
                return "<font color=blue>" + status + "</font>";
            }
            else if (sta.ToString() == "维修")
            {
                return "<font color=orange>" + status + "</font>";
            }
            else if (sta.ToString() == "报废")
            {
                return "<font color=red>" + status + "</font>";
            }
            else
            {
                // Unknown statuses are returned without markup, so new status values still
                // display, just uncoloured.
                return sta;
            }
        }

        /// <summary>
        /// Appends one audit row for a PC; opdate is taken from the database clock via getdate(),
        /// not from the web server.
        /// </summary>
        public static void InsertPcLog(int pcid, string pcname, string contents, string optype)
        {

            string sql = " insert into helpdesk_pc_logs(pcid, pcname, optype,opdate, contents, opuser) values (@pcid, @pcname,@optype,getdate(),@contents,@opuser) ";

            // optype is coerced to an empty string when null, while contents and pcname are passed
            // through as given; opuser is always the current login name from UserHelper.
            SqlParameter[] sp ={  new SqlParameter("@pcid",pcid),
                                             new SqlParameter("@pcname",pcname),
                                              new SqlParameter("@optype",optype ?? ""),
                                              new SqlParameter("@contents",contents),
                                               new SqlParameter("@opuser",UserHelper.GetLoginName)
                              };
            DBHelper.Instance.ExeNonquery(sql, sp);
        }

        /// <summary>
        /// Reads back a table built by InitTable: column 0 holds the parameter name and column 1 a
        /// TextBox, plus columns 2 and 3 for a second pair when present. Each non-empty box becomes
        /// one insert, and all inserts run as a single batch.
        /// </summary>
        public static void InsertDB(Table dt, string templatetype, object pcid)
        {

            string sql = "";
            string pname = "";
            string pvalue = "";

            string pname2 = "";
            string pvalue2 = "";

            // pidx numbers the per-row parameters so each statement in the batch gets unique
            // names. For example, values "A", "", "B" produce inserts using @pname0/@pvalue0 and
            // @pname1/@pvalue1, and the empty box is skipped without using up an index.
            List<SqlParameter> sp = new List<SqlParameter>();
            int pidx = 0;

            int ccnt;
            foreach (TableRow dr in dt.Rows)
            {
                ccnt = dr.Cells.Count;
                pname = dr.Cells[0].Text;
                // Assumes the first control in the value cell is the TextBox that InitTable added;
                // a different layout would make this cast throw.
                pvalue = ((TextBox)dr.Cells[1].Controls[0]).Text;


                if (!string.IsNullOrEmpty(pvalue))
                {
                    sql += " insert into helpdesk_pc_details(pname,pvalue,pcid,types) values(@pname" + pidx + ",@pvalue" + pidx + ",@pcid,@types); ";
                    sp.Add(new SqlParameter("@pname" + pidx, pname));
                    sp.Add(new SqlParameter("@pvalue" + pidx, pvalue));
                    pidx++;
                }



                // Only rows with more than two cells carry a second pair; the last row of an
                // odd-sized template has just two cells.
                if (ccnt > 2)
                {
                    pname2 = dr.Cells[2].Text;
                    pvalue2 = ((TextBox)dr.Cells[3].Controls[0]).Text;

                    if (!string.IsNullOrEmpty(pvalue2))
                    {
                        sql += " insert into helpdesk_pc_details(pname,pvalue,pcid,types) values(@pname" + pidx + ",@pvalue" + pidx + ",@pcid,@types); ";
                        sp.Add(new SqlParameter("@pname" + pidx, pname2));
                        sp.Add(new SqlParameter("@pvalue" + pidx, pvalue2));
                        pidx++;
                    }
                }



            }

            // When every box is empty or the table has no rows, no statement is sent at all.
            if (sql != "")
            {
                // @pcid and @types are shared by every statement in the batch, so they are added
                // once, after the loop.
                sp.Add(new SqlParameter("@pcid", pcid));
                sp.Add(new SqlParameter("@types", templatetype ?? ""));
                DBHelper.Instance.ExeNonquery(sql, sp.ToArray());
            }

        }

        /// <summary>
        /// Lays out the template's parameters two per row. For example, 5 parameters give 3 rows:
        /// (0,1), (2,3), and a final row holding only parameter 4. Each parameter becomes a header
        /// cell with its name followed by a cell holding an empty TextBox.
        /// </summary>
        public static void InitTable(Table dt, string templatetype)
        {

            dt.CssClass = "table";

            DataView dv = PCHelper.GetPcParamByPara(templatetype);

            int cnt = 0;
            cnt = dv.Count;

            // Stepping by 2 consumes two parameters per row; the i + 1 check below handles an odd
            // count.
            for (int i = 0; i < cnt; i += 2)
            {
                TableRow tr = new TableRow();
                TableHeaderCell th = new TableHeaderCell();

                string str = "";
                str = dv[i]["paramname"].ToString();

                th.Text = str;


                tr.Cells.Add(th);

                //规格1 
                TableCell td = new TableCell();

                TextBox txt = new TextBox();
                txt.CssClass = " form-control ";

                // Only the first value cell of each row gets the width class; the second value
                // cell has none.
                td.CssClass = "widthp30 ";
                td.Controls.Add(txt);
                tr.Cells.Add(td);




                // Guards the second pair so an odd parameter count does not index past the end of
                // the view.
                if (i + 1 < cnt)
                {
                    th = new TableHeaderCell();

                    td = new TableCell();

                    str = dv[i + 1]["paramname"].ToString();
                    th.Text = str;

                    tr.Cells.Add(th);

                    td = new TableCell();

                    TextBox txt2 = new TextBox();
                    txt2.CssClass = " form-control ";
                    td.Controls.Add(txt2);


                    tr.Cells.Add(td);
                }


                dt.Rows.Add(tr);
            }


        }



        /// <summary>
        /// Returns every row of v_pc sorted by a caller-supplied column and direction, both spliced
        /// into the SQL text after the checks below.
        /// </summary>
        public static DataSet GetAllPc(string orderby, string sortdirection)
        {

            string sql = "";
            // An empty direction defaults to ascending; the spaces around it keep it separated
            // from the preceding column name.
            if (sortdirection == "") { sortdirection = " asc "; }
            // Any direction other than asc or desc (case-insensitive, optional surrounding
            // whitespace) is replaced by the default.
            if (sortdirection != null && !Regex.IsMatch(sortdirection, @"^\s*(asc|desc)\s*$", RegexOptions.IgnoreCase)) { sortdirection = " asc "; }
            // orderby may contain only word characters, dots, square brackets, commas and spaces;
            // anything else is discarded, which falls back to sorting by id.
            if (orderby != null && orderby != "" && !Regex.IsMatch(orderby, @"^[\w\.\[\], ]+$")) { orderby = ""; }
            if (orderby == "")
            {

                sql = " select   * from v_pc order by  id   " + sortdirection;
            }
            else
            {

                // The direction is concatenated directly after the column text, so it must bring
                // its own leading space, as the " asc " default does.
                sql = " select * from v_pc order by " + orderby + sortdirection + "";
            }


            return DBHelper.Instance.ExeDataSet(sql);

        }



        /// <summary>
        /// 获取所有的参数
        /// </summary>
        /// <returns></returns>
        public static DataSet GetPcParam()
        {
            // Reads the whole parameter table through Helper.GetCache, passing the key and the
            // query; the as cast yields null if that call returns something other than a DataSet.
            string sql = " select  * from helpdesk_pc_param";

            return Helper.GetCache("helpdesk_pc_param_", sql) as DataSet;
        }

        /// <summary>
        /// 根据types 获取参数
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public static DataView GetPcParamByPara(string types)
        {


            // Filtering goes through a new DataView, so the shared DataTable returned by
            // GetPcParam keeps all of its rows.
            DataTable dt = GetPcParam().Tables[0];

            DataView dv = new DataView(dt);

            // types is placed inside single quotes in the filter expression, so the match is an
            // exact string comparison on the types column.
            dv.RowFilter = "types='" + types + "'";

            return dv;


        }

        /// <summary>
        /// Uses paramname as both the text and the value of each list item, so the selected value
        /// is the parameter name itself.
        /// </summary>
        public static void BindPcParam(ListControl lc, string types)
        {
            lc.DataSource = GetPcParamByPara(types);
            lc.DataTextField = "paramname";
            lc.DataValueField = "paramname";
            lc.DataBind();
        }


        /// <summary>
        /// Joins the template's parameter names with a semicolon after each one, e.g. names A and B
        /// give "A;B;"; a type with no parameters gives "".
        /// </summary>
        public static string GetPcParam(string types)
        {
            string pcstr = "";
            DataView dv = GetPcParamByPara(types);

            foreach (DataRowView row in dv)
            {

                pcstr += row["paramname"].ToString() + ";";

            }


            return pcstr;
        }

        /// <summary>
        /// Inserts one PC row and returns scope_identity() from the same batch as an object, so the
        /// caller gets the new id without a second query.
        /// </summary>
        public static object AddPc(string pcname, string assettag, string spec, string Serial, string dept, string enduser, string usetype, string usestatus, string os, string office, DateTime buydate, DateTime expiredate, string display, string mainboardserialno, string mainboardmanufacture, string storeplace, string ip, string prezver1, string prezver2, string note, string addby, int adduid, DateTime adddate)
        {

            string sql = @"
  
INSERT INTO [helpdesk_pc]
           (
            [pcname]
           ,[assettag]
           ,[spec]
           ,[Serial]
           ,[dept]
           ,[enduser]
           ,[usetype]
           ,[usestatus]
           ,[os]
           ,[office]
           ,[buydate]
           ,[expiredate]
          ,display
           ,mainboardserialno 
           ,mainboardmanufacture

           ,[storeplace]
           ,[ip]
           ,[prezver1]
           ,[prezver2]
           ,[note]
           ,[addby]
           ,[adduid]
           ,[adddate]
           )
     VALUES
           ( 
            @pcname
           ,@assettag
           ,@spec
           ,@Serial
           ,@dept
           ,@enduser
           ,@usetype
           ,@usestatus
           ,@os
           ,@office
           ,@buydate
           ,@expiredate
  ,@display
           ,@mainboardserialno 
           ,@mainboardmanufacture

           ,@storeplace
           ,@ip
           ,@prezver1
           ,@prezver2
           ,@note
           ,@addby
           ,@adduid
           ,@adddate
)
select scope_identity();
";


            // SqlParameters are bound by name, so their order here does not need to match the
            // column order in the INSERT.
            SqlParameter[] pars ={      new SqlParameter("@pcname",pcname),
                                             new SqlParameter("@assettag",assettag),
                                             new SqlParameter("@spec",spec),
                                              new SqlParameter("@Serial",Serial),
                                              new SqlParameter("@dept",dept),
                                              new SqlParameter("@enduser",enduser),
                                              new SqlParameter("@usetype",usetype),
                                              new SqlParameter("@usestatus",usestatus),
                                              new SqlParameter("@os",os),
                                              new SqlParameter("@office",office),
                                              new SqlParameter("@buydate",buydate),
                                              new SqlParameter("@expiredate",expiredate),
                                              new SqlParameter("@storeplace",storeplace),
                                                   new SqlParameter("@display",display),
                                               new SqlParameter("@mainboardserialno",mainboardserialno),
                                                new SqlParameter("@mainboardmanufacture",mainboardmanufacture),
                                            
                                              new SqlParameter("@ip",ip),
                                              new SqlParameter("@prezver1",prezver1),
                                              new SqlParameter("@prezver2",prezver2),
                                              new SqlParameter("@note",note),
                                              new SqlParameter("@addby",addby),
                                              new SqlParameter("@adduid",adduid),
                                              new SqlParameter("@adddate",adddate)
                              };


            return DBHelper.Instance.ExeScalar(sql, pars);
        }



        /// <summary>
        /// Overwrites every column of the row with the given id, including addby, adduid and
        /// adddate, so callers must pass the values they want kept.
        /// </summary>
        public static void UpdatePc(string pcname, string assettag, string spec, string Serial, string dept, string enduser, string usetype, string usestatus, string os, string office, DateTime buydate, DateTime expiredate, string display, string mainboardserialno, string mainboardmanufacture, string storeplace, string ip, string prezver1, string prezver2, string note, string addby, int adduid, DateTime adddate, int id)
        {

            string sql = @"
  
update helpdesk_pc
           set pcname=@pcname
           ,[assettag]=@assettag
           ,[spec]=@spec
           ,[Serial]=@Serial
           ,[dept]=@dept
           ,[enduser]=@enduser
           ,[usetype]=@usetype
           ,[usestatus]=@usestatus
           ,[os]=@os
           ,[office]=@office
           ,[buydate]=@buydate
           ,[expiredate]=@expiredate
           ,[storeplace]=@storeplace
           ,display=@display
           ,mainboardserialno=@mainboardserialno
           ,mainboardmanufacture=@mainboardmanufacture
           ,[ip]=@ip
           ,[prezver1]=@prezver1
           ,[prezver2]=@prezver2
           ,[note]=@note
           ,[addby]=@addby
           ,[adduid]=@adduid
           ,[adddate]=@adddate
            where id=@id
";


            SqlParameter[] pars ={      new SqlParameter("@pcname",pcname),
                                             new SqlParameter("@assettag",assettag),
                                             new SqlParameter("@spec",spec),
                                              new SqlParameter("@Serial",Serial),
                                              new SqlParameter("@dept",dept),
                                              new SqlParameter("@enduser",enduser),
                                              new SqlParameter("@usetype",usetype),
                                              new SqlParameter("@usestatus",usestatus),
                                              new SqlParameter("@os",os),
                                              new SqlParameter("@office",office),
                                              new SqlParameter("@buydate",buydate),
                                              new SqlParameter("@expiredate",expiredate),
                                                   new SqlParameter("@display",display),
                                               new SqlParameter("@mainboardserialno",mainboardserialno),
                                                new SqlParameter("@mainboardmanufacture",mainboardmanufacture),
                                              
                                              new SqlParameter("@storeplace",storeplace),
                                              new SqlParameter("@ip",ip),
                                              new SqlParameter("@prezver1",prezver1),
                                              new SqlParameter("@prezver2",prezver2),
                                              new SqlParameter("@note",note),
                                              new SqlParameter("@addby",addby),
                                              new SqlParameter("@adduid",adduid),
                                              new SqlParameter("@adddate",adddate),
                                                new SqlParameter("@id",id)
                              };


            DBHelper.Instance.ExeNonquery(sql, pars);
        }


        public static System.Data.DataSet GetPcById(int id)
        {
            SqlParameter[] pars ={new SqlParameter("@id",id)
                              };
            // Returns three tables in this order: [0] the v_pc row, [1] the hardware detail rows,
            // [2] the software detail rows; both detail queries match the types values that
            // InsertDB stores.
            string sql = @" select * from v_pc where id=@id;
  select * from helpdesk_pc_details where pcid=@id and types='hardware';
  select * from helpdesk_pc_details where pcid=@id and types='software';
";
            return DBHelper.Instance.ExeDataSet(sql, pars);
        }


        public static void DeletePC(int id)
        {
            // Deletes the PC row and then its detail rows in one batch using the same id.
            string sql = @" delete from helpdesk_pc where id=@id
delete from helpdesk_pc_details where pcid=@id";
            SqlParameter[] pars ={new SqlParameter("@id",id)
                              };

            DBHelper.Instance.ExeNonquery(sql, pars);
        }


        /// <summary>
        /// Clears the detail rows of both types for the PC while leaving the PC row itself in
        /// place, so running it before InsertDB replaces the details instead of appending to them.
        /// </summary>
        public static void DeletePCParam(int id)
        {
            string sql = @" 
delete from helpdesk_pc_details where pcid=@id";
            SqlParameter[] pars ={new SqlParameter("@id",id)
                              };

            DBHelper.Instance.ExeNonquery(sql, pars);
        }



        /// <summary>
        /// Inserts an asset row and returns its new identity from scope_identity(), the same
        /// pattern used by AddPc.
        /// </summary>
        public static object AddAsset(  string assetname, string manufacture, string serialno, DateTime buydate, DateTime expiredate, string types, string usestatus, string storein, string prev1, string prev2, string notes,string lastopusername)
        {

            string sql = @"
  
INSERT INTO [helpdesk_pc_asset]
           (
           assetname,
manufacture,
serialno,
buydate,
expiredate,
types,
usestatus,
storein,
prev1,
prev2,
notes,lastopusername
           )
     VALUES
           ( 
          @assetname,
@manufacture,
@serialno,
@buydate,
@expiredate,
@types,
@usestatus,
@storein,
@prev1,
@prev2,
@notes,@lastopusername
)
select scope_identity();
";


            SqlParameter[] pars ={   
                                             new SqlParameter("@assetname",assetname),
                                             new SqlParameter("@manufacture",manufacture),
                                             new SqlParameter("@serialno",serialno),
                                             new SqlParameter("@buydate",buydate),
                                             new SqlParameter("@expiredate",expiredate),
                                             new SqlParameter("@types",types),
                                             new SqlParameter("@usestatus",usestatus),
                                             new SqlParameter("@storein",storein),
                                             new SqlParameter("@prev1",prev1),
                                             new SqlParameter("@prev2",prev2),
                                              new SqlParameter("@notes",notes),
                                              new SqlParameter("@lastopusername",lastopusername)
                              };


            return DBHelper.Instance.ExeScalar(sql, pars);
        }

        /// <summary>
        /// Rewrites every asset column, including lastopusername, for the row matched by id.
        /// </summary>
        public static void UpdateAsset(string assetname, string manufacture, string serialno, DateTime buydate, DateTime expiredate, string types, string usestatus, string storein, string prev1, string prev2, string notes, string lastopusername, int id)
        {
            string sql = @"
  
update helpdesk_pc_asset
         set
           assetname=@assetname,
manufacture=@manufacture,
serialno=@serialno,
buydate=@buydate,
expiredate=@expiredate,
types=@types,
usestatus=@usestatus,
storein=@storein,
prev1=@prev1,
prev2=@prev2,
notes=@notes,lastopusername=@lastopusername where id=@id
           
";
            SqlParameter[] pars ={  new SqlParameter("@assetname",assetname),
                                             new SqlParameter("@manufacture",manufacture),
                                             new SqlParameter("@serialno",serialno),
                                             new SqlParameter("@buydate",buydate),
                                             new SqlParameter("@expiredate",expiredate),
                                             new SqlParameter("@types",types),
                                             new SqlParameter("@usestatus",usestatus),
                                             new SqlParameter("@storein",storein),
                                             new SqlParameter("@prev1",prev1),
                                             new SqlParameter("@prev2",prev2),
                                              new SqlParameter("@notes",notes),
                                              new SqlParameter("@lastopusername",lastopusername),
                                              new SqlParameter("@id",id)
                              };
            DBHelper.Instance.ExeNonquery(sql, pars);
        }



        /// <summary>
        /// Inserts a software row and returns its new identity; the parameter list order differs
        /// from the column list, which is fine because binding is by name.
        /// </summary>
        public static object AddSoft(string softwarename, string manufacture, string serialno, string types, DateTime buydate, string prev1,string prev2,string notes, string lastopusername)
        {

            string sql = @"
  
INSERT INTO helpdesk_software 
(softwarename,serialno,types,manufacture,buydate,notes,lastopusername,prev1,prev2

)
     VALUES
           ( 
        @softwarename,
@serialno,
@types,
@manufacture,
@buydate,@notes,
@lastopusername,@prev1,@prev2
)
select scope_identity();
";


            SqlParameter[] pars ={   
                                             new SqlParameter("@softwarename",softwarename),
                                             new SqlParameter("@serialno",serialno),
                                             new SqlParameter("@types",types),
                                             new SqlParameter("@manufacture",manufacture),
                                             new SqlParameter("@buydate",buydate),
                                              new SqlParameter("@notes",notes),
                                                new SqlParameter("@prev1",prev1),
                                                  new SqlParameter("@prev2",prev2),
                                              new SqlParameter("@lastopusername",lastopusername)
                              };


            return DBHelper.Instance.ExeScalar(sql, pars);
        }

        /// <summary>
        /// Rewrites every software column for the row matched by id; the parameter order differs
        /// from the AddSoft signature, so callers must follow this one.
        /// </summary>
        public static void UpdateSoft( string softwarename, string manufacture, string serialno, string types, DateTime buydate,string prev1,string prev2,  string notes, string lastopusername, int id)
        {
            string sql = @"
  
update helpdesk_software
         set
           softwarename=@softwarename,
manufacture=@manufacture,
serialno=@serialno,
types=@types,
buydate=@buydate, 
 
prev1=@prev1,
prev2=@prev2,
notes=@notes,lastopusername=@lastopusername where id=@id
           
";
            SqlParameter[] pars ={  new SqlParameter("@softwarename",softwarename),
                                             new SqlParameter("@serialno",serialno),
                                             new SqlParameter("@types",types),
                                             new SqlParameter("@manufacture",manufacture),
                                             new SqlParameter("@buydate",buydate),
                                              new SqlParameter("@notes",notes),
                                                new SqlParameter("@prev1",prev1),
                                                  new SqlParameter("@prev2",prev2),
                                              new SqlParameter("@lastopusername",lastopusername),
                                              new SqlParameter("@id",id)
                              };
            DBHelper.Instance.ExeNonquery(sql, pars);
        }
    }
}
