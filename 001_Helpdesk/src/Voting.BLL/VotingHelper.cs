/*
 * Maps stored voting setting codes to Chinese display text: FormatVotingLimit covers four
 * repeat-vote limits and FormatVotingComment covers three comment modes.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Helpdesk;



namespace Voting.BLL
{
    /// <summary>
    /// 投票设置格式化
    /// </summary>
    public class VotingHelper
    {
        /// <summary>
        /// 投票限制
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public static string FormatVotingLimit(string types)
        {
            string re = "";
            // Codes "0" to "3" are recognised; any other string, including null, matches no case
            // and returns an empty string.
            switch (types)
            {
                case "0":
                    re = "根据IP限制";
                    break;
                case "1":
                    re = "根据IP24小时限制";
                    break;
                case "2":
                    re = "根据机器名限";
                    break;
                case "3":
                    re = "根据机器名24小时限制";
                    break;
            }
            return re;
        }

        /// <summary>
        /// 投票评论
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public static string FormatVotingComment(string types)
        {
            string re = "";
            // Only "0", "1" and "2" match; other values give an empty string, so the display shows
            // a blank rather than an error.
            switch (types)
            {
                case "0":
                   re= "不允许评论";
                    break;
                case "1":
                    re = "允许评论并显示";
                    break;
                case "2":
                    re = "允许评论但审核后显示";
                    break;
               
            }
            return re;
        }

    }
}
