/*
 * Add and edit form for knowledge-base categories stored as a tree in helpdesk_kbcategory. In that
 * table, parentid links each row to its parent (0 for the root), and path holds the chain of ids,
 * for example ".3.7.". Page_Load fills the indented parent drop-down and the role checkboxes, and
 * when the query string has an id it loads that row for editing. btnAdd_Click either inserts
 * through InsertDept, which builds the new path, or updates the row and rewrites the path of the
 * row and its descendants. del_Click removes a category only when it has no children. Saves and
 * deletes clear the "portal_pages" and "kbase_cat" cache entries.
 */
using System;
using System.Data;
 
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace helpdesk.helpdesk
{
    public partial class Kbase_category : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // The navigation control sits in the placeholder of the master's own master, so the
            // lookup goes up two levels. If either FindControl finds nothing, the following lines
            // fail with a NullReferenceException.
            ContentPlaceHolder cph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            //以下语句的作用是点亮相应的超级链接，这样做的效果比js的效果更好
            KBaseNav nav = cph.FindControl("Kbase1") as KBaseNav;
            nav.CurrentIndex = 3;

            if (!IsPostBack)
            {
               
                // Edit mode depends only on the presence of id, so an empty id still counts as
                // edit mode and then fails in int.Parse below.
                bool editflag = false;
                if (Request.QueryString["id"] != null)
                {
                    editflag = true;
                }

                // The parent list must be bound before the add and edit branches below try to
                // preselect an item in it.
                BindDropdownList();
                //绑定权限列表
                DataTable dtroles = new DataTable();
                dtroles = UsersHelper.GetAllRoles();
                // Both text and value are the role name, so the note column stores role names.
                cbl_role.DataSource = dtroles;
                cbl_role.DataTextField = "rolename";
                cbl_role.DataValueField = "rolename";
                cbl_role.DataBind();

                if (!editflag)
                {
                    //add项目
                    add.Text = "添加类别";
                    // btnAdd_Click writes Session["parentid"], so after a save the next add form
                    // opens with the same parent preselected.
                    if (Session["parentid"] != null)
                    {
                        try
                        {
                            // FindByValue returns null when the remembered parent is no longer in
                            // the list. The empty catch absorbs the resulting
                            // NullReferenceException and keeps the default selection.
                            parentname.Items.FindByValue(Session["parentid"].ToString()).Selected = true;
                        }
                        catch
                        {
                        }
                    }

                }
                if (editflag)
                {    //判断不是添加，是编辑
                    del.Visible = true;
                    add.Text = "更新类别";
                    // int.Parse throws on a non-numeric id, and Rows[0] throws when no category
                    // has that id. Neither exception is caught here.
                    DataRow r = DBHelper.Instance.ExeDataSet(" select * from helpdesk_kbcategory where id=" + int.Parse(Request.QueryString["id"])).Tables[0].Rows[0];
                    hf_catname.Value = catname.Text = r["catname"].ToString();
                    string pid = r["parentid"].ToString();
                    hf_pid.Value = pid;
                    orderid.Text = r["orderid"].ToString();
                    // The form has no visible editor for types. This hidden field carries the
                    // value through the postback so that btnAdd_Click writes the same value back.
                    hf_types.Value = r["types"].ToString();
                    try
                    {
                        // This is the same null-tolerant selection as in add mode, applied here to
                        // the category's current parent.
                        parentname.Items.FindByValue(pid).Selected = true;
                    }
                    catch
                    {
                    }
                    //读取权限数据,勾选相应权限
                    try
                    {
                        // note holds the role string that btnAdd_Click built with
                        // Helper.GetCheckBoxListText. Any failure while restoring the ticks is
                        // ignored.
                        Helper.SetCheckBoxListText(r["note"].ToString(), cbl_role);
                    }
                    catch
                    {
                    }

                }

            }

        }

        
        protected void BindDropdownList()
        {
          
             // The rows are read in orderid order. CreateLevelDropDown marks the table's rows
             // deleted as it walks them, so the table is not used again after that.
             DataTable dt = DBHelper.Instance.ExeDataSet(" select * from helpdesk_kbcategory  order by orderid asc ").Tables[0];
            //这里实际上是先构造一个layoutdata，然后把layoutdata绑定到下拉框            
            CreateLevelDropDown(parentname, dt);
            
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Both cache entries are cleared before any validation runs, so even a rejected save
            // forces them to reload.
            Cache.Remove("portal_pages");
            Cache.Remove("kbase_cat");
            string id =Request.QueryString["id"];
             
           
            
            bool editflag = false;
            if (Request.QueryString["id"] != null)
            {
                editflag = true;
            }
            
       
            
            ////添加类别

            string cname = catname.Text;
            string roles= Helper.GetCheckBoxListText(cbl_role);
            // A DropDownList reports a SelectedItem whenever it has items. The fallback to root 0
            // therefore applies only when the list is empty.
            string parentid = parentname.SelectedItem == null ? "0" : parentname.SelectedItem.Value;  

            // An empty sort order becomes 0. Any other non-numeric text makes int.Parse throw
            // further down.
            string _orderid = orderid.Text == "" ? "0" : orderid.Text;


            // The parent is stored before the checks below, so it is remembered even when the save
            // is rejected.
            Session["parentid"] = parentid;
            if(!editflag)
            {
                // Only new categories are checked here. Edits get their duplicate-name check
                // inside the SQL batch further down.
                if (IsCategoryConflict(int.Parse(parentid), cname))
                {
                    Helper.Result(this, "类别名称已经存在");
                    return;
                }
            }


            if (!editflag)
            {
                //insert modle
                InsertDept(int.Parse(parentid), cname,roles,int.Parse(_orderid), hf_types.Value);


                Helper.Result(this, "操作成功", "kbase_catlist.aspx");
            }

            else
            {
                //update model
                if (id == parentname.SelectedItem.Value)
                {
                    Helper.Result(this, "无法将自己类移动到自己类中");
                    return;
                }
                // oldpath is this category's current path, for example ".3.7.". The new parent's
                // path is read next, or "." is used when the target is the root.
                string oldpath = DBHelper.Instance.ExeScalar("select path from helpdesk_kbcategory where id=" + int.Parse(id)).ToString();

                string newpath = "";
                if (parentname.SelectedItem.Value != "0")
                { 
                    newpath = DBHelper.Instance.ExeScalar("select path from helpdesk_kbcategory where id=" + int.Parse(parentname.SelectedItem.Value)).ToString();
                }
                else
                { newpath = "."; }
                // If the target parent's path contains ".id.", that parent lies inside this
                // category's own subtree. For example, moving 3 under 7, whose path is ".3.7.", is
                // refused because ".3." appears in that path.
                if (newpath.Contains("." + int.Parse(id) + "."))
                {
                    Helper.Result(this, "无法将自己类移动到自己类中");
                    return;
                }



                SqlParameter[] param = new SqlParameter[]{ 
                   new SqlParameter("@newcatname",cname),
                    new SqlParameter("@newparentid",parentid),
                    new SqlParameter("@orderid",_orderid),
                       new SqlParameter("@note",roles),
                       new SqlParameter("@types",hf_types.Value),
                     new SqlParameter("@currentid",id), 
                      };

                // The batch compares the stored parent with the new one. If the parent changes,
                // the whole row is updated only when the new parent has no child with this name;
                // otherwise the batch returns -1. If the parent stays the same, the name changes
                // only when no row under that parent (this row included) already has it. In every
                // other case orderid, note and types are still saved and the batch returns 1, so
                // keeping the same name counts as success.
                string sql = @"
                
 
 
 
declare @parentid int
declare @catname nvarchar(500)

  

select @catname=catname, @parentid=parentid from helpdesk_kbcategory where id=@currentid

if(@parentid!=@newparentid)
 begin
 if(not exists( select * from helpdesk_kbcategory where parentid=@newparentid and catname=@newcatname))
  begin
    update helpdesk_kbcategory set catname=@newcatname,parentid=@newparentid ,orderid=@orderid,note=@note,types=@types where id=@currentid
  select 1  
  end
 else
begin
 select -1
end

end

else

begin
/* 自己类别更新 */
 
if(not exists( select * from helpdesk_kbcategory where parentid=@newparentid and catname=@newcatname))
 begin
    update helpdesk_kbcategory set catname=@newcatname, orderid=@orderid,note=@note,types=@types where id=@currentid
   select 1  

 end
  else

begin
    update helpdesk_kbcategory set   orderid=@orderid,note=@note,types=@types where id=@currentid
select 1
end
 
end
 
   ";

              // A null or DBNull result is reported as a system error, and no path is changed.
              object cnt=   DBHelper.Instance.ExeScalar(sql, param);
                if (cnt == DBNull.Value || cnt==null)
                {
                    Helper.Result(this, "系统发生错误，请联系管理员");
                    return;
                }
                // 1 means the row was saved; -1 means the name clashed under the new parent.
                if (int.Parse(cnt.ToString()) > 0)
                {
                    //更新path
                    string newpath1 = newpath + id + ".";
                    // Example: moving 7 (old path ".3.7.") under 5 (path ".5.") gives newpath1
                    // ".5.7.". The replace then turns ".3.7.9." into ".5.7.9.", and a move to the
                    // root gives ".7.". When the parent is unchanged, the old and new paths are
                    // equal and nothing moves.
                    string sql1 = " update helpdesk_kbcategory set   path=replace(path,@oldpath,@newpath)";
                    SqlParameter[] param1 = new SqlParameter[]{ 
                        new SqlParameter("@oldpath",oldpath),
                        new SqlParameter("@newpath",newpath1)
                      };
                    DBHelper.Instance.ExeNonquery(sql1, param1);

                    // This sets this row's path to the computed value directly, regardless of what
                    // the replace above matched.
                    string sql2 = " update helpdesk_kbcategory set path='" + newpath1 + "' where id=" + int.Parse(id);
                    DBHelper.Instance.ExeNonquery(sql2);
                    Helper.Result(this, "操作成功", "kbase_catlist.aspx");
                }
                else
                {
                    Helper.Result(this, "操作失败，类别名称已经存在");
                }
            }
        }

      
        /// <summary>
        /// Inserts one category, then sets its path, which the insert does not supply;
        /// SCOPE_IDENTITY returns the new id. A root category gets ".id." (new id 12 gives ".12.").
        /// A child gets its parent's path plus "id." (parent path ".3." gives ".3.12.").
        /// </summary>
        public static void InsertDept(int _parentId, string _catname, string _note,int _orderid,string _types)
        {
            //insert model
            string sql =
@"
insert into helpdesk_kbcategory 
(catname,parentid,orderid,note,types) values(@catname,@parentid,@orderid,@note,@types);
 select SCOPE_IDENTITY();
";
            SqlParameter[] param = new SqlParameter[]{ 
                new SqlParameter("@catname",_catname),
                new SqlParameter("@parentid",_parentId), 
                   new SqlParameter("@orderid",_orderid),
                      new SqlParameter("@note",_note),
                  new SqlParameter("@types",_types) 
                  };

           string newid= DBHelper.Instance.ExeScalar(sql,param).ToString();
           if (_parentId == 0)
           {
               DBHelper.Instance.ExeNonquery(" update helpdesk_kbcategory set path='."+newid+".' where id="+newid);
               return;
           }
           // The parent's path is read and extended in one batch, so the child's path always
           // builds on whatever the parent has stored.
           DBHelper.Instance.ExeNonquery(" declare @path nvarchar(200)  select @path=path from helpdesk_kbcategory where id="+_parentId+ " ; update helpdesk_kbcategory set path=@path+'" + newid + ".' where id="+newid);

        }
        protected void del_Click(object sender, EventArgs e)
        {
            Cache.Remove("portal_pages");
            Cache.Remove("kbase_cat");
            string sid = Request.QueryString["id"];
            if (sid != null)
            {
                // Deletion is refused while any category names this one as its parent, so this
                // method never leaves children pointing at a removed row.
                int count = int.Parse(DBHelper.Instance.ExeScalar("select count(*) from  helpdesk_kbcategory  where parentid=" + int.Parse(sid)).ToString());
                if (count > 0)
                {

                    Helper.Result(this, "请先删除子类");
                    return;
                }
                DBHelper.Instance.ExeNonquery(" delete from helpdesk_kbcategory where id=" + int.Parse(sid));
                Helper.Result(this, "操作成功", "kbase_catlist.aspx");
            }
        }
        public static DataTable GetDept()
        {
            string sql = " select * from  helpdesk_kbcategory    order by orderid asc ";
            return DBHelper.Instance.ExeDataSet(sql).Tables[0];
        }
        /// <summary>
        /// Rows[0] throws IndexOutOfRangeException when no category has the given id.
        /// </summary>
        public static DataRow GetDeptById(int id)
        {
            DataTable dt = DBHelper.Instance.ExeDataSet("select * from  helpdesk_kbcategory where id=" + id).Tables[0];
            return dt.Rows[0];
        }
        /// <summary>
        /// Returns the direct children of pid, or an empty collection when it has none.
        /// </summary>
        public static DataRowCollection GetDeptsByParentId(int pid)
        {
            DataTable dt = DBHelper.Instance.ExeDataSet("select * from  helpdesk_kbcategory where parentid=" + pid).Tables[0];
            return dt.Rows;
        }

        /// <summary>
        /// 拼装部门，可以显示缩进，使层次关系明显
        /// </summary>
        /// <param name="ddlst"></param>
        /// <param name="dt"></param>
        public static void CreateLevelDropDown(DropDownList ddlst, DataTable dt)
        {
            // Walks the tree depth first from every row with parentid 0 and collects the items in
            // display order before adding them in one call. Rows whose parent chain never reaches
            // 0 are not listed. The items are appended after whatever the list already holds.
            ArrayList items = new ArrayList();
            DataRow[] rows = dt.Select("parentid=0");
            foreach (DataRow row in rows)
            {
                CreateLevelDropDownAssistant(dt, ref items, row, string.Empty);
            }
            ListItem[] listitems = new ListItem[items.Count];
            items.CopyTo(listitems);
            ddlst.Items.AddRange(listitems);

        }

        /// <summary>
        /// Adds the item for parentRow and then recurses into its children: every child except the
        /// last gets "├" appended, and the last gets "└". Before appending, the header's "├"
        /// becomes "│", and then "└" becomes "├". Example: a grandchild under a middle child gets
        /// "│├" or "│└", and one under the last child gets "├├" or "├└".
        /// </summary>
        public static void CreateLevelDropDownAssistant(DataTable dt, ref ArrayList items, DataRow parentRow, string curHeader)
        {
            ListItem item = new ListItem(curHeader + parentRow["catname"].ToString(), parentRow["id"].ToString());
            items.Add(item);//for added the selected child node
            // Marking the row deleted drops it from later dt.Select results, so no row is listed
            // twice, and the caller's table keeps these rows in the Deleted state. Name and id are
            // read before this call because a deleted row's current values can no longer be read.
            parentRow.Delete();

            DataRow[] childRows = dt.Select("parentid='" + item.Value + "'");
            // The loop stops one short of the end so that the last child can be handled below with
            // the closing "└" marker.
            for (int i = 0; i < childRows.Length - 1; i++)
            {
                CreateLevelDropDownAssistant(dt, ref items, childRows[i], curHeader.Replace("├", "│").Replace("└", "├") + "├");
            }
            if (childRows.Length > 0)
            {
                CreateLevelDropDownAssistant(dt, ref items, childRows[childRows.Length - 1], curHeader.Replace("├", "│").Replace("└", "├") + "└");
            }
        }




        /// <summary>
        /// Counts the categories under pid that have this name, as the database compares names, and
        /// returns true when at least one exists.
        /// </summary>
        public static bool IsCategoryConflict(int pid, string catname)
        {
            string sql = "select count(*) from helpdesk_kbcategory  where parentid=" + pid + " and catname=@catname";
            SqlParameter[] param = new SqlParameter[]{ 
                new SqlParameter("@catname",catname)
                  };
            int i = int.Parse(DBHelper.Instance.ExeScalar(sql, param).ToString());
            if (i > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Returns to the list without saving anything.
            Response.Redirect("kbase_catlist.aspx");
        }

        
    }
}
