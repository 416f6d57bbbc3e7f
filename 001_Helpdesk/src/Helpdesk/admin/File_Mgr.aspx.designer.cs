namespace Vote.Admin
{
    public partial class File_Mgr
    {
        protected global::System.Web.UI.WebControls.TreeView tvFolders;
        protected global::System.Web.UI.WebControls.Label lbl_currentpath;
        protected global::System.Web.UI.WebControls.Label lb_root;
        protected global::System.Web.UI.WebControls.GridView gvFolderItems;
    }
}
