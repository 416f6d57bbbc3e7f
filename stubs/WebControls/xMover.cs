// Stand-in for the third-party control Dotnetcms.Controls.xMover (a two-list item mover).
// Only what the helpdesk calls: LeftItems, RightItems, kept across postbacks.
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dotnetcms.Controls
{
    public class xMover : WebControl, IPostBackDataHandler
    {
        private readonly ListItemCollection _left = new ListItemCollection();
        private readonly ListItemCollection _right = new ListItemCollection();

        public ListItemCollection LeftItems { get { return _left; } }
        public ListItemCollection RightItems { get { return _right; } }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresPostBack(this);
        }

        protected override object SaveViewState()
        {
            return new object[] { base.SaveViewState(), Pack(_left), Pack(_right) };
        }

        protected override void LoadViewState(object state)
        {
            object[] s = (object[])state;
            base.LoadViewState(s[0]);
            Unpack((string)s[1], _left);
            Unpack((string)s[2], _right);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string right = postCollection[UniqueID + "$right"];
            if (right != null)
            {
                Unpack(right, _right);
            }
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        private static string Pack(ListItemCollection items)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ListItem i in items)
            {
                sb.Append(i.Text.Replace("\t", " ").Replace("\n", " ")).Append('\t').Append(i.Value.Replace("\t", " ").Replace("\n", " ")).Append('\n');
            }
            return sb.ToString();
        }

        private static void Unpack(string packed, ListItemCollection items)
        {
            items.Clear();
            foreach (string line in packed.Split('\n'))
            {
                int tab = line.IndexOf('\t');
                if (tab >= 0)
                {
                    items.Add(new ListItem(line.Substring(0, tab), line.Substring(tab + 1)));
                }
            }
        }

        protected override void Render(HtmlTextWriter w)
        {
            string id = ClientID;
            w.Write("<table id=\"" + id + "\"><tr><td><select id=\"" + id + "_l\" multiple=\"multiple\" size=\"12\" style=\"width:220px\">");
            RenderOptions(w, _left);
            w.Write("</select></td><td><input type=\"button\" value=\"&gt;\" onclick=\"xMoverMove('" + id + "','_l','_r')\" /><br />");
            w.Write("<input type=\"button\" value=\"&lt;\" onclick=\"xMoverMove('" + id + "','_r','_l')\" /></td><td><select id=\"" + id + "_r\" multiple=\"multiple\" size=\"12\" style=\"width:220px\">");
            RenderOptions(w, _right);
            w.Write("</select><input type=\"hidden\" id=\"" + id + "_h\" name=\"" + UniqueID + "$right\" value=\"" + HttpUtility.HtmlAttributeEncode(Pack(_right)) + "\" /></td></tr></table>");
            w.Write("<script type=\"text/javascript\">function xMoverMove(id,from,to){var f=document.getElementById(id+from),t=document.getElementById(id+to);"
                + "for(var i=f.options.length-1;i>=0;i--){if(f.options[i].selected){t.appendChild(f.options[i]);}}"
                + "var r=document.getElementById(id+'_r'),s='';for(var j=0;j<r.options.length;j++){s+=r.options[j].text+'\\t'+r.options[j].value+'\\n';}"
                + "document.getElementById(id+'_h').value=s;}</script>");
        }

        private static void RenderOptions(HtmlTextWriter w, ListItemCollection items)
        {
            foreach (ListItem i in items)
            {
                w.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(i.Value) + "\">" + HttpUtility.HtmlEncode(i.Text) + "</option>");
            }
        }
    }
}
