/*
 * Builds a fill-in form for one activity, chosen by the activeid query value, and stores one
 * submission for it in survery_lists. Page_Init reads the activity row and disables Button1 when
 * the form cannot be submitted. It then turns each survery_subjects row into server controls
 * inside the content panel: paired rows share a table row through AddCell, and other rows get a
 * full row through AddSingleLine. Page_Load fills the contact boxes from the signed-in user's
 * record on the first request only. Button1_Click reads the same subject rows, finds each control
 * by "ctrl" plus its subject id, and writes the answers into columns ctrl1 to ctrl30. Because the
 * controls are created in code, Page_Init must rebuild them on every request, postbacks included,
 * before the click handler can read their posted values.
 */
using System;
using System.Collections;


using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Mail;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace helpdesk.helpdesk
{
    /// <summary>
    /// Every dynamic control goes into the content panel as a flat run of Literal markup fragments
    /// and controls, so table tags open and close only through the order in which the pieces are
    /// added.
    /// </summary>
    public class Pages : System.Web.UI.Page
    {
        /// <summary>
        /// Fields bound to controls declared in the page markup; truename, dept, email and mobile
        /// feed the contact columns of the inserted row, and Button1 is the submit button whose
        /// Enabled state carries the checks made in Page_Init.
        /// </summary>
        protected HtmlForm form1;
        protected Label lbl_title;
        protected Label lbl_expiredate;
        protected Panel pnl_intro;
        protected Label lbl_intro;
        protected TextBox truename;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox dept;
        protected TextBox mobile;
        protected TextBox email;
        protected Panel content;
        protected Button Button1;

        /// <summary>
        /// Activity id as text, concatenated into the queries on this page; it stays "0" until
        /// Page_Init or Button1_Click copies it from the query string, and Page_Init does so only
        /// after the value has parsed as an int.
        /// </summary>
        public string activeid = "0";
        //是否为报名系统
        public bool isvote = true;
   
        /// <summary>
        /// Runs after Page_Init and copies the signed-in user's display name, department, email and
        /// phone into the contact boxes. It is skipped on postback so that what the user typed is
        /// kept, and it is skipped when GetUserId is not positive. Rows[0] expects GetUserInfoById
        /// to return at least one row; an empty table throws here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack && UserHelper.GetUserId > 0)
            {
                DataTable du = UsersHelper.GetUserInfoById(UserHelper.GetUserId);
                this.truename.Text = du.Rows[0]["displayname"].ToString();
                this.dept.Text = du.Rows[0]["department"].ToString();
                this.email.Text = du.Rows[0]["email"].ToString();
                this.mobile.Text = du.Rows[0]["tel"].ToString();
         
            }
        }
       
        /************************************************************************************/
        //初始化
        /************************************************************************************/

        protected void Page_Init(Object sender, EventArgs e)
        {
            // ASP.NET calls Page_Init on every request, before posted values are loaded, which is
            // why the form is built here; isSingleRow holds the full-width flag of the subject row
            // currently being placed.
            bool isSingleRow = false;

            // The parse only validates the query value: when activeid is missing or not an
            // integer, int.Parse throws and the method returns with no controls built and Button1
            // left as declared in markup.
            try
            {
                int.Parse(Request.QueryString["activeid"]);
            }
            catch { return; }
           
            if (Request.QueryString["activeid"] != null)
            {
                // Keeps the raw query text, for example "12", which is then spliced into the SQL
                // below.
                activeid = Request.QueryString["activeid"];
            }

            SqlDataReader dr;

            // Read moves to the first row; when the id matches no activity, the reader is closed,
            // Button1 is disabled and no form controls are created.
            dr = DBHelper.Instance.ExeDataReader(" select * from survery_defineactive where id=" + activeid);
            dr.Read();
            if (!dr.HasRows)
            {
                dr.Close();
                Button1.Enabled = false;
                return;
            }
            // The title goes to both the heading label and the browser title; Header is non-null
            // only when the page's head element runs at server.
            lbl_title.Text = dr["title"].ToString();
            Header.Title = dr["title"].ToString();
            // Start and end come back through their string form and are parsed again; a value
            // equal to 1900-1-1 counts as no bound, so the matching check below is skipped.
            DateTime begintime = DateTime.Parse(dr["begintime"].ToString());
            DateTime endtime = DateTime.Parse(dr["endtime"].ToString());
            bool ispublic = dr["ispublicresult"].ToString() == "1";
            // Only the text "1" allows repeat submissions; any other value, null included, limits
            // the user to one.
            bool allowmultivote = dr["allowmultivote"].ToString() == "1";
            dr.Close();

            // Example: with begintime 1900-1-1 and endtime one day ago, only the second check
            // fires and the button is disabled with the ended message. If both checks fire, the
            // end message is written last and is the one shown.
            if (begintime != DateTime.Parse("1900-1-1") && begintime > DateTime.Now)
            {
                Button1.Enabled = false;
                Button1.Text = "提交还未开始";
            }
            if (endtime != DateTime.Parse("1900-1-1") && endtime < DateTime.Now)
            {
                Button1.Enabled = false;
                Button1.Text = "提交已经结束";
              
            }

            

            // When only one submission is allowed, any survery_lists row already holding this user
            // id and activity id disables the button with the already-submitted message.
            if (!allowmultivote)
            {
                int has = int.Parse((DBHelper.Instance.ExeScalar(" select count(*) from survery_lists where uid=" + UserHelper.GetUserId + " and activeid=" + activeid)).ToString());
                if (has > 0)
                {
                    Button1.Enabled = false;
                    Button1.Text = "您已经提交";
                }
            }



            // DISTINCT applies to all listed columns, so only rows that repeat every column
            // collapse into one. There is no ORDER BY, so the form layout follows whatever order
            // the database returns.
            string sql = @"SELECT  
             distinct  
             id,  col, mustfilled,
            types,  isSingleRow,
            subject , bad,[mid],good,coin FROM       
            survery_subjects  
            where activeid=" + activeid + "";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            // i is the index of the row after t. A row flagged "1" gets a full row of its own; any
            // other row is paired with the row after it. When a pair is drawn, the extra t++ at
            // the bottom of the body and the loop's own increment together step over the partner.
            int i = 0;
            for (int c = ds.Tables[0].Rows.Count, t = 0; t < c; t++)
            {
                i = t + 1;
                DataRow dr1 = ds.Tables[0].Rows[t];
                string types = dr1["types"].ToString();
                int col = int.Parse(dr1["col"].ToString());
                string subjects = dr1["subject"].ToString();
                string id = dr1["id"].ToString();
                // Control ids follow the "ctrl" plus subject id rule, which Button1_Click uses to
                // find the controls again and to pick the ctrlN column.
                string ctrlid = "ctrl" + id;
                bool mustfilled = dr1["mustfilled"].ToString() == "1";
                // Only "1" marks a full-width row here, while the partner checks below treat only
                // "0" as paired, so a null or other flag counts as paired for the current row but
                // as full-width for a partner.
                isSingleRow = dr1["IsSingleRow"].ToString() == "1";
                string badword = dr1["bad"].ToString();
                string midword = dr1["mid"].ToString();
                string goodword = dr1["good"].ToString();
                // col and coin go through int.Parse, so a subject row with a null or non-numeric
                // value in either column throws and stops the whole form from being built.
                int coin = int.Parse(dr1["coin"].ToString());

                // AddSingleLine is the only builder with a GroupOption case, so a GroupOption
                // subject shows its matrix only when it is drawn on a full-width path.
                if (isSingleRow)
                {
                    AddSingleLine(id, types, subjects, ctrlid, mustfilled, col, badword, midword, goodword, coin);
                    continue;
                }

                // Example with rows A(0), B(0), C(1): at t=0, B is the partner and A and B share
                // one table row; t then jumps to 2, where C takes a full row and continue skips
                // the extra t++. With A(0), B(1) instead, A gets a row padded with two empty cells
                // and B follows as its own full row.
                if (i <= c - 1)
                {
                    DataRow dr2 = ds.Tables[0].Rows[i];
                    // The partner is also a paired row, so both become half-row cells in one table
                    // row; AddCell writes only td cells, so the row tags are added around them
                    // here.
                    if (dr2["IsSingleRow"].ToString() == "0")
                    {
                        Literal rowStart = new Literal();
                        rowStart.Text = "<tr> ";
                        content.Controls.Add(rowStart);

                        AddCell(id, types, subjects, ctrlid, mustfilled, col);

                        // The partner's id, type, subject and column count are read from dr2
                        // rather than from the variables filled above.
                        AddCell(dr2["id"].ToString(), dr2["types"].ToString(), dr2["subject"].ToString(), "ctrl" + dr2["id"].ToString(),
                            dr2["mustfilled"].ToString() == "1", int.Parse(dr2["col"].ToString()));

                        Literal rowEnd = new Literal();
                        rowEnd.Text = "</tr> ";
                        content.Controls.Add(rowEnd);
                        
                    }
                    else
                    {
                      // The partner needs a full row, so the current subject's row is closed with
                      // two empty cells to keep four columns, and the partner is drawn afterwards
                      // by AddSingleLine, which writes its own row tags.
                      Literal rowStart = new Literal();
                        rowStart.Text = "<tr> ";
                        content.Controls.Add(rowStart);
                       
                    AddCell(id, types, subjects, ctrlid, mustfilled, col);
                        Literal rowEnd = new Literal();
                    rowEnd.Text = " <td>&nbsp;</td><td>&nbsp;</td></tr> ";
                      content.Controls.Add(rowEnd);


                        // The partner's own bad, mid and good words and coin count are passed,
                        // since the GroupOption case builds its rating scale from them.
                        AddSingleLine(dr2["id"].ToString(), dr2["types"].ToString(), dr2["subject"].ToString(), "ctrl" + dr2["id"].ToString(),
                        dr2["mustfilled"].ToString() == "1", int.Parse(dr2["col"].ToString()),
                        dr2["bad"].ToString(), dr2["mid"].ToString(), dr2["good"].ToString(), int.Parse(dr2["coin"].ToString()));

                        
                       
                    }
                }
                else
                {
                    // Reached only for the last row (t equals c - 1), so there is no partner and
                    // Rows[i - 1] is the current row again. It gets the padded half row; the
                    // AddSingleLine branch runs only when its flag is neither "0" nor "1".
                    DataRow dr2 = ds.Tables[0].Rows[i - 1];
                    if (dr2["IsSingleRow"].ToString() == "0")
                    {
                        Literal rowStart = new Literal();
                        rowStart.Text = "<tr> ";
                        content.Controls.Add(rowStart);

                        AddCell(dr2["id"].ToString(), dr2["types"].ToString(), dr2["subject"].ToString(), "ctrl" + dr2["id"].ToString(),
                            dr2["mustfilled"].ToString() == "1", int.Parse(dr2["col"].ToString()));

                        Literal rowEnd = new Literal();
                        rowEnd.Text = " <td>&nbsp;</td><td>&nbsp;</td></tr> ";
                        content.Controls.Add(rowEnd);
                    }
                    else
                    {
                        AddSingleLine(dr2["id"].ToString(), dr2["types"].ToString(), dr2["subject"].ToString(), "ctrl" + dr2["id"].ToString(),
                            dr2["mustfilled"].ToString() == "1", int.Parse(dr2["col"].ToString()), badword, midword, goodword, coin);
                    }
                }


                // Skips the partner already drawn above; after the last-row case it only moves t
                // past the end.
                t++;

            }
        }

        //添加单行
        public void AddSingleLine(string  id , string types, string subjects, string ctrlid, bool mustfilled, int col, string badword, string midword, string goodword, int coin)
        {

            // Builds one full-width table row: a label cell with the subject text and a value cell
            // spanning three columns, so it lines up with two paired AddCell cells. Each case adds
            // an opening Literal, the input control, an optional validator and a closing Literal,
            // in that order, because the panel renders its children in sequence. A type with no
            // case adds nothing.
            switch (types)
            {
                case "TextBox":
                case "Date":
                case "MultiTextBox":
                    Literal textboxStart = new Literal();
                    textboxStart.Text = "  <tr> <td class=tdLabel>" + subjects + "</td>  <td class=tdValue colSpan=3> ";
                    content.Controls.Add(textboxStart);

                    // The server ID must be unique on the page; two subjects with the same id
                    // would give two controls the same ID, which ASP.NET rejects.
                    TextBox textbox = new TextBox();
                    textbox.ID = ctrlid;
                    // All three text types post a single string; the Date box also calls a
                    // ShowCalendar script on click, which the page's client script has to define.
                    if (types == "MultiTextBox")
                    {
                        textbox.TextMode = TextBoxMode.MultiLine;
                        textbox.CssClass = "votemultitextboxL";
                    }
                    else
                        if (types == "Date")
                        {
                            textbox.Attributes.Add("onclick", "javascript:ShowCalendar(this)");
                            textbox.CssClass = "votedateL";
                        }
                        else
                            textbox.CssClass = "votetextboxL";
                    content.Controls.Add(textbox);

                    // The validator finds its target by the server ID ctrlid, so it must sit in
                    // the same naming container as the box, as it does here.
                    if (mustfilled)
                    {
                        RequiredFieldValidator rvf = new RequiredFieldValidator();
                        rvf.ID = "rfv_" + ctrlid;
                        rvf.ControlToValidate = ctrlid;
                        rvf.ErrorMessage = "*";
                        rvf.Display = ValidatorDisplay.Dynamic;
                        rvf.ForeColor = Color.Red;
                        content.Controls.Add(rvf);
                    }

                    Literal textboxEnd = new Literal();
                    textboxEnd.Text = "</td></tr> ";
                    content.Controls.Add(textboxEnd);
                    break;
                // A Label subject has no input: its text is the subject itself under an empty
                // label cell, and Button1_Click later stores that same text as the answer.
                case "Label":
                    Literal labelStart = new Literal();
                    labelStart.Text = "  <tr > <td class=tdLabel>&nbsp;</td>  <td  class=tdValue  colSpan=3> ";
                    content.Controls.Add(labelStart);
                    Label label = new Label();
                    label.ID = ctrlid;
                    label.Text = subjects;
                    label.CssClass = "votelabel";
                    content.Controls.Add(label);
                    Literal labelEnd = new Literal();
                    labelEnd.Text = "</td></tr> ";
                    content.Controls.Add(labelEnd);
                    break;
                case "CheckBoxList":
                    Literal cblStart = new Literal();
                    cblStart.Text = "  <tr> <td class=tdLabel>" + subjects + "</td>  <td  class=tdValue  colSpan=3> ";
                    content.Controls.Add(cblStart);
                    CheckBoxList cbl = new CheckBoxList();
                    // RepeatColumns takes the subject's col value, and the items run horizontally,
                    // that many per line.
                    cbl.RepeatColumns = col;
                    cbl.CssClass = "votecheckboxlist";
                    cbl.RepeatDirection = RepeatDirection.Horizontal;
                    cbl.ID = ctrlid;
                    // A static client id makes the rendered id exactly ctrlid, so client script
                    // can look the list up by that name.
                    cbl.ClientIDMode = ClientIDMode.Static;
                    // Each option list opens its own connection and loads the survery_options rows
                    // for this activity and subject id; new ListItem(text) uses the option text as
                    // both text and value, so answers are later stored as text.
                    SqlCommand cblCmd = new SqlCommand();
                    SqlConnection cblConn = new SqlConnection(Helper.GetCon());
                    cblCmd.Connection = cblConn;
                    cblCmd.CommandText = "select  itemid,  id, item from  survery_options where activeid=" + activeid + " and id=" + id + "";
                    cblConn.Open();

                    SqlDataReader dr1;



                    dr1 = cblCmd.ExecuteReader();
                    while (dr1.Read())
                    {

                        ListItem item = new ListItem(dr1["item"].ToString());
                        cbl.Items.Add(item);
                    }

                    cblConn.Close();
                    content.Controls.Add(cbl);
                    // A RequiredFieldValidator cannot target a CheckBoxList, so a CustomValidator
                    // calling the client function CheckItem is used; with no ServerValidate
                    // handler attached, the server-side check reports valid.
                    if (mustfilled)
                    {
                        CustomValidator rvfx = new CustomValidator();
                        rvfx.ID = "Validator_" + ctrlid;
                        rvfx.ErrorMessage = "*";
                        rvfx.Display = ValidatorDisplay.Dynamic;
                        rvfx.ClientValidationFunction = "CheckItem";
                        rvfx.ForeColor = Color.Red;
                        content.Controls.Add(rvfx);
                    }

                    Literal cblEnd = new Literal();
                    cblEnd.Text = "</td></tr> ";
                    content.Controls.Add(cblEnd);
                    break;
                // A drop-down gets no validator even when mustfilled, and a list with items always
                // has one selected, so the first option is submitted unless the user picks
                // another.
                case "DropDownList":
                    Literal ddlStart = new Literal();
                    ddlStart.Text = "  <tr> <td class=tdLabel>" + subjects + "</td>  <td  class=tdValue  colSpan=3> ";
                    content.Controls.Add(ddlStart);
                    DropDownList ddl = new DropDownList();
                    ddl.CssClass = "votedowndownlist";

                    ddl.ID = ctrlid;
                    SqlCommand ddlCmd = new SqlCommand();
                    SqlConnection ddlConn = new SqlConnection(Helper.GetCon());
                    ddlCmd.Connection = ddlConn;
                    ddlCmd.CommandText = "select  itemid,  id, item from  survery_options where activeid=" + activeid + " and id=" + id + "";
                    ddlConn.Open();

                    SqlDataReader dr2;



                    dr2 = ddlCmd.ExecuteReader();
                    while (dr2.Read())
                    {

                        ListItem item = new ListItem(dr2["item"].ToString());
                        ddl.Items.Add(item);
                    }

                    ddlConn.Close();
                    content.Controls.Add(ddl);

                    Literal ddlEnd = new Literal();
                    ddlEnd.Text = "</td></tr> ";
                    content.Controls.Add(ddlEnd);
                    break;
                case "RadioButtonList":
                    Literal rblStart = new Literal();
                    rblStart.Text = "  <tr> <td class=tdLabel>" + subjects + "</td>  <td  class=tdValue   colSpan=3> ";
                    content.Controls.Add(rblStart);
                    RadioButtonList rbl = new RadioButtonList();
                    rbl.ID = ctrlid;
                    // Laid out like the checkbox list, col items per line horizontally.
                    rbl.RepeatColumns = col;
                    rbl.CssClass = "voteradiobuttonlist";
                    rbl.RepeatDirection = RepeatDirection.Horizontal;


                    SqlCommand rblCmd = new SqlCommand();
                    SqlConnection rblConn = new SqlConnection(Helper.GetCon());
                    rblCmd.Connection = rblConn;
                    rblCmd.CommandText = "select  itemid,  id, item from  survery_options where activeid=" + activeid + " and id=" + id + "";
                    rblConn.Open();

                    SqlDataReader dr3;



                    dr3 = rblCmd.ExecuteReader();
                    while (dr3.Read())
                    {

                        ListItem item = new ListItem(dr3["item"].ToString());
                        rbl.Items.Add(item);
                    }

                    rblConn.Close();

                    content.Controls.Add(rbl);

                    // A RequiredFieldValidator works on a RadioButtonList and fails while no item
                    // is selected.
                    if (mustfilled)
                    {
                        RequiredFieldValidator rvf = new RequiredFieldValidator();
                        rvf.ID = "rfv_" + ctrlid;
                        rvf.ControlToValidate = ctrlid;
                        rvf.ErrorMessage = "*";
                        rvf.Display = ValidatorDisplay.Dynamic;
                        rvf.ForeColor = Color.Red;
                        content.Controls.Add(rvf);
                    }

                    Literal rblEnd = new Literal();
                    rblEnd.Text = "   </td></tr> ";
                    content.Controls.Add(rblEnd);
                    break;
                // No file input is rendered. The label holds a hidden copy_ div and a link that
                // opens SimlpeUploadFile.aspx in a new window with cid set to ctrlid. The hidden
                // field named hfatta_ plus ctrlid gets a static id, and Button1_Click reads that
                // exact name from the posted form, so the names here and there must match.
                case "FileUpload":
                    Literal uploadStart = new Literal();
                    uploadStart.Text = "  <tr> <td class=tdLabel>" + subjects + "</td>  <td  class=tdValue   colSpan=3> ";
                    content.Controls.Add(uploadStart);
                    Label uploadLabel = new Label();
                    uploadLabel.ID = ctrlid;
                    uploadLabel.ClientIDMode = ClientIDMode.Static;

                    uploadLabel.Text = "<div style='display:none' id=copy_" + ctrlid + "></div><p><a href=# onclick=\"window.open('../SimlpeUploadFile.aspx?t=customlist&cid=" + ctrlid + "','','width=700px,height=350px,left=200px,top=100px');return false;\">上传</a></p>";
                    uploadLabel.CssClass = "upload";
                    content.Controls.Add(uploadLabel);
                    HiddenField hf = new HiddenField();
                    hf.ID = "hfatta_" + ctrlid;
                    hf.ClientIDMode = ClientIDMode.Static;
                    content.Controls.Add(hf);
                    Literal uploadEnd = new Literal();
                    uploadEnd.Text = "</td></tr> ";
                    content.Controls.Add(uploadEnd);
                    break;
                // Builds a rating matrix as raw HTML. It has a header row naming the ends and
                // middle of the scale, a row numbering the points from 1 to coin, and one row per
                // option with a radio button for each point.
                case "GroupOption":
                    string xhtable = ""; string xhtable1 = ""; string xhtable2 = "";
                    // yy is the middle point. Example coin=5: yy=3 and the header cells are bad
                    // word, blank, mid word, blank, good word. With coin=2, yy=1, so the first
                    // branch wins and only bad and good appear; with coin of 0 or less no scale
                    // columns are drawn.
                    int yy = (coin + 1) / 2;
                    xhtable1 += "<tr>";
                    xhtable1 += "<th>&nbsp;</th>";
                    xhtable1 += "<th class=head1>&nbsp;</th>";
                    for (int gg = 1; gg <= coin; gg++)
                    {
                        if (gg == 1)
                        {
                            xhtable1 = xhtable1 + "<th>" + badword + "</th>";
                        }
                        else
                            if (gg == yy)
                            {
                                xhtable1 = xhtable1 + "<th>" + midword + "</th>";
                            }
                            else
                                if (gg == coin)
                                {
                                    xhtable1 = xhtable1 + "<th>" + goodword + "</th>";
                                }
                                else
                                {
                                    xhtable1 += "<th>&nbsp;</th>";
                                }
                    }
                    xhtable1 += "</tr>";
                    xhtable2 = "<tr>";
                    xhtable2 += "<td>&nbsp;</td>";
                    xhtable2 += "<td class=cell1 >&nbsp;</td>";
                    for (int gg = 1; gg <= coin; gg++)
                    {
                        xhtable2 += "<td>" + gg + "</td>";

                    }
                    xhtable2 += "</tr>";
                    xhtable = "<table class='grouption'>" + xhtable1 + xhtable2;



                    SqlCommand groupCmd = new SqlCommand();
                    SqlConnection groupConn = new SqlConnection(Helper.GetCon());
                    groupCmd.Connection = groupConn;
                    groupCmd.CommandText = "select  itemid,  id, item from  survery_options where activeid=" + activeid + " and id=" + id + "";
                    groupConn.Open();

                    SqlDataReader gdr;

                    gdr = groupCmd.ExecuteReader();
                    string xhtable3 = "";
                    // Each option's radios are named groupoption plus its itemid, so each option
                    // is its own group and the browser posts one value from 1 to coin for it, or
                    // nothing when none is picked. Names use only itemid, so two options on one
                    // page with the same itemid would share a group; as plain inputs they are not
                    // re-checked after a postback.
                    while (gdr.Read())
                    {
                        // The row string is reset for each option before it is appended to the
                        // table.
                        xhtable3 = "";
                        xhtable3 = "<tr>";
                        xhtable3 += "<td>" + gdr["item"] + "</td>";
                        xhtable3 += "<td class=cell1>&nbsp;</td>";
                        for (int gg = 1; gg <= coin; gg++)
                        {
                            xhtable3 += "<td> <input type=radio value=" + gg + "  name=groupoption" + gdr["itemid"].ToString() + " > </td>";

                        }
                        xhtable3 += "</tr>";
                        xhtable += xhtable3;

                    }

                    groupConn.Close();
                    xhtable += "</table>";
                    // The finished matrix goes into one Literal placed between the row-opening and
                    // row-closing fragments.
                    Literal groupStart = new Literal();
                    groupStart.Text = "  <tr> <td class=tdLabel>" + subjects + "</td>  <td  class=tdValue   colSpan=3> ";
                    content.Controls.Add(groupStart);

                   
                    Literal groupTable = new Literal();
                    groupTable.Text = xhtable;
                    content.Controls.Add(groupTable);


                    Literal groupEnd = new Literal();
                    groupEnd.Text = "   </td></tr> ";
                    content.Controls.Add(groupEnd);

                    break;
                default:
                    break;
            }

        }

        #region AddCell

        /// <summary>
        /// Builds half of a paired row: a label cell and an input cell, with no row tags, which the
        /// caller adds. Control ids, validators and option loading follow the same rules as
        /// AddSingleLine, with narrower CSS classes. There is no GroupOption case, so such a
        /// subject passed here adds nothing.
        /// </summary>
        public void AddCell(string  id, string types, string subjects, string ctrlid, bool mustfilled, int col)
        {
            switch (types)
            {
                case "TextBox":
                case "Date":
                case "MultiTextBox":
                    Literal textboxStart = new Literal();
                    textboxStart.Text = "  <td class=tdLabel >" + subjects + "</td>  <td class=gwTdInput> ";
                    content.Controls.Add(textboxStart);

                    TextBox textbox = new TextBox();
                    textbox.ID = ctrlid;
                    if (types == "MultiTextBox")
                    {
                        textbox.TextMode = TextBoxMode.MultiLine;
                        textbox.CssClass = "votemultitextbox";
                    }
                    else
                        if (types == "Date")
                        {
                            textbox.Attributes.Add("onclick", "javascript:ShowCalendar(this)");
                            textbox.CssClass = "votedate";
                        }
                        else
                            textbox.CssClass = "votetextbox";
                    content.Controls.Add(textbox);

                    if (mustfilled)
                    {
                        RequiredFieldValidator rvf = new RequiredFieldValidator();
                        rvf.ID = "rfv_" + ctrlid;
                        rvf.ControlToValidate = ctrlid;
                        rvf.ErrorMessage = "*";
                        rvf.Display = ValidatorDisplay.Dynamic;
                        rvf.ForeColor = Color.Red;
                        content.Controls.Add(rvf);
                    }

                    Literal textboxEnd = new Literal();
                    textboxEnd.Text = "</td> ";
                    content.Controls.Add(textboxEnd);
                    break;
                case "Label":
                    Literal labelStart = new Literal();
                    // The label spans both of its cells with colspan=2, so the half row still
                    // takes two columns.
                    labelStart.Text = "  <td class=gwTdLabel  colspan=2> ";
                    content.Controls.Add(labelStart);
                    Label label = new Label();
                    label.ID = ctrlid;
                    label.Text = subjects;
                    label.CssClass = "votelabel";
                    content.Controls.Add(label);
                    Literal labelEnd = new Literal();
                    labelEnd.Text = "</td> ";
                    content.Controls.Add(labelEnd);
                    break;
                case "CheckBoxList":
                    Literal cblStart = new Literal();
                    cblStart.Text = "  <td class=tdLabel >" + subjects + "</td>  <td  class=tdValue> ";
                    content.Controls.Add(cblStart);
                    CheckBoxList cbl = new CheckBoxList();
                    cbl.RepeatColumns = col;
                    cbl.CssClass = "votecheckboxlist";
                    cbl.RepeatDirection = RepeatDirection.Horizontal;
                    cbl.ID = ctrlid;
                    cbl.ClientIDMode = ClientIDMode.Static;
                    SqlCommand cblCmd = new SqlCommand();
                    SqlConnection cblConn = new SqlConnection(Helper.GetCon());
                    cblCmd.Connection = cblConn;
                    cblCmd.CommandText = "select  itemid,  id, item from  survery_options where activeid=" + activeid + " and id=" + id + "";
                    cblConn.Open();

                    SqlDataReader dr1;



                    dr1 = cblCmd.ExecuteReader();
                    while (dr1.Read())
                    {

                        ListItem item = new ListItem(dr1["item"].ToString());
                        cbl.Items.Add(item);
                    }

                    cblConn.Close();
                    content.Controls.Add(cbl);
                    if (mustfilled)
                    {
                        CustomValidator rvfx = new CustomValidator();
                        rvfx.ID = "Validator_" + ctrlid;
                        rvfx.ErrorMessage = "*";
                        rvfx.Display = ValidatorDisplay.Dynamic;
                        rvfx.ClientValidationFunction = "CheckItem";
                        rvfx.ForeColor = Color.Red;
                        content.Controls.Add(rvfx);
                    }
                    Literal cblEnd = new Literal();
                    cblEnd.Text = "</td> ";
                    content.Controls.Add(cblEnd);
                    break;
                // As in the full-width row, no validator is added and the first item stays
                // selected by default.
                case "DropDownList":
                    Literal ddlStart = new Literal();
                    ddlStart.Text = "   <td class=tdLabel>" + subjects + "</td>  <td  class=tdValue> ";
                    content.Controls.Add(ddlStart);
                    DropDownList ddl = new DropDownList();
                    ddl.CssClass = "votedowndownlist";

                    ddl.ID = ctrlid;
                    SqlCommand ddlCmd = new SqlCommand();
                    SqlConnection ddlConn = new SqlConnection(Helper.GetCon());
                    ddlCmd.Connection = ddlConn;
                    ddlCmd.CommandText = "select  itemid,  id, item from  survery_options where activeid=" + activeid + " and id=" + id + "";
                    ddlConn.Open();

                    SqlDataReader dr2;



                    dr2 = ddlCmd.ExecuteReader();
                    while (dr2.Read())
                    {

                        ListItem item = new ListItem(dr2["item"].ToString());
                        ddl.Items.Add(item);
                    }

                    ddlConn.Close();
                    content.Controls.Add(ddl);

                    Literal ddlEnd = new Literal();
                    ddlEnd.Text = "</td> ";
                    content.Controls.Add(ddlEnd);
                    break;
                case "RadioButtonList":
                    Literal rblStart = new Literal();
                    rblStart.Text = " <td class=gwTdLabel >" + subjects + "</td>  <td  class=tdValue> ";
                    content.Controls.Add(rblStart);
                    RadioButtonList rbl = new RadioButtonList();
                    rbl.ID = ctrlid;
                    rbl.RepeatColumns = col;
                    rbl.CssClass = "voteradiobuttonlist";

                    rbl.RepeatDirection = RepeatDirection.Horizontal;
                    SqlCommand rblCmd = new SqlCommand();
                    SqlConnection rblConn = new SqlConnection(Helper.GetCon());
                    rblCmd.Connection = rblConn;
                    rblCmd.CommandText = "select  itemid,  id, item from  survery_options where activeid=" + activeid + " and id=" + id + "";
                    rblConn.Open();

                    SqlDataReader dr3;



                    dr3 = rblCmd.ExecuteReader();
                    while (dr3.Read())
                    {

                        ListItem item = new ListItem(dr3["item"].ToString());
                        rbl.Items.Add(item);
                    }

                    rblConn.Close();

                    content.Controls.Add(rbl);

                    if (mustfilled)
                    {
                        RequiredFieldValidator rvf = new RequiredFieldValidator();
                        rvf.ID = "rfv_" + ctrlid;
                        rvf.ControlToValidate = ctrlid;
                        rvf.ErrorMessage = "*";
                        rvf.Display = ValidatorDisplay.Dynamic;
                        rvf.ForeColor = Color.Red;
                        content.Controls.Add(rvf);
                    }

                    Literal rblEnd = new Literal();
                    rblEnd.Text = "   </td> ";
                    content.Controls.Add(rblEnd);
                    break;
                // Uses the same copy_ and hfatta_ naming as AddSingleLine, so Button1_Click reads
                // an upload the same way in either layout.
                case "FileUpload":
                    Literal uploadStart = new Literal();
                    uploadStart.Text = "   <td class=tdLabel>" + subjects + "</td>  <td  class=gwTdInput  > ";
                    content.Controls.Add(uploadStart);
                    Label uploadLabel = new Label();
                    uploadLabel.ID = ctrlid;
                    uploadLabel.ClientIDMode = ClientIDMode.Static;

                    uploadLabel.Text = "<div style='display:none' id=copy_" + ctrlid + "></div><p><a href=# onclick=\"window.open('../SimlpeUploadFile.aspx?t=customlist&cid=" + ctrlid + "','','width=700px,height=350px,left=200px,top=100px');return false;\">上传</a></p>";
                    uploadLabel.CssClass = "upload";
                    content.Controls.Add(uploadLabel);
                    HiddenField hf = new HiddenField();
                    hf.ID = "hfatta_" + ctrlid;
                    hf.ClientIDMode = ClientIDMode.Static;
                    content.Controls.Add(hf);



                    Literal uploadEnd = new Literal();
                    uploadEnd.Text = "</td> ";
                    content.Controls.Add(uploadEnd);
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// By the time this handler runs, Page_Init has rebuilt the controls and ASP.NET has loaded
        /// the posted values into them, so each control holds the user's answer.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Page_Init disables the button when the activity is missing, outside its
            // time window, or already submitted by this user; apply the same rules here.
            if (!Button1.Enabled)
            {
                return;
            }

            // Round-trips the value through int.Parse, so a non-numeric value throws
            // FormatException here; a missing one is reported through Helper.Result and nothing is
            // written.
            if (Request.QueryString["activeid"] != null)
            {
                activeid = int.Parse(Request.QueryString["activeid"]).ToString();
            }
            else
            {
                Helper.Result(this, "系统找不到URL传递的treeid参数");
                return;
            }

            // Maps "ctrl" plus subject id to the answer text; Hashtable.Add throws
            // ArgumentException if the same key comes twice.
            Hashtable ht = new Hashtable();


            // The subjects are read again to drive collection. Each row here needs a control built
            // by Page_Init; otherwise FindControl returns null and the property access throws
            // NullReferenceException.
            string sql = @"SELECT  
             distinct  
             id,  
            types,  
            subject FROM       
            survery_subjects  
            where activeid=" + activeid + "";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string types = dr["types"].ToString();
                string subjects = dr["subject"].ToString();
                string id = dr["id"].ToString();
                string ctrlid = "ctrl" + id;

                string ctrlidx = ctrlid;

                string value = "";
                switch (types)
                {
                    case "TextBox":
                    case "Date":
                    case "MultiTextBox":
                        TextBox textbox = (TextBox)content.FindControl(ctrlid);
                        value = textbox.Text;
                        break;
                    // A label's answer is its text, which is the subject text set when it was
                    // built.
                    case "Label":
                        Label label = (Label)content.FindControl(ctrlid);
                        value = label.Text;
                        break;

                    case "CheckBoxList":
                        CheckBoxList cbl = (CheckBoxList)content.FindControl(ctrlid);
                        value = Helper.GetCheckBoxListText(cbl);
                        break;
                    // The texts of selected items are joined; a drop-down always has one, while a
                    // radio list with nothing chosen yields an empty string.
                    case "DropDownList":
                        DropDownList ddl = (DropDownList)content.FindControl(ctrlid);
                        foreach (ListItem item in ddl.Items)
                        {
                            if (item.Selected)
                                value += item.Text;
                        }
                        break;
                    case "RadioButtonList":
                        RadioButtonList rbl = (RadioButtonList)content.FindControl(ctrlid);
                        foreach (ListItem item in rbl.Items)
                        {
                            if (item.Selected)
                                value += item.Text;
                        }

                        break;
                    // The Request indexer searches query string, form, cookies and server
                    // variables for the hidden field. The subject's mustfilled flag is read again;
                    // when it is "1" and the value lacks "<a" in any case, the subject is named in
                    // a message and the handler returns before the insert, so nothing is stored.
                    case "FileUpload":
                        value = Request["hfatta_" + ctrlid];
                        DataSet dsx = DBHelper.Instance.ExeDataSet(" SELECT mustfilled, subject  FROM survery_subjects where id=" + id + " and activeid=" + activeid + "");
                        string mustfilled = dsx.Tables[0].Rows[0]["mustfilled"].ToString();
                        string subject = dsx.Tables[0].Rows[0]["subject"].ToString();
                        if (mustfilled == "1" && !value.ToLower().Contains("<a"))
                        {

                            Helper.Result(this, subject + "必须上传附件");
                            return;
                        }
                        break;
                    // Every option must have a posted choice; the first missing one stops the
                    // handler with a message naming that option. Otherwise the choices are joined
                    // in option order with a trailing semicolon, for example choices 4 and 2 give
                    // "4;2;".
                    case "GroupOption":
                        string itemvalues = "";
                        DataSet dsoptions = DBHelper.Instance.ExeDataSet(" SELECT itemid, item FROM survery_options where id=" + id + " and activeid=" + activeid + "");
                        foreach (DataRow dr5 in dsoptions.Tables[0].Rows)
                        {
                            string itemvalue = Request["groupoption" + dr5["itemid"]];
                            if (string.IsNullOrEmpty(itemvalue))
                            {
                                Helper.Result(this, dr5["item"].ToString() + " 必须选择");
                                return;
                            }
                            itemvalues += itemvalue + ";";
                        }
                        value = itemvalues;
                        break;
                    default:
                        break;
                }

                // The key uses the subject's database id, not its place in the form.
                ht.Add(ctrlidx, value);
            }

            SqlCommand cmd = new SqlCommand();
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            cmd.Connection = conn;
            cmd.CommandText = "insert into survery_lists(treeid,uid,activeid,username,dept,email,mobile,ctrl1,ctrl2,ctrl3,ctrl4,ctrl5,ctrl6,ctrl7,ctrl8,ctrl9,ctrl10,ctrl11,ctrl12,ctrl13,ctrl14,ctrl15,ctrl16,ctrl17,ctrl18,ctrl19,ctrl20,ctrl21,ctrl22,ctrl23,ctrl24,ctrl25,ctrl26,ctrl27,ctrl28,ctrl29,ctrl30) values(@treeid,@uid,@activeid,@username,@dept,@email,@mobile,@ctrl1,@ctrl2,@ctrl3,@ctrl4,@ctrl5,@ctrl6,@ctrl7,@ctrl8,@ctrl9,@ctrl10,@ctrl11,@ctrl12,@ctrl13,@ctrl14,@ctrl15,@ctrl16,@ctrl17,@ctrl18,@ctrl19,@ctrl20,@ctrl21,@ctrl22,@ctrl23,@ctrl24,@ctrl25,@ctrl26,@ctrl27,@ctrl28,@ctrl29,@ctrl30)";

            // Contact columns come from the text boxes, which Page_Load prefills but the user may
            // edit; uid comes from GetUserId and treeid is always "0".
            cmd.Parameters.AddWithValue("activeid", int.Parse(activeid));
            cmd.Parameters.AddWithValue("treeid", "0");
            cmd.Parameters.AddWithValue("username", this.truename.Text);
            cmd.Parameters.AddWithValue("dept", this.dept.Text);
            cmd.Parameters.AddWithValue("email", this.email.Text);
            cmd.Parameters.AddWithValue("mobile", this.mobile.Text);
            cmd.Parameters.AddWithValue("uid", UserHelper.GetUserId);

            bool contain = false;
            // Binds all 30 answer parameters. Example: keys ctrl3 and ctrl7 give @ctrl3 and @ctrl7
            // their answers, and the other 28 get "". A subject whose id is above 30 is collected
            // but never bound, so its answer is not stored.
            for (int i = 1; i < 31; i++)
            {
                contain = false;
                foreach (DictionaryEntry de in ht)
                {
                    if (de.Key.ToString() == "ctrl" + i)
                    {
                        cmd.Parameters.AddWithValue(de.Key.ToString(), de.Value.ToString());
                        contain = true;
                        break;
                    }
                }
                if (!contain)
                {
                    cmd.Parameters.AddWithValue("ctrl" + i, "");
                }
            }

            conn.Open();
            cmd.CommandText = cmd.CommandText + "   ; select SCOPE_IDENTITY() ";
            cmd.ExecuteScalar();
            conn.Close();
            // Disables the button for this response only; on a later request Page_Init decides
            // again, disabling it when just one submission is allowed.
            Button1.Enabled = false;

            if (isvote)
            {
                // Shows a success alert, then clears the opener and reopens the window as itself
                // before calling close.
                this.RegisterClientScriptBlock("close", "<script>alert('操作成功');  window.opener=null;window.open('','_self'); window.close(); </script>");
                return;
            }

            // Counts survery_lists rows created on the server's current calendar day, including
            // the row just inserted, adds one and pads to three digits: 5 gives "005", 42 gives
            // "042", 123 gives "123".
            object payold = DBHelper.Instance.ExeScalar(@" SELECT  COUNT(*)  FROM  [survery_lists] where   DateDiff(dd,createdate,getdate())=0 ");
            int payr = int.Parse(payold.ToString());
            payr = payr + 1;
            string paynum = "";
            if (payr < 10)
                paynum = "00" + payr.ToString();
            else if (payr >= 10 && payr < 100)
                paynum = "0" + payr.ToString();
            else
                paynum = payr.ToString();
            this.RegisterClientScriptBlock("close", "<script>alert('操作成功'); </script>");
        }

        /// <summary>
        /// Returns an empty string for any input.
        /// </summary>
        public string ExeCode(string code)
        {
            return "";
        }
       
    }
}
