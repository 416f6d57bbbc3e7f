/*
 * Provides a file manager over the web application's directory, and only while
 * HelpdeskHelper.EnableWebMgrFile allows it. A tree of folders is expanded lazily through
 * BindTree, and a grid lists the items of one folder through BindGv. The current folder's virtual
 * path is kept in view state (CurrentNodeValuePath) and mirrored in lbl_currentpath. Tree
 * selection and opening a folder from the grid update both, while delete and open-file commands
 * read them. Row binding picks icons and commands per item, and the row commands open folders,
 * open files in a new window, or delete files and folders.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using Helpdesk.BLL;

namespace Vote.Admin
{
    public partial class File_Mgr : AdmBase
    {
        /// <summary>
        /// Physical path of the application root, computed once per page instance and shown in
        /// lb_root.
        /// </summary>
        private string rootDirectory = System.Web.HttpContext.Current.Server.MapPath("~/");
        /// <summary>
        /// Virtual folder path for row commands, kept in view state so it survives postbacks. It is
        /// null until a folder is opened or a tree node is selected.
        /// </summary>
        private string CurrentNodeValuePath
        {
            get { return ViewState["CurrentNodeValuePath"] as string; }
            set { ViewState["CurrentNodeValuePath"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The root path is shown before the feature check, so it appears even when file
            // management is disabled.
            lb_root.Text = rootDirectory;

            if (!HelpdeskHelper.EnableWebMgrFile())
            {
                Helper.Result(this, "系统管理员禁用了文件在线管理，要启用，请将app_data/too.xml里的enableWebMgrFile设置为1");
                return;
            }

            if (!this.Page.IsPostBack)
            {
                TreeNode tn = new TreeNode();

                tn.Text = "服务器文档";
                tn.Value = "~/";
                // The root's children are not built up front but added when the node is expanded.
                tn.PopulateOnDemand = true;

                tvFolders.Nodes.Add(tn);
                // The grid starts at the root while CurrentNodeValuePath stays null;
                // GvFolderItems_RowCommand later replaces the null with "~".
                BindGv("~/");
                lbl_currentpath.Text = "~/";
            }


        }

        protected void GvFolderItems_RowDataBound(object sender, GridViewRowEventArgs args)
        {
            string extension = "";

            // Header and footer rows carry no item, so only data rows, which hold a DirectoryInfo
            // or a FileInfo, are decorated.
            if (args.Row.RowType == DataControlRowType.DataRow)
            {

                ImageButton imgBtn = (ImageButton)args.Row.FindControl("btnItemIcon");
                LinkButton lnkBtn = (LinkButton)args.Row.FindControl("btnItemName");

                ImageButton ibdel = (ImageButton)args.Row.FindControl("ib_del");
                ImageButton ibedit = (ImageButton)args.Row.FindControl("ib_edit");
                HiddenField hf = (HiddenField)args.Row.FindControl("hf_isfolder");


                // Folders get no edit button and hf_isfolder "1". The delete command reads that
                // flag to choose Directory.Delete over File.Delete.
                if (args.Row.DataItem is DirectoryInfo)
                {

                    imgBtn.ImageUrl = "~/admin/icon/folder.gif";
                    imgBtn.CommandName = "OpenFolder";
                    lnkBtn.CommandName = "OpenFolder";
                    ibedit.Visible = false;
                    hf.Value = "1";

                }
                else
                {
                    hf.Value = "0";
                    imgBtn.CommandName = "OpenFile";
                    lnkBtn.CommandName = "OpenFile";

                    FileInfo file = (FileInfo)args.Row.DataItem;
                    extension = file.Extension.ToLower();
                    imgBtn.ImageUrl = "~/admin" + FileIcon.GetIcon(extension);
                    Label lblSize = (Label)args.Row.FindControl("lblSize");
                    // The size uses integer division by 1000: 1999 bytes shows "1 KB" and 999
                    // bytes shows "0 KB".
                    lblSize.Text = string.Format("{0:N0} KB", (file.Length / 1000));
                }

            }
        }
        protected void GvFolderItems_RowCommand(object sender, GridViewCommandEventArgs args)
        {
            string commandName = args.CommandName.ToString();
            string commandArg = (string)args.CommandArgument;


            // A null path becomes "~" so that appending "/" and a name gives "~/name".
            if (string.IsNullOrEmpty(CurrentNodeValuePath))
            {
                CurrentNodeValuePath = "~";
            }
            string strPath = "";

            switch (commandName)
            {
                case "OpenFolder":

                    // Each opened folder appends its name: "~" then "docs" gives "~/docs", and
                    // then "img" gives "~/docs/img".
                    strPath = CurrentNodeValuePath + "/" + commandArg;
                    CurrentNodeValuePath = strPath;
                    lbl_currentpath.Text = strPath;
                    BindGv(strPath);

                    break;
                case "OpenFile":
                    // The file URL is built from the label rather than the view-state path. It is
                    // resolved to a client URL and JavaScript-encoded before being placed in the
                    // quoted script string.
                    Page.RegisterClientScriptBlock("file", "<script>window.open('" + HttpUtility.JavaScriptStringEncode(Page.ResolveUrl(lbl_currentpath.Text + "/" + commandArg)) + "');</script>");

                    break;

                case "DeleteFolder":
                    // The row is reached as the button's parent (the cell) and that cell's parent
                    // (the row).
                    GridViewRow row = (GridViewRow)((ImageButton)args.CommandSource).Parent.Parent;
                    HiddenField hf_isfolder = (HiddenField)row.FindControl("hf_isfolder");


                    // The physical target combines the current virtual folder with the command
                    // argument.
                    string filepath = Request.MapPath(CurrentNodeValuePath + "/" + commandArg);
                    try
                    {
                        if (hf_isfolder.Value == "1")
                        {

                            // A recursive delete removes the folder together with all of its
                            // contents.
                            Directory.Delete(filepath, true);
                        }
                        else
                        {
                            File.Delete(filepath);
                        }
                    }
                    catch
                    {

                        // Any failure only shows an alert. The grid is rebound afterwards either
                        // way.
                        Page.RegisterClientScriptBlock("file", "<script>alert('删除失败，可能文件夹正在使用');</script>");
                    }

                    BindGv(lbl_currentpath.Text);

                    break;



            }
        }

        protected void TvFolders_SelectedNodeChanged(object sender, EventArgs args)
        {
            try
            {
                // Selecting a node sets both the view-state path and the label to the node's
                // value, so later row commands build on it. Any failure redirects to
                // /accessdeny.aspx.
                CurrentNodeValuePath = lbl_currentpath.Text = tvFolders.SelectedNode.Value;
                BindGv(tvFolders.SelectedNode.Value);
            }
            catch
            {
                Response.Redirect("/accessdeny.aspx");
            }
        }



        /// <summary>

        /// 响应节点的菜单数据绑定事件

        /// </summary>

        /// <param name="sender">事件源</param>

        /// <param name="e">事件参数.</param>

        public void PopulateNode(Object source, TreeNodeEventArgs e)
        {

            //根据参数绑定树型菜单节点的下级节点的菜单数据

            BindTree(e.Node);

        }



        /// <summary>

        /// 根据选中节点的值读取下级菜单

        /// </summary>

        /// <param name="node">基础菜单</param>

        public void BindTree(TreeNode node)
        {

            // Maps the node's value to a physical folder and adds one child node per subfolder,
            // with each child's value derived from its parent's.
            string path = "";

            string[] directories;

            TreeNode tnChild;

            TreeNode tn = node;
            string vp = "";

            string child = "";

            try
            {

                //从基础菜单节点对象获得基础菜单节点的Value属性值（NodeValuePath）,

                //将获得的路径转为服务器路径

                path = Request.MapPath(tn.Value,              //基础菜单显示的寻址路径

                                               Request.ApplicationPath,       //应用程序路径

                                               false);

                //读取服务器文件目录，返回字符串数组

                directories = System.IO.Directory.GetDirectories(path);

                // Child values always start with "~" and have trailing slashes trimmed, so "~/"
                // plus "docs" gives "~/docs" and "/docs" plus "sub" gives "~/docs/sub".
                foreach (string directory in directories)
                {
                    child = Path.GetFileName(directory);

                    try
                    {
                        if (tn.Value.StartsWith("~"))
                        {
                            vp = tn.Value.TrimEnd(_slashArray) + "/" + child;

                        }
                        else
                        {
                            vp = "~" + tn.Value.TrimEnd(_slashArray) + "/" + child;

                        }



                        tnChild = new TreeNode(child, vp);

                        // Only children that have their own subfolders are marked to populate on
                        // demand, so leaf folders cannot be expanded.
                        if ((System.IO.Directory.GetDirectories(directory).Length > 0) == true)
                        {
                            tnChild.PopulateOnDemand = true;
                        }




                        // A child whose folder cannot be read is skipped by the inner catch. If
                        // the parent folder itself fails, the outer catch leaves the node with no
                        // children.
                        tn.ChildNodes.Add(tnChild);
                    }
                    catch
                    {

                    }


                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Lists the folder's files and folders ordered by the numeric FileAttributes value. A
        /// plain folder (Directory, 16) sorts before an archived file (Archive, 32), while a
        /// read-only file (1) sorts ahead of both.
        /// </summary>
        public void BindGv(string path)
        {
            System.IO.FileSystemInfo[] fsi = new
                       System.IO.DirectoryInfo(Server.MapPath(path)).GetFileSystemInfos();
            var fsiDataSource = from f in fsi
                                orderby f.Attributes
                                select f;


            gvFolderItems.DataSource = fsiDataSource;
            gvFolderItems.DataBind();
        }
        /// <summary>
        /// Separator array used by TrimEnd when building child paths.
        /// </summary>
        static readonly char[] _slashArray = new[] { '/' };

    }
}
