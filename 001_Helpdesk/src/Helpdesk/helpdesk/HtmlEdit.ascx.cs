/*
 * Wraps the TextBox content as an editor control. It exposes the box's pixel size and text, and
 * lets the hosting page switch its mode through HtmlModule, which also shows or hides the panel
 * pnlmodule.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class HtmlEdit : System.Web.UI.UserControl
    {
        private void Page_Load(object sender, EventArgs e)
        {

        }
        public void SetControl(Control ctrl)
        {

        }
        public void GetControl(Wizard ctrl)
        {

        }
        public double Width
        {
            set
            {
                // The setter always creates pixel units, so Width = 600 gives 600px.
                Unit myUnit = new Unit(value, UnitType.Pixel);
                content.Width = myUnit;
            }
            get
            {
                // The getter returns only the numeric part, whatever unit type the markup gave.
                return (double)content.Width.Value;
            }
        }
        public double Height
        {
            set
            {
                Unit myUnit = new Unit(value, UnitType.Pixel);
                content.Height = myUnit;
            }
            get
            {
                return (double)content.Height.Value;
            }
        }
        public string Text
        {
            set
            {
                content.Text = value;
            }
            get
            {
                return content.Text;
            }
        }

        public String HtmlModule
        {

            set {

                // The value must be non-null, and matching ignores case. "multiline" shows
                // pnlmodule with a multi-line box, "simplemultiline" hides it with a multi-line
                // box, and "singleline" hides it with a one-line box. Any other value leaves both
                // unchanged.
                if (value.ToLower() == "multiline")
                {
                    pnlmodule.Visible = true;
                    content.TextMode = TextBoxMode.MultiLine;
                }

                if(value.ToLower()=="simplemultiline")
                {
                    pnlmodule.Visible = false;
                    content.TextMode = TextBoxMode.MultiLine;
                }

                if (value.ToLower() == "singleline")
                {
                    pnlmodule.Visible = false;
                    content.TextMode = TextBoxMode.SingleLine;
                }

               


            }



        }
    }
}
