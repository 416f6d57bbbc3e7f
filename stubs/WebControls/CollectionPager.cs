// Stand-in for the third-party control SiteUtils.CollectionPager (pages a data source through
// PagedDataSource and renders page links that keep the other query-string keys).
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SiteUtils
{
    public class CollectionPager : WebControl
    {
        private int _pageSize = 10;
        private PagedDataSource _paged;

        public int PageSize { get { return _pageSize; } set { _pageSize = value; } }
        private const string QueryStringKey = "page";
        public object DataSource { get; set; }
        public Control BindToControl { get; set; }

        public PagedDataSource DataSourcePaged
        {
            get
            {
                if (_paged == null)
                {
                    _paged = new PagedDataSource();
                    _paged.DataSource = (IEnumerable)DataSource;
                    _paged.AllowPaging = true;
                    _paged.PageSize = PageSize;
                    int page;
                    int.TryParse(HttpContext.Current.Request.QueryString[QueryStringKey], out page);
                    _paged.CurrentPageIndex = System.Math.Max(0, System.Math.Min(page - 1, _paged.PageCount - 1));
                }
                return _paged;
            }
        }

        protected override void Render(HtmlTextWriter w)
        {
            if (DataSource == null || DataSourcePaged.PageCount <= 1)
            {
                return;
            }
            NameValueCollection qs = HttpUtility.ParseQueryString(Page.Request.QueryString.ToString());
            w.Write("<div class=\"pager\">");
            for (int i = 1; i <= DataSourcePaged.PageCount; i++)
            {
                if (i == DataSourcePaged.CurrentPageIndex + 1)
                {
                    w.Write("<span>" + i + "</span> ");
                    continue;
                }
                qs[QueryStringKey] = i.ToString();
                w.Write("<a href=\"?" + HttpUtility.HtmlAttributeEncode(qs.ToString()) + "\">" + i + "</a> ");
            }
            w.Write("</div>");
        }
    }
}
